/*
 * Loads, runs and tears down one floor of the action scene. LoadStageCoroutine reads tower, stage
 * and placement data and creates enemy and boss objects across several frames, checking
 * m_abort_end after each yield. InitAction then walks the same placement data in the same order,
 * so each enemy index lines up with the object made at load, and positions everything. ExecAction
 * is the per-frame step: effects, stage, players, enemies and bosses, then push, hit checks, game
 * over, UI and disconnect handling. ExecTimeState drives the remaining-time display,
 * LateExecAction runs late updates, and ReleaseStage and Release free characters and clear the
 * static fields.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//	アクション シーン メイン  ActMainクラス


public partial class ActMain : MonoBehaviour {

	/// <summary>
	/// ステージ読み込みコルーチン
	/// </summary>
	/// <returns>The stage coroutine.</returns>
	private	IEnumerator		LoadStageCoroutine()
	{
		// The abort flag is checked before any loading and again after every yield, so a cancelled
		// scene stops between steps and m_load_stage_ok is never set.
		if( m_abort_end == true ){
			yield break;
		}

		PerformanceChecker.PrintMemoryPerformance( "==== MEMORY  3 ==== " );
		ProfilerScript.GetInstance(0).Print();

		// 塔のデータを読み込む
		ActTowerData	tower_data;
		tower_data = ActLoadData.GetActTowerData( m_stage_set.GetTowerID() );
		// Bounds the floor index by 0 and the last index of the tower's stage list before it is
		// used to index stage_id below.
		m_stage_set.m_kaisou = ActDef.Clampi( m_stage_set.m_kaisou , 0 , tower_data.stage_id.Length-1 );

		// ステージのデータを読み出す
		ActStageData	stage_data;
		stage_data = ActLoadData.GetActStageData( tower_data.stage_id[m_stage_set.m_kaisou] );

		// ステージの配置を読み出す
		ActPlacementData	place_data;
		place_data = ActLoadData.GetActPlacementData( stage_data.placement_id );

		// 敵の読み込み
		m_enemy = new CActEnemy[ActDef.ACT_ENEMY_MAX];
		
		// en_count packs enemies densely: slots whose ai_id is NONE are skipped, so the nth filled
		// slot across all packs becomes m_enemy[n]. InitAction repeats this count to find the same
		// objects.
		int		en_count = 0;
		
		// Three placement packs with eight enemy slots each; a pack whose place_en is NONE adds no
		// enemies.
		for( int pack=0; pack<3; pack++ ){
			if( place_data.place_stage[pack].place_en != ACT_PLACEMENT_EN.NONE ){

				ActPlaceStageData	place_stage_data;
				place_stage_data = place_data.place_stage[pack];

				// "敵の配置"データ
				ActPlacementEnData	place_en_data;
				place_en_data = ActLoadData.GetActPlacementEnemyData( place_stage_data.place_en );
				
				for( int i=0; i<8; i++ ){
					
					if( place_en_data.enemy[i].ai_id != ACT_EN_AI.NONE ){
						
						int idx = en_count;
						
						m_enemy[idx] = new CActEnemy( idx );		
						
						ACT_EN_AI		ai_id = place_en_data.enemy[i].ai_id;
						// Only the first enemy created takes the override m_enemy_ai_set, and only
						// when that override is not NONE.
						if( idx == 0 && m_enemy_ai_set != ACT_EN_AI.NONE ){
							ai_id = m_enemy_ai_set;		// 敵AIは強制でそっちに変更
						}

						m_enemy[idx].Load( ai_id );
						
						en_count++;
						
						// Once the 25th enemy is made, the break leaves only this pack's slot
						// loop; the pack loop still goes on to the next pack.
						if( en_count > 24 ){
							ActDef.DEBUG_BREAK();
							break;
						}
					}
				}
			}
		}

		// Waits one frame between enemy and boss loading.
		yield return null;
		
		if( m_abort_end == true ){
			yield break;
		}
		
		PerformanceChecker.PrintMemoryPerformance( "==== MEMORY  4 ==== " );
		ProfilerScript.GetInstance(0).Print();


		// ボスの読み込み
		m_boss = new CActEnemyBoss[ActDef.ACT_ENEMY_BOSS_MAX];

		// Bosses are not packed: placement slot i maps straight to m_boss[i], so empty slots stay
		// null.
		for( int i=0; i<5; i++ ){

			if( place_data.boss[i].ai_id != ACT_ENB_AI.NONE ){

				// ボスAI詳細
				ActAiEnbData	enb_ai_data;
				enb_ai_data = ActLoadData.GetActEnemyBossAiData( place_data.boss[i].ai_id );

				// ボスデータ
				ActEnemyBossData	boss_data;
				// The job id from the boss AI data picks both the boss model data here and the
				// class created below.
				boss_data = ActLoadData.GetActEnemyBossData( (ACT_ENB_JOB)enb_ai_data.job_id );


				// ボスクラスを生成
				switch( (ACT_ENB_JOB)enb_ai_data.job_id ){
					case ACT_ENB_JOB.MINOB:			m_boss[i] = new CActEnemyBossMinob( place_data.boss[i].ai_id , i );		break;
					case ACT_ENB_JOB.GLIZM:			m_boss[i] = new CActEnemyBossGlizm( place_data.boss[i].ai_id , i );		break;
					case ACT_ENB_JOB.RED_D:			m_boss[i] = new CActEnemyBossBlued( place_data.boss[i].ai_id , i );		break;
					case ACT_ENB_JOB.BLUED:			m_boss[i] = new CActEnemyBossBlued( place_data.boss[i].ai_id , i );		break;
					case ACT_ENB_JOB.DARKD:			m_boss[i] = new CActEnemyBossBlued( place_data.boss[i].ai_id , i );		break;
					case ACT_ENB_JOB.TITAN:			m_boss[i] = new CActEnemyBossTitan( place_data.boss[i].ai_id , i );		break;
					case ACT_ENB_JOB.GREDM:			m_boss[i] = new CActEnemyBossGredm( place_data.boss[i].ai_id , i );		break;
					case ACT_ENB_JOB.DULLA:			m_boss[i] = new CActEnemyBossDulla( place_data.boss[i].ai_id , i );		break;
					case ACT_ENB_JOB.DUFAC:			m_boss[i] = new CActEnemyBossDufac( place_data.boss[i].ai_id , i );		break;
					case ACT_ENB_JOB.DARKR:			m_boss[i] = new CActEnemyBossBlued( place_data.boss[i].ai_id , i );		break;
					case ACT_ENB_JOB.MINOR:			m_boss[i] = new CActEnemyBossMinob( place_data.boss[i].ai_id , i );		break;
					case ACT_ENB_JOB.GLIZR:			m_boss[i] = new CActEnemyBossGlizm( place_data.boss[i].ai_id , i );		break;
					default:							ActDef.DEBUG_BREAK();													break;
				}
				
				// Guards the default case above, where no boss object was made.
				if( m_boss[i] != null ){
					m_boss[i].Load( boss_data.model_id );
				}

                // レイドボス ?
                if( boss_data.raid_boss == 1 ){
                    // The time state jumps straight to the 5-minute stage, so ExecTimeState skips
                    // the 10- and 5-minute announcements and only the 1-minute one remains.
                    m_is_raid_boss = true;
					m_time_state = ACT_TIME_STATE.NOKORI_5_MIN;
                }
				
				
			}
		}

		yield return null;
		
		if( m_abort_end == true ){
			yield break;
		}
		
		PerformanceChecker.PrintMemoryPerformance( "==== MEMORY  5 ==== " );
		ProfilerScript.GetInstance(0).Print();



		// Stage and UI work happens only if a stage object already exists; the enemy-name display
		// is set up here for this tower and floor.
		if( m_stage != null ){
			// 突破階層を消す
			if( m_next_in_flag[ActDef.m_self_id] == true ){
				m_stage.SetNoUseFloor( m_stage_set.GetTowerID() , m_stage_set.m_kaisou );
			}
			m_ui.CreateEnemyName( m_stage_set.GetTowerID() , m_stage_set.m_kaisou );
		}
		
		
		// Set only after enemies, bosses and stage naming are done; the abort paths return before
		// reaching it.
		m_load_stage_ok = true;

		yield return null;


		PerformanceChecker.PrintMemoryPerformance( "==== MEMORY  6 ==== " );
		ProfilerScript.GetInstance(0).Print();


	}
	
	
	/// <summary>
	/// Expects m_enemy and m_boss to have been filled by LoadStageCoroutine, since both arrays are
	/// indexed without checking for null. Tower, stage and placement data are looked up again
	/// rather than kept from the load.
	/// </summary>
	private static void InitAction()
	{

		CActFlyManager.Init();
		m_clear_type = ACT_CLEAR_TYPE.NONE;
		
		// Clears the per-player sync, disconnect and continue flags for all four players;
		// m_setudan_end goes back to 0 only here.
		for( int i=0; i<4; i++ ){
			m_sync_init_ok[i] = 0;
			m_sync_start_ok[i] = 0;
			m_setudan_end[i] = 0;
			m_continue_wait[i] = 0;
		}

		// 塔のデータを読み込む
		ActTowerData	tower_data;
		tower_data = ActLoadData.GetActTowerData( m_stage_set.GetTowerID() );
		m_stage_set.m_kaisou = ActDef.Clampi( m_stage_set.m_kaisou , 0 , tower_data.stage_id.Length-1 );

		// ステージのデータを読み出す
		ActStageData	stage_data;
		stage_data = ActLoadData.GetActStageData( tower_data.stage_id[m_stage_set.m_kaisou] );

		// ステージの配置を読み出す
		ActPlacementData	place_data;
		place_data = ActLoadData.GetActPlacementData( stage_data.placement_id );

		// Player placement, the camera snap and the skill count copy run only when
		// m_start_set_flag is set; enemies, bosses, stage and UI are set up in every case.
		if( m_start_set_flag == true ){

			CEffectManager.Init();

			// プレイヤー
			for( int i=0; i<4; i++ ){
				if( m_player[i] != null ){

					ActPlacePlayer	pl;
					pl = place_data.player[i];

					m_player[i].Init( pl.x , pl.y , pl.z , pl.ang );
				}
			}


			// 追従カメラの設定
			m_camera.m_add_ang_y = m_player[ActDef.m_self_id].m_rot_y;
			// The follow camera takes the local player's rotation and then runs one update.
			m_camera.SetForceAngleCameraPos( m_camera.m_add_ang_y );

			m_camera.Exec( 1 );

			// サーバとの誤差修正
			//=とにかく、スキルだけ数を合わせる
			for(int i = 0; i < 7; i++) {
				// Copies the local player's seven skill item counts from the load parameters into
				// the simulation data.
				ActDef.act_sim_data.skill_item_count[i] = ActDef.act_load_param.player[ActDef.m_self_id].skill_item_count[i];
			}
		}
		
		// 敵の初期化
		int	en_count = 0;
		
		// Same walk and same en_count as at load, so m_enemy[idx] gets the placement entry it was
		// created for, together with its pack and slot index.
		for( int pack=0; pack<3; pack++ ){
			if( place_data.place_stage[pack].place_en != ACT_PLACEMENT_EN.NONE ){
				ActPlaceStageData	place_stage_data;
				place_stage_data = place_data.place_stage[pack];

				// "敵の配置"データ
				ActPlacementEnData	place_en_data;
				place_en_data = ActLoadData.GetActPlacementEnemyData( place_stage_data.place_en );

				
				for( int i=0; i<8; i++ ){
					if( place_en_data.enemy[i].ai_id != ACT_EN_AI.NONE ){
						int idx = en_count;
						if( m_enemy[idx] != null ){
							m_enemy[idx].Init( place_stage_data , pack , i , place_en_data.enemy[i] );
						}
					
						en_count++;
				
						if( en_count > 24 ){
							ActDef.DEBUG_BREAK();
							break;
						}
					}
				}
			}
		}


		// ボスの初期化
		for( int i=0; i<5; i++ ){
			if( m_boss[i] != null ){
				// Each boss gets its slot index and the position and angle from the same placement
				// slot.
				m_boss[i].Init( i,
				               place_data.boss[i].x,
				               place_data.boss[i].y,
				               place_data.boss[i].z,
				               place_data.boss[i].ang );
			}

		}
		
		// ステージ初期化
		m_stage.Init( m_stage_set.GetTowerID() , m_stage_set.m_kaisou );
		
		// ＵＩ初期化
		m_ui.Init();
		
		
		// ＢＧＭ再生
		if( ActMain.DBGPRM.SOUND_BGM_OFF == false ){	// BGM再生OFF
			BGMManager.Play( stage_data.bgm );
		}


		// パッシブスキル設定
		for(int i = 0; i < 4; i ++)
		{
			// プレイヤーがいて、かつ処理対象の場合のみ
			if(m_player[i] != null && m_player[i].IsCalc())
			{
				// Passive skills and enchants are applied only to players that exist and report
				// IsCalc.
				m_player[i].SetPassiveSkill();
				m_player[i].SetEnchant();
			}
		}
	}
	

	
	/// <summary>
	/// 各キャラの処理
	/// </summary>
	private void ExecAction()
	{
		// ロード中止フラグ確認
		if( m_abort_end == true ){
			return;
		}
		
		// エフェクトの処理
		CEffectManager.Exec();
		// Effects and flying objects advance before any character moves this frame.
		CActFlyManager.Exec();
		
		
		// ステージ処理
		m_stage.Exec(m_stage_set.GetTowerID() , m_stage_set.m_kaisou);
		
		
		// プレイヤ処理
		for( int i=0; i<4; i++ ){
			if( m_player[i] != null ){
				if( m_player[i].IsCalc() == true ){
					
					m_player[i].ExecBaseBefore();
					
					
					// A global lock or this player's own lock makes the player run with
					// Exec(true).
					if( m_force_move_lock == true || m_force_move_lock_pl[i] == true ){
						m_player[i].Exec( true );
					}else{
						m_player[i].Exec( false );
					}
					
					
					m_player[i].ExecBaseAfter();
					
					
				}
			}
		}
		
		// 敵の処理
		for( int i=0; i<30; i++ ){
			// All 30 m_shutugen_se entries are cleared before the enemy loop runs each frame.
			m_shutugen_se[i] = 0;
		}
		for( int i=0; i<30; i++ ){
			if( m_enemy[i] != null ){
				if( m_enemy[i].IsCalc() == true ){

					m_enemy[i].ExecBaseBefore();

					// Under the global lock the AI is replaced by ExecAiNone. Otherwise the AI
					// runs only where IsExecuteClient is true, and it is forced to idle once every
					// player is dead.
					if( m_force_move_lock == false ){
						if( m_enemy[i].IsExecuteClient() == true ){

							//GameOver時に攻撃が止まらない
							if(IsPlayerAllDead()) {
								//死んでるときは、立ちモーションにさせておく
								m_enemy[i].ExecAiForceIdle();
							}
							else {
								m_enemy[i].ExecAi();
							}
						}
					}else{
						m_enemy[i].ExecAiNone();
					}

					// Exec and the base after-step run for every enemy that reports IsCalc,
					// whether or not its AI ran.
					m_enemy[i].Exec( ActDef.m_self_id );
					
					m_enemy[i].ExecBaseAfter();



				}
			}
		}

		
		// ボス処理
		for( int i=0; i<5; i++ ){
			if( m_boss[i] != null ){
				if( m_boss[i].IsCalc() == true ){
					
					m_boss[i].ExecBaseBefore();
					
					if( m_force_move_lock == false ){
						if( m_boss[i].IsExecuteClient() == true ){

							//GameOver時に攻撃が止まらない
							if(IsPlayerAllDead()) {
								//死んでるときは、立ちモーションにさせておく
								m_boss[i].ExecAiForceIdle();
							}
							else {
								m_boss[i].ExecAi();
							}
						}
					}else{
						m_boss[i].ExecAiNone();
					}
					
					m_boss[i].Exec( ActDef.m_self_id );
					
					m_boss[i].ExecBaseAfter();
					
				}
			}
		}


		
		// 押し出し処理
		CalsCharacterPush();
		
		// メインループは攻撃当たり判定を作成
		AttackCollision();
		
		
		// 復活処理
		ExecResurrection();
		
		
		// ゲームオーバーチェック
		CalcGameOver();
		
		
		// ＵＩ処理
		m_ui.Exec();


		// コンテニュー待ち
		CalcContinueWait();


		// 迷子プレイヤーの補正
		CheckScreenOutPos();


		// 切断処理
		bool[]	disconnect_list = GetPlayerDisconnectList();
		int		search;
		// Scans from index 3 down; search ends at the highest disconnected index, or at -1 if no
		// one has disconnected.
		for( search=3; search>=0; search-- ){
			if( disconnect_list[search] == true ){		// 切断
				break;
			}
		}
		if( search >= 0 ){
			bool	recalc = false;
			for( int i=3; i>=0; i-- ){
				// m_setudan_end makes each disconnect handled once, so the UI notice and
				// SetudanEnd happen on one frame only.
				if( m_setudan_end[i] == 0 && disconnect_list[i] == true ){

					// 状態チェック
					m_ui.SetSetudanPlayer( i );
					m_setudan_end[i] = 1;
					
					if( m_player[i] != null ){
						m_player[i].SetudanEnd();
					}
					
					recalc = true;
				}
			}
			if( recalc == true ){
				// Enemy targets are recalculated once per frame with new disconnects, and a live
				// raid boss in slot 0 also gets its HP recalculated from the list.
				CharacterTargetCalcEnemy( disconnect_list );
				// レイドの場合の再計算
				if( m_is_raid_boss && m_boss[0] != null && m_boss[0].IsCalc() ){
					m_boss[0].RecalcRaidBossHP( disconnect_list );
				}
				
			}
		}
		
	}

	
	private static void ExecTimeState()
	{
        // 残り時間の更新
        long time_span = m_now_time.Ticks - ActDef.act_load_param.start_time.Ticks;
        // Ticks are 100-nanosecond units, so dividing by 10,000,000 gives elapsed seconds, which
        // are then taken from the floor's time limit.
        float passed_minute = time_span / 10000000.0f;
		float nokori_time;
		if( m_is_raid_boss ){
			nokori_time = RAID_FLOOR_TIME - passed_minute;
		}else{
			nokori_time = FLOOR_CLEAR_TIME - passed_minute;
		}

		// 残り分数で探す
		if( m_time_state == ACT_TIME_STATE.NONE ){
			if( nokori_time <= 600.0f ){
				m_time_state = ACT_TIME_STATE.NOKORI_10_MIN;
				m_time_draw_timer = 4.0f;
				m_ui.SetNokoriTime( m_time_state );
			}
		}else if( m_time_state == ACT_TIME_STATE.NOKORI_10_MIN ){
			if( nokori_time <= 300.0f ){
				m_time_state = ACT_TIME_STATE.NOKORI_5_MIN;
				m_time_draw_timer = 4.0f;
				m_ui.SetNokoriTime( m_time_state );
			}
		}else if( m_time_state == ACT_TIME_STATE.NOKORI_5_MIN ){
			if( nokori_time <= 60.0f ){
				m_time_state = ACT_TIME_STATE.NOKORI_1_MIN;
				m_time_draw_timer = 4.0f;
				m_ui.SetNokoriTime( m_time_state );
			}
		}

		// 制限時間と時間の更新
		float	nokori_data = nokori_time;
		// From 300 s down to 0 the remaining time is split into four counts. For example, 275.5
		// gives 0 for the first and 4 for the second, leaving 35.5 to be split by
		// ACT_FORCE_NEXT_TIME into the last two.
		if( nokori_time <= 300.0f && nokori_time >= 0.0f ){
			int		sec;
			int		min;
			int		end_sec;
			int		end_keta;
			sec  = (int)( nokori_data / 600.0f );
			nokori_data -= (sec * 600.0f);
			min  = (int)( nokori_data / 60.0f );
			nokori_data -= (min * 60.0f);
			end_sec = (int)( nokori_data / ACT_FORCE_NEXT_TIME );
			nokori_data -= (end_sec * ACT_FORCE_NEXT_TIME);
			end_keta = (int)( nokori_data );
			m_ui.SetNokoriTimeCount( sec , min , end_sec , end_keta );
		}else if( nokori_time < 0.0f ){
			m_ui.SetNokoriTimeCount( 0,0,0,0 );
            if( m_is_raid_boss ){
                if( m_boss[0] != null && m_boss[0].IsCalc() ){
                    m_boss[0].RaidLeave();
    			}
				m_raid_leave = true;
            }else{
				SetPlayerExit();
            }
		}
		
		// 残り時間表示のタイマーを進める
		if( m_time_draw_timer > 0.0f ){
			m_time_draw_timer -= Time.deltaTime;
			if( m_time_draw_timer <= 0.0f ){
				m_ui.SetNokoriTimeOff();
			}
		}
	}
	/// <summary>
	/// 最後の処理（LateUpdate）
	/// </summary>
	private static void LateExecAction()
	{
		// プレイヤー
		for( int i=0; i<4; i++ ){
			if( m_player[i] != null ){
				// Players run LateExec whenever they exist, while enemies and bosses need IsCalc
				// as well.
				m_player[i].LateExec();
			}
		}
		
		// 敵
		for( int i=0; i<30; i++ ){
			if( m_enemy[i] != null && m_enemy[i].IsCalc() == true ){
				m_enemy[i].LateExec();
			}
		}
		
		// ボス
		for( int i=0; i<5; i++ ){
			if( m_boss[i] != null && m_boss[i].IsCalc() == true ){
				m_boss[i].LateExec();
			}
		}
		
		// ＵＩ
		if( m_ui != null ){
			m_ui.LateExec();
		}
	}
	
	private static void ReleaseStage()
	{
		// Checks each array for null, so this can run before loading or more than once; each slot
		// is released and then emptied.
		for( int i=0; i<30; i++ ){
			if( m_enemy != null ){
				if( m_enemy[i] != null ){
					m_enemy[i].Release();
					m_enemy[i] = null;
				}
			}
		}
		
		for( int i=0; i<5; i++ ){
			if( m_boss != null ){
				if( m_boss[i] != null ){
					m_boss[i].Release();
					m_boss[i] = null;
				}
			}
		}
	}
	
	/// <summary>
	/// Characters, players and the stage are released first, then the event manager, and only then
	/// are the static fields set to null. A later scene therefore has to load everything again.
	/// </summary>
	private static void Release()
	{
		
		// キャラクターの解放
		ReleaseStage();

		
		// プレイヤーの解放
		if( m_player != null ){
			for( int i=0; i<4; i++ ){
				if( m_player[i] != null ){
					m_player[i].Release();
				}
			}
		}
		
		
		// ステージの解放
		if( m_stage != null ){
			m_stage.Release();
		}



		CActEventMgr.Release();
		
		
		// Ｃｈａｒａｃｔｅｒ変数解放
		m_stage = null;
		m_player = null;
		m_enemy = null;
		m_boss = null;
		
		m_ui = null;
		m_camera = null;
		m_stage_set = null;

        EconomyMode.onAction( false );

		ActUI = null;
		CTLPRM = null;
		DBGPRM = null;
	}
	
	
	
	
	
}
