/*
 * Stores the recommendation dialog's answer: Status is NONE from Awake until a tap handler sets
 * it, which ends the waiting loop in CoRecommendFlow.
 */
using UnityEngine;

[AddComponentMenu("")]
public class HomeSelectRecommendWindowScript : MonoBehaviour {	
	/// <summary>
	/// ボタンステータス
	/// </summary>
	public enum STATUS : int {
		NONE,
		WAR,
		PIECE,
		SELECT,		
	}

	protected STATUS m_Status;
	public STATUS Status { get{ return m_Status; } }

	void Awake() {
		m_Status = STATUS.NONE;
	}

	void TapWar() {
		m_Status = STATUS.WAR;
	}
	
	void TapPiece() {
		m_Status = STATUS.PIECE;
	}
	
	void TapSelect() {
		m_Status = STATUS.SELECT;
	}
}
