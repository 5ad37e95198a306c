/*
 * Shows the text and "(index/total)" counter for a selected profile item or award, and keeps the
 * deselect callback of whichever caller showed text last. Each Set runs the stored callback before
 * storing the new one, so the previous selection is released first.
 */
using UnityEngine;

public class DescriptionScript : MonoBehaviour {

	public SystemText_Active2Script m_Text01;
	public SpriteText m_Text02;

	protected System.Action m_dlgtInactive = null;

	public void Init (int itemTotal)
	{
		m_Text01.Text = string.Empty;
		m_Text02.Text = System.Convert.ToString ("(" + 0 + "/" + itemTotal + ")");
	}

	public void Set(SIM_UserProfileItem.Item item, int itemTotal, System.Action dlgtInActive)
	{
		string text = HTMLUtility.ProcessNewLine (item.comment);
		
		// With num 3 this appends "\n(×3)"; a count of 1 or less adds nothing.
		if (item.num > 1)
			text += string.Format ("\n(×{0})", item.num);

		m_Text01.Text = text;
		m_Text02.Text = System.Convert.ToString ("(" + item.idx + "/" + itemTotal + ")");
		if (m_dlgtInactive != null)
		{
			m_dlgtInactive();
		}
		m_dlgtInactive = dlgtInActive;
	}
	
	public void Set(SIM_Award award, int awardTotal, System.Action dlgtInActive)
	{
		string text = HTMLUtility.ProcessNewLine (award.name);
		text += "\n" + "\n";
		text += "\n";
		text += HTMLUtility.ProcessNewLine (award.msg_now_1);

		m_Text01.Text = text;
		int idx = award.idx;
		m_Text02.Text = System.Convert.ToString ("(" + idx + "/" + awardTotal + ")");
		if (m_dlgtInactive != null)
		{
			m_dlgtInactive();
		}
		m_dlgtInactive = dlgtInActive;
	}

}
