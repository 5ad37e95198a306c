/*
 * Builds the text battle log for one report detail inside a freshly spawned log window. Play
 * starts the CoPlay coroutine, which assigns attack and defense actors to player and enemy slots
 * by the player's side, writes a header and timestamp, and lists both teams with their starting
 * health. It then writes each parsed battle message and finally appends the end-of-battle summary
 * and result messages once. Closing the window stops the coroutine through the callback set on the
 * window. The Form and String helpers lay out team lines as three padded columns, and all output
 * goes through the window's WriteLine overloads.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


[AddComponentMenu("")]
public class ReportBattleLogPlayerScript : MonoBehaviour 
{
	/// <summary>
	/// Set once the result section starts. While true, PushMessageToWindow uses the two-line result
	/// format and InsertReport refuses to run again; CoPlay resets it for each play.
	/// </summary>
	protected bool bInsertResult = false;
	[HideInInspector]
	public ReportBattleLogWindowScript Window;

	SIM_ReportBattleDetail.SIM_BattleCommander	m_playerCmd = null;
	SIM_ReportBattleDetail.SIM_BattleCommander	m_enemyCmd = null;
	/// <summary>
	/// Six slots per side, filled by InitActors from the detail's numbered attack or defense
	/// fields; empty slots are detected by ExistMonster.
	/// </summary>
	SIM_ReportBattleDetail.SIM_BattleMonster[]	m_playerMns = new SIM_ReportBattleDetail.SIM_BattleMonster[6];
	SIM_ReportBattleDetail.SIM_BattleMonster[]	m_enemyMns = new SIM_ReportBattleDetail.SIM_BattleMonster[6];

	//======================================================================
	//	public functions
	//======================================================================

	public void Play( SIM_ReportBattleDetail detail )
	{
		// Started by name so TapClose can stop it with StopCoroutine using the same name.
		StartCoroutine( "CoPlay", detail );
	}
	void TapClose()
	{
		// Registered as the window's close callback in CoPlay, so the window's delayed close stops
		// any log playback still running.
		StopCoroutine( "CoPlay" );
	}
	

	//======================================================================
	//	private functions
	//======================================================================
	public bool IsPlayerSideMonster( ReportParse.Monster mns )
	{
		return ( mns.m_Side == ReportContextScript.GetPlayerSide() );
	}

	public void PushResultMessage( ReportParseBattle.ParseResult result )
	{
		// Result format: the monster's name at tab level 0 and the message one level deeper, both
		// tagged with the monster's side and position icon.
		Window.WriteLine( result.monster.m_Side, result.monster.m_Position, 
						  IsPlayerSideMonster( result.monster ),
						  0,
						  result.monster.GetNameString(),
						  result.col );
		Window.WriteLine( result.monster.m_Side, result.monster.m_Position,
						  IsPlayerSideMonster( result.monster ),
						  1,
						  result.message,
						  result.col );
	}
	public void PushMessageToWindow( ReportParseBattle.ParseResult result )
	{
		if( bInsertResult )
		{
			PushResultMessage( result );
			return;
		}
		
		// A non-empty second message makes a two-column line, and a result with no monster gets no
		// side icon.
		if( result.message2 != null && result.message2.Length > 0 )
		{
			string[] message = new string[2]{result.message,result.message2};
			if( result.monster != null )
			{
				Window.WriteLine( result.monster.m_Side, result.monster.m_Position,
								  IsPlayerSideMonster( result.monster ),
								  result.layerLevel,
								  message,
								  result.col );
			}
			else
			{
				Window.WriteLine( result.layerLevel, message, result.col );
			}
		}
		else
		{
			if( result.monster != null )
			{
				Window.WriteLine( result.monster.m_Side, result.monster.m_Position,
								  IsPlayerSideMonster( result.monster ),
								  result.layerLevel,
								  result.message,
								  result.col );
			}
			else
			{
				Window.WriteLine( result.layerLevel, result.message, result.col );
			}
		}
	}
	private bool ExistMonster( SIM_ReportBattleDetail.SIM_BattleMonster mns )
	{
		// A slot counts as empty when it is null or its id is 0 or less.
		if( mns == null || mns.id <= 0 ) return false;
		return true;
	}
	private bool ExistCommander( SIM_ReportBattleDetail.SIM_BattleCommander cmd )
	{
		if( cmd == null || cmd.id <= 0 ) return false;
		return true;
	}
	private string StringLevel( int level )
	{
		string str = MLTable.GetString( 3291 );
		// Pads after the label so levels align: 5 gets four spaces, 42 gets two, and 120 gets
		// none.
		if( level/10 == 0 )
		{
			str = str + "    ";
		}
		else
		if( level/100 == 0 )
		{
			str = str + "  ";
		}
		else
		{
			str = str + "";
		}
		return str+level;
	}
	private string StringTotal( int num )
	{
		string str = MLTable.GetString( 3292 );
		// Pads so totals align: 7 gets six spaces, 42 four, 512 two, and 1000 or more none.
		if( num/10 == 0 )
		{
			str = str+"      ";
		}
		else
		if( num/100 == 0 )
		{
			str = str+"    ";
		}
		else
		if( num/1000 == 0 )
		{
			str = str+"  ";
		}
		else
		{
			str = str+"";
		}
		return str + num;
	}
	private void FormWriteCmdBefore( Report.BTL_SIDE_KIND side,
									 SIM_ReportBattleDetail.SIM_BattleCommander cmd,
									 int num,
									 Color col )
	{
		string name = cmd.name;
		int lv = cmd.lev_before;
		// The name is indented two spaces, followed by the padded level and the total health
		// passed in.
		string[] message = new string[3]{ string.Format("  {0}",name), StringLevel(lv), StringTotal(num) };
		Window.WriteLine( message, col );
	}
	private void FormWriteCmdAfter( Report.BTL_SIDE_KIND side,
								    SIM_ReportBattleDetail.SIM_BattleCommander cmd,
									int num,
									Color col )
	{
		string name = cmd.name;
		int lv = cmd.lev_after; 
		string[] message = new string[3]{ string.Format("  {0}",name), StringLevel(lv), StringTotal(num) };
		Window.WriteLine( message, col );
	}
	private void FormWriteMnsBefore( Report.BTL_SIDE_KIND side,
									 SIM_ReportBattleDetail.SIM_BattleMonster mns,
									 Color col )
	{
		string name = Report.GetMonsterName( mns.id, mns.lev_awake, mns.edition_type );
		int lv = mns.lev_before;
		int hc = mns.hc_before;
		// Three columns: name, padded level, and health in parentheses, e.g. health 250 gives
		// (250).
		string[] message = new string[3]{ string.Format("{0}",name), StringLevel(lv), string.Format("({0})",hc) };
		// Indented one tab and marked with an icon picked from the side, the monster's position
		// mask and whether this side is the player's.
		Window.WriteLine( side, mns.posmask, ReportContextScript.GetPlayerSide() == side, 1, message, col );
	}
	private void FormWriteMnsAfter( Report.BTL_SIDE_KIND side,
								    SIM_ReportBattleDetail.SIM_BattleMonster mns,
									Color col )
	{
		string name = Report.GetMonsterName( mns.id, mns.lev_awake, mns.edition_type );
		int lv = mns.lev_after;		
		int hc = mns.hc_after;
		string[] message = new string[3]{ string.Format("{0}",name), StringLevel(lv), string.Format("({0})",hc) };
		Window.WriteLine( side, mns.posmask, ReportContextScript.GetPlayerSide() == side, 1, message, col );
	}
	private void InitActors( SIM_ReportBattleDetail detail )
	{
		// The player's team comes from the attack fields when the player attacked, otherwise from
		// the defense fields; the other side becomes the enemy.
		if( ReportContextScript.GetPlayerSide() == Report.BTL_SIDE_KIND.ATTACK )
		{
			m_playerCmd = detail.comm_a;
			m_playerMns[0] = detail.mons_a0;
			m_playerMns[1] = detail.mons_a1;
			m_playerMns[2] = detail.mons_a2;
			m_playerMns[3] = detail.mons_a3;
			m_playerMns[4] = detail.mons_a4;
			m_playerMns[5] = detail.mons_a5;
			
			m_enemyCmd = detail.comm_d;
			m_enemyMns[0] = detail.mons_d0;
			m_enemyMns[1] = detail.mons_d1;
			m_enemyMns[2] = detail.mons_d2;
			m_enemyMns[3] = detail.mons_d3;
			m_enemyMns[4] = detail.mons_d4;
			m_enemyMns[5] = detail.mons_d5;
		}
		else
		{
			m_playerCmd = detail.comm_d;
			m_playerMns[0] = detail.mons_d0;
			m_playerMns[1] = detail.mons_d1;
			m_playerMns[2] = detail.mons_d2;
			m_playerMns[3] = detail.mons_d3;
			m_playerMns[4] = detail.mons_d4;
			m_playerMns[5] = detail.mons_d5;
			
			m_enemyCmd = detail.comm_a;
			m_enemyMns[0] = detail.mons_a0;
			m_enemyMns[1] = detail.mons_a1;
			m_enemyMns[2] = detail.mons_a2;
			m_enemyMns[3] = detail.mons_a3;
			m_enemyMns[4] = detail.mons_a4;
			m_enemyMns[5] = detail.mons_a5;
		}
	}
	private void ShowBattleStart( SIM_ReportBattleDetail detail )
	{
		int p_wholehc = 0;
		int e_wholehc = 0;
		// Commander lines show the team's summed starting health, counting only existing monsters.
		// For example, 100 and 250 with an empty slot give 350.
		for( int i = 0; i < m_playerMns.Length; i ++ )
		{
			if( ExistMonster( m_playerMns[i] ) )
			{
				p_wholehc += m_playerMns[i].hc_before;
			}
		}
		for( int i = 0; i < m_enemyMns.Length; i ++ )
		{
			if( ExistMonster( m_enemyMns[i] ) )
			{
				e_wholehc += m_enemyMns[i].hc_before;
			}
		}

		// The player team is written in white and the enemy team in red, separated by a blank
		// line. The commander header is skipped when there is no commander.
		if( ExistCommander( m_playerCmd ) )
		{
			Window.WriteLine( MLTable.GetString( 3308 ) );
			FormWriteCmdBefore( ReportContextScript.GetPlayerSide(), m_playerCmd, p_wholehc, Color.white );
		}
		Window.WriteLine( MLTable.GetString( 3309 ) );
		for( int i = 0; i < m_playerMns.Length; i ++ )
		{
			if( ExistMonster( m_playerMns[i] ) )
			{
				FormWriteMnsBefore( ReportContextScript.GetPlayerSide(), m_playerMns[i], Color.white );
			}
		}		
		Window.WriteLine( " " );
		if( ExistCommander( m_enemyCmd ) )
		{
			Window.WriteLine( MLTable.GetString( 3308 ), Color.red );
			FormWriteCmdBefore( ReportContextScript.GetEnemySide(), m_enemyCmd, e_wholehc, Color.red );
		}
		Window.WriteLine( MLTable.GetString( 3309 ), Color.red );
		for( int i = 0; i < m_enemyMns.Length; i ++ )
		{
			if( ExistMonster( m_enemyMns[i] ) )
			{
				FormWriteMnsBefore( ReportContextScript.GetEnemySide(), m_enemyMns[i], Color.red );
			}
		}		
	}
	private void ShowBattleEnd( SIM_ReportBattleDetail detail )
	{
		// Same layout as ShowBattleStart, but with levels and health after the battle.
		int p_wholehc = 0;
		int e_wholehc = 0;
		for( int i = 0; i < m_playerMns.Length; i ++ )
		{
			if( ExistMonster( m_playerMns[i] ) )
			{
				p_wholehc += m_playerMns[i].hc_after;
			}
		}
		for( int i = 0; i < m_enemyMns.Length; i ++ )
		{
			if( ExistMonster( m_enemyMns[i] ) )
			{
				e_wholehc += m_enemyMns[i].hc_after;
			}
		}
		if( ExistCommander( m_playerCmd ) )
		{
			Window.WriteLine( MLTable.GetString( 3308 ));
			FormWriteCmdAfter( ReportContextScript.GetPlayerSide(), m_playerCmd, p_wholehc, Color.white );
		}
		Window.WriteLine( MLTable.GetString( 3309 ) );
		for( int i = 0; i < m_playerMns.Length; i ++ )
		{
			if( ExistMonster( m_playerMns[i] ) )
			{
				FormWriteMnsAfter( ReportContextScript.GetPlayerSide(), m_playerMns[i], Color.white );
			}
		}		
		Window.WriteLine( " " );
		if( ExistCommander( m_enemyCmd ) )
		{
			Window.WriteLine( MLTable.GetString( 3308 ), Color.red );
			FormWriteCmdAfter( ReportContextScript.GetEnemySide(), m_enemyCmd, e_wholehc, Color.red );
		}
		Window.WriteLine( MLTable.GetString( 3309 ), Color.red );
		for( int i = 0; i < m_enemyMns.Length; i ++ )
		{
			if( ExistMonster( m_enemyMns[i] ) )
			{
				FormWriteMnsAfter( ReportContextScript.GetEnemySide(), m_enemyMns[i], Color.red );
			}
		}		
	}

	private void InsertReport( SIM_ReportBattleDetail detail )
	{
		// This guard keeps the result section to one copy per play.
		if( bInsertResult ) return;
		
		bInsertResult = true;
		

		Window.WriteLine( " " );
		Window.WriteLine( MLTable.GetString( 3295 ), Color.yellow );
		Window.WriteLine( " " );
		
		ShowBattleEnd( detail );
		
		Window.WriteLine( " " );
		Window.WriteLine( MLTable.GetString( 3296 ), Color.yellow );
		Window.WriteLine( " " );

		ReportParseResult.Parser parser = new ReportParseResult.Parser();
		ReportParseResult.ColorMessage[] results = parser.Parse( detail );
		parser = null;

		if( results == null ) return;

		for( int i = 0; i < results.Length; i ++ )
		{
			ReportParseResult.ColorMessage result = results[i];
			if( result == null ) continue;
			
			// White messages stay at tab level 0; any other color is indented one level.
			int layerLevel = 0;
			if( result.col != Color.white )
			{
				layerLevel = 1;
			}
			if( result.monster != null )
			{
				Window.WriteLine( result.monster.m_Side,
								  result.monster.m_Position,
								  (result.monster.m_Side == ReportContextScript.GetPlayerSide()),
								  layerLevel,
								  result.message,
								  result.col );
			}
			else
			{
				Window.WriteLine( layerLevel,
								  result.message,
								  result.col );
			}
		}
	}
	//======================================================================
	//	coroutine functions
	//======================================================================
	private IEnumerator CoPlay( SIM_ReportBattleDetail detail )
	{
		// Each play spawns its own window. If the prefab or its window component is missing,
		// nothing is written.
		GameObject OuterUI = Instantiate( ResourceManager.Load( "SIM/Report/Prefabs/ReportBattleSimpleLogWindow" ) ) as GameObject;
		if( OuterUI == null )
		{
			yield break;
		}
		SceneManager.AppendSceneRoot(OuterUI);
		Window = OuterUI.GetComponent<ReportBattleLogWindowScript>();
		if( !Window )
		{
			yield break;
		}
		Window.DlgtOnClose = TapClose;
		bInsertResult = false;

		InitActors( detail );
		
		ReportParseBattle.Parser parser = new ReportParseBattle.Parser();
		// Messages are parsed before any output but written only after the header and starting
		// teams.
		List<ReportParseBattle.ParseResult> parsed = parser.Parse( detail );
		parser = null;

		Window.WriteLine( MLTable.GetString( 3293 ), Color.yellow );
		Window.WriteLine( " " );
		if( ReportContextScript.Current != null )
		{
			string string_time_stamp = MLTable.GetString( 2124 );
			// The localized timestamp text has its [TIME_STAMP] placeholder replaced by the report
			// time in medium date style.
			string_time_stamp = string_time_stamp.Replace( "[TIME_STAMP]",
			                                               BundleInfo.GetSystemDateTime0(
															ReportContextScript.Current.timestamp,
															BundleInfo.DateStyle.MEDIUM ) );
			Window.WriteLine( string_time_stamp );
			Window.WriteLine( " " );
		}
		ShowBattleStart( detail );
		Window.WriteLine( " " );
		Window.WriteLine( MLTable.GetString( 3294 ), Color.yellow );
		Window.WriteLine( " " );
		
		if( parsed != null )
		{
			for( int i = 0; i < parsed.Count; i ++ )
			{
				ReportParseBattle.ParseResult result = parsed[i];
				PushMessageToWindow( result );
			}
		}
		
		// The result section comes last, so the PushMessageToWindow calls above still use the
		// normal format.
		InsertReport( detail );

		// There is no yield other than the early exits, so the whole log is built in one frame;
		// the view is then scrolled to the top.
		Window.ToTop();
	}
}
