/*
 * Hides its GameObject once three seconds of fixed-step time have accumulated while it is active.
 */
using UnityEngine;

/// <summary>
/// クエスト完了アイコン制御
/// </summary>
public class QuestProgressIconSprite : MonoBehaviour {
#region MonoBehaviour functions
	void FixedUpdate () {
		if (gameObject.activeInHierarchy) {
			m_Counter += Time.deltaTime;
			if(m_Counter >= 3.0f) {
				gameObject.SetActive(false);
			}
		}
	}
#endregion

#region Variable
	private float m_Counter;
#endregion
}
