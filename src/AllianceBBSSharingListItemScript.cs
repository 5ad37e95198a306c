/*
 * Shows one row of the sharing list. SetInitData stores the entry and a hide-date flag, and Start
 * writes the alliance name and either the formatted share start time or a padded dash.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AllianceBBSSharingListItemScript : MonoBehaviour
{
	public SystemText_Active2Script	m_AllianceName	= null;		//同盟名
	public SpriteText 				m_CreateTime	= null;		//共有開始日時

	protected SIM_AllianceJoinBbs_BbsJoinList.Join_List m_Join_List = null;
	private bool m_is_hide_date;

	private int SpeciesIndex( int race )
	{
		return race;
	}

	public void SetInitData( SIM_AllianceJoinBbs_BbsJoinList.Join_List join_list ,bool is_hide_date = false)
	{
		m_Join_List = join_list;
		m_is_hide_date = is_hide_date;
	}

	void Start()
	{
		// If SetInitData has not run before Start, the labels keep their prefab text.
		if ( m_Join_List == null )  return;

		m_AllianceName.Text		= m_Join_List.alliance_name;
		// A hidden date shows a space-padded dash instead of a medium-style date.
		m_CreateTime.Text 		= m_is_hide_date ? "                  -" : BundleInfo.GetSystemDateTime0(m_Join_List.create_tm,BundleInfo.DateStyle.MEDIUM);// 情報バンドル日時書式を使用
	}
}
