/*
 * Base for one row of a ruin list. A subclass's Set stores the ruin in m_Ruin and calls BaseSet,
 * which spawns the tower icon and fills the title, damage and time-left texts from that ruin. Each
 * frame, Update refreshes the time left. Once that time has run out, Update calls the callback
 * given to SetRequestRuinsListCallback so the owner can fetch the list again. Access is a
 * coroutine that sends a prize request for a ruin id and shows the indicator while m_Mode is busy.
 */
using UnityEngine;
using System.Collections;

public class RuinListItemScript : MonoBehaviour
{

	// define
	public delegate void Callback( SIM_RuinsList.Ruin ruin );
	public delegate void GetPrizeCallback( SIM_RuinsList.Ruin ruin );
	public delegate void RequestRuinsListCallback();

	// local
	protected SIM_RuinsList.Ruin		m_Ruin;

	// ui
	protected PackedSprite				m_TowerIcon;
	public SpriteText					m_RuinTitle;
	public SpriteText					m_RuinDamage;
	public SpriteText					m_RuinDestructionLimeLimit;

	// exec mode
	protected enum EXEC_MODE : byte
	{
		EM_NORMAL = 0,
		EM_SERVER_REQUEST,
		EM_ERROR,
	}
	/// <summary>
	/// Access uses EM_SERVER_REQUEST as a busy flag and waits until m_Mode leaves it and then also
	/// leaves EM_ERROR.
	/// </summary>
	protected EXEC_MODE					m_Mode = EXEC_MODE.EM_NORMAL;

	// help
	protected readonly string BUTTON_HELP = "BUTTON_HELP";
	protected readonly string BUTTON_CORPORATION_REQUEST = "BUTTON_CORPORATION_REQUEST";
	protected readonly string INSCRIPTION_CLAIM_HELP = "INSCRIPTION_CLAIM_HELP";
	protected readonly string INSCRIPTION_NO_DAMAGE = "INSCRIPTION_NO_DAMAGE";

	private RequestRuinsListCallback	m_RequestRuinsListCallback = null;

	///////////////////////////////////////////////////////////////
	// virtual method
	///////////////////////////////////////////////////////////////
	public virtual void Set( SIM_RuinsList.Ruin ruin, Callback coord_dlgt )
	{
	}

	public virtual void Set( SIM_RuinsList.Ruin ruin, GetPrizeCallback collaboration_dlgt, Callback coord_dlgt )
	{
	}

	public virtual void SetRequestRuinsListCallback( RequestRuinsListCallback request_ruins_list_dlgt )
	{
		m_RequestRuinsListCallback = request_ruins_list_dlgt;
	}

	///////////////////////////////////////////////////////////////
	// protected method
	///////////////////////////////////////////////////////////////
	protected void BaseSet()
	{
		InitIcon();
		SetRuinTitle();
		SetRuinDamage();
		SetRuinLimit();
	}

	protected void InitIcon()
	{
		// invade or diffence
		string path = "SIM/Ruin/";
		// A nonzero alliance_flg picks the event tower prefab, and zero picks the plain one.
		if ( 0 != m_Ruin.alliance_flg ) {
			path += "RuinIconEventTowerPrefab";
		} else {
			path += "RuinIconTowerPrefab";
		}
		// create
		Object obj = ResourceManager.Load( path );
		GameObject gobj = Instantiate( obj ) as GameObject;
		if ( null != gobj ) {
			// The icon is parented to this item's parent, not to the item, so it sits beside the
			// row at the parent's origin.
			gobj.gameObject.transform.parent = base.gameObject.transform.parent;
			gobj.gameObject.transform.localPosition = Vector3.zero;
			m_TowerIcon = gobj.GetComponent<PackedSprite>();
			// set image
			int pat = 0;
			// Maps status to a sprite pattern: BROKEN gives 1, DESTROY 2 and SPRING 3, while
			// BASIC, ATTACK or any unknown value give 0.
			switch( m_Ruin.status ) {
				case ( int )SIM_RuinsList.Ruin.STATUS.STATUS_BASIC:
				case ( int )SIM_RuinsList.Ruin.STATUS.STATUS_ATTACK:
				default:
					pat = 0;
					break;
				case ( int )SIM_RuinsList.Ruin.STATUS.STATUS_BROKEN:
					pat = 1;
					break;
				case ( int )SIM_RuinsList.Ruin.STATUS.STATUS_DESTROY:
					pat = 2;
					break;
				case ( int )SIM_RuinsList.Ruin.STATUS.STATUS_SPRING:
					pat = 3;
					break;
			}
			SpriteUtility.SetPattern( m_TowerIcon, pat );
		}
	}

	protected void	SetRuinTitle()
	{
		// The ruin name marks line breaks with <BR>, and these are turned into newlines for the
		// label.
		m_RuinTitle.Text = m_Ruin.name.Replace( "<BR>", "\n" );
	}

	protected void	SetRuinDamage()
	{
		switch( m_Ruin.status ) {
			case ( int )SIM_RuinsList.Ruin.STATUS.STATUS_BASIC:
			case ( int )SIM_RuinsList.Ruin.STATUS.STATUS_ATTACK:
				m_RuinDamage.Text = MLTable.GetString( 1507 );
				break;
			case ( int )SIM_RuinsList.Ruin.STATUS.STATUS_BROKEN:
				m_RuinDamage.Text = MLTable.GetString( 1819 );
				// The percentage is appended only while hp is below hp_max. For example, hp_max
				// 200 and hp 50 give 150 / 200 = 0.75, shown as 75. The int cast truncates, so
				// 0.999 shows as 99.
				if ( m_Ruin.hp < m_Ruin.hp_max ) {
					float damage = ( float )( m_Ruin.hp_max - m_Ruin.hp ) / m_Ruin.hp_max;
					m_RuinDamage.Text += MLTable.GetString( 1504 ).Replace( "[DAMAGE_01]", ( ( int )( damage * 100 ) ).ToString() );
				}
				break;
			case ( int )SIM_RuinsList.Ruin.STATUS.STATUS_DESTROY:
			{
				// A destroyed ruin always shows the percentage on its own, with no status text
				// before it.
				float damage = ( float )( m_Ruin.hp_max - m_Ruin.hp ) / m_Ruin.hp_max;
				m_RuinDamage.Text = MLTable.GetString( 1504 ).Replace( "[DAMAGE_01]", ( ( int )( damage * 100 ) ).ToString() );
				break;
			}

			case ( int )SIM_RuinsList.Ruin.STATUS.STATUS_SPRING:
				m_RuinDamage.Text = MLTable.GetString( 1503 );
				break;
			default :
				m_RuinDamage.Text = "unknown";
				break;
		}
	}

	protected void	SetRuinLimit()
	{
		long limitTime = GetDestructionSecondsRemaining ();
		// A deadline that has already passed is shown as zero rather than as a negative time.
		if (limitTime < 0) {
			limitTime = 0;
		}

		m_RuinDestructionLimeLimit.Text = ServerWebAccessMain.GetStringFromSecondToDay (limitTime);
	}

	///////////////////////////////////////////////////////////////
	// MonoBehaviour method
	///////////////////////////////////////////////////////////////
	private void Update()
	{
		// Asks for a new list on every frame for as long as the time stays past; with no ruin set
		// the remaining time is 0, so nothing is asked.
		if( 0 > GetDestructionSecondsRemaining() ) {
			if ( null != m_RequestRuinsListCallback ) {
				m_RequestRuinsListCallback();
			}
		}
		SetRuinLimit();
	}

	///////////////////////////////////////////////////////////////
	// help method
	///////////////////////////////////////////////////////////////
	private IEnumerator RequestHelp( long ruins_id )
	{
		yield return null;
	}

	public IEnumerator Access(ServerWebRequest.ResponseDelegate dlgt, long ruins_id)
	{
		// already now requesting
		if( m_Mode == EXEC_MODE.EM_SERVER_REQUEST ) {
			yield break;
		}

		// changing exec mode
		m_Mode = EXEC_MODE.EM_SERVER_REQUEST;
		IndicatorView.Start();

		// wakeup and auth
		ServerWebAccessMain.Wakeup();

		// make request
		ServerWebRequest req = RuinNetAccessScript.callDelegate(true, dlgt, ruins_id);
		ServerWebAccessMain.Request(req);

		// wait response
		while (m_Mode == EXEC_MODE.EM_SERVER_REQUEST)
		{
			// Yields one frame at a time and moves on only after m_Mode changes from
			// EM_SERVER_REQUEST, which nothing in Access does.
			yield return null;
		}

		// wait response
		while (m_Mode == EXEC_MODE.EM_ERROR)
		{
			// An error state also holds the coroutine, so the indicator stays up until m_Mode
			// moves on from EM_ERROR as well.
			yield return null;
		}

		// stop indicator
		IndicatorView.Stop();

		// result
		yield break;
	}

	private long GetDestructionSecondsRemaining()
	{
		if( null == m_Ruin ) {
			return 0;
		}
		return ServerWebAccessMain.GetSecondsRemaining( m_Ruin.limit_tm );
	}
}
