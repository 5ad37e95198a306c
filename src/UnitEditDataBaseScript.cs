/*
 * Keeps the client-side copy of the player's monsters, commanders, units, towns and creation
 * tasks, plus the short-lived state of the skill-up, skill-learn and awakening screens. Parse_*
 * methods decode server dictionaries through ServerUtility and merge the results into the lists,
 * copying new values into existing objects so held references stay current. Update_* methods react
 * to UI picks by moving monsters between the base slot, the requested-material list and the
 * selectable list, then recomputing costs. Card lists for display are built lazily and cached
 * until a list change clears them. FixedUpdate ticks stamina recovery once per whole second.
 */
using System.Collections.Generic;

/// <summary>
/// A MonoBehaviour, so its state lives as long as the component. Awake installs a default sort
/// before any server data arrives.
/// </summary>
public class UnitEditDataBaseScript : UnityEngine.MonoBehaviour
{
    //-----------------------------------------------------------------
    private List<SIM_Monster>	m_MonsterList	= new List<SIM_Monster>();	// モンスター情報リスト
	private List<SIM_Commander>	m_CommanderList = new List<SIM_Commander>();// 指揮官情報リスト
	/// <summary>
	/// Entries are matched by the pair field_id and deck_idx. They are added or updated but never
	/// removed.
	/// </summary>
	private List<SIM_MonsterUnit>	m_UnitList		= new List<SIM_MonsterUnit>();		// 出陣情報リスト
	/// <summary>
	/// Matched by field_id. The list order is what GetFieldId indexes into.
	/// </summary>
	private List<SIM_MonsterTown>	m_TownList		= new List<SIM_MonsterTown>();		// 拠点情報リスト
	/// <summary>
	/// Null until a reply carries task data. Each refresh replaces it wholesale instead of merging.
	/// </summary>
	private List<SIM_CityTaskCreate> m_TaskCreateList;									// モンスター生成情報リスト
    /// <summary>
    /// Mode and SVal come from the server in Init. Value is recomputed locally each time the unit
    /// or synthesis state changes.
    /// </summary>
    private UnitEditCommonDefine.TutorialInfo m_TutorialInfo = new UnitEditCommonDefine.TutorialInfo();					// チュートリアル情報
    
	/// <summary>
	/// Null when no base is chosen. When set, it is an element of m_MonsterList, not a separate
	/// copy.
	/// </summary>
	private SIM_Monster			m_BaseMonster;			            // ベースにするモンスター情報
    /// <summary>
    /// Null rather than empty when nothing is requested, so every reader null-checks before
    /// iterating.
    /// </summary>
    private List<SIM_Monster>	m_AddRequestMonsterList;			// スキル強化・スキル継承に使用するモンスター情報リスト
    private List<SIM_Monster>	m_AddEnableMonsterList;				// スキル強化・スキル継承に使用できるモンスター情報リスト
	/// <summary>
	/// Lazily built, sorted card cache for GetMonsterList. It is set to null whenever monsters,
	/// units or sort settings change, and rebuilt on the next call.
	/// </summary>
	private List<UnitEditCommonDefine.CardData>	m_CardMonsterList;						// モンスター情報
	/// <summary>
	/// Card cache for GetAddMonsterList. Its source depends on whether a base monster is set, so
	/// every change to the base or the selectable list clears it.
	/// </summary>
	private List<UnitEditCommonDefine.CardData>	m_CardAddMonsterList;					// 追加するモンスター情報
    /// <summary>
    /// Set only while tutorial Mode is 8. Reset does not clear this flag or the next one, so they
    /// persist across screens.
    /// </summary>
    private bool				m_DoneSkillupExec;      // スキル強化演出を見たかどうか
    private bool				m_DoneSkillupEffect;    // スキル強化効果を見たかどうか
    private int                 m_MonsterMax;           // 所持できるモンスター上限数
	private int                 m_MonsterDeleteGetCrystal;	// モンスター売却で獲得できるクリスタルの数
    private int                 m_StatusResetUseCp;     // ステータスリセットに消費するゴールド
	private int                 m_PriceCp;              // スキル強化・スキル継承に消費するゴールド
    private int                 m_PriceDp;              // スキル強化に消費する強化費用
	private int                 m_AgainCp;              // スキル継承もう一度挑戦に消費するゴールド
	/// <summary>
	/// Server integer used as a flag. CanAgain treats any non-zero value as true.
	/// </summary>
	private int                 m_CanAgain;             // スキル継承でもう一度挑戦を使用可能かどうか
	/// <summary>
	/// Integer flag read by IsFinish as non-zero.
	/// </summary>
	private int                 m_IsFinish;             // スキル継承パネル終了かどうか
    private int                 m_SuccessRateCp;        // スキル継承成功率（ゴールド）
    private int                 m_SuccessRateDp;        // スキル継承成功率（強化費用）
    /// <summary>
    /// The numbered pairs below hold before (1) and after (2) values from exec replies. On list
    /// screens m_SkillExp1 instead holds the projected experience gain.
    /// </summary>
    private int					m_Result;               // 実行結果
    private int					m_SkillId1;             // スキルID1
    private int					m_SkillId2;				// スキルID2
    private int					m_SkillLevel1;          // スキルレベル1
    private int					m_SkillLevel2;          // スキルレベル2
    private int					m_SkillExp1;            // スキルの経験値1
    private int					m_SkillExp2;            // スキルの経験値2
    private int					m_AwakeLevel1;          // 覚醒レベル1
    private int					m_AwakeLevel2;          // 覚醒レベル2
    private int					m_AwakeExp1;            // 覚醒の経験値1
    private int					m_AwakeExp2;            // 覚醒の経験値2
    private int					m_StatusPoint1;         // ステータスポイント1
    private int					m_StatusPoint2;         // ステータスポイント2

    private UnitEditCommonDefine.SortInfo[]		m_SortInfoArray;		// ソート情報配列
    /// <summary>
    /// Seconds accumulated by FixedUpdate. Reset sets it and m_OldTime back to zero together, so
    /// recovery restarts from a clean count.
    /// </summary>
    private float				m_Time;					// 時間
	/// <summary>
	/// Last whole second already applied to stamina. Comparing against it turns fractional time
	/// into whole-second steps.
	/// </summary>
	private int                 m_OldTime;              // 前回の時間

    //-----------------------------------------------------------------
    // プレゼント用
	private int					m_Page;					// ページ数
	private int					m_PageMax;				// ページ数最大
	private int					m_NumPresent;			// 現在のページのプレゼント数
	private int					m_TotalPresent;			// プレゼント合計
	private string				m_Telop = string.Empty;					// 合成・覚醒成功時のテロップ
	private int					m_AddAwakeExp;			// 覚醒経験値上昇量
    private string				m_ConfirmMessage = string.Empty;		// 確認メッセージ
    private string              m_Message = string.Empty;               // 覚醒時のメッセージ

	private string				m_BonusMessage = string.Empty;			// ボーナスメッセージ
	/// <summary>
	/// Default cap of 20, restored by Reset and ResetBaseMonster. Only Parse_MonsterAwakeList
	/// overwrites it from the server.
	/// </summary>
	private int					m_MaxAwakeExp = 20;						// 覚醒最大経験値
	
	private void Awake()
	{
		// Three sort entries (rarity, race, cost) that are used until Init replaces them with the
		// player's saved sort from the server.
		m_SortInfoArray = new UnitEditCommonDefine.SortInfo[3];
		m_SortInfoArray[0] = new UnitEditCommonDefine.SortInfo( UnitEditCommonDefine.SortKey.Rarity, UnitEditCommonDefine.SortOrder.Lower );
		m_SortInfoArray[1] = new UnitEditCommonDefine.SortInfo( UnitEditCommonDefine.SortKey.Race, UnitEditCommonDefine.SortOrder.Upper );
		m_SortInfoArray[2] = new UnitEditCommonDefine.SortInfo( UnitEditCommonDefine.SortKey.Cost, UnitEditCommonDefine.SortOrder.Lower );
	}

    //-----------------------------------------------------------------
    // Updateメソッドではだめ。他スクリプトのUpdateメソッド内で使われるかもしれない。
    private void FixedUpdate()
    {
        // m_MonsterList is created at field init, so in practice this always passes. Recovery then
        // runs every fixed step.
        if( m_MonsterList != null )
        {
            // Inside FixedUpdate, Unity's Time.deltaTime returns the fixed timestep, so m_Time
            // advances by that step each call.
            m_Time += UnityEngine.Time.deltaTime;

            // Truncation to whole seconds. For example, m_Time going from 2.98 to 3.01 gives time
            // 3 against m_OldTime 2, so one second is applied.
            int time = (int)m_Time;
            if( time != m_OldTime )
            {
                // Usually 1. It can be larger if several seconds accumulate between ticks, and
                // calcStamina handles any positive step.
                int diffTime = time - m_OldTime;
                m_OldTime = time;

				// Monsters with null data or null uniqData are skipped, which covers entries
				// without per-instance data.
				foreach( SIM_Monster monster in m_MonsterList )
				{
					if( monster != null &&
						monster.uniqData != null )
					{
                        // The integer state from the server is cast to MonsterState. Any value not
                        // listed explicitly falls to default and recovers.
                        switch( (UnitEditCommonDefine.MonsterState)monster.uniqData.state )
                        {
                            // Unlisted states recover stamina exactly like Wait.
                            default:
                                calcStamina( monster, diffTime );
                                break;

							case UnitEditCommonDefine.MonsterState.Wait:
                                calcStamina( monster, diffTime );
								break;
                            
                            // Monsters sortieing or returning from battle get no recovery, and
                            // their recovery_time is left untouched.
                            case UnitEditCommonDefine.MonsterState.BattleSortie:
                            case UnitEditCommonDefine.MonsterState.BattleReturn:
								break;
                        }
					}
				}
            }
        }
    }
    //-----------------------------------------------------------------
    private void calcStamina( SIM_Monster monster, int diffTime )
    {
        // Moves stamina linearly toward stamina_max so that it reaches the max exactly when
        // recovery_time hits zero. Nothing happens when recovery_time is already zero or negative.
        if( monster.uniqData.recovery_time > 0 )
        {
            // Clamps the step to the remaining time. With recovery_time 3 and diffTime 5, the step
            // becomes 3, recovery_time ends at 0, and the else branch fills stamina.
            if( monster.uniqData.recovery_time - diffTime < 0 )
            {
                diffTime = monster.uniqData.recovery_time;
            }
            monster.uniqData.recovery_time -= diffTime;
            if( monster.uniqData.recovery_time > 0 )
            {
                // Adds the missing stamina in proportion to the step over the time remaining
                // before the step. With stamina 40, max 100, step 2 and recovery_time now 8, the
                // gain is 60*2/10 = 12, so stamina becomes 52. Integer division truncates, and the
                // last step snaps to max.
                monster.uniqData.stamina += ( monster.uniqData.stamina_max - monster.uniqData.stamina ) * diffTime / ( monster.uniqData.recovery_time + diffTime );
                // Guards against overshoot if stamina already exceeded the max.
                if( monster.uniqData.stamina > monster.uniqData.stamina_max )
                {
                    monster.uniqData.stamina = monster.uniqData.stamina_max;
                }
            }
            else
            {
                // Recovery finished, so stamina is set to the max outright, absorbing any
                // truncation left over from earlier steps.
                monster.uniqData.stamina = monster.uniqData.stamina_max;
            }
        }
    }

    //-----------------------------------------------------------------
	//編成画面初期化
	public void Parse( Dictionary<string,object> dict )
	{
		// Entry point for the screen-open reply. It decodes into SIM_MonsterView and delegates all
		// state changes to Init.
		SIM_MonsterView monsterView;
		ServerUtility.Parse_SIM_MonsterView( dict, out monsterView );

		Init( monsterView );
	}
	
	/// <summary>
	/// Rebuilds the whole data set from one view snapshot. Callers holding a decoded
	/// SIM_MonsterView can use it directly and skip the dictionary.
	/// </summary>
	public void Init( SIM_MonsterView monsterView )
	{
		// Clears the selection, cost and result state first, so nothing from a previous screen
		// leaks into the new one.
		Reset();

        // Tutorial fields are set before the lists so the tutorial recomputation at the end sees
        // this view's mode.
        m_TutorialInfo.Mode = monsterView.tutorial_mode;
        m_TutorialInfo.SVal = monsterView.tutorial_val;
        
        // The refresh variants update matching entries and add new ones. Only the monster refresh
        // also drops entries missing from the reply.
        refreshMonsterList( monsterView.monsters );
        refreshCommanderList( monsterView.commanders );
        refreshUnitList( monsterView.units );
		refreshTownList( monsterView.towns );
		m_MonsterMax = monsterView.monster_max;
		m_MonsterDeleteGetCrystal = monsterView.monster_delete_get_crystal;
		m_StatusResetUseCp = monsterView.status_reset_use_cp;
		// Replaces the global resource object itself. The skill parsers, by contrast, write cp and
		// dp into whatever object is current.
		updateResource( monsterView.resource );
		refreshTaskCreateList( monsterView.task_create );
		// Server integers are cast straight to the sort enums and overwrite the defaults set in
		// Awake. The card caches were already cleared by Reset.
		m_SortInfoArray[0] = new UnitEditCommonDefine.SortInfo( (UnitEditCommonDefine.SortKey)monsterView.sort_key_1, (UnitEditCommonDefine.SortOrder)monsterView.sort_order_1 );
		m_SortInfoArray[1] = new UnitEditCommonDefine.SortInfo( (UnitEditCommonDefine.SortKey)monsterView.sort_key_2, (UnitEditCommonDefine.SortOrder)monsterView.sort_order_2 );
		m_SortInfoArray[2] = new UnitEditCommonDefine.SortInfo( (UnitEditCommonDefine.SortKey)monsterView.sort_key_3, (UnitEditCommonDefine.SortOrder)monsterView.sort_order_3 );
	    
	    // Stores server time and reload time, then lets ServerWebAccessMain align its local clock
	    // to the server.
	    ServerWebAccessMain.ServerTime = monsterView.server_time;
	    ServerWebAccessMain.ReloadTime = monsterView.reload_time;
        ServerWebAccessMain.AdjustRTC(monsterView.server_time);

        // Mode 3 selects the unit-placement calculation and Mode 8 the synthesis calculation.
        // Other modes leave Value as it was.
        if( m_TutorialInfo.Mode == 3 )
        {
            m_TutorialInfo.Value = calcTutorialValueUnit();
        }
        else if( m_TutorialInfo.Mode == 8 )
        {
            m_TutorialInfo.Value = calcTutorialValueSynth();
        }
	}
	
	/// <summary>
	/// Merge-only update after a creation request. Monsters not already in m_MonsterList are not
	/// added here, and the task list is replaced.
	/// </summary>
	public void Parse_MonsterCreate( Dictionary<string,object> dict )
	{
		SIM_MonsterCreate monsterCreate;
		ServerUtility.Parse_SIM_MonsterCreate( dict, out monsterCreate );
		
		updateMonsterList( monsterCreate.monsters );
		updateTownList( monsterCreate.towns );
		updateResource( monsterCreate.resource );
		refreshTaskCreateList( monsterCreate.task_create );
        ServerWebAccessMain.ServerTime = monsterCreate.server_time;
        ServerWebAccessMain.ReloadTime = monsterCreate.reload_time;
        ServerWebAccessMain.AdjustRTC(monsterCreate.server_time);
	}
	
	/// <summary>
	/// Same merge as creation, minus the resource update.
	/// </summary>
	public void Parse_MonsterCreateCancel( Dictionary<string,object> dict )
	{
		SIM_MonsterCreateCancel monsterCreateCancel;
		ServerUtility.Parse_SIM_MonsterCreateCancel( dict, out monsterCreateCancel );
		
		updateMonsterList( monsterCreateCancel.monsters );
		updateTownList( monsterCreateCancel.towns );
		refreshTaskCreateList( monsterCreateCancel.task_create );
        ServerWebAccessMain.ServerTime = monsterCreateCancel.server_time;
        ServerWebAccessMain.ReloadTime = monsterCreateCancel.reload_time;
        ServerWebAccessMain.AdjustRTC(monsterCreateCancel.server_time);
	}
	
	/// <summary>
	/// delete_monster is a single u_id. It is removed from the master list and the card caches, and
	/// cleared from the base slot and both material lists.
	/// </summary>
	public void Parse_MonsterDelete( Dictionary<string,object> dict )
	{
		SIM_MonsterDelete monsterDelete;
		ServerUtility.Parse_SIM_MonsterDelete( dict, out monsterDelete );
		
		deleteMonsterList( monsterDelete.delete_monster );

        // The base slot and material lists may hold the deleted object, so each is purged, not
        // just the master list.
        deleteBaseMonster( monsterDelete.delete_monster );
        deleteAddRequestMonsterList( monsterDelete.delete_monster );
        deleteAddEnableMonsterList( monsterDelete.delete_monster );
	}
	
	/// <summary>
	/// Only existing monster entries are updated. Nothing is added or removed.
	/// </summary>
	public void Parse_MonsterStatusUp( Dictionary<string,object> dict )
	{
		SIM_MonsterStatusUp monsterStatusUp;
		ServerUtility.Parse_SIM_MonsterStatusUp( dict, out monsterStatusUp );
		
		updateMonsterList( monsterStatusUp.monsters );
	}
	
	public void Parse_MonsterStatusReset( Dictionary<string,object> dict )
	{
		SIM_MonsterStatusReset monsterStatusReset;
		ServerUtility.Parse_SIM_MonsterStatusReset( dict, out monsterStatusReset );
		
		updateMonsterList( monsterStatusReset.monsters );
	}

    //-----------------------------------------------------------------
    // スキル強化関連
    public void Parse_SkillUpList( Dictionary<string, object> dict )
    {
		// Reset clears the base and material lists, so the three refresh calls below rebuild them
		// from this reply.
		Reset();

        SIM_SkillUpList skillUpSet;
        ServerUtility.Parse_SIM_SkillUpList( dict, out skillUpSet );

		// Resources are written field by field into the current AppGlobal.resource.
		AppGlobal.resource.cp				= skillUpSet.user_cp;
		AppGlobal.resource.dp				= skillUpSet.user_dp;
		m_PriceCp							= skillUpSet.price_cp;
		m_PriceDp							= skillUpSet.price_dp;
		// On this screen m_SkillExp1 holds the server's projected experience gain, not a before
		// value.
		m_SkillExp1						    = skillUpSet.add_skill_exp;
		// The base is resolved first so it is set before the selectable list is built and before
		// the tutorial check.
		refreshBaseMonster( skillUpSet.base_monster );
		refreshAddRequestMonsterList( skillUpSet.add_request_monsters );
        refreshAddEnableMonsterList( skillUpSet.add_enable_monsters );

        if( m_TutorialInfo.Mode == 8 )
        {
            m_TutorialInfo.Value = calcTutorialValueSynth();
        }
    }

    /// <summary>
    /// Recomputes totals from the requested materials. For example, two materials costing cp 100
    /// and 150, dp 10 and 20, and adding 5 and 7 exp give 250 cp, 30 dp and 12 exp.
    /// </summary>
    private void CalcSkillUpParam()
    {
        m_PriceCp       = 0;
        m_PriceDp       = 0;
        m_SkillExp1     = 0;

        if( m_AddRequestMonsterList != null )
        {
            foreach( SIM_Monster monster in m_AddRequestMonsterList )
            {
                m_PriceCp += monster.skillup.cp;
                m_PriceDp += monster.skillup.dp;
                m_SkillExp1 += monster.skillup.add_exp;
            }
        }

		// Tutorial info is read through the static DataBase accessor, not m_TutorialInfo.
		UnitEditCommonDefine.TutorialInfo info = UnitEditApplicationScript.DataBase.GetTutorialInfo();
        // Compares the enum's integer value. While Mode is 8 and that value is 5 or below, the
        // gold price is shown as zero.
        if( info.Mode == 8 && (int)info.Value <= 5 )
        {
            m_PriceCp       = 0;
        }
    }

    /// <summary>
    /// Handles one pick. A base pick replaces the base data, and a material pick moves the monster
    /// from the selectable list to the requested list.
    /// </summary>
    public void Update_AppendSkillUpList( UnitEditCommonDefine.UserData userData )
    {
        if( userData.unitFormData.isBase )
        {
            refreshBaseMonster( userData.cardData.MonsterData.GetSimMonster() );
        }
        else
        {
            // Removal comes before appending so the monster never sits in both lists at once.
            deleteAddEnableMonsterList( userData.cardData.GetUniqId() );
            appendAddRequestMonsterList( userData.cardData.MonsterData.GetSimMonster() );
        }

        // Value is recomputed before CalcSkillUpParam, which reads tutorial info when it sets the
        // gold price.
        if( m_TutorialInfo.Mode == 8 )
        {
            m_TutorialInfo.Value = calcTutorialValueSynth();
        }

        CalcSkillUpParam();
    }

	/// <summary>
	/// Batch version. Every card is treated as a material, and there is no base check.
	/// </summary>
	public void Update_AppendSkillUpList( List<UnitEditCommonDefine.CardData> cardsData )
	{
		for( int i = 0; i < cardsData.Count; i++ )
		{
			UnitEditCommonDefine.CardData cardData	= cardsData[i];
			SIM_Monster nextMonster					= cardData.MonsterData.GetSimMonster(); 
			
			deleteAddEnableMonsterList( cardData.GetUniqId() );
			appendAddRequestMonsterList( nextMonster );
		}

        if( m_TutorialInfo.Mode == 8 )
        {
            m_TutorialInfo.Value = calcTutorialValueSynth();
        }

        CalcSkillUpParam();
	}

	/// <summary>
	/// The reverse of the single append. The base is cleared, or a material goes back to the
	/// selectable list.
	/// </summary>
	public void Update_DeleteSkillUpList( UnitEditCommonDefine.UserData userData )
	{
        if( userData.unitFormData.isBase )
        {
            deleteBaseMonster( userData.cardData.GetUniqId() );
        }
        else
        {
			deleteAddRequestMonsterList( userData.cardData.GetUniqId() );
	        appendAddEnableMonsterList( userData.cardData.MonsterData.GetSimMonster() );
        }

        if( m_TutorialInfo.Mode == 8 )
        {
            m_TutorialInfo.Value = calcTutorialValueSynth();
        }

        CalcSkillUpParam();
	}

	/// <summary>
	/// Returns every requested material to the selectable list, then empties the request list.
	/// </summary>
	public void Update_ResetSkillUpList()
	{
        // Local alias so the loop reads the list before the field is set to null below.
        List<SIM_Monster> simMonsterList = m_AddRequestMonsterList;
        if( simMonsterList != null )
        {
            for( int i = 0; i < simMonsterList.Count; i++ )
            {
                appendAddEnableMonsterList( simMonsterList[i] );
            }

            m_AddRequestMonsterList.Clear();
        }
		// Null, not empty, matches what refreshAddRequestMonsterList produces for no materials.
		m_AddRequestMonsterList = null;

        if( m_TutorialInfo.Mode == 8 )
        {
            m_TutorialInfo.Value = calcTutorialValueSynth();
        }

        CalcSkillUpParam();
	}

    //-----------------------------------------------------------------
    // スキル強化プレゼント関連
    public void Parse_SkillUpPresentList( Dictionary<string, object> dict )
    {
		// Present variant of the skill-up list. Page counters are also stored for paging.
		Reset();

        SIM_SkillUpPresentList skillUpSet;
        ServerUtility.Parse_SIM_SkillUpPresentList( dict, out skillUpSet );

		AppGlobal.resource.cp				= skillUpSet.user_cp;
		AppGlobal.resource.dp				= skillUpSet.user_dp;
		m_PriceCp							= skillUpSet.price_cp;
		m_PriceDp							= skillUpSet.price_dp;
		m_SkillExp1						= skillUpSet.add_skill_exp;
		m_Page								= skillUpSet.page;
		m_PageMax							= skillUpSet.page_max;
		m_NumPresent						= skillUpSet.num;
		m_TotalPresent						= skillUpSet.total;
		refreshBaseMonster( skillUpSet.base_monster );
        refreshAddRequestMonsterList( skillUpSet.add_request_presents );
        refreshAddEnableMonsterList( skillUpSet.add_enable_presents );
        // Runs after refreshAddEnableMonsterList, so presents not yet known are added to
        // m_MonsterList as the same instances already in the selectable list. That keeps later
        // lookups such as refreshBaseMonster and GetMonsterData working for them.
        appendMonsterList( skillUpSet.add_enable_presents );

        if( m_TutorialInfo.Mode == 8 )
        {
            m_TutorialInfo.Value = calcTutorialValueSynth();
        }
    }
    
	/// <summary>
	/// Present version of the single append. It skips the tutorial recomputation.
	/// </summary>
	public void Update_AppendSkillUpPresentList( UnitEditCommonDefine.UserData userData )
	{
        if( userData.unitFormData.isBase )
        {
            refreshBaseMonster( userData.cardData.MonsterData.GetSimMonster() );
        }
        else
        {
            deleteAddEnableMonsterList( userData.cardData.GetUniqId() );
            appendAddRequestMonsterList( userData.cardData.MonsterData.GetSimMonster() );
        }

        CalcSkillUpParam();
	}
    
	/// <summary>
	/// Present version of the single delete. It also skips the tutorial recomputation.
	/// </summary>
	public void Update_DeleteSkillUpPresentList( UnitEditCommonDefine.UserData userData )
	{
        if( userData.unitFormData.isBase )
        {
			deleteBaseMonster( userData.cardData.GetUniqId() );
        }
        else
        {
			deleteAddRequestMonsterList( userData.cardData.GetUniqId() );
        	appendAddEnableMonsterList( userData.cardData.MonsterData.GetSimMonster() );
        }

        CalcSkillUpParam();
	}

    //-----------------------------------------------------------------
    // スキル継承関連
    public void Parse_SkillLearnList( Dictionary<string, object> dict )
    {
		// Skill-learn screen setup. It stores price, retry and success-rate values from the
		// server. There is no tutorial step here.
		Reset();

		SIM_SkillLearnList skillLearnSet;
		ServerUtility.Parse_SIM_SkillLearnList( dict, out skillLearnSet );
		
		AppGlobal.resource.cp				= skillLearnSet.user_cp;
		AppGlobal.resource.dp				= skillLearnSet.user_dp;
		m_PriceCp							= skillLearnSet.price_cp;
		m_PriceDp							= skillLearnSet.price_dp;
		m_AgainCp							= skillLearnSet.again_cp;
		m_CanAgain							= skillLearnSet.can_again;
        m_SuccessRateCp = skillLearnSet.success_rate_cp;
        m_SuccessRateDp = skillLearnSet.success_rate_dp;
		refreshBaseMonster( skillLearnSet.base_monster );
        refreshAddRequestMonsterList( skillLearnSet.add_request_monsters );
        refreshAddEnableMonsterList( skillLearnSet.add_enable_monsters );
    }

    /// <summary>
    /// Sums prices and success rates from the requested materials. For example, materials with
    /// rate_cp 30 and 25 give m_SuccessRateCp 55.
    /// </summary>
    private void CalcSkillLearnParam()
    {
        m_PriceCp       = 0;
        m_PriceDp       = 0;

        m_SuccessRateCp = 0;
        m_SuccessRateDp = 0;

        if( m_AddRequestMonsterList != null )
        {
            foreach( SIM_Monster monster in m_AddRequestMonsterList )
            {
                m_PriceCp += monster.skilllearn.cp;
                m_PriceDp += monster.skilllearn.dp;

                m_SuccessRateCp += monster.skilllearn.rate_cp;
                m_SuccessRateDp += monster.skilllearn.rate_dp;
            }
        }
    }

    /// <summary>
    /// Skill learn keeps at most one requested material. Picking a new one first returns any
    /// current materials to the selectable list.
    /// </summary>
    public void Update_AppendSkillLearnList( UnitEditCommonDefine.UserData userData )
    {
        if( userData.unitFormData.isBase )
        {
            refreshBaseMonster( userData.cardData.MonsterData.GetSimMonster() );
        }
        else
        {
            // Moves all current materials back to the selectable list. m_CardAddMonsterList is
            // cleared because its cards no longer match the lists.
            if( m_AddRequestMonsterList != null )
            {
                if( m_AddEnableMonsterList == null )
                {
                    m_AddEnableMonsterList = new List<SIM_Monster>();
                }
                m_AddEnableMonsterList.AddRange( m_AddRequestMonsterList );
                m_AddRequestMonsterList.Clear();
                m_CardAddMonsterList = null;
            }

            // The new pick is then removed from the selectable list and becomes the only requested
            // material.
            deleteAddEnableMonsterList( userData.cardData.GetUniqId() );
            appendAddRequestMonsterList( userData.cardData.MonsterData.GetSimMonster() );
        }

        CalcSkillLearnParam();
    }

    /// <summary>
    /// Undoes a pick, then recomputes the learn totals.
    /// </summary>
    public void Update_DeleteSkillLearnList( UnitEditCommonDefine.UserData userData )
    {
        if( userData.unitFormData.isBase )
        {
			deleteBaseMonster( userData.cardData.GetUniqId() );
        }
        else
        {
			deleteAddRequestMonsterList( userData.cardData.GetUniqId() );
	        appendAddEnableMonsterList( userData.cardData.MonsterData.GetSimMonster() );
        }

        CalcSkillLearnParam();
    }

    //-----------------------------------------------------------------
    // モンスター覚醒関連
    public void Parse_MonsterAwakeList( Dictionary<string, object> dict )
    {
		// Awakening screen setup. It takes the projected exp, the confirm text and the exp cap
		// from the server.
		Reset();

        SIM_MonsterAwakeList monsterAwakeSet;
        ServerUtility.Parse_SIM_MonsterAwakeList( dict, out monsterAwakeSet );

        refreshBaseMonster( monsterAwakeSet.base_monster );
        refreshAddRequestMonsterList( monsterAwakeSet.add_request_monsters );
        refreshAddEnableMonsterList( monsterAwakeSet.add_enable_monsters );
        m_Telop                             = monsterAwakeSet.telop;
        m_AddAwakeExp                       = monsterAwakeSet.add_awake_exp;
        m_ConfirmMessage                    = monsterAwakeSet.confirm_message;
        // Server cap used by CalcAwakeParam as the total awake_exp limit.
        m_MaxAwakeExp                       = monsterAwakeSet.awake_exp_max;
    }

    /// <summary>
    /// Sums awake exp from the requested materials and caps it at the room the base has left. With
    /// cap 20 and base awake_exp 14, the room is 6, so materials giving 4 and 5 (total 9) yield 6.
    /// </summary>
    private void CalcAwakeParam()
    {
        int maxAwakeExp = m_MaxAwakeExp;

        // Without a base, the full m_MaxAwakeExp is the limit.
        if( m_BaseMonster != null )
        {
            maxAwakeExp -= m_BaseMonster.uniqData.awake_exp;
        }

        m_AddAwakeExp = 0;
        if( m_AddRequestMonsterList != null )
        {
            foreach( SIM_Monster monster in m_AddRequestMonsterList )
            {
                m_AddAwakeExp += monster.awake.add_exp;
            }
        }

        m_AddAwakeExp = System.Math.Min( m_AddAwakeExp, maxAwakeExp );
    }

    /// <summary>
    /// Single pick for awakening. Base or material handling matches skill-up, and the exp
    /// projection is recomputed.
    /// </summary>
    public void Update_AppendMonsterAwakeList( UnitEditCommonDefine.UserData userData )
    {
        if( userData.unitFormData.isBase )
        {
            refreshBaseMonster( userData.cardData.MonsterData.GetSimMonster() );
        }
        else
        {
            deleteAddEnableMonsterList( userData.cardData.GetUniqId() );
            appendAddRequestMonsterList( userData.cardData.MonsterData.GetSimMonster() );
        }

        CalcAwakeParam();
    }

    /// <summary>
    /// Reverses an awakening pick and recomputes the projected exp.
    /// </summary>
    public void Update_DeleteMonsterAwakeList( UnitEditCommonDefine.UserData userData )
    {
        if( userData.unitFormData.isBase )
        {
            deleteBaseMonster( userData.cardData.GetUniqId() );
        }
        else
        {
            deleteAddRequestMonsterList( userData.cardData.GetUniqId() );
            appendAddEnableMonsterList( userData.cardData.MonsterData.GetSimMonster() );
        }

        CalcAwakeParam();
    }
    
	/// <summary>
	/// Present variant of the awakening list. It does not set m_MaxAwakeExp, so the value stays at
	/// 20 from Reset.
	/// </summary>
	public void Parse_MonsterAwakePresentList( Dictionary<string, object> dict )
	{
		Reset();

		SIM_MonsterAwakePresentList monsterAwakePresentList;
		ServerUtility.Parse_SIM_MonsterAwakePresentList( dict, out monsterAwakePresentList );
		m_Page								= monsterAwakePresentList.page;
		m_PageMax							= monsterAwakePresentList.page_max;
		m_NumPresent						= monsterAwakePresentList.num;
		m_TotalPresent						= monsterAwakePresentList.total;
		
		refreshBaseMonster( monsterAwakePresentList.base_monster );
        refreshAddRequestMonsterList( monsterAwakePresentList.add_request_presents );
        refreshAddEnableMonsterList( monsterAwakePresentList.add_enable_presents );
        // Same ordering as the skill-up present list, so newly seen presents end up shared between
        // the selectable list and m_MonsterList.
        appendMonsterList( monsterAwakePresentList.add_enable_presents );
        m_Telop								= monsterAwakePresentList.telop;
        m_AddAwakeExp                       = monsterAwakePresentList.add_awake_exp;
        m_ConfirmMessage                    = monsterAwakePresentList.confirm_message;
    }
    
	/// <summary>
	/// Present version of the awakening append. It recomputes with the current cap.
	/// </summary>
	public void Update_AppendMonsterAwakePresentList( UnitEditCommonDefine.UserData userData )
	{
        if( userData.unitFormData.isBase )
        {
            refreshBaseMonster( userData.cardData.MonsterData.GetSimMonster() );
        }
        else
        {
            deleteAddEnableMonsterList( userData.cardData.GetUniqId() );
            appendAddRequestMonsterList( userData.cardData.MonsterData.GetSimMonster() );
        }

        CalcAwakeParam();
	}
    
	/// <summary>
	/// Present version of the awakening delete.
	/// </summary>
	public void Update_DeleteMonsterAwakePresentList( UnitEditCommonDefine.UserData userData )
	{
        if( userData.unitFormData.isBase )
        {
			deleteBaseMonster( userData.cardData.GetUniqId() );
        }
        else
        {
			deleteAddRequestMonsterList( userData.cardData.GetUniqId() );
	        appendAddEnableMonsterList( userData.cardData.MonsterData.GetSimMonster() );
        }

        CalcAwakeParam();
	}
	
    //-----------------------------------------------------------------
	public void Parse_SkillUpExec( Dictionary<string, object> dict )
	{
		// Result of a skill-up run. Reset zeroes every before and after field first, so any field
		// the reply lacks reads as zero.
		Reset();

		SIM_SkillUpExec skillupExec;
		ServerUtility.Parse_SIM_SkillUpExec( dict, out skillupExec );
		
		m_Result							= skillupExec.result;
		m_SkillId1							= skillupExec.skill_id;
		m_SkillLevel1						= skillupExec.skill_lv_before;
		m_SkillLevel2						= skillupExec.skill_lv_after;
		m_SkillExp1						    = skillupExec.skill_exp_before;
		m_SkillExp2						    = skillupExec.skill_exp_after;
        m_BonusMessage                      = skillupExec.bonus_msg;
		AppGlobal.resource.cp				= skillupExec.user_cp;
		AppGlobal.resource.dp				= skillupExec.user_dp;
		
		// The base is looked up in the current m_MonsterList, and then refreshMonsterList copies
		// the new data into that same object and drops consumed materials.
		refreshBaseMonster( skillupExec.base_monster );
		refreshMonsterList( skillupExec.monsters );
        refreshAddEnableMonsterList( skillupExec.add_enable_monsters );

        // Marks the run as done for the tutorial. The flag outlives Reset, so later recomputations
        // stay at SynthEffect or beyond.
        if( m_TutorialInfo.Mode == 8 )
        {
            m_DoneSkillupExec = true;
            m_TutorialInfo.Value = calcTutorialValueSynth();
        }
	}
	
	/// <summary>
	/// Present variant of the skill-up run. It also refreshes the page counters and re-adds the
	/// remaining presents.
	/// </summary>
	public void Parse_SkillUpPresentExec( Dictionary<string, object> dict )
	{
		Reset();

		SIM_SkillUpPresentExec skillupPresentExec;
		ServerUtility.Parse_SIM_SkillUpPresentExec( dict, out skillupPresentExec );
		
		m_Result							= skillupPresentExec.result;
		m_SkillId1							= skillupPresentExec.skill_id;
		m_SkillLevel1						= skillupPresentExec.skill_lv_before;
		m_SkillLevel2						= skillupPresentExec.skill_lv_after;
		m_SkillExp1						    = skillupPresentExec.skill_exp_before;
		m_SkillExp2						    = skillupPresentExec.skill_exp_after;
		AppGlobal.resource.cp				= skillupPresentExec.user_cp;
		AppGlobal.resource.dp				= skillupPresentExec.user_dp;
		
		m_Page								= skillupPresentExec.page;
		m_PageMax							= skillupPresentExec.page_max;
		m_NumPresent						= skillupPresentExec.num;
		m_TotalPresent						= skillupPresentExec.total;

        m_BonusMessage                      = skillupPresentExec.bonus_msg;
		refreshBaseMonster( skillupPresentExec.base_monster );
		refreshMonsterList( skillupPresentExec.monsters );
        refreshAddEnableMonsterList( skillupPresentExec.add_enable_presents );
        appendMonsterList( skillupPresentExec.add_enable_presents );
        
        if( m_TutorialInfo.Mode == 8 )
        {
            m_DoneSkillupExec = true;
            m_TutorialInfo.Value = calcTutorialValueSynth();
        }
	}
	
	/// <summary>
	/// Result of a skill-learn run, including whether a retry is offered and whether the learn flow
	/// is finished.
	/// </summary>
	public void Parse_SkillLearnExec( Dictionary<string, object> dict )
	{
		Reset();

		SIM_SkillLearnExec skilllearnExec;
		ServerUtility.Parse_SIM_SkillLearnExec( dict, out skilllearnExec );
		
		m_Result							= skilllearnExec.result;
		m_SkillId1							= skilllearnExec.skill_id;
		m_AgainCp							= skilllearnExec.again_cp;
		m_CanAgain							= skilllearnExec.can_again;
		m_IsFinish							= skilllearnExec.is_finish;
        m_BonusMessage                      = skilllearnExec.bonus_msg;
		AppGlobal.resource.cp				= skilllearnExec.user_cp;
		AppGlobal.resource.dp				= skilllearnExec.user_dp;
		
		refreshBaseMonster( skilllearnExec.base_monster );
		refreshMonsterList( skilllearnExec.monsters );
        refreshAddEnableMonsterList( skilllearnExec.add_enable_monsters );
	}
	
	/// <summary>
	/// No Reset here, so the current selection and cost state survive. Only the base monster's
	/// entry is updated.
	/// </summary>
	public void Parse_SkillDeleteExec( Dictionary<string, object> dict )
	{
		SIM_SkillDeleteExec skilldeleteExec;
		ServerUtility.Parse_SIM_SkillDeleteExec( dict, out skilldeleteExec );
		
		// Wrapped in a one-element array to reuse the list merge. If the base is not in
		// m_MonsterList, nothing changes.
		updateMonsterList( new SIM_Monster[] { skilldeleteExec.base_monster } );
	}
    
	/// <summary>
	/// Result of an awakening run. The skill level pair here holds the maximum skill level before
	/// and after, not the current level.
	/// </summary>
	public void Parse_MonsterAwakeExec( Dictionary<string, object> dict )
	{
		Reset();

		SIM_MonsterAwakeExec monsterAwakeExec;
		ServerUtility.Parse_SIM_MonsterAwakeExec( dict, out monsterAwakeExec );

        m_Result							= monsterAwakeExec.result;
        m_AwakeLevel1                       = monsterAwakeExec.awake_lv_before;
        m_AwakeLevel2                       = monsterAwakeExec.awake_lv_after;
        m_AwakeExp1                         = monsterAwakeExec.awake_exp_before;
        m_AwakeExp2                         = monsterAwakeExec.awake_exp_after;
        m_SkillId1                          = monsterAwakeExec.skill_id_before;
        m_SkillId2                          = monsterAwakeExec.skill_id_after;
        m_SkillLevel1                       = monsterAwakeExec.skill_lv_max_before;
        m_SkillLevel2                       = monsterAwakeExec.skill_lv_max_after;
        m_StatusPoint1                      = monsterAwakeExec.status_point_before;
        m_StatusPoint2                      = monsterAwakeExec.status_point_after;

		refreshBaseMonster( monsterAwakeExec.base_monster );
		refreshMonsterList( monsterAwakeExec.monsters );
        refreshAddEnableMonsterList( monsterAwakeExec.add_enable_monsters );

        m_Message                           = monsterAwakeExec.message;
        m_BonusMessage                      = monsterAwakeExec.bonus_msg;
	}
    
	/// <summary>
	/// Present variant of the awakening run. It takes the same before and after values plus page
	/// counters.
	/// </summary>
	public void Parse_MonsterAwakePresentExec( Dictionary<string, object> dict )
	{
		Reset();

		SIM_MonsterAwakePresentExec monsterAwakePresentExec;
		ServerUtility.Parse_SIM_MonsterAwakePresentExec( dict, out monsterAwakePresentExec );

        m_Result							= monsterAwakePresentExec.result;
        m_AwakeLevel1                       = monsterAwakePresentExec.awake_lv_before;
        m_AwakeLevel2                       = monsterAwakePresentExec.awake_lv_after;
        m_AwakeExp1                         = monsterAwakePresentExec.awake_exp_before;
        m_AwakeExp2                         = monsterAwakePresentExec.awake_exp_after;
        m_SkillId1                          = monsterAwakePresentExec.skill_id_before;
        m_SkillId2                          = monsterAwakePresentExec.skill_id_after;
        m_SkillLevel1                       = monsterAwakePresentExec.skill_lv_max_before;
        m_SkillLevel2                       = monsterAwakePresentExec.skill_lv_max_after;
        m_StatusPoint1                      = monsterAwakePresentExec.status_point_before;
        m_StatusPoint2                      = monsterAwakePresentExec.status_point_after;
        
		m_Page								= monsterAwakePresentExec.page;
		m_PageMax							= monsterAwakePresentExec.page_max;
		m_NumPresent						= monsterAwakePresentExec.num;
		m_TotalPresent						= monsterAwakePresentExec.total;
        
		refreshBaseMonster( monsterAwakePresentExec.base_monster );
		refreshMonsterList( monsterAwakePresentExec.monsters );
        refreshAddEnableMonsterList( monsterAwakePresentExec.add_enable_presents );
        appendMonsterList( monsterAwakePresentExec.add_enable_presents );

        m_Message                           = monsterAwakePresentExec.message;
        m_BonusMessage                      = monsterAwakePresentExec.bonus_msg;
	}
    
	/// <summary>
	/// After clearing a monster from a unit, monsters and towns are merged, units are refreshed,
	/// and tutorial progress is recomputed.
	/// </summary>
	public void Parse_MonsterUnitSetClear( Dictionary<string,object> dict )
	{
		SIM_MonsterSetClear monsterSetClear;
		ServerUtility.Parse_SIM_MonsterUnitSetClear( dict, out monsterSetClear );
		
		updateMonsterList( monsterSetClear.monsters );
		updateTownList( monsterSetClear.towns );
		refreshUnitList( monsterSetClear.units );

        if( m_TutorialInfo.Mode == 3 )
        {
            m_TutorialInfo.Value = calcTutorialValueUnit();
        }
        else if( m_TutorialInfo.Mode == 8 )
        {
            m_TutorialInfo.Value = calcTutorialValueSynth();
        }
	}

	/// <summary>
	/// Same as the monster clear, but it merges commanders instead of towns.
	/// </summary>
	public void Parse_CommanderUnitSetClear( Dictionary<string,object> dict )
	{
		SIM_CommanderSetClear commanderSetClear;
		ServerUtility.Parse_SIM_CommanderUnitSetClear( dict, out commanderSetClear );
		
		updateMonsterList( commanderSetClear.monsters );
		updateCommanderList( commanderSetClear.commanders );
		refreshUnitList( commanderSetClear.units );

        if( m_TutorialInfo.Mode == 3 )
        {
            m_TutorialInfo.Value = calcTutorialValueUnit();
        }
        else if( m_TutorialInfo.Mode == 8 )
        {
            m_TutorialInfo.Value = calcTutorialValueSynth();
        }
	}
    
	/// <summary>
	/// Auto-placement reply. It touches monsters, commanders, towns and units, then recomputes
	/// tutorial progress.
	/// </summary>
	public void Parse_MonsterUnitAutoSet( Dictionary<string,object> dict )
	{
		SIM_MonsterUnitAutoSet monsterUnitAutoSet;
		ServerUtility.Parse_SIM_MonsterUnitAutoSet( dict, out monsterUnitAutoSet );
        
		updateMonsterList( monsterUnitAutoSet.monsters );
		updateCommanderList( monsterUnitAutoSet.commanders );
		updateTownList( monsterUnitAutoSet.towns );
		refreshUnitList( monsterUnitAutoSet.units );

        if( m_TutorialInfo.Mode == 3 )
        {
            m_TutorialInfo.Value = calcTutorialValueUnit();
        }
        else if( m_TutorialInfo.Mode == 8 )
        {
            m_TutorialInfo.Value = calcTutorialValueSynth();
        }
	}
   
    //-----------------------------------------------------------------
    public void ResetBaseMonster()
    {
        // Clears the base, both material lists, and every cost and rate value, without touching
        // result fields or page counters.
        m_PriceCp       = 0;
        m_PriceDp       = 0;
        
        m_AgainCp       = 0;
        m_CanAgain      = 0;
        m_IsFinish      = 0;

        m_SkillExp1     = 0;
        
        m_SuccessRateCp = 0;
        m_SuccessRateDp = 0;

        m_AddAwakeExp   = 0;
        // Restores the same default cap of 20 that Reset uses.
        m_MaxAwakeExp   = 20;

        // Passing null sets each of these to null and clears the add-card cache.
        refreshBaseMonster( null );
        refreshAddRequestMonsterList( null );
        refreshAddEnableMonsterList( null );

        if( m_TutorialInfo.Mode == 8 )
        {
            m_TutorialInfo.Value = calcTutorialValueSynth();
        }
    }

    //-----------------------------------------------------------------
	private void refreshMonsterList( SIM_Monster[] newMonsterArray )
	{
		// The caches are cleared because cards are built from m_MonsterList and m_UnitList.
		_refreshMonsterList( m_MonsterList, newMonsterArray );
		
		m_CardMonsterList			= null;
		m_CardAddMonsterList		= null;
	}
	
	private void updateMonsterList( SIM_Monster[] newMonsterArray )
	{
		// Update-only merge. The caches are still cleared because copied values may change the
		// cards.
		_updateMonsterList( m_MonsterList, newMonsterArray );
		
		m_CardMonsterList			= null;
		m_CardAddMonsterList		= null;
	}
	
	private void appendMonsterList( SIM_Monster[] newMonsterArray )
	{
		// Adds only unseen monsters. Existing entries keep their old values.
		_appendMonsterList( m_MonsterList, newMonsterArray );
		
		m_CardMonsterList			= null;
		m_CardAddMonsterList		= null;
	}
	
	/// <summary>
	/// Identity test shared by every monster merge. Two presents match on present_id, and two
	/// non-presents match on u_id. A present never matches a non-present, and a non-present missing
	/// uniqData matches nothing.
	/// </summary>
	private static bool IsSameMonsterData( SIM_Monster a, SIM_Monster b )
	{
        // If either side is a present, both must be presents to match. Otherwise the code falls
        // through to false.
        if ( a.present != null || b.present != null)
        {
            if ( a.present != null && b.present != null)
            {
                return ( a.present.present_id == b.present.present_id );
            }
        }
        else
        {
            if ( a.uniqData != null && b.uniqData != null)
            {
                return ( a.uniqData.u_id == b.uniqData.u_id );
            }
        }

		return false;
	}

	/// <summary>
	/// Makes the list mirror the new array while keeping the surviving objects. A null array leaves
	/// the list unchanged, while an empty array removes every entry.
	/// </summary>
	private static void _refreshMonsterList( List<SIM_Monster> monsterList, SIM_Monster[] newMonsterArray )
	{
		// Existing matches get the new values first, so the objects kept below are already
		// current.
		_updateMonsterList( monsterList, newMonsterArray );
		
		if( newMonsterArray != null )
		{
			// Removals and additions are collected first because changing a List inside its own
			// foreach throws.
			List<SIM_Monster> removeList = new List<SIM_Monster>();
			List<SIM_Monster> addList = new List<SIM_Monster>();
			
			foreach( SIM_Monster monster in monsterList )
			{
				// An entry with no match in the new array is dropped. For example, with the list
				// holding u_id 1 and 2 and the array holding 2 and 3, entry 1 is removed, 2 is
				// updated, and 3 is added.
				if( System.Array.Find( newMonsterArray, m => IsSameMonsterData( m, monster ) ) == null )
				{
					removeList.Add( monster );
				}
			}
			
			foreach( SIM_Monster newMonster in newMonsterArray )
			{
				if( monsterList.Find( m => IsSameMonsterData( m, newMonster ) ) == null )
				{
					addList.Add( newMonster );
				}
			}

            // Removal by reference, so only the exact objects collected above go.
            foreach (var monster in removeList)
            {
                monsterList.Remove(monster);
            }
            foreach (var monster in addList)
            {
                monsterList.Add(monster);
            }
        }
	}
	
	/// <summary>
	/// Copies each new entry into its matching old object. Unmatched new entries are ignored, so
	/// the list's membership never changes here.
	/// </summary>
	private static void _updateMonsterList( List<SIM_Monster> monsterList, SIM_Monster[] newMonsterArray )
	{
		if( newMonsterArray != null )
		{
			foreach( SIM_Monster newMonster in newMonsterArray )
			{
				SIM_Monster oldMonster = monsterList.Find( m => IsSameMonsterData( m, newMonster ) );
				if( oldMonster != null )
				{
					// Copying into the old object, instead of swapping it out, keeps every other
					// reference to it valid.
					newMonster.CopyTo( oldMonster );
				}
			}
		}
	}
	
	/// <summary>
	/// Adds the new objects themselves for unmatched entries. Matched entries are left as they
	/// were, without a copy.
	/// </summary>
	private static void _appendMonsterList( List<SIM_Monster> monsterList, SIM_Monster[] newMonsterArray )
	{
		if( newMonsterArray != null )
		{
			foreach( SIM_Monster newMonster in newMonsterArray )
			{
                SIM_Monster oldMonster = monsterList.Find(m => IsSameMonsterData(m, newMonster));
				if( oldMonster == null )
				{
					monsterList.Add( newMonster );
				}	
			}
		}
	}

	/// <summary>
	/// Takes a raw u_id, so presents, which lack uniqData in this lookup, are never matched here.
	/// </summary>
	private void deleteMonsterList( int monsterUniqId )
	{
        // もちものから削除
		SIM_Monster monster					= m_MonsterList.Find( m => ( m.uniqData != null ) && ( m.uniqData.u_id == monsterUniqId ) );
		if( monster != null )
		{
			m_MonsterList.Remove( monster );
		}

		// 編成画面用のカードリストから削除
		if( m_CardMonsterList != null )
		{
			// The card caches are edited in place instead of cleared, so their sort order
			// survives.
			UnitEditCommonDefine.CardData cardData	= m_CardMonsterList.Find( m => m.GetUniqId() == new UnitEditCommonDefine.UnitEditUniqId( monsterUniqId ) );
			if( cardData != null )
			{
				m_CardMonsterList.Remove( cardData );
			}
		}
        if( m_CardAddMonsterList != null )
        {
            UnitEditCommonDefine.CardData cardData = m_CardAddMonsterList.Find( m => m.GetUniqId() == new UnitEditCommonDefine.UnitEditUniqId( monsterUniqId ) );
            if ( cardData != null )
            {
                m_CardAddMonsterList.Remove( cardData );
            }
        }
	}

    //-----------------------------------------------------------------
	private void refreshCommanderList( SIM_Commander[] newCommanderArray )
	{
		// Commander refresh. It updates matches and adds new ones, and never removes.
		_refreshCommanderList( m_CommanderList, newCommanderArray );
	}
	
	private void updateCommanderList( SIM_Commander[] newCommanderArray )
	{
		_updateCommanderList( m_CommanderList, newCommanderArray );
	}

	/// <summary>
	/// Unlike _refreshMonsterList, commanders missing from the new array stay in the list.
	/// </summary>
	private static void _refreshCommanderList( List<SIM_Commander> commanderList, SIM_Commander[] newCommanderArray )
	{
		_updateCommanderList( commanderList, newCommanderArray );
		
		if( newCommanderArray != null )
		{
			List<SIM_Commander> addList = new List<SIM_Commander>();
			
			foreach( SIM_Commander newCommander in newCommanderArray )
			{
				// Matching reads uniqData.u_id on both sides with no null check, so every
				// commander must carry uniqData.
				if( commanderList.Find( c => c.uniqData.u_id == newCommander.uniqData.u_id ) == null )
				{
					addList.Add( newCommander );
				}
			}

            foreach (var commander in addList)
            {
                commanderList.Add(commander);
            }
        }
	}

	/// <summary>
	/// Updates matching commanders in place. Unmatched ones are ignored.
	/// </summary>
	private static void _updateCommanderList( List<SIM_Commander> commanderList, SIM_Commander[] newCommanderArray )
	{
		if( newCommanderArray != null )
		{
			foreach( SIM_Commander newCommander in newCommanderArray )
			{
				SIM_Commander oldCommander = commanderList.Find( c => c.uniqData.u_id == newCommander.uniqData.u_id );
				if( oldCommander != null )
				{
					newCommander.CopyTo( oldCommander );
				}
			}
		}
	}

    //-----------------------------------------------------------------
	private void refreshUnitList( SIM_MonsterUnit[] newUnitArray )
	{
		// Cards show unit membership, so both card caches are cleared.
		_refreshUnitList( m_UnitList, newUnitArray );
		
		m_CardMonsterList			= null;
		m_CardAddMonsterList		= null;
	}
	
	private void updateUnitList( SIM_MonsterUnit[] newUnitArray )
	{
		_updateUnitList( m_UnitList, newUnitArray );
		
		m_CardMonsterList			= null;
		m_CardAddMonsterList		= null;
	}

	/// <summary>
	/// Update and add only. A unit missing from the reply keeps its last known contents.
	/// </summary>
	private static void _refreshUnitList( List<SIM_MonsterUnit> unitList, SIM_MonsterUnit[] newUnitArray )
	{
		_updateUnitList( unitList, newUnitArray );
		
		if( newUnitArray != null )
		{
			List<SIM_MonsterUnit> addList = new List<SIM_MonsterUnit>();
			
			foreach( SIM_MonsterUnit newUnit in newUnitArray )
			{
				// A unit slot is identified by its field plus its deck index.
				if( unitList.Find( u => ( u.field_id == newUnit.field_id ) && ( u.deck_idx == newUnit.deck_idx ) ) == null )
				{
					addList.Add( newUnit );
				}
			}

            foreach (var unit in addList)
            {
                unitList.Add(unit);
            }
        }
	}

	private static void _updateUnitList( List<SIM_MonsterUnit> unitList, SIM_MonsterUnit[] newUnitArray )
	{
		if( newUnitArray != null )
		{
			foreach( SIM_MonsterUnit newUnit in newUnitArray )
			{
				SIM_MonsterUnit oldUnit = unitList.Find( u => ( u.field_id == newUnit.field_id ) && ( u.deck_idx == newUnit.deck_idx ) );
				if( oldUnit != null )
				{
					newUnit.CopyTo( oldUnit );
				}
			}
		}
	}

    //-----------------------------------------------------------------
	private void refreshTownList( SIM_MonsterTown[] newTownArray )
	{
		// Town refresh. It updates or adds by field_id and never removes.
		_refreshTownList( m_TownList, newTownArray );
	}
	
	private void updateTownList( SIM_MonsterTown[] newTownArray )
	{
		_updateTownList( m_TownList, newTownArray );
	}
	
	private static void _refreshTownList( List<SIM_MonsterTown> townList, SIM_MonsterTown[] newTownArray )
	{
		_updateTownList( townList, newTownArray );
		
		if( newTownArray != null )
		{
			List<SIM_MonsterTown> addList = new List<SIM_MonsterTown>();
			
			foreach( SIM_MonsterTown newTown in newTownArray )
			{
				if( townList.Find( t => t.field_id == newTown.field_id ) == null )
				{
					addList.Add( newTown );
				}
			}

            foreach (var town in addList)
            {
                townList.Add(town);
            }
        }
	}
	
	private static void _updateTownList( List<SIM_MonsterTown> townList, SIM_MonsterTown[] newTownArray )
	{
		if( newTownArray != null )
		{
			foreach( SIM_MonsterTown newTown in newTownArray )
			{
				SIM_MonsterTown oldTown = townList.Find( t => t.field_id == newTown.field_id );
				if( oldTown != null )
				{
					newTown.CopyTo( oldTown );
				}
			}
		}
	}

    //-----------------------------------------------------------------
	private void refreshTaskCreateList( SIM_CityTaskCreate[] newTaskCreateArray )
	{
		// A null array clears the task list, so GetMonsterCreateInfo then returns an empty info.
		if( newTaskCreateArray != null )
		{
			m_TaskCreateList = new List<SIM_CityTaskCreate>( newTaskCreateArray );
		}
		else
		{
			m_TaskCreateList = null;
		}
	}

    //-----------------------------------------------------------------
	private void refreshBaseMonster( SIM_Monster monster )
	{
		// Resolves the base to the matching m_MonsterList element and copies the new data into it.
		// If no element matches, the base stays null.
		if( monster != null )
		{
			// The lookup happens only when no base is set. With a base already set, the new data
			// is copied into it even if it is a different monster.
			if( m_BaseMonster == null )
			{
                m_BaseMonster = m_MonsterList.Find(m => IsSameMonsterData(m, monster));
				// The add-card source switches with the base, so the cache is cleared.
				m_CardAddMonsterList = null;
			}
			
			if( m_BaseMonster != null )
			{
				monster.CopyTo( m_BaseMonster );
			}
		}
		else
		{
			// Null clears the base and the add-card cache.
			m_BaseMonster = null;
			m_CardAddMonsterList = null;
		}
	}
	
	/// <summary>
	/// Wraps the u_id so both overloads compare through the same UnitEditUniqId equality.
	/// </summary>
	private void deleteBaseMonster( int monsterUniqId )
	{
        deleteBaseMonster( new UnitEditCommonDefine.UnitEditUniqId( monsterUniqId ) );
    }
        
	private void deleteBaseMonster( UnitEditCommonDefine.UnitEditUniqId monsterUniqId )
	{
		// The base is cleared only when its id matches the one given.
		if( ( m_BaseMonster != null ) &&
			( new UnitEditCommonDefine.UnitEditUniqId( m_BaseMonster ) == monsterUniqId ) )
		{
			m_BaseMonster = null;
			m_CardAddMonsterList	= null;
		}
	}

    //-----------------------------------------------------------------
	private void refreshAddRequestMonsterList( SIM_Monster[] newMonsterArray )
	{
		// A null or empty array leaves the list null, which later code reads as no materials.
		if( ( newMonsterArray != null ) &&
			( newMonsterArray.Length > 0 ) )
		{
			if( m_AddRequestMonsterList == null )
			{
				m_AddRequestMonsterList = new List<SIM_Monster>();
			}
			_refreshAddMonsterList( m_AddRequestMonsterList, newMonsterArray );
		}
		else
		{
            m_AddRequestMonsterList = null;
		}
	}
    
	/// <summary>
	/// Creates the list on first use. The second null check always passes after that.
	/// </summary>
	private void appendAddRequestMonsterList( SIM_Monster monster )
	{
		if( m_AddRequestMonsterList == null )
		{
			m_AddRequestMonsterList = new List<SIM_Monster>();
		}
		if( m_AddRequestMonsterList != null )
		{
			m_AddRequestMonsterList.Add( monster );
		}
	}

	private void deleteAddRequestMonsterList( int monsterUniqId )
	{
        deleteAddRequestMonsterList( new UnitEditCommonDefine.UnitEditUniqId( monsterUniqId ) );
    }

	/// <summary>
	/// Removes the first material whose id matches.
	/// </summary>
	private void deleteAddRequestMonsterList( UnitEditCommonDefine.UnitEditUniqId monsterUniqId )
	{
		if( m_AddRequestMonsterList != null )
		{
			// 削除対象はスキル強化・スキル継承した材料のみ
			SIM_Monster monster				= m_AddRequestMonsterList.Find( m => new UnitEditCommonDefine.UnitEditUniqId( m ) == monsterUniqId );
			if( monster != null )
			{
				m_AddRequestMonsterList.Remove( monster );
			}
		}
	}

    //-----------------------------------------------------------------
	private void refreshAddEnableMonsterList( SIM_Monster[] newMonsterArray )
	{
		// Same null-or-empty rule as the request list. The add-card cache is always cleared
		// because the selectable set may have changed.
		if( ( newMonsterArray != null ) &&
			( newMonsterArray.Length > 0 ) )
		{
			if( m_AddEnableMonsterList == null )
			{
				m_AddEnableMonsterList = new List<SIM_Monster>();
			}
			_refreshAddMonsterList( m_AddEnableMonsterList, newMonsterArray );
		}
		else
		{
            m_AddEnableMonsterList = null;
		}

        m_CardAddMonsterList		= null;
	}
    
	/// <summary>
	/// Appends with no duplicate check, so callers remove the monster from the other list first.
	/// </summary>
	private void appendAddEnableMonsterList( SIM_Monster monster )
	{
		if( m_AddEnableMonsterList == null )
		{
			m_AddEnableMonsterList = new List<SIM_Monster>();
		}
		if( m_AddEnableMonsterList != null )
		{
			m_AddEnableMonsterList.Add( monster );
		}

        m_CardAddMonsterList		= null;
	}

	private void deleteAddEnableMonsterList( int monsterUniqId )
	{
        deleteAddEnableMonsterList( new UnitEditCommonDefine.UnitEditUniqId( monsterUniqId ) );
    }

	/// <summary>
	/// Removes from both the selectable list and the add-card cache, so an open card view drops the
	/// monster without a rebuild.
	/// </summary>
	private void deleteAddEnableMonsterList( UnitEditCommonDefine.UnitEditUniqId monsterUniqId )
	{
		if( m_AddEnableMonsterList != null )
		{
			// 削除対象はスキル強化・スキル継承した材料のみ
			SIM_Monster monster				= m_AddEnableMonsterList.Find( m => new UnitEditCommonDefine.UnitEditUniqId( m ) == monsterUniqId );
			if( monster != null )
			{
				m_AddEnableMonsterList.Remove( monster );
			}
		}
		if( m_CardAddMonsterList != null )
		{
			UnitEditCommonDefine.CardData cardData	= m_CardAddMonsterList.Find( m => m.GetUniqId() == monsterUniqId );
			if( cardData != null )
			{
				m_CardAddMonsterList.Remove( cardData );
			}
		}
    }

    //-----------------------------------------------------------------
	private void _refreshAddMonsterList( List<SIM_Monster> monsterList, SIM_Monster[] newMonsterArray )
	{
		// Refills the list, preferring the shared m_MonsterList object when one exists and
		// updating it with the new data. Unknown monsters are stored as the new objects
		// themselves.
		monsterList.Clear();

		foreach( SIM_Monster newMonster in newMonsterArray )
		{
            SIM_Monster baseMonster = m_MonsterList.Find(m => IsSameMonsterData(m, newMonster));
			if( baseMonster != null )
			{
				newMonster.CopyTo( baseMonster );
				monsterList.Add( baseMonster );
			}
			else
			{
				monsterList.Add( newMonster );
			}
		}
	}

    //-----------------------------------------------------------------
	private void updateResource( SIM_ResourceData resource )
	{
		// Keeps the passed object by reference. Later cp and dp writes go into it.
		AppGlobal.resource = resource;
	}

    //-----------------------------------------------------------------
    // チュートリアルの値を計算する (編成編)
    private UnitEditCommonDefine.TutorialValue  calcTutorialValueUnit()
    {
        // Starts at UnitCommanderSet. Only the first unit in list order with a non-zero commander
        // id decides the result.
        UnitEditCommonDefine.TutorialValue value = UnitEditCommonDefine.TutorialValue.UnitCommanderSet;

        foreach( SIM_MonsterUnit unit in m_UnitList )
        {
            if( unit.commander != null &&
                unit.commander.uniq_id != 0 )
            {
                bool isSetMonster = false;
                // Any monster slot with a non-zero uniq_id counts as set. Null slots and zero ids
                // are skipped.
                foreach( SIM_MonsterUnit.Monster monster in unit.monsters )
                {
                    if( monster != null &&
                        monster.uniq_id != 0 )
                    {
                        isSetMonster = true;
                        break;
                    }
                }

                // That first commanded unit gives UnitMonsterSet if it has a monster, otherwise
                // UnitCommanderSet, and the loop stops.
                value = isSetMonster ? UnitEditCommonDefine.TutorialValue.UnitMonsterSet : UnitEditCommonDefine.TutorialValue.UnitCommanderSet;
                break;
            }
        }

        return value;
    }

    // チュートリアルの値を計算する (合成編)
    private UnitEditCommonDefine.TutorialValue calcTutorialValueSynth()
    {
        // This SVal short-circuits to SynthFinished, ignoring base, materials and flags.
        if( m_TutorialInfo.SVal == 12022 )
        {
            return UnitEditCommonDefine.TutorialValue.SynthFinished;
        }

        // Progress rises step by step: no base gives SynthBaseSet, a base gives SynthAddSet, a
        // base with materials gives SynthExec, a finished run gives SynthEffect, and a seen effect
        // gives SynthEnd. Later checks override earlier ones.
        UnitEditCommonDefine.TutorialValue value = UnitEditCommonDefine.TutorialValue.SynthBaseSet;

        if( m_BaseMonster != null )
        {
            value = UnitEditCommonDefine.TutorialValue.SynthAddSet;
            if( m_AddRequestMonsterList != null &&
                m_AddRequestMonsterList.Count > 0 )
            {
                value = UnitEditCommonDefine.TutorialValue.SynthExec;
            }
        }
        if( m_DoneSkillupExec )
        {
            value = UnitEditCommonDefine.TutorialValue.SynthEffect;
        }
        if( m_DoneSkillupEffect )
        {
            value = UnitEditCommonDefine.TutorialValue.SynthEnd;
        }

        return value;
    }

    // スキル強化の時に演出を見た
	public void DoneSynthesisEffect()
	{
        // Ignored outside Mode 8. Once set, the effect flag pins Value at SynthEnd.
        if( m_TutorialInfo.Mode == 8 )
        {
            m_DoneSkillupEffect = true;
            m_TutorialInfo.Value = calcTutorialValueSynth();
        }
	}

    //-----------------------------------------------------------------
	public SIM_Monster GetMonsterData( UnitEditCommonDefine.UnitEditUniqId monsterUniqId )
	{
		// A null id or a null list gives null instead of throwing.
		if( monsterUniqId == null )
		{
			return null;
		}
		
		if( m_MonsterList == null )
		{
			return null;
		}
		
		// Matches through UnitEditUniqId equality, so presents can be found as well as owned
		// monsters.
		return m_MonsterList.Find( m => new UnitEditCommonDefine.UnitEditUniqId( m ) == monsterUniqId );
	}
	
	/// <summary>
	/// Ids with no match are skipped, so the result can be shorter than the input, and it is empty
	/// for a null array.
	/// </summary>
	public List<SIM_Monster> GetMonsterDataList( UnitEditCommonDefine.UnitEditUniqId[] monsterUniqIds )
	{
		List<SIM_Monster> monsterDataList		= new List<SIM_Monster>();
		
		if( monsterUniqIds != null )
		{
			for( int i = 0; i < monsterUniqIds.Length; i++ )
			{
				SIM_Monster monsterData			= GetMonsterData( monsterUniqIds[i] );
				if( monsterData != null )
				{
					monsterDataList.Add( monsterData );
				}
			}
		}
		
		return monsterDataList;
	}
	
	/// <summary>
	/// Wraps every monster, presents included, with unit info attached.
	/// </summary>
	public List<UnitEditMonsterData> GetMonsterDataList()
	{
		List<UnitEditMonsterData> monsterDataList	= new List<UnitEditMonsterData>();
		
		if( m_MonsterList != null )
		{
			foreach( SIM_Monster simMonster in m_MonsterList )
			{
				monsterDataList.Add( new UnitEditMonsterData( simMonster, m_UnitList ) );
			}
		}
		
		return monsterDataList;
	}
	/// <summary>
	/// Owned monsters only. Presents are skipped.
	/// </summary>
	public List<UnitEditMonsterData> GetMonsterDataListMonster()
	{
		List<UnitEditMonsterData> monsterDataList	= new List<UnitEditMonsterData>();
		
		if( m_MonsterList != null )
		{
			foreach( SIM_Monster simMonster in m_MonsterList )
			{
                if( simMonster.present != null)
                {
					continue;
                }
                
				monsterDataList.Add( new UnitEditMonsterData( simMonster, m_UnitList ) );
			}
		}
		
		return monsterDataList;
	}
	/// <summary>
	/// Presents only, the complement of GetMonsterDataListMonster.
	/// </summary>
	public List<UnitEditMonsterData> GetMonsterDataListPresent()
	{
		List<UnitEditMonsterData> monsterDataList	= new List<UnitEditMonsterData>();
		
		if( m_MonsterList != null )
		{
			foreach( SIM_Monster simMonster in m_MonsterList )
			{
                if( simMonster.present == null )
                {
					continue;
                }
                
				monsterDataList.Add( new UnitEditMonsterData( simMonster, m_UnitList ) );
			}
		}
		
		return monsterDataList;
	}
	
    //-----------------------------------------------------------------
	public List<UnitEditCommanderData> GetCommanderDataList()
	{
		// Wraps each commander with unit info. Nothing is cached.
		List<UnitEditCommanderData> commanderDataList	= new List<UnitEditCommanderData>();
		
		if( m_CommanderList != null )
		{
			foreach( SIM_Commander simCommander in m_CommanderList )
			{
				commanderDataList.Add( new UnitEditCommanderData( simCommander, m_UnitList ) );
			}
		}
		
		return commanderDataList;
	}

    //-----------------------------------------------------------------
    public List<UnitEditCommonDefine.CardData> GetMonsterList()
	{
		// Built on first use after any invalidation. Presents are excluded.
		if( m_CardMonsterList == null )
		{
			m_CardMonsterList = getMonsterList( m_MonsterList, m_UnitList, new UnitEditSort( m_SortInfoArray ), true );
		}
		return m_CardMonsterList;
	}
    
	public List<UnitEditCommonDefine.CardData> GetAddMonsterList()
	{
		if( m_CardAddMonsterList == null )
		{
			// With a base chosen, cards come from the selectable list without unit info, and
			// presents are included. Without a base, owned monsters are listed the same way as in
			// GetMonsterList.
			if( m_BaseMonster != null )
			{
				m_CardAddMonsterList = getMonsterList( m_AddEnableMonsterList, null, new UnitEditSort( m_SortInfoArray ) );
			}
			else
			{
				m_CardAddMonsterList = getMonsterList( m_MonsterList, m_UnitList, new UnitEditSort( m_SortInfoArray ), true );
			}
		}
		return m_CardAddMonsterList;
	}
    
	/// <summary>
	/// Sorts the given list in place, so m_MonsterList or m_AddEnableMonsterList itself is
	/// reordered. It returns an empty list for null.
	/// </summary>
	private static List<UnitEditCommonDefine.CardData> getMonsterList( List<SIM_Monster> monsterList, List<SIM_MonsterUnit> unitList, UnitEditSort sort, bool IgnorePresent = false )
	{
		List<UnitEditCommonDefine.CardData> cardDataList		= new List<UnitEditCommonDefine.CardData>();
		
		if( monsterList != null )
		{
			// Order comes from the UnitEditSort built from m_SortInfoArray at call time.
			monsterList.Sort( sort.Compare );

			if (IgnorePresent)
			{

				foreach (SIM_Monster simMonster in monsterList)
				{
					UnitEditMonsterData monsterData		= new UnitEditMonsterData(simMonster, unitList);

                    // Presence is read through UnitEditMonsterData rather than the raw present
                    // field.
                    if( monsterData.IsPresent())
                    {
						continue;
                    }

					cardDataList.Add(new UnitEditCommonDefine.CardData(monsterData));
				}
			}
			else
			{
				foreach (SIM_Monster simMonster in monsterList)
				{
					UnitEditMonsterData monsterData = new UnitEditMonsterData(simMonster, unitList);

					cardDataList.Add(new UnitEditCommonDefine.CardData(monsterData));
				}
			}

        }
		
		return cardDataList;
	}

	/// <summary>
	/// Returns a new sorted copy, leaving m_AddRequestMonsterList in picking order.
	/// </summary>
	public List<SIM_Monster> GetAddRequestMonsterArray()
	{
		List<SIM_Monster> addRequestMonsterArray				= new List<SIM_Monster>();

		if( m_AddRequestMonsterList != null )
		{
			// Orders by master-data size, ascending. For example, sizes 3, 1, 2 sort to 1, 2, 3.
			// List.Sort is not stable, so equal sizes can come out in any order.
			System.Comparison<SIM_Monster> compare = ( monsterA, monsterB ) =>
			{
				MonsterDataBase.Monster monsterDataA			= AppGlobal.GetMonster( monsterA.m_id );
				MonsterDataBase.Monster monsterDataB			= AppGlobal.GetMonster( monsterB.m_id );
				return monsterDataA.size - monsterDataB.size;
			};

			addRequestMonsterArray.AddRange( m_AddRequestMonsterList );
			addRequestMonsterArray.Sort( compare );
		}
		
		return addRequestMonsterArray;
	}

    //-----------------------------------------------------------------
	public List<UnitEditCommonDefine.CardData> GetCommanderList()
	{
		// Built fresh on each call, unlike the monster card lists.
		List<UnitEditCommonDefine.CardData> cardDataList		= new List<UnitEditCommonDefine.CardData>();
		
		if( m_CommanderList != null )
		{
			foreach( SIM_Commander simCommander in m_CommanderList )
			{
				UnitEditCommanderData commanderData	= new UnitEditCommanderData( simCommander, m_UnitList );
				cardDataList.Add( new UnitEditCommonDefine.CardData( commanderData ) );
			}
		}
		
		return cardDataList;
	}
	public List<UnitEditUnitData> GetUnitList( int fieldId )
	{
		List<UnitEditUnitData> unitList			= new List<UnitEditUnitData>();
		
		if( m_UnitList != null )
		{
			// Deck indexes 0 through 7 are scanned in order, so the result is ordered by deck
			// index and any other index is left out.
			for( int i = 0; i < 8; i++ )
			{
				SIM_MonsterUnit simUnit			= m_UnitList.Find( u => ( u.field_id == fieldId ) && ( u.deck_idx == i ) );
				if( simUnit != null )
				{
					unitList.Add( new UnitEditUnitData( simUnit.field_id, simUnit.deck_idx, m_UnitList, m_TownList, m_MonsterList, m_CommanderList ) );
				}
			}
		}
		
		return unitList;
	}
	
	public List<SIM_MonsterUnit> GetSimMonsterUnit()
	{
		return m_UnitList;
	}
	
	/// <summary>
	/// Builds the field's whole unit list and returns the entry whose unit index matches, or null.
	/// </summary>
	public UnitEditUnitData GetUnit( int fieldId, int unitIndex )
	{
		List<UnitEditUnitData> unitList			= GetUnitList( fieldId );
		foreach( UnitEditUnitData unitData in unitList )
		{
			if( unitData.GetUnitIndex() == unitIndex )
			{
				return unitData;
			}
		}
		return null;
	}

    //-----------------------------------------------------------------
	public int GetFieldId( int townIndex )
	{
		// townIndex follows m_TownList order. An index at or past the count gives 0, and the index
		// must not be negative.
		if( townIndex < m_TownList.Count )
		{
			return m_TownList[ townIndex ].field_id;
		}
		return 0;
	}
	public UnitEditFieldData GetFieldData( int fieldId )
	{
		// Returns null when no town has that field id.
		SIM_MonsterTown town					= m_TownList.Find( t => t.field_id == fieldId );
		if( town != null )
		{
			return new UnitEditFieldData( town );
		}
		return null;
	}
	
	public List<UnitEditFieldData> GetFieldDataList()
	{
		List<UnitEditFieldData> fieldList		= new List<UnitEditFieldData>();
		
		foreach( SIM_MonsterTown town in m_TownList )
		{
			fieldList.Add(new UnitEditFieldData( town ));
		}
		
		return fieldList;
	}

    //-----------------------------------------------------------------
	public UnitEditCommonDefine.MonsterCreateInfo GetMonsterCreateInfo( long monsterUniqId )
	{
		// Returns an empty, default-constructed info when there is no task list or no matching
		// mons_uid.
		if( m_TaskCreateList != null )
		{
			SIM_CityTaskCreate taskCreate	= m_TaskCreateList.Find( t => t.mons_uid == monsterUniqId );
			if( taskCreate != null )
			{
				return new UnitEditCommonDefine.MonsterCreateInfo( taskCreate.tm, taskCreate.num );
			}
		}

		return new UnitEditCommonDefine.MonsterCreateInfo();
	}

    //-----------------------------------------------------------------
	public UnitEditCommonDefine.TutorialInfo GetTutorialInfo()
	{
		// Returns the live object, so callers see later Value updates.
		return m_TutorialInfo;
	}

    //-----------------------------------------------------------------
	public int GetMonsterMax()
	{
		return m_MonsterMax;
	}

    //-----------------------------------------------------------------
	public int GetMonsterDeleteGetCrystal()
	{
		return m_MonsterDeleteGetCrystal;
	}

    //-----------------------------------------------------------------
	public int GetStatusResetUseCp()
	{
		return m_StatusResetUseCp;
	}

    //-----------------------------------------------------------------
	public SIM_Monster GetBaseMonster()
	{
		return m_BaseMonster;
	}

    //-----------------------------------------------------------------
	public int GetUserCp()
	{
		// Reads whatever resource object was last stored.
		return AppGlobal.resource.cp;
	}

    //-----------------------------------------------------------------
	public int GetUserDp()
	{
		return AppGlobal.resource.dp;
	}

    //-----------------------------------------------------------------
	public int GetPriceCp()
	{
		return m_PriceCp;
	}
    
	public int GetPriceDp()
	{
		return m_PriceDp;
	}

    //-----------------------------------------------------------------
	public int GetAgainCp()
	{
		return m_AgainCp;
	}

    //-----------------------------------------------------------------
	public bool CanAgain()
	{
		return ( m_CanAgain != 0 );
	}

    //-----------------------------------------------------------------
	public bool IsFinish()
	{
		return ( m_IsFinish != 0 );
	}

    //-----------------------------------------------------------------
	public void SetUserCp( int cp )
	{
		// Writes into the current resource object only.
		AppGlobal.resource.cp = cp;
	}

    //-----------------------------------------------------------------
	public int GetSuccessRateCp()
	{
		return m_SuccessRateCp;
	}

    //-----------------------------------------------------------------
	public int GetSuccessRateDp()
	{
		return m_SuccessRateDp;
	}

    //-----------------------------------------------------------------
	public int GetResult()
	{
		return m_Result;
	}
    
    //-----------------------------------------------------------------
	public int GetSkillId1()
	{
		return m_SkillId1;
	}
	public int GetSkillId2()
	{
		return m_SkillId2;
	}

    //-----------------------------------------------------------------
	public int GetSkillLevel1()
	{
		return m_SkillLevel1;
	}
    
	public int GetSkillLevel2()
	{
		return m_SkillLevel2;
	}

    //-----------------------------------------------------------------
	public int GetSkillExp1()
	{
		return m_SkillExp1;
	}
    
	public int GetSkillExp2()
	{
		return m_SkillExp2;
	}

    //-----------------------------------------------------------------
	public int GetAwakeLevel1()
	{
		return m_AwakeLevel1;
	}
    
	public int GetAwakeLevel2()
	{
		return m_AwakeLevel2;
	}

    //-----------------------------------------------------------------
	public int GetAwakeExp1()
	{
		return m_AwakeExp1;
	}
    
	public int GetAwakeExp2()
	{
		return m_AwakeExp2;
	}

    //-----------------------------------------------------------------
	public int GetStatusPoint1()
	{
		return m_StatusPoint1;
	}
    
	public int GetStatusPoint2()
	{
		return m_StatusPoint2;
	}

    //-----------------------------------------------------------------
	public UnitEditCommonDefine.SortInfo[] GetSortInfoArray()
	{
		// The live array is returned. Editing its elements does not clear the card caches, and
		// only SetSortInfoArray does.
		return m_SortInfoArray;
	}
	
	public void SetSortInfoArray( UnitEditCommonDefine.SortInfo[] sortInfoArray )
	{
		// Stores the given array by reference and clears both caches, so the next get re-sorts.
		m_SortInfoArray			= sortInfoArray;

		m_CardMonsterList		= null;
		m_CardAddMonsterList	= null;
	}

    //-----------------------------------------------------------------
	public int GetPage()
	{
		return m_Page;
	}
    
	public int GetPageMax()
	{
		return m_PageMax;
	}
    
	public int GetNumPresent()
	{
		return m_NumPresent;
	}
    
	public int GetTotalPresent()
	{
		return m_TotalPresent;
	}

    //-----------------------------------------------------------------
	public string GetTelop()
	{
		return m_Telop;
	}

    //-----------------------------------------------------------------
	public int GetAddAwakeExp()
	{
		return m_AddAwakeExp;
	}

    //-----------------------------------------------------------------
	public string GetConfirmMessage()
	{
		return m_ConfirmMessage;
	}

    //-----------------------------------------------------------------
	public string GetMessage()
	{
		return m_Message;
	}

    //-----------------------------------------------------------------
	public string GetBonusMessage()
	{
		return m_BonusMessage;
	}

	//-----------------------------------------------------------------
	public void ClearTelop()
	{
		// Blanks the telop after it is shown, so a later read gets an empty string.
		m_Telop				= string.Empty;
	}

    //-----------------------------------------------------------------
	public int GetMaxAwakeExp()
	{
		return m_MaxAwakeExp;
	}

    //-----------------------------------------------------------------
	public void Reset()
	{
		// Clears timing, selection, cost, result, paging and message state. The master lists, task
		// list, tutorial info, tutorial flags, sort settings and the monster and crystal limits
		// are kept.
		m_Time				= 0;
        m_OldTime           = 0;

        m_BaseMonster		= null;
        m_AddRequestMonsterList		= null;
        m_AddEnableMonsterList		= null;
		m_CardMonsterList 			= null;
		m_CardAddMonsterList		= null;
		m_PriceCp 					= 0;
        m_PriceDp                   = 0;
		m_AgainCp					= 0;
		m_CanAgain					= 0;
		m_IsFinish					= 0;
		m_SuccessRateCp				= 0;
        m_SuccessRateDp             = 0;
		m_Result					= 0;
        m_SkillId1					= 0;
        m_SkillId2					= 0;
        m_SkillLevel1				= 0;
        m_SkillLevel2				= 0;
        m_SkillExp1				    = 0;
        m_SkillExp2				    = 0;
        m_AwakeLevel1               = 0;
        m_AwakeLevel2               = 0;
        m_AwakeExp1					= 0;
        m_AwakeExp2					= 0;
        m_StatusPoint1				= 0;
        m_StatusPoint2				= 0;
        m_Page						= 0;
        m_PageMax					= 0;
        m_NumPresent				= 0;
        m_TotalPresent				= 0;
        m_Telop						= "";
        m_AddAwakeExp				= 0;
        m_ConfirmMessage			= "";
        m_Message					= "";
        m_BonusMessage				= "";
        m_MaxAwakeExp				= 20;
	}

    //-----------------------------------------------------------------
}
