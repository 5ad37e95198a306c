/*
 * Shows the text of one battle or alliance report in a window. After a short delay it either
 * passes a target user name to a mail callback or fires the inherited OK, Cancel or Close
 * delegate, and then destroys its own GameObject. SetInitData builds the text and copies it into a
 * child GenericWindow, TapMail arms the mail path, and Update runs the delayed actions each frame.
 * m_Status, m_Timer, m_InitialText and the OK, Cancel and Close delegates come from
 * ShopGenericWindowScript, and both paths share m_Timer.
 */
using UnityEngine;
using System;

/// <summary>
/// An empty menu path keeps this component out of Unity's Add Component menu.
/// </summary>
[AddComponentMenu("")]
public class ReportOtherWindowScript : ShopGenericWindowScript
{
	public delegate void Callback();
	public delegate void MailCallback( string targetuser );
	
	/// <summary>
	/// Receives the user name chosen in Update; if it is null, a mail tap just closes the window
	/// after the delay.
	/// </summary>
	public MailCallback DlgtOnMail;

	/// <summary>
	/// Stored by SetInitData and read again in Update, so SetInitData must run before a mail tap is
	/// handled.
	/// </summary>
	protected SIM_ReportList.SIM_Report	m_Report;
	protected bool						m_bMail;

	/// <summary>
	/// Chooses the text in this order. For a battle report it uses the local _string, else the
	/// caption. For an alliance report it uses _string, else the caption, else a template chosen by
	/// sub_type with names filled in. If a battle report has neither string, the text stays empty.
	/// </summary>
	public void SetInitData( SIM_ReportList.SIM_Report report )
	{
		m_Report = report;

		//補足メッセージ
		string strOption = string.Empty;

		// 戦闘レポート
		if ( report.battle != null )
		{
			//ローカルパラメータ
			if ( report.battle._string.Length > 0 )
			{ 
				strOption = HTMLUtility.ProcessNewLine( report.battle._string );
			}
			//サーバパラメータ
			else if ( report.battle.caption.Length > 0 )
			{ 
				strOption = HTMLUtility.ProcessNewLine( report.battle.caption );
			}
		}
		// 同盟関係
		else
		{
			//ローカルパラメータ
			if ( report.alliance._string.Length > 0 )
			{
				strOption = HTMLUtility.ProcessNewLine( report.alliance._string );
			}
			//サーバパラメータ
			else if ( report.alliance.caption.Length > 0 )
			{
				strOption = HTMLUtility.ProcessNewLine( report.alliance.caption );
			}
			else
			{
				// Unknown sub_type values fall to default and get the same template as case 1; for
				// example, sub_type 99 with from_user_name "A" puts "A" in [USER_01].
				switch ( report.sub_type )
				{
				// 同盟の申請があったとき(自分が受けた場合)
				case 1:
				default:
					strOption = MLTable.GetString( 1449 );
					strOption = strOption.Replace( "[USER_01]", report.alliance.from_user_name );
					strOption = strOption.Replace( "[ALLIANCE_02]", report.alliance.to_alliance_name );
					break;

				// 同盟の申請があったとき(自分が申請した場合)
				case 2:
					strOption = MLTable.GetString( 1462 );
					strOption = strOption.Replace( "[ALLIANCE_01]", report.alliance.from_alliance_name );
					strOption = strOption.Replace( "[USER_01]", report.alliance.from_user_name );
					strOption = strOption.Replace( "[ALLIANCE_02]", report.alliance.to_alliance_name );
					break;

				// 同盟の承認（受諾）があったとき(自分が承認した場合)
				case 3:
					strOption = MLTable.GetString( 1451 );
					strOption = strOption.Replace( "[USER_01]", report.alliance.from_user_name );
					strOption = strOption.Replace( "[ALLIANCE_01]", report.alliance.to_alliance_name );
					break;

				// 同盟の承認（受諾）があったとき(自分で申請否認した場合)
				case 4:
					strOption = MLTable.GetString( 1453 );
					strOption = strOption.Replace( "[USER_01]", report.alliance.from_user_name );
					strOption = strOption.Replace( "[ALLIANCE_01]", report.alliance.to_alliance_name );
					break;

				// 同盟の破棄があったとき(送った人　※自分)
				case 5:
					strOption = MLTable.GetString( 1454 );
					strOption = strOption.Replace( "[USER_01]", report.alliance.from_user_name );
					strOption = strOption.Replace( "[ALLIANCE_01]", report.alliance.to_alliance_name );
					break;

				// 破棄があったとき(送った人　※自分以外)
				case 6:
					strOption = MLTable.GetString( 1454 );
					strOption = strOption.Replace( "[USER_01]", report.alliance.from_user_name );
					strOption = strOption.Replace( "[ALLIANCE_01]", report.alliance.to_alliance_name );
					break;

				// 戦争申請がたまった通知
				case 7:
					strOption = MLTable.GetString( 1458 );
					strOption = strOption.Replace( "[USER_01]", report.alliance.from_user_name );
					break;

				// 休戦申請があったとき
				case 8:
					strOption = MLTable.GetString( 1459 );
					strOption = strOption.Replace( "[USER_01]", report.alliance.from_user_name );
					break;

				// 期間限定で発生した集結休戦レポートをすべて見送った場合に送信
				case 9:
					strOption = MLTable.GetString( 1460 );
					strOption = strOption.Replace( "[USER_01]", report.alliance.from_user_name );
					break;

				// 集結休戦準備期間申請送信者
				case 10:
					strOption = HTMLUtility.ProcessNewLine( report.alliance._string );
					break;

				// 集結休戦準備期間申請受信者
				case 11:
					strOption = HTMLUtility.ProcessNewLine( report.alliance._string );
					break;

				// 集結休戦高レベル
				case 22:
					strOption = HTMLUtility.ProcessNewLine( report.alliance._string );
					break;

				// 集結休戦高レベル
				case 23:
					strOption = HTMLUtility.ProcessNewLine( report.alliance._string );
					break;
				}
			}
		}

		m_InitialText = strOption;

		// Without a child GenericWindow, only m_InitialText is set.
		GenericWindow Slave = GetComponentInChildren<GenericWindow>();
		if ( Slave != null )
		{
			Slave.m_Text = this.m_InitialText;
		}
	}


	/// <summary>
	/// Ignored once a status is chosen or a mail tap is pending, so only one closing action can
	/// start; the timer restarts for the 0.25 second delay.
	/// </summary>
	void	TapMail()
	{
		if( m_Status != STATUS.NONE ){ return; }
		if( m_bMail	){ return; }

		m_bMail	= true;
		m_Timer = 0.0f;
	}


	private	void	Update()
	{
		// The mail path is checked first and ends in a return, so it takes priority over any
		// status.
		if( m_bMail )
		{
			m_Timer += Time.deltaTime;
			if( m_Timer < 0.25f ){ return; }

			if( DlgtOnMail != null )
			{
				string		targetuser;
				// Battle reports mail the attacking user; alliance reports use send_user_name and
				// fall back to from_user_name when it is empty.
				if( m_Report.battle != null )
				{
					targetuser	= m_Report.battle.attack.user_name;	
				}
				else
				{
					if( m_Report.alliance.send_user_name.Length > 0 )
					{
						targetuser	= m_Report.alliance.send_user_name;
					}
					else
					{
						targetuser	= m_Report.alliance.from_user_name;	//送ったひと
					}
				}
	
				DlgtOnMail( targetuser );
			}
			GameObject.Destroy( this.gameObject );
			return;
		}
	
	// Waits 0.25 seconds after a status is set, calls the matching delegate if one is assigned,
	// then destroys the window.
	if( m_Status != STATUS.NONE )
	{
		m_Timer += Time.deltaTime;
		if( m_Timer < 0.25f ){ return; }

		switch( m_Status )
		{
		case STATUS.NONE:	return;
		case STATUS.OK:		if( DlgtOnOK != null ){ DlgtOnOK();} break;
		case STATUS.CANCEL:	if( DlgtOnCancel != null ){ DlgtOnCancel();} break;
		case STATUS.CLOSE:	if( DlgtOnClose != null ){ DlgtOnClose();} break;
		}

		GameObject.Destroy( this.gameObject );
		return;
	  }
	}
}
