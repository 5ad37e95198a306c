/*
 * Fills one row of the join-management list from a server Join_List entry and sends taps back to
 * the owning list through three delegates. Init supplies those delegates, the viewer's own
 * alliance id and all label text. Before Init runs, the delegates are null and every tap handler
 * does nothing, and the alliance id stays -1, which also blocks TapTerminate.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AllianceBBSJoinManage_TopBBSItemScript : MonoBehaviour
{
	public SpriteText m_Index = null;
	public SpriteText m_Level = null;
	public SystemText_Active2Script m_AllianceName = null;
	public SpriteText m_Location = null;
	public SpriteText m_MemberNum = null;

	/// <summary>
	/// -1 means no row data has been set yet, and TapTerminate checks for it.
	/// </summary>
	private int m_AllianceID = -1;
	private int m_AllianceID_self = -1;
	private int m_FieldId = -1;
	public SIM_AllianceJoinBbs_BbsJoinManage.Join_List m_SimData = null;
	public delegate void dlgtTapped( SIM_AllianceJoinBbs_BbsJoinManage.Join_List listitem );
	public dlgtTapped m_dlgtTapped = null;
	public delegate void dlgtTapped_alliance( int alliance_id );
	public dlgtTapped_alliance m_dlgtTapped_alliance = null;
	public delegate void dlgtTapped_terminate( int alliance_id, int join_alliance_id, string join_alliance_name );
	public dlgtTapped_terminate m_dlgtTapped_terminate = null;

	private string TransTimestamp( long time )
	{
		return BundleInfo.GetSystemDateTime0(time,BundleInfo.DateStyle.MEDIUM);
	}

	/// <summary>
	/// Stores the callbacks and the viewer's alliance id, then writes the labels: the index
	/// prefixed with "NO. ", level and member count each after a localized label, and location as
	/// "(lx,ly)", so lx 12 and ly 40 give "(12,40)".
	/// </summary>
	public void Init( SIM_AllianceJoinBbs_BbsJoinManage.Join_List listitem
		, dlgtTapped tapped
		, dlgtTapped_alliance tapped_alliance
		, dlgtTapped_terminate tapped_terminate
		, int alliance_id_self
	)
	{
		m_SimData = listitem;
		m_dlgtTapped = tapped;
		m_dlgtTapped_alliance = tapped_alliance;
		m_dlgtTapped_terminate = tapped_terminate;
		m_AllianceID_self = alliance_id_self;
		m_Index.Text = "NO. "+listitem.idx.ToString();
		m_AllianceID = listitem.alliance_id;
		m_Level.Text = MLTable.GetString( 1781 )+" "+listitem.level.ToString();
		m_AllianceName.Text = listitem.name;
		m_FieldId = listitem.field_id;
		m_Location.Text = "("+listitem.lx.ToString()+","+listitem.ly.ToString()+")";
		m_MemberNum.Text = MLTable.GetString( 1782 )+" "+listitem.member_num.ToString();
	}

	public void Tapped()
	{
		if( m_dlgtTapped != null )
			m_dlgtTapped( m_SimData );
	}
	public void TapAlliance()
	{
		if( m_dlgtTapped_alliance != null )
			m_dlgtTapped_alliance( m_AllianceID );
	}
	public void TapTerminate()
	{
		// Sends the viewer's alliance id first, then this row's alliance id, then the name as
		// currently shown on the label.
		if( m_dlgtTapped_terminate != null && m_AllianceID > -1 )
			m_dlgtTapped_terminate( m_AllianceID_self, m_AllianceID, m_AllianceName.Text );
	}
}
