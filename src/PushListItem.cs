/*
 * One row of the push settings list. Init stores the entry and the tap callback and sets the
 * toggle from the saved 1 << type bit. It runs right after Instantiate, before Start shows
 * m_Push.name, and TapDesc returns the entry to the callback.
 */
using UnityEngine;
using ServerPush = PushApplicationScript.PushManageResponse.Push;

public class PushListItem : MonoBehaviour
{
	public UIStateToggleBtn m_CheckButton;
	public SimpleSpriteSystemFont m_ButtonText;
	
	public ServerPush m_Push;
	private System.Action<ServerPush> m_DescTapped;

	public void Init(ServerPush push, System.Action<ServerPush> DescTapped) {
		m_Push = push;
		m_DescTapped = DescTapped;
		bool is_push_on	= ServerComWork.UserPrefs.GetPush(1 << push.type);
		
		m_CheckButton.SetToggleState(is_push_on ? "ON" : "OFF");
	}
	
	// Use this for initialization
	void Start () {
		m_ButtonText.m_Text = m_Push.name;
		m_ButtonText.SetText();
	}
	
	void TapDesc() {
		m_DescTapped(m_Push);
	}
}
