/*
 * Fills one row of the report list from a ReportDataAdapter and forwards taps on it. Set stores
 * the row's callbacks, dims opened reports and writes the timestamp. It then dispatches on the
 * report's type to one Set* routine per report family. Each routine toggles the search and
 * location buttons, writes the two names and the location, freezes the icon on an outcome frame
 * and picks the summary string from MLTable. Set must run before any tap, because the tap handlers
 * and OnEnable read the report it stored.
 */
using UnityEngine;

[AddComponentMenu("")]
public class ReportListItemScript : MonoBehaviour
{
    /// <summary>
    /// ICON_TYPE
    /// </summary>
    enum ICON_TYPE
    {
        /// <summary>
        /// Each value is passed to InitIcon as an animation index, so reordering the enum changes
        /// which animation a row shows; ICON_ATTACK_WIN is 0 and ICON_ARENA_OTHER is 8.
        /// </summary>
        ICON_ATTACK_WIN = 0,
        ICON_ATTACK_LOSE,
        ICON_DEFENSE_WIN,
        ICON_DEFENSE_LOSE,
        ICON_OTHER,
        ICON_ARENA_WIN,
        ICON_ARENA_LOSE,
		ICON_ARENA_DRAW,
		ICON_ARENA_OTHER,
	}
	/// <summary>
	/// Every tap callback receives the report this row was filled from.
	/// </summary>
	public delegate void Callback( ReportDataAdapter report ) ;
	public Callback m_TapLocation;
	public Callback m_TapReport;
	public Callback m_TapSearch;
	public ReportApplicationScript.MODE m_Mode;
	public ReportDataAdapter m_SimReport;

	public PackedSprite m_Icon;
	public SystemText_Active2Script m_PlayerName;
	public SystemText_Active2Script m_OtherName;
	public SpriteText m_TimeStamp;
	public SystemText_Active2Script m_SummaryText;
	public SystemText_Active2Script m_LocationText;
	public UIButton m_LocationBtn;
	public UIButton m_LocationRed;
	public UIButton m_LocationGreen;
	public UIButton m_SearchBtn;
	/// <summary>
	/// Set once the row has been dimmed, so the colours are never halved a second time.
	/// </summary>
	private bool m_bHalfColor = false ;
	
	/// <summary>
	/// ｱﾗｲｱﾝｽ報告を設定
	/// </summary>
	void SetAlliance(SIM_ReportList.SIM_Report report)
	{
		// Alliance rows show no search button and none of the three location buttons.
		m_SearchBtn.gameObject.SetActive( false ) ;
		m_LocationBtn.gameObject.SetActive( false ) ;
		m_LocationRed.gameObject.SetActive( false ) ;
		m_LocationGreen.gameObject.SetActive( false ) ;

		InitIcon( (int)ICON_TYPE.ICON_OTHER );
		m_PlayerName.Text = report.alliance.from_user_name;
		m_OtherName.Text = report.alliance.from_alliance_name;
        if (m_SummaryText)
        {
            string text;
            // The summary text is chosen in this order: a non-empty caption, then sub_type 10,
            // then a non-empty _string, then a template picked by sub_type.
            if (report.alliance.caption.Length > 0)
            {
                text = HTMLUtility.ProcessNewLine(report.alliance.caption);
            }
            else if (report.sub_type == 10)
            {
                text = MLTable.GetString(1821);
                text = text.Replace("[USER_01]", report.alliance.from_user_name);
            }
            else if (report.alliance._string.Length > 0)
            {
                text = HTMLUtility.ProcessNewLine(report.alliance._string);
            }
            else
            {
                // Templates come from MLTable by id, and their [USER_01], [ALLIANCE_01] and
                // [ALLIANCE_02] markers are replaced with names from the report; e.g. sub_type 3
                // puts from_user_name in [USER_01] and to_alliance_name in [ALLIANCE_01].
                switch (report.sub_type)
                {
                    // Any sub_type without its own case, including 0, gets the sub_type 1
                    // template.
                    default:
                    case 1:
                        {
                            text = MLTable.GetString(1449);
                            text = text.Replace("[USER_01]", report.alliance.from_user_name);
                            text = text.Replace("[ALLIANCE_02]", report.alliance.to_alliance_name);
                        }
                        break;
                    case 2:
                        {
                            text = MLTable.GetString(1462);
                            // Here [ALLIANCE_01] takes the sender's alliance, whereas in cases 3
                            // to 6 the same marker takes to_alliance_name.
                            text = text.Replace("[ALLIANCE_01]", report.alliance.from_alliance_name);
                            text = text.Replace("[USER_01]", report.alliance.from_user_name);
                            text = text.Replace("[ALLIANCE_02]", report.alliance.to_alliance_name);
                        }
                        break;
                    case 3:
                        {
                            text = MLTable.GetString(1451);
                            text = text.Replace("[USER_01]", report.alliance.from_user_name);
                            text = text.Replace("[ALLIANCE_01]", report.alliance.to_alliance_name);
                        }
                        break;
                    case 4:
                        {
                            text = MLTable.GetString(1453); 
                            text = text.Replace("[USER_01]", report.alliance.from_user_name);
                            text = text.Replace("[ALLIANCE_01]", report.alliance.to_alliance_name);
                        }
                        break;
                    case 5:
                        {
                            text = MLTable.GetString(1454);
                            text = text.Replace("[USER_01]", report.alliance.from_user_name);
                            text = text.Replace("[ALLIANCE_01]", report.alliance.to_alliance_name);
                        }
                        break;
                    case 6:
                        {
                            text = MLTable.GetString(1454);
                            text = text.Replace("[USER_01]", report.alliance.from_user_name);
                            text = text.Replace("[ALLIANCE_01]", report.alliance.to_alliance_name);
                        }
                        break;
                    case 7:
                        {
                            text = MLTable.GetString(1458);
                            text = text.Replace("[USER_01]", report.alliance.from_user_name);
                        }
                        break;
                    case 8:
                        {
                            text = MLTable.GetString(1459);
                            text = text.Replace("[USER_01]", report.alliance.from_user_name);
                        }
                        break;
                    case 9:
                        {
                            text = MLTable.GetString(1460);
                            text = text.Replace("[USER_01]", report.alliance.from_user_name);
                        }
                        break;
                    case 10:
                        {
                            text = MLTable.GetString(1821);
                            text = text.Replace("[USER_01]", report.alliance.from_user_name);
                        }
                        break;
                    case 11:
                        {
                            text = HTMLUtility.ProcessNewLine(report.alliance._string);
                        }
                        break;
                    case 22:
                        {
                            text = HTMLUtility.ProcessNewLine(report.alliance._string);
                        }
                        break;
                    case 23:
                        {
                            text = HTMLUtility.ProcessNewLine(report.alliance._string);
                        }
                        break;
                }
            }
            m_SummaryText.Text = text;
        }
    }

    /// <summary>
    /// 戦闘情報を設定（攻撃・防衛共通）
    /// </summary>
    /// <param name="player">設定側</param>
    /// <param name="other">参照側</param>
    void SetBattlePlayerInfo(ref SIM_ReportList.SIM_Report.SIM_Battle.SIM_Player player, ref SIM_ReportList.SIM_Report.SIM_Battle.SIM_Player other)
	{
		// player goes to the first name field and other to the second, so callers choose which
		// side appears first by argument order; either text field may be absent.
		if( m_PlayerName )
		{
			m_PlayerName.Text = player.user_name;
		}
		if( m_OtherName )
		{
			m_OtherName.Text = other.user_name;
		}
    }
    /// <summary>
    /// 攻撃報告を設定
    /// </summary>
    void SetBattleAttack(SIM_ReportList.SIM_Report report)
    {
		// Attack rows offer search but hide the red and green location buttons; the plain location
		// button is not changed here.
		m_SearchBtn.gameObject.SetActive( true ) ;
		m_LocationRed.gameObject.SetActive( false ) ;
		m_LocationGreen.gameObject.SetActive( false ) ;

		// The location shown is the defender's field in both attack and defense rows.
		m_LocationText.Text = report.battle.defense.field_name;
        SetBattlePlayerInfo( ref report.battle.attack, ref report.battle.defense );
        // Only battle_result 1 counts as a win here, while the arena-style rows treat any non-zero
        // value as a win.
        bool isWin	= (report.battle.battle_result == 1);
        int iconType= isWin ? (int)ICON_TYPE.ICON_ATTACK_WIN : (int)ICON_TYPE.ICON_ATTACK_LOSE;
        InitIcon( iconType ) ;
        if( m_SummaryText )
        {			
            // sub_type is read as a REPORT_BATTLE_KIND; kinds not listed fall through to the plain
            // attack-result strings.
            switch ((Report.REPORT_BATTLE_KIND)report.sub_type)
            {
                case Report.REPORT_BATTLE_KIND.ATTACK:		/* 攻撃結果 */
                default:	/* ？ */
                    if( isWin )
                    {
			            m_SummaryText.Text = MLTable.GetString( 3298 ) ;
                    }
                    else
			        {
			            m_SummaryText.Text = MLTable.GetString( 3299 ) ;
                    }
                    break ;
                    
                case Report.REPORT_BATTLE_KIND.ATTACK_ROBBERY:	/* 略奪内容 */
                    if( isWin )
                    {
			            m_SummaryText.Text = MLTable.GetString( 3300 ) ;
                    }
                    else
		            {
			            m_SummaryText.Text = MLTable.GetString( 3301 ) ;
                    }
                    break ;
                        
                // Damage reports use a single string whatever the outcome.
                case Report.REPORT_BATTLE_KIND.ATTACK_DAMAGE:	/* 施設被害 */
                    m_SummaryText.Text = MLTable.GetString( 3302 );
                    break ;
            }
        }
    }

	/// <summary>
	/// 防衛報告を設定
	/// </summary>
	void SetBattleDefense(SIM_ReportList.SIM_Report report)
	{
		m_SearchBtn.gameObject.SetActive( true ) ;
		m_LocationRed.gameObject.SetActive( false ) ;
		m_LocationGreen.gameObject.SetActive( false ) ;

		m_LocationText.Text = report.battle.defense.field_name;
		// The arguments are swapped relative to attack rows, so the defender is shown as the first
		// name.
		SetBattlePlayerInfo( ref report.battle.defense, ref report.battle.attack );
		bool isWin	= (report.battle.battle_result == 1);
		int iconType= isWin ? (int)ICON_TYPE.ICON_DEFENSE_WIN : (int)ICON_TYPE.ICON_DEFENSE_LOSE;
		InitIcon( iconType ) ;
        if (m_SummaryText)
        {
            switch ((Report.REPORT_BATTLE_KIND)report.sub_type)
            {
                case Report.REPORT_BATTLE_KIND.DEFENCE:	/* 防衛結果 */
                default:	/* ？ */
                    if( isWin )
                    {
			            m_SummaryText.Text = MLTable.GetString( 3303 ) ;
                    }
                    else
			        {
			            m_SummaryText.Text = MLTable.GetString( 3304 ) ;
                    }
                    break ;
                    
                case Report.REPORT_BATTLE_KIND.DEFENCE_SUPPORT:	/* 増援防衛結果 */
                    if( isWin )
                    {
			            m_SummaryText.Text = MLTable.GetString( 3305 ) ;
                    }
                    else
		            {
			            m_SummaryText.Text = MLTable.GetString( 3306 ) ;
                    }
                    break ;
                    
                // Robbery on the defending side reuses the plain defense strings 3303 and 3304.
                case Report.REPORT_BATTLE_KIND.DEFENCE_ROBBERY:	/* 略奪内容 */
                    if( isWin )
                    {
			            m_SummaryText.Text = MLTable.GetString( 3303 ) ;
                    }
                    else
		            {
			            m_SummaryText.Text = MLTable.GetString( 3304 ) ;
                    }
                    break ;
                        
                case Report.REPORT_BATTLE_KIND.DEFENCE_DAMAGE:	/* 施設被害 */
                    m_SummaryText.Text = MLTable.GetString( 3307 ) ;
                    break ;
            }
        }
    }

	/// <summary>
	/// 勝負方報告を設定
	/// </summary>
	void SetBattleDuel(SIM_ReportList.SIM_Report report)
	{
		m_SearchBtn.gameObject.SetActive( false ) ;
		m_LocationRed.gameObject.SetActive( false ) ;
		m_LocationGreen.gameObject.SetActive( false ) ;

		m_LocationText.Text = report.battle.defense.field_name;
		SetBattlePlayerInfo( ref report.battle.attack, ref report.battle.defense );
		int iconType;
		// The draw flag is checked first, so a drawn battle shows the draw icon whatever
		// battle_result holds.
		if( report.battle.battle_draw != 0 )	// draw
		{
			iconType= (int)ICON_TYPE.ICON_ARENA_DRAW;
		}
		else if( report.battle.battle_result != 0 )	// win
		{
			iconType= (int)ICON_TYPE.ICON_ARENA_WIN;
		}
		else									// lose
		{
			iconType= (int)ICON_TYPE.ICON_ARENA_LOSE;
		}
		InitIcon( iconType ) ;
        if (m_SummaryText)
        {
            ushort mlkey;
            // The text depends on report.type and the icon chosen above. Types 7 and 11 use 1982
            // for a win and 1980 for a loss, every other type uses 1981 and 1979, and a draw gives
            // 1983 in both. E.g. type 7 with battle_result 1 and no draw gives 1982, while types
            // 4, 5, 9 and 10 take the default branch.
            switch (report.type)
            {
                // Draw win lose
                case 6:
                default: /* 勝負(敗北者) */
                    switch ((ReportListItemScript.ICON_TYPE)iconType)
                    {
                        case ReportListItemScript.ICON_TYPE.ICON_ARENA_DRAW:
                        default: mlkey = 1983; break;
                        case ReportListItemScript.ICON_TYPE.ICON_ARENA_WIN: mlkey = 1981; break;
                        case ReportListItemScript.ICON_TYPE.ICON_ARENA_LOSE: mlkey = 1979; break;
                    }
                    break;
                case 7:        /* 勝負(敗北先) */
                case 11:        /* ボス勝負(敗北) */
                    switch ((ReportListItemScript.ICON_TYPE)iconType)
                    {
                        case ReportListItemScript.ICON_TYPE.ICON_ARENA_DRAW:
                        default: mlkey = 1983; break;
                        case ReportListItemScript.ICON_TYPE.ICON_ARENA_WIN: mlkey = 1982; break;
                        case ReportListItemScript.ICON_TYPE.ICON_ARENA_LOSE: mlkey = 1980; break;
                    }
                    break;
            }
            m_SummaryText.Text = MLTable.GetString( mlkey );
        }
    }

	/// <summary>
	/// 討伐報告を設定
	/// </summary>
	void SetBattleRaid(SIM_ReportList.SIM_Report report)
	{
		// Raid rows never offer search or the plain location button; only one of the coloured
		// location buttons is hidden.
		m_SearchBtn.gameObject.SetActive( false ) ;
		m_LocationBtn.gameObject.SetActive( false ) ;
		m_LocationText.Text = report.battle.defense.field_name;
		// Types 22 and 23 hide the green button and leave the red one; every other raid type hides
		// the red and leaves the green.
		switch(report.type)
		{
			case 22:
			case 23:
				m_LocationGreen.gameObject.SetActive( false ) ;
				break ;
			default:
				m_LocationRed.gameObject.SetActive( false ) ;
				break ;
		}
		SetBattlePlayerInfo( ref report.battle.attack, ref report.battle.defense );

		int iconType;
		if( report.battle.battle_draw != 0 )	// draw
		{
			iconType= (int)ICON_TYPE.ICON_ARENA_DRAW;
		}
		else if( report.battle.battle_result != 0 )	// win
		{
			iconType= (int)ICON_TYPE.ICON_ARENA_WIN;
		}
		else									// lose
		{
			iconType= (int)ICON_TYPE.ICON_ARENA_LOSE;
		}
		InitIcon( iconType ) ;
        if (m_SummaryText)
        {
            ushort mlkey;
            // Set routes only types 19 to 23 here, none of which is 6, 7 or 11, so each takes the
            // default branch and the text follows the icon alone.
            switch (report.type)
            {
                // Draw win lose
                case 6:
                default: /* 勝負(敗北者) */
                    switch ((ReportListItemScript.ICON_TYPE)iconType)
                    {
                        case ReportListItemScript.ICON_TYPE.ICON_ARENA_DRAW:
                        default: mlkey = 1983; break;
                        case ReportListItemScript.ICON_TYPE.ICON_ARENA_WIN: mlkey = 1981; break;
                        case ReportListItemScript.ICON_TYPE.ICON_ARENA_LOSE: mlkey = 1979; break;
                    }
                    break;
                case 7:        /* 勝負(敗北先) */
                case 11:        /* ボス勝負(敗北) */
                    switch ((ReportListItemScript.ICON_TYPE)iconType)
                    {
                        case ReportListItemScript.ICON_TYPE.ICON_ARENA_DRAW:
                        default: mlkey = 1983; break;
                        case ReportListItemScript.ICON_TYPE.ICON_ARENA_WIN: mlkey = 1982; break;
                        case ReportListItemScript.ICON_TYPE.ICON_ARENA_LOSE: mlkey = 1980; break;
                    }
                    break;
            }
            m_SummaryText.Text = MLTable.GetString( mlkey );
        }
    }

	/// <summary>
	/// 討伐報告を設定
	/// </summary>
	void SetBattleDebrisRaid(SIM_ReportList.SIM_Report report)
	{
		m_SearchBtn.gameObject.SetActive( false ) ;
		m_LocationBtn.gameObject.SetActive( false ) ;
		m_LocationText.Text = report.battle.defense.field_name;
		// Types 17 and 18 keep the red button; 14 to 16 keep the green one.
		switch(report.type)
		{
			case 17:
			case 18:
				m_LocationGreen.gameObject.SetActive( false ) ;
				break ;
			default:
				m_LocationRed.gameObject.SetActive( false ) ;
				break ;
		}
		SetBattlePlayerInfo( ref report.battle.attack, ref report.battle.defense );

		int iconType;
		if( report.battle.battle_draw != 0 )	// draw
		{
			iconType= (int)ICON_TYPE.ICON_ARENA_DRAW;
		}
		else if( report.battle.battle_result != 0 )	// win
		{
			iconType= (int)ICON_TYPE.ICON_ARENA_WIN;
		}
		else									// lose
		{
			iconType= (int)ICON_TYPE.ICON_ARENA_LOSE;
		}
		InitIcon( iconType ) ;
        if (m_SummaryText)
        {
            ushort mlkey;
            // Types 14 to 18 all reach the default branch, as in SetBattleRaid.
            switch (report.type)
            {
                // Draw win lose
                case 6:
                default: /* 勝負(敗北者) */
                    switch ((ReportListItemScript.ICON_TYPE)iconType)
                    {
                        case ReportListItemScript.ICON_TYPE.ICON_ARENA_DRAW:
                        default: mlkey = 1983; break;
                        case ReportListItemScript.ICON_TYPE.ICON_ARENA_WIN: mlkey = 1981; break;
                        case ReportListItemScript.ICON_TYPE.ICON_ARENA_LOSE: mlkey = 1979; break;
                    }
                    break;
                case 7:        /* 勝負(敗北先) */
                case 11:        /* ボス勝負(敗北) */
                    switch ((ReportListItemScript.ICON_TYPE)iconType)
                    {
                        case ReportListItemScript.ICON_TYPE.ICON_ARENA_DRAW:
                        default: mlkey = 1983; break;
                        case ReportListItemScript.ICON_TYPE.ICON_ARENA_WIN: mlkey = 1982; break;
                        case ReportListItemScript.ICON_TYPE.ICON_ARENA_LOSE: mlkey = 1980; break;
                    }
                    break;
            }
            m_SummaryText.Text = MLTable.GetString( mlkey );
        }
    }




	/// <summary>
	/// ｱﾘｰﾅ被害報告を設定
	/// </summary>
	void SetArenaAlliance(SIM_ReportList.SIM_Report report)
	{
		m_SearchBtn.gameObject.SetActive( false ) ;
		m_LocationBtn.gameObject.SetActive( false ) ;
		m_LocationText.Text = report.battle.defense.field_name;
		// Set routes only types 24 and 25 here, so the green button is the one hidden and the red
		// one stays.
		switch(report.type)
		{
			case 24:
			case 25:
				m_LocationGreen.gameObject.SetActive( false ) ;
				break ;
			default:
				m_LocationRed.gameObject.SetActive( false ) ;
				break ;
		}
		SetBattlePlayerInfo( ref report.battle.attack, ref report.battle.defense );

		// These rows use a fixed icon rather than one chosen from the outcome.
		InitIcon( (int)ICON_TYPE.ICON_ARENA_OTHER );
		if( m_SummaryText )
		{
			string text = string.Empty;
			// A non-empty caption takes precedence over _string; if both are empty the summary is
			// cleared.
			if( report.battle.caption.Length > 0 )
			{
				text = HTMLUtility.ProcessNewLine( report.battle.caption );
			}
			else if( report.battle._string.Length > 0 )
			{
				text = HTMLUtility.ProcessNewLine( report.battle._string );
			}
			m_SummaryText.Text = text;
		}
    }

    /// <summary>
    /// ｳﾘﾝﾌﾟｯﾄ試験/ﾏｷﾞﾅﾘﾌﾟｯﾄ討伐（が戦）報告を設定
    /// </summary>
    void SetBattleExam(SIM_ReportList.SIM_Report report)
    {
		m_SearchBtn.gameObject.SetActive( false ) ;
		m_LocationRed.gameObject.SetActive( false ) ;
		m_LocationGreen.gameObject.SetActive( false ) ;

		m_LocationText.Text = report.battle.defense.field_name;
        SetBattlePlayerInfo( ref report.battle.attack, ref report.battle.defense );
		int iconType;
		if( report.battle.battle_draw != 0 )	// draw
		{
			iconType= (int)ICON_TYPE.ICON_ARENA_DRAW;
		}
		else if( report.battle.battle_result != 0 )	// win
		{
			iconType= (int)ICON_TYPE.ICON_ARENA_WIN;
		}
		else									// lose
		{
			iconType= (int)ICON_TYPE.ICON_ARENA_LOSE;
		}
		InitIcon( iconType ) ;
        if( m_SummaryText )
        {
            ushort mlkey ;
            // Set routes only type 8 here, so the default branch applies and the text follows the
            // icon.
            switch (report.type)
            {
                // Draw win lose
                case 6:
				default: /* 勝負(敗北者) */
                    switch( (ReportListItemScript.ICON_TYPE)iconType )
                    {
                        case ReportListItemScript.ICON_TYPE.ICON_ARENA_DRAW:
                        default:                                                mlkey = 1983; break ;
                        case ReportListItemScript.ICON_TYPE.ICON_ARENA_WIN:     mlkey = 1981; break ;
                        case ReportListItemScript.ICON_TYPE.ICON_ARENA_LOSE:    mlkey = 1979; break ;
                    }
                    break ;
                case 7 :        /* 勝負(敗北先) */
				case 11 :		/* ボス勝負(敗北) */
                    switch( (ReportListItemScript.ICON_TYPE)iconType )
                    {
                        case ReportListItemScript.ICON_TYPE.ICON_ARENA_DRAW:
                        default:                                                mlkey = 1983; break ;
                        case ReportListItemScript.ICON_TYPE.ICON_ARENA_WIN:     mlkey = 1982; break ;
                        case ReportListItemScript.ICON_TYPE.ICON_ARENA_LOSE:    mlkey = 1980; break ;
                    }
                    break ;
            }
            m_SummaryText.Text = MLTable.GetString( mlkey );
        }
    }
	
	/// <summary>
	/// 色を半分にする
	/// </summary>
	UnityEngine.Color HalfColor(UnityEngine.Color col)
	{
		// Alpha is left alone, so only brightness drops; e.g. (1, 0.8, 0.4, 1) becomes (0.5, 0.4,
		// 0.2, 1). Color is a struct, so the caller must assign the returned value.
		col.r = col.r / 2;
		col.g = col.g / 2;
		col.b = col.b / 2;
		return col;
	}
	
	/// <summary>
	/// ﾘｽﾄ項目の表示色を2分の1にする
	/// </summary>
	void ToHalfColor()
	{
		// Without the flag, a second call, such as Set on an opened report followed by TapReport,
		// would quarter the colours.
		if( !m_bHalfColor )
		{
			m_bHalfColor = true;
			m_Icon.Color = HalfColor( m_Icon.Color );
			// Only the icon and the summary text are dimmed; the names, timestamp and location
			// keep their colour.
			m_SummaryText.m_TextSprite.Color = HalfColor( m_SummaryText.m_TextSprite.Color );
		}
	}

	/// <summary>
	/// 設定
	/// </summary>
	public void Set( ReportDataAdapter simReport,Callback TapReport,Callback TapLocation,Callback TapSearch, ReportApplicationScript.MODE Mode )
	{
		m_SimReport = simReport;
		m_TapReport = TapReport;
		m_TapLocation = TapLocation;
		m_TapSearch = TapSearch;
		m_Mode = Mode;

		// In arena mode the location callback is dropped, so TapLocation does nothing for these
		// rows.
		if( Mode == ReportApplicationScript.MODE.ARENA )
		{
			m_TapLocation = null;
		}

		// Reports whose open flag is set are shown dimmed.
		if( simReport.GetOpenFlg() )
		{
			ToHalfColor();
		}
		
		if( m_TimeStamp )
		{
			m_TimeStamp.Text = BundleInfo.GetSystemDateTime0(simReport.m_SimReport.timestamp, BundleInfo.DateStyle.MEDIUM);
		}
        // Types 4 to 11 except 8 are arena duels, 8 is the exam, 14 to 18 are debris raids, 19 to
        // 23 are raids, and 24 and 25 are battlefield reports. Type 1 and any unlisted type, such
        // as 12 or 13, are drawn as attacks.
        switch (simReport.m_SimReport.type)
        {
            /* 戦闘状況報告ﾘｽﾄ */
            case (1):
            default:
                SetBattleAttack(simReport.m_SimReport);
                break;
            case (2):
                SetBattleDefense(simReport.m_SimReport);
                break;
            case (3): /* ｱﾗｲｱﾝｽ活動 */
                SetAlliance(simReport.m_SimReport);
                break;
            /* ｱﾘｰﾅ報告ﾘｽﾄ */
            case (4):
            case (5):
            case (6):
            case (7):
            case (9):
            case (10):
            case (11):
                SetBattleDuel(simReport.m_SimReport);
                break;
            /* 討伐ﾘｽﾄ */
            case (19):
            case (20):
            case (21):
            case (22):
            case (23):
                SetBattleRaid(simReport.m_SimReport);
                break;
            /* 討伐（瓦礫）ﾘｽﾄ */
            case (14):
            case (15):
            case (16):
            case (17):
            case (18):
                SetBattleDebrisRaid( simReport.m_SimReport ) ;
                break ;
            /* 試験場【が戦】/ﾏｷﾞﾅﾘﾌﾟｯﾄ 討伐ﾘｽﾄ */
            case (8):
                SetBattleExam(simReport.m_SimReport);
                break;
            /* 戦場報告ﾘｽﾄ */
            case (24):
            case (25):
                SetArenaAlliance(simReport.m_SimReport);
                break;
        }
	}
	
	/// <summary>
	/// ｱｲｺﾝのｱﾆﾒｰｼｮﾝ設定、指定されたｲﾝﾃﾞｯｸｽのｱﾆﾒｰｼｮﾝを再生、途中で停止して
	/// </summary>
	/// <param name="index"></param>
	void InitIcon( int index ) {
		// Every Set* routine calls this once per fill with an ICON_TYPE value, so the row's icon
		// is fixed by the report's family and outcome.
		m_Icon.PlayAnim(0, index);
		m_Icon.PauseAnim();
	}

	void TapLocation()
	{
		if( m_TapLocation != null )
		{
			m_TapLocation( m_SimReport ) ;
		}
	}
	
	void TapReport()
	{
		if( m_TapReport != null )
		{
			// The row is dimmed only when a report callback exists, marking the report as opened
			// on screen.
			m_TapReport( m_SimReport ) ;
			ToHalfColor();
		}
	}
	
	void OnEnable()
	{
		// m_SimReport is null until Set runs, so an enable before Set does nothing. For alliance
		// reports the location button is hidden again on each enable, with its renderer turned off
		// as well.
		if( m_SimReport != null )
		{
			switch( m_SimReport.m_SimReport.type )
			{
				case 3: /* ｱﾗｲｱﾝｽ活動 */
					// 戦場座標
					if( m_LocationBtn )
					{
						m_LocationBtn.renderer.enabled = false ;
						m_LocationBtn.gameObject.SetActive( false ) ;
					}
					break ;
			}
		}
	}
	
	void TapSearch()
	{
		if( m_TapSearch != null )
		{
			// Search is offered only on attack and defense rows, the only ones whose search button
			// is shown.
			m_TapSearch( m_SimReport ) ;
		}
	}
}
