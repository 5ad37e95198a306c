/*
 * Displays one bulletin-board message as a list row and forwards taps on the row to the owning
 * screen. The message can be of three kinds: alliance board, alliance join board or world board.
 * An Init overload stores the message and the callbacks for its kind, and Start later fills the
 * labels from the stored message. Start and each Tap method read AppGlobal.GetBBSTransition at the
 * time they run, and use it to choose which stored message and callbacks to use. The matching Init
 * must therefore have run before Start, and the transition must not change while the row is alive.
 */
using System;
using UnityEngine;

[AddComponentMenu("")]
public class AllianceBBS_ContentItemScript : MonoBehaviour
{
	public delegate void dlgtContentItem(SIM_AllianceBbsThread.Message data);

	public delegate void dlgtContentItem_join(SIM_AllianceJoinBbsThread.Message data);

	public delegate void dlgtContentItem_world(SIM_AllianceWorldBbsThread.Message data);

	public SystemText_Active2Script m_PlayerName;

	public SystemText_Active2Script m_AllianceName;

	public SpriteText m_Number;

	public SpriteText m_Days;

	public SystemText_Active2Script m_Thumbnail;

	public UIButton m_DetailButton;

	public UIButton m_DeleteButton;

	public CommonButton m_AllianceButton;

	public SIM_AllianceBbsThread.Message m_SimData;

	public SIM_AllianceJoinBbsThread.Message m_SimData_join;

	public SIM_AllianceWorldBbsThread.Message m_SimData_world;

	public dlgtContentItem m_PlayerTapped;

	public dlgtContentItem_join m_PlayerTapped_join;

	public dlgtContentItem_world m_PlayerTapped_world;

	public dlgtContentItem m_DeleteTapped;

	public dlgtContentItem_join m_DeleteTapped_join;

	public dlgtContentItem_world m_DeleteTapped_world;

	public dlgtContentItem m_DetailTapped;

	public dlgtContentItem_join m_DetailTapped_join;

	public dlgtContentItem_world m_DetailTapped_world;

	public dlgtContentItem_join m_AllianceTapped_join;

	/// <summary>
	/// Stores an alliance board message and its callbacks; the label text is not set here but in
	/// Start, so it may be called right after instantiation.
	/// </summary>
	public void Init(SIM_AllianceBbsThread.Message message, dlgtContentItem dlgtPlayerTap, dlgtContentItem dlgtDeleteTap, dlgtContentItem dlgtDetailTap)
	{
		m_SimData = message;
		m_PlayerTapped = dlgtPlayerTap;
		m_DeleteTapped = dlgtDeleteTap;
		m_DetailTapped = dlgtDetailTap;
	}

	/// <summary>
	/// Join board variant; it is the only one that takes an alliance-tap callback, because
	/// TapAlliance only acts on the join board.
	/// </summary>
	public void Init(SIM_AllianceJoinBbsThread.Message message, dlgtContentItem_join dlgtPlayerTap, dlgtContentItem_join dlgtDeleteTap, dlgtContentItem_join dlgtDetailTap, dlgtContentItem_join dlgtAllianceTap)
	{
		m_SimData_join = message;
		m_PlayerTapped_join = dlgtPlayerTap;
		m_DeleteTapped_join = dlgtDeleteTap;
		m_DetailTapped_join = dlgtDetailTap;
		m_AllianceTapped_join = dlgtAllianceTap;
	}

	public void Init(SIM_AllianceWorldBbsThread.Message message, dlgtContentItem_world dlgtPlayerTap, dlgtContentItem_world dlgtDeleteTap, dlgtContentItem_world dlgtDetailTap)
	{
		m_SimData_world = message;
		m_PlayerTapped_world = dlgtPlayerTap;
		m_DeleteTapped_world = dlgtDeleteTap;
		m_DetailTapped_world = dlgtDetailTap;
	}

	/// <summary>
	/// Fills the row for the current board kind. Any transition other than AllianceJoinBBS or
	/// WorldBBS falls through to the alliance board data in m_SimData.
	/// </summary>
	private void Start()
	{
		AppGlobal.BBSTransition bBSTransition = AppGlobal.GetBBSTransition(false);
		if (bBSTransition == AppGlobal.BBSTransition.AllianceJoinBBS)
		{
			m_PlayerName.Text = m_SimData_join.create_user_name;
			// Only the join board shows the poster's alliance; any flag value other than 1 shows
			// "-" and disables the alliance button so TapAlliance cannot be reached.
			if (m_SimData_join.alliance_enable_flg == 1)
			{
				m_AllianceName.Text = m_SimData_join.create_alliance_name;
			}
			else
			{
				m_AllianceName.Text = "-";
				m_AllianceButton.controlIsEnabled = false;
			}
			m_Number.Text = m_SimData_join.seq.ToString();
			m_Days.Text = TransTimestamp(m_SimData_join.create_tm);
			// The preview is only filled if the thumbnail's manager has a SimpleSpriteSystemFont
			// child to measure with; otherwise m_Thumbnail keeps whatever text the prefab had.
			SimpleSpriteSystemFont componentInChildren = m_Thumbnail.Manager.GetComponentInChildren<SimpleSpriteSystemFont>();
			if (componentInChildren != null)
			{
				string text = HTMLUtility.ProcessNewLine(m_SimData_join.body);
				text = HTMLUtility.RestoreHTMLSPCharacter(text);
				UnityEngine.Rect rect = default(UnityEngine.Rect);
				// The Rect is used only as a width/height pair: x carries the available width and
				// y the available height, which is how ClipInRegion reads it.
				rect.x = m_Thumbnail.Manager.RectWidth;
				rect.y = m_Thumbnail.Manager.RectHeight;
				m_Thumbnail.Text = ClipInRegion(text, componentInChildren, componentInChildren.m_FontSize, rect);
			}
			// A zero flag deactivates the whole delete button object rather than just disabling
			// it, so it is not visible at all.
			if (m_SimData_join.del_enable_flg != 0)
			{
				m_DeleteButton.controlIsEnabled = true;
			}
			else
			{
				m_DeleteButton.gameObject.SetActive(false);
			}
		}
		else if (bBSTransition == AppGlobal.BBSTransition.WorldBBS)
		{
			m_PlayerName.Text = m_SimData_world.create_user_name;
			m_Number.Text = m_SimData_world.seq.ToString();
			m_Days.Text = TransTimestamp(m_SimData_world.create_tm);
			SimpleSpriteSystemFont componentInChildren2 = m_Thumbnail.Manager.GetComponentInChildren<SimpleSpriteSystemFont>();
			if (componentInChildren2 != null)
			{
				string text2 = HTMLUtility.ProcessNewLine(m_SimData_world.body);
				text2 = HTMLUtility.RestoreHTMLSPCharacter(text2);
				UnityEngine.Rect rect2 = default(UnityEngine.Rect);
				rect2.x = m_Thumbnail.Manager.RectWidth;
				rect2.y = m_Thumbnail.Manager.RectHeight;
				m_Thumbnail.Text = ClipInRegion(text2, componentInChildren2, componentInChildren2.m_FontSize, rect2);
			}
			if (m_SimData_world.del_enable_flg != 0)
			{
				m_DeleteButton.controlIsEnabled = true;
			}
			else
			{
				m_DeleteButton.gameObject.SetActive(false);
			}
		}
		else
		{
			m_PlayerName.Text = m_SimData.create_user_name;
			m_Number.Text = m_SimData.seq.ToString();
			m_Days.Text = TransTimestamp(m_SimData.create_tm);
			SimpleSpriteSystemFont componentInChildren3 = m_Thumbnail.Manager.GetComponentInChildren<SimpleSpriteSystemFont>();
			if (componentInChildren3 != null)
			{
				string text3 = HTMLUtility.ProcessNewLine(m_SimData.body);
				text3 = HTMLUtility.RestoreHTMLSPCharacter(text3);
				UnityEngine.Rect rect3 = default(UnityEngine.Rect);
				rect3.x = m_Thumbnail.Manager.RectWidth;
				rect3.y = m_Thumbnail.Manager.RectHeight;
				m_Thumbnail.Text = ClipInRegion(text3, componentInChildren3, componentInChildren3.m_FontSize, rect3);
			}
			if (m_SimData.del_enable_flg != 0)
			{
				m_DeleteButton.controlIsEnabled = true;
			}
			else
			{
				m_DeleteButton.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Invokes the player callback for the current board kind with its stored message; a missing
	/// callback makes the tap do nothing.
	/// </summary>
	public void TapPlayer()
	{
		AppGlobal.BBSTransition bBSTransition = AppGlobal.GetBBSTransition(false);
		if (bBSTransition == AppGlobal.BBSTransition.AllianceJoinBBS)
		{
			if (m_PlayerTapped_join != null)
			{
				m_PlayerTapped_join(m_SimData_join);
			}
		}
		else if (bBSTransition == AppGlobal.BBSTransition.WorldBBS)
		{
			if (m_PlayerTapped_world != null)
			{
				m_PlayerTapped_world(m_SimData_world);
			}
		}
		else if (m_PlayerTapped != null)
		{
			m_PlayerTapped(m_SimData);
		}
	}

	/// <summary>
	/// Only acts on the join board; on the other boards the tap is ignored even if a callback were
	/// set.
	/// </summary>
	public void TapAlliance()
	{
		AppGlobal.BBSTransition bBSTransition = AppGlobal.GetBBSTransition(false);
		if (bBSTransition == AppGlobal.BBSTransition.AllianceJoinBBS && m_AllianceTapped_join != null)
		{
			m_AllianceTapped_join(m_SimData_join);
		}
	}

	public void TapDetail()
	{
		AppGlobal.BBSTransition bBSTransition = AppGlobal.GetBBSTransition(false);
		if (bBSTransition == AppGlobal.BBSTransition.AllianceJoinBBS)
		{
			if (m_DetailTapped_join != null)
			{
				m_DetailTapped_join(m_SimData_join);
			}
		}
		else if (bBSTransition == AppGlobal.BBSTransition.WorldBBS)
		{
			if (m_DetailTapped_world != null)
			{
				m_DetailTapped_world(m_SimData_world);
			}
		}
		else if (m_DetailTapped != null)
		{
			m_DetailTapped(m_SimData);
		}
	}

	public void TapDelete()
	{
		AppGlobal.BBSTransition bBSTransition = AppGlobal.GetBBSTransition(false);
		if (bBSTransition == AppGlobal.BBSTransition.AllianceJoinBBS)
		{
			if (m_DeleteTapped_join != null)
			{
				m_DeleteTapped_join(m_SimData_join);
			}
		}
		else if (bBSTransition == AppGlobal.BBSTransition.WorldBBS)
		{
			if (m_DeleteTapped_world != null)
			{
				m_DeleteTapped_world(m_SimData_world);
			}
		}
		else if (m_DeleteTapped != null)
		{
			m_DeleteTapped(m_SimData);
		}
	}

	/// <summary>
	/// Returns the longest prefix of str that, wrapped at region.x, is no taller than region.y. The
	/// font is configured first so every later GetStringSize measures with the same size and width.
	/// If the whole string fits it is returned unchanged; otherwise a binary search keeps lo as a
	/// length that fits (0 is assumed to) and hi as one that does not. For example, with length 10:
	/// mid 5 fits so lo=5, mid 7 is too tall so hi=7, mid 6 fits so lo=6, and the loop stops with 6
	/// characters. If no prefix fits, the result is an empty string.
	/// </summary>
	private string ClipInRegion(string str, SimpleSpriteSystemFont sysfont, float fontsize, UnityEngine.Rect region)
	{
		sysfont.TextArea.SetFontSize(fontsize);
		sysfont.TextArea.SetFontItalic(fontsize);
		sysfont.TextArea.SetFontBold(fontsize);
		sysfont.TextArea.SetWrappingWidth(region.x);
		sysfont.m_WrappingWidth = region.x;
		float w;
		float h;
		sysfont.GetStringSize(str, out w, out h);
		if (h > region.y)
		{
			int num = 0;
			int num2 = str.Length;
			while (num + 1 < num2)
			{
				int num3 = ((num + num2) / 2);
				string text = str.Substring(0, num3);
				sysfont.GetStringSize(text, out w, out h);
				if (h <= region.y)
				{
					num = num3;
				}
				else
				{
					num2 = num3;
				}
			}
			str = str.Substring(0, num);
		}
		return str;
	}

	/// <summary>
	/// Joins at most the first four lines of body with '\n', treating "\n", "&lt;BR&gt;" and
	/// "&lt;br&gt;" all as line breaks. numLines receives the total line count, not the number
	/// kept. For example, "a&lt;br&gt;b\nc&lt;BR&gt;d&lt;br&gt;e" gives "a\nb\nc\nd" with numLines
	/// 5, and an empty body gives "" with numLines 1.
	/// </summary>
	private string CreateThumbnail(string body, ref int numLines)
	{
		string[] separator = new string[3] { "\n", "<BR>", "<br>" };
		string[] array = body.Split(separator, StringSplitOptions.None);
		int num = Math.Min(array.Length, 4);
		string text = string.Empty;
		for (int i = 0; i < num; i++)
		{
			text += array[i];
			if (i < num - 1)
			{
				text += '\n';
			}
		}
		numLines = array.Length;
		return text;
	}

	/// <summary>
	/// Formats the message creation timestamp with the medium date style via BundleInfo.
	/// </summary>
	private string TransTimestamp(long time)
	{
		return BundleInfo.GetSystemDateTime0(time, BundleInfo.DateStyle.MEDIUM);
	}
}
