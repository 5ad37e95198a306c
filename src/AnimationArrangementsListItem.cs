/*
 * One toggle row. Init stores the starting state, labels and setter callback, and Start draws the
 * row. TapButton flips the state, reports it through the callback and redraws.
 */
using UnityEngine;

public class AnimationArrangementsListItem : MonoBehaviour
{
	public UIStateToggleBtn m_CheckButton;
	public SpriteText m_ButtonText;
	public SpriteText m_Description;

	protected bool m_State = false;
	protected Callback m_Callback = null;

	public delegate void Callback(bool status);

	protected string m_BtnMsgPositive = "ON";
	protected string m_BtnMsgNegative = "OFF";

	public void Init(bool init_state, string description, string btn_msg_positive, string btn_msg_negative, Callback callback)
	{
		m_State = init_state;
		m_Description.Text = description;

		m_BtnMsgPositive = btn_msg_positive;
		m_BtnMsgNegative = btn_msg_negative;

		m_Callback = callback;
	}
	
	protected void Start()
	{
		UpdateButtonText();
	}

	public void TapButton()
	{
		m_State = !m_State;
		m_Callback(m_State);
		UpdateButtonText();
	}

	public void UpdateButtonText()
	{
		// The toggle's visual state is picked by the names ON and OFF. The label shows the custom
		// texts passed to Init.
		m_CheckButton.SetToggleState((m_State == true) ? "ON" : "OFF");
		m_ButtonText.Text = (m_State == true) ? m_BtnMsgPositive : m_BtnMsgNegative;
	}
}
