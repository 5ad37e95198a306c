using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using UnityEngine;

//=============================================================================
/*!
 *	@brief  Act用EnemyBossクラス
 *	@date   2013.08.18
 */
//=============================================================================
public abstract class CActEnemyBoss : CActEnemyBase
{
    /// <summary>
    /// ExecEventMove reloads m_move_send_timer with this value after each send and lowers it by one
    /// per call. With 3, a MOVE event goes out, the next three calls only lower the timer to 2, 1
    /// and 0, and the fourth call sends again, so one call in four sends.
    /// </summary>
    public static int ENB_MOVE_SEND_TIME = 3;
    /// <summary>
    /// Multiplier on the table speed for the walk actions in ExecComAiMove (front, back, left,
    /// right). With 0.5, a boss whose boss_data.speed is 4 walks at 2, while the run action keeps
    /// the full speed.
    /// </summary>
    public static float ACT_ENB_BACK_SPEED_RATE = 0.5f;

    /// <summary>
    /// Delay before ExecComAiAttackMove may choose an attack. It is counted in frames at 30 per
    /// second (Time.deltaTime * 30), and while it is above zero ExecComAiAttack_core is not called
    /// at all.
    /// </summary>
    public float m_at_wait_time;
    /// <summary>
    /// Countdown used by ExecEventMove to throttle MOVE events; 0 means the next call sends.
    /// </summary>
    public int m_move_send_timer;
    public int[] m_draw_buki = new int[ACT_BOSS_BUKI_MAX];
    public int m_draw_flag = 1;

    // AIデータ
    public float m_ai_think_timer;
    /// <summary>
    /// Distance band from CalcAiThinkKyori. It indexes kyori_data in both the move-style and the
    /// lock-style AI tables, so it must stay below the number of bands those tables hold.
    /// </summary>
    public ACT_AI_KYORI_TYPE m_ai_kyori_type;
    /// <summary>
    /// Side from CalcAiThinkLR. In lock-style AI, CalcAiKyoriLRAttackIdx multiplies it by
    /// ACT_AI_ACT_COUNT_MAX to choose which block of action_data the lottery draws from.
    /// </summary>
    public ACT_AI_LR_TYPE m_ai_lr_type;
    /// <summary>
    /// 1 while a reaction to an HP threshold is pending. ExecComAiThink sets it, and it is cleared
    /// by ExecManiAttack when the attack carries a non-OK hanyou[0], by the end of a matching EX
    /// sequence in ExecCalcAi, by the summon-end switch, by target change and by a fresh table
    /// draw.
    /// </summary>
    public int m_ai_hp_action;
    /// <summary>
    /// Motion chosen for the pending HP reaction. ExecCalcAi commits m_hp_state at the end of an EX
    /// sequence only if this equals the motion that is playing.
    /// </summary>
    public ACT_MOTION_ENB_STATE m_ai_hp_action_mot;
    /// <summary>
    /// When true, ExecComAiThink does not start a new HP-threshold reaction even if CheckHpAttack
    /// reports one.
    /// </summary>
    public bool m_ai_hp_action_lock;
    /// <summary>
    /// Row of the current distance band's action_data chosen by the lottery. During an HP reaction
    /// it holds the ACT_AI_HP value as an int instead, and that value indexes endata.hp_act.
    /// </summary>
    public int m_ai_act_no;
    /// <summary>
    /// EX sequence state. It goes NONE to PLAY when a table action falls in -994..-986, and PLAY to
    /// END when the steps run out; CalcActMotionChangeBefore turns END back to NONE at the next
    /// motion change.
    /// </summary>
    public ACT_EX_PLAY_STATE m_ai_ex_play;
    /// <summary>
    /// Index into endata.ex_id, computed as action - (-994). The codes -994 to -986 therefore
    /// select EX entries 0 to 8; for example, -990 gives 4.
    /// </summary>
    public int m_ai_ex_no;
    /// <summary>
    /// Current step within ex_data.action_data. A step with both action and move equal to -1, or an
    /// index reaching ACT_AI_ACT_EX_BOSS_COUNT_MAX, ends the sequence.
    /// </summary>
    public int m_ai_ex_play_idx;
    /// <summary>
    /// Frames left on the current EX step, loaded from tunagi_frame and lowered by 30 per second.
    /// The special values -999 and -1000 stop the countdown: the step then advances at the next
    /// motion change, queuing its motion as warikomi (-999) or as an attack motion (-1000).
    /// </summary>
    public float m_ai_ex_counter;
    /// <summary>
    /// Set to 1 by CalcActMotionChangeAfter when the new motion spawns an attack. While it is 1,
    /// ExecComAiAttack_core takes no new action from the distance tables, so one drawn action does
    /// not fire twice.
    /// </summary>
    public int m_ai_act_end;
    /// <summary>
    /// HP threshold already handled. CheckHpAttack and CheckHp compare against it so that each
    /// threshold reaction fires once, in order.
    /// </summary>
    public ACT_AI_HP m_hp_state;
    /// <summary>
    /// Attack handshake state. ExecCheckAttackSync, Exec, CalcActMotionChangeBefore, CalcSyncEnd
    /// and the Event_ATTACK_BOSS* handlers move it through READY, READY_SEND_OK, READY_OK, ACT_END
    /// and END_WAIT and back to NONE.
    /// </summary>
    public ACT_SYNC_ATTACK_STATE m_sync_attack_state;
    /// <summary>
    /// attack_uniq each player last reported for the pending attack, indexed by player id.
    /// ExecCheckAttackSync releases the attack once every counted player's entry equals the local
    /// one.
    /// </summary>
    public int[] m_sync_attack_ok = new int[4];
    /// <summary>
    /// 1 for each player id that has reported the end of the synced attack. CalcSyncEnd returns the
    /// state to NONE once every counted player is marked.
    /// </summary>
    public int[] m_sync_attack_end_ok = new int[4];
    /// <summary>
    /// Cleared on target change; no other code here reads it.
    /// </summary>
    public ActManipulateMove m_mani_move_req = new ActManipulateMove();
    /// <summary>
    /// Attack order received through Event_ATTACK_BOSS. Exec runs it only when the handshake
    /// reaches READY_OK, and ExecManiAttack then clears it so it cannot run twice.
    /// </summary>
    public ActManipulateAttack m_mani_attack_req = new ActManipulateAttack();
    /// <summary>
    /// Running damage per hit part. Event_DAMAGE_BOSS rejects a damage_parts index outside this
    /// array before adding to it.
    /// </summary>
    public int[] m_parts_damage = new int[ACT_ENB_PARTS_MAX];

    /// <summary>
    /// Per player, 1 once ExecNoEvent has stopped waiting for that player. Skipped players are left
    /// out of the sync checks until CalcSyncEnd, Event_ATTACK_BOSS_SKIP or a target change clears
    /// the flags.
    /// </summary>
    public int[] m_no_event_skip_flag = new int[4];
    /// <summary>
    /// Set to 1 when a skip event names the local player; cleared by CalcSyncEnd and
    /// Event_CHANGE_TGT.
    /// </summary>
    public int m_no_event_force_step_flag = 0;
    /// <summary>
    /// Frames (at 30 per second) spent waiting for each peer in the current sync state. ExecNoEvent
    /// zeroes them all when the state changes, and a matching ATTACK_BOSS_CHECK from a peer zeroes
    /// that peer's entry.
    /// </summary>
    public float[] m_no_event_pl_timer = new float[4];
    /// <summary>
    /// The sync state ExecNoEvent saw last time. A mismatch with m_sync_attack_state means the
    /// state changed, which resets the watchdog timers.
    /// </summary>
    public ACT_SYNC_ATTACK_STATE m_no_event_sync_state;
    /// <summary>
    /// While above 0, Event_DAMAGE_BOSS adds incoming damage to m_damage_kaihi_damage; while
    /// exactly 1, ExecComAiThink draws no new action.
    /// </summary>
    public int m_damage_kaihi;
    public int m_damage_kaihi_damage;
    /// <summary>
    /// Countdown in seconds, armed to 1.0 by ExecManiAttack for SUMMON1 or SUMMON2. When it crosses
    /// zero, Exec writes m_shoukan_idx into the stage once; it stays at or below zero until armed
    /// again.
    /// </summary>
    public float m_shoukan_timer;
    /// <summary>
    /// Stage index written when m_shoukan_timer expires; -1 means nothing is written. DamageDead
    /// and RaidLeave reset it together with the timer.
    /// </summary>
    public int m_shoukan_idx;
    /// <summary>
    /// m_think_atk1_timer paces lock-style attack choices in frames (30 per second).
    /// m_think_atk3_timer paces summon retries in seconds, since it is lowered by plain
    /// Time.deltaTime.
    /// </summary>
    public float m_think_atk1_timer;
    public float m_think_atk2_timer;
    public float m_think_atk3_timer;
    public bool m_yarare_yoyaku;
    public bool m_no_colli;

    /// <summary>
    /// Amount stored per chance slot from status and attribute hits. When a slot reaches
    /// endata.chance[i].val it returns to 0 and may force that slot's chance motion.
    /// </summary>
    public int[] m_chance_boss_damage = new int[ACT_CHANCE_BOSS_COUNT];
    /// <summary>
    /// Set from a chance slot's loop_count when its motion is forced, and lowered by one at every
    /// motion change. While it is above 0, CalcActMotionChangeBefore does not swap a *_ST motion
    /// for its *_EN partner, so the down motion repeats.
    /// </summary>
    public int m_yarare_loop_count;

    // デバッグ用
    public ACT_AI_KYORI_TYPE m_debug_en_ctr_kyori;
    /// <summary>
    /// Debug-only row index into the distance tables, moved by pad buttons in ExecComAiThink and
    /// clamped to 0..ACT_AI_ACT_COUNT_MAX-1.
    /// </summary>
    public int m_debug_en_ctr_kyori_idx;

    /// <summary>
    /// Per player, true once that player's RAID_DEAD_OK has arrived. IsDeadOk needs every present
    /// player whose m_setudan_end entry is 0 to be true.
    /// </summary>
    public bool[] m_dead_ok = new bool[4];
    /// <summary>
    /// Damage dealt by each player id. RecalcRaidBossHP subtracts only the players still counted
    /// from the raid HP.
    /// </summary>
    public int[] m_raid_damage = new int[4];
    /// <summary>
    /// Damage from anything other than a player, always subtracted by RecalcRaidBossHP.
    /// </summary>
    public int m_raid_etc_damage = 0;

    // 次のAIへ続けて切り替わるAI
    protected static List<ACT_ENB_AI> s_consecutive_ai = new List<ACT_ENB_AI>(new ACT_ENB_AI[] {
        ACT_ENB_AI.GD_ONE_ATTACK1,		// God Dullahan 攻撃
        ACT_ENB_AI.GD_ONE_ATTACK2,		// God Dullahan 攻撃
        ACT_ENB_AI.TG_ONE_ATTACK1,		// Tough Growganoth 攻撃
        ACT_ENB_AI.TG_ONE_ATTACK2,		// Tough Growganoth 攻撃
        ACT_ENB_AI.DESTR_ONE_ATTACK1,	// デストロ 攻撃
        ACT_ENB_AI.DESTR_ONE_ATTACK2,	// デストロ 攻撃
        ACT_ENB_AI.DESTR_ONE_ATTACK3,	// デストロ 攻撃
        ACT_ENB_AI.DESTR_ONE_ATTACK4,	// デストロ 攻撃
        ACT_ENB_AI.DESTR_TWO_ATTACK1,	// デストロ＆女神リンティ 攻撃
        ACT_ENB_AI.DESTR_TWO_ATTACK2,	// デストロ＆女神リンティ 攻撃
    } );

    // AIデータ：共通モーションステート
    protected static ACT_MOTION_ENB_STATE[] s_common_motion_state = new ACT_MOTION_ENB_STATE[] {
		ACT_MOTION_ENB_STATE.IDLE01,	ACT_MOTION_ENB_STATE.IDLE02,	ACT_MOTION_ENB_STATE.IDLE03,
		ACT_MOTION_ENB_STATE.SUMMON_END1,	ACT_MOTION_ENB_STATE.SUMMON_END2,	ACT_MOTION_ENB_STATE.APPEAR,
		ACT_MOTION_ENB_STATE.MOVE01,	ACT_MOTION_ENB_STATE.DEAD,	ACT_MOTION_ENB_STATE.LEAVE,
		ACT_MOTION_ENB_STATE.CHANCE_EN,
		ACT_MOTION_ENB_STATE.STUN_ST,	ACT_MOTION_ENB_STATE.STUN_EN,
		ACT_MOTION_ENB_STATE.NUMB_ST,	ACT_MOTION_ENB_STATE.NUMB_EN,
    };
    // AIデータ：ドゥラ専用モーションステート
    protected static ACT_MOTION_ENB_STATE[] s_common_motion_state_dulla = new ACT_MOTION_ENB_STATE[] {
        ACT_MOTION_ENB_STATE.SUMMON1,	ACT_MOTION_ENB_STATE.EMOTION01,	ACT_MOTION_ENB_STATE.EMOTION02,
		ACT_MOTION_ENB_STATE.MOVE02,	ACT_MOTION_ENB_STATE.MOVE04,
		ACT_MOTION_ENB_STATE.DEAD,
    };
    // AIデータ：グリズム専用モーションステート
    protected static ACT_MOTION_ENB_STATE[] s_common_motion_state_glizm = new ACT_MOTION_ENB_STATE[] {
		ACT_MOTION_ENB_STATE.GUARD_IT_1,	ACT_MOTION_ENB_STATE.GUARD_END_1,
		ACT_MOTION_ENB_STATE.ATTACK46,	ACT_MOTION_ENB_STATE.ATTACK47,
    };
    // AIデータ：チタン専用モーションステート
    protected static ACT_MOTION_ENB_STATE[] s_common_motion_state_titan = new ACT_MOTION_ENB_STATE[] {
		ACT_MOTION_ENB_STATE.MOVE02,	ACT_MOTION_ENB_STATE.MOVE03,	ACT_MOTION_ENB_STATE.MOVE04,
		ACT_MOTION_ENB_STATE.ATTACK13,	ACT_MOTION_ENB_STATE.ATTACK23,
		ACT_MOTION_ENB_STATE.IM01_ST,	ACT_MOTION_ENB_STATE.IM01_LP,	ACT_MOTION_ENB_STATE.IM01_ED,
		ACT_MOTION_ENB_STATE.IM02_ST,	ACT_MOTION_ENB_STATE.IM02_LP,	ACT_MOTION_ENB_STATE.IM02_ED,
		ACT_MOTION_ENB_STATE.IM03_ST,	ACT_MOTION_ENB_STATE.IM03_LP,	ACT_MOTION_ENB_STATE.IM03_ED,
		ACT_MOTION_ENB_STATE.IM04_ST,	ACT_MOTION_ENB_STATE.IM04_LP,	ACT_MOTION_ENB_STATE.IM04_ED,
	};

    //========================================
	/*!
	 *	@brief      AI処理
	*/
    //========================================
    public abstract void ExecAi();

    //========================================
	/*!
	 *	@brief      ボスの被弾モーション設定
	*/
    //========================================
    public abstract int SetDamageYarareBossMotion( ActEventBase ev_base, ActEvent_DAMAGE_BOSS ev_data );

	//========================================
	/*!
	 *	@brief      コンストラクタ
	 *  @date       2013.08.18
	*/
    //========================================
    public CActEnemyBoss( ACT_ENB_AI _ai, int idx )
        : base()
    {
        // The constructor sets defaults and reads the AI table. Init repeats most of the AI and
        // sync resets and moves the motion to APPEAR, so these values matter mainly between
        // construction and Init, for example during Load.
        m_hp = 0;
        m_at_wait_time = 0;
        m_move_send_timer = 0;
        m_job = 0;
        m_motion_state = (int)ACT_MOTION_ENB_STATE.IDLE01;
        m_next_motion_state = (int)ACT_MOTION_ENB_STATE.IDLE01;
        m_attack_motion_state = (int)ACT_MOTION_ENB_STATE.IDLE01;
        // -1 lets an SE at frame 0 of the first motion pass the (m_se_end_frame, frame] test in
        // ExeMotionState.
        m_se_end_frame = -1;
        m_draw_flag = 1;
        m_chara_type = ACT_CHARA_TYPE.ENEMY_BOSS;
        m_index = idx;

        m_ai_think_timer = 0;
        m_ai_kyori_type = ACT_AI_KYORI_TYPE.CLOSE;
        m_ai_hp_action = 0;
        m_ai_hp_action_mot = ACT_MOTION_ENB_STATE.NONE;
        m_ai_act_no = 0;
        m_ai_ex_play = ACT_EX_PLAY_STATE.NONE;
        m_ai_ex_no = 0;
        m_ai_ex_play_idx = 0;
        m_ai_ex_counter = 0;
        m_ai_act_end = 0;

        // The AI enum is stored as a short. ExecManiAttack increments it on AI_CHANGE, so every
        // later table lookup uses the next enum value; AnalysisActData follows _enum_ai + 1 when
        // AI_CHANGE can occur.
        m_ai = (short)_ai;
        m_no_event_timer = 0;
        m_hp_state = ACT_AI_HP.OK;

        m_no_event_sync_state = ACT_SYNC_ATTACK_STATE.NONE;
        m_no_event_atk_timer = 0;
        m_no_event_force_step_flag = 0;
        m_damage_kaihi = 0;
        m_damage_kaihi_damage = 0;
        m_shoukan_timer = 0;
        // -1 means no pending stage index for the m_shoukan_timer expiry in Exec.
        m_shoukan_idx = -1;

        m_sync_attack_state = ACT_SYNC_ATTACK_STATE.NONE;

        m_hosei_pos = Vector3.zero;

        // The job comes from the AI entry, not from a parameter. Load, Init and every per-job
        // table index use m_job, so it has to be set here before any of them run.
        ActAiEnbData aidata = ActLoadData.GetActEnemyBossAiData(_ai);
        m_job = aidata.job_id;

        m_think_atk1_timer = 0;
        m_think_atk2_timer = 0;
        m_think_atk3_timer = 0;
        m_yarare_yoyaku = false;
        m_no_colli = false;

        m_yarare_loop_count = 0;

        m_debug_en_ctr_kyori = ACT_AI_KYORI_TYPE.CLOSE;
        m_debug_en_ctr_kyori_idx = 0;

        m_ai_hp_action_lock = false;

        // AI state starts at the close band and the left side until the first think pass
        // recomputes them.
        m_ai_lr_type = ACT_AI_LR_TYPE.LEFT;
    }

    //========================================
	/*!
	 * @brief リソースの読み込み
	 * @date    2013.08.18
	 */
    //========================================
    public void Load( ACT_MDL_ID mdl_id )
    {
        // Boss data is chosen by the job the constructor read from the AI table.
        ActEnemyBossData endata = ActLoadData.GetActEnemyBossData( (ACT_ENB_JOB)m_job ); 

        // メモリ不足
        if( ActLoadData.IsLowMemory() )
        {
            // Under low memory the table's model_id_t replaces whatever mdl_id the caller passed,
            // before LoadBase uses it.
            mdl_id = endata.model_id_t;
        }

        LoadBase( mdl_id );

        // マテリアル切り替え
        int idx = endata.material_idx;
        Renderer mate = m_model.m_renderer;
        int matsize = mate.materials.Length;
        // The material at material_idx is copied before any destruction, because idx may point to
        // a slot the loop below removes. For example, with three materials and idx 2, slot 2 is
        // copied, slots 1 and 2 are destroyed, the array is cut to one entry, and slot 0 takes the
        // copy's properties.
        Material settmat = new Material( mate.materials[idx] );
        // The loop starts at 1, so slot 0 survives and becomes the only material left.
        for( int i=1; i<matsize; ++i )
        {
            UnityEngine.Object.Destroy( mate.materials[i] );
        }
        Material[] newmat = mate.materials;
        // Array.Resize keeps element 0 and drops the rest; assigning the shorter array back leaves
        // the renderer with a single material.
        Array.Resize<Material>( ref newmat, 1 );
        mate.materials = newmat;

        // Slot 0 keeps its own object but receives every property of the chosen material, so the
        // boss renders with the material_idx look.
        mate.materials[0].CopyPropertiesFromMaterial( settmat );

        // 飛翔体読み込み
        LoadEnemyBossFly();
    }

    //========================================
	/*!
	 * @brief リソースの破棄
	 * @date    2013.08.18
	 */
    //========================================
    public void Release()
    {
        // Projectiles are released before ReleaseBase, the reverse of Load, which loads the model
        // first and projectiles after.
        ReleaseEnemyBossFly();
        ReleaseBase();
    }

    //========================================
	/*!
	 * @brief 飛翔体読み込み
	 * @date    2013.08.18
	 */
    //========================================
    public void LoadEnemyBossFly()
    {
        // 飛翔体リソース読み込み
        Dictionary<ACT_ATTACK_ENB_FLY, int> list_result = null;
        // AnalysisActData creates the dictionary and fills it with a count per projectile id for
        // this AI, and also for its successor when the AI can change.
        CActEnemyBoss.AnalysisActData( ref list_result, (ACT_ENB_AI)m_ai );

        foreach( KeyValuePair<ACT_ATTACK_ENB_FLY, int> data in list_result )
        {
            // Each projectile id is loaded as many times as counted: a count of 4 makes four
            // CActFlyManager.Load calls, and a count of 0 makes none.
            for( int i=data.Value - 1; i>=0; --i )
            {
                CActFlyManager.Load( ACT_CHARA_TYPE.ENEMY_BOSS, m_index, (short)(data.Key), m_model.m_mdl.transform );
            }
        }

        list_result = null;
    }

    //========================================
	/*!
	 * @brief 飛翔体リソースの破棄
	 * @date    2013.08.18
	 */
    //========================================
    public void ReleaseEnemyBossFly()
    {
        // Everything registered under ENEMY_BOSS and m_index is released, which is the key
        // LoadEnemyBossFly registered under.
        CActFlyManager.Release( ACT_CHARA_TYPE.ENEMY_BOSS, m_index );
    }

    //========================================
	/*!
	 * @brief 初期化
	 * @date    2013.08.18
	 */
    //========================================
    public virtual void Init( int id, float _x, float _y, float _z, float _rot_y )
    {
        InitBase();

        ActEnemyBossData endata = ActLoadData.GetActEnemyBossData( (ACT_ENB_JOB)m_job ); 

        // Every Init starts in APPEAR with no queued next, attack or warikomi motion.
        // CalcActMotionChangeAfter at the end then spawns APPEAR's attacks and sets the scale
        // flag.
        m_motion_state = (int)ACT_MOTION_ENB_STATE.APPEAR;
        m_next_motion_state = (int)ACT_MOTION_ENB_STATE.NONE;
        m_attack_motion_state = (int)ACT_MOTION_ENB_STATE.NONE;
        m_warikomi_motion_state = (int)ACT_MOTION_ENB_STATE.NONE;

        // APPEAR's motion id for this job goes to the model directly, bypassing
        // SetForceActMotionState and its before-change hook.
        ActMotionEnemyBossData motdata = ActLoadData.GetActMotionEnemyBossData( (ACT_MOTION_ENB_STATE)m_motion_state );
        m_model.SetMotion( motdata.mot_id[m_job] );
        m_model.Init();
        m_model_shadow.Init();

        // Init's id replaces the index given to the constructor; LoadEnemyBossFly ran earlier with
        // the constructor's value.
        m_index = id;
        m_state = ACT_ENEMY_STATE.NOW;

        m_at_wait_time = 0.0f;

        // The same table scale goes into m_chara_scale, the model's stored scale and the
        // transform, uniformly on all three axes.
        float rate = endata.scale;
        m_chara_scale = rate;
        m_model.m_scale.Set( rate, rate, rate );
        m_model.m_mdl.transform.localScale = m_model.m_scale;

        // The shadow model gets its own uniform scale from the table, independent of the body
        // scale.
        float shadow_rate = endata.shadow;
        m_model_shadow.m_mdl.transform.localScale = new Vector3(shadow_rate, shadow_rate, shadow_rate);

        // Only the first hit entry's radius becomes the boss's hit radius.
        m_hit_radius = endata.hit[0].radius;
        
        // Position is written to m_pos, m_vec_pos and m_hosei_pos, so movement, correction and
        // shadow placement all start from the spawn point.
        m_model.m_pos = new Vector3( _x, _y, _z );
        m_model.m_vec_pos = m_model.m_pos;
        m_hosei_pos = m_model.m_pos;

        m_rot_y = _rot_y;
        m_tgt_rot_y = m_rot_y;
        m_model.m_rot_y = m_rot_y;
        // Only the transform gets the extra 180 degrees; the logical angle stays in m_rot_y,
        // m_tgt_rot_y and m_model.m_rot_y.
        m_model.m_mdl.transform.rotation = Quaternion.Euler( 0.0f, 180.0f + m_rot_y, 0.0f );
        m_model.m_mdl.transform.position = m_model.m_pos;
        m_model.m_vec_pos = m_model.m_pos;

        //--

        SetTargetPlayerID( CalcTgtPlayerIdx(), false );
        // The projectile target starts at player 0 rather than at the chosen target;
        // CalcActMotionChangeAfter reads m_think_player_id when it spawns projectiles.
        m_think_player_id = 0;

        m_move_send_timer = 0;
        m_ai_think_timer = 0;
        m_ai_kyori_type = ACT_AI_KYORI_TYPE.CLOSE;
        m_ai_hp_action = 0;
        m_ai_hp_action_mot = ACT_MOTION_ENB_STATE.NONE;
        m_ai_act_no = 0;
        m_ai_ex_play = ACT_EX_PLAY_STATE.NONE;
        m_ai_ex_no = 0;
        m_ai_ex_play_idx = 0;
        m_ai_ex_counter = 0;
        m_ai_act_end = 0;

        m_no_event_timer = 0;
        m_no_event_sync_state = ACT_SYNC_ATTACK_STATE.NONE;
        m_no_event_atk_timer = 0;
        m_no_event_force_step_flag = 0;
        m_damage_kaihi = 0;
        m_shoukan_timer = 0;
        m_shoukan_idx = -1;

        m_sync_attack_state = ACT_SYNC_ATTACK_STATE.NONE;

        m_think_atk1_timer = 0;
        m_think_atk2_timer = 0;
        m_think_atk3_timer = 0;
        m_yarare_yoyaku = false;
        m_no_colli = false;

        m_yarare_loop_count = 0;

        m_debug_en_ctr_kyori = ACT_AI_KYORI_TYPE.CLOSE;
        m_debug_en_ctr_kyori_idx = 0;

        m_ai_hp_action_lock = false;

        m_ai_lr_type = ACT_AI_LR_TYPE.LEFT;

        // Ground height is taken from the spawn y.
        m_jimen_y = _y;

        // Chance storage starts empty, so no chance motion can fire before new hits add to it.
        for( int i=0; i<ACT_CHANCE_BOSS_COUNT; ++i )
        {
            m_chance_boss_damage[i] = 0;
        }

        // Raid bookkeeping for all four player ids is reset, so RecalcRaidBossHP and IsDeadOk
        // start from zero damage and no confirmations.
        for( int i=0; i<4; ++i )
        {
            m_dead_ok[i] = false;
            m_raid_damage[i] = 0;
        }
        m_raid_etc_damage = 0;

        //--

        SetParam();
        // SetParam sets HP for the current player count. CalcActMotionChangeAfter then treats
        // APPEAR as a new motion, giving its attack slots fresh unique ids and effects.
        CalcActMotionChangeAfter();
    }

    //========================================
	/*!
	 * @brief パラメータの設定
	 * @date    2013.08.18
	 */
    //========================================
    public void SetParam()
    {
        // calc_pl_count ends as the number of active players minus one.
        int calc_pl_count = 0;
        for( int i=0; i<4; ++i )
        {
            if( ActMain.m_player[i] != null && ActMain.m_player[i].IsCalc() )
            {
                calc_pl_count++;
            }
        }
        calc_pl_count--;
        // Each active player beyond the first adds 60 % of base HP. Base 10000 with 3 active
        // players gives 10000 * (1 + 0.6 * 2) = 22000. With no active player the count is -1 and
        // the factor is 0.4.
        float base_rate = 0.6f;

        ActAiEnbData endata = ActLoadData.GetActEnemyBossAiData( (ACT_ENB_AI)m_ai );

        m_param.hp				= (int)(endata.base_param.hp * ( 1.0f + base_rate * calc_pl_count ) );
        // All other stats are copied from the table without scaling by player count.
        m_param.sp				= endata.base_param.sp;
        m_param.physical_at		= endata.base_param.physical_at;
        m_param.physical_df		= endata.base_param.physical_df;
        m_param.magic_at		= endata.base_param.magic_at;
        m_param.magic_df		= endata.base_param.magic_df;
        m_param.hit				= endata.base_param.hit;
        m_param.dodge			= endata.base_param.dodge;
        m_param.critical		= endata.base_param.critical;
        m_param.run_speed		= endata.base_param.run_speed;

        // The boss starts at full HP, unless the raid branch below overrides it.
        m_hp = m_param.hp;

        // Ten status-resistance entries are copied. recover is scaled by 0.1, so a table value of
        // 25 becomes 2.5.
        for( int i=0; i<10; ++i )
        {
            m_slot_data.st_param.durability[i]	= endata.st_durability[i];
            m_slot_data.st_param.recover[i]		= endata.st_recover[i] * 0.1f;
            m_slot_data.st_param.time[i]	    = endata.st_time[i];
        }

        // add_val is zeroed, and week_val comes from the table; Event_DAMAGE_BOSS later reduces
        // attribute chance damage by week_val percent.
        for( int i=0; i<4; ++i )
        {
            m_slot_data.attribute.add_val[i]	= 0;
            m_slot_data.attribute.week_val[i]	= endata.attribute_week[i];
        }

        // In a raid with loaded parameters, maximum and current HP come separately from the raid
        // data, so a raid boss can start below full. The scaled HP above is overwritten and both
        // attack and defence stats are replaced, while hit, dodge, critical and speed keep their
        // table values.
        if( ActMain.m_is_raid_boss && ActMain.m_sim_param_ok )
        {
            m_param.hp = (int)( ActDef.act_load_param.raid_boss.mhp );
            m_hp       = (int)( ActDef.act_load_param.raid_boss.hp );

            m_param.physical_at		= (int)(ActDef.act_load_param.raid_boss.physical_at);
            m_param.physical_df		= (int)(ActDef.act_load_param.raid_boss.physical_df);
            m_param.magic_at		= (int)(ActDef.act_load_param.raid_boss.magic_at);
            m_param.magic_df		= (int)(ActDef.act_load_param.raid_boss.magic_df);
        }
    }

    //========================================
	/*!
	 * @brief ダミー
	 * @date    2013.08.18
	 */
    //========================================
    public void ExecAiNone()
    {
        // Both manipulators are cleared and the move set to IDLE at the current position and
        // angle. ExecManiMove then queues IDLE01, and no attack order exists.
        m_mani_move.Init();
        m_mani_attack.Init();

        m_mani_move.type = MANI_MOVE_TYPE.IDLE;
        m_mani_move.rot_y = m_model.m_rot_y;
        m_mani_move.hosei_pos = m_model.m_pos;
    }

    //========================================
	/*!
	 * @brief  共通的AI：ポーズ
	 * @date    2013.08.18
	 */
    //========================================
    public void ExecAiForceIdle()
    {
        m_mani_move.Init();

        // FORCE_IDLE makes ExecManiMove cut straight to IDLE01 when the current motion's prio is
        // MOVE or lower, and queue it otherwise. Zero speed and a target at the current position
        // keep the boss in place.
        m_mani_move.type = MANI_MOVE_TYPE.FORCE_IDLE;
        m_mani_move.speed = 0.0f;
        m_mani_move.tgt_pos = m_model.m_pos;
        m_mani_move.rot_y = m_rot_y;
        m_mani_move.hosei_pos = m_model.m_pos;

        m_mani_attack.Init();
    }

    //========================================
	/*!
	 * @brief  Enemy共通モジュール
	 * @date    2017.01.28
	 */
    //========================================
    public override void ExecBaseBefore()
    {
        base.ExecBaseBefore();
    }

    //========================================
	/*!
	 * @brief  共通的AI：動き
	 * @date    2013.08.18
	 */
    //========================================

    public void ExecAiMoveNone( ref ActManipulateMove p_mani_move )
    {
        p_mani_move.Init();
        m_mani_move.type = MANI_MOVE_TYPE.IDLE;
        m_mani_move.rot_y = m_model.m_rot_y;
        m_mani_move.hosei_pos = m_model.m_pos;
    }

    //========================================
	/*!
	 * @brief  ボスの挙動を決める
	 * @date    2013.08.18
	 */
    //========================================
    public virtual void Exec( int calc_pl_idx )
    {
        // motion_the_world is ON unless the current motion's prio is DAMAGE. It is passed on only
        // in the slow and stop branches, and ExecManiMove and ExecModel give special handling only
        // to STOP and HARD_STOP.
        ActMotionEnemyBossState motdata = ActLoadData.GetActMotionEnemyBossState( (ACT_MOTION_ENB_STATE)m_motion_state );
        FORCE_LOCK motion_the_world = FORCE_LOCK.OFF;
        if( motdata.prio != ACT_PRIO_EN.DAMAGE ) motion_the_world = FORCE_LOCK.ON;

        // Status effects tick first in every branch, including hit stop, so their damage ticks
        // continue while the boss is frozen.
        ExeStatusChange( calc_pl_idx );

        // During hit stop only the timer and a locked model update run; AI, damage cooldowns and
        // motion changes wait until m_mot_stop_time reaches zero.
        if( m_mot_stop_time > 0.0f )
        {
            //--ヒットストップ中
            m_mot_stop_time -= Time.deltaTime;

            //--モデル処理
            ExecModel( FORCE_LOCK.STOP );
        }
        else if( m_st_change_time[ (int) ACT_STATUS_CHANGE_WORLD.TIME_STOP] > 0 )
        {
            // During TIME_STOP, hit cooldowns still count down, but movement and animation are
            // locked and no AI runs.
            ExecDamage();
            ExecManiMove( m_mani_move, FORCE_LOCK.STOP );
            ExecModel( FORCE_LOCK.STOP );
        }
        else if( m_st_change_time[ (int)ACT_STATUS_CHANGE_WORLD.MOT_SLOW] > 0 )
        {
            // The slow and stop branches run the same steps: movement, model, motion-state change
            // and cooldowns, with no AI and no attack release.
            ExecManiMove( m_mani_move, motion_the_world );
            ExecModel( motion_the_world );
            ExeMotionState();
            ExecDamage();
        }
        else if( m_st_change_time[ (int) ACT_STATUS_CHANGE_WORLD.MOT_STOP] > 0 )
        {
            ExecManiMove( m_mani_move, motion_the_world );
            ExecModel( motion_the_world );
            ExeMotionState();
            ExecDamage();
        }
        else
        {
            //--AI
            ExecCalcAi();

            //--攻撃の同期処理
            ExecCheckAttackSync();

            //--マニピュレートの挙動を決める
            ExecManiMove( m_mani_move, FORCE_LOCK.OFF );

            //--攻撃決定
            if( m_sync_attack_state == ACT_SYNC_ATTACK_STATE.READY_OK )
            {
                // The queued attack runs only once every counted client is ready, and moving to
                // ACT_END right away keeps it from running again. The next motion change then
                // sends the end confirmation.
                ExecManiAttack( m_mani_attack_req );
                m_sync_attack_state = ACT_SYNC_ATTACK_STATE.ACT_END;
            }

            //--被ダメージ
            ExecDamage();

            //--モデル処理
            ExecModel( FORCE_LOCK.OFF );

            //--モーションステートの変更
            ExeMotionState();

            //--不要なマニピュレート初期化
            m_mani_attack.Init();
        }

        // イベント抜け処理
        ExecNoEvent();

        // 倒したか判定
        CheckRaidDead();

        //--召喚タイマー
        if( m_shoukan_timer > 0.0f )
        {
            // m_shoukan_timer is in seconds. Armed at 1.0 by ExecManiAttack, it crosses zero about
            // 60 frames later at 60 fps; the stage write then happens once, because the timer
            // stays at or below zero.
            m_shoukan_timer -= Time.deltaTime;
            if( m_shoukan_timer <= 0.0f )
            {
                if( m_shoukan_idx >= 0 )
                {
                    ActMain.m_stage.m_shoukan_idx = m_shoukan_idx;
                    ActMain.m_stage.m_en_pack_ok[m_shoukan_idx] = 0;
                }
            }
        }
    }

    //========================================
	/*!
	 * @brief マニピュレーターを使って挙動を決める
	 * @date    2013.08.18
	 */
    //========================================
    public virtual ACT_MOVE ExecManiMove( ActManipulateMove mani_move, FORCE_LOCK force_lock )
    {
        // Angle lock uses the current motion's ang_lock_s and ang_lock_e window for this job. -2
        // as the start means from the first frame, and -3 as the end means to the last. So (-2,10)
        // locks frames up to 10, (5,-3) locks from 5 on, (5,10) locks 5 through 10, and (-2,-3)
        // locks the whole motion; any other pair never locks. Cancel, attack, muteki and armour
        // windows elsewhere follow the same rules.
        ActMotionEnemyBossData mot_data = ActLoadData.GetActMotionEnemyBossData( (ACT_MOTION_ENB_STATE)m_motion_state );
        int ang_lock = 0;
        float cur_frame = m_model.GetMotionFrame();
        int start_frame = mot_data.parts[m_job].ang_lock_s;
        int end_frame = mot_data.parts[m_job].ang_lock_e;

        MANI_MOVE_TYPE move_type = mani_move.type;

        //--ヒットストップによるアングルロック
        if( start_frame == -2 && end_frame == -3 )
        {
            //--常に見ない
            ang_lock = 1;
        }
        else if( start_frame == -2 && end_frame >= 0 )
        {
            //--指定終了時、ロック
            if( cur_frame <= end_frame )
            {
                ang_lock = 1;
            }
        }
        else if( end_frame == -3 && start_frame >= 0 )
        {
            //--指定開始からロック
            if( cur_frame >= start_frame )
            {
                ang_lock = 1;
            }
        }
        else if( start_frame <= cur_frame && cur_frame <= end_frame && start_frame >= 0 && end_frame >= 0 )
        {
            ang_lock = 1;
        }

        //--挙動
        if( move_type != MANI_MOVE_TYPE.NONE )
        {
            //--他データを設定
            m_hosei_pos = mani_move.hosei_pos;

            // While the motion locks movement, speed and target keep their old values, so an order
            // given mid-attack does not slide the boss.
            if( mot_data.lock_data[m_job].movelock == 0 )
            {
                m_speed = mani_move.speed;
                m_tgt_pos = mani_move.tgt_pos;
            }
            // The facing target only follows the order outside the angle-lock window.
            if( ang_lock == 0 )
            {
                m_tgt_rot_y = mani_move.rot_y;
            }

            //--Idle or move or ForceIdle
            if( move_type == MANI_MOVE_TYPE.IDLE )
            {
                SetNextMotionState( ACT_MOTION_ENB_STATE.IDLE01 );
            }
            else if( move_type == MANI_MOVE_TYPE.IDLE2 )
            {
                SetNextMotionState( ACT_MOTION_ENB_STATE.IDLE02 );
            }
            else if( move_type == MANI_MOVE_TYPE.IDLE3 )
            {
                SetNextMotionState( ACT_MOTION_ENB_STATE.IDLE03 );
            }
            else if( move_type == MANI_MOVE_TYPE.FORCE_IDLE )
            {
                // FORCE_IDLE switches to IDLE01 at once when the current motion's prio is MOVE or
                // lower. A higher-prio motion such as an attack gets IDLE01 only as a queued next
                // state.
                if( m_motion_state != (int)ACT_MOTION_ENB_STATE.IDLE01 )
                {
                    ActMotionEnemyBossState nowmotdata = ActLoadData.GetActMotionEnemyBossState( (ACT_MOTION_ENB_STATE)m_motion_state );
                    if( nowmotdata.prio <= ACT_PRIO_EN.MOVE )
                    {
                        SetForceActMotionState( ACT_MOTION_ENB_STATE.IDLE01 );
                    }
                    else
                    {
                        SetNextMotionState( ACT_MOTION_ENB_STATE.IDLE01 );
                    }
                }
                else
                {
                    SetNextMotionState( ACT_MOTION_ENB_STATE.IDLE01 );
                }
            }
            else
            {
                // Every remaining type, such as RUN, the WALK_* types and STOP, queues MOVE01.
                SetNextMotionState( ACT_MOTION_ENB_STATE.MOVE01 );
            }
        }

        //--強制ムーブロック
        int calc_movelock = mot_data.lock_data[m_job].movelock;
        int calc_kosi_coli = mot_data.lock_data[m_job].kosi_coli;
        if( force_lock == FORCE_LOCK.STOP )
        {
            ang_lock = 1;
            calc_movelock = 1;
        }
        else if( force_lock == FORCE_LOCK.HARD_STOP )
        {
            ang_lock = 1;
            calc_movelock = 1;
            calc_kosi_coli = 0;
            move_type = MANI_MOVE_TYPE.STOP;
        }

        //--挙動
        ACT_MOVE job_move = Move( ang_lock, calc_movelock, calc_kosi_coli, move_type );

        // The ACT_MOVE result from Move is passed back to the caller; Exec ignores it.
        return job_move;
    }

    //========================================
	/*!
	 * @brief マニピュレーターを使ったボスの攻撃命令
	 * @date    2013.08.18
	 */
    //========================================
    public virtual void ExecManiAttack( ActManipulateAttack mani_attack )
    {
        // AI data is read up front because a summon needs its hp_shoukan_idx table.
        ActAiEnbData aidata = ActLoadData.GetActEnemyBossAiData( (ACT_ENB_AI)m_ai );

        if( mani_attack.type != (int)ACT_MOTION_ENB_STATE.NONE )
        {
            //--汎用攻撃処理
            if( mani_attack.hanyou[0] != (int)ACT_AI_HP.OK )
            {
                m_hp_state = (ACT_AI_HP)mani_attack.hanyou[0];
                if( (ACT_MOTION_ENB_STATE)mani_attack.type == ACT_MOTION_ENB_STATE.SUMMON1 || (ACT_MOTION_ENB_STATE)mani_attack.type == ACT_MOTION_ENB_STATE.SUMMON2 )
                {
                    // A summon arms the one-second timer and picks the stage index for the
                    // committed threshold; Exec applies it when the timer expires.
                    m_shoukan_timer = 1.0f;
                    m_shoukan_idx = aidata.hp_shoukan_idx[(int)(m_hp_state)];
                }
                if( (ACT_MOTION_ENB_STATE)mani_attack.type == ACT_MOTION_ENB_STATE.AI_CHANGE )
                {
                    // AI_CHANGE advances the AI enum by one, switching every later table lookup to
                    // the next AI entry.
                    m_ai++;
                }
                m_ai_hp_action = 0;
                m_ai_hp_action_mot = ACT_MOTION_ENB_STATE.NONE;
            }
            if( (ACT_MOTION_ENB_STATE)mani_attack.type == ACT_MOTION_ENB_STATE.SUMMON_END1 || (ACT_MOTION_ENB_STATE)mani_attack.type == ACT_MOTION_ENB_STATE.SUMMON_END2 )
            {
                // A summon-end attack also calls EnemyAllSmnEnd on the main controller.
                ActMain.EnemyAllSmnEnd();
            }

            //--FORCE攻撃
            if( (ACT_MOTION_ENB_STATE)mani_attack.type == ACT_MOTION_ENB_STATE.SUMMON1 || (ACT_MOTION_ENB_STATE)mani_attack.type == ACT_MOTION_ENB_STATE.SUMMON_END1 || (ACT_MOTION_ENB_STATE)mani_attack.type == ACT_MOTION_ENB_STATE.SUMMON2 || (ACT_MOTION_ENB_STATE)mani_attack.type == ACT_MOTION_ENB_STATE.SUMMON_END2 || (ACT_MOTION_ENB_STATE)mani_attack.type == ACT_MOTION_ENB_STATE.AI_CHANGE )
            {
                SetForceActMotionState( (ACT_MOTION_ENB_STATE)mani_attack.type );
            }
            else
            {
                SetNextMotionState( (ACT_MOTION_ENB_STATE)mani_attack.type );
            }
            // The stored request is cleared after use; Exec passes m_mani_attack_req in, so the
            // same order cannot fire twice.
            m_mani_attack_req.Init();
        }
    }

    //========================================
	/*!
	 * @brief マニピュレーターを使った移動命令のイベント送信
	 * @date    2013.08.18
	 */
    //========================================
    public void ExecEventMove( ActManipulateMove mani_move )
    {
        // Throttles MOVE events: each call with the timer above zero only lowers it.
        if( m_move_send_timer > 0 )
        {
            m_move_send_timer--;
        }
        else
        {
            ActEventBase ev_base;
            ev_base = new ActEventBase();
            ev_base.id = ACT_EVENT.MOVE;
            ev_base.flag = ACT_EVENT_FLAG.SEND;
            ev_base.send_player_id = ActDef.m_self_id;
            ev_base.unique_id = 12;

            // Event size comes from the table entry for this event id. The buffer is freed as soon
            // as PushEvent returns, so PushEvent has to be finished with it by then; the same
            // allocate, marshal, push, free pattern recurs in every sender below.
            int size = CActEventMgr.s_act_event_size_tbl[(byte)ev_base.id];
            IntPtr event_data = Marshal.AllocHGlobal( size );

            ActEvent_MOVE ev_data = new ActEvent_MOVE();
            ev_data.chara_type = ACT_CHARA_TYPE.ENEMY_BOSS;
            ev_data.chara_idx = m_index;
            ev_data.move_type = mani_move.type;
            ev_data.tgt_pos = mani_move.tgt_pos;
            ev_data.speed = mani_move.speed;
            ev_data.rot_y = mani_move.rot_y;
            ev_data.hosei_pos = mani_move.hosei_pos;

            // No local Event_MOVE call follows; m_mani_move changes only when Event_MOVE runs for
            // this event.
            Marshal.StructureToPtr( ev_data, event_data, false );
            CActEventMgr.PushEvent( ev_base, event_data );
            if( event_data != IntPtr.Zero ) Marshal.FreeHGlobal( event_data );

            m_move_send_timer = ENB_MOVE_SEND_TIME;
        }
    }

    //========================================
	/*!
	 * @brief マニピュレーターを使った攻撃命令のイベント送信
	 * @date    2013.08.18
	 */
    //========================================
    public void ExecEventAttack( ActManipulateAttack mani_attack )
    {
        // A zero type means no attack this frame, so nothing is sent and the handshake state is
        // untouched.
        if( mani_attack.type != 0 )
        {
            ActEventBase ev_base;
            ev_base = new ActEventBase();
            ev_base.id = ACT_EVENT.ATTACK_BOSS;
            ev_base.flag = ACT_EVENT_FLAG.SEND;
            ev_base.send_player_id = ActDef.m_self_id;
            ev_base.unique_id = 10;

            int size = CActEventMgr.s_act_event_size_tbl[(byte)ev_base.id];
            IntPtr event_data = Marshal.AllocHGlobal( size );

            ActEvent_ATTACK_BOSS ev_data = new ActEvent_ATTACK_BOSS();
            ev_data.chara_idx = m_index;
            ev_data.attack_type = mani_attack.type;
            ev_data.attack_uniq = mani_attack.attack_uniq;
            // The marshalled struct has ten named fields rather than an array, so the loop copies
            // hanyou[0..9] one by one; Event_ATTACK_BOSS copies them back the same way. The
            // default case cannot be reached for i from 0 to 9.
            for( int i=0; i<10; ++i )
            {
                switch( i )
                {
                case 0:	ev_data.hanyou_0 = mani_attack.hanyou[i];	break;
                case 1:	ev_data.hanyou_1 = mani_attack.hanyou[i];	break;
                case 2:	ev_data.hanyou_2 = mani_attack.hanyou[i];	break;
                case 3:	ev_data.hanyou_3 = mani_attack.hanyou[i];	break;
                case 4:	ev_data.hanyou_4 = mani_attack.hanyou[i];	break;
                case 5:	ev_data.hanyou_5 = mani_attack.hanyou[i];	break;
                case 6:	ev_data.hanyou_6 = mani_attack.hanyou[i];	break;
                case 7:	ev_data.hanyou_7 = mani_attack.hanyou[i];	break;
                case 8:	ev_data.hanyou_8 = mani_attack.hanyou[i];	break;
                case 9:	ev_data.hanyou_9 = mani_attack.hanyou[i];	break;
                default:
                    ActDef.DEBUG_BREAK();
                    break;
                }
            }

            Marshal.StructureToPtr( ev_data, event_data, false );
            CActEventMgr.PushEvent( ev_base, event_data );
            if( event_data != IntPtr.Zero ) Marshal.FreeHGlobal( event_data );

            //--同期攻撃データ
            m_sync_attack_state = ACT_SYNC_ATTACK_STATE.READY_WAIT;
            for( int i=0; i<4; ++i )
            {
                m_sync_attack_ok[i] = 0;
            }
            m_sync_attack_ok[ActDef.m_self_id] = mani_attack.attack_uniq;
        }
    }

    //========================================
	/*!
	 * @brief Modelの管理
	 * @date    2013.08.18
	 */
    //========================================
    public void ExecModel( FORCE_LOCK force_lock )
    {
        //--アニメの挙動完全止め
        if( force_lock == FORCE_LOCK.HARD_STOP )
        {
            // HARD_STOP freezes animation whatever motion is playing.
            m_model.m_motion_speed = 0.0f;
        }
        //--止まっているか
        else if( force_lock == FORCE_LOCK.STOP &&
            ( m_motion_state != (int)ACT_MOTION_ENB_STATE.STUN_ST &&
              m_motion_state != (int)ACT_MOTION_ENB_STATE.STUN_EN &&
              m_motion_state != (int)ACT_MOTION_ENB_STATE.NUMB_ST &&
              m_motion_state != (int)ACT_MOTION_ENB_STATE.NUMB_EN &&
              m_motion_state != (int)ACT_MOTION_ENB_STATE.CHANCE_EN &&
              m_motion_state != (int)ACT_MOTION_ENB_STATE.LEAVE ) )
        {
            m_model.m_motion_speed = 0.0f;
        }
        else if( m_st_change_time[4] > 0 )
        {
            // Status timer slot 4, while active, sets the playback speed from the matching rate.
            m_model.m_motion_speed = m_st_change_rate[4];
        }
        else
        {
            m_model.m_motion_speed = 1.0f;
        }

        //--回転
        m_model.m_rot_y = m_rot_y;
        m_model.Exec( m_move_speed );
        m_rot_y = m_model.m_rot_y;

        //--影
        m_model_shadow.m_pos = m_model.m_vec_pos;
        // The shadow sits slightly above the body's height, and each boss index adds 0.001 so that
        // several shadows do not share a height: index 2 gives 0.06 + 0.002 + 0.004 = 0.066.
        m_model_shadow.m_pos.y += (0.06f + m_index * 0.001f) + 0.004f;
        m_model_shadow.m_mdl.transform.position = m_model_shadow.m_pos;
        RaycastHit hit;
        Vector3 origin = GetNodePos(ACT_NODE.ATAMA);
        Vector3 path = new Vector3(0.0f, -1.0f, 0.0f);
        int  layer = 4096;
        // A 0.1-radius sphere is cast 100 units straight down from the ATAMA node on mask 4096. On
        // a hit, the shadow moves to the hit height plus the same offset at the body's x and z; on
        // a miss it stays at the body-based height set above.
        if( Physics.SphereCast(origin, 0.1f, path,out hit, 100.0f,layer) )
        {
            Vector3 fall_pos = origin + path * hit.distance;
            m_model_shadow.m_pos = new Vector3(m_model.m_vec_pos.x,fall_pos.y+ (0.06f + m_index * 0.001f) + 0.004f, m_model.m_vec_pos.z);
            m_model_shadow.m_mdl.transform.position = m_model_shadow.m_pos;
        }
    }

    //========================================
	/*!
	 * @brief モーションと騎乗状態の管理
	 * @date    2013.08.18
	 */
    //========================================
    public void ExeMotionState()
    {
        // Every window and lock value here belongs to the motion playing now, for this job.
        ActMotionEnemyBossData mot_data = ActLoadData.GetActMotionEnemyBossData( (ACT_MOTION_ENB_STATE)m_motion_state );
        int cancel_s = mot_data.parts[m_job].cancel_s;
        int cancel_e = mot_data.parts[m_job].cancel_e;
        int attack_s = mot_data.parts[m_job].attack_s;
        int attack_e = mot_data.parts[m_job].attack_e;
        int calc_lock_flag = mot_data.lock_data[m_job].lock_flag;

        float cur_frame = m_model.GetMotionFrame();

        // lock_flag 0 lets any change through. A queued warikomi is forced first, bypassing prio;
        // otherwise a queued next motion that differs from the current one goes through the prio
        // check of SetActMotionState.
        if( calc_lock_flag == 0 )
        {
            if( m_warikomi_motion_state != (int)ACT_MOTION_ENB_STATE.NONE )
            {
                SetForceActMotionState( (ACT_MOTION_ENB_STATE)m_warikomi_motion_state );
            }
            else if( m_motion_state != m_next_motion_state && m_next_motion_state != (int)ACT_MOTION_ENB_STATE.NONE )
            {
                SetActMotionState( (ACT_MOTION_ENB_STATE)m_next_motion_state );
            }
        }
        else if( calc_lock_flag == 1 && m_motion_state != m_attack_motion_state && m_attack_motion_state != (int)ACT_MOTION_ENB_STATE.NONE )
        {
            //--無効
            if( attack_s == -2 && attack_e == -3 )
            {
                SetActMotionState( (ACT_MOTION_ENB_STATE)m_attack_motion_state );
            }
            else if( attack_s == -2 && attack_e >= 0 )
            {
                if( cur_frame <= attack_e ) SetActMotionState( (ACT_MOTION_ENB_STATE)m_attack_motion_state );
            }
            else if( attack_e == -3 && attack_s >= 0 )
            {
                if( cur_frame >= attack_s ) SetActMotionState( (ACT_MOTION_ENB_STATE)m_attack_motion_state );
            }
            else if( attack_s <= cur_frame && cur_frame <= attack_e && attack_s >= 0 && attack_e >= 0 )
            {
                SetActMotionState( (ACT_MOTION_ENB_STATE)m_attack_motion_state );
            }
        }
        else if( calc_lock_flag == 1 && m_motion_state != m_next_motion_state && m_next_motion_state != (int)ACT_MOTION_ENB_STATE.NONE )
        {
            //--キャンセル以外無効
            if( cancel_s == -2 && cancel_e == -3 )
            {
                SetActMotionState( (ACT_MOTION_ENB_STATE)m_next_motion_state );
            }
            else if( cancel_s == -2 && cancel_e >= 0 )
            {
                if( cur_frame <= cancel_e ) SetActMotionState( (ACT_MOTION_ENB_STATE)m_next_motion_state );
            }
            else if( cancel_e == -3 && cancel_s >= 0 )
            {
                if( cur_frame >= cancel_s ) SetActMotionState( (ACT_MOTION_ENB_STATE)m_next_motion_state );
            }
            else if( cancel_s <= cur_frame && cur_frame <= cancel_e && cancel_s >= 0 && cancel_e >= 0 )
            {
                SetActMotionState( (ACT_MOTION_ENB_STATE)m_next_motion_state );
            }
        }

        // When the motion ends, a queued warikomi takes over. Otherwise the debug override or the
        // table's next_state for this job is forced; NONE leaves the motion unchanged.
        if( m_model.IsMotionEnd() )
        {
            if( m_warikomi_motion_state != (int)ACT_MOTION_ENB_STATE.NONE )
            {
                SetForceActMotionState( (ACT_MOTION_ENB_STATE)m_warikomi_motion_state );
            }
            else
            {
                ActMotionEnemyBossState myData = ActLoadData.GetActMotionEnemyBossState( (ACT_MOTION_ENB_STATE)m_motion_state );
                ACT_MOTION_ENB_STATE state = myData.next_state[m_job];
                if( ActMain.DBGPRM.MOT_ENB_STATE != ACT_MOTION_ENB_STATE.NONE )
                {
                    SetForceActMotionState( ActMain.DBGPRM.MOT_ENB_STATE );
                }
                else if( state != ACT_MOTION_ENB_STATE.NONE )
                {
                    SetForceActMotionState( state );
				}
            }
        }

        //--SEをならす
        ActMotionEnemyBossData mot = ActLoadData.GetActMotionEnemyBossData( (ACT_MOTION_ENB_STATE)m_motion_state );
        // An SE plays when its frame falls in (m_se_end_frame, current frame]. For example, with
        // 10 checked last and 13 now, an SE at frame 12 plays; next frame the range is (13,14], so
        // it does not repeat. m_se_end_frame returns to -1 at each motion change.
        int se_end_frame = -1;
        for( int at=0; at<ACT_ATTACK_JOB_SET_COUNT_MAX; ++at )
        {
            if( mot.at_job_id[at] != ACT_ATTACK_ENB_JOB.NONE )
            {
                ActAttackEnbJobData atk_job = ActLoadData.GetActAttackEnemyBossJobData( mot.at_job_id[at] );
                ActAttackData atk = ActLoadData.GetActAttackEnemyBossData( atk_job.attack_id[m_job] );
                if( atk != null )
                {
                    int chk_frame = m_model.GetMotionFrame();

					// In SE test mode, debug values overwrite the SE ids and frames of the attack
					// data before the check.
					if( ActMain.DBGPRM.SE_TEST_FLAG )
					{
						atk.se_id[0] = (ACT_SE_ID)ActMain.DBGPRM.SE_TEST_00;	atk.se_id[1] = (ACT_SE_ID)ActMain.DBGPRM.SE_TEST_01;	atk.se_id[2] = (ACT_SE_ID)ActMain.DBGPRM.SE_TEST_02;	atk.se_id[3] = (ACT_SE_ID)ActMain.DBGPRM.SE_TEST_03;
						atk.se_id[4] = (ACT_SE_ID)ActMain.DBGPRM.SE_TEST_04;	atk.se_id[5] = (ACT_SE_ID)ActMain.DBGPRM.SE_TEST_05;	atk.se_id[6] = (ACT_SE_ID)ActMain.DBGPRM.SE_TEST_06;	atk.se_id[7] = (ACT_SE_ID)ActMain.DBGPRM.SE_TEST_07;
						atk.se_frame[0] = (short)ActMain.DBGPRM.SE_TEST_FRM_00;		atk.se_frame[1] = (short)ActMain.DBGPRM.SE_TEST_FRM_01;		atk.se_frame[2] = (short)ActMain.DBGPRM.SE_TEST_FRM_02;		atk.se_frame[3] = (short)ActMain.DBGPRM.SE_TEST_FRM_03;
						atk.se_frame[4] = (short)ActMain.DBGPRM.SE_TEST_FRM_04;		atk.se_frame[5] = (short)ActMain.DBGPRM.SE_TEST_FRM_05;		atk.se_frame[6] = (short)ActMain.DBGPRM.SE_TEST_FRM_06;		atk.se_frame[7] = (short)ActMain.DBGPRM.SE_TEST_FRM_07;
					}

                    for( int i=0; i<ActDef.ACT_HIT_SE_ENB_ONE_MAX; ++i )
                    {
                        if( atk.se_id[i] != ACT_SE_ID.NONE )
                        {
                            if( m_se_end_frame < chk_frame )
                            {
                                se_end_frame = chk_frame;
                                if( m_se_end_frame < atk.se_frame[i] && atk.se_frame[i] <= se_end_frame )
                                {
                                    ActDef.SOUND_PlaySE(atk.se_id[i],m_model.m_mdl.transform.position);
                                }
                            }
                        }
                    }
                }
            }
        }
        // m_se_end_frame moves forward only when some SE entry was checked this frame.
        if( se_end_frame != -1 )
        {
            m_se_end_frame = se_end_frame;
        }
    }

    //========================================
	/*!
	 * @brief ダメージの管理
	 * @date    2013.08.18
	 */
    //========================================
    public void ExecDamage()
    {
        // Per-attacker hit cooldowns drop by one per call, not per second: 4 player slots, 30
        // enemy slots and 5 boss slots. IsDamage refuses hits while the attacker's timer is above
        // zero.
        for( int i=0; i<4; ++i )
        {
            if( m_damage_pl[i].timer > 0 )
            {
                m_damage_pl[i].timer--;
            }
        }
        for( int i=0; i<30; ++i )
        {
            if( m_damage_en[i].timer > 0 )
            {
                m_damage_en[i].timer--;
            }
        }
        for( int i=0; i<5; ++i )
        {
            if( m_damage_enb[i].timer > 0 )
            {
                m_damage_enb[i].timer--;
            }
        }
    }

    //========================================
	/*!
	 * @brief 同期用の攻撃決定処理
	 * @date    2013.08.18
	 */
    //========================================
    public void ExecCheckAttackSync()
    {
        // In READY, the announcement waits until the boss is in a motion of prio MOVE or lower, so
        // an attack is not synced while another action still plays. It then broadcasts the
        // attack_uniq and moves to READY_SEND_OK.
        if( m_sync_attack_state == ACT_SYNC_ATTACK_STATE.READY )
        {
            ActMotionEnemyBossState aemotdata = ActLoadData.GetActMotionEnemyBossState( (ACT_MOTION_ENB_STATE)m_motion_state );
            if( aemotdata.prio <= ACT_PRIO_EN.MOVE )
            {
                ActEventBase ev_base;
                ev_base = new ActEventBase();
                ev_base.id = ACT_EVENT.ATTACK_BOSS_SYNC;
                ev_base.flag = ACT_EVENT_FLAG.SEND;
                ev_base.send_player_id = ActDef.m_self_id;

                int size = CActEventMgr.s_act_event_size_tbl[(byte)ev_base.id];
                IntPtr event_data = Marshal.AllocHGlobal( size );

                ActEvent_ATTACK_BOSS_SYNC ev_data = new ActEvent_ATTACK_BOSS_SYNC();
                ev_data.chara_idx = m_index;
                ev_data.attack_uniq = m_attack_uniq;

                Marshal.StructureToPtr( ev_data, event_data, false );
                CActEventMgr.PushEvent( ev_base, event_data );
                if( event_data != IntPtr.Zero ) Marshal.FreeHGlobal( event_data );

                m_sync_attack_state = ACT_SYNC_ATTACK_STATE.READY_SEND_OK;
                // The local report is recorded directly, since the local client is one of the
                // players checked next.
                m_sync_attack_ok[ActDef.m_self_id] = m_attack_uniq;
            }
        }
        else if( m_sync_attack_state == ACT_SYNC_ATTACK_STATE.READY_SEND_OK )
        {
            // A player counts when present, active or dead-waiting, not a ghost and not skipped.
            // Every such player must have reported the same attack_uniq as the local entry. For
            // example, local 42 with reports of 42 and 41 keeps waiting until the 41 becomes 42 or
            // that player is skipped.
            int sync_ok = 1;
            int my_uniq = m_sync_attack_ok[ActDef.m_self_id];
            for( int i=0; i<4; ++i )
            {
                if( ActMain.m_player[i] != null )
                {
                    if( ActMain.m_player[i].IsCalc() || ActMain.m_player[i].IsCalc_dead_wait() )
                    {
                        if( ActDef.act_load_param.player[i].ghost == false )
                        {
                            if( m_no_event_skip_flag[i] == 0 )
                            {
                                if( my_uniq != m_sync_attack_ok[i] )
                                {
                                    sync_ok = 0;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            if( sync_ok == 1 )
            {
                ActEventBase ev_base;
                ev_base = new ActEventBase();
                ev_base.id = ACT_EVENT.ATTACK_BOSS_SYNC_OK;
                ev_base.flag = ACT_EVENT_FLAG.SEND;
                ev_base.send_player_id = ActDef.m_self_id;

                int size = CActEventMgr.s_act_event_size_tbl[(byte)ev_base.id];
                IntPtr event_data = Marshal.AllocHGlobal( size );

                ActEvent_ATTACK_BOSS_SYNC_OK ev_data = new ActEvent_ATTACK_BOSS_SYNC_OK();
                ev_data.chara_idx = m_index;

                Marshal.StructureToPtr( ev_data, event_data, false );
                CActEventMgr.PushEvent( ev_base, event_data );
                if( event_data != IntPtr.Zero ) Marshal.FreeHGlobal( event_data );

                // Once everyone agrees, SYNC_OK is broadcast and the local state jumps to
                // READY_OK, which lets Exec run the queued attack.
                m_sync_attack_state = ACT_SYNC_ATTACK_STATE.READY_OK;
            }
        }
    }

    //========================================
	/*!
	 * @brief モーションステートの強制変更
	 * @date    2013.08.18
	 */
    //========================================
    public void SetForceActMotionState( ACT_MOTION_ENB_STATE mot_state )
    {
        //--各モーション変更前処理
        mot_state = CalcActMotionChangeBefore( mot_state );

        m_motion_state = (int)mot_state;
        ActMotionEnemyBossData data = ActLoadData.GetActMotionEnemyBossData( (ACT_MOTION_ENB_STATE)m_motion_state );
        // The kosi flag decides which of the model's two motion setters starts the new motion.
        if( data.lock_data[m_job].kosi == 1 )
        {
            m_model.SetMotionKosi( data.mot_id[m_job] );
        }
        else
        {
            m_model.SetMotionVec( data.mot_id[m_job] );
        }
        // Starting a motion never leaves the model or its vector position below y = 0.
        if( m_model.m_pos.y < 0.0f ) m_model.m_pos.y = 0.0f;
        if( m_model.m_vec_pos.y < 0.0f ) m_model.m_vec_pos.y = 0.0f;
        // The model's angle after the switch becomes the logical angle.
        m_rot_y = m_model.m_rot_y;
        
        // A forced change clears all three queues, including warikomi; SetActMotionState leaves
        // warikomi in place.
        m_attack_motion_state = (int)ACT_MOTION_ENB_STATE.NONE;
        m_next_motion_state = (int)ACT_MOTION_ENB_STATE.NONE;
        m_warikomi_motion_state = (int)ACT_MOTION_ENB_STATE.NONE;

        //--アタック生成など
        CalcActMotionChangeAfter();
    }

    //========================================
	/*!
	 * @brief モーションステートの変更
	 * @date    2013.08.18
	 */
    //========================================
    public void SetActMotionState( ACT_MOTION_ENB_STATE mot_state )
    {
        // The switch happens only if the target's prio is at least the current one. For example, a
        // queued MOVE01 is ignored while a higher-prio damage motion plays, and equal prio
        // replaces.
        ActMotionEnemyBossState mytgtstate = ActLoadData.GetActMotionEnemyBossState( mot_state );
        ActMotionEnemyBossState nowstate = ActLoadData.GetActMotionEnemyBossState( (ACT_MOTION_ENB_STATE)m_motion_state );

        if( mytgtstate.prio >= nowstate.prio )
        {
            //--各モーション変更前処理
            mot_state = CalcActMotionChangeBefore( mot_state );

            m_motion_state = (int)mot_state;
            ActMotionEnemyBossData data = ActLoadData.GetActMotionEnemyBossData( (ACT_MOTION_ENB_STATE)m_motion_state );
            if( data.lock_data[m_job].kosi == 1 )
            {
                m_model.SetMotionKosi( data.mot_id[m_job] );
            }
            else
            {
                m_model.SetMotionVec( data.mot_id[m_job] );
            }
            // Same ground clamp and angle read-back as the forced path.
            if( m_model.m_pos.y < 0.0f ) m_model.m_pos.y = 0.0f;
            if( m_model.m_vec_pos.y < 0.0f ) m_model.m_vec_pos.y = 0.0f;
            m_rot_y = m_model.m_rot_y;

            // The next and attack queues are cleared, but a pending warikomi survives a normal
            // switch.
            m_attack_motion_state = (int)ACT_MOTION_ENB_STATE.NONE;
            m_next_motion_state = (int)ACT_MOTION_ENB_STATE.NONE;

            //--アタック生成など
            CalcActMotionChangeAfter();
        }
    }

    //========================================
	/*!
	 * @brief モーション変更前処理
	 * @date    2013.08.18
	 */
    //========================================
    public virtual ACT_MOTION_ENB_STATE CalcActMotionChangeBefore( ACT_MOTION_ENB_STATE mot_state )
    {
        //AI：EXプレイ
        if( m_ai_ex_play == ACT_EX_PLAY_STATE.END )
        {
            // END is cleared only at a motion change, so ExecComAiThink (which acts on NONE) waits
            // for the EX sequence's last motion to hand over.
            m_ai_ex_play = ACT_EX_PLAY_STATE.NONE;
        }

        //AI：攻撃ヒット同期
        if( m_sync_attack_state == ACT_SYNC_ATTACK_STATE.ACT_END )
        {
            // Leaving a motion while in ACT_END means the synced attack has finished locally. The
            // end confirmation is broadcast, the state moves to END_WAIT, and the handler marks
            // the local player's own confirmation.
            ActEventBase ev_base;
            ev_base = new ActEventBase();
            ev_base.id = ACT_EVENT.ATTACK_BOSS_SYNC_END_OK;
            ev_base.flag = ACT_EVENT_FLAG.SEND;
            ev_base.send_player_id = ActDef.m_self_id;

            int size = CActEventMgr.s_act_event_size_tbl[(byte)ev_base.id];
            IntPtr event_data = Marshal.AllocHGlobal( size );

            ActEvent_ATTACK_BOSS_SYNC_END_OK ev_data = new ActEvent_ATTACK_BOSS_SYNC_END_OK();
            ev_data.chara_idx = m_index;

            Marshal.StructureToPtr( ev_data, event_data, false );
            CActEventMgr.PushEvent( ev_base, event_data );
            if( event_data != IntPtr.Zero ) Marshal.FreeHGlobal( event_data );

            m_sync_attack_state = ACT_SYNC_ATTACK_STATE.END_WAIT;

            Event_ATTACK_BOSS_SYNC_END_OK( ev_base, ev_data );
        }

        //--スキップ処理
        if( m_motion_state == (int)ACT_MOTION_ENB_STATE.APPEAR )
        {
            // Leaving APPEAR clears all skip flags and watchdog timers, so waits during the
            // entrance do not carry into the fight.
            for( int i=0; i<4; ++i )
            {
                m_no_event_skip_flag[i] = 0;
                m_no_event_pl_timer[i] = 0;
            }
        }

        //--特別な死亡処理
        if( m_motion_state == (int)ACT_MOTION_ENB_STATE.DEAD )
        {
            // Leaving the DEAD motion with HP at or below zero broadcasts DEAD for boss 0 and runs
            // Event_DEAD locally. The boss is finalised and hidden only when DEAD hands over, not
            // when it starts.
            if( m_hp <= 0 )
            {
                ActEventBase ev_base;
                ev_base = new ActEventBase();
                ev_base.id = ACT_EVENT.DEAD;
                ev_base.flag = ACT_EVENT_FLAG.SEND;
                ev_base.send_player_id = ActDef.m_self_id;
                ev_base.unique_id = 10;

                int size = CActEventMgr.s_act_event_size_tbl[(byte)ev_base.id];
                IntPtr event_data = Marshal.AllocHGlobal( size );

                ActEvent_DEAD ev_data = new ActEvent_DEAD();
                ev_data.chara_type = ACT_CHARA_TYPE.ENEMY_BOSS;
                ev_data.chara_idx = 0;

                Marshal.StructureToPtr( ev_data, event_data, false );
                CActEventMgr.PushEvent( ev_base, event_data );
                if( event_data != IntPtr.Zero ) Marshal.FreeHGlobal( event_data );

                Event_DEAD( ev_data );
            }
        }
        else if( m_motion_state == (int)ACT_MOTION_ENB_STATE.LEAVE )
        {
            // Leaving LEAVE finalises the boss the same way through Event_LEAVE.
            Event_LEAVE();
        }

        //--被弾ループカウント管理
        if( m_yarare_loop_count > 0 )
        {
            // Each motion change uses up one loop of a forced chance motion.
            m_yarare_loop_count--;
        }

        //--状態異常時の終了モーション
        if( mot_state == ACT_MOTION_ENB_STATE.DEAD )
        {
            //--何もしない
        }
        else if( m_st_change_time[(byte)ACT_STATUS_CHANGE_WORLD.MOT_STOP] <= 0 &&
                 m_st_change_time[(byte)ACT_STATUS_CHANGE_WORLD.MOT_SLOW] <= 0 &&
                 m_st_change_time[(byte)ACT_STATUS_CHANGE_WORLD.TIME_STOP] <= 0 &&
                 m_yarare_loop_count <= 0 )
        {
            if( m_motion_state == (int)ACT_MOTION_ENB_STATE.CHANCE_ST )
            {
                mot_state = ACT_MOTION_ENB_STATE.CHANCE_EN;
            }
            else if( m_motion_state == (int)ACT_MOTION_ENB_STATE.STUN_ST )
            {
                mot_state = ACT_MOTION_ENB_STATE.STUN_EN;
            }
            else if( m_motion_state == (int)ACT_MOTION_ENB_STATE.NUMB_ST )
            {
                mot_state = ACT_MOTION_ENB_STATE.NUMB_EN;
            }
        }

        //--スケール変換フラグを戻す
        if( m_motion_state == (int)ACT_MOTION_ENB_STATE.APPEAR || m_motion_state == (int)ACT_MOTION_ENB_STATE.DEAD )
        {
            // The scale flag is cleared when APPEAR or DEAD is left; CalcActMotionChangeAfter sets
            // it when either is entered, so it is true while one of them plays.
            m_no_chara_scale_trans = false;
        }

        return mot_state;
    }

    //========================================
	/*!
	 * @brief モーション変更後処理
	 * @date    2013.08.18
	 */
    //========================================
    public virtual void CalcActMotionChangeAfter()
    {
        //--攻撃生成
        for( int i=0; i<ACT_ATTACK_JOB_SET_COUNT_MAX; ++i )
        {
            // Each attack slot of the new motion that maps to an attack for this job gets a new
            // attack_uniq, which IsDamage on the targets uses to tell this swing from the previous
            // one.
            ACT_ATTACK_ENB at_id = GetEnemyBossActAttackEnemyBossId( i );
            if( at_id != ACT_ATTACK_ENB.NONE )
            {
                m_attack_uniq++;
                m_attack_uniq_set[i] = m_attack_uniq;

                ActAttackData atk = ActLoadData.GetActAttackEnemyBossData( at_id );

                //--エフェクト再生
                for( int eff=0; eff<ACT_EFFECT_PLAY_ENB_COUNT_MAX; ++eff )
                {
                    // Effect entries of -1 are empty; each other one starts an effect tied to this
                    // motion.
                    if( atk.eff_play[eff] != -1 )
                    {
                        SetEffectPlay( (int)(atk.eff_play[eff]), m_chara_type, m_motion_state, Vector3.zero, ACT_NODE.NONE );
                    }
                }

                //--飛翔体発生
                for( int f=0; f<ACT_CHARA_FLY_COUNT_MAX; ++f )
                {
                    // Projectile slots start at -1 and are filled only for attacks that define a
                    // projectile. A -1 think target falls back to player 0 so that SetFlyData
                    // always gets a valid index.
                    m_fly_idx[f] = -1;
                    if( atk.fly[f] != -1 )
                    {
                        if( m_think_player_id == -1 )
                        {
                            ActDef.DEBUG_BREAK();
                            m_think_player_id = 0;
                        }

                        m_fly_idx[f] = CActFlyManager.SetFlyData( ACT_CHARA_TYPE.ENEMY_BOSS, m_index, ACT_CHARA_TYPE.PLAYER, m_think_player_id,
                                                                  atk.fly[f], m_model.m_pos, m_rot_y, (short)at_id, m_attack_uniq_set[i], m_motion_state,
                                                                  -1, ACT_PL_SKILL.NONE );
                    }
                }

                //--カメラ連動
                if( atk.camera_add != ACT_ADD_CAMERA.NONE )
                {
                    ActMain.m_camera.SetAddCamera( atk.camera_add, atk.camera_add_wait, ACT_CHARA_TYPE.ENEMY_BOSS, m_index );
                }

                //--敵AI終了
                m_ai_act_end = 1;
            }
        }

        //--SE再生タイミング
        m_se_end_frame = -1;

        //--AI：EXプレイ
        if( m_ai_ex_play == ACT_EX_PLAY_STATE.PLAY )
        {
            ActAiEnbData endata = ActLoadData.GetActEnemyBossAiData( (ACT_ENB_AI)m_ai );
            // An EX step waiting on the special counter values advances here, at the motion
            // change. If the next index passes ACT_AI_ACT_EX_BOSS_COUNT_MAX or holds -1 for both
            // action and move, the sequence ends. Otherwise its motion is queued as warikomi for
            // -999 or as an attack motion for -1000, and its tunagi_frame becomes the new counter.
            if( m_ai_ex_counter == -999.0f ||
                m_ai_ex_counter == -1000.0f )
            {
                //--ai共通モーション強制移行
                ActAiExData ex_data = ActLoadData.GetActEnemyBossAiExData( endata.ex_id[m_ai_ex_no] );
                bool ex_play_end = false;
                m_ai_ex_play_idx++;
                if( m_ai_ex_play_idx >= ACT_AI_ACT_EX_BOSS_COUNT_MAX )
                {
                    ex_play_end = true;
                }
                else
                {
                    if( ex_data.action_data[m_ai_ex_play_idx].action == -1 &&
                        ex_data.action_data[m_ai_ex_play_idx].move == -1 )
                    {
                        ex_play_end = true;
                    }
                }
                if( ex_play_end )
                {
                    m_ai_ex_play = ACT_EX_PLAY_STATE.END;
                    m_ai_ex_counter = 0;
                    m_ai_ex_play_idx = 0;
                }
                else
                {
                    int motid = ex_data.action_data[m_ai_ex_play_idx].action;

                    if( motid < 0 )
                    {
                        // A step reached this way must name a motion; a negative action only
                        // triggers the debug break, and the counter is left as it was.
                        ActDef.DEBUG_BREAK();
                    }
                    else
                    {
                        if( m_ai_ex_counter == -999.0f )
                        {
                            SetWarikomiMotionState( (ACT_MOTION_ENB_STATE)motid );
                        }
                        else if( m_ai_ex_counter == -1000.0f )
                        {
                            SetAttackMotionState( (ACT_MOTION_ENB_STATE)motid );
                        }
                        else
                        {
                            ActDef.DEBUG_BREAK();
                        }
                        m_ai_ex_counter = ex_data.action_data[m_ai_ex_play_idx].tunagi_frame;
                    }
                }
            }
        }

        //--スケール変換フラグを立てる
        if( m_motion_state == (int)ACT_MOTION_ENB_STATE.APPEAR || m_motion_state == (int)ACT_MOTION_ENB_STATE.DEAD )
        {
            // Entering APPEAR or DEAD raises the scale flag, which the before-change hook clears
            // when that motion is left.
            m_no_chara_scale_trans = true;
        }
    }

    //========================================
	/*!
	 * @brief 攻撃ヒット同期の最終判断
	 * @date    2013.08.18
	 */
    //========================================
    public void CalcSyncEnd()
    {
        // In END_WAIT, every counted player must have confirmed the end. Then the handshake
        // returns to NONE and the per-player end, timer and skip records are cleared for the next
        // attack.
        if( m_sync_attack_state == ACT_SYNC_ATTACK_STATE.END_WAIT )
        {
            //--最終判定
            int all_ok = 1;
            for( int i=0; i<4; ++i )
            {
                if( ActMain.m_player[i] != null )
                {
                    if( ActMain.m_player[i].IsCalc() || ActMain.m_player[i].IsCalc_dead_wait() )
                    {
                        if( ActDef.act_load_param.player[i].ghost == false )
                        {
                            if( m_no_event_skip_flag[i] == 0 )
                            {
                                if( m_sync_attack_end_ok[i] == 0 )
                                {
                                    all_ok = 0;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            if( all_ok == 1 )
            {
                m_sync_attack_state = ACT_SYNC_ATTACK_STATE.NONE;
                for( int i=0; i<4; ++i )
                {
                    m_sync_attack_end_ok[i] = 0;
                    m_no_event_pl_timer[i] = 0;
                    m_no_event_skip_flag[i] = 0;
                }
                m_no_event_force_step_flag = 0;
            }
        }
    }

    //========================================
	/*!
	 * @brief ネクストモーションステートの変更
	 * @date    2013.08.18
	 */
    //========================================
    public void SetNextMotionState( ACT_MOTION_ENB_STATE mot_state )
    {
        // The queued next motion can be replaced only by one of equal or higher prio. With ATTACK
        // queued, a later MOVE01 request is dropped; with nothing queued, anything is accepted.
        if( m_next_motion_state != (int)ACT_MOTION_ENB_STATE.NONE )
        {
            ActMotionEnemyBossState setmotdata = ActLoadData.GetActMotionEnemyBossState( mot_state );
            ActMotionEnemyBossState nowmotdata = ActLoadData.GetActMotionEnemyBossState( (ACT_MOTION_ENB_STATE)m_next_motion_state );

            if( setmotdata.prio >= nowmotdata.prio )
            {
                m_next_motion_state = (int)mot_state;
            }
        }
        else
        {
            m_next_motion_state = (int)mot_state;
        }
    }

    //========================================
	/*!
	 * @brief 割込みモーション変更
	 * @date    2013.08.18
	 */
    //========================================
    public void SetWarikomiMotionState( ACT_MOTION_ENB_STATE mot_state )
    {
        // A queued warikomi follows the same rule: only an equal or higher prio request replaces
        // it.
        if( m_warikomi_motion_state != (int)ACT_MOTION_ENB_STATE.NONE )
        {
            ActMotionEnemyBossState setmotdata = ActLoadData.GetActMotionEnemyBossState( mot_state );
            ActMotionEnemyBossState nowmotdata = ActLoadData.GetActMotionEnemyBossState( (ACT_MOTION_ENB_STATE)m_warikomi_motion_state );

            if( setmotdata.prio >= nowmotdata.prio )
            {
                m_warikomi_motion_state = (int)mot_state;
            }
        }
        else
        {
            m_warikomi_motion_state = (int)mot_state;
        }
    }

    //========================================
	/*!
	 * @brief ネクストモーションステートの強制変更
	 * @date    2013.08.18
	 */
    //========================================
    public void SetForceNextMotionState( ACT_MOTION_ENB_STATE mot_state )
    {
        // Overwrites the queued next motion with no prio check; NONE is allowed and empties the
        // queue.
        m_next_motion_state = (int)mot_state;
    }

    //========================================
	/*!
	 * @brief 攻撃モーションステートの変更
	 * @date    2013.08.18
	 */
    //========================================
    public void SetAttackMotionState( ACT_MOTION_ENB_STATE mot_state )
    {
        // A queued attack motion is replaced only by one of equal or higher prio.
        if( m_attack_motion_state != (int)ACT_MOTION_ENB_STATE.NONE )
        {
            ActMotionEnemyBossState setmotdata = ActLoadData.GetActMotionEnemyBossState( mot_state );
            ActMotionEnemyBossState nowmotdata = ActLoadData.GetActMotionEnemyBossState( (ACT_MOTION_ENB_STATE)m_attack_motion_state );

            if( setmotdata.prio >= nowmotdata.prio )
            {
                m_attack_motion_state = (int)mot_state;
            }
        }
        else
        {
            m_attack_motion_state = (int)mot_state;
        }
    }

    //========================================
	/*!
	 * @brief  待機命令
	 * @date    2013.08.18
	 */
    //========================================
    public void Event_IDLE( ActEvent_IDLE ev_data )
    {
    }

    //========================================
	/*!
	 * @brief  移動命令
	 * @date    2013.08.18
	 */
    //========================================
    public void Event_MOVE( ActEvent_MOVE ev_data )
    {
        // A received move order replaces m_mani_move, which Exec passes to ExecManiMove every
        // frame until another order arrives.
        m_mani_move.type = ev_data.move_type;
        m_mani_move.tgt_pos = ev_data.tgt_pos;
        m_mani_move.speed = ev_data.speed;
        m_mani_move.rot_y = ev_data.rot_y;
        m_mani_move.hosei_pos = ev_data.hosei_pos;
    }

    //========================================
	/*!
	 * @brief  攻撃命令
	 * @date    2013.08.18
	 */
    //========================================
    public void Event_ATTACK_BOSS( ActEvent_ATTACK_BOSS ev_data )
    {
        // The order is stored, not run; Exec runs it when the handshake reaches READY_OK.
        m_mani_attack_req.type = ev_data.attack_type;
        m_mani_attack_req.attack_uniq = ev_data.attack_uniq;
        for( int i=0; i<10; ++i )
        {
            switch( i )
            {
            case 0:	m_mani_attack_req.hanyou[i] = ev_data.hanyou_0;	break;
            case 1:	m_mani_attack_req.hanyou[i] = ev_data.hanyou_1;	break;
            case 2:	m_mani_attack_req.hanyou[i] = ev_data.hanyou_2;	break;
            case 3:	m_mani_attack_req.hanyou[i] = ev_data.hanyou_3;	break;
            case 4:	m_mani_attack_req.hanyou[i] = ev_data.hanyou_4;	break;
            case 5:	m_mani_attack_req.hanyou[i] = ev_data.hanyou_5;	break;
            case 6:	m_mani_attack_req.hanyou[i] = ev_data.hanyou_6;	break;
            case 7:	m_mani_attack_req.hanyou[i] = ev_data.hanyou_7;	break;
            case 8:	m_mani_attack_req.hanyou[i] = ev_data.hanyou_8;	break;
            case 9:	m_mani_attack_req.hanyou[i] = ev_data.hanyou_9;	break;
            default:
                ActDef.DEBUG_BREAK();
                break;
            }
        }

        // Taking the sender's attack_uniq makes ExecCheckAttackSync announce the same id the other
        // clients will compare. hanyou[1] carries the motion of an HP-threshold attack.
        m_attack_uniq = ev_data.attack_uniq;
        m_ai_hp_action_mot = (ACT_MOTION_ENB_STATE)m_mani_attack_req.hanyou[1];

        //--AI：抜け処理
        if( m_sync_attack_state == ACT_SYNC_ATTACK_STATE.END_WAIT )
        {
            // A leftover END_WAIT is settled first if everyone has confirmed; any other non-NONE
            // state only triggers the debug break and is overwritten.
            CalcSyncEnd();
        }
        if( m_sync_attack_state != ACT_SYNC_ATTACK_STATE.NONE )
        {
            ActDef.DEBUG_BREAK();
        }


        // The receiver waits in READY_SEND_WAIT until SYNC_OK arrives or, when it is itself the
        // target, ExecNoEvent promotes it.
        m_sync_attack_state = ACT_SYNC_ATTACK_STATE.READY_SEND_WAIT;
    }

    //========================================
	/*!
	 * @brief  攻撃自立準備イベント
	 * @date    2013.08.18
	 */
    //========================================
    public void Event_ATTACK_BOSS_SYNC( ActEventBase ev_base, ActEvent_ATTACK_BOSS_SYNC ev_data )
    {
        // The sender id indexes a four-entry array, so ids outside it are dropped.
        if( ev_base.send_player_id < 0 || ev_base.send_player_id >= m_sync_attack_ok.Length )
        {
            return;
        }
        m_sync_attack_ok[ev_base.send_player_id] = ev_data.attack_uniq;
    }

    //========================================
	/*!
	 * @brief  攻撃自立準備OKイベント
	 * @date    2013.08.18
	 */
    //========================================
    public void Event_ATTACK_BOSS_SYNC_OK( ActEventBase ev_base, ActEvent_ATTACK_BOSS_SYNC_OK ev_data )
    {
        if( m_sync_attack_state != ACT_SYNC_ATTACK_STATE.READY_SEND_WAIT )
        {
            ActDef.DEBUG_BREAK();
        }

        // Any SYNC_OK releases the queued attack; a state other than READY_SEND_WAIT only triggers
        // the debug break.
        m_sync_attack_state = ACT_SYNC_ATTACK_STATE.READY_OK;
    }

    //========================================
	/*!
	 * @brief  攻撃終了OKイベント
	 * @date    2013.08.18
	 */
    //========================================
    public void Event_ATTACK_BOSS_SYNC_END_OK( ActEventBase ev_base, ActEvent_ATTACK_BOSS_SYNC_END_OK ev_data )
    {
        if( ev_base.send_player_id < 0 || ev_base.send_player_id >= m_sync_attack_end_ok.Length )
        {
            return;
        }
        // Marks this sender's end confirmation for CalcSyncEnd.
        m_sync_attack_end_ok[ev_base.send_player_id] = 1;
    }

    //========================================
	/*!
	 * @brief  攻撃抜けイベント
	 * @date    2013.08.18
	 */
    //========================================
    public void Event_ATTACK_BOSS_SKIP( ActEventBase ev_base, ActEvent_ATTACK_BOSS_SKIP ev_data )
    {
        // A skip naming the local player means the peers stopped waiting for it. It drops out of
        // the current attack: the handshake returns to NONE, per-player records clear, and the
        // force-step flag is set.
        if( ev_data.player_idx == ActDef.m_self_id )
        {
            m_sync_attack_state = ACT_SYNC_ATTACK_STATE.NONE;
            for( int i=0; i<4; ++i )
            {
                m_sync_attack_end_ok[i] = 0;
                m_no_event_skip_flag[i] = 0;
                m_no_event_pl_timer[i] = 0;
            }
            m_no_event_force_step_flag = 1;
        }
    }

    //========================================
	/*!
	 * @brief  AIイベント
	 * @date    2013.08.18
	 */
    //========================================
    public void Event_EN_AI( ActEvent_EN_AI ev_data )
    {
        // The AI state chosen on one client is copied wholesale, including the think target and
        // the act-end flag, so every client runs the same action and EX step.
        m_ai_think_timer = ev_data.ai_think_timer;
        m_ai_kyori_type = ev_data.ai_kyori_type;
        m_ai_act_no = ev_data.ai_act_no;
        m_ai_ex_play = ev_data.ai_ex_play;
        m_ai_ex_no = ev_data.ai_ex_no;
        m_ai_ex_play_idx = ev_data.ai_ex_play_idx;
        m_ai_ex_counter = ev_data.ai_ex_counter;
        m_think_player_id = ev_data.think_player_id;
        m_ai_act_end = ev_data.ai_act_end;
        m_ai_hp_action = ev_data.ai_hp_action;

        // During an EX sequence, the current step's motion is queued as warikomi, so it starts at
        // the next allowed point; a negative action queues nothing.
        if( m_ai_ex_play == ACT_EX_PLAY_STATE.PLAY )
        {
            ActAiEnbData endata = ActLoadData.GetActEnemyBossAiData( (ACT_ENB_AI)m_ai );
            ActAiExData ex_data = ActLoadData.GetActEnemyBossAiExData( endata.ex_id[m_ai_ex_no] );
            int motid = ex_data.action_data[m_ai_ex_play_idx].action;

            if( motid >= 0 )
            {
                SetWarikomiMotionState( (ACT_MOTION_ENB_STATE)motid );
            }
        }
    }

    //========================================
	/*!
	 * @brief  ダメージイベント
	 * @date    2013.08.18
	 */
    //========================================
    public void Event_DAMAGE_BOSS( ActEventBase ev_base, ActEvent_DAMAGE_BOSS ev_data )
    {
        // The part index and, for player attackers, the attacker index are range-checked before
        // any array is touched; an out-of-range event is ignored.
        if( ev_data.damage_parts < 0 || ev_data.damage_parts >= m_parts_damage.Length )
        {
            return;
        }
        if( ev_data.damage_chara_type == ACT_CHARA_TYPE.PLAYER &&
            ( ev_data.damage_chara_idx < 0 || ev_data.damage_chara_idx >= m_raid_damage.Length ) )
        {
            return;
        }

        ActAttackData atkdata = CActCharaBase.GetActAttackData( ev_data.damage_chara_type, ev_data.attack_char_id );
        ActAttackHitData atkhit = CActCharaBase.GetActAttackHitData( ev_data.damage_chara_type, ev_data.attack_hit_id );
        ActAiEnbData endata = ActLoadData.GetActEnemyBossAiData( (ACT_ENB_AI)m_ai );

        // The hit is recorded against the attacker even for a MISS.
        SetDamageUniq( atkdata, atkhit, ev_data.damage_chara_type, ev_data.damage_chara_idx, ev_data.attack_uniq );

        if( ev_data.damage_type == ACT_DAMAGE_TYPE.MISS )
        {
            //ダメージなし
        }
        else
        {
            // Damage is the sent base plus the sent random part, so every client applies the same
            // number. A fire enchant multiplies it by the ENC_FIRE table value: 100 at 1.2 gives
            // 120.
            int damage_calc = ev_data.damage + ev_data.damage_rand;

            if( ev_data.enchant_hit == ACT_BUKI_ENC.FIRE )
            {
                ActStatusChangeData data = ActLoadData.GetActStatusChangeData( ACT_STATUS_CHANGE.ENC_FIRE );
                if( data != null )
                {
                    damage_calc = (int)(damage_calc * data.val);
                }

            }
            
            m_hp -= (damage_calc);
            // HP stays within 0 and the scaled maximum.
            m_hp = ActDef.Clampi( m_hp, 0, m_param.hp );

            m_parts_damage[ev_data.damage_parts] += damage_calc;

            // Player damage is tallied per player for raid HP recalculation; damage from other
            // sources goes to the shared total.
            if( ev_data.damage_chara_type == ACT_CHARA_TYPE.PLAYER )
            {
                m_raid_damage[ev_data.damage_chara_idx] += damage_calc;
            }
            else
            {
                m_raid_etc_damage += damage_calc;
            }

            // Debug setting 2 refills HP after each hit, after the damage has been tallied.
            if( ActMain.DBGPRM.DEBUG_ENEMY_MUTEKI == 2 )
            {
                m_hp = m_param.hp;
            }

            if( m_damage_kaihi > 0 )
            {
                m_damage_kaihi_damage += damage_calc;
            }

            // ダメージ数表示
            ActMain.m_ui.SetDamage( m_model.GetNodePos( ACT_NODE.HARA ), damage_calc, false, ev_data.damage_type );

            // mot_stop is in frames at 30 per second, so 6 frames passes 0.2 seconds to
            // SetHitStop.
            SetHitStop( (atkhit.mot_stop + ActMain.DBGPRM.HIT_ADD_MOT_STOP) / 30.0f, ev_data.damage_chara_type, ev_data.damage_chara_idx );

            if( m_index == ActDef.m_self_id )
            {
                ActMain.m_camera.Shake( atkhit.shake );
            }

            // 状態異常変更後
            EndStatusChangeType( ACT_ST_SPECIAL.SLEEP );
            m_st_change_time[(int)ACT_STATUS_CHANGE_WORLD.MOT_STOP] = 0;

            //状態異常取得
            byte[] bytestates = new byte[10];
            // Each byte is 1 when the sender's CalcStParam judged that status triggered;
            // special_state is true if any of the ten did.
            bytestates[0] = ev_data.st_param_stagger;
            bytestates[1] = ev_data.st_param_poison;
            bytestates[2] = ev_data.st_param_flinch;
            bytestates[3] = ev_data.st_param_paralysis;
            bytestates[4] = ev_data.st_param_freeze;
            bytestates[5] = ev_data.st_param_stun;
            bytestates[6] = ev_data.st_param_sleep;
            bytestates[7] = ev_data.st_param_burn;
            bytestates[8] = ev_data.st_param_kb;
            bytestates[9] = ev_data.st_param_curse;
            bool special_state = false;
            for( int i=0; i<10; ++i )
            {
                if( bytestates[i] == 1 )
                {
                    special_state = true;
                }
            }

            //--生きている場合
            if( m_hp > 0 )
            {
                //ダメージ値：残り
                bool skill_zan = false;
                float zan_val = 0.0f;

                //ダメージ値：計算
                int[] dmg_calc = new int[10];
                float[] dmg_skill_rate = new float[10];

                // For each of the ten status kinds, the attack's build-up value is scaled by the
                // attacker's skill rate. A triggered kind is passed as both type and source; an
                // untriggered one only adds build-up under NONE.
                for( int i=0; i<10; ++i )
                {
                    dmg_calc[i] = CActCharaBase.CalcAttackStParamVal(  m_chara_type, (ACT_ST_PARAM)i, ev_data.damage_chara_type, ev_data.damage_chara_idx, atkhit );

                    dmg_skill_rate[i] = 1.0f;
                    if( ev_data.damage_chara_type == ACT_CHARA_TYPE.PLAYER )
                    {
                        if( ev_data.damage_chara_idx >= 0 && ev_data.skill_id != ACT_PL_SKILL.NONE )
                        {
                            ACT_SKILL_STOCK skill_stock = ActMain.m_player[ev_data.damage_chara_idx].GetSkillID2StockID( ev_data.skill_id );
                            ACT_SKILL_NUM_TYPE skill_num = ActMain.m_player[ev_data.damage_chara_idx].m_skill_num_type[(int)skill_stock];
                            int skill_eft = 100;
                            ActPlayerSkillData skilldata = ActLoadData.GetActPlayerSkillData( ev_data.skill_id );
                            // A skill aimed at ST_3 with a SEISUU number type passes its effect
                            // value on to SetStatusChange as the zan value.
                            if( skilldata.skill_change_tgt == ACT_SKILL_CHANGE_TGT.ST_3 )
                            {
                                if( ActMain.m_player[ev_data.damage_chara_idx].m_skill_num_type[(int)skill_stock] == ACT_SKILL_NUM_TYPE.SEISUU )
                                {
                                    skill_zan = true;
                                    zan_val = ActMain.m_player[ev_data.damage_chara_idx].m_skill_effect[(int)skill_stock];
                                }
                            }
                            skill_eft = ActMain.m_player[ev_data.damage_chara_idx].m_skill_effect[(int)skill_stock];
                            dmg_skill_rate[i] = CalcSkillChangeStParamRate( (ACT_ST_PARAM)i,
                                skilldata.skill_change_tgt, skill_num,
                                skill_eft );
                        }
                    }
                    dmg_calc[i] = (int)(dmg_calc[i] * dmg_skill_rate[i]);
                                        
                    if( bytestates[i] == 1 )
                    {
                        SetStParam( (ACT_ST_PARAM)i, (ACT_ST_PARAM)i, dmg_calc[i] );
                    }
                    else
                    {
                        SetStParam( ACT_ST_PARAM.NONE, (ACT_ST_PARAM)i, dmg_calc[i] );
                    }
                }

                SetStatusChange( atkhit.status_change, ev_data.damage_chara_type, 1.0f, skill_zan, zan_val );

                // Chance build-up is skipped when the sender flagged the boss as already in a
                // chance or down motion, so a boss cannot chain chance motions.
                if( !ev_data.chance_damage_off )
                {
                    //--状態異常：チャンスタイム
                    for( int ch=0; ch<ACT_CHANCE_BOSS_COUNT; ++ch )
                    {
                        for( int i=0; i<10; ++i )
                        {
                            // Status build-up counts toward a chance slot when the status maps to
                            // that slot's chance id.
                            ACT_CHANCE_BOSS_ID chanceid = ChangeStatus2ChanceId( (ACT_ST_PARAM)i );
                            if( chanceid == endata.chance[ch].chance_id )
                            {
                                m_chance_boss_damage[ch] += dmg_calc[i];
                            }
                        }
                    }

                    //--属性値（弱点属性）：チャンスタイム
                    for( int ch=0; ch<ACT_CHANCE_BOSS_COUNT; ++ch )
                    {
                        for( int i=0; i<4; ++i )
                        {
                            ACT_CHANCE_BOSS_ID chanceid = ChangeAttribute2ChanceId( (ACT_ATTRIBUTE)i );
                            if( chanceid == endata.chance[ch].chance_id )
                            {
                                // Attribute build-up is the attack's value for that attribute plus
                                // the player's own add_val, reduced by the boss's weakness
                                // percent: weakness 20 with 50 points adds (1 - 0.2) * 50 = 40.
                                float attri_val = 0;
                                float week_val = 0;

                                if( atkhit.attri == (ACT_ATTRIBUTE)i )
                                {
                                    attri_val += atkhit.attri_val;
                                }
                                if( ev_data.damage_chara_type == ACT_CHARA_TYPE.PLAYER )
                                {
                                    attri_val += (float)(ActMain.m_player[ev_data.damage_chara_idx].m_slot_data.attribute.add_val[i]);
                                }
                                if( attri_val > 0.0f )
                                {
                                    week_val += m_slot_data.attribute.week_val[i];
                                    m_chance_boss_damage[ch] += (int)((1.0f - week_val * 0.01f) * attri_val);
                                }
                            }
                        }
                    }
                }
            }

            //--ダメージ時 クリティカル文字表示
            if( ev_data.damage_type == ACT_DAMAGE_TYPE.CRITICAL || ev_data.damage_type == ACT_DAMAGE_TYPE.SPECIAL )
            {
                ActMain.m_ui.SetStatusChangeMoji( m_model.m_pos, ACT_STATUS_CHANGE_MOJI.CRITICAL );
            }

            //--アーマー
            bool s_armor = ev_data.s_armor;
            if( s_armor )
            {
                // Armour from the sender holds only against attacks whose guard_mukou is WK, and
                // only when no status triggered and no debug status is forced.
                if( atkdata.guard_mukou != ACT_GUARD_MUKOU.WK )
                {
                    s_armor = false;
                }
                else if( special_state || ActMain.DBGPRM.HIT_FORCE_ST_PARAM != ACT_ST_PARAM.NONE )
                {
                    s_armor = false;
                }
            }

            if( s_armor )
            {
                //--死亡
                if( m_hp <= 0 )
                {
                    // An ordinary boss dies locally. A raid boss instead broadcasts its readiness
                    // and waits until every player has confirmed, through IsDeadOk in Exec.
                    bool raid_boss = IsRaidBoss();
                    if( raid_boss == false )
                    {
                        DamageDead();
                    }
                    else
                    {
                        SetRaidDeadOk();
                    }
                }
            }
            else
            {
                //--ボスのダメージやられ
                m_st_change_time[(byte)ACT_STATUS_CHANGE_WORLD.TIME_STOP] = atkhit.mot_stop;
                if( m_hp <= 0 )
                {
                    bool raid_boss = IsRaidBoss();
                    if( raid_boss == false )
                    {
                        DamageDead();
                    }
                    else
                    {
                        SetRaidDeadOk();
                    }
                }
                else
                {
                    // A return value of 1 from the subclass's damage motion clears the boss's
                    // projectiles, effects and camera addition, since the interrupted attack
                    // should leave nothing running.
                    if( SetDamageYarareBossMotion( ev_base, ev_data ) == 1 )
                    {
                        CActFlyManager.ClearFlyData( ACT_CHARA_TYPE.ENEMY_BOSS, m_index );
                        ClearEffectPlay();
                        ActMain.m_camera.ResetAddCamera( ACT_CHARA_TYPE.ENEMY_BOSS, m_index );
                    }

                    {
                        ActMotionEnemyBossData sttmotdata = ActLoadData.GetActMotionEnemyBossData( ACT_MOTION_ENB_STATE.STUN_ST );
                        ActMotionEnemyBossData nbmotdata = ActLoadData.GetActMotionEnemyBossData( ACT_MOTION_ENB_STATE.NUMB_ST );

                        //--特殊モーション
                        if( ev_data.st_param_paralysis == 1 || ActMain.DBGPRM.HIT_FORCE_ST_PARAM == ACT_ST_PARAM.PARALYSIS )
                        {
                            // Paralysis forces NUMB_ST, and stun or sleep force STUN_ST. Each
                            // applies only if this job has that motion and the boss is not already
                            // in a down motion, and paralysis is checked before stun.
                            if( nbmotdata.mot_id[m_job] != ACT_MOT_ID.NONE && IsYarareMotion() == false )
                            {
                                SetForceActMotionState( ACT_MOTION_ENB_STATE.NUMB_ST );
                                CActFlyManager.ClearFlyData( ACT_CHARA_TYPE.ENEMY_BOSS, m_index );
                                ClearEffectPlay();
                                ActMain.m_camera.ResetAddCamera( ACT_CHARA_TYPE.ENEMY_BOSS, m_index );
                            }
                        }
                        else if( ev_data.st_param_stun == 1 || ActMain.DBGPRM.HIT_FORCE_ST_PARAM == ACT_ST_PARAM.STUN )
                        {
                            if( sttmotdata.mot_id[m_job] != ACT_MOT_ID.NONE && IsYarareMotion() == false )
                            {
                                SetForceActMotionState( ACT_MOTION_ENB_STATE.STUN_ST );
                                CActFlyManager.ClearFlyData( ACT_CHARA_TYPE.ENEMY_BOSS, m_index );
                                ClearEffectPlay();
                                ActMain.m_camera.ResetAddCamera( ACT_CHARA_TYPE.ENEMY_BOSS, m_index );
                            }
                        }
                        else if( ev_data.st_param_sleep == 1 || ActMain.DBGPRM.HIT_FORCE_ST_PARAM == ACT_ST_PARAM.SLEEP )
                        {
                            if( sttmotdata.mot_id[m_job] != ACT_MOT_ID.NONE && IsYarareMotion() == false )
                            {
                                SetForceActMotionState( ACT_MOTION_ENB_STATE.STUN_ST );
                                CActFlyManager.ClearFlyData( ACT_CHARA_TYPE.ENEMY_BOSS, m_index );
                                ClearEffectPlay();
                                ActMain.m_camera.ResetAddCamera( ACT_CHARA_TYPE.ENEMY_BOSS, m_index );
                            }
                        }

                        for( int i=0; i<ACT_CHANCE_BOSS_COUNT; ++i )
                        {
                            if( endata.chance[i].chance_id != ACT_CHANCE_BOSS_ID.NONE )
                            {
                                // A filled chance slot is emptied even when its motion cannot
                                // start now. Its loop count is still set, which keeps
                                // CalcActMotionChangeBefore from ending the down motion early.
                                if( m_chance_boss_damage[i] >= endata.chance[i].val )
                                {
                                    m_chance_boss_damage[i] = 0;
                                    if( endata.chance[i].yarare_mot_state != ACT_MOTION_ENB_STATE.NONE )
                                    {
                                        if( IsYarareMotion() == false )
                                        {
                                            SetForceActMotionState( endata.chance[i].yarare_mot_state );
                                            CActFlyManager.ClearFlyData( ACT_CHARA_TYPE.ENEMY_BOSS, m_index );
                                            ClearEffectPlay();
                                            ActMain.m_camera.ResetAddCamera( ACT_CHARA_TYPE.ENEMY_BOSS, m_index );
                                        }
                                        m_yarare_loop_count = endata.chance[i].loop_count;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            ActEnemyBossData me_data = ActLoadData.GetActEnemyBossData( (ACT_ENB_JOB)m_job );
            Vector3 calc_pos = Vector3.zero;
            // The damage effect plays only when the hit part defines a node; which node is passed
            // depends on whether atkhit.node is zero.
            if( me_data.hit[ev_data.damage_parts].node != ACT_NODE.NONE )
            {
                if( (int)atkhit.node == 0 )
                {
                    SetEffectPlay( (int)(atkhit.damage_eff), ev_data.damage_chara_type, CActCharaBase.ACT_MOT_EFF_PLAY_ALL_OK, calc_pos, atkhit.node );
                }
                else
                {
                    SetEffectPlay( (int)(atkhit.damage_eff), ev_data.damage_chara_type, CActCharaBase.ACT_MOT_EFF_PLAY_ALL_OK, calc_pos, me_data.hit[ev_data.damage_parts].node );
                }
            }

            //--被弾、会心SE
            if( atkdata.hit_se != ACT_SE_ID.NONE )
            {
                // A critical or special hit with the STAGGER_BLOW damage type plays SE_251 in
                // place of the attack's hit SE; every other case plays hit_se.
                if( ev_data.damage_type == ACT_DAMAGE_TYPE.CRITICAL || ev_data.damage_type == ACT_DAMAGE_TYPE.SPECIAL )
                {
                    if( atkhit.at_damage_type == ACT_AT_DAMAGE_TYPE.STAGGER_BLOW )
                    {
                        ActDef.SOUND_PlaySE( ACT_SE_ID.SE_251, m_model.m_mdl.transform.position );
                    }
					else
					{
                        ActDef.SOUND_PlaySE(atkdata.hit_se,m_model.m_mdl.transform.position);
					}
                }
				else
				{
                    ActDef.SOUND_PlaySE(atkdata.hit_se,m_model.m_mdl.transform.position);
				}
            }

            // Every non-miss hit is passed to SetIkari with the attacker index.
            ActMain.SetIkari( ACT_CHARA_TYPE.ENEMY_BOSS, m_index, ev_data.damage_chara_idx, atkdata );
        }
    }

    //========================================
    /*!
	 * @brief ダメージで死亡
	 * @date    2013.10.15
	 */
    //========================================
    public void DamageDead()
    {
        // The guard makes repeated kills harmless. DEAD still goes through the prio check of
        // SetActMotionState, so it takes effect only if its prio is at least the current motion's.
        if( m_motion_state != (int)ACT_MOTION_ENB_STATE.DEAD )
        {
            m_speedv.y = 0.0f;
            m_air = 0;
            ClearEffectPlay();
            SetActMotionState( ACT_MOTION_ENB_STATE.DEAD );
            CActFlyManager.ClearFlyData( ACT_CHARA_TYPE.ENEMY_BOSS, m_index );
            ActMain.m_camera.ResetAddCamera( ACT_CHARA_TYPE.ENEMY, m_index );
            // Only boss index 0 ends the stage: all enemies die, the dead camera is placed, the
            // boss-dead flag is set and any pending summon is cancelled.
            if( m_index == 0 )
            {
                ActMain.m_ui.Set2dOff();
                ActMain.EnemyAllDeath();

                SetForceBossDeadCamera();
                ActMain.m_boss_dead_muteki = true;

                m_shoukan_timer = 0;
                m_shoukan_idx = -1;
            }
        }
    }

    //========================================
    /*!
	 * @brief ダメージで逃げる
	 * @date    2017.01.15
	 */
    //========================================
    public void RaidLeave()
    {
        // Mirrors DamageDead with LEAVE and the leave camera, but does not kill the other enemies.
        if( m_motion_state != (int)ACT_MOTION_ENB_STATE.LEAVE )
        {
            m_speedv.y = 0.0f;
            m_air = 0;
            ClearEffectPlay();
            SetActMotionState( ACT_MOTION_ENB_STATE.LEAVE );
            CActFlyManager.ClearFlyData( ACT_CHARA_TYPE.ENEMY_BOSS, m_index );
            ActMain.m_camera.ResetAddCamera( ACT_CHARA_TYPE.ENEMY, m_index );
            // Only boss index 0 turns off the 2D UI, places the leave camera and cancels pending
            // summons.
            if( m_index == 0 )
            {
                ActMain.m_ui.Set2dOff();
                SetForceBossLeaveCamera();
                ActMain.m_boss_dead_muteki = true;

                m_shoukan_timer = 0;
                m_shoukan_idx = -1;
            }
        }
    }

    //========================================
    /*!
	 * @brief レイドボスか
	 * @date    2015.05.30
	 */
    //========================================
    public bool IsRaidBoss()
    {
        bool ret = ActMain.m_is_raid_boss;
        return ret;
    }

    //========================================
    /*!
	 * @brief 倒して良いフラグチェック
	 * @date    2015.05.30
	 */
    //========================================
    public bool IsDeadOk()
    {
        // Outside raids this is false, so CheckRaidDead never kills. In a raid, each present
        // player whose m_setudan_end entry is 0 must have confirmed; players with a nonzero entry
        // are not waited for.
        bool dead = false;
        bool raid_boss = IsRaidBoss();
        if( raid_boss )
        {
            dead = true;
            for( int i = 0;i < 4;++i )
            {
                if( ActMain.m_player[i] != null )
                {
                    if( ActMain.m_setudan_end[i] == 0 )
                    {
                        if( !m_dead_ok[i] )
                        {
                            dead = false;
                            break;
                        }
                    }
                }
            }
        }
        return dead;
    }

    //========================================
    /*!
	 * @brief 敵死亡フラグON
	 * @date    2015.05.30
	 */
    //========================================
    public void Event_RAID_DEAD_OK( ActEventBase ev_base, ActEvent_RAID_DEAD_OK ev_data )
    {
        if( ev_base.send_player_id < 0 || ev_base.send_player_id >= m_dead_ok.Length )
        {
            return;
        }
        // The sender's confirmation is recorded; ids outside the array are dropped above.
        m_dead_ok[ev_base.send_player_id] = true;
    }

    //========================================
    /*!
	 * @brief 倒したOKチェック
	 * @date    2015.05.30
	 */
    //========================================
    public void CheckRaidDead()
    {
        bool dead = IsDeadOk();
        // The m_exist check stops a finished boss from entering DamageDead again each frame.
        if( dead && m_exist != ACT_EXIST.END )
        {
            DamageDead();
        }
    }

    //========================================
    /*!
	 * @brief 全プレイヤーに敵死亡フラグ送信
	 * @date    2015.05.30
	 */
    //========================================
    public void SetRaidDeadOk()
    {
        // All confirmations are cleared before broadcasting, then the local one is set through the
        // handler, so only confirmations sent after this point count.
        for( int i = 0;i < 4;++i )
        {
            m_dead_ok[i] = false;
        }
        ActEventBase ev_base;
        ev_base = new ActEventBase();
        ev_base.id = ACT_EVENT.RAID_DEAD_OK;
        ev_base.flag = ACT_EVENT_FLAG.SEND;
        ev_base.send_player_id = ActDef.m_self_id;

        int size = CActEventMgr.s_act_event_size_tbl[(byte)ev_base.id];
        IntPtr event_data = Marshal.AllocHGlobal( size );

        ActEvent_RAID_DEAD_OK ev_data = new ActEvent_RAID_DEAD_OK();
        ev_data.chara_idx = m_index;

        Marshal.StructureToPtr( ev_data, event_data, false );
        CActEventMgr.PushEvent( ev_base, event_data );
        if( event_data != IntPtr.Zero ) Marshal.FreeHGlobal( event_data );
        Event_RAID_DEAD_OK( ev_base, ev_data );
    }

    //========================================
    /*!
	 * @brief レイドボスHP再計算
	 * @date    2015.05.30
	 */
    //========================================
    public void RecalcRaidBossHP( bool[] _is_disconnect )
    {
        // HP is rebuilt from the raid's starting HP minus tallied damage. A disconnected player's
        // damage counts only if that player reached game over with an m_setudan_end entry of 0.
        // For example: 100000 start, damages 20000, 5000 (disconnected, not counted), 10000 and 0,
        // plus 1000 other, gives 69000. The result is not capped at the maximum.
        int hp = (int)ActDef.act_load_param.raid_boss.hp;
        for( int i = 0;i < 4;++i )
        {
            //切断していないか
            if( !_is_disconnect[i] || (ActMain.m_game_over[i] == 1  && ActMain.m_setudan_end[i] == 0) )
            {
                hp -= m_raid_damage[i];
            }
        }
        hp -= m_raid_etc_damage;
        m_hp = hp;
        if( m_hp <= 0 )
        {
            DamageDead();
        }
    }

    //========================================
	/*!
	 * @brief ターゲット変更
	 * @date    2013.08.18
	 */
    //========================================
    public void Event_CHANGE_TGT( ActEvent_CHANGE_TGT ev_data )
    {
        // Every client resets the whole handshake, the requests, the watchdog and the AI sequence,
        // so all start the next action from the same state with the new target.
        if( IsCalc() )
        {
            //--変更
            SetTargetPlayerID( ev_data.player_idx, false );
            if( m_tgt_player_id == -1 )
            {
                ActDef.DEBUG_BREAK();
                // If SetTargetPlayerID leaves no target, the first active player is used.
                m_tgt_player_id = CalcTgtPlayerIdx();
            }

            //--攻撃同期OKデータの初期化
            for( int i=0; i<4; ++i )
            {
                m_sync_attack_ok[i] = 0;
                m_sync_attack_end_ok[i] = 0;
            }
            m_sync_attack_state = ACT_SYNC_ATTACK_STATE.NONE;

            //--マニピュレートリクエストの初期化
            m_mani_move_req.Init();
            m_mani_attack_req.Init();

            //--スキップリクエストの初期化
            for( int i=0; i<4; ++i )
            {
                m_no_event_skip_flag[i] = 0;
                m_no_event_pl_timer[i] = 0.0f;
            }
            m_no_event_force_step_flag = 0;

            //--AIシーケンスをリセット
            m_ai_hp_action = 0;	// HP探索用
            m_ai_think_timer = 0;
            m_ai_kyori_type = ACT_AI_KYORI_TYPE.CLOSE;
            m_ai_act_no = 0;
            m_ai_ex_play = ACT_EX_PLAY_STATE.NONE;
            m_ai_ex_no = 0;
            m_ai_ex_play_idx = 0;
            m_ai_ex_counter = 0;
            m_ai_act_end = 0;
        }
    }

    //========================================
	/*!
	 * @brief ターゲット変更予約
	 * @date    2013.08.18
	 */
    //========================================
    public void Event_CHANGE_TGT_YOYAKU( ActEvent_CHANGE_TGT_YOYAKU ev_data )
    {
        if( IsCalc() )
        {
            // Only the client whose player id is the current target, and only while no attack is
            // in sync, performs the change. It locks the state, broadcasts CHANGE_TGT and applies
            // it locally, so one client decides for all.
            if( m_tgt_player_id == ActDef.m_self_id )
            {
                if( m_sync_attack_state == ACT_SYNC_ATTACK_STATE.NONE )
                {
                    //--リセット中
                    m_sync_attack_state = ACT_SYNC_ATTACK_STATE.TGT_CHANGE_LOCK;

                    ActEventBase ev_base;
                    ev_base = new ActEventBase();
                    ev_base.id = ACT_EVENT.CHANGE_TGT;
                    ev_base.flag = ACT_EVENT_FLAG.SEND;
                    ev_base.send_player_id = ActDef.m_self_id;

                    int size = CActEventMgr.s_act_event_size_tbl[(byte)ev_base.id];
                    IntPtr event_data = Marshal.AllocHGlobal( size );

                    ActEvent_CHANGE_TGT ev_data2 = new ActEvent_CHANGE_TGT();
                    ev_data2.chara_type = ACT_CHARA_TYPE.ENEMY_BOSS;
                    ev_data2.chara_idx = m_index;
                    ev_data2.player_idx = ev_data.player_idx;

                    Marshal.StructureToPtr( ev_data2, event_data, false );
                    CActEventMgr.PushEvent( ev_base, event_data );
                    if( event_data != IntPtr.Zero ) Marshal.FreeHGlobal( event_data );

                    Event_CHANGE_TGT( ev_data2 );
                }
            }
        }
    }

    //========================================
	/*!
	 * @brief 敵の死亡
	 * @date    2013.08.18
	 */
    //========================================
    public virtual void Event_DEAD( ActEvent_DEAD ev_data )
    {
        // The boss is finalised: effects end, m_exist becomes END (which stops CheckRaidDead) and
        // both body and shadow renderers are hidden.
        EndEffectPlayAll();

        m_exist = ACT_EXIST.END;

        //--モデル無効化
        m_model.m_renderer.enabled = false;
        m_model_shadow.m_renderer.enabled = false;
        m_shadow_off = true;
    }

    //========================================
	/*!
	 * @brief 敵の逃げ
	 * @date    2017.01.15
	 */
    //========================================
    public virtual void Event_LEAVE()
    {
        EndEffectPlayAll();

        m_exist = ACT_EXIST.END;

        //--モデル無効化
        m_model.m_renderer.enabled = false;
        m_model_shadow.m_renderer.enabled = false;
        m_shadow_off = true;
    }

    //========================================
	/*!
	 * @brief 怒りイベント
	 * @date    2013.08.18
	 */
    //========================================
    public void Event_IKARI( ActEvent_IKARI ev_data )
    {
        // A player index outside 0..3 is ignored before m_ikari is touched.
        if( ev_data.player_idx < 0 || ev_data.player_idx >= 4 )
        {
            return;
        }
        if( IsCalc() )
        {
            m_ikari[ev_data.player_idx] += ev_data.ikari;

            //--ターゲット変更
            int tgt_idx = -1;
            int ikari = 0;
            // The new target is the counted player with the most ikari, and ties go to the later
            // index because of <=. For ikari 30, 50, 50, 10, index 2 wins. The first counted
            // player is always taken as a starting point.
            for( int i=0; i<4; ++i )
            {
                if( ActMain.m_player[i] != null )
                {
                    if( ActMain.m_player[i].IsCalc() || ActMain.m_player[i].IsCalc_dead_wait() )
                    {
                        if( ikari <= m_ikari[i] || tgt_idx == -1 )
                        {
                            ikari = m_ikari[i];
                            tgt_idx = i;
                        }
                    }
                }
            }

            if( m_tgt_player_id != tgt_idx )
            {
                if( m_tgt_player_id == -1 )
                {
                    ActDef.DEBUG_BREAK();
                    m_tgt_player_id = CalcTgtPlayerIdx();
                }

                // A different leader leads to a change request only when no attack is mid-sync.
                // The request is broadcast and applied locally, and only the current target's
                // client turns it into CHANGE_TGT.
                if( m_sync_attack_state == ACT_SYNC_ATTACK_STATE.NONE )
                {
                    //--リセット予約
                    ActEventBase ev_base;
                    ev_base = new ActEventBase();
                    ev_base.id = ACT_EVENT.CHANGE_TGT_YOYAKU;
                    ev_base.flag = ACT_EVENT_FLAG.SEND;
                    ev_base.send_player_id = ActDef.m_self_id;


                    int size = CActEventMgr.s_act_event_size_tbl[(byte)ev_base.id];
                    IntPtr event_data = Marshal.AllocHGlobal( size );

                    ActEvent_CHANGE_TGT_YOYAKU ev_data2 = new ActEvent_CHANGE_TGT_YOYAKU();
                    ev_data2.chara_type = ACT_CHARA_TYPE.ENEMY_BOSS;
                    ev_data2.chara_idx = m_index;
                    ev_data2.player_idx = tgt_idx;

                    Marshal.StructureToPtr( ev_data2, event_data, false );
                    CActEventMgr.PushEvent( ev_base, event_data );
                    if( event_data != IntPtr.Zero ) Marshal.FreeHGlobal( event_data );

                    Event_CHANGE_TGT_YOYAKU( ev_data2 );
                }
            }
        }
    }

    //========================================
	/*!
	 * @brief ダメージを受けるかどうかを判定
	 * @date    2013.08.18
	 */
    //========================================
    public bool IsDamage( ACT_CHARA_TYPE chara_type, int ch_idx, int attack_uniq, int at_id, ActAttackHitData hit_data )
    {
        bool ret = false;

        //--無敵状態
        ActMotionEnemyBossData motdata = ActLoadData.GetActMotionEnemyBossData( (ACT_MOTION_ENB_STATE)m_motion_state );
        // Invincibility comes from the motion's muteki window (same -2/-3 rules as ExecManiMove)
        // or an active REC_MUTEKI timer. A hit whose damage_hit is MUTEKI ignores both, but
        // m_muteki_flag below overrides even that.
        int muteki_s = motdata.parts[m_job].muteki_s;
        int muteki_e = motdata.parts[m_job].muteki_e;
        bool muteki = false;
        float cur_frame = m_model.GetMotionFrame();
        if( muteki_s == -2 && muteki_e == -3 )
        {
            muteki = true;
        }
        else if( muteki_s == -2 && muteki_e >= 0 )
        {
            if( cur_frame <= muteki_e ) muteki = true;
        }
        else if( muteki_e == -3 && muteki_s >= 0 )
        {
            if( cur_frame >= muteki_s ) muteki = true;
        }
        else if( muteki_s <= cur_frame && cur_frame <= muteki_e && muteki_s >= 0 && muteki_e >= 0 )
        {
            muteki = true;
        }
        if( m_st_change_time[(int)ACT_STATUS_CHANGE_WORLD.REC_MUTEKI] > 0 )
        {
            muteki = true;
        }
        if( hit_data != null )
        {
            if( hit_data.damage_hit == ACT_DAMAGE_HIT.MUTEKI )
            {
                muteki = false;
            }
        }

        //--引き受け
        if( m_muteki_flag == true )
        {
            muteki = true;
        }

        //--無敵（DEBUG）
        if( ActMain.DBGPRM.DEBUG_ENEMY_MUTEKI == 1 )
        {
            // Debug setting 1 only refills HP here; it does not block the hit.
            m_hp = m_param.hp;
        }

        if( !muteki )
        {
            // Each attacker slot holds the last attack_uniq, a hit count and a cooldown. A new
            // uniq needs only the cooldown at zero. The same uniq also needs the count below the
            // attack's hit_count, so with hit_count 3 a fourth contact from one swing is refused.
            switch( chara_type )
            {
            case ACT_CHARA_TYPE.PLAYER:
                {
                    ActAttackData atkdata;
                    atkdata = ActLoadData.GetActAttackPlayerData( (ACT_ATTACK_PL)at_id );
                    if( m_damage_pl[ch_idx].attack_uniq != attack_uniq )
                    {
                        if( m_damage_pl[ch_idx].timer <= 0 )
                        {
                            ret = true;
                        }
                    }
                    else
                    {
                        //--一度あたった場合
                        if( m_damage_pl[ch_idx].count < atkdata.hit_count && m_damage_pl[ch_idx].timer <= 0 )
                        {
                            ret = true;
                        }
                    }
                } break;
            case ACT_CHARA_TYPE.ENEMY:
                {
                    ActAttackData atkdata;
                    atkdata = ActLoadData.GetActAttackEnemyData( (ACT_ATTACK_EN)at_id );
                    if( m_damage_en[ch_idx].attack_uniq != attack_uniq )
                    {
                        if( m_damage_en[ch_idx].timer <= 0 )
                        {
                            ret = true;
                        }
                    }
                    else
                    {
                        //--一度あたった場合
                        if( m_damage_en[ch_idx].count < atkdata.hit_count && m_damage_en[ch_idx].timer <= 0 )
                        {
                            ret = true;
                        }
                    }
                } break;
            case ACT_CHARA_TYPE.ENEMY_BOSS:
                {
                    ActAttackData atkdata;
                    atkdata = ActLoadData.GetActAttackEnemyBossData( (ACT_ATTACK_ENB)at_id );
                    if( m_damage_enb[ch_idx].attack_uniq != attack_uniq )
                    {
                        if( m_damage_enb[ch_idx].timer <= 0 )
                        {
                            ret = true;
                        }
                    }
                    else
                    {
                        //--一度あたった場合
                        if( m_damage_enb[ch_idx].count < atkdata.hit_count && m_damage_enb[ch_idx].timer <= 0 )
                        {
                            ret = true;
                        }
                    }
                } break;
            case ACT_CHARA_TYPE.MY_ENEMY_BOSS:
                {
                    ActAttackData atkdata;
                    atkdata = ActLoadData.GetActAttackEnemyBossData( (ACT_ATTACK_ENB)at_id );
                    // Self-inflicted status damage uses the single m_damage_my record instead of
                    // an indexed array.
                    if( m_damage_my.attack_uniq != attack_uniq )
                    {
                        if( m_damage_my.timer <= 0 )
                        {
                            ret = true;
                        }
                    }
                    else
                    {
                        //--一度あたった場合
                        if( m_damage_my.count < atkdata.hit_count && m_damage_my.timer <= 0 )
                        {
                            ret = true;
                        }
                    }
                } break;
            default:
                ActDef.DEBUG_BREAK();
                break;
            }
        }
        return ret;
    }

    //========================================
	/*!
	 * @brief 被プレイヤー
	 * @date    2013.08.18
	 */
    //========================================
    public bool IsDamage( int _index_character, int _num_unique_attack, ACT_ATTACK_PL _enum_attack, ActAttackHitData _attack_hit_data )
    {
        // The enum overloads pass the attack id as a short through the generic check.
        return IsDamage( ACT_CHARA_TYPE.PLAYER, _index_character, _num_unique_attack, (short)_enum_attack, _attack_hit_data );
    }

    //========================================
	/*!
	 * @brief 被エネミー
	 * @date    2013.08.18
	 */
    //========================================
    public bool IsDamage( int _index_character, int _num_unique_attack, ACT_ATTACK_EN _enum_attack, ActAttackHitData _attack_hit_data )
    {
        return IsDamage( ACT_CHARA_TYPE.ENEMY, _index_character, _num_unique_attack, (short)_enum_attack, _attack_hit_data );
    }

    //========================================
	/*!
	 * @brief 被ボス
	 * @date    2013.08.18
	 */
    //========================================
    public bool IsDamage(int _index_character, int _num_unique_attack, ACT_ATTACK_ENB _enum_attack, ActAttackHitData _attack_hit_data)
    {
        return IsDamage(ACT_CHARA_TYPE.ENEMY_BOSS, _index_character, _num_unique_attack, (short)_enum_attack, _attack_hit_data);
    }

    //========================================
	/*!
	 * @brief ダメージ計算（各キャラ用）
	 * @date    2013.08.18
	 */
    //========================================
    public void SetDamage( ref ACT_DAMAGE_TYPE out_damage_type, ACT_CHARA_TYPE chara_type, int ch_idx,
                    int at_id, int hit_id, int attack_uniq, float rot_y, int damage_parts, ACT_SKILL_WAKU skill_waku, ACT_PL_SKILL skill_id )
    {
        //--イベント処理
        ActEventBase ev_base;
        // The full outcome is computed here, on the hitting client: damage, critical type, status
        // triggers and raid-kill flag. It is then sent and applied locally through
        // Event_DAMAGE_BOSS, which uses the carried numbers without computing them again.
        ev_base = new ActEventBase();
        ev_base.id = ACT_EVENT.DAMAGE_BOSS;
        ev_base.flag = ACT_EVENT_FLAG.SEND;
        ev_base.send_player_id = ActDef.m_self_id;
        ev_base.unique_id = 10;

        int size = CActEventMgr.s_act_event_size_tbl[(byte)ev_base.id];
        IntPtr event_data = Marshal.AllocHGlobal( size );

        ActEvent_DAMAGE_BOSS ev_data = new ActEvent_DAMAGE_BOSS();
        ev_data.chara_type = ACT_CHARA_TYPE.ENEMY_BOSS;
        ev_data.chara_idx = m_index;
        ev_data.damage_chara_type = chara_type;
        ev_data.damage_chara_idx = ch_idx;
        ev_data.attack_uniq = attack_uniq;
        ev_data.hukitobi_rot_y = rot_y;
        ev_data.attack_char_id = at_id;
        ev_data.attack_hit_id = hit_id;
        ev_data.damage_parts = damage_parts;
        ev_data.enchant_hit = ACT_BUKI_ENC.NONE;
        ev_data.buki_enc = ACT_BUKI_ENC.NONE;
        ev_data.damage_type = ACT_DAMAGE_TYPE.NORMAL;

        // Armour, front/back side and chance-off are sampled from the boss's state at the moment
        // of the hit.
        ev_data.s_armor = IsArmor();
        ev_data.fb_type = GetFrontBackType( m_rot_y, ev_data.hukitobi_rot_y );
        ev_data.chance_damage_off = IsChanceTimeYarareDamageOff();

        //--小数計算できた場合のダメージ
        ActAttackHitData hit_p = CActCharaBase.GetActAttackHitData( chara_type, ev_data.attack_hit_id );
        ActEnemyBossData ebdata = ActLoadData.GetActEnemyBossData( (ACT_ENB_JOB)m_job );

        float buff_rate = 1.0f;
        // The boss's own stats, buffs and slots form the defence side for every attacker type.
        ActDamageCalcDfData df_data = new ActDamageCalcDfData();
        df_data.param = m_param;
        df_data.buff_data = m_buff;
        df_data.slot_data = m_slot_data;

        //--ダメージ計算
        bool chance_damage_off = ev_data.chance_damage_off;
        ev_data.skill_id = ACT_PL_SKILL.NONE;
        switch( chara_type )
        {
        case ACT_CHARA_TYPE.PLAYER:
            {
                ev_data.enchant_hit = ActMain.m_player[ch_idx].CalcEnchantDamage();
                ev_data.buki_enc = ActMain.m_player[ch_idx].m_enc;
                ev_data.drain = (byte)ActMain.m_player[ch_idx].CalcDrainDanage();
                // A player's normal attacks add the base bust rate, and the BATU, SANKAKU and
                // SIKAKU skill slots add the extra rate; other slot values add nothing.
                if( skill_waku == ACT_SKILL_WAKU.NONE )
                {
                    buff_rate += ActMain.m_player[ch_idx].AddBaseBustRate();
                }
                else if( skill_waku == ACT_SKILL_WAKU.BATU
                    || skill_waku == ACT_SKILL_WAKU.SANKAKU
                    || skill_waku == ACT_SKILL_WAKU.SIKAKU )
                {
                    buff_rate += ActMain.m_player[ch_idx].AddExtraBustRate();
                }

                //--プレイヤーの適用buff、attirbuteを使用する
                ActDamageCalcAtData at_data = new ActDamageCalcAtData();
                at_data.param = ActMain.m_player[ch_idx].m_param;
                at_data.buff_data = ActMain.m_player[ch_idx].m_buff;
                at_data.slot_data = ActMain.m_player[ch_idx].m_slot_data;
                at_data.hit_data = hit_p;
                at_data.bust_rate = buff_rate;
                at_data.fb_type = ev_data.fb_type;
                at_data.hit_chara_type = chara_type;
                at_data.family = ebdata.family;
                at_data.hp_rcv = ActDef.act_load_param.player[ch_idx].hp_rcv;
                at_data.hit_id = hit_id;
                at_data.hp_auto = 0;
                // With a skill, its target, number type and effect join the attack data, and the
                // skill id is carried in the event for the status scaling in Event_DAMAGE_BOSS.
                if( skill_id != ACT_PL_SKILL.NONE )
                {
                    ACT_SKILL_STOCK skstock = ActMain.m_player[ch_idx].GetSkillID2StockID( skill_id );
                    ActPlayerSkillData skillData = ActLoadData.GetActPlayerSkillData( skill_id );
                    ev_data.skill_id = skill_id;
                    at_data.skill_change_tgt = skillData.skill_change_tgt;
                    at_data.skill_num_type = ActMain.m_player[ch_idx].m_skill_num_type[(int)skstock];
                    at_data.skill_effect = ActMain.m_player[ch_idx].m_skill_effect[(int)skstock];
                }
                CalcDamagePoint( ref ev_data.damage_type, ref ev_data.damage, ref ev_data.damage_rand,
                    at_data, df_data );
            } break;
        case ACT_CHARA_TYPE.ENEMY:
            {
                // Enemies and bosses attack with neutral skill fields, no HP recovery and the base
                // bust rate of 1.0.
                ActDamageCalcAtData at_data = new ActDamageCalcAtData();
                at_data.param = ActMain.m_enemy[ch_idx].m_param;
                at_data.buff_data = ActMain.m_enemy[ch_idx].m_buff;
                at_data.slot_data = ActMain.m_enemy[ch_idx].m_slot_data;
                at_data.hit_data = hit_p;
                at_data.bust_rate = buff_rate;
                at_data.fb_type = ev_data.fb_type;
                at_data.hit_chara_type = chara_type;
                at_data.family = ebdata.family;
                at_data.skill_change_tgt = ACT_SKILL_CHANGE_TGT.NONE;
                at_data.skill_num_type = ACT_SKILL_NUM_TYPE.SEISUU;
                at_data.skill_effect = 0;
                at_data.hp_rcv = 0;
                at_data.hit_id = hit_id;
                at_data.hp_auto = 0;

                CalcDamagePoint( ref ev_data.damage_type, ref ev_data.damage, ref ev_data.damage_rand,
                    at_data, df_data );
            } break;
        case ACT_CHARA_TYPE.ENEMY_BOSS:
            {
                ActDamageCalcAtData at_data = new ActDamageCalcAtData();
                at_data.param = ActMain.m_boss[ch_idx].m_param;
                at_data.buff_data = ActMain.m_boss[ch_idx].m_buff;
                at_data.slot_data = ActMain.m_boss[ch_idx].m_slot_data;
                at_data.hit_data = hit_p;
                at_data.bust_rate = buff_rate;
                at_data.fb_type = ev_data.fb_type;
                at_data.hit_chara_type = chara_type;
                at_data.family = ebdata.family;
                at_data.skill_change_tgt = ACT_SKILL_CHANGE_TGT.NONE;
                at_data.skill_num_type = ACT_SKILL_NUM_TYPE.SEISUU;
                at_data.skill_effect = 0;
                at_data.hp_rcv = 0;
                at_data.hit_id = hit_id;
                at_data.hp_auto = 0;


                CalcDamagePoint( ref ev_data.damage_type, ref ev_data.damage, ref ev_data.damage_rand,
                    at_data, df_data );
            } break;
        case ACT_CHARA_TYPE.MY_ENEMY_BOSS:
            {
                ActDamageCalcAtData at_data = new ActDamageCalcAtData();
                at_data.param = ActMain.m_boss[ch_idx].m_param;
                at_data.buff_data = ActMain.m_boss[ch_idx].m_buff;
                at_data.slot_data = ActMain.m_boss[ch_idx].m_slot_data;
                at_data.hit_data = hit_p;
                at_data.bust_rate = buff_rate;
                at_data.fb_type = ev_data.fb_type;
                at_data.hit_chara_type = chara_type;
                at_data.family = ebdata.family;
                at_data.skill_change_tgt = ACT_SKILL_CHANGE_TGT.NONE;
                at_data.skill_num_type = ACT_SKILL_NUM_TYPE.SEISUU;
                at_data.skill_effect = 0;
                at_data.hp_rcv = 0;
                at_data.hit_id = hit_id;
                at_data.hp_auto = 0;

                CalcDamagePoint( ref ev_data.damage_type, ref ev_data.damage, ref ev_data.damage_rand,
                    at_data, df_data );
            } break;
        }

        //--状態異常
        float[] skill_rate = new float[10];
        // Status scaling defaults to 1.0 for each kind and changes only for a player attack
        // carrying a skill.
        for( int i=0; i<10; ++i )
        {
            skill_rate[i] = 1.0f;
        }
        if( ev_data.damage_chara_type == ACT_CHARA_TYPE.PLAYER )
        {
            if( ev_data.damage_chara_idx >= 0 && ev_data.skill_id != ACT_PL_SKILL.NONE )
            {
                ACT_SKILL_STOCK skill_stock = ActMain.m_player[ev_data.damage_chara_idx].GetSkillID2StockID( ev_data.skill_id );
                ACT_SKILL_NUM_TYPE skill_num = ActMain.m_player[ev_data.damage_chara_idx].m_skill_num_type[(int)skill_stock];
                int skill_eft = 100;
                ACT_PL_SKILL p_skill_id = ActMain.m_player[ev_data.damage_chara_idx].GetStockId2SkillId( skill_stock );
                ActPlayerSkillData skilldata = ActLoadData.GetActPlayerSkillData( p_skill_id );
                skill_eft = ActMain.m_player[ev_data.damage_chara_idx].m_skill_effect[(int)skill_stock];
                for( int i=0; i<10; ++i )
                {
                    skill_rate[i] = CalcSkillChangeStParamRate( (ACT_ST_PARAM)i,
                    skilldata.skill_change_tgt, skill_num,
                    skill_eft );
                }
            }
        }
        // Each status kind's build-up, scaled by the skill rate, goes through CalcStParam with the
        // armour and chance-off flags; the result is the byte Event_DAMAGE_BOSS treats as
        // triggered when it equals 1.
        ev_data.st_param_stagger = CalcStParam( ACT_ST_PARAM.STAGGER,
            (int)(CActCharaBase.CalcAttackStParamVal( m_chara_type, ACT_ST_PARAM.STAGGER, ev_data.damage_chara_type, ev_data.damage_chara_idx, hit_p ) * skill_rate[0]),
            ev_data.s_armor, chance_damage_off );
        ev_data.st_param_poison = CalcStParam( ACT_ST_PARAM.POISON,
            (int)(CActCharaBase.CalcAttackStParamVal( m_chara_type, ACT_ST_PARAM.POISON, ev_data.damage_chara_type, ev_data.damage_chara_idx, hit_p ) * skill_rate[1]),
            ev_data.s_armor, chance_damage_off );
        ev_data.st_param_flinch = CalcStParam( ACT_ST_PARAM.FLINCH,
            (int)(CActCharaBase.CalcAttackStParamVal( m_chara_type, ACT_ST_PARAM.FLINCH, ev_data.damage_chara_type, ev_data.damage_chara_idx, hit_p ) * skill_rate[2]),
            ev_data.s_armor, chance_damage_off );
        ev_data.st_param_paralysis = CalcStParam( ACT_ST_PARAM.PARALYSIS,
            (int)(CActCharaBase.CalcAttackStParamVal( m_chara_type, ACT_ST_PARAM.PARALYSIS, ev_data.damage_chara_type, ev_data.damage_chara_idx, hit_p ) * skill_rate[3]),
            ev_data.s_armor, chance_damage_off );
        ev_data.st_param_freeze = CalcStParam( ACT_ST_PARAM.FREEZE,
            (int)(CActCharaBase.CalcAttackStParamVal( m_chara_type, ACT_ST_PARAM.FREEZE, ev_data.damage_chara_type, ev_data.damage_chara_idx, hit_p ) * skill_rate[4]),
            ev_data.s_armor, chance_damage_off );
        ev_data.st_param_stun = CalcStParam( ACT_ST_PARAM.STUN,
            (int)(CActCharaBase.CalcAttackStParamVal( m_chara_type, ACT_ST_PARAM.STUN, ev_data.damage_chara_type, ev_data.damage_chara_idx, hit_p ) * skill_rate[5]),
            ev_data.s_armor, chance_damage_off );
        ev_data.st_param_sleep = CalcStParam( ACT_ST_PARAM.SLEEP,
            (int)(CActCharaBase.CalcAttackStParamVal( m_chara_type, ACT_ST_PARAM.SLEEP, ev_data.damage_chara_type, ev_data.damage_chara_idx, hit_p ) * skill_rate[6]),
            ev_data.s_armor, chance_damage_off );
        ev_data.st_param_burn = CalcStParam( ACT_ST_PARAM.BURN,
            (int)(CActCharaBase.CalcAttackStParamVal( m_chara_type, ACT_ST_PARAM.BURN, ev_data.damage_chara_type, ev_data.damage_chara_idx, hit_p ) * skill_rate[7]),
            ev_data.s_armor, chance_damage_off );
        ev_data.st_param_kb = CalcStParam( ACT_ST_PARAM.KB,
            (int)(CActCharaBase.CalcAttackStParamVal( m_chara_type, ACT_ST_PARAM.KB, ev_data.damage_chara_type, ev_data.damage_chara_idx, hit_p ) * skill_rate[8]),
            ev_data.s_armor, chance_damage_off );
        ev_data.st_param_curse = CalcStParam( ACT_ST_PARAM.CURSE,
            (int)(CActCharaBase.CalcAttackStParamVal( m_chara_type, ACT_ST_PARAM.CURSE, ev_data.damage_chara_type, ev_data.damage_chara_idx, hit_p ) * skill_rate[9]),
            ev_data.s_armor, chance_damage_off );

        int dammage_val = ev_data.damage + ev_data.damage_rand;
        // The raid-kill flag is set when this hit's damage, before the fire-enchant scaling in
        // Event_DAMAGE_BOSS, reaches the boss's current HP.
        if( m_hp <= dammage_val )
        {
            ev_data.is_raid_dead = true;
        }

        // The caller gets the damage type, for example CRITICAL, for its own feedback.
        out_damage_type = ev_data.damage_type;

        Marshal.StructureToPtr( ev_data, event_data, false );
        CActEventMgr.PushEvent( ev_base, event_data );
        if( event_data != IntPtr.Zero ) Marshal.FreeHGlobal( event_data );

        Event_DAMAGE_BOSS( ev_base, ev_data );
    }

    //========================================
	/*!
	 * @brief ダメージ計算（各キャラ用）
	 * @date    2013.08.18
	 */
    //========================================
    public void SetDamage( ref ACT_DAMAGE_TYPE _enum_damage_type, int _index_character, ACT_ATTACK_PL _enum_attack, ACT_ATTACK_PL_HIT _enum_attack_hit, int _num_unique_attack, float _angle_y, int _index_parts, ACT_SKILL_WAKU _enum_skill_waku, ACT_PL_SKILL _enum_skill )
    {
        // Thin overloads turn typed attack and hit enums into the shorts the core method takes;
        // non-player attackers pass no skill.
        SetDamage( ref _enum_damage_type, ACT_CHARA_TYPE.PLAYER, _index_character, (short)_enum_attack, (short)_enum_attack_hit, _num_unique_attack, _angle_y, _index_parts, _enum_skill_waku, _enum_skill );
    }

    //========================================
	/*!
	 * @brief ダメージ計算（各キャラ用）
	 * @date    2013.08.18
	 */
    //========================================
    public void SetDamage( ref ACT_DAMAGE_TYPE _enum_damage_type, int _index_character, ACT_ATTACK_EN _enum_attack, ACT_ATTACK_EN_HIT _enum_attack_hit, int _num_unique_attack, float _angle_y, int _index_parts )
    {
        SetDamage( ref _enum_damage_type, ACT_CHARA_TYPE.ENEMY, _index_character, (short)_enum_attack, (short)_enum_attack_hit, _num_unique_attack, _angle_y, _index_parts, ACT_SKILL_WAKU.NONE, ACT_PL_SKILL.NONE );
    }

    //========================================
	/*!
	 * @brief ダメージ計算（各キャラ用）
	 * @date    2013.08.18
	 */
    //========================================
    public void SetDamage( ref ACT_DAMAGE_TYPE _enum_damage_type, int _index_character, ACT_ATTACK_ENB _enum_attack, ACT_ATTACK_ENB_HIT _enum_attack_hit, int _num_unique_attack, float _angle_y, int _index_parts )
    {
        SetDamage( ref _enum_damage_type, ACT_CHARA_TYPE.ENEMY_BOSS, _index_character, (short)_enum_attack, (short)_enum_attack_hit, _num_unique_attack, _angle_y, _index_parts, ACT_SKILL_WAKU.NONE, ACT_PL_SKILL.NONE );
    }

    //========================================
    /*!
     * @biref 攻撃ボスデータ
	 * @date    2013.08.11
	 */
    //========================================
    public ACT_ATTACK_ENB GetEnemyBossActAttackEnemyBossId( int no )
    {
        // Looks up the motion's attack-job slot, then that job's attack for this boss job. An
        // empty slot or an empty job entry gives NONE, and an out-of-range slot also triggers the
        // debug break.
        ActMotionEnemyBossData mdata = ActLoadData.GetActMotionEnemyBossData( (ACT_MOTION_ENB_STATE)m_motion_state );
        if( no >= 0 && no < ACT_ATTACK_JOB_SET_COUNT_MAX )
        {
            if( mdata.at_job_id[no] != ACT_ATTACK_ENB_JOB.NONE )
            {
                ActAttackEnbJobData jdata = ActLoadData.GetActAttackEnemyBossJobData( mdata.at_job_id[no] );
                if( jdata.attack_id[m_job] != ACT_ATTACK_ENB.NONE )
                {
                    return jdata.attack_id[m_job];
                }
            }
        }
        else
        {
            ActDef.DEBUG_BREAK();
            return ACT_ATTACK_ENB.NONE;
        }
        return ACT_ATTACK_ENB.NONE;
    }
    //--
    public bool GetEnemyBossActAttackEnemyBossData( ref ActAttackData out_attack_data, int no )
    {
        // Returns attack data only for slots whose attack spawns no projectile; an attack with any
        // projectile entry gives false and null.
        bool ret = false;
        out_attack_data = null;

        if( no >= 0 && no < ACT_ATTACK_JOB_SET_COUNT_MAX )
        {
            ACT_ATTACK_ENB atk_id = GetEnemyBossActAttackEnemyBossId( no );
            if( atk_id != ACT_ATTACK_ENB.NONE )
            {
                out_attack_data = ActLoadData.GetActAttackEnemyBossData( atk_id );
                ret = true;
                for( int i=0; i<ACT_CHARA_FLY_COUNT_MAX; ++i )
                {
                    if( out_attack_data.fly[i] != -1 )
                    {
                        out_attack_data = null;
                        ret = false;
                        break;
                    }
                }
            }
            else
            {
                out_attack_data = null;
                ret = false;
            }
        }
        else
        {
            ActDef.DEBUG_BREAK();
            return ret;
        }
        return ret;
    }

    //========================================
	/*!
	 * @brief 攻撃が当たった時の処理
	 * @date    2013.08.18
	 */
    //========================================
    public void SetHit( ref ActAttackData p_attack_data, ActAttackHitData hit_data, ACT_GUARD_FLAG guard )
    {
        if( p_attack_data == null )
        {
            ActDef.DEBUG_BREAK();
            return;
        }
    }

    //========================================
	/*!
	 * @brief HP割合取得
	 * @date    2013.08.18
	 */
    //========================================
    public int GetHpFrame()
    {
        // Returns HP as a truncated percentage: 2345 of 10000 gives 23. A zero maximum returns 0
        // instead of dividing.
        if( m_param.hp == 0 )
        {
            ActDef.DEBUG_BREAK();
            return 0;
        }
        float rate = (float)m_hp / (float)(m_param.hp);
        int val = (int)(rate * 100);
        return val;
    }

    //========================================
	/*!
	 * @brief アーマー判定
	 * @date    2013.08.18
	 */
    //========================================
    public bool IsArmor()
    {
        // Armour is active inside the current motion's armour window, using the -2/-3 rules of
        // ExecManiMove.
        ActMotionEnemyBossData motdata = ActLoadData.GetActMotionEnemyBossData( (ACT_MOTION_ENB_STATE)m_motion_state );
        int armor_s = motdata.parts[m_job].armor_s;
        int armor_e = motdata.parts[m_job].armor_e;

        float cur_frame = m_model.GetMotionFrame();

        if( armor_s == -2 && armor_e == -3 )
        {
            return true;
        }
        else if( armor_s == -2 && armor_e >= 0 )
        {
            if( cur_frame <= armor_e ) return true;
        }
        else if( armor_e == -3 && armor_s >= 0 )
        {
            if( cur_frame >= armor_s ) return true;
        }
        else if( armor_s <= cur_frame && cur_frame <= armor_e && armor_s >= 0 && armor_e >= 0 )
        {
            return true;
        }
        return false;
    }

    //========================================
    /*!
	 * @brief チャンスタイム専用被弾かどうかの判定
	 * @date    2013.09.04
	 */
    //========================================
    public bool IsChanceTimeYarare()
    {
        // True while playing a chance slot's down motion, or, for slots with a loop count, the
        // motion that follows it in next_state.
        bool ret = false;

        ActAiEnbData endata = ActLoadData.GetActEnemyBossAiData( (ACT_ENB_AI)m_ai );
        for( int ch=0; ch<ACT_CHANCE_BOSS_COUNT; ++ch )
        {
            if( endata.chance[ch].chance_id != ACT_CHANCE_BOSS_ID.NONE &&
                endata.chance[ch].yarare_mot_state != ACT_MOTION_ENB_STATE.NONE )
            {
                if( m_motion_state == (int)endata.chance[ch].yarare_mot_state )
                {
                    ret = true;
                    break;
                }
                else
                {
                    if( endata.chance[ch].loop_count > 0 )
                    {
                        ActMotionEnemyBossState endata2 = ActLoadData.GetActMotionEnemyBossState( endata.chance[ch].yarare_mot_state );
                        ACT_MOTION_ENB_STATE state = endata2.next_state[m_job];
                        if( m_motion_state == (int)state )
                        {
                            ret = true;
                            break;
                        }
                    }
                }
            }
        }
        
        return ret;
    }

    //========================================
	/*!
	 * @brief チャンスタイム専用被弾かどうかの判定
	 * @date    2013.09.04
	 */
    //========================================
    public bool IsChanceTimeYarareDamageOff()
    {
        bool ret = false;

        //--チャンスタイムやられ
        ret = IsChanceTimeYarare();

        //--モーションがやられモーション
        if( IsYarareMotion() )
        {
            ret = true;
        }

        return ret;
    }

    //========================================
	/*!
	 * @brief 状態異常管理
	 * @date    2013.08.18
	 */
    //========================================
    public void ExeStatusChange( int calc_pl_idx )
    {
        // Each active status slot first burns its wait time, then counts down its duration (unless
        // the table time is 0, meaning no expiry) and its tick gap, all in frames at 30 per
        // second. An expired slot ends through EndStatusChange.
        for( int chst=0; chst<ACT_STATUS_COUNT_MAX; ++chst )
        {
            if( m_status_change[chst].id != ACT_STATUS_CHANGE.NONE )
            {
                ActStatusChangeData sdata = ActLoadData.GetActStatusChangeData( m_status_change[chst].id );

                if( sdata.time == 0 || m_status_change[chst].time > 0.0f )
                {
                    //--ウェイト更新
                    if( m_status_change[chst].wait_time > 0.0f )
                    {
                        m_status_change[chst].wait_time -= Time.deltaTime * 30.0f;
                    }
                    else
                    {

                        //--時間更新
                        if( sdata.time > 0 )
                        {
                            m_status_change[chst].time -= Time.deltaTime * 30.0f;
                        }

                        //--ダメージ間隔
                        m_status_change[chst].gap_count += Time.deltaTime * 30.0f;
                        // Each tick applies the status's attack to the boss itself through the
                        // normal damage path, under a fresh attack_uniq. A damage_gap of 30 ticks
                        // once a second; 0 never ticks, and the gap count restarts at 0 each tick.
                        if( m_status_change[chst].gap_count >= sdata.damage_gap &&
                            sdata.damage_gap != 0 )
                        {
                            m_status_change[chst].gap_count = 0.0f;

                            //--ユニーク情報更新
                            m_attack_uniq++;

                            ActAttackHitData endata = ActLoadData.GetActAttackEnemyBossHitData( (ACT_ATTACK_ENB_HIT)sdata.hit_id );
                            if( endata != null )
                            {
                                if( IsDamage( ACT_CHARA_TYPE.MY_ENEMY_BOSS, 0, m_attack_uniq, (int)sdata.at_id, endata ) )
                                {
                                    ACT_DAMAGE_TYPE out_damage_type = ACT_DAMAGE_TYPE.NORMAL;
                                    int damage_parts = 0;
                                    SetDamage( ref out_damage_type, ACT_CHARA_TYPE.MY_ENEMY_BOSS, 0,
                                        (int)sdata.at_id, (int)sdata.hit_id, m_attack_uniq, m_rot_y, damage_parts, ACT_SKILL_WAKU.NONE, ACT_PL_SKILL.NONE );
                                }
                            }
                        }
                    }
                }
                else
                {
                    EndStatusChange( chst );
                }
            }
        }
    }

    //========================================
	/*!
	 * @brief 攻撃対象決定
	 * @date    2013.08.18
	 */
    //========================================
    public int CalcTgtPlayerIdx()
    {
        // Picks the lowest-indexed active player; with none, it falls back to 0 after the debug
        // break.
        int result_idx = -1;
        for( int i=0; i<4; ++i )
        {
            if( ActMain.m_player[i] != null && ActMain.m_player[i].IsCalc() )
            {
                result_idx = i;
                break;
            }
        }
        if( result_idx == -1 )
        {
            ActDef.DEBUG_BREAK();
            result_idx = 0;
        }
        return result_idx;
    }

    //========================================
	/*!
	 * @brief 攻撃対象距離見判定
	 * @date    2013.08.18
	 */
    //========================================
    public Vector3 CalcTgtPosRange( Vector3 start_pos, Vector3 end_pos, float range )
    {
        // Returns a point range_res back from end_pos along the direction ActATan2 gives for the
        // start-to-end offset, where range_res is the horizontal distance capped at range. With
        // range 0, as ExecComAiMove uses, the result is end_pos itself; y always comes from
        // end_pos.
        Vector3 result_pos;
        float x_my = end_pos.x - start_pos.x;
        float z_my = end_pos.z - start_pos.z;
        float range_my = ActDef.ActSqrt( x_my * x_my + z_my * z_my );

        float range_res = range_my;
        if( range_my > range )
        {
            range_res = range;
        }

        float my_ang = ActDef.ActATan2( z_my, x_my );
        float sin = ActDef.ActSin( my_ang );
        float cos = ActDef.ActCos( my_ang );

        result_pos.x = end_pos.x - cos * range_res;
        result_pos.y = end_pos.y;
        result_pos.z = end_pos.z - sin * range_res;

        return result_pos;
    }

    //========================================
	/*!
	 * @brief  ヒットエフェクトの発生
	 * @date    2013.08.15
	 */
    //========================================
    public void SetHitEffect( ref ActAttackHitData p_hit_data )
    {
        ActDef.DEBUG_BREAK();
    }

    //========================================
	/*!
	 * @brief  AI計算
	 * @date    2013.08.15
	 */
    //========================================
    public void ExecCalcAi()
    {
        ActAiEnbData endata = ActLoadData.GetActEnemyBossAiData( (ACT_ENB_AI)m_ai );

        //--EXプレイ
        if( m_ai_ex_play == ACT_EX_PLAY_STATE.PLAY )
        {
            // The special counter values -1000 and -999 freeze the sequence here;
            // CalcActMotionChangeAfter advances those steps when the motion changes.
            if( m_ai_ex_counter == -1000.0f )
            {
            }
            else if( m_ai_ex_counter == -999.0f )
            {
            }
            else
            {
                // Other counters drop by 30 per second; at zero or below, the sequence moves to
                // its next step.
                if( m_ai_ex_counter > 0.0f )
                {
                    m_ai_ex_counter -= Time.deltaTime * 30.0f;
                }
                else
                {
                    bool ex_play_end = false;
                    if( m_ai_ex_no >= 0 && m_ai_ex_no < ACT_AI_EX_COUNT_MAX )
                    {
                        ActAiExData ex_data = ActLoadData.GetActEnemyBossAiExData( endata.ex_id[m_ai_ex_no] );
                        m_ai_ex_play_idx++;
                        if( m_ai_ex_play_idx >= ACT_AI_ACT_EX_BOSS_COUNT_MAX )
                        {
                            ex_play_end = true;
                        }
                        else
                        {
                            if( ex_data.action_data[m_ai_ex_play_idx].action == -1 &&
                                ex_data.action_data[m_ai_ex_play_idx].move == -1 )
                            {
                                ex_play_end = true;
                            }
                        }
                    }
                    else
                    {
                        ActDef.DEBUG_BREAK();
                        ex_play_end = true;
                    }

                    // At the end of the sequence, a pending HP reaction is committed to m_hp_state
                    // only if the playing motion is the one chosen for it; otherwise it stays
                    // pending.
                    if( ex_play_end )
                    {
                        //--警戒度予約管理
                        if( m_ai_hp_action == 1 &&
                            m_ai_hp_action_mot == (ACT_MOTION_ENB_STATE)m_motion_state )
                        {
                            m_ai_hp_action = 0;
                            m_ai_hp_action_mot = ACT_MOTION_ENB_STATE.NONE;
                            m_hp_state = (ACT_AI_HP)(m_ai_act_no);
                        }

                        m_ai_ex_play = ACT_EX_PLAY_STATE.END;
                        m_ai_ex_counter = 0;
                        m_ai_ex_play_idx = 0;
                    }
                    else
                    {
                        if( m_ai_ex_no >= 0 && m_ai_ex_no < ACT_AI_EX_COUNT_MAX )
                        {
                            ActAiExData ex_data = ActLoadData.GetActEnemyBossAiExData( endata.ex_id[m_ai_ex_no] );

                            // The next step's motion is queued only as a next motion, so it waits
                            // for the cancel window or the end of the current one. A step that
                            // names a motion is expected to carry a special counter value.
                            m_ai_ex_counter = ex_data.action_data[m_ai_ex_play_idx].tunagi_frame;
                            int motid = ex_data.action_data[m_ai_ex_play_idx].action;


                            if( motid >= 0 )
                            {
                                SetNextMotionState( (ACT_MOTION_ENB_STATE)motid );
                                if( m_ai_ex_counter != -1000.0f && m_ai_ex_counter != -999.0f )
                                {
                                    ActDef.DEBUG_BREAK();
                                }
                            }
                        }
                        else
                        {
                            ActDef.DEBUG_BREAK();
                        }
                    }
                }
            }
        }
    }

    //========================================
	/*!
	 * @brief  共通AI　思考ルーチン
	 * @date    2013.08.15
	 */
    //========================================
    public void ExecComAiThink()
    {
        ActAiEnbData endata = ActLoadData.GetActEnemyBossAiData( (ACT_ENB_AI)m_ai );
        // A missing distance table stops the routine before any lookup.
        if( endata.kyori_ai_id == -1 )
        {
            ActDef.DEBUG_BREAK();
            return;
        }

        //AI
        if( m_ai_ex_play == ACT_EX_PLAY_STATE.NONE )
        {
            ACT_AI_HP ai_hp;
            // A newly reached HP threshold comes first. The distance band is reset, the think
            // timer zeroed, and the threshold's hp_act entry decides between a plain action and an
            // EX sequence.
            ai_hp = CheckHpAttack();
            if( ai_hp != ACT_AI_HP.OK && m_ai_hp_action == 0 && !m_ai_hp_action_lock )
            {
                m_ai_kyori_type = ACT_AI_KYORI_TYPE.CLOSE;
                m_ai_hp_action = 1;
                m_ai_hp_action_mot = ACT_MOTION_ENB_STATE.NONE;
                m_ai_act_no = (int)ai_hp;
                m_ai_think_timer = 0;

                int hpact_no = endata.hp_act[m_ai_act_no];

                //--AI：EXシーケンス
                if( hpact_no >= -994 && hpact_no <= -986 )
                {
                    m_ai_think_timer = 0;
                    m_ai_ex_play = ACT_EX_PLAY_STATE.PLAY;
                    m_ai_ex_play_idx = 0;
                    m_ai_ex_no = hpact_no - (-994);
                    ActAiExData ex_data = ActLoadData.GetActEnemyBossAiExData( endata.ex_id[m_ai_ex_no] );
                    m_ai_ex_counter = ex_data.action_data[m_ai_ex_play_idx].tunagi_frame;
                }
                else
                {
                    m_ai_ex_play = ACT_EX_PLAY_STATE.NONE;
                    m_ai_ex_play_idx = 0;
                    m_ai_ex_no = 0;
                    m_ai_ex_counter = 0;
                }

                // The current target becomes the think target, and the state is broadcast and
                // applied locally so that every client mirrors it.
                m_think_player_id = m_tgt_player_id;
                m_ai_act_end = 0;


                ActEventBase ev_base;
                ev_base = new ActEventBase();
                ev_base.id = ACT_EVENT.EN_AI;
                ev_base.flag = ACT_EVENT_FLAG.SEND;
                ev_base.send_player_id = ActDef.m_self_id;
                ev_base.unique_id = 10;

                int size = CActEventMgr.s_act_event_size_tbl[(byte)ev_base.id];
                IntPtr event_data = Marshal.AllocHGlobal( size );

                ActEvent_EN_AI ev_data = new ActEvent_EN_AI();
                ev_data.chara_type = ACT_CHARA_TYPE.ENEMY_BOSS;
                ev_data.chara_idx = m_index;
                ev_data.ai_think_timer = m_ai_think_timer;
                ev_data.ai_kyori_type = m_ai_kyori_type;
                ev_data.ai_hp_action = m_ai_hp_action;
                ev_data.ai_act_no = m_ai_act_no;
                ev_data.ai_ex_play = m_ai_ex_play;
                ev_data.ai_ex_no = m_ai_ex_no;
                ev_data.ai_ex_play_idx = m_ai_ex_play_idx;
                ev_data.ai_ex_counter = m_ai_ex_counter;
                ev_data.ai_act_end = m_ai_act_end;

                ev_data.think_player_id = m_think_player_id;

                Marshal.StructureToPtr( ev_data, event_data, false );
                CActEventMgr.PushEvent( ev_base, event_data );
                if( event_data != IntPtr.Zero ) Marshal.FreeHGlobal( event_data );

                Event_EN_AI( ev_data );
            }
            else if( m_ai_hp_action == 1 || m_damage_kaihi == 1 )
            {
                //--警戒度処理中
            }
            else
            {
                //--AI：デバッグ操作
                if( ActMain.DBGPRM.DEBUG_ENB_CONTROL == true && m_index == ActMain.DBGPRM.DEBUG_ENB_CONTROL_IDX )
                {
                    // Debug control: pad buttons force thinking, cycle the distance band and step
                    // the forced row, clamped to the table size.
                    if( ActDef.m_act_pad.push[4] == true )
                    {
                        m_ai_think_timer = 0;
                    }
                    else
                    {
                        m_ai_think_timer = 100;
                    }

                    if( ActDef.m_act_pad.push[5] == true )
                    {
                        m_debug_en_ctr_kyori = (ACT_AI_KYORI_TYPE)((int)m_debug_en_ctr_kyori + 1);
                        if( m_debug_en_ctr_kyori == ACT_AI_KYORI_TYPE.MAX )
                        {
                            m_debug_en_ctr_kyori = ACT_AI_KYORI_TYPE.CLOSE;
                        }
                    }

                    if( ActDef.m_act_pad.push[6] == true )
                    {
                        m_debug_en_ctr_kyori_idx++;
                        if( m_debug_en_ctr_kyori_idx >= ACT_AI_ACT_COUNT_MAX )
                        {
                            m_debug_en_ctr_kyori_idx = ACT_AI_ACT_COUNT_MAX - 1;
                        }
                    }

                    if( ActDef.m_act_pad.push[7] == true )
                    {
                        m_debug_en_ctr_kyori_idx--;
                        if( m_debug_en_ctr_kyori_idx < 0 )
                        {
                            m_debug_en_ctr_kyori_idx = 0;
                        }
                    }
                }

                // The think timer drops by 30 per second; a draw happens only at zero or below.
                if( m_ai_think_timer > 0.0f )
                {
                    m_ai_think_timer -= Time.deltaTime * 30.0f;
                }
                else
                {
                    Vector3 my_pos = m_model.m_vec_pos;
                    Vector3 tgt_pos = ActMain.m_player[m_tgt_player_id].m_model.m_vec_pos;

                    //--AI：デバッグ操作
                    if( ActMain.DBGPRM.DEBUG_ENB_CONTROL == true && m_index == ActMain.DBGPRM.DEBUG_ENB_CONTROL_IDX )
                    {
                        m_ai_kyori_type = m_debug_en_ctr_kyori;
                    }
                    else
                    {
                        m_ai_kyori_type = CalcAiThinkKyori( tgt_pos, my_pos );
                    }

                    //--抽選
                    int rand_max = 0;
                    int[] rand_ary = new int[ACT_AI_ACT_COUNT_MAX];
                    for( int i=0; i<ACT_AI_ACT_COUNT_MAX; ++i )
                    {
                        rand_ary[i] = 0;
                    }

                    ActAiKyoriMoveSetData aimovedata = ActLoadData.GetActEnemyBossAiMoveData( (ACT_ENB_AI_MOVE)(endata.kyori_ai_id) );
                    for( int i=0; i<ACT_AI_ACT_COUNT_MAX; ++i )
                    {
                        rand_max += aimovedata.kyori_data[(int)m_ai_kyori_type].action_data[i].kakuritu;
                        rand_ary[i] = rand_max;
                    }

                    //--内部的剰余系乱数（余りが5以上の値は偏りが出ている）
                    int val = 0;
                    if( rand_max > 0 )
                    {
                        val = ActDef.ACT_RAND_I() % rand_max;
                    }

                    //--抽選結果
                    m_ai_act_no = 0;
                    for( int i=0; i<ACT_AI_ACT_COUNT_MAX; ++i )
                    {
                        if( val < rand_ary[i] )
                        {
                            m_ai_act_no = i;
                            break;
                        }
                    }

                    //--AI：デバッグ操作
                    if( ActMain.DBGPRM.DEBUG_ENB_CONTROL == true && m_index == ActMain.DBGPRM.DEBUG_ENB_CONTROL_IDX )
                    {
                        m_ai_act_no = m_debug_en_ctr_kyori_idx;
                    }

                    // The drawn row sets the think time, the think target (through
                    // CalcThinkTargetPlayer) and resets the act-end flag. Any pending HP reaction
                    // is dropped.
                    m_ai_think_timer = aimovedata.kyori_data[(int)m_ai_kyori_type].action_data[m_ai_act_no].think_time;

                    //--ターゲット決定
                    m_think_player_id = CalcThinkTargetPlayer( aimovedata.kyori_data[(int)m_ai_kyori_type].action_data[m_ai_act_no].tgt_id );
                    m_ai_act_end = 0;

                    //--警戒度だったらここで抜ける（念のため）
                    m_ai_hp_action = 0;
                    m_ai_hp_action_mot = ACT_MOTION_ENB_STATE.NONE;

                    //--AI：EXシーケンス
                    if( aimovedata.kyori_data[(int)m_ai_kyori_type].action_data[m_ai_act_no].action >= -994 &&
                        aimovedata.kyori_data[(int)m_ai_kyori_type].action_data[m_ai_act_no].action <= -986 )
                    {
                        m_ai_think_timer = 0;
                        m_ai_ex_play = ACT_EX_PLAY_STATE.PLAY;
                        m_ai_ex_play_idx = 0;
                        m_ai_ex_no = aimovedata.kyori_data[(int)m_ai_kyori_type].action_data[m_ai_act_no].action - (-994);
                        ActAiExData ex_data = ActLoadData.GetActEnemyBossAiExData( endata.ex_id[m_ai_ex_no] );
                        m_ai_ex_counter = ex_data.action_data[m_ai_ex_play_idx].tunagi_frame;
                    }
                    else
                    {
                        m_ai_ex_play = ACT_EX_PLAY_STATE.NONE;
                        m_ai_ex_play_idx = 0;
                        m_ai_ex_no = 0;
                        m_ai_ex_counter = 0;
                    }


                    // The result is broadcast and applied locally through Event_EN_AI, so the
                    // local and remote AI state stay identical.
                    ActEventBase ev_base;
                    ev_base = new ActEventBase();
                    ev_base.id = ACT_EVENT.EN_AI;
                    ev_base.flag = ACT_EVENT_FLAG.SEND;
                    ev_base.send_player_id = ActDef.m_self_id;
                    ev_base.unique_id = 10;

                    int size = CActEventMgr.s_act_event_size_tbl[(byte)ev_base.id];
                    IntPtr event_data = Marshal.AllocHGlobal( size );

                    ActEvent_EN_AI ev_data = new ActEvent_EN_AI();
                    ev_data.chara_type = ACT_CHARA_TYPE.ENEMY_BOSS;
                    ev_data.chara_idx = m_index;
                    ev_data.ai_think_timer = m_ai_think_timer;
                    ev_data.ai_kyori_type = m_ai_kyori_type;
                    ev_data.ai_hp_action = m_ai_hp_action;
                    ev_data.ai_act_no = m_ai_act_no;
                    ev_data.ai_ex_play = m_ai_ex_play;
                    ev_data.ai_ex_no = m_ai_ex_no;
                    ev_data.ai_ex_play_idx = m_ai_ex_play_idx;
                    ev_data.ai_ex_counter = m_ai_ex_counter;
                    ev_data.think_player_id = m_think_player_id;
                    ev_data.ai_act_end = m_ai_act_end;

                    Marshal.StructureToPtr( ev_data, event_data, false );
                    CActEventMgr.PushEvent( ev_base, event_data );
                    if( event_data != IntPtr.Zero ) Marshal.FreeHGlobal( event_data );

                    Event_EN_AI( ev_data );
                }
            }
        }
    }

    //========================================
	/*!
	 * @brief  共通AI　動きルーチン
	 * @date    2013.08.15
	 */
    //========================================
    public void ExecComAiMove( ref ActManipulateMove p_mani_move )
    {
        p_mani_move.Init();

        ActAiEnbData endata = ActLoadData.GetActEnemyBossAiData( (ACT_ENB_AI)m_ai );
        // Only move-style AI with a table can run this; otherwise the move stays cleared and the
        // debug break fires.
        if( (ACT_ENB_AI_KYORI_TYPE)endata.kyori_ai_type != ACT_ENB_AI_KYORI_TYPE.MOVE || endata.kyori_ai_id == -1 )
        {
            ActDef.DEBUG_BREAK();
            return;
        }
        ActAiKyoriMoveSetData aimovedata = ActLoadData.GetActEnemyBossAiMoveData( (ACT_ENB_AI_MOVE)(endata.kyori_ai_id) );

        //--基準設定
        ActEnemyBossData boss_data = ActLoadData.GetActEnemyBossData( (ACT_ENB_JOB)m_job );
        p_mani_move.type = MANI_MOVE_TYPE.RUN;
        p_mani_move.speed = boss_data.speed;

        Vector3 my_pos = m_model.m_vec_pos;
        Vector3 tgt_pos = ActMain.m_player[m_think_player_id].m_model.m_vec_pos;

        // The move code comes from the drawn row, except during an HP reaction (-995, which ends
        // in idle); an EX sequence overrides both with its step's move.
        int act_id = -995;
        if( m_ai_hp_action == 1 )
        {
            act_id = -995;
        }
        else if( p_mani_move.type == MANI_MOVE_TYPE.FORCE_IDLE )
        {
            act_id = -995;
        }
        else
        {
            act_id = aimovedata.kyori_data[(int)m_ai_kyori_type].action_data[m_ai_act_no].move;
        }

        //--AI：EXシーケンス
        if( m_ai_ex_play == ACT_EX_PLAY_STATE.PLAY )
        {
            ActAiExData ex_data = ActLoadData.GetActEnemyBossAiExData( endata.ex_id[m_ai_ex_no] );
            act_id = ex_data.action_data[m_ai_ex_play_idx].move;
        }

        //--座標調整
        float dist = 0.0f;

        // -1000 runs at full speed toward the think target. -999, -998, -997 and -996 walk front,
        // back, left and right at the walk rate. Any other code idles with its target set to the
        // player's position.
        if( act_id == -1000 )
        {
            dist = 0.0f;
            p_mani_move.tgt_pos = CalcTgtPosRange( my_pos, tgt_pos, dist );
            p_mani_move.type = MANI_MOVE_TYPE.RUN;
            p_mani_move.speed = boss_data.speed;
        }
        else if( act_id == -999 )
        {
            dist = 0.0f;
            p_mani_move.tgt_pos = CalcTgtPosRange( my_pos, tgt_pos, dist );
            p_mani_move.type = MANI_MOVE_TYPE.WALK_FRONT;
            p_mani_move.speed = boss_data.speed * ACT_ENB_BACK_SPEED_RATE;
        }
        else if( act_id == -998 )
        {
            dist = 0.0f;
            p_mani_move.tgt_pos = CalcTgtPosRange( my_pos, tgt_pos, dist );
            p_mani_move.type = MANI_MOVE_TYPE.WALK_BACK;
            p_mani_move.speed = boss_data.speed * ACT_ENB_BACK_SPEED_RATE;
        }
        else if( act_id == -997 )
        {
            dist = 0.0f;
            p_mani_move.tgt_pos = CalcTgtPosRange( my_pos, tgt_pos, dist );
            p_mani_move.type = MANI_MOVE_TYPE.WALK_LEFT;
            p_mani_move.speed = boss_data.speed * ACT_ENB_BACK_SPEED_RATE;
        }
        else if( act_id == -996 )
        {
            dist = 0.0f;
            p_mani_move.tgt_pos = CalcTgtPosRange( my_pos, tgt_pos, dist );
            p_mani_move.type = MANI_MOVE_TYPE.WALK_RIGHT;
            p_mani_move.speed = boss_data.speed * ACT_ENB_BACK_SPEED_RATE;
        }
        else
        {
            p_mani_move.tgt_pos = tgt_pos;
            p_mani_move.type = MANI_MOVE_TYPE.IDLE;
            p_mani_move.speed = 0.0f;
        }

        // 角度計算
        float x_p = p_mani_move.tgt_pos.x - m_model.m_pos.x;
        float z_p = p_mani_move.tgt_pos.z - m_model.m_pos.z;
        p_mani_move.rot_y = ActDef.RADtoDEG( ActDef.ActATan2( x_p, z_p ) );
        p_mani_move.hosei_pos = m_model.m_pos;

        //--AI：デバッグ操作
        if( ActMain.DBGPRM.DEBUG_ENB_CONTROL == true && m_index == ActMain.DBGPRM.DEBUG_ENB_CONTROL_IDX )
        {
            // Debug control steers with the pad relative to the camera, wraps the angle into
            // -180..180 degrees, and idles when the pad is not pushed.
            float mpow = ActDef.m_act_pad.pad_rot_pow;
            float speed = boss_data.speed;
            speed *= mpow;
            float cam_angle = Camera.main.transform.localEulerAngles.y;

            if( ActDef.m_act_pad.pad_rot_flag == true )
            {
                p_mani_move.rot_y = cam_angle + ActDef.m_act_pad.pad_rot;
            }
            else
            {
                p_mani_move.rot_y = cam_angle;
            }
            if( ActDef.m_act_pad.pad_rot_flag == true )
            {
                p_mani_move.type = MANI_MOVE_TYPE.RUN;
            }
            if( p_mani_move.rot_y > 180.0f )
            {
                p_mani_move.rot_y = p_mani_move.rot_y - 360.0f;
            }
            else if( p_mani_move.rot_y < -180.0f )
            {
                p_mani_move.rot_y = (360.0f + p_mani_move.rot_y);
            }

            if( ActDef.m_act_pad.pad_rot_flag == true )
            {
                p_mani_move.speed = speed;
                p_mani_move.tgt_pos = m_model.m_pos;
                float spsink = ActDef.ActSin( ActDef.DEGtoRAD( m_rot_y ) );
                float spcos = ActDef.ActCos( ActDef.DEGtoRAD( m_rot_y ) );
                p_mani_move.tgt_pos.x = p_mani_move.tgt_pos.x + spsink;
                p_mani_move.tgt_pos.z = p_mani_move.tgt_pos.z + spcos;
                p_mani_move.hosei_pos = m_model.m_pos;
            }
            else
            {
                p_mani_move.type = MANI_MOVE_TYPE.IDLE;
                p_mani_move.speed = 0.0f;
                p_mani_move.tgt_pos = m_model.m_pos;
                p_mani_move.rot_y = m_rot_y;
                p_mani_move.hosei_pos = m_model.m_pos;
            }
        }
    }

    //========================================
	/*!
	 * @brief  共通AI　攻撃ルーチン
	 * @date    2013.08.15
	 */
    //========================================
    public void ExecComAiAttack_core( ref ActManipulateAttack p_mani_attack )
    {
        // NONE as the type means no attack, so the boss keeps moving.
        p_mani_attack.Init();
        p_mani_attack.type = (int)ACT_MOTION_ENB_STATE.NONE;	// NONEにすると動かす

        //--不正チェック
        ActAiEnbData endata = ActLoadData.GetActEnemyBossAiData( (ACT_ENB_AI)m_ai );
        if( endata.kyori_ai_id == -1 )
        {
            ActDef.DEBUG_BREAK();
            return;
        }

        int ai_motdata = -1;
        p_mani_attack.hanyou[0] = (int)ACT_AI_HP.OK;
        // An HP reaction uses hp_act for its threshold and records the threshold in hanyou[0] and
        // the motion in hanyou[1], which ExecManiAttack and Event_ATTACK_BOSS read.
        if( m_ai_hp_action == 1 )
        {
            ai_motdata = endata.hp_act[m_ai_act_no];
            p_mani_attack.hanyou[0] = m_ai_act_no;
            p_mani_attack.hanyou[1] = ai_motdata;
            m_ai_hp_action_mot = (ACT_MOTION_ENB_STATE)ai_motdata;
            if( ai_motdata == -1 )
            {
                ActDef.DEBUG_BREAK();
            }
        }
        else if( m_ai_act_end == 0 )
        {
            if( (ACT_ENB_AI_KYORI_TYPE)endata.kyori_ai_type == ACT_ENB_AI_KYORI_TYPE.MOVE )
            {
                ActAiKyoriMoveSetData aimovedata = ActLoadData.GetActEnemyBossAiMoveData( (ACT_ENB_AI_MOVE)(endata.kyori_ai_id) );
                if( aimovedata.kyori_data[(int)m_ai_kyori_type].action_data[m_ai_act_no].action != -1 )
                {
                    ai_motdata = aimovedata.kyori_data[(int)m_ai_kyori_type].action_data[m_ai_act_no].action;
                }
            }
            else
            {
                ActAiKyoriLockSetData ailockdata = ActLoadData.GetActEnemyBossAiLockData( (ACT_ENB_AI_LOCK)(endata.kyori_ai_id) );
                if( ailockdata.kyori_data[(int)m_ai_kyori_type].action_data[m_ai_act_no].action != -1 )
                {
                    ai_motdata = ailockdata.kyori_data[(int)m_ai_kyori_type].action_data[m_ai_act_no].action;
                }
            }
        }
        // -1 and the special codes -1000 through -985 are movement, idle or EX markers, not
        // motions, so they never become attacks.
        if( ai_motdata != -1 &&
            ai_motdata != -1000 &&
            ai_motdata != -999 &&
            ai_motdata != -998 &&
            ai_motdata != -997 &&
            ai_motdata != -996 &&
            ai_motdata != -995 &&
            ai_motdata != -994 &&
            ai_motdata != -993 &&
            ai_motdata != -992 &&
            ai_motdata != -991 &&
            ai_motdata != -990 &&
            ai_motdata != -989 &&
            ai_motdata != -988 &&
            ai_motdata != -987 &&
            ai_motdata != -986 &&
            ai_motdata != -985
            )
        {
            p_mani_attack.type = ai_motdata;
            p_mani_attack.rot_y = m_rot_y;
            // A valid attack gets a random delay of 0 to 45 in steps of 5, a fresh attack_uniq and
            // the READY state that starts the handshake.
            p_mani_attack.wait_time = (ActDef.ACT_RAND_I() % 10) * 5;

            //--攻撃ユニーク情報を設定
            m_attack_uniq++;
            p_mani_attack.attack_uniq = m_attack_uniq;
            m_sync_attack_state = ACT_SYNC_ATTACK_STATE.READY;
        }

        //--敵が残っていれば召喚終了に切り替え
        if( p_mani_attack.type == (int)ACT_MOTION_ENB_STATE.SUMMON1 || p_mani_attack.type == (int)ACT_MOTION_ENB_STATE.SUMMON2 )
        {
            // While stage enemies remain, a summon becomes the matching summon end, with the HP
            // markers cleared so no threshold is committed.
            int siz = ActMain.m_stage.GetStageEnemyCount();
            if( siz != 0 )
            {
                if( p_mani_attack.type == (int)ACT_MOTION_ENB_STATE.SUMMON1 )
                {
                    p_mani_attack.type = (int)ACT_MOTION_ENB_STATE.SUMMON_END1;
                }
                else
                {
                    p_mani_attack.type = (int)ACT_MOTION_ENB_STATE.SUMMON_END2;
                }
                p_mani_attack.hanyou[0] = 0;
                p_mani_attack.hanyou[1] = 0;
                m_ai_hp_action = 0;
                m_ai_hp_action_mot = ACT_MOTION_ENB_STATE.NONE;
            }
        }
    }

    //========================================
	/*!
	 * @brief  共通AI　攻撃ルーチン：移動
	 * @date    2013.08.15
	 */
    //========================================
    public void ExecComAiAttackMove( ref ActManipulateAttack p_mani_attack )
    {
        p_mani_attack.Init();
        p_mani_attack.type = (int)ACT_MOTION_ENB_STATE.NONE;	//--NONEにすると動かす

        // m_at_wait_time drops by 30 per second, and the attack core runs only once it is spent.
        if( m_at_wait_time > 0.0f )
        {
            m_at_wait_time -= Time.deltaTime * 30.0f;
        }
        else
        {
            ExecComAiAttack_core( ref p_mani_attack );
        }
    }

    //========================================
	/*!
	 * @brief  共通AI　攻撃ルーチン：ロック
	 * @date    2013.08.15
	 */
    //========================================
    public void ExecComAiAttackLock( ref ActManipulateAttack p_mani_attack )
    {
        p_mani_attack.Init();
        ActAiEnbData endata = ActLoadData.GetActEnemyBossAiData( (ACT_ENB_AI)m_ai );
        // Lock-style AI is expected here; a mismatch only triggers the debug break and the lock
        // table lookup still runs.
        if( (ACT_ENB_AI_KYORI_TYPE)endata.kyori_ai_type != ACT_ENB_AI_KYORI_TYPE.LOCK || endata.kyori_ai_id == -1 )
        {
            ActDef.DEBUG_BREAK();
        }

        ActAiKyoriLockSetData aimovedata = ActLoadData.GetActEnemyBossAiLockData( (ACT_ENB_AI_LOCK)(endata.kyori_ai_id) );

        // Attacks are chosen only from the three idle motions, and the current target is recorded
        // in hanyou[2].
        if( m_motion_state == (int)ACT_MOTION_ENB_STATE.IDLE01 ||
            m_motion_state == (int)ACT_MOTION_ENB_STATE.IDLE02 ||
            m_motion_state == (int)ACT_MOTION_ENB_STATE.IDLE03 )
        {
            p_mani_attack.hanyou[2] = m_tgt_player_id;

            //--警戒度が優先
            ACT_AI_HP ai_hp;
            // CheckHp moves one threshold at a time. Thresholds 75, 50, 25 and 10 map to attack
            // packs 0 to 3, and the subclass hook may adjust the choice.
            ai_hp = CheckHp();
            if( ai_hp != ACT_AI_HP.OK )
            {
                p_mani_attack.type = (int)ACT_MOTION_ENB_STATE.NONE;
                switch( ai_hp )
                {
                case ACT_AI_HP.HP_75:
                    p_mani_attack.type = CalcThinkAttackId( (ACT_ENB_AI)m_ai, 0 );
                    break;
                case ACT_AI_HP.HP_50:
                    p_mani_attack.type = CalcThinkAttackId( (ACT_ENB_AI)m_ai, 1 );
                    break;
                case ACT_AI_HP.HP_25:
                    p_mani_attack.type = CalcThinkAttackId( (ACT_ENB_AI)m_ai, 2 );
                    break;
                case ACT_AI_HP.HP_10:
                    p_mani_attack.type = CalcThinkAttackId( (ACT_ENB_AI)m_ai, 3 );
                    break;
                default:
                    break;
                }

                p_mani_attack.hanyou[0] = (int)ai_hp;
                ExecComAiAttackLock_HpAttack( ref p_mani_attack, ai_hp );
                if( p_mani_attack.type != (int)ACT_MOTION_ENB_STATE.NONE )
                {
                    //--思考時間セット
                    m_think_atk1_timer = 1.0f + (ActDef.ACT_RAND_I() % 100) * 0.01f;

                    //--同期攻撃セット
                    m_sync_attack_state = ACT_SYNC_ATTACK_STATE.READY;
                    m_attack_uniq++;
                    p_mani_attack.attack_uniq = m_attack_uniq;
                    m_sync_attack_ok[ActDef.m_self_id] = m_attack_uniq;
                }
            }

            //--警戒度でなければ攻撃ロックを行う
            if( p_mani_attack.type == (int)ACT_MOTION_ENB_STATE.NONE )
            {
                //--思考
                if( m_think_atk1_timer > 0.0f )
                {
                    //--タイマー更新
                    m_think_atk1_timer -= Time.deltaTime * 30.0f;
                }
                else
                {
                    Vector3 my_pos = m_model.m_vec_pos;
                    Vector3 tgt_pos = ActMain.m_player[m_tgt_player_id].m_model.m_vec_pos;
                    // Distance band and side are measured to the target, and the drawn row's
                    // action is read as an attack pack id whose lottery picks the motion. The
                    // row's think time reloads the timer.
                    m_ai_kyori_type = CalcAiThinkKyori( tgt_pos, my_pos );

                    Vector3 tgt_vec = m_model.m_kosi_pos - tgt_pos;
                    Vector3 my_vec = new Vector3();
                    float spsink = ActDef.ActSin( ActDef.DEGtoRAD( m_model.m_rot_y ) );
                    float spcos = ActDef.ActCos( ActDef.DEGtoRAD( m_model.m_rot_y ) );
                    my_vec.Set( spsink, 0, spcos );
                    m_ai_lr_type = CalcAiThinkLR( tgt_vec, my_vec );

                    m_ai_act_no = CalcAiKyoriLRAttackIdx( m_ai_kyori_type, m_ai_lr_type );

                    p_mani_attack.type = CalcThinkAttackId_ID( (ACT_ENB_AI)m_ai, (ACT_ENB_ATK)(aimovedata.kyori_data[(int)m_ai_kyori_type].action_data[m_ai_act_no].action) );
                    m_think_atk1_timer = aimovedata.kyori_data[(int)m_ai_kyori_type].action_data[m_ai_act_no].think_time;

                    //--同期攻撃セット
                    m_sync_attack_state = ACT_SYNC_ATTACK_STATE.READY;
                    m_attack_uniq++;
                    p_mani_attack.attack_uniq = m_attack_uniq;
                    m_sync_attack_ok[ActDef.m_self_id] = m_attack_uniq;
                }
            }

            //--敵が残っていれば召喚終了に切り替え
            if( p_mani_attack.type == (int)ACT_MOTION_ENB_STATE.SUMMON1 || p_mani_attack.type == (int)ACT_MOTION_ENB_STATE.SUMMON2 )
            {
                // With stage enemies left, a summon is held off while m_think_atk3_timer, in
                // seconds, is positive. After that it becomes the matching summon end and rearms
                // the timer for 1.00 to 1.99 seconds.
                int siz = ActMain.m_stage.GetStageEnemyCount();
                if( siz != 0 )
                {
                    if( m_think_atk3_timer > 0.0f )
                    {
                        //--タイマー更新
                        m_think_atk3_timer -= Time.deltaTime;

                        m_sync_attack_state = ACT_SYNC_ATTACK_STATE.NONE;
                        p_mani_attack.Init();
                        p_mani_attack.type = (int)ACT_MOTION_ENB_STATE.NONE;	//--NONEにすると動かす
                    }
                    else
                    {
                        if( p_mani_attack.type == (int)ACT_MOTION_ENB_STATE.SUMMON1 )
                        {
                            p_mani_attack.type = (int)ACT_MOTION_ENB_STATE.SUMMON_END1;
                        }
                        else
                        {
                            p_mani_attack.type = (int)ACT_MOTION_ENB_STATE.SUMMON_END2;
                        }

                        m_think_atk3_timer = 1.0f + (ActDef.ACT_RAND_I() % 100) * 0.01f;
                    }
                }
            }

            //--攻撃命令が有効であれば、攻撃命令系をイベント送信
            if( p_mani_attack.type != (int)ACT_MOTION_ENB_STATE.NONE )
            {
                //--AI：EXシーケンス
                if( p_mani_attack.type >= -994 && p_mani_attack.type <= -986 )
                {
                    m_ai_think_timer = 0;
                    m_ai_ex_play = ACT_EX_PLAY_STATE.PLAY;
                    m_ai_ex_play_idx = 0;
                    m_ai_ex_no = p_mani_attack.type - (-994);
                    ActAiExData ex_data = ActLoadData.GetActEnemyBossAiExData( endata.ex_id[m_ai_ex_no] );
                    m_ai_ex_counter = ex_data.action_data[m_ai_ex_play_idx].tunagi_frame;
                    p_mani_attack.type = aimovedata.kyori_data[(int)m_ai_kyori_type].action_data[m_ai_act_no].action;
                    m_sync_attack_state = ACT_SYNC_ATTACK_STATE.READY;
                }
                else
                {
                    m_ai_ex_play = ACT_EX_PLAY_STATE.NONE;
                    m_ai_ex_play_idx = 0;
                    m_ai_ex_no = 0;
                    m_ai_ex_counter = 0;
                }

                // Any chosen attack is broadcast as AI state and applied locally, not sent as an
                // attack order.
                ActEventBase ev_base;
                ev_base = new ActEventBase();
                ev_base.id = ACT_EVENT.EN_AI;
                ev_base.flag = ACT_EVENT_FLAG.SEND;
                ev_base.send_player_id = ActDef.m_self_id;
                ev_base.unique_id = 10;

                int size = CActEventMgr.s_act_event_size_tbl[(byte)ev_base.id];
                IntPtr event_data = Marshal.AllocHGlobal( size );

                ActEvent_EN_AI ev_data = new ActEvent_EN_AI();
                ev_data.chara_type = ACT_CHARA_TYPE.ENEMY_BOSS;
                ev_data.chara_idx = m_index;
                ev_data.ai_think_timer = m_ai_think_timer;
                ev_data.ai_kyori_type = m_ai_kyori_type;
                ev_data.ai_hp_action = m_ai_hp_action;
                ev_data.ai_act_no = m_ai_act_no;
                ev_data.ai_ex_play = m_ai_ex_play;
                ev_data.ai_ex_no = m_ai_ex_no;
                ev_data.ai_ex_play_idx = m_ai_ex_play_idx;
                ev_data.ai_ex_counter = m_ai_ex_counter;
                ev_data.think_player_id = m_think_player_id;
                ev_data.ai_act_end = m_ai_act_end;

                Marshal.StructureToPtr( ev_data, event_data, false );
                CActEventMgr.PushEvent( ev_base, event_data );
                if( event_data != IntPtr.Zero ) Marshal.FreeHGlobal( event_data );

                Event_EN_AI( ev_data );
            }
        }
    }

    //========================================
	/*!
	 * @brief  共通AI　攻撃ルーチン：ロック　警戒度攻撃
	 * @date    2013.08.23
	 */
    //========================================
    public virtual void ExecComAiAttackLock_HpAttack( ref ActManipulateAttack p_mani_attack, ACT_AI_HP check_hp )
    {
    }

    //========================================
	/*!
	 * @brief  共通AI　攻撃ルーチン：ロック　離れ左右から攻撃のインデックスを決める処理
	 * @date    2013.08.15
	 */
    //========================================
    public int CalcAiKyoriLRAttackIdx( ACT_AI_KYORI_TYPE kyori_type, ACT_AI_LR_TYPE lr_type )
    {
        // The distance table must be lock-style; otherwise 0 is returned.
        ActAiEnbData endata = ActLoadData.GetActEnemyBossAiData( (ACT_ENB_AI)m_ai );
        if( (ACT_ENB_AI_KYORI_TYPE)endata.kyori_ai_type != ACT_ENB_AI_KYORI_TYPE.LOCK || endata.kyori_ai_id == -1 )
        {
            ActDef.DEBUG_BREAK();
            return 0;
        }

        int result_idx = 0;

        //--抽選
        int rand_max = 0;
        int[] rand_ary = new int[ACT_AI_ACT_COUNT_MAX];
        for( int i=0; i<ACT_AI_ACT_COUNT_MAX; ++i )
        {
            rand_ary[i] = 0;
        }

        ActAiKyoriLockSetData aimovedata = ActLoadData.GetActEnemyBossAiLockData( (ACT_ENB_AI_LOCK)(endata.kyori_ai_id) );
        // The lottery draws only inside the block for the side: with ACT_AI_ACT_COUNT_MAX 8, side
        // value 1 uses rows 8 to 15, and the absolute row is returned. All-zero weights return 0.
        int lrsft = (int)lr_type * ACT_AI_ACT_COUNT_MAX;
        for( int i=0; i<ACT_AI_ACT_COUNT_MAX; ++i )
        {
            rand_max += aimovedata.kyori_data[(int)kyori_type].action_data[lrsft + i].kakuritu;
            rand_ary[i] = rand_max;
        }

        //--内部的剰余系乱数（余りが5以上の値は偏りが出ている）
        int val = 0;
        if( rand_max > 0 )
        {
            val = ActDef.ACT_RAND_I() % rand_max;
        }

        //--抽選結果
        for( int i=0; i<ACT_AI_ACT_COUNT_MAX; ++i )
        {
            if( val < rand_ary[i] )
            {
                result_idx = i + lrsft;
                break;
            }
        }

        return result_idx;
    }

    //========================================
	/*!
	 * @brief  共通AI　警戒度チェック
	 * @date    2013.08.15
	 */
    //========================================
    public ACT_AI_HP CheckHpAttack()
    {
        // A threshold counts when m_hp_state's numeric value is below it, the matching hp_act
        // entry is not NONE, and the HP rate is at or below its fraction. Checks run from HP_10 up
        // to HP_100 and a later pass overwrites an earlier one, so the result is the mildest
        // threshold not yet handled.
        ActAiEnbData endata = ActLoadData.GetActEnemyBossAiData( (ACT_ENB_AI)m_ai );
        float rate = (float)m_hp / (float)m_param.hp;

        ACT_AI_HP res_hp = ACT_AI_HP.OK;
        if( ((int)m_hp_state) < ((int)ACT_AI_HP.HP_10) && endata.hp_act[5] != (int)ACT_MOTION_ENB_STATE.NONE && rate <= 0.1f )
        {
            res_hp = ACT_AI_HP.HP_10;
        }

        if( ((int)m_hp_state) < ((int)ACT_AI_HP.HP_25) && endata.hp_act[4] != (int)ACT_MOTION_ENB_STATE.NONE && rate <= 0.25f )
        {
            res_hp = ACT_AI_HP.HP_25;
        }

        if( ((int)m_hp_state) < ((int)ACT_AI_HP.HP_50) && endata.hp_act[3] != (int)ACT_MOTION_ENB_STATE.NONE && rate <= 0.5f )
        {
            res_hp = ACT_AI_HP.HP_50;
        }

        if( ((int)m_hp_state) < ((int)ACT_AI_HP.HP_75) && endata.hp_act[2] != (int)ACT_MOTION_ENB_STATE.NONE && rate <= 0.75f )
        {
            res_hp = ACT_AI_HP.HP_75;
        }

        if( ((int)m_hp_state) < ((int)ACT_AI_HP.HP_100) && endata.hp_act[1] != (int)ACT_MOTION_ENB_STATE.NONE && rate <= 1.0f )
        {
            res_hp = ACT_AI_HP.HP_100;
        }
        return res_hp;
    }

    //========================================
	/*!
	 * @brief  共通AI　警戒度チェック
	 * @date    2013.08.15
	 */
    //========================================
    public ACT_AI_HP CheckHp()
    {
        // Each threshold follows only from the one before it, so one call advances at most one
        // step: at HP_75 with the rate at 0.3 it returns HP_50, and HP_25 waits for a later call.
        float rate = (float)m_hp / (float)m_param.hp;

        ACT_AI_HP res_hp = ACT_AI_HP.OK;

        if( m_hp_state == ACT_AI_HP.OK && rate <= 0.75f )
        {
            res_hp = ACT_AI_HP.HP_75;
        }
        if( m_hp_state == ACT_AI_HP.HP_75 && rate <= 0.50f )
        {
            res_hp = ACT_AI_HP.HP_50;
        }
        if( m_hp_state == ACT_AI_HP.HP_50 && rate <= 0.25f )
        {
            res_hp = ACT_AI_HP.HP_25;
        }
        if( m_hp_state == ACT_AI_HP.HP_25 && rate <= 0.10f )
        {
            res_hp = ACT_AI_HP.HP_10;
        }

        return res_hp;
    }

    //========================================
	/*!
	 * @brief  共通AI　離れ判定
	 * @date    2013.08.15
	 */
    //========================================
    public ACT_AI_KYORI_TYPE CalcAiThinkKyori( Vector3 tgt_pos, Vector3 my_pos )
    {
        // Squared horizontal distance is compared with the squared band radii, so no square root
        // is needed. With radii 3 and 8, a distance of 5 (25 against 9 and 64) gives MIDDLE;
        // anything at 8 or beyond is LONG.
        ACT_AI_KYORI_TYPE kyori_type = ACT_AI_KYORI_TYPE.LONG;
        float x_my = tgt_pos.x - my_pos.x;
        float z_my = tgt_pos.z - my_pos.z;
        float range_my = x_my * x_my + z_my * z_my;

        ActAiEnbData endata = ActLoadData.GetActEnemyBossAiData( (ACT_ENB_AI)m_ai );
        if( endata.kyori_ai_id == -1 )
        {
            ActDef.DEBUG_BREAK();
            return kyori_type;
        }
        float r1 = 0;
        float r2 = 0;
        if( (ACT_ENB_AI_KYORI_TYPE)endata.kyori_ai_type == ACT_ENB_AI_KYORI_TYPE.MOVE )
        {
            ActAiKyoriMoveSetData aimovedata = ActLoadData.GetActEnemyBossAiMoveData( (ACT_ENB_AI_MOVE)(endata.kyori_ai_id) );
            r1 = aimovedata.kyori_data[(int)ACT_AI_KYORI_TYPE.CLOSE].kyori * aimovedata.kyori_data[(int)ACT_AI_KYORI_TYPE.CLOSE].kyori;
            r2 = aimovedata.kyori_data[(int)ACT_AI_KYORI_TYPE.MIDDLE].kyori * aimovedata.kyori_data[(int)ACT_AI_KYORI_TYPE.MIDDLE].kyori;
        }
        else
        {
            ActAiKyoriLockSetData ailockdata = ActLoadData.GetActEnemyBossAiLockData( (ACT_ENB_AI_LOCK)(endata.kyori_ai_id) );
            r1 = ailockdata.kyori_data[(int)ACT_AI_KYORI_TYPE.CLOSE].kyori * ailockdata.kyori_data[(int)ACT_AI_KYORI_TYPE.CLOSE].kyori;
            r2 = ailockdata.kyori_data[(int)ACT_AI_KYORI_TYPE.MIDDLE].kyori * ailockdata.kyori_data[(int)ACT_AI_KYORI_TYPE.MIDDLE].kyori;
        }



        if( range_my < r1 )
        {
            kyori_type = ACT_AI_KYORI_TYPE.CLOSE;
        }
        else if( range_my < r2 )
        {
            kyori_type = ACT_AI_KYORI_TYPE.MIDDLE;
        }
        else
        {
            kyori_type = ACT_AI_KYORI_TYPE.LONG;
        }

        return kyori_type;
    }

    //========================================
	/*!
	 * @brief  共通AI　左右判定
	 * @date    2013.08.15
	 */
    //========================================
    public ACT_AI_LR_TYPE CalcAiThinkLR( Vector3 tgt_vec, Vector3 my_vec )
    {
        ACT_AI_LR_TYPE ret = ACT_AI_LR_TYPE.LEFT;

        // Only the horizontal parts count. The cross product's y equals my.z * tgt.x - my.x *
        // tgt.z, so my (0,0,1) with tgt (1,0,0) gives 1, which is RIGHT; zero or below gives LEFT.
        tgt_vec.y = 0.0f;
        my_vec.y = 0.0f;
        if( Vector3.Cross( my_vec, tgt_vec ).y > 0.0f )
        {
            ret = ACT_AI_LR_TYPE.RIGHT;
        }
        else
        {
            ret = ACT_AI_LR_TYPE.LEFT;
        }

        return ret;
    }

    //========================================
	/*!
	 * @brief  共通AI　ターゲット決定
	 * @date    2013.08.15
	 */
    //========================================
    public int CalcThinkTargetPlayer( ACT_AI_TGT_TYPE tgt_type )
    {
        // Any case that finds nobody keeps the current target.
        int result_idx = m_tgt_player_id;
        switch( tgt_type )
        {
        case ACT_AI_TGT_TYPE.IKARI:
            result_idx = m_tgt_player_id;
            break;
        case ACT_AI_TGT_TYPE.CLOSE:
            {
                // CLOSE starts at a squared distance of 10000, so players 100 or more units away
                // are ignored.
                float dist = 10000.0f;
                for( int i=0; i<4; ++i )
                {
                    if( ActMain.m_player[i] != null && ActMain.m_player[i].IsCalc_live() )
                    {
                        float x_my = ActMain.m_player[i].m_model.m_vec_pos.x - m_model.m_vec_pos.x;
                        float z_my = ActMain.m_player[i].m_model.m_vec_pos.z - m_model.m_vec_pos.z;
                        float range_my = x_my * x_my + z_my * z_my;
                        if( range_my < dist )
                        {
                            dist = range_my;
                            result_idx = i;
                        }
                    }
                }
            } break;
        case ACT_AI_TGT_TYPE.FAR:
            {
                // FAR keeps the live player with the largest squared distance above zero.
                float dist = 0.0f;
                for( int i=0; i<4; ++i )
                {
                    if( ActMain.m_player[i] != null && ActMain.m_player[i].IsCalc_live() )
                    {
                        float x_my = ActMain.m_player[i].m_model.m_vec_pos.x - m_model.m_vec_pos.x;
                        float z_my = ActMain.m_player[i].m_model.m_vec_pos.z - m_model.m_vec_pos.z;
                        float range_my = x_my * x_my + z_my * z_my;
                        if( range_my > dist )
                        {
                            dist = range_my;
                            result_idx = i;
                        }
                    }
                }
            } break;
        case ACT_AI_TGT_TYPE.RANDOM:
            {
                // RANDOM counts live players, rolls an index below the count, and walks to that
                // live player. For example, with players 0, 2 and 3 alive and a roll of 1, player
                // 2 is chosen.
                int count = 0;
                for( int i=0; i<4; ++i )
                {
                    if( ActMain.m_player[i] != null && ActMain.m_player[i].IsCalc_live() )
                    {
                        count++;
                    }
                }
                if( count > 0 )
                {
                    int res_player_idx = ActDef.ACT_RAND_I() % count;
                    for( int i=0; i<4; ++i )
                    {
                        if( ActMain.m_player[i] != null && ActMain.m_player[i].IsCalc_live() )
                        {
                            if( res_player_idx > 0 )
                            {
                                res_player_idx--;
                            }
                            else
                            {
                                result_idx = i;
                                break;
                            }
                        }
                    }
                }
            } break;
        case ACT_AI_TGT_TYPE.RANDOM_NOT_TGT:
            {
                // Same draw, excluding the current target.
                int count = 0;
                for( int i=0; i<4; ++i )
                {
                    if( ActMain.m_player[i] != null && ActMain.m_player[i].IsCalc_live() && m_tgt_player_id != i )
                    {
                        count++;
                    }
                }
                if( count > 0 )
                {
                    int res_player_idx = ActDef.ACT_RAND_I() % count;
                    for( int i=0; i<4; ++i )
                    {
                        if( ActMain.m_player[i] != null && ActMain.m_player[i].IsCalc_live() && m_tgt_player_id != i )
                        {
                            if( res_player_idx > 0 )
                            {
                                res_player_idx--;
                            }
                            else
                            {
                                result_idx = i;
                                break;
                            }
                        }
                    }
                }
            } break;
        default:
            ActDef.DEBUG_BREAK();
            break;
        }
        return result_idx;
    }

    //========================================
	/*!
	 * @brief  共通AI 思考攻撃IDを計算処理
	 * @date    2013.08.15
	 */
    //========================================
    public int CalcThinkAttackId( ACT_ENB_AI ai, int idx )
    {
        // Pack index must be below ACT_ENB_THINK_ATK_PAC_MAX; its atk_id is resolved by
        // CalcThinkAttackId_ID.
        if( idx >= 0 && idx < ACT_ENB_THINK_ATK_PAC_MAX )
        {
            int result_id = (int)ACT_MOTION_ENB_STATE.NONE;

            ActAiEnbData endata = ActLoadData.GetActEnemyBossAiData( ai );
            ACT_ENB_ATK atk_id = endata.atk_id[idx];

            result_id = CalcThinkAttackId_ID( ai, atk_id );

            return result_id;
        }
        else
        {
            ActDef.DEBUG_BREAK();
            return (int)ACT_MOTION_ENB_STATE.NONE;
        }
    }

    //========================================
	/*!
	 * @brief  共通AI 思考攻撃IDを計算処理
	 * @date    2013.08.15
	 */
    //========================================
    public int CalcThinkAttackId_ID( ACT_ENB_AI ai, ACT_ENB_ATK atk_think )
    {
        // Weighted lottery over the pack's entries, returning the winning at_mot_state. All-zero
        // weights, or an id out of range, give NONE.
        if( (short)atk_think >= 0 && (short)atk_think < (short)ACT_ENB_ATK.MAX )
        {
            int result_id = (int)ACT_MOTION_ENB_STATE.NONE;

            //--抽選
            int rand_max = 0;
            int[] rand_ary = new int[ACT_ENB_THINK_ATK_COUNT_MAX];
            for( int i=0; i<ACT_ENB_THINK_ATK_COUNT_MAX; ++i )
            {
                rand_ary[i] = 0;
            }

            ActEnemyBossAtkData thinkdata = ActLoadData.GetActEnemyBossAttackData( atk_think );

            for( int i=0; i<ACT_ENB_THINK_ATK_COUNT_MAX; ++i )
            {
                rand_max += thinkdata.data[i].kakuritu;
                rand_ary[i] = rand_max;
            }

            //--内部的剰余系乱数（余りが5以上の値は偏りが出ている）
            int val = 0;
            if( rand_max > 0 )
            {
                val = ActDef.ACT_RAND_I() % rand_max;
            }

            //--抽選結果
            for( int i=0; i<ACT_ENB_THINK_ATK_COUNT_MAX; ++i )
            {
                if( val < rand_ary[i] )
                {
                    result_id = thinkdata.data[i].at_mot_state;
                    break;
                }
            }

            return result_id;
        }
        else
        {
            ActDef.DEBUG_BREAK();
            return (int)ACT_MOTION_ENB_STATE.NONE;
        }
    }

    //========================================
	/*!
	 * @brief  AIやEXプレイ情報をクリア
	 * @date    2013.08.23
	 */
    //========================================
    public void ClearAiEx()
    {
        // Resets the AI draw and EX state, and a pending warikomi, to their starting values.
        m_ai_kyori_type = ACT_AI_KYORI_TYPE.CLOSE;
        m_ai_act_no = 0;
        m_ai_think_timer = 0;
        m_ai_ex_play = ACT_EX_PLAY_STATE.NONE;
        m_ai_ex_no = 0;
        m_ai_ex_counter = 0;
        m_ai_ex_play_idx = 0;
        m_ai_act_end = 0;
        m_warikomi_motion_state = (int)ACT_MOTION_ENB_STATE.NONE;
    }

    //========================================
	/*!
	 * @brief  ボス撃破時専用カメラ強制設置
	 * @date    2013.08.28
	 */
    //========================================
    public void SetForceBossDeadCamera()
    {
        // Placement data comes from the tower's stage for the current floor. Without a dead camera
        // nothing moves.
        ActTowerData twdata = ActLoadData.GetActTowerData( ActMain.m_stage_set.GetTowerID() );
        ActStageData stdata_pre = ActLoadData.GetActStageData( twdata.stage_id[ActMain.m_stage_set.m_kaisou] );
        ActPlacementData pldata = ActLoadData.GetActPlacementData( stdata_pre.placement_id );
        if( pldata.dead_camera != ACT_CAMERA.NONE )
        {
            Vector3 cam_pos = Vector3.zero;
            cam_pos.Set( pldata.dead_x, pldata.dead_y, pldata.dead_z );
            ActMain.m_camera.SetForceCamera( pldata.dead_camera, cam_pos, pldata.dead_ang );
            ActMain.m_camera.Exec( 1 );

            //--ボスのモーション指定
            ActMain.SetBossMotionPlayer();
            // The boss is placed at the placement's death point and angle; m_move_speed holds the
            // displacement, and ExecModel then passes it to m_model.Exec.
            m_speedv.Set( 0, 0, 0 );
            m_move_speed.Set( pldata.dead_boss_x - m_model.m_pos.x, pldata.dead_boss_y - m_model.m_pos.y, pldata.dead_boss_z - m_model.m_pos.z );
            m_model.m_pos.Set( pldata.dead_boss_x, pldata.dead_boss_y, pldata.dead_boss_z );
            m_model.m_vec_pos = m_model.m_pos;
            m_hosei_pos = m_model.m_pos;
            m_tgt_pos = m_model.m_pos;
            m_tgt_rot_y = pldata.dead_boss_ang;
            m_rot_y = m_tgt_rot_y;
            m_model.m_rot_y = m_rot_y;
            m_air = 0;
            ExecModel( FORCE_LOCK.OFF );
        }
    }

    //========================================
	/*!
	 * @brief  ボス逃げ時カメラ強制設置
	 * @date    2017.01.15
	 */
    //========================================
    public void SetForceBossLeaveCamera()
    {
        // Same as the dead camera, using the leave fields.
        ActTowerData twdata = ActLoadData.GetActTowerData( ActMain.m_stage_set.GetTowerID() );
        ActStageData stdata_pre = ActLoadData.GetActStageData( twdata.stage_id[ActMain.m_stage_set.m_kaisou] );
        ActPlacementData pldata = ActLoadData.GetActPlacementData( stdata_pre.placement_id );

        if( pldata.leave_camera != ACT_CAMERA.NONE )
        {
            Vector3 cam_pos = Vector3.zero;
            cam_pos.Set( pldata.leave_x, pldata.leave_y, pldata.leave_z );
            ActMain.m_camera.SetForceCamera( pldata.leave_camera, cam_pos, pldata.leave_ang );
            ActMain.m_camera.Exec( 1 );

            //--ボスのモーション指定
            ActMain.SetBossMotionPlayer();
            m_speedv.Set( 0, 0, 0 );
            m_move_speed.Set( pldata.leave_boss_x - m_model.m_pos.x, pldata.leave_boss_y - m_model.m_pos.y, pldata.leave_boss_z - m_model.m_pos.z );
            m_model.m_pos.Set( pldata.leave_boss_x, pldata.leave_boss_y, pldata.leave_boss_z );
            m_model.m_vec_pos = m_model.m_pos;
            m_hosei_pos = m_model.m_pos;
            m_tgt_pos = m_model.m_pos;
            m_tgt_rot_y = pldata.leave_boss_ang;
            m_rot_y = m_tgt_rot_y;
            m_model.m_rot_y = m_rot_y;
            m_air = 0;
            ExecModel( FORCE_LOCK.OFF );
        }
    }

    //========================================
	/*!
	 * @brief  ターゲットの攻撃中イベント（イベント送信です）
	 * @date    2013.10.08
	 */
    //========================================
    public void Event_ATTACK_BOSS_CHECK( ActEventBase ev_base, ActEvent_ATTACK_BOSS_CHECK ev_data )
    {
        // Player index is checked against both arrays before use.
        if( ev_data.player_idx < 0 || ev_data.player_idx >= m_no_event_pl_timer.Length || ev_data.player_idx >= m_sync_attack_ok.Length )
        {
            return;
        }
        // A check counts as life only for the attack currently known here.
        if( m_attack_uniq == ev_data.attack_uniq )
        {
            // When the clients disagree on the target and this client is not it, the peer is
            // accepted only if the local target index is higher than the peer's.
            if( m_tgt_player_id != ev_data.tgt_idx && m_tgt_player_id != ActDef.m_self_id )
            {
                if( m_tgt_player_id > ev_data.tgt_idx )
                {
                    m_no_event_pl_timer[ev_data.player_idx] = 0.0f;
                }
            }
            else
            {
                //--同期攻撃の正常値監視
                if( m_sync_attack_state == ACT_SYNC_ATTACK_STATE.READY_SEND_OK &&
                    ev_data.sync_attack_state == ACT_SYNC_ATTACK_STATE.READY_SEND_WAIT )
                {
                    //--正常値
                    if( m_attack_uniq == m_sync_attack_ok[ev_data.player_idx] )
                    {
                        m_no_event_pl_timer[ev_data.player_idx] = 0.0f;
                    }
                }
                else if( m_sync_attack_state == ACT_SYNC_ATTACK_STATE.END_WAIT &&
                        ev_data.sync_attack_state == ACT_SYNC_ATTACK_STATE.END_WAIT )
                {
                    m_no_event_pl_timer[ev_data.player_idx] = 0.0f;
                }
                else if( m_sync_attack_state == ACT_SYNC_ATTACK_STATE.READY_SEND_WAIT &&
                        ev_data.sync_attack_state == ACT_SYNC_ATTACK_STATE.READY_SEND_OK )
                {
                    m_no_event_pl_timer[ev_data.player_idx] = 0.0f;
                }
                else if( m_sync_attack_state == ACT_SYNC_ATTACK_STATE.NONE &&
                        ev_data.sync_attack_state == ACT_SYNC_ATTACK_STATE.NONE )
                {
                    m_no_event_pl_timer[ev_data.player_idx] = 0.0f;
                }
            }
        }
    }

    //========================================
	/*!
	 * @brief  攻撃イベントをスキップして、遷移させる
	 * @date    2013.10.08
	 */
    //========================================
    public void ExecNoEvent()
    {
        // A state change restarts every wait timer and the check interval.
        if( m_no_event_sync_state != m_sync_attack_state )
        {
            m_no_event_sync_state = m_sync_attack_state;
            m_no_event_atk_timer = 0;
            for( int i=0; i<4; ++i )
            {
                m_no_event_pl_timer[i] = 0.0f;
            }
        }

        // No watchdog runs during the entrance motion.
        if( m_motion_state == (int)ACT_MOTION_ENB_STATE.APPEAR )
        {
            return;
        }


        //--自分がターゲットなら同期待ちを完了させる
        if( m_tgt_player_id == ActDef.m_self_id )
        {
            // The target's client can promote its own waiting order to READY_OK, since no SYNC_OK
            // will come for it.
            if( m_sync_attack_state == ACT_SYNC_ATTACK_STATE.READY_SEND_WAIT )
            {
                ActDef.DEBUG_BREAK();
                m_sync_attack_state = ACT_SYNC_ATTACK_STATE.READY_OK;
            }
        }

        int tgt_idx = m_tgt_player_id;
        if( m_no_event_sync_state != ACT_SYNC_ATTACK_STATE.ACT_END )
        {
            // Outside ACT_END a check event goes out every ACT_ATTACK_BOSS_CHECK_TIME calls. It
            // carries this client's attack, state and target so peers can reset their timers for
            // it.
            m_no_event_atk_timer++;
            if( m_no_event_atk_timer >= (ACT_ATTACK_BOSS_CHECK_TIME) )
            {
                m_no_event_atk_timer = 0;
                ActEventBase ev_base;
                ev_base = new ActEventBase();
                ev_base.id = ACT_EVENT.ATTACK_BOSS_CHECK;
                ev_base.flag = ACT_EVENT_FLAG.SEND;
                ev_base.send_player_id = ActDef.m_self_id;
                ev_base.unique_id = 10;

                int size = CActEventMgr.s_act_event_size_tbl[(byte)ev_base.id];
                IntPtr event_data = Marshal.AllocHGlobal( size );

                ActEvent_ATTACK_BOSS_CHECK ev_data = new ActEvent_ATTACK_BOSS_CHECK();
                ev_data.player_idx = ActDef.m_self_id;
                ev_data.boss_idx = m_index;
                ev_data.attack_uniq = m_attack_uniq;
                ev_data.sync_attack_state = m_sync_attack_state;
                ev_data.tgt_idx = m_tgt_player_id;

                Marshal.StructureToPtr( ev_data, event_data, false );
                CActEventMgr.PushEvent( ev_base, event_data );
                if( event_data != IntPtr.Zero ) Marshal.FreeHGlobal( event_data );
            }

            // While waiting for first reports, a peer that has sent none is timed. The limit is
            // ACT_NO_EVENT_TIME minus 10 frames per local player id, so player 2 gives up 20
            // frames before player 0; that peer is then marked skipped and told with a skip event.
            if( m_sync_attack_state == ACT_SYNC_ATTACK_STATE.READY_SEND_OK )
            {
                //--初期同期失敗
                for( int i=0; i<4; ++i )
                {
                    if( ActMain.m_player[i] != null )
                    {
                        if( ActMain.m_player[i].IsCalc() || ActMain.m_player[i].IsCalc_dead_wait() )
                        {
                            if( ActDef.act_load_param.player[i].ghost == false )
                            {
                                if( i != ActDef.m_self_id && m_sync_attack_ok[i] == 0 && m_no_event_skip_flag[i] == 0 )
                                {
                                    m_no_event_pl_timer[i] += Time.deltaTime * 30.0f;
                                    if( m_no_event_pl_timer[i] >= (ACT_NO_EVENT_TIME - (ActDef.m_self_id * 10)) )
                                    {
                                        m_no_event_skip_flag[i] = 1;
                                        {
                                            ActEventBase ev_base;
                                            ev_base = new ActEventBase();
                                            ev_base.id = ACT_EVENT.ATTACK_BOSS_SKIP;
                                            ev_base.flag = ACT_EVENT_FLAG.SEND;
                                            ev_base.send_player_id = ActDef.m_self_id;
                                            ev_base.unique_id = 10;

                                            int size = CActEventMgr.s_act_event_size_tbl[(byte)ev_base.id];
                                            IntPtr event_data = Marshal.AllocHGlobal( size );

                                            ActEvent_ATTACK_BOSS_SKIP ev_data = new ActEvent_ATTACK_BOSS_SKIP();
                                            ev_data.player_idx = i;
                                            ev_data.boss_idx = m_index;

                                            Marshal.StructureToPtr( ev_data, event_data, false );
                                            CActEventMgr.PushEvent( ev_base, event_data );
                                            if( event_data != IntPtr.Zero ) Marshal.FreeHGlobal( event_data );
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else if( m_sync_attack_state == ACT_SYNC_ATTACK_STATE.END_WAIT )
            {
                //-同期攻撃終了失敗
                for( int i=0; i<4; ++i )
                {
                    if( ActMain.m_player[i] != null )
                    {
                        if( ActMain.m_player[i].IsCalc() || ActMain.m_player[i].IsCalc_dead_wait() )
                        {
                            if( ActDef.act_load_param.player[i].ghost == false )
                            {
                                // While waiting for end confirmations, a silent peer is skipped
                                // the same way. If it is the target, a new target is chosen
                                // instead.
                                if( i != ActDef.m_self_id && m_sync_attack_end_ok[i] == 0 && m_no_event_skip_flag[i] == 0 )
                                {
                                    m_no_event_pl_timer[i] += Time.deltaTime * 30.0f;
                                    if( m_no_event_pl_timer[i] >= ACT_NO_EVENT_TIME - (ActDef.m_self_id * 10) )
                                    {
                                        m_no_event_skip_flag[i] = 1;

                                        if( i != tgt_idx )
                                        {
                                            {
                                                ActEventBase ev_base;
                                                ev_base = new ActEventBase();
                                                ev_base.id = ACT_EVENT.ATTACK_BOSS_SKIP;
                                                ev_base.flag = ACT_EVENT_FLAG.SEND;
                                                ev_base.send_player_id = ActDef.m_self_id;
                                                ev_base.unique_id = 10;

                                                int size = CActEventMgr.s_act_event_size_tbl[(byte)ev_base.id];
                                                IntPtr event_data = Marshal.AllocHGlobal( size );

                                                ActEvent_ATTACK_BOSS_SKIP ev_data = new ActEvent_ATTACK_BOSS_SKIP();
                                                ev_data.player_idx = i;
                                                ev_data.boss_idx = m_index;

                                                Marshal.StructureToPtr( ev_data, event_data, false );
                                                CActEventMgr.PushEvent( ev_base, event_data );
                                                if( event_data != IntPtr.Zero ) Marshal.FreeHGlobal( event_data );
                                            }
                                        }
                                        else
                                        {
                                            //--ターゲット変更
                                            int change_target_idx = -1;
                                            // The replacement is the other counted player with the
                                            // most ikari whose own timer is still below the limit
                                            // minus one check interval, meaning it was heard from
                                            // recently. With none, this client takes the target
                                            // itself; the change is broadcast and applied.
                                            int ikari = 0;
                                            for( int c=0; c<4; ++c )
                                            {
                                                if( ActMain.m_player[c] != null )
                                                {
                                                    if( ActMain.m_player[c].IsCalc() || ActMain.m_player[c].IsCalc_dead_wait() )
                                                    {
                                                        if( ikari <= m_ikari[c] || change_target_idx == -1 )
                                                        {
                                                            if( c != i )
                                                            {
                                                                if( m_no_event_pl_timer[c] < (ACT_NO_EVENT_TIME - ACT_ATTACK_BOSS_CHECK_TIME - (ActDef.m_self_id * 10)) )
                                                                {
                                                                    ikari = m_ikari[c];
                                                                    change_target_idx = c;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            if( change_target_idx == -1 )
                                            {
                                                ActDef.DEBUG_BREAK();
                                                change_target_idx = ActDef.m_self_id;
                                            }

                                            ActEventBase ev_base;
                                            ev_base = new ActEventBase();
                                            ev_base.id = ACT_EVENT.CHANGE_TGT;
                                            ev_base.flag = ACT_EVENT_FLAG.SEND;
                                            ev_base.send_player_id = ActDef.m_self_id;


                                            int size = CActEventMgr.s_act_event_size_tbl[(byte)ev_base.id];
                                            IntPtr event_data = Marshal.AllocHGlobal( size );

                                            ActEvent_CHANGE_TGT ev_data = new ActEvent_CHANGE_TGT();
                                            ev_data.chara_type = ACT_CHARA_TYPE.ENEMY_BOSS;
                                            ev_data.chara_idx = m_index;
                                            ev_data.player_idx = change_target_idx;

                                            Marshal.StructureToPtr( ev_data, event_data, false );
                                            CActEventMgr.PushEvent( ev_base, event_data );
                                            if( event_data != IntPtr.Zero ) Marshal.FreeHGlobal( event_data );

                                            Event_CHANGE_TGT( ev_data );
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // In the remaining states every other counted peer must keep sending checks, and
                // the same skip or retarget rules apply.
                for( int i=0; i<4; ++i )
                {
                    if( ActMain.m_player[i] != null )
                    {
                        if( ActMain.m_player[i].IsCalc() || ActMain.m_player[i].IsCalc_dead_wait() )
                        {
                            if( ActDef.act_load_param.player[i].ghost == false )
                            {
                                if( i != ActDef.m_self_id && m_no_event_skip_flag[i] == 0 )
                                {
                                    m_no_event_pl_timer[i] += Time.deltaTime * 30.0f;
                                    if( m_no_event_pl_timer[i] >= (ACT_NO_EVENT_TIME - (ActDef.m_self_id * 10)) )
                                    {
                                        m_no_event_skip_flag[i] = 1;

                                        if( i != tgt_idx )
                                        {
                                            {
                                                ActEventBase ev_base;
                                                ev_base = new ActEventBase();
                                                ev_base.id = ACT_EVENT.ATTACK_BOSS_SKIP;
                                                ev_base.flag = ACT_EVENT_FLAG.SEND;
                                                ev_base.send_player_id = ActDef.m_self_id;
                                                ev_base.unique_id = 10;

                                                int size = CActEventMgr.s_act_event_size_tbl[(byte)ev_base.id];
                                                IntPtr event_data = Marshal.AllocHGlobal( size );

                                                ActEvent_ATTACK_BOSS_SKIP ev_data = new ActEvent_ATTACK_BOSS_SKIP();
                                                ev_data.player_idx = i;
                                                ev_data.boss_idx = m_index;

                                                Marshal.StructureToPtr( ev_data, event_data, false );
                                                CActEventMgr.PushEvent( ev_base, event_data );
                                                if( event_data != IntPtr.Zero ) Marshal.FreeHGlobal( event_data );
                                            }
                                        }
                                        else
                                        {
                                            //--ターゲット変更
                                            int change_target_idx = -1;
                                            int ikari = 0;
                                            for( int c=0; c<4; ++c )
                                            {
                                                if( ActMain.m_player[c] != null )
                                                {
                                                    if( ActMain.m_player[c].IsCalc() || ActMain.m_player[c].IsCalc_dead_wait() )
                                                    {
                                                        if( ikari <= m_ikari[c] || change_target_idx == -1 )
                                                        {
                                                            if( c != i )
                                                            {
                                                                if( m_no_event_pl_timer[c] < (ACT_NO_EVENT_TIME - ACT_ATTACK_BOSS_CHECK_TIME - (ActDef.m_self_id * 10)) )
                                                                {
                                                                    ikari = m_ikari[c];
                                                                    change_target_idx = c;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            if( change_target_idx == -1 )
                                            {
                                                ActDef.DEBUG_BREAK();
                                                change_target_idx = ActDef.m_self_id;
                                            }

                                            ActEventBase ev_base;
                                            ev_base = new ActEventBase();
                                            ev_base.id = ACT_EVENT.CHANGE_TGT;
                                            ev_base.flag = ACT_EVENT_FLAG.SEND;
                                            ev_base.send_player_id = ActDef.m_self_id;


                                            int size = CActEventMgr.s_act_event_size_tbl[(byte)ev_base.id];
                                            IntPtr event_data = Marshal.AllocHGlobal( size );

                                            ActEvent_CHANGE_TGT ev_data = new ActEvent_CHANGE_TGT();
                                            ev_data.chara_type = ACT_CHARA_TYPE.ENEMY_BOSS;
                                            ev_data.chara_idx = m_index;
                                            ev_data.player_idx = change_target_idx;

                                            Marshal.StructureToPtr( ev_data, event_data, false );
                                            CActEventMgr.PushEvent( ev_base, event_data );
                                            if( event_data != IntPtr.Zero ) Marshal.FreeHGlobal( event_data );

                                            Event_CHANGE_TGT( ev_data );
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    //========================================
	/*!
	 * @brief  スキップボタンを許可していないプレイヤーが存在するか
	 * @date    2014.02.20
	 */
    //========================================
    public int CheckNoSkip()
    {
        // Returns 0 as soon as any present player is marked skipped, 1 otherwise.
        int ret = 1;
        for( int i=0; i<4; ++i )
        {
            if( ActMain.m_player[i] != null )
            {
                if( ActMain.m_player[i].IsCalc() || ActMain.m_player[i].IsCalc_dead_wait() )
                {
                    if( m_no_event_skip_flag[i] == 1 )
                    {
                        ret = 0;
                        break;
                    }
                }
            }
        }
        return ret;
    }

    //========================================
	/*!
	 * @brief  遠い場所のプレイヤー
	 * @date    2013.02.05
	 */
    //========================================
    public int CalcLongPlayerIdx()
    {
        // Farthest live player beyond a squared distance of 100, that is more than 10 units away;
        // -1 if nobody qualifies.
        int result_idx = -1;
        float dist = 100.0f;
        for( int i=0; i<4; ++i )
        {
            if( ActMain.m_player[i] != null && ActMain.m_player[i].IsCalc_live() )
            {
                float x_my = ActMain.m_player[i].m_model.m_vec_pos.x - m_model.m_vec_pos.x;
                float z_my = ActMain.m_player[i].m_model.m_vec_pos.z - m_model.m_vec_pos.z;
                float range_my = x_my * x_my + z_my * z_my;
                if( range_my > dist )
                {
                    dist = range_my;
                    result_idx = i;
                }
            }
        }
        return result_idx;
    }

    //========================================
	/*!
	 * @brief  やられアニメーションかどうか
	 * @date    2013. 11 .12
	 */
    //========================================
    public virtual bool IsYarareMotion()
    {
        // Chance, stun and numb motions count as down motions; DEAD and LEAVE do not.
        if( m_motion_state == (int)ACT_MOTION_ENB_STATE.CHANCE_ST ||
            m_motion_state == (int)ACT_MOTION_ENB_STATE.STUN_ST ||
            m_motion_state == (int)ACT_MOTION_ENB_STATE.STUN_EN ||
            m_motion_state == (int)ACT_MOTION_ENB_STATE.NUMB_ST ||
            m_motion_state == (int)ACT_MOTION_ENB_STATE.NUMB_EN ||
            m_motion_state == (int)ACT_MOTION_ENB_STATE.CHANCE_EN )
        {
            return true;
        }
        return false;
    }

    //========================================
	/*!
	 * @brief  汎用情報
	 * @date    2013.11.30
	 */
    //========================================
    public virtual void Event_HANYOU( ActEventBase ev_base, ActEvent_HANYOU data )
    {
    }

    //========================================
	/*!
	 * @brief	アニメーションで発生するエフェクトを解析する
	 * @date	2014.02.12
	 */
    //========================================
    public static void AnalysisActData( ref Dictionary<ACT_EFFECT, int> _list_result, ACT_ENB_AI _enum_ai )
    {
        // Builds the motion list from the AI tables, adds the common and job motions, then follows
        // next_state links.
        List<ACT_MOTION_ENB_STATE> list_motion = new List<ACT_MOTION_ENB_STATE>();
        ACT_ENB_JOB enum_job = CActEnemyBoss.AnalysisActAiData( ref list_motion, _enum_ai );

        CActEnemyBoss.AddCommonMotionState( ref list_motion, enum_job );

        CActEnemyBoss.AnalysisActMotionState( ref list_motion, enum_job );

        //--
        _list_result = new Dictionary<ACT_EFFECT, int>();
        CActEnemyBoss.AnalysisActMotionData( ref _list_result, list_motion, enum_job );

        // If the AI can turn into its successor, by an AI_CHANGE motion or by membership in
        // s_consecutive_ai, the successor's counts are merged in too. This recursion continues for
        // as long as each AI in the chain qualifies.
        bool chk_ai_change = list_motion.Contains( ACT_MOTION_ENB_STATE.AI_CHANGE ) || CActEnemyBoss.s_consecutive_ai.Contains( _enum_ai );
        list_motion = null;

        CActEnemyBoss.AnalysisCommonData( ref _list_result, enum_job );

        if( chk_ai_change )
        {
            Dictionary<ACT_EFFECT, int> list_tmp = null;
            ACT_ENB_AI enum_ai = (ACT_ENB_AI)((short)_enum_ai + 1);

            CActEnemyBoss.AnalysisActData( ref list_tmp, enum_ai );
            CActCharaBase.ComparisonCountDictionary<ACT_EFFECT>( ref _list_result, ref list_tmp );

            list_tmp = null;
        }
    }

    //========================================
	/*!
	 * @brief	アニメーションで発生する飛翔体を解析する
	 * @date	2014.02.12
	 */
    //========================================
    public static void AnalysisActData( ref Dictionary<ACT_ATTACK_ENB_FLY, int> _list_result, ACT_ENB_AI _enum_ai )
    {
        // Same walk as the effect version, counting projectile ids instead.
        List<ACT_MOTION_ENB_STATE> list_motion = new List<ACT_MOTION_ENB_STATE>();
        ACT_ENB_JOB enum_job = CActEnemyBoss.AnalysisActAiData( ref list_motion, _enum_ai );

        CActEnemyBoss.AddCommonMotionState( ref list_motion, enum_job );

        CActEnemyBoss.AnalysisActMotionState( ref list_motion, enum_job );

        //--
        _list_result = new Dictionary<ACT_ATTACK_ENB_FLY, int>();
        CActEnemyBoss.AnalysisActMotionData( ref _list_result, list_motion, enum_job );

        bool chk_ai_change = list_motion.Contains( ACT_MOTION_ENB_STATE.AI_CHANGE ) || CActEnemyBoss.s_consecutive_ai.Contains( _enum_ai );
        list_motion = null;

        CActEnemyBoss.AnalysisCommonData( ref _list_result, enum_job );

        if( chk_ai_change )
        {
            Dictionary<ACT_ATTACK_ENB_FLY, int> list_tmp = null;
            ACT_ENB_AI enum_ai = (ACT_ENB_AI)((short)_enum_ai + 1);

            CActEnemyBoss.AnalysisActData( ref list_tmp, enum_ai );
            CActCharaBase.ComparisonCountDictionary<ACT_ATTACK_ENB_FLY>( ref _list_result, ref list_tmp );

            list_tmp = null;
        }
    }

    //========================================
	/*!
	 * @brief	エネミーＡＩの内容を解析する
	 * @date	2014.02.12
	 */
    //========================================
    public static ACT_ENB_JOB AnalysisActAiData( ref List<ACT_MOTION_ENB_STATE> _list_motion, ACT_ENB_AI _enum_ai )
    {
        // Gathers every motion id named by the AI's distance rows, EX steps, hp_act entries,
        // active chance slots and attack packs, and returns the AI's job. Missing AI data returns
        // NONE with the list unchanged.
        ActAiEnbData data_ai = ActLoadData.GetActEnemyBossAiData( _enum_ai );
        if( data_ai != null )
        {
            ACT_ENB_AI_KYORI_TYPE enum_kyori_type = (ACT_ENB_AI_KYORI_TYPE)data_ai.kyori_ai_type;
            if( enum_kyori_type == ACT_ENB_AI_KYORI_TYPE.MOVE )
            {
                ACT_ENB_AI_MOVE enum_move = (ACT_ENB_AI_MOVE)data_ai.kyori_ai_id;
                ActAiKyoriMoveSetData data_ai_kyori_move = ActLoadData.GetActEnemyBossAiMoveData( enum_move );
                if( data_ai_kyori_move != null )
                {
                    for( int i = data_ai_kyori_move.kyori_data.Length - 1; i >= 0; i-- )
                    {
                        ActAiKyoriMoveData data_ai_move = data_ai_kyori_move.kyori_data[i];
                        for( int j = data_ai_move.action_data.Length - 1; j >= 0; j-- )
                        {
                            CActCharaBase.AddActMotionStateList( ref _list_motion, (ACT_MOTION_ENB_STATE)data_ai_move.action_data[j].action );
                        }
                    }
                }
            }
            else
            {
                ACT_ENB_AI_LOCK enum_lock = (ACT_ENB_AI_LOCK)data_ai.kyori_ai_id;
                ActAiKyoriLockSetData data_ai_kyori_lock = ActLoadData.GetActEnemyBossAiLockData( enum_lock );
                if( data_ai_kyori_lock != null )
                {
                    for( int i = data_ai_kyori_lock.kyori_data.Length - 1; i >= 0; i-- )
                    {
                        ActAiKyoriLockData data_ai_lock = data_ai_kyori_lock.kyori_data[i];
                        for( int j = data_ai_lock.action_data.Length - 1; j >= 0; j-- )
                        {
                            CActCharaBase.AddActMotionStateList( ref _list_motion, (ACT_MOTION_ENB_STATE)data_ai_lock.action_data[j].action );
                        }
                    }
                }
            }

            for( int i = data_ai.ex_id.Length - 1; i >= 0; i-- )
            {
                ACT_ENB_AI_EX enum_ex = data_ai.ex_id[i];
                ActAiExData data_ai_ex = ActLoadData.GetActEnemyBossAiExData( enum_ex );
                if( data_ai_ex != null )
                {
                    for( int j = data_ai_ex.action_data.Length - 1; j >= 0; j-- )
                    {
                        CActCharaBase.AddActMotionStateList( ref _list_motion, (ACT_MOTION_ENB_STATE)data_ai_ex.action_data[j].action );
                    }
                }
            }

            for( int i = data_ai.hp_act.Length - 1; i >= 0; i-- )
            {
                CActCharaBase.AddActMotionStateList( ref _list_motion, (ACT_MOTION_ENB_STATE)data_ai.hp_act[i] );
            }

            for( int i = data_ai.chance.Length - 1; i >= 0; i-- )
            {
                ActAiEnbChanceData data_chance = data_ai.chance[i];
                if( data_chance.chance_id != ACT_CHANCE_BOSS_ID.NONE )
                {
                    CActCharaBase.AddActMotionStateList( ref _list_motion, data_chance.yarare_mot_state );
                }
            }

            for( int i = data_ai.atk_id.Length - 1; i >= 0; i-- )
            {
                ACT_ENB_ATK enum_enb_atk = data_ai.atk_id[i];
                ActEnemyBossAtkData data_enb_atk = ActLoadData.GetActEnemyBossAttackData( enum_enb_atk );
                if( data_enb_atk != null )
                {
                    for( int j = data_enb_atk.data.Length - 1; j >= 0; j-- )
                    {
                        CActCharaBase.AddActMotionStateList( ref _list_motion, (ACT_MOTION_ENB_STATE)data_enb_atk.data[j].at_mot_state );
                    }
                }
            }

            return (ACT_ENB_JOB)data_ai.job_id;
        }

        return ACT_ENB_JOB.NONE;
    }

    //========================================
	/*!
	 * @brief	共通モーションを追加する
	 * @date	2014.02.12
	 */
    //========================================
    protected static void AddCommonMotionState( ref List<ACT_MOTION_ENB_STATE> _list_motion
                                              , ACT_MOTION_ENB_STATE[] _common_motion_state )
    {
        // Adds each motion of the given array to the list through AddActMotionStateList.
        foreach( ACT_MOTION_ENB_STATE enum_mot_stt in _common_motion_state )
        {
            CActCharaBase.AddActMotionStateList( ref _list_motion, enum_mot_stt );
        }
    }

    //========================================
	/*!
	 * @brief	共通モーションを追加する
	 * @date	2014.02.12
	 */
    //========================================
    public static void AddCommonMotionState( ref List<ACT_MOTION_ENB_STATE> _list_motion
                                           , ACT_ENB_JOB _enum_job )
    {
        // Every boss gets the common set, and DULLA, GLIZM and TITAN each add their own.
        CActEnemyBoss.AddCommonMotionState( ref _list_motion, CActEnemyBoss.s_common_motion_state );

        switch( _enum_job )
        {
            case ACT_ENB_JOB.DULLA:
                {
                    CActEnemyBoss.AddCommonMotionState( ref _list_motion, s_common_motion_state_dulla );
                    break;
                }
            case ACT_ENB_JOB.GLIZM:
                {
                    CActEnemyBoss.AddCommonMotionState( ref _list_motion, s_common_motion_state_glizm );
                    break;
                }
            case ACT_ENB_JOB.TITAN:
                {
                    CActEnemyBoss.AddCommonMotionState( ref _list_motion, s_common_motion_state_titan );
                    break;
                }
        }
    }

    //========================================
	/*!
	 * @brief	エネミーＡＩの内容を解析する
	 * @date	2014.02.12
	 */
    //========================================
    public static void AnalysisActMotionState( ref List<ACT_MOTION_ENB_STATE> _list_motion, ACT_ENB_JOB _enum_job )
    {
        // Count is re-read on each pass, so states appended by the loop are visited in turn, which
        // follows next_state chains from every listed motion.
        for( int i = 0; i < _list_motion.Count; i++ )
        {
            ACT_MOTION_ENB_STATE enum_motion = _list_motion[i];
            ActMotionEnemyBossState data_motion_state = ActLoadData.GetActMotionEnemyBossState( enum_motion );
            if( data_motion_state != null )
            {
                CActCharaBase.AddActMotionStateList( ref _list_motion, data_motion_state.next_state[(short)_enum_job] );
            }
        }
    }

    //========================================
	/*!
	 * @brief	共通データを解析する
	 * @date	2014.02.12
	 */
    //========================================
    public static void AnalysisCommonData( ref Dictionary<ACT_EFFECT, int> _dic_effect, ACT_ENB_JOB _enum_job )
    {
        // The same seven status changes are counted once for every boss, whatever its job.
        CActEnemyBoss.AnalysisActStatusChangeData( ref _dic_effect, ACT_STATUS_CHANGE.C_MIDOKU, 1 );
        CActEnemyBoss.AnalysisActStatusChangeData( ref _dic_effect, ACT_STATUS_CHANGE.DARUMA, 1 );
        CActEnemyBoss.AnalysisActStatusChangeData( ref _dic_effect, ACT_STATUS_CHANGE.CRYSTAL, 1 );
        CActEnemyBoss.AnalysisActStatusChangeData( ref _dic_effect, ACT_STATUS_CHANGE.COAT, 1 );
        CActEnemyBoss.AnalysisActStatusChangeData( ref _dic_effect, ACT_STATUS_CHANGE.SILVER, 1 );
        CActEnemyBoss.AnalysisActStatusChangeData( ref _dic_effect, ACT_STATUS_CHANGE.GOLD, 1 );
        CActEnemyBoss.AnalysisActStatusChangeData( ref _dic_effect, ACT_STATUS_CHANGE.FACE, 1 );
    }

    //========================================
	/*!
	 * @brief	共通データを解析する
	 * @date	2014.02.12
	 */
    //========================================
    public static void AnalysisCommonData( ref Dictionary<ACT_ATTACK_ENB_FLY, int> _dic_attack_fly, ACT_ENB_JOB _enum_job )
    {
        CActEnemyBoss.AnalysisActStatusChangeData( ref _dic_attack_fly, ACT_STATUS_CHANGE.C_MIDOKU, 1 );
        CActEnemyBoss.AnalysisActStatusChangeData( ref _dic_attack_fly, ACT_STATUS_CHANGE.DARUMA, 1 );
        CActEnemyBoss.AnalysisActStatusChangeData( ref _dic_attack_fly, ACT_STATUS_CHANGE.CRYSTAL, 1 );
        CActEnemyBoss.AnalysisActStatusChangeData( ref _dic_attack_fly, ACT_STATUS_CHANGE.COAT, 1 );
        CActEnemyBoss.AnalysisActStatusChangeData( ref _dic_attack_fly, ACT_STATUS_CHANGE.SILVER, 1 );
        CActEnemyBoss.AnalysisActStatusChangeData( ref _dic_attack_fly, ACT_STATUS_CHANGE.GOLD, 1 );
        CActEnemyBoss.AnalysisActStatusChangeData( ref _dic_attack_fly, ACT_STATUS_CHANGE.FACE, 1 );
    }

    //========================================
	/*!
	 * @brief	モーションの内容を解析する
	 * @date	2014.02.12
	 */
    //========================================
    public static void AnalysisActMotionData( ref Dictionary<ACT_EFFECT, int> _dic_effect, List<ACT_MOTION_ENB_STATE> _list_motion, ACT_ENB_JOB _enum_job )
    {
        // Each motion's attack slots are counted into a fresh dictionary that
        // ComparisonCountDictionary then merges into the result.
        foreach( ACT_MOTION_ENB_STATE enum_motion in _list_motion )
        {
            ActMotionEnemyBossData data_motion = ActLoadData.GetActMotionEnemyBossData( enum_motion );
            if( data_motion != null )
            {
                Dictionary<ACT_EFFECT, int> list_tmp = new Dictionary<ACT_EFFECT, int>();

                for( int i = data_motion.at_job_id.Length - 1; i >= 0; i-- )
                {
                    ACT_ATTACK_ENB_JOB enum_enb_job = data_motion.at_job_id[i];
                    ActAttackEnbJobData data_enb_job = ActLoadData.GetActAttackEnemyBossJobData( enum_enb_job );
                    if( data_enb_job != null )
                    {
                        CActEnemyBoss.AnalysisActAttackData( ref list_tmp, data_enb_job.attack_id[(short)_enum_job], 1 );
                    }
                }

                CActCharaBase.ComparisonCountDictionary<ACT_EFFECT>( ref _dic_effect, ref list_tmp );

                list_tmp = null;
            }
        }
    }

    //========================================
	/*!
	 * @brief	モーションの内容を解析する
	 * @date	2014.02.12
	 */
    //========================================
    public static void AnalysisActMotionData( ref Dictionary<ACT_ATTACK_ENB_FLY, int> _dic_fly, List<ACT_MOTION_ENB_STATE> _list_motion, ACT_ENB_JOB _enum_job )
    {
        foreach( ACT_MOTION_ENB_STATE enum_motion in _list_motion )
        {
            ActMotionEnemyBossData data_motion = ActLoadData.GetActMotionEnemyBossData( enum_motion );
            if( data_motion != null )
            {
                Dictionary<ACT_ATTACK_ENB_FLY, int> list_tmp = new Dictionary<ACT_ATTACK_ENB_FLY, int>();

                for( int i = data_motion.at_job_id.Length - 1; i >= 0; i-- )
                {
                    ACT_ATTACK_ENB_JOB enum_enb_job = data_motion.at_job_id[i];
                    ActAttackEnbJobData data_enb_job = ActLoadData.GetActAttackEnemyBossJobData( enum_enb_job );
                    if( data_enb_job != null )
                    {
                        CActEnemyBoss.AnalysisActAttackData( ref list_tmp, data_enb_job.attack_id[(short)_enum_job], 1 );
                    }
                }

                CActCharaBase.ComparisonCountDictionary<ACT_ATTACK_ENB_FLY>( ref _dic_fly, ref list_tmp );

                list_tmp = null;
            }
        }
    }

    //========================================
	/*!
	 * @brief	敵の攻撃データの内容を解析する
	 * @date	2014.02.13
	 */
    //========================================
    public static void AnalysisActAttackData( ref Dictionary<ACT_EFFECT, int> _dic_effect, ACT_ATTACK_ENB _enum_attack, int _num_count )
    {
        // An attack's hits, projectiles and effect plays are counted with the given multiplier.
        ActAttackData data_attack = ActLoadData.GetActAttackEnemyBossData( _enum_attack );
        if( data_attack != null )
        {
            for( int i = data_attack.hit.Length - 1; i >= 0; i-- )
            {
                CActEnemyBoss.AnalysisActAttackHitData( ref _dic_effect, (ACT_ATTACK_ENB_HIT)data_attack.hit[i], _num_count );
            }

            for( int i = data_attack.fly.Length - 1; i >= 0; i-- )
            {
                CActEnemyBoss.AnalysisActAttackFlyData( ref _dic_effect, (ACT_ATTACK_ENB_FLY)data_attack.fly[i], _num_count );
            }

            for( int i = data_attack.eff_play.Length - 1; i >= 0; i-- )
            {
                CActEnemyBoss.AnalysisActEffectPlayData( ref _dic_effect, (ACT_EFFECT_PLAY_ENB)data_attack.eff_play[i], _num_count );
            }
        }
    }

    //========================================
	/*!
	 * @brief	敵の攻撃データの内容を解析する
	 * @date	2014.02.13
	 */
    //========================================
    public static void AnalysisActAttackData( ref Dictionary<ACT_ATTACK_ENB_FLY, int> _dic_fly, ACT_ATTACK_ENB _enum_attack, int _num_count )
    {
        // The projectile count skips effect plays, which cannot add projectiles.
        ActAttackData data_attack = ActLoadData.GetActAttackEnemyBossData( _enum_attack );
        if( data_attack != null )
        {
            for( int i = data_attack.hit.Length - 1; i >= 0; i-- )
            {
                CActEnemyBoss.AnalysisActAttackHitData( ref _dic_fly, (ACT_ATTACK_ENB_HIT)data_attack.hit[i], _num_count );
            }

            for( int i = data_attack.fly.Length - 1; i >= 0; i-- )
            {
                CActEnemyBoss.AnalysisActAttackFlyData( ref _dic_fly, (ACT_ATTACK_ENB_FLY)data_attack.fly[i], _num_count );
            }
        }
    }

    //========================================
	/*!
	 * @brief	敵の攻撃データの当たり判定の回数を数える
	 * @date	2014.02.13
	 */
    //========================================
    protected static int AnalysisActAttackHitData_GetHitCount( ActAttackHitData _attack_hit_data )
    {
        // A hit is assumed to land radius + 1 times, capped at 8 for LONG or SHORT hits and at the
        // player count otherwise. Radius 2.5 gives 3; radius 10 gives 8 for LONG and 4 with four
        // players otherwise.
        int res_hit_count = (int)_attack_hit_data.radius + 1;
        if( _attack_hit_data.hit_target == ACT_HIT_TGT.LONG ||
           _attack_hit_data.hit_target == ACT_HIT_TGT.SHORT )
        {
            if( res_hit_count > 8 )
            {
                res_hit_count = 8;
            }
        }
        else
        {
            if( res_hit_count > ActDef.act_load_param.player_count )
            {
                res_hit_count = ActDef.act_load_param.player_count;
            }
        }

        return res_hit_count;
    }

    //========================================
	/*!
	 * @brief	敵の攻撃データの当たり判定を解析する
	 * @date	2014.02.13
	 */
    //========================================
    protected static void AnalysisActAttackHitData( ref Dictionary<ACT_EFFECT, int> _dic_effect, ACT_ATTACK_ENB_HIT _enum_attack_hit, int _num_count )
    {
        ActAttackHitData data_attack_hit = ActLoadData.GetActAttackEnemyBossHitData( _enum_attack_hit );
        if( data_attack_hit != null )
        {
            // The hit's status change and damage effect are counted once per assumed landing,
            // times the caller's multiplier.
            int res_hit_count = CActEnemyBoss.AnalysisActAttackHitData_GetHitCount( data_attack_hit ) * _num_count;

            CActEnemyBoss.AnalysisActStatusChangeData( ref _dic_effect, data_attack_hit.status_change, res_hit_count );
            CActEnemyBoss.AnalysisActEffectPlayData( ref _dic_effect, (ACT_EFFECT_PLAY_ENB)data_attack_hit.damage_eff, res_hit_count );
        }
    }

    //========================================
	/*!
	 * @brief	敵の攻撃データの当たり判定を解析する
	 * @date	2014.02.13
	 */
    //========================================
    protected static void AnalysisActAttackHitData( ref Dictionary<ACT_ATTACK_ENB_FLY, int> _dic_fly, ACT_ATTACK_ENB_HIT _enum_attack_hit, int _num_count )
    {
        ActAttackHitData data_attack_hit = ActLoadData.GetActAttackEnemyBossHitData( _enum_attack_hit );
        if( data_attack_hit != null )
        {
            int res_hit_count = CActEnemyBoss.AnalysisActAttackHitData_GetHitCount( data_attack_hit ) * _num_count;

            CActEnemyBoss.AnalysisActStatusChangeData( ref _dic_fly, data_attack_hit.status_change, res_hit_count );
        }
    }

    //========================================
	/*!
	 * @brief	敵の攻撃データの飛翔体を解析する
	 * @date	2014.02.13
	 */
    //========================================
    public static void AnalysisActAttackFlyData( ref Dictionary<ACT_EFFECT, int> _dic_effect, ACT_ATTACK_ENB_FLY _enum_attack_fly, int _num_count )
    {
        ActAttackFlyData data_attack_fly = ActLoadData.GetActAttackEnemyBossFlyData( _enum_attack_fly );
        if( data_attack_fly != null )
        {
            //--飛翔体は当たる可能性があるため、倍数
            int res_hit_count = _num_count * 2;

            if( data_attack_fly.eff_id != ACT_EFFECT.NONE )
            {
                CActCharaBase.AddCountDictionary<ACT_EFFECT>( ref _dic_effect, data_attack_fly.eff_id, res_hit_count );
            }

            CActEnemyBoss.AnalysisActAttackData( ref _dic_effect, (ACT_ATTACK_ENB)data_attack_fly.bom_at_id, res_hit_count );
        }
    }

    //========================================
	/*!
	 * @brief	敵の攻撃データの飛翔体を解析する
	 * @date	2014.02.13
	 */
    //========================================
    public static void AnalysisActAttackFlyData( ref Dictionary<ACT_ATTACK_ENB_FLY, int> _dic_fly, ACT_ATTACK_ENB_FLY _enum_attack_fly, int _num_count )
    {
        ActAttackFlyData data_attack_fly = ActLoadData.GetActAttackEnemyBossFlyData( _enum_attack_fly );
        if( data_attack_fly != null )
        {
            //--飛翔体は当たる可能性があるため、倍数
            int res_hit_count = _num_count * 2;

            // The projectile id itself is counted here, which is what LoadEnemyBossFly reads.
            CActCharaBase.AddCountDictionary<ACT_ATTACK_ENB_FLY>( ref _dic_fly, _enum_attack_fly, res_hit_count );

            CActEnemyBoss.AnalysisActAttackData( ref _dic_fly, (ACT_ATTACK_ENB)data_attack_fly.bom_at_id, res_hit_count );
        }
    }

    //========================================
	/*!
	 * @brief	状態異常データを解析する
	 * @date	2014.02.13
	 */
    //========================================
    protected static void AnalysisActStatusChangeData( ref Dictionary<ACT_EFFECT, int> _dic_effect, ACT_STATUS_CHANGE _enum_status_change, int _num_count )
    {
        // A status change may bring an attack, a projectile attack, a hit, a projectile and an
        // effect, all counted at the given rate.
        ActStatusChangeData data_st_cng = ActLoadData.GetActStatusChangeData( _enum_status_change );
        if( data_st_cng != null )
        {
            CActEnemyBoss.AnalysisActAttackData( ref _dic_effect, (ACT_ATTACK_ENB)data_st_cng.at_id, _num_count );
            CActEnemyBoss.AnalysisActAttackData( ref _dic_effect, (ACT_ATTACK_ENB)data_st_cng.fly_at_id, _num_count );

            CActEnemyBoss.AnalysisActAttackHitData( ref _dic_effect, (ACT_ATTACK_ENB_HIT)data_st_cng.hit_id, _num_count );

            CActEnemyBoss.AnalysisActAttackFlyData( ref _dic_effect, (ACT_ATTACK_ENB_FLY)data_st_cng.fly_id, _num_count );

            CActEnemyBoss.AnalysisActEffectPlayData( ref _dic_effect, (ACT_EFFECT_PLAY_ENB)data_st_cng.eff, _num_count );
        }
    }

    //========================================
	/*!
	 * @brief	状態異常データを解析する
	 * @date	2014.02.13
	 */
    //========================================
    protected static void AnalysisActStatusChangeData( ref Dictionary<ACT_ATTACK_ENB_FLY, int> _dic_fly, ACT_STATUS_CHANGE _enum_status_change, int _num_count )
    {
        ActStatusChangeData data_st_cng = ActLoadData.GetActStatusChangeData( _enum_status_change );
        if( data_st_cng != null )
        {
            CActEnemyBoss.AnalysisActAttackData( ref _dic_fly, (ACT_ATTACK_ENB)data_st_cng.at_id, _num_count );
            CActEnemyBoss.AnalysisActAttackData( ref _dic_fly, (ACT_ATTACK_ENB)data_st_cng.fly_at_id, _num_count );

            CActEnemyBoss.AnalysisActAttackHitData( ref _dic_fly, (ACT_ATTACK_ENB_HIT)data_st_cng.hit_id, _num_count );

            CActEnemyBoss.AnalysisActAttackFlyData( ref _dic_fly, (ACT_ATTACK_ENB_FLY)data_st_cng.fly_id, _num_count );
        }
    }

    //========================================
	/*!
	 * @brief	エフェクトプレイデータを解析する
	 * @date	2014.02.13
	 */
    //========================================
    protected static void AnalysisActEffectPlayData( ref Dictionary<ACT_EFFECT, int> _dic_effect, ACT_EFFECT_PLAY_ENB _enum_effect_play, int _num_count )
    {
        // Only effect plays with a real effect id add to the count.
        ActEffectPlayData data_eff_play = ActLoadData.GetActEffectPlayEnemyBossData( _enum_effect_play );
        if( data_eff_play != null && data_eff_play.eff_id != ACT_EFFECT.NONE )
        {
            CActCharaBase.AddCountDictionary<ACT_EFFECT>( ref _dic_effect, data_eff_play.eff_id, _num_count );
        }
    }
}
