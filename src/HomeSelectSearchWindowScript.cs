/*
 * Stores the search dialog's answer: Status is NONE from Awake until a tap handler sets it, after
 * which CoSearch reads m_EditComment's text and destroys the window.
 */
using UnityEngine;

[AddComponentMenu("")]
public class HomeSelectSearchWindowScript : MonoBehaviour {
	public SystemTextFieldScript m_EditComment;		// B0090用

	/// <summary>
	/// ボタンステータス
	/// </summary>
	public enum STATUS : int {
		NONE,
		OK,
		CANCEL,
		CLOSE,		
	}

	protected STATUS m_Status;
	public STATUS Status { get{ return m_Status; } }

	void Awake() {
		m_Status = STATUS.NONE;
	}

	void TapOK() {
		m_Status = STATUS.OK;
	}
	
	void TapCancel() {
		m_Status = STATUS.CANCEL;
	}
	
	void TapClose() {
		m_Status = STATUS.CLOSE;
	}
}
