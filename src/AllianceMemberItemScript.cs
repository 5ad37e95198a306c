/*
 * Fills one member row with rank, name, contribution and town count, sets the connection and arena
 * icons, and passes the stored member to the callback from Init when tapped.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AllianceMemberItemScript : MonoBehaviour
{
	public SpriteText 			        m_TextRank;
	public SystemText_ActiveScript      m_TextName;
	public SpriteText		            m_TextContribution;
	public SpriteText 		            m_TextNumBase;
	public PackedSprite                 m_IconArena;
	public PackedSprite                 m_IconConnect;

	protected Callback                  m_Callback;
	protected SIM_AllianceMember.Member m_Member;
	
	public delegate void Callback(SIM_AllianceMember.Member member);
	
	public void Init(SIM_AllianceMember simdata, SIM_AllianceMember.Member member, Callback callback )
	{
		m_Member = member;
		m_Callback = callback;
		m_TextRank.Text = member.rank_user.ToString();
		m_TextName.Text = member.user_name;
		m_TextContribution.Text = member.score_alliance.ToString();
		m_TextNumBase.Text = member.town_num.ToString();

		int animConnect;
		// With connect_enable at 0, every member shows frame 1; otherwise frame 0 marks a member
		// whose is_connect is nonzero and frame 1 the rest.
		if( simdata.connect_enable==0 ){
			animConnect = 1;
		}
		else{
			animConnect = (member.is_connect!=0)? 0 : 1;
		}
		// Pausing right after PlayAnim holds the chosen frame.
		m_IconConnect.PlayAnim( 0, animConnect );
		m_IconConnect.PauseAnim();

		// Grades 1 to 4 map to frames 0 to 3; any other grade, e.g. 0, hides the icon by scaling
		// it to zero.
		int animCount = -1;
		switch( member.arena_award_grade ){
		default: animCount = -1; break;			
		case 1: animCount=0; break;			//GOLD
		case 2: animCount=1; break;			//SILVER
		case 3: animCount=2; break;			//BRONZE
		case 4: animCount=3; break;			//IRON
		}
		if( animCount<0 ){
			m_IconArena.transform.localScale=Vector3.zero;
		}
		else{
			m_IconArena.PlayAnim( 0, animCount );
			m_IconArena.PauseAnim();
		}
	}
	
	public void TapMember()
	{
		if ( m_Callback != null ) m_Callback( m_Member );
	}

}
