/*
 * One row of the invitation list. SetData shows the job icon, user name, rank, language label and
 * map coordinates from a SIM_InvitationAlliance and keeps a tap callback. TapJoin later passes the
 * same data object back through that callback, and the window uses it to find and remove the row.
 */
using System;
using UnityEngine;

[AddComponentMenu("")]
public class InvitationAllianceListItem : MonoBehaviour {
	public PackedSprite	m_JobImage;	/// <summary>　職業番号アイコン　</summary>
	public SystemText_Active2Script	m_NameText;	/// <summary>　名前　</summary>
	public SpriteText	m_RankText;	/// <summary>　戦力　</summary>
	public SpriteText	m_LocationText;	/// <summary>　座標　</summary>
	public SIM_InvitationAlliance m_SimData;
	/// <summary>
	/// Set by SetData. TapJoin does nothing while it is null.
	/// </summary>
	protected System.Action<SIM_InvitationAlliance> m_dlgtTap;
	public SpriteText 	m_Language;
	
	public InvitationAllianceListItem()
	{
	}
	public void SetData(SIM_InvitationAlliance data, System.Action<SIM_InvitationAlliance> dlgtTap)
	{
		m_dlgtTap = dlgtTap;
		m_SimData = data;
		
		int icon_num = 0;
		// Job ids map to sprite frames 0 to 4. An id that matches no case keeps frame 0, the same
		// frame as the common job.
		switch(m_SimData.job_id) {
		case ML.AllianceTable.job_common:	icon_num = 0; break;	// 共通(便宜上0に)
		case ML.AllianceTable.job_military:	icon_num = 1; break;	// 軍師
		case ML.AllianceTable.job_succession:icon_num = 2; break;	// 世継
		case ML.AllianceTable.job_shogun:	icon_num = 3; break;	// 将軍
		case ML.AllianceTable.job_nobunaga:	icon_num = 4; break;	// 信長
		}
		// Playing frame icon_num of animation 0 and then pausing leaves that icon shown as a still
		// image.
		m_JobImage.PlayAnim(0, icon_num);
		m_JobImage.PauseAnim();
		
		m_NameText.Text = m_SimData.user_name;
		m_RankText.Text = m_SimData.rank.ToString();
		// The language label is optional and is skipped when it is not assigned. A language value
		// with no case shows the unknown-language string.
		if (m_Language)
		{
			ushort id;
			switch(m_SimData.language)
			{
			default:						id = (ushort)ML.SupportCommonTableID.LANG_UNKNOWN;	break;
			case LangSupport.NIPPON:		id = (ushort)ML.SupportCommonTableID.LANG_JP;		break;
			case LangSupport.AMERICAN:		id = (ushort)ML.SupportCommonTableID.LANG_US;		break;
			case LangSupport.LATIN_AMERICAN:id = (ushort)ML.SupportCommonTableID.LANG_LA;		break;
			case LangSupport.FRANCE:		id = (ushort)ML.SupportCommonTableID.LANG_FRANCE;	break;
			case LangSupport.ITALIA:		id = (ushort)ML.SupportCommonTableID.LANG_ITALIA;	break;
			case LangSupport.GERMANY:		id = (ushort)ML.SupportCommonTableID.LANG_GERMANY;	break;
			case LangSupport.RUSSIA:		id = (ushort)ML.SupportCommonTableID.LANG_RUSSIA;	break;
			case LangSupport.PORTUGAL:		id = (ushort)ML.SupportCommonTableID.LANG_PORTUGAL;	break;
			case LangSupport.KOREA:			id = (ushort)ML.SupportCommonTableID.LANG_KO;		break;
			}
			m_Language.Text = MLTable.GetString(id);
		}
		// Coordinates print as "(lx,ly)"; for example, lx 100 and ly 100 give "(100,100)".
		m_LocationText.Text = "(" +m_SimData.lx.ToString ()+","+m_SimData.ly.ToString ()+")";
	}
	
	/// <summary>
	/// Sends this row's data to the callback given in SetData.
	/// </summary>
	private void TapJoin()
	{
		if (m_dlgtTap != null)
		{
			m_dlgtTap(m_SimData);
		}
	}
}
