/*
 * Fills one recommended-alliance row with the job icon frame, name, the first comment line, level
 * and member count. When a language label is wired, it also shows the alliance language text. The
 * tap delegate given to SetData receives this row's data when TapJoin runs.
 */
using UnityEngine;

using ServerDataDefine;

[AddComponentMenu("")]
public class RecommendAllianceListItem : MonoBehaviour
{
	public PackedSprite m_JobImage;
	public SystemText_Active2Script m_NameText;
	public SystemText_Active2Script m_DescText;
	
	public SpriteText m_LevelText;
	public SpriteText m_MembersText;

	protected SIM_RecommendAlliance m_SimData;
	protected System.Action<SIM_RecommendAlliance> m_dlgtTap = null;
	public SpriteText m_Language;
	
	public void SetData(SIM_RecommendAlliance data, System.Action<SIM_RecommendAlliance> dlgtTap)
	{
		m_dlgtTap = dlgtTap;
		m_SimData = data;
		int id = 0;

		// Maps job_id 1 to 5 onto frames 0 to 4; any other value falls back to frame 0, so job_id
		// 7 shows frame 0.
		switch( m_SimData.job_id )
		{
		case 1: default: id = 0; break;
		case 2: id = 1; break;
		case 3: id = 2; break;
		case 4: id = 3; break;
		case 5: id = 4; break;
		}

		m_JobImage.PlayAnim( 0, id );
		// Pausing right after playing keeps the icon fixed on the chosen frame.
		m_JobImage.PauseAnim();

		m_NameText.Text = m_SimData.alliance_name;
		
		// Only the text before the first newline is shown; Split returns at least one element, so
		// a comment without newlines shows whole.
		string[] comment = m_SimData.comment.Split( new char[]{'\n'} );
		if( 0 < comment.Length )
		{
			m_DescText.Text = comment[0];
		}

		m_LevelText.Text = m_SimData.level.ToString();
		m_MembersText.Text = m_SimData.member.ToString();

		if( m_Language )
		{
			// This text stays for any language value not matched below.
			ushort id_ = MLTable.ID.DATA_1933;
			switch( (Server.ALLIANCE_LANGUAGE)m_SimData.language )
			{
			case Server.ALLIANCE_LANGUAGE.JP: id_ = MLTable.ID.DATA_1924; break;
			case Server.ALLIANCE_LANGUAGE.EN: id_ = MLTable.ID.DATA_1925; break;
			case Server.ALLIANCE_LANGUAGE.RU: id_ = MLTable.ID.DATA_1930; break;
			case Server.ALLIANCE_LANGUAGE.DE: id_ = MLTable.ID.DATA_1931; break;
			case Server.ALLIANCE_LANGUAGE.ES: id_ = MLTable.ID.DATA_1929; break;
			case Server.ALLIANCE_LANGUAGE.IT: id_ = MLTable.ID.DATA_1926; break;
			case Server.ALLIANCE_LANGUAGE.FR: id_ = MLTable.ID.DATA_1927; break;
			case Server.ALLIANCE_LANGUAGE.ID: id_ = MLTable.ID.DATA_1928; break;
			case Server.ALLIANCE_LANGUAGE.BR: id_ = MLTable.ID.DATA_1932; break;
			}
			m_Language.Text = MLTable.GetString( id_ );
		}
	}
	
	private void TapJoin()
	{
		if (null != m_dlgtTap) {
			m_dlgtTap(m_SimData);
		}
	}
}
