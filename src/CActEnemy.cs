/*
 * Runs one enemy character. It loads the model and fly objects, places and resets the enemy, and
 * steps it every frame. Each Exec call takes one of two paths. A limited path runs during hit
 * stop, stop, paralysis or sleep. The normal path advances AI sequences, movement, attacks, damage
 * timers, the model and queued motions. Decisions made by ExecAiThink, ExecAiMove, ExecAiAttack
 * and SetDamage are packed into events, pushed through CActEventMgr and then applied locally
 * through the matching Event_ handler. Motion changes go through three priority queues (next,
 * attack, interrupt), which ExeMotionState commits. Static Analysis methods walk the AI, motion,
 * attack and status tables to count the effects and flies an enemy may need.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Runtime.InteropServices;
using System.Xml.XPath;
/// <summary>
/// 敵クラス
/// </summary>
public class CActEnemy : CActEnemyBase
{
    /// <summary>
    /// Slots of m_st_change_time, which follows ACT_ST_SPECIAL.
    /// </summary>
    public enum ACT_ST_CHANGE_TYPE
    {
        /// <summary>
        /// Each member takes its value from the matching ACT_ST_SPECIAL member, so an index built
        /// from either enum reaches the same m_st_change_time slot. Exec, ExecModel, IsDamage,
        /// IsArmor and Event_DAMAGE read these slots as per-call counters, and ExecModel also reads
        /// the SLOW slot of m_st_change_rate.
        /// </summary>
        STOP = (int)ACT_ST_SPECIAL.STOP,
        SIBIRE = (int)ACT_ST_SPECIAL.STUN,       // 痺れ
        NEMURI = (int)ACT_ST_SPECIAL.SLEEP,      // 眠り
        SLOW = (int)ACT_ST_SPECIAL.SLOW,
        MUTEKI = (int)ACT_ST_SPECIAL.MUTEKI,
        ARMOR = (int)ACT_ST_SPECIAL.S_ARMOR,
    }
    /// <summary>
    /// 出現するまでの時間
    /// </summary>
    public float m_wait_time = 0;
    /// <summary>
    /// 置かれているステージのインデックス
    /// </summary>
    public int m_place_stage_idx = 0;
    /// <summary>
    /// 攻撃待機時間
    /// </summary>
    public float m_at_wait_time = 0;
    /// <summary>
    /// 移動送信カウンタ
    /// </summary>
    public int m_move_send_timer;
    /// <summary>
    /// スタンカウンタ
    /// </summary>
    public int m_stan;
    /// <summary>
    /// 敵AI思考タイマー
    /// </summary>
    public float m_ai_think_timer;
    /// <summary>
    /// 敵AI対象との距離タイプ
    /// </summary>
    public ACT_AI_KYORI_TYPE m_ai_kyori_type;
    /// <summary>
    /// 敵AI体力による行動フラグ
    /// </summary>
    public int m_ai_hp_action;
    /// <summary>
    /// 敵AI行動インデックス
    /// </summary>
    public int m_ai_act_no;
    /// <summary>
    /// 敵AI拡張実行状態
    /// </summary>
    public ACT_EX_PLAY_STATE m_ai_ex_play;
    /// <summary>
    /// 敵AI拡張番号
    /// </summary>
    public int m_ai_ex_no;
    /// <summary>
    /// 敵AI拡張行動インデックス
    /// </summary>
    public int m_ai_ex_play_idx;
    /// <summary>
    /// 敵AI拡張カウンタ
    /// </summary>
    public float m_ai_ex_counter;
    /// <summary>
    /// 敵AI行動終了フラグ
    /// </summary>
    public int m_ai_act_end;
    /// <summary>
    /// HP状態
    /// </summary>
    public ACT_AI_HP m_hp_state;
    /// <summary>
    /// 置かれている場所のインデックス
    /// </summary>
    public int m_place_idx;
    /// <summary>
    /// AI切り替えタイマー
    /// </summary>
    public int m_ai_change_timer;
    /// <summary>
    /// AI切り替えフラグ
    /// </summary>
    public int m_ai_change_flag;
    /// <summary>
    /// ダメージ回避開始フラグ
    /// </summary>
    public bool m_damage_kaihi;
    /// <summary>
    /// ダメージ回避累積ダメージ
    /// </summary>
    public int m_damage_kaihi_damage;
    /// <summary>
    /// ダメージ回避モーションタイプ
    /// </summary>
    public ACT_MOTION_EN_STATE m_damage_kaihi_mot_state;
    /// <summary>
    /// デバッグ敵制御距離
    /// </summary>
    public ACT_AI_KYORI_TYPE m_debug_en_ctr_kyori;
    /// <summary>
    /// デバッグ敵制御行動インデックス
    /// </summary>
    public int m_debug_en_ctr_kyori_idx;
    /// <summary>
    /// 攻撃の移動方向計算で制限に当たった場合、キャラ同士が離れるようにする
    ///  当たり判定方向.xに大きくは飛ばないが、飛ぶのは問題ないので
    /// </summary>
    public float numPushRadius;

    /// <summary>
    /// 移動送信時間
    /// </summary>
    public static int EN_MOVE_SEND_TIME = 5;

    /// <summary>
    /// 近距離計算距離
    /// </summary>
    public static float ACT_CLOSE_RANGE = 2;
    /// <summary>
    /// 遠距離計算距離最大
    /// </summary>
    public static float ACT_LONG_RANGE_MAX = 10;
    /// <summary>
    /// 遠距離計算距離最小
    /// </summary>
    public static float ACT_LONG_RANGE_MIN = 5;
    /// <summary>
    /// 遠距離攻撃距離最大
    /// </summary>
    public static float ACT_LONG_ATK_RANGE_MAX = 12;
    /// <summary>
    /// This is the lower bound of the LONG attack band. IsCalcAiTypeAttackOK squares both bounds
    /// and compares them with the squared planar distance. With 4 and 12, a LONG attack is allowed
    /// only when the anger target is more than 4 and less than 12 units away on the XZ plane.
    /// </summary>
    public static float ACT_LONG_ATK_RANGE_MIN = 4;
    /// <summary>
    /// 敵後退移動速度倍率
    /// </summary>
    public static float ACT_EN_BACK_SPEED_RATE = 0.5f;
    /// <summary>
    /// AI変更時間
    /// </summary>
    public static float ACT_CHANGE_AI_MINO_TIME = 1 * 60 * 60;

    /// <summary>
    /// 拡張AIつなぎ:攻撃モーションとして設定
    /// </summary>
    private const float ACT_AI_EX_TUNAGI_ATTACK = -1000f;
    /// <summary>
    /// 拡張AIつなぎ:割り込みモーションとして設定
    /// </summary>
    private const float ACT_AI_EX_TUNAGI_WARIKOMI = -999f;

    /// <summary>
    /// 共通モーションステート
    /// </summary>
    protected static ACT_MOTION_EN_STATE[] s_common_motion_state = new ACT_MOTION_EN_STATE[] {
        ACT_MOTION_EN_STATE.IDLE,
        ACT_MOTION_EN_STATE.DOWN,
        ACT_MOTION_EN_STATE.RUN,
        ACT_MOTION_EN_STATE.WALK_FRONT,
        ACT_MOTION_EN_STATE.WALK_LEFT,
        ACT_MOTION_EN_STATE.WALK_RIGHT,
        ACT_MOTION_EN_STATE.WALK_BACK,
        ACT_MOTION_EN_STATE.EMOTION01,
        ACT_MOTION_EN_STATE.FUKI_DOWN_AO,
        ACT_MOTION_EN_STATE.FUKI_DOWN_UT,
        ACT_MOTION_EN_STATE.FUKI_F_START,
        ACT_MOTION_EN_STATE.FUKI_B_START,
        ACT_MOTION_EN_STATE.YARARE_F_DOWN_D,
        ACT_MOTION_EN_STATE.YARARE_F_DOWN_L,
        ACT_MOTION_EN_STATE.YARARE_B_DOWN_D,
        ACT_MOTION_EN_STATE.YARARE_B_DOWN_L,
        ACT_MOTION_EN_STATE.SMN_END,
        ACT_MOTION_EN_STATE.SMN_START,
    };

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="idx">敵の配列インデックス</param>
    public CActEnemy(int idx)
    {
        // Only defaults are set here, because the model does not exist until Load. InitReset
        // overwrites most of these fields, and there the next and attack motion states become NONE
        // instead of IDLE. m_index never changes after construction. It is the key for
        // CActFlyManager, for event payloads, for m_shutugen_se and for the shadow height offset.
        m_wait_time = 0;
        m_place_stage_idx = 0;
        m_place_idx = 0;
        m_hp = 0;
        m_at_wait_time = 0;
        m_job = 0;
        m_motion_state = (int)ACT_MOTION_EN_STATE.IDLE;
        m_next_motion_state = (int)ACT_MOTION_EN_STATE.IDLE;
        m_attack_motion_state = (int)ACT_MOTION_EN_STATE.IDLE;
        m_se_end_frame = -1;
        m_move_send_timer = 0;
        m_index = idx;
        m_stan = 0;
        // m_chara_type is passed to the effect, fly and status-parameter helpers, so marking the
        // character ENEMY makes them pick the enemy tables.
        m_chara_type = ACT_CHARA_TYPE.ENEMY;

        // AI bookkeeping starts in the CLOSE band, with no HP-triggered action, no extended
        // sequence and a zero think timer. The first ExecAiThink call therefore draws an action at
        // once.
        m_ai_kyori_type = ACT_AI_KYORI_TYPE.CLOSE;
        m_ai_hp_action = 0;
        m_ai_act_no = 0;
        m_ai_think_timer = 0;
        m_ai_ex_play = ACT_EX_PLAY_STATE.NONE;
        m_ai_ex_no = 0;
        m_ai_ex_counter = 0;
        m_ai_ex_play_idx = 0;
        m_ai_act_end = 0;
        m_hp_state = ACT_AI_HP.OK;
        m_no_event_timer = 0;
        m_hosei_pos = Vector3.zero;
        m_ai_change_timer = 0;
        m_ai_change_flag = 0;
        m_damage_kaihi = false;
        m_damage_kaihi_damage = 0;
        m_damage_kaihi_mot_state = ACT_MOTION_EN_STATE.NONE;
        m_debug_en_ctr_kyori = ACT_AI_KYORI_TYPE.CLOSE;
        m_debug_en_ctr_kyori_idx = 0;
    }

    /// <summary>
    /// ロード
    /// </summary>
    /// <param name="ai">AI</param>
    public void Load(ACT_EN_AI ai)
    {
        // The lookups must run in this order. The AI id gives the job id, and the job id selects
        // the enemy data (model, material slot, scale, speed, push radius). m_job is also the
        // column index into every per-job motion, lock, collision and attack table used later, so
        // it must be set before any of them is read.
        m_ai = (short)ai;
        ActAiEnData ai_en_data = ActLoadData.GetActEnemyAiData(ai);
        m_job = ai_en_data.job_id;

        ActEnemyData act_en_data = ActLoadData.GetActEnemyData((ACT_EN_JOB)m_job);
        var mdl_id = act_en_data.model_id;
        // LoadBase has to run before the renderer is touched, because m_model and m_model_shadow
        // and their renderers are only available after it.
        LoadBase(mdl_id);
        int mat_idx = act_en_data.material_idx;
        var rend = m_model.m_renderer;
        var mat_num = rend.materials.Length;

        // The selected material is copied before any slot is destroyed. Its properties therefore
        // survive even when material_idx points at a slot above 0, which the loop below removes.
        var base_mat = new Material(rend.materials[mat_idx]);
        // Every slot from index 1 upward is destroyed, and the array is then shrunk to one entry.
        // The copied properties are written into slot 0 afterwards. The renderer ends with a
        // single material that looks like the one material_idx selected.
        for (int i = 1; i < mat_num; i++)
        {
            UnityEngine.Object.Destroy(rend.materials[i]);
        }
        var mat_array = rend.materials;
        Array.Resize(ref mat_array, 1);
        // Renderer.materials returns a copy of the array. The shortened array must be assigned
        // back for the renderer to drop the extra slots.
        rend.materials = mat_array;

        rend.materials[0].CopyPropertiesFromMaterial(base_mat);

        // The model and its shadow stay hidden after loading. InitReset later decides visibility
        // from the stage's appear type.
        m_model.m_renderer.enabled = false;
        m_model_shadow.m_renderer.enabled = m_model.m_renderer.enabled;

        // Flies are preloaded from the AI data, so this call needs m_ai, m_index and m_model to be
        // set already, as they are at this point.
        LoadEnemyFly();
    }

    /// <summary>
    /// レスリース 
    /// </summary>
    public void Release()
    {
        // Flies are released before the base model, the reverse of their setup in Load.
        ReleaseEnemyFly();
        ReleaseBase();
    }

    /// <summary>
    /// Preloads every fly object this enemy's AI can launch. AnalysisActData walks the AI, motion,
    /// attack and status tables and returns a count for each fly id. Each id is loaded that many
    /// times into CActFlyManager under this enemy's index, parented to the model transform. For
    /// example, a count of 3 for one id loads three instances of it. The result dictionary is only
    /// needed during this call.
    /// </summary>
    public void LoadEnemyFly()
    {
        Dictionary<ACT_ATTACK_EN_FLY, int> dic_fly = null;
        AnalysisActData(ref dic_fly, (ACT_EN_AI)m_ai);

        foreach (var tmp_fly in dic_fly)
        {
            for (int i = tmp_fly.Value - 1; i >= 0; i--)
            {
                CActFlyManager.Load(ACT_CHARA_TYPE.ENEMY, m_index, (short)tmp_fly.Key, m_model.m_mdl.transform);
            }
        }
        dic_fly = null;
    }

    /// <summary>
    /// This is the counterpart of LoadEnemyFly. It frees every fly object registered for this enemy
    /// index in one call, and Release uses it before the base model is released.
    /// </summary>
    public void ReleaseEnemyFly()
    {
        CActFlyManager.Release(ACT_CHARA_TYPE.ENEMY, m_index);
    }

    /// <summary>
    /// リセットによる初期化
    /// </summary>
    /// <param name="stage_data">ステージデータ</param>
    /// <param name="place_stage_idx">配置したステージのインデックス</param>
    /// <param name="place_idx">配置したインデックス</param>
    /// <param name="place_enemy">配置情報</param>
    public void InitReset(ActPlaceStageData stage_data, int place_stage_idx, int place_idx, ActPlaceEnemy place_enemy)
    {
        // Resets the enemy for a new placement without reloading the model; Init only adds model
        // re-initialisation in front of it. The base reset runs first, so every field set below
        // overrides the base defaults. The push radius is refreshed from the job data on every
        // reset.
        InitBase();

        ActEnemyData act_en_data = ActLoadData.GetActEnemyData((ACT_EN_JOB)m_job);
        numPushRadius = act_en_data.numPushRadius;
        // Enemies present from the stage start open with the summon-in motion SMN_START, and every
        // other appear type starts idle. A WAIT enemy can still be switched back to IDLE after
        // SetParam, once its wait time is known.
        if (stage_data.appear != ACT_EN_APPEAR.START)
        {
            m_motion_state = (int)ACT_MOTION_EN_STATE.IDLE;
        }
        else
        {
            m_motion_state = (int)ACT_MOTION_EN_STATE.SMN_START;
        }
        // All three motion queues are emptied, so a motion queued in a previous life cannot run
        // after the reset.
        m_next_motion_state = (int)ACT_MOTION_EN_STATE.NONE;
        m_attack_motion_state = (int)ACT_MOTION_EN_STATE.NONE;
        m_warikomi_motion_state = (int)ACT_MOTION_EN_STATE.NONE;

        m_wait_time = 0;
        m_state = ACT_ENEMY_STATE.NOW;
        m_place_stage_idx = place_stage_idx;
        m_place_idx = place_idx;
        m_at_wait_time = 0;
        m_move_send_timer = 0;
        // CalcTgtPlayerIdx returns the first player that is calculated, not game-over and flagged
        // to join next. If no player qualifies it returns player 0, so the target index is always
        // valid for m_player lookups.
        SetTargetPlayerID(CalcTgtPlayerIdx(), true);
        m_no_event_timer = 0;

        // The per-job scale sizes the model and is also kept in m_chara_scale. The shadow gets its
        // own uniform scale, and the hit radius comes from the same enemy data.
        float scale = act_en_data.scale;
        m_chara_scale = scale;
        m_model.m_scale = new Vector3(scale, scale, scale);
        m_model.m_mdl.transform.localScale = m_model.m_scale;

        float shad_scale = act_en_data.shadow;
        m_model_shadow.m_mdl.transform.localScale = new Vector3(shad_scale, shad_scale, shad_scale);
        m_hit_radius = act_en_data.hit_r;

        // The placement position is written to the logical position, the transform, the
        // motion-driven position and the correction position together. Movement, motion playback
        // and event correction therefore all start from the same point.
        m_model.m_pos = new Vector3(place_enemy.x, place_enemy.y, place_enemy.z);
        m_model.m_mdl.transform.position = m_model.m_pos;
        m_model.m_vec_pos = m_model.m_pos;
        m_hosei_pos = m_model.m_pos;
        m_rot_y = place_enemy.ang;
        m_tgt_rot_y = m_rot_y;
        m_model.m_rot_y = m_rot_y;
        // The transform is turned 180 degrees more than m_rot_y. A placement angle of 0 gives a
        // transform yaw of 180, and 90 gives 270. Later frames pass m_rot_y through
        // m_model.m_rot_y rather than writing the transform directly.
        m_model.m_mdl.transform.rotation = Quaternion.Euler(0, 180 + m_rot_y, 0);
        // Stun, AI draw, extended sequence, HP stage, damage evasion and debug control state are
        // cleared the same way as in the constructor. No AI state from a previous placement
        // survives.
        m_stan = 0;
        m_ai_kyori_type = ACT_AI_KYORI_TYPE.CLOSE;
        m_ai_hp_action = 0;
        m_ai_act_no = 0;
        m_ai_think_timer = 0;
        m_ai_ex_play = ACT_EX_PLAY_STATE.NONE;
        m_ai_ex_no = 0;
        m_ai_ex_counter = 0;
        m_ai_ex_play_idx = 0;
        m_ai_act_end = 0;
        m_ai_change_timer = 0;
        m_ai_change_flag = 0;
        m_hp_state = ACT_AI_HP.OK;
        m_damage_kaihi = false;
        m_damage_kaihi_damage = 0;
        m_damage_kaihi_mot_state = ACT_MOTION_EN_STATE.NONE;
        m_debug_en_ctr_kyori = ACT_AI_KYORI_TYPE.CLOSE;
        m_debug_en_ctr_kyori_idx = 0;

        // The placement y is used as the ground height.
        m_jimen_y = place_enemy.y;
        // START and WAIT enemies are visible at once and stay in the NOW state. WAIT also sets a
        // delay in seconds: the stage value is divided by 30, so 90 gives 3 seconds, and
        // ExecManiMove counts this down. ENEMY, SHOUKAN and MIMIC enemies stay hidden in
        // APPEAR_WAIT. Any other value stops in DEBUG_BREAK.
        switch (stage_data.appear)
        {
            case ACT_EN_APPEAR.START:
                m_model.m_renderer.enabled = true;
                break;
            case ACT_EN_APPEAR.WAIT:
                m_wait_time = stage_data.val / 30f;
                m_model.m_renderer.enabled = true;
                break;
            case ACT_EN_APPEAR.ENEMY:
                m_state = ACT_ENEMY_STATE.APPEAR_WAIT;
                m_model.m_renderer.enabled = false;
                break;
            case ACT_EN_APPEAR.SHOUKAN:
                m_state = ACT_ENEMY_STATE.APPEAR_WAIT;
                m_model.m_renderer.enabled = false;
                break;
            case ACT_EN_APPEAR.MIMIC:
                m_state = ACT_ENEMY_STATE.APPEAR_WAIT;
                m_model.m_renderer.enabled = false;
                break;
            default:
                ActDef.DEBUG_BREAK();
                break;
        }
        // The shadow always takes the model's visibility, whichever appear branch ran.
        m_model_shadow.m_renderer.enabled = m_model.m_renderer.enabled;

        // Parameters depend on how many players are being calculated at this moment, so they are
        // set at every reset rather than once in Load.
        SetParam();
        // A waiting enemy stands idle even if it was placed with the summon-in motion. Once the
        // wait ends, ExecManiMove queues EMOTION01.
        if (m_wait_time > 0)
        {
            m_motion_state = (int)ACT_MOTION_EN_STATE.IDLE;
        }
        // The chosen motion is played directly with this job's motion id. CalcActMotionChangeAfter
        // then runs, so attack unique ids, effects, flies and the SE mark are set up exactly as
        // for any later motion change.
        ActMotionEnemyData motion_data = ActLoadData.GetActMotionEnemyData((ACT_MOTION_EN_STATE)m_motion_state);
        m_model.SetMotion(motion_data.mot_id[m_job]);
        CalcActMotionChangeAfter();

    }

    /// <summary>
    /// 初期化
    /// </summary>
    /// <param name="stage_data">ステージデータ</param>
    /// <param name="place_stage_idx">配置したステージのインデックス</param>
    /// <param name="place_idx">配置したインデックス</param>
    /// <param name="place_enemy">配置情報</param>
    public void Init(ActPlaceStageData stage_data, int place_stage_idx, int place_idx, ActPlaceEnemy place_enemy)
    {
        // Init differs from InitReset only by re-initialising the model and its shadow first.
        m_model.Init();
        m_model_shadow.Init();

        InitReset(stage_data, place_stage_idx, place_idx, place_enemy);
    }
    /// <summary>
    /// 体力や攻撃力などのパラメータを設定する
    /// </summary>
    public void SetParam()
    {
        // Counts the calculated players among the first four slots, then subtracts one so the HP
        // bonus applies only to extra players. With hp_up 20 and three players, up is 0.2, the
        // count is 2 and HP becomes base × 1.4. With a single player HP equals the base value.
        int cali_player_count = 0;
        for (int i = 0; i < 4; i++)
        {
            if (ActMain.m_player[i] != null && ActMain.m_player[i].IsCalc())
            {
                cali_player_count++;
            }
        }

        cali_player_count = cali_player_count - 1;
        ActAiEnData ai_en_data = ActLoadData.GetActEnemyAiData((ACT_EN_AI)m_ai);

        float up = ai_en_data.hp_up * 0.01f;

        // The cast truncates. A base of 1001 with a factor of 1.4 gives 1401.4, stored as 1401.
        // All other parameters are copied unscaled.
        m_param.hp = (int)(ai_en_data.base_param.hp * (1 + up * cali_player_count));

        m_param.sp = ai_en_data.base_param.sp;
        m_param.physical_at = ai_en_data.base_param.physical_at;
        m_param.physical_df = ai_en_data.base_param.physical_df;
        m_param.magic_at = ai_en_data.base_param.magic_at;
        m_param.magic_df = ai_en_data.base_param.magic_df;
        m_param.hit = ai_en_data.base_param.hit;
        m_param.dodge = ai_en_data.base_param.dodge;
        m_param.critical = ai_en_data.base_param.critical;
        m_param.run_speed = ai_en_data.base_param.run_speed;

        // Current HP starts full.
        m_hp = m_param.hp;

        // Every status parameter takes its durability from the AI data. Recovery is set to zero
        // and the time to the fixed value of 10, whatever the AI.
        for (int i = 0; i < (int)ACT_ST_PARAM.MAX; i++)
        {
            m_slot_data.st_param.durability[i] = ai_en_data.st_durability[i];
            m_slot_data.st_param.recover[i] = 0;
            m_slot_data.st_param.time[i] = 10;  // 行動DFは10秒
        }

        // The four attribute slots start with nothing added, and their weakness values come from
        // the AI data.
        for (int i = 0; i < 4; i++)
        {
            m_slot_data.attribute.add_val[i] = 0;
            m_slot_data.attribute.week_val[i] = ai_en_data.attribute_week[i];
        }
    }
    /// <summary>
    /// AIを考えて行動する
    /// </summary>
    public void ExecAi()
    {
        // The order matters. ExecAiThink updates the AI indices first. The move and attack
        // builders then read those indices into m_mani_move and m_mani_attack, and only after that
        // are both sent as events. Exec later consumes the same two structures and clears them.
        ExecAiThink();
        ExecAiMove(ref m_mani_move);
        ExecAiAttack(ref m_mani_attack);
        ExecEventMove(m_mani_move);
        ExecEventAttack(m_mani_attack);
    }
    /// <summary>
    /// 行動しない
    /// </summary>
    public void ExecAiNone()
    {
        // Clears both manipulation structures, so the next Exec applies no movement and no attack.
        m_mani_move.Init();
        m_mani_attack.Init();
    }
    /// <summary>
    /// 強制的にIDLEにする
    /// </summary>
    public void ExecAiForceIdle()
    {
        // Builds a FORCE_IDLE move that keeps the current position and angle at zero speed.
        // ExecManiMove turns it into an IDLE motion. IDLE is forced when the pending interrupt has
        // at most MOVE priority, and only queued otherwise. The attack is cleared.
        m_mani_move.Init();
        m_mani_move.type = MANI_MOVE_TYPE.FORCE_IDLE;
        m_mani_move.speed = 0;
        m_mani_move.tgt_pos = m_model.m_pos;
        m_mani_move.rot_y = m_rot_y;
        m_mani_move.hosei_pos = m_model.m_pos;

        m_mani_attack.Init();
    }

    /// <summary>
    /// 実行処理
    /// </summary>
    /// <param name="calc_pl_idx">計算をするプレイヤーのインデックス</param>
    public void Exec(int calc_pl_idx)
    {
        // The current motion's priority sets force_lock for paralysis and sleep. force_lock is ON
        // unless the motion has DAMAGE priority. A damaged enemy therefore keeps moving and
        // animating during those states, while any other motion is frozen at motion speed 0 with
        // rotation and movement locked.
        ActMotionEnemyState mot_en_state = ActLoadData.GetActMotionEnemyState((ACT_MOTION_EN_STATE)m_motion_state);
        FORCE_LOCK force_lock = FORCE_LOCK.OFF;
        if (mot_en_state.prio != ACT_PRIO_EN.DAMAGE)
        {
            force_lock = FORCE_LOCK.ON;
        }
        //状態異常による変化を行う
        ExeStatusChange(calc_pl_idx);
        // The branches are exclusive and checked in this order: hit stop, then STOP, SIBIRE and
        // NEMURI. Hit stop uses m_mot_stop_time, measured in seconds. The three status counters
        // drop by one per Exec call, which means per frame. Only the last branch runs AI and
        // attacks.
        if (m_mot_stop_time > 0.0f)
        {//モーション停止
            m_mot_stop_time -= Time.deltaTime;
            // During hit stop nothing else runs, not even the damage invincibility timers. The
            // frame is paused for everything except the model update at speed 0.
            ExecModel(FORCE_LOCK.STOP);
        }
        else if (m_st_change_time[(int)CActEnemy.ACT_ST_CHANGE_TYPE.STOP] > 0)
        {//停止状態(モーションのみ停止)
            // STOP freezes motion and movement completely, but ExecDamage still counts the
            // invincibility timers down.
            m_st_change_time[(int)CActEnemy.ACT_ST_CHANGE_TYPE.STOP]--;
            ExecDamage();
            ExecManiMove(m_mani_move, FORCE_LOCK.STOP);
            ExecModel(FORCE_LOCK.STOP);
        }
        else if (m_st_change_time[(int)CActEnemy.ACT_ST_CHANGE_TYPE.SIBIRE] > 0)
        {//しびれ行動阻害
            m_st_change_time[(int)CActEnemy.ACT_ST_CHANGE_TYPE.SIBIRE]--;
            ExecManiMove(m_mani_move, force_lock);
            ExecModel(force_lock);
            ExecDamage();
            // When a motion ends during paralysis, its per-job follow-up from the motion table is
            // forced, bypassing priority, if the table names one. Otherwise the motion stays as it
            // is.
            if (m_model.IsMotionEnd())
            {
                ACT_MOTION_EN_STATE next_state = mot_en_state.next_state[m_job];
                if (next_state != ACT_MOTION_EN_STATE.NONE)
                {
                    SetForceActMotionState(next_state);
                }
            }
        }
        else if (m_st_change_time[(int)CActEnemy.ACT_ST_CHANGE_TYPE.NEMURI] > 0)
        {//睡眠
            m_st_change_time[(int)CActEnemy.ACT_ST_CHANGE_TYPE.NEMURI]--;
            ExecManiMove(m_mani_move, force_lock);
            ExecModel(force_lock);
            ExecDamage();
            if (m_model.IsMotionEnd())
            {

                // Same follow-up handling as the paralysis branch.
                ACT_MOTION_EN_STATE next_state = mot_en_state.next_state[m_job];
                if (next_state != ACT_MOTION_EN_STATE.NONE)
                {
                    SetForceActMotionState(next_state);
                }
            }
        }
        else
        {//通常AI行動
            // In the normal frame, extended AI steps are advanced, then the queued move and attack
            // are applied, timers and the model are updated, and ExeMotionState commits queued
            // motions. The manipulation structures are cleared afterwards, so each received or
            // generated move and attack is applied once.
            ExecCalcAi();
            ExecManiMove(m_mani_move, FORCE_LOCK.OFF);
            ExecManiAttack(m_mani_attack);
            ExecDamage();
            ExecModel(FORCE_LOCK.OFF);
            ExeMotionState();
            m_mani_move.Init();
            m_mani_attack.Init();
        }
        // Both run every frame, whichever branch was taken, including during hit stop.
        ExecChangeAi();
        ExecNoEvent();
    }
    /// <summary>
    /// AI計算を行う
    /// </summary>
    public void ExecCalcAi()
    {
        // Advances an extended AI sequence while one is playing. m_ai_ex_counter holds either a
        // frame countdown or one of the two sentinel values, -1000 for ATTACK and -999 for
        // WARIKOMI. With a sentinel, the step waits for the next motion change, and
        // CalcActMotionChangeAfter advances it.
        ActAiEnData ai_en_data = ActLoadData.GetActEnemyAiData((ACT_EN_AI)m_ai);

        //拡張AI
        if (m_ai_ex_play == ACT_EX_PLAY_STATE.PLAY)
        {
            if (m_ai_ex_counter == ACT_AI_EX_TUNAGI_ATTACK ||
                m_ai_ex_counter == ACT_AI_EX_TUNAGI_WARIKOMI)
            {
                return;
            }
            if (m_ai_ex_counter > 0)
            {
                // The counter is in frames: each call subtracts deltaTime × ACT_FPS.
                m_ai_ex_counter -= Time.deltaTime * ActDef.ACT_FPS;
            }
            else
            {
                //拡張AI開始
                bool end_flag = false;
                // Once the countdown has run out, the sequence moves to its next step. It ends
                // when the index reaches ACT_AI_ACT_EX_COUNT_MAX or when the next step has both
                // action and move set to -1. An out-of-range sequence number stops in DEBUG_BREAK
                // and also ends the sequence.
                if (m_ai_ex_no >= 0 && m_ai_ex_no < ACT_AI_EX_COUNT_MAX)
                {
                    ActAiExData ai_ex_data = ActLoadData.GetActEnemyAiExData(ai_en_data.ex_id[m_ai_ex_no]);
                    m_ai_ex_play_idx++;

                    if (m_ai_ex_play_idx >= ACT_AI_ACT_EX_COUNT_MAX)
                    {
                        end_flag = true;
                    }
                    else if ((ai_ex_data.action_data[m_ai_ex_play_idx].action == -1) && (ai_ex_data.action_data[m_ai_ex_play_idx].move == -1))
                    {
                        //AIの行動などがない場合は、拡張AIを終了させる
                        end_flag = true;
                    }
                }
                else
                {
                    ActDef.DEBUG_BREAK();
                    end_flag = true;
                }
                if (end_flag)
                {
                    // A sequence started by an HP threshold writes that stage, kept in
                    // m_ai_act_no, into m_hp_state when it ends. Later CheckHpAttack calls then
                    // start from that stage.
                    if (m_ai_hp_action == 1)
                    {
                        m_ai_hp_action = 0;
                        m_hp_state = (ACT_AI_HP)m_ai_act_no;
                    }
                    // END is only a marker. ExecAiThink acts only on NONE, so no new action is
                    // drawn until CalcActMotionChangeBefore turns END back into NONE at the next
                    // motion change.
                    m_ai_ex_play = ACT_EX_PLAY_STATE.END;
                    m_ai_ex_counter = 0;
                    m_ai_ex_play_idx = 0;
                }
                else
                {
                    if (m_ai_ex_no >= 0 && m_ai_ex_no < ACT_AI_EX_COUNT_MAX)
                    {
                        ActAiExData ai_ex_data = ActLoadData.GetActEnemyAiExData(ai_en_data.ex_id[m_ai_ex_no]);

                        // The new step's tunagi_frame becomes the counter. A step that starts a
                        // motion is expected to carry one of the two sentinel link values, and any
                        // other value stops in DEBUG_BREAK. A step with no action only moves while
                        // it counts down.
                        m_ai_ex_counter = ai_ex_data.action_data[m_ai_ex_play_idx].tunagi_frame;
                        int new_act = ai_ex_data.action_data[m_ai_ex_play_idx].action;
                        if (new_act >= 0)
                        {
                            SetNextMotionState((ACT_MOTION_EN_STATE)new_act);
                            if (m_ai_ex_counter != ACT_AI_EX_TUNAGI_ATTACK &&
                                m_ai_ex_counter != ACT_AI_EX_TUNAGI_WARIKOMI)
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

    /// <summary>
    /// 移動関係の駒の実行処理
    /// </summary>
    /// <param name="mani_move">移動の駒</param>
    /// <param name="force_lock">なにがなんでもロックモードにするかどうか</param>
    public void ExecManiMove(ActManipulateMove mani_move, FORCE_LOCK force_lock)
    {
        // Applies this frame's movement. The move type is recomputed from the AI state rather than
        // read from mani_move; only mani_move's type and hosei_pos are used here. The result sets
        // speed, target position and facing, queues a movement motion and calls Move. Wall hits
        // during a knock-away are then turned into down motions.
        ActEnemyData act_en_data = ActLoadData.GetActEnemyData((ACT_EN_JOB)m_job);
        ActMotionEnemyState mot_en_state = ActLoadData.GetActMotionEnemyState((ACT_MOTION_EN_STATE)m_motion_state);
        ActMotionEnLockData mot_lock_data = ActLoadData.GetActMotionEnemyLockData(mot_en_state.mot_id);
        ActMotionEnColiData mot_coli_data = ActLoadData.GetActMotionEnemyCollisionData(mot_en_state.mot_id);
        //何も行動しない場合や予期せぬ場合には、プレイヤーの方向を向く
        //プレイヤー方向へ移動速度0で移動することで向く
        //候補無し : 先頭プレイヤー方向
        Vector3 tgt_pos = ActMain.m_player[m_think_player_id].m_model.m_vec_pos;//マニピュレートの生成時点

        Vector3 moving_tgt_pos = Vector3.zero;
        MANI_MOVE_TYPE moving_type = MANI_MOVE_TYPE.IDLE;
        float moving_speed = 0;
        float rot_y = 0;
        int rot_lock = 0;
        float frame = m_model.GetMotionFrame();

        ActMotionEnFrameData mot_angle_lock = ActLoadData.GetActMotionEnemyAngleLockData((ACT_MOTION_EN_STATE)m_motion_state);
        int rot_lock_start = mot_angle_lock.frame[m_job].start;
        int rot_lock_end = mot_angle_lock.frame[m_job].end;
        // The rotation-lock window comes from the angle-lock table for this motion and job.
        // INI_COMBO_CANCEL as the start means from the first frame, NEXT_COMBO_CANCEL as the end
        // means to the motion's end, and otherwise both values are frame numbers. For example,
        // start 10 and end 20 locks at frame 15 but not at 25, and INI_COMBO_CANCEL with end 20
        // locks up to frame 20.
        if (rot_lock_start == CActMotionLoadData.INI_COMBO_CANCEL && rot_lock_end == CActMotionLoadData.NEXT_COMBO_CANCEL)
        {
            rot_lock = 1;
        }
        else if (rot_lock_start == CActMotionLoadData.INI_COMBO_CANCEL && rot_lock_end >= 0 && frame <= rot_lock_end)
        {
            rot_lock = 1;
        }
        else if (rot_lock_end == CActMotionLoadData.NEXT_COMBO_CANCEL && rot_lock_start >= 0 && frame >= rot_lock_start)
        {
            rot_lock = 1;
        }
        else if (rot_lock_start <= frame && frame <= rot_lock_end && rot_lock_start >= 0 && rot_lock_end >= 0)
        {
            rot_lock = 1;
        }

        if (mani_move.type != MANI_MOVE_TYPE.NONE)
        {
            Vector3 my_pos = m_model.m_vec_pos;
            ActAiEnData ai_en_data = ActLoadData.GetActEnemyAiData((ACT_EN_AI)m_ai);
            // The move type is chosen by priority. An HP action or FORCE_IDLE gives no movement;
            // otherwise the selected action of the distance band is used. A playing extended step
            // overrides both, and a pending appear wait overrides everything.
            int move_type = CActCharaBase.ACT_MOTION_EN_COMBO_CANCEL;
            if (m_ai_hp_action == 1)
            {//体力で行動
                move_type = CActCharaBase.ACT_MOTION_EN_COMBO_CANCEL;
            }
            else if (mani_move.type == MANI_MOVE_TYPE.FORCE_IDLE)
            {//強制行動
                move_type = CActCharaBase.ACT_MOTION_EN_COMBO_CANCEL;
            }
            else
            {
                move_type = ai_en_data.kyori_data[(int)m_ai_kyori_type].action_data[m_ai_act_no].move;
            }
            if (m_ai_ex_play == ACT_EX_PLAY_STATE.PLAY)
            {
                ActAiExData ai_ex_data = ActLoadData.GetActEnemyAiExData(ai_en_data.ex_id[m_ai_ex_no]);
                move_type = ai_ex_data.action_data[m_ai_ex_play_idx].move;
            }

            if (m_wait_time > 0.0f)
            {
                move_type = CActCharaBase.ACT_MOTION_EN_COMBO_CANCEL;
            }

            // Every move type aims at the thinking player itself, because range is 0. RUN uses the
            // job speed, and all four walk directions use speed × ACT_EN_BACK_SPEED_RATE, which is
            // 0.5. Any other value idles at speed 0.
            float range = 0;
            if (move_type == (short)ActEnMove.RUN)
            {
                range = 0;
                moving_tgt_pos = CalcTgtPosRange(my_pos, tgt_pos, range);
                moving_type = MANI_MOVE_TYPE.RUN;
                moving_speed = act_en_data.speed;
            }
            else if (move_type == (short)ActEnMove.WALK_FRONT)
            {
                range = 0;
                moving_tgt_pos = CalcTgtPosRange(my_pos, tgt_pos, range);
                moving_type = MANI_MOVE_TYPE.WALK_FRONT;
                moving_speed = act_en_data.speed * ACT_EN_BACK_SPEED_RATE;
            }
            else if (move_type == (short)ActEnMove.WALK_BACK)
            {
                range = 0;
                moving_tgt_pos = CalcTgtPosRange(my_pos, tgt_pos, range);
                moving_type = MANI_MOVE_TYPE.WALK_BACK;
                moving_speed = act_en_data.speed * ACT_EN_BACK_SPEED_RATE;
            }
            else if (move_type == (short)ActEnMove.WALK_LEFT)
            {
                range = 0;
                moving_tgt_pos = CalcTgtPosRange(my_pos, tgt_pos, range);
                moving_type = MANI_MOVE_TYPE.WALK_LEFT;
                moving_speed = act_en_data.speed * ACT_EN_BACK_SPEED_RATE;
            }
            else if (move_type == (short)ActEnMove.WALK_RIGHT)
            {
                range = 0;
                moving_tgt_pos = CalcTgtPosRange(my_pos, tgt_pos, range);
                moving_type = MANI_MOVE_TYPE.WALK_RIGHT;
                moving_speed = act_en_data.speed * ACT_EN_BACK_SPEED_RATE;
            }
            else
            {
                moving_tgt_pos = tgt_pos;
                moving_type = MANI_MOVE_TYPE.IDLE;
                moving_speed = 0;
            }
            // The facing angle is computed in degrees from the model position to the chosen target
            // on the XZ plane.
            float vx = moving_tgt_pos.x - m_model.m_pos.x;
            float vz = moving_tgt_pos.z - m_model.m_pos.z;

            rot_y = ActDef.RADtoDEG(ActDef.ActATan2(vx, vz));

            // The correction position always comes from the move event, even when movement is
            // locked.
            m_hosei_pos = mani_move.hosei_pos;

            //移動が不可能な場合に速度0
            if (mot_lock_data.lock_data[m_job].movelock == 0)
            {
                // Speed and target are replaced only while the current motion's lock table allows
                // movement; otherwise the previous values stay in effect.
                m_speed = moving_speed;
                m_tgt_pos = moving_tgt_pos;
            }
            if (rot_lock == 0)
            {
                // The facing target changes only outside the rotation-lock window computed above.
                m_tgt_rot_y = rot_y;
            }

            //デバッグ敵制御
            if (ActMain.DBGPRM.DEBUG_EN_CONTROL && m_index == ActMain.DBGPRM.DEBUG_EN_CONTROL_IDX)
            {
                // Debug control of one enemy index. The pad angle plus the camera yaw becomes the
                // facing, normalised into -180..180. For example, a camera yaw of 170 plus a pad
                // angle of 30 gives 200, stored as -160. With the pad pushed, the target is one
                // unit ahead along that facing.
                m_speed = act_en_data.speed;
                float cam_rot_y = Camera.main.transform.localEulerAngles.y;

                float pad_cam_rot = cam_rot_y + ActDef.m_act_pad.pad_rot;
                if (ActDef.m_act_pad.pad_rot_flag)
                {
                    m_tgt_rot_y = pad_cam_rot;
                }
                else
                {
                    m_tgt_rot_y = m_rot_y;
                }

                if (m_tgt_rot_y > 180.0f) m_tgt_rot_y -= 360.0f;
                else if (m_tgt_rot_y < -180.0f) m_tgt_rot_y += 360.0f;

                if (ActDef.m_act_pad.pad_rot_flag)
                {//ファイティング・コントロール・パッド回る
                    moving_type = MANI_MOVE_TYPE.RUN;
                    m_tgt_pos = m_model.m_pos;

                    float tmp_x = ActDef.ActSin(ActDef.DEGtoRAD(m_tgt_rot_y));
                    float tmp_z = ActDef.ActCos(ActDef.DEGtoRAD(m_tgt_rot_y));
                    m_tgt_pos.x += tmp_x;
                    m_tgt_pos.z += tmp_z;
                }
                else
                {//ファイティング・コントロール・パッド
                    moving_type = MANI_MOVE_TYPE.IDLE;
                    m_tgt_pos = m_model.m_pos;
                }
            }
            // The move type is turned into a queued motion through SetNextMotionState. A queued
            // motion of higher priority is therefore not replaced by this movement request.
            if (moving_type == MANI_MOVE_TYPE.IDLE)
            {
                SetNextMotionState(ACT_MOTION_EN_STATE.IDLE);
            }
            else if (moving_type == MANI_MOVE_TYPE.RUN)
            {
                SetNextMotionState(ACT_MOTION_EN_STATE.RUN);
            }
            else if (moving_type == MANI_MOVE_TYPE.WALK_FRONT)
            {
                SetNextMotionState(ACT_MOTION_EN_STATE.WALK_FRONT);
            }
            else if (moving_type == MANI_MOVE_TYPE.WALK_BACK)
            {
                SetNextMotionState(ACT_MOTION_EN_STATE.WALK_BACK);
            }
            else if (moving_type == MANI_MOVE_TYPE.WALK_LEFT)
            {
                SetNextMotionState(ACT_MOTION_EN_STATE.WALK_LEFT);
            }
            else if (moving_type == MANI_MOVE_TYPE.WALK_RIGHT)
            {
                SetNextMotionState(ACT_MOTION_EN_STATE.WALK_RIGHT);
            }
            else if (moving_type == MANI_MOVE_TYPE.FORCE_IDLE)
            {
                if (m_motion_state != (int)ACT_MOTION_EN_STATE.IDLE)
                {
                    // If the enemy is not idle, IDLE is forced when the pending interrupt has at
                    // most MOVE priority. When the interrupt is stronger, IDLE is only queued.
                    ActMotionEnemyState mot_pc_warikomi_state = ActLoadData.GetActMotionEnemyState((ACT_MOTION_EN_STATE)m_warikomi_motion_state);
                    if (mot_pc_warikomi_state.prio <= ACT_PRIO_EN.MOVE)
                    {
                        SetForceActMotionState(ACT_MOTION_EN_STATE.IDLE);
                    }
                    else
                    {
                        SetNextMotionState(ACT_MOTION_EN_STATE.IDLE);
                    }
                }
                else
                {
                    SetNextMotionState(ACT_MOTION_EN_STATE.IDLE);
                }
            }
        }
        // The appear wait counts seconds. EMOTION01 is queued on the frame the wait reaches zero.
        // The wait is counted even when mani_move has no type.
        if (m_wait_time > 0)
        {
            m_wait_time -= Time.deltaTime;
            if (m_wait_time <= 0.0f)
            {
                SetNextMotionState(ACT_MOTION_EN_STATE.EMOTION01);
            }
        }

        // Movement lock and waist collision come from the tables. FORCE_LOCK.ON locks rotation and
        // movement. STOP also turns off waist movement and passes the STOP move type. The ACT_MOVE
        // result is then compared with the WALLHIT values below.
        int moveLock = mot_lock_data.lock_data[m_job].movelock;
        int koshiMove = mot_coli_data.coli_data[m_job].kosi_coli;
        if (force_lock == FORCE_LOCK.ON)
        {
            rot_lock = 1;
            moveLock = 1;
        }
        else if (force_lock == FORCE_LOCK.STOP)
        {
            rot_lock = 1;
            moveLock = 1;
            koshiMove = 0;
            moving_type = MANI_MOVE_TYPE.STOP;
        }
        ACT_MOVE move_res = Move(rot_lock, moveLock, koshiMove, moving_type);

        // A wall hit while being knocked away forward switches to FUKI_DOWN_AO. For every hit
        // except LEFTUP, the velocity part pointing into the wall is zeroed, the enemy is turned
        // to a fixed angle and m_stan is set. CalcActMotionChangeBefore turns that flag into a
        // STUN status when the enemy later leaves YARARE_F_SLIDE_AO or YARARE_B_SLIDE_UT for a
        // motion other than a knock-away start.
        if (m_motion_state == (int)ACT_MOTION_EN_STATE.FUKI_F_START || m_motion_state == (int)ACT_MOTION_EN_STATE.YARARE_F_DOWN_L)
        {
            if (move_res == ACT_MOVE.WALLHIT_LEFTUP)
            {
                SetActMotionState(ACT_MOTION_EN_STATE.FUKI_DOWN_AO);
            }
            else if (move_res == ACT_MOVE.WALLHIT_LEFT)
            {
                SetActMotionState(ACT_MOTION_EN_STATE.FUKI_DOWN_AO);
                m_speedv.x = 0;
                m_rot_y = -90.0f;
                m_tgt_rot_y = m_rot_y;
                m_stan = 1;
            }
            else if (move_res == ACT_MOVE.WALLHIT_RIGHT)
            {
                SetActMotionState(ACT_MOTION_EN_STATE.FUKI_DOWN_AO);
                m_speedv.x = 0;
                m_rot_y = 90.0f;
                m_tgt_rot_y = m_rot_y;
                m_stan = 1;
            }
            else if (move_res == ACT_MOVE.WALLHIT_BACK)
            {
                m_speedv.z = 0;
                SetActMotionState(ACT_MOTION_EN_STATE.FUKI_DOWN_AO);
                m_rot_y = 180.0f;
                m_tgt_rot_y = m_rot_y;
                m_stan = 1;
            }
            else if (move_res == ACT_MOVE.WALLHIT_FORWARD)
            {
                SetActMotionState(ACT_MOTION_EN_STATE.FUKI_DOWN_AO);
                m_speedv.z = 0;
                m_rot_y = 0.0f;
                m_tgt_rot_y = m_rot_y;
                m_stan = 1;
            }
        }
        else if (m_motion_state == (int)ACT_MOTION_EN_STATE.FUKI_B_START || m_motion_state == (int)ACT_MOTION_EN_STATE.YARARE_B_DOWN_L)
        {
            if (move_res == ACT_MOVE.WALLHIT_LEFTUP)
            {
                SetActMotionState(ACT_MOTION_EN_STATE.FUKI_DOWN_UT);
            }
            else if (move_res == ACT_MOVE.WALLHIT_LEFT)
            {
                SetActMotionState(ACT_MOTION_EN_STATE.FUKI_DOWN_UT);
                m_speedv.x = 0;
                m_rot_y = 90.0f;
                m_tgt_rot_y = m_rot_y;
                m_stan = 1;
            }
            else if (move_res == ACT_MOVE.WALLHIT_RIGHT)
            {
                SetActMotionState(ACT_MOTION_EN_STATE.FUKI_DOWN_UT);
                m_speedv.x = 0;
                m_rot_y = -90.0f;
                m_tgt_rot_y = m_rot_y;
                m_stan = 1;
            }
            else if (move_res == ACT_MOVE.WALLHIT_BACK)
            {
                SetActMotionState(ACT_MOTION_EN_STATE.FUKI_DOWN_UT);
                m_speedv.z = 0;
                m_rot_y = 0.0f;
                m_tgt_rot_y = m_rot_y;
                m_stan = 1;
            }
            else if (move_res == ACT_MOVE.WALLHIT_FORWARD)
            {
                SetActMotionState(ACT_MOTION_EN_STATE.FUKI_DOWN_UT);
                m_speedv.z = 0;
                m_rot_y = 180.0f;
                m_tgt_rot_y = m_rot_y;
                m_stan = 1;
            }
        }
    }

    /// <summary>
    /// 攻撃系駒の実行
    /// </summary>
    /// <param name="mani_attack">攻撃系駒</param>
    public void ExecManiAttack(ActManipulateAttack mani_attack)
    {
        // type holds the motion state plus one, because ExecAiAttack adds the one, so it is
        // subtracted back here. A result below zero stops in DEBUG_BREAK. An attack turns the
        // enemy at once, with no rotation smoothing, queues the motion and starts the next attack
        // wait.
        if (mani_attack.type != (int)ACT_MOTION_EN_STATE.NONE)
        {
            m_rot_y = mani_attack.rot_y;
            m_model.m_rot_y = m_rot_y;
            m_tgt_rot_y = m_rot_y;

            int set_motion = 0;
            set_motion = mani_attack.type - 1;
            if (set_motion < 0)
            {
                ActDef.DEBUG_BREAK();
            }
            else
            {
                SetNextMotionState((ACT_MOTION_EN_STATE)set_motion);
                m_at_wait_time = mani_attack.wait_time;
            }
            // A non-zero first general-purpose value is the HP stage that ExecAiAttack stored for
            // an HP action, and it is recorded in m_hp_state.
            if (mani_attack.hanyou[0] != 0)
            {
                m_hp_state = (ACT_AI_HP)mani_attack.hanyou[0];
            }
        }
    }

    /// <summary>
    /// CPUの思考を実行する
    /// </summary>
    public void ExecAiThink()
    {
        // Only runs when no extended sequence is playing or waiting to end. A crossed HP threshold
        // takes precedence over the normal draw, and while an HP action is in progress nothing new
        // is drawn.
        ActAiEnData enAIData = ActLoadData.GetActEnemyAiData((ACT_EN_AI)m_ai);
        if (m_ai_ex_play == ACT_EX_PLAY_STATE.NONE)
        {
            //HP除け判定を行う
            ACT_AI_HP new_hp = CheckHpAttack();
            // A crossed threshold switches to the HP action table, and the stage becomes
            // m_ai_act_no. If that stage's action is one of the HP_EXPLAY values, the matching
            // extended sequence starts at step 0: HP_EXPLAY_00 gives sequence 0, _01 gives 1 and
            // _02 gives 2.
            if (new_hp != ACT_AI_HP.OK)
            {
                m_ai_kyori_type = ACT_AI_KYORI_TYPE.CLOSE;
                m_ai_hp_action = 1;
                m_ai_act_no = (int)new_hp;
                m_ai_think_timer = 0;
                int act = enAIData.hp_act[m_ai_act_no];
                if (act == (int)ActEnMove.HP_EXPLAY_00 ||
                    act == (int)ActEnMove.HP_EXPLAY_01 ||
                    act == (int)ActEnMove.HP_EXPLAY_02)
                {
                    // The extended sequence number is set first, so the first counter is read
                    // from the new sequence's data.
                    m_ai_ex_no = act - (int)ActEnMove.HP_EXPLAY_00;
                    ActAiExData ai_ex_data = ActLoadData.GetActEnemyAiExData(enAIData.ex_id[m_ai_ex_no]);
                    m_ai_think_timer = 0;
                    m_ai_ex_play = ACT_EX_PLAY_STATE.PLAY;
                    m_ai_ex_play_idx = 0;
                    m_ai_ex_counter = ai_ex_data.action_data[m_ai_ex_play_idx].tunagi_frame;
                }
                else
                {
                    m_ai_ex_play = ACT_EX_PLAY_STATE.NONE;
                    m_ai_ex_play_idx = 0;
                    m_ai_ex_no = 0;
                    m_ai_ex_counter = 0;
                }
                // The decision is sent as an EN_AI event. The payload is marshalled into an
                // unmanaged buffer sized from s_act_event_size_tbl, pushed, and the buffer is
                // freed. The same struct is then applied locally through Event_EN_AI, so the local
                // fields are updated through the same handler the event uses.
                m_ai_act_end = 0;
                m_think_player_id = m_tgt_player_id;
                ActEventBase ev_base = new ActEventBase();
                ev_base.id = ACT_EVENT.EN_AI;
                ev_base.flag = ACT_EVENT_FLAG.SEND;
                ev_base.send_player_id = ActDef.m_self_id;
                ev_base.unique_id = ActDef.ACT_EVENT_NUM_NORMAL_ONE;

                int ev_size = CActEventMgr.s_act_event_size_tbl[(byte)ev_base.id];
                IntPtr ev_data = Marshal.AllocHGlobal(ev_size);
                ActEvent_EN_AI ev = new ActEvent_EN_AI();
                ev.chara_type = ACT_CHARA_TYPE.ENEMY;
                ev.chara_idx = m_index;
                ev.ai_think_timer = m_ai_think_timer;
                ev.ai_kyori_type = m_ai_kyori_type;
                ev.ai_hp_action = m_ai_hp_action;
                ev.ai_act_no = m_ai_act_no;
                ev.ai_ex_play = m_ai_ex_play;
                ev.ai_ex_no = m_ai_ex_no;
                ev.ai_ex_play_idx = m_ai_ex_play_idx;
                ev.ai_ex_counter = m_ai_ex_counter;
                ev.ai_act_end = m_ai_act_end;
                ev.think_player_id = m_think_player_id;
                Marshal.StructureToPtr(ev, ev_data, false);
                CActEventMgr.PushEvent(ev_base, ev_data);
                if (IntPtr.Zero != ev_data)
                {
                    Marshal.FreeHGlobal(ev_data);
                }
                //自分操作の場合
                Event_EN_AI(ev);
            }
            else if (m_ai_hp_action == 1)
            {
            }
            else
            {
                //デバッグ敵制御
                if (ActMain.DBGPRM.DEBUG_EN_CONTROL && m_index == ActMain.DBGPRM.DEBUG_EN_CONTROL_IDX)
                {
                    // Debug control. Holding ON keeps the think timer at zero, so an action is
                    // drawn every frame; otherwise the timer is held at 100. KYORI cycles the
                    // distance band back to CLOSE after the last one. The index buttons move the
                    // forced action index, clamped to 0..ACT_AI_ACT_COUNT_MAX - 1.
                    if (ActDef.m_act_pad.push[(int)ACT_PAD_PUSH.ON] == true)
                    {
                        m_ai_think_timer = 0;
                    }
                    else
                    {
                        m_ai_think_timer = 100.0f;
                    }
                    if (ActDef.m_act_pad.push[(int)ACT_PAD_PUSH.KYORI] == true)
                    {
                        m_debug_en_ctr_kyori++;
                        if (m_debug_en_ctr_kyori == ACT_AI_KYORI_TYPE.MAX)
                        {
                            m_debug_en_ctr_kyori = ACT_AI_KYORI_TYPE.CLOSE;
                        }
                    }
                    if (ActDef.m_act_pad.push[(int)ACT_PAD_PUSH.IDX_PLUS] == true)
                    {
                        m_debug_en_ctr_kyori_idx++;
                        if (m_debug_en_ctr_kyori_idx >= ACT_AI_ACT_COUNT_MAX)
                        {
                            m_debug_en_ctr_kyori_idx = ACT_AI_ACT_COUNT_MAX - 1;
                        }
                    }
                    if (ActDef.m_act_pad.push[(int)ACT_PAD_PUSH.IDX_MINUS] == true)
                    {
                        m_debug_en_ctr_kyori_idx--;
                        if (m_debug_en_ctr_kyori_idx < 0)
                        {
                            m_debug_en_ctr_kyori_idx = 0;
                        }
                    }
                }

                if (m_ai_think_timer > 0)
                {
                    // The think timer counts frames, subtracting deltaTime × ACT_FPS per call. A
                    // new draw happens only once it is at or below zero.
                    m_ai_think_timer -= Time.deltaTime * ActDef.ACT_FPS;
                }
                else
                {
                    //距離タイプを判定する
                    Vector3 my_pos = m_model.m_vec_pos;
                    // The distance band is measured to the current thinking player, which may
                    // differ from the anger target.
                    Vector3 tgt_pos = ActMain.m_player[m_think_player_id].m_model.m_vec_pos;
                    if (ActMain.DBGPRM.DEBUG_EN_CONTROL && m_index == ActMain.DBGPRM.DEBUG_EN_CONTROL_IDX)
                    {
                        m_ai_kyori_type = m_debug_en_ctr_kyori;
                    }
                    else {
                        m_ai_kyori_type = CalcAiThinkKyori(tgt_pos, my_pos);
                    }

                    //行動を抽選する
                    int kakuritu_sum = 0;
                    // The action is chosen by a weighted draw. The running totals of the weights
                    // are built, then the first slot whose total exceeds the roll wins. Weights
                    // 30, 50, 20 give totals 30, 80, 100, so a roll of 45 picks slot 1. A
                    // zero-weight slot can never be chosen. If all weights are zero the roll stays
                    // 0 and slot 0 is kept.
                    int[] kakuritu_sum_tbl = new int[ACT_AI_ACT_COUNT_MAX];
                    for (int i = 0; i < ACT_AI_ACT_COUNT_MAX; i++)
                    {
                        kakuritu_sum += enAIData.kyori_data[(int)m_ai_kyori_type].action_data[i].kakuritu;
                        kakuritu_sum_tbl[i] = kakuritu_sum;
                    }

                    int rand = 0;
                    if (kakuritu_sum > 0)
                    {
                        rand = ActDef.ACT_RAND_I() % kakuritu_sum;
                    }

                    m_ai_act_no = 0;
                    for (int i = 0; i < ACT_AI_ACT_COUNT_MAX; i++)
                    {
                        if (rand < kakuritu_sum_tbl[i])
                        {
                            m_ai_act_no = i;
                            break;
                        }
                    }

                    //デバッグ敵制御
                    if (ActMain.DBGPRM.DEBUG_EN_CONTROL && m_index == ActMain.DBGPRM.DEBUG_EN_CONTROL_IDX)
                    {
                        m_ai_act_no = m_debug_en_ctr_kyori_idx;
                    }

                    // The chosen action names its target rule, which may switch the thinking
                    // player. Its think_time becomes the wait before the next draw. m_ai_act_end
                    // and the HP action flag are cleared, so ExecAiAttack may issue this action
                    // once.
                    m_think_player_id = CalcThinkTargetPlayer(enAIData.kyori_data[(int)m_ai_kyori_type].action_data[m_ai_act_no].tgt_id);

                    m_ai_think_timer = enAIData.kyori_data[(int)m_ai_kyori_type].action_data[m_ai_act_no].think_time;
                    m_ai_act_end = 0;
                    m_ai_hp_action = 0;

                    // An action equal to ACT_AI_EX_ACT_00, _01 or _02 starts the extended sequence
                    // with the same offset. The first step's action is queued at once, and the
                    // think timer is cleared because the sequence steps now set the pace.
                    if (enAIData.kyori_data[(int)m_ai_kyori_type].action_data[m_ai_act_no].action == CActCharaBase.ACT_AI_EX_ACT_00 ||
                        enAIData.kyori_data[(int)m_ai_kyori_type].action_data[m_ai_act_no].action == CActCharaBase.ACT_AI_EX_ACT_01 ||
                        enAIData.kyori_data[(int)m_ai_kyori_type].action_data[m_ai_act_no].action == CActCharaBase.ACT_AI_EX_ACT_02)
                    {//拡張AI
                        m_ai_think_timer = 0;
                        m_ai_ex_play = ACT_EX_PLAY_STATE.PLAY;
                        m_ai_ex_play_idx = 0;
                        m_ai_ex_no = (int)(enAIData.kyori_data[(int)m_ai_kyori_type].action_data[m_ai_act_no].action - CActCharaBase.ACT_AI_EX_ACT_00);
                        ActAiExData ai_ex_data = ActLoadData.GetActEnemyAiExData(enAIData.ex_id[m_ai_ex_no]);

                        m_ai_ex_counter = ai_ex_data.action_data[m_ai_ex_play_idx].tunagi_frame;
                        int new_act = ai_ex_data.action_data[m_ai_ex_play_idx].action;
                        if (new_act >= 0)
                        {
                            SetNextMotionState((ACT_MOTION_EN_STATE)new_act);
                        }
                    }
                    else
                    {
                        m_ai_ex_play = ACT_EX_PLAY_STATE.NONE;
                        m_ai_ex_play_idx = 0;
                        m_ai_ex_no = 0;
                        m_ai_ex_counter = 0;
                    }

                    // The same event packaging as the HP branch. ExecAiMove and ExecAiAttack read
                    // the updated fields right after ExecAiThink returns.
                    ActEventBase ev_base = new ActEventBase();
                    ev_base.id = ACT_EVENT.EN_AI;
                    ev_base.flag = ACT_EVENT_FLAG.SEND;
                    ev_base.send_player_id = ActDef.m_self_id;
                    ev_base.unique_id = ActDef.ACT_EVENT_NUM_NORMAL_ONE;

                    int ev_size = CActEventMgr.s_act_event_size_tbl[(byte)ev_base.id];
                    IntPtr ev_data = Marshal.AllocHGlobal(ev_size);
                    ActEvent_EN_AI ev = new ActEvent_EN_AI();
                    ev.chara_type = ACT_CHARA_TYPE.ENEMY;
                    ev.chara_idx = m_index;
                    ev.ai_think_timer = m_ai_think_timer;
                    ev.ai_kyori_type = m_ai_kyori_type;
                    ev.ai_hp_action = m_ai_hp_action;
                    ev.ai_act_no = m_ai_act_no;
                    ev.ai_ex_play = m_ai_ex_play;
                    ev.ai_ex_no = m_ai_ex_no;
                    ev.ai_ex_play_idx = m_ai_ex_play_idx;
                    ev.ai_ex_counter = m_ai_ex_counter;
                    ev.think_player_id = m_think_player_id;
                    ev.ai_act_end = m_ai_act_end;
                    Marshal.StructureToPtr(ev, ev_data, false);
                    CActEventMgr.PushEvent(ev_base, ev_data);
                    if (IntPtr.Zero != ev_data)
                    {
                        Marshal.FreeHGlobal(ev_data);
                    }
                    //自分操作の場合
                    Event_EN_AI(ev);
                }
            }
        }
    }

    /// <summary>
    /// 敵AIを元に移動駒配列を作成する
    /// </summary>
    /// <param name="p_mani_move">移動系の駒配列</param>
    public void ExecAiMove(ref ActManipulateMove p_mani_move)
    {
        // Builds the move this enemy announces. The move type follows the same priority as
        // ExecManiMove: none for an HP action, otherwise the band's action, overridden by a
        // playing extended step. Because range is 0, every move type targets the thinking player.
        p_mani_move.Init();

        ActEnemyData act_en_data = ActLoadData.GetActEnemyData((ACT_EN_JOB)m_job);
        Vector3 my_pos = m_model.m_vec_pos;
        Vector3 tgt_pos = ActMain.m_player[m_think_player_id].m_model.m_vec_pos;
        ActAiEnData ai_en_data = ActLoadData.GetActEnemyAiData((ACT_EN_AI)m_ai);
        int move_type = CActCharaBase.ACT_MOTION_EN_COMBO_CANCEL;
        if (m_ai_hp_action == 1)
        {//HP
            move_type = CActCharaBase.ACT_MOTION_EN_COMBO_CANCEL;
        }
        else
        {
            move_type = ai_en_data.kyori_data[(int)m_ai_kyori_type].action_data[m_ai_act_no].move;
        }

        if (m_ai_ex_play == ACT_EX_PLAY_STATE.PLAY)
        {
            ActAiExData ai_ex_data = ActLoadData.GetActEnemyAiExData(ai_en_data.ex_id[m_ai_ex_no]);
            move_type = ai_ex_data.action_data[m_ai_ex_play_idx].move;
        }

        float range = 0;
        if (move_type == (int)ActEnMove.RUN)
        {
            range = 0;
            p_mani_move.tgt_pos = CalcTgtPosRange(my_pos, tgt_pos, range);
            p_mani_move.type = MANI_MOVE_TYPE.RUN;
            p_mani_move.speed = act_en_data.speed;
        }
        else if (move_type == (int)ActEnMove.WALK_FRONT)
        {
            range = 0;
            p_mani_move.tgt_pos = CalcTgtPosRange(my_pos, tgt_pos, range);
            p_mani_move.type = MANI_MOVE_TYPE.WALK_FRONT;
            p_mani_move.speed = act_en_data.speed * ACT_EN_BACK_SPEED_RATE;
        }
        else if (move_type == (int)ActEnMove.WALK_BACK)
        {
            range = 0;
            p_mani_move.tgt_pos = CalcTgtPosRange(my_pos, tgt_pos, range);
            p_mani_move.type = MANI_MOVE_TYPE.WALK_BACK;
            p_mani_move.speed = act_en_data.speed * ACT_EN_BACK_SPEED_RATE;
        }
        else if (move_type == (int)ActEnMove.WALK_LEFT)
        {
            range = 0;
            p_mani_move.tgt_pos = CalcTgtPosRange(my_pos, tgt_pos, range);
            p_mani_move.type = MANI_MOVE_TYPE.WALK_LEFT;
            p_mani_move.speed = act_en_data.speed * ACT_EN_BACK_SPEED_RATE;
        }
        else if (move_type == (int)ActEnMove.WALK_RIGHT)
        {
            range = 0;
            p_mani_move.tgt_pos = CalcTgtPosRange(my_pos, tgt_pos, range);
            p_mani_move.type = MANI_MOVE_TYPE.WALK_RIGHT;
            p_mani_move.speed = act_en_data.speed * ACT_EN_BACK_SPEED_RATE;
        }
        else
        {
            p_mani_move.tgt_pos = tgt_pos;
            p_mani_move.type = MANI_MOVE_TYPE.IDLE;
            p_mani_move.speed = 0;
        }

        // dx and dz are taken before the appear-wait override. With range 0 both targets are the
        // player position, so the announced angle is the same either way.
        float dx = p_mani_move.tgt_pos.x - m_model.m_pos.x;
        float dz = p_mani_move.tgt_pos.z - m_model.m_pos.z;
        if (m_wait_time > 0.0f)
        {
            p_mani_move.tgt_pos = tgt_pos;
            p_mani_move.type = MANI_MOVE_TYPE.IDLE;
            p_mani_move.speed = 0;
        }

        p_mani_move.rot_y = ActDef.RADtoDEG(ActDef.ActATan2(dx, dz));

        // hosei_pos carries the current model position, and ExecManiMove copies it into
        // m_hosei_pos.
        p_mani_move.hosei_pos = m_model.m_pos;

        // Debug control. The pad strength scales the job speed. With the pad pushed the move is a
        // RUN toward a point one unit ahead along the current m_rot_y; otherwise it is an IDLE in
        // place. The angle is normalised into -180..180.
        if (ActMain.DBGPRM.DEBUG_EN_CONTROL && m_index == ActMain.DBGPRM.DEBUG_EN_CONTROL_IDX)
        {
            float pad_dist_pow = ActDef.m_act_pad.pad_rot_pow;
            float dist = act_en_data.speed;
            dist = dist * pad_dist_pow;

            float cam_rot_y = Camera.main.transform.localEulerAngles.y;

            float pad_cam_rot = cam_rot_y + ActDef.m_act_pad.pad_rot;
            if (ActDef.m_act_pad.pad_rot_flag)
            {
                p_mani_move.rot_y = pad_cam_rot;
            }
            else
            {
                p_mani_move.rot_y = cam_rot_y;
            }

            if (ActDef.m_act_pad.pad_rot_flag)
            {
                p_mani_move.type = MANI_MOVE_TYPE.RUN;
            }

            if (p_mani_move.rot_y > 180.0f) p_mani_move.rot_y -= 360.0f;
            else if (p_mani_move.rot_y < -180.0f) p_mani_move.rot_y += 360.0f;


            if (ActDef.m_act_pad.pad_rot_flag)
            {//ファイティング・コントロール・パッド回る
                p_mani_move.speed = dist;
                p_mani_move.tgt_pos = m_model.m_pos;

                float tmp_x = ActDef.ActSin(ActDef.DEGtoRAD(m_rot_y));
                float tmp_z = ActDef.ActCos(ActDef.DEGtoRAD(m_rot_y));
                p_mani_move.tgt_pos.x += tmp_x;
                p_mani_move.tgt_pos.z += tmp_z;

                p_mani_move.hosei_pos = m_model.m_pos;
            }
            else
            {//ファイティング・コントロール・パッド
                p_mani_move.type = MANI_MOVE_TYPE.IDLE;
                p_mani_move.speed = 0;
                p_mani_move.tgt_pos = m_model.m_pos;
                p_mani_move.rot_y = m_rot_y;
                p_mani_move.hosei_pos = m_model.m_pos;
            }
        }
    }

    /// <summary>
    /// 敵AIを元に攻撃系駒配列を作成する
    /// </summary>
    /// <param name="p_mani_attack">攻撃系駒配列</param>
    public void ExecAiAttack(ref ActManipulateAttack p_mani_attack)
    {
        // The attack is cleared first. While the attack wait runs, counted in frames, no attack is
        // produced and the wait just counts down.
        p_mani_attack.Init();

        if (m_at_wait_time > 0.0f)
        {
            m_at_wait_time -= Time.deltaTime * ActDef.ACT_FPS;
            return;
        }

        ActAiEnData ai_en_data = ActLoadData.GetActEnemyAiData((ACT_EN_AI)m_ai);
        int attack_type = (int)CActCharaBase.ACT_MOTION_EN_NONE;
        p_mani_attack.hanyou[0] = 0;
        // For an HP action, the attack comes from hp_act for the stage, and the stage index goes
        // into hanyou[0]. Otherwise the band's action is used only while m_ai_act_end is 0.
        // CalcActMotionChangeAfter sets m_ai_act_end to 1 once an attack motion starts, so one
        // draw yields at most one attack.
        if (m_ai_hp_action == 1)
        {//HP除け
            attack_type = ai_en_data.hp_act[m_ai_act_no];
            p_mani_attack.hanyou[0] = m_ai_act_no;
        }
        else if (m_ai_act_end == 0)
        {
            attack_type = ai_en_data.kyori_data[(int)m_ai_kyori_type].action_data[m_ai_act_no].action;
        }

        // Movement codes and extended-sequence codes are not attacks. For a real attack, type is
        // stored as action + 1, and the next wait is (random % 10) × 5 frames, one of 0, 5, …, 45.
        if (attack_type != CActCharaBase.ACT_MOTION_EN_NONE &&
            attack_type != CActCharaBase.ACT_MOTION_EN_RUN &&
            attack_type != CActCharaBase.ACT_MOTION_EN_WALK_FRONT &&
            attack_type != CActCharaBase.ACT_MOTION_EN_WALK_BACK &&
            attack_type != CActCharaBase.ACT_MOTION_EN_WALK_LEFT &&
            attack_type != CActCharaBase.ACT_MOTION_EN_WALK_RIGHT &&
            attack_type != CActCharaBase.ACT_AI_EX_ACT_00 &&
            attack_type != CActCharaBase.ACT_AI_EX_ACT_01 &&
            attack_type != CActCharaBase.ACT_AI_EX_ACT_02)
        {
            p_mani_attack.type = 1 + attack_type;
            p_mani_attack.rot_y = m_rot_y;
            p_mani_attack.wait_time = (ActDef.ACT_RAND_I() % 10) * 5;
        }
    }

    /// <summary>
    /// 移動情報送信イベントを送る
    /// </summary>
    /// <param name="mani_move">移動情報</param>
    public void ExecEventMove(ActManipulateMove mani_move)
    {
        // Move events are throttled. After a send the counter is set to EN_MOVE_SEND_TIME, which
        // is 5. The next five calls only count down, so one event goes out on every sixth call.
        // This method does not apply the move locally.
        if (m_move_send_timer > 0)
        {
            m_move_send_timer--;
            return;
        }
        ActEventBase ev_base = new ActEventBase();
        ev_base.id = ACT_EVENT.MOVE;
        ev_base.flag = ACT_EVENT_FLAG.SEND;
        ev_base.send_player_id = ActDef.m_self_id;
        // Move events carry unique_id 12, while the other events in this class use
        // ACT_EVENT_NUM_NORMAL_ONE.
        ev_base.unique_id = 12;
        int ev_size = CActEventMgr.s_act_event_size_tbl[(byte)ev_base.id];
        IntPtr ev_data = Marshal.AllocHGlobal(ev_size);
        var data = new ActEvent_MOVE();
        data.chara_type = ACT_CHARA_TYPE.ENEMY;
        data.chara_idx = m_index;
        data.move_type = mani_move.type;
        data.tgt_pos = mani_move.tgt_pos;
        data.speed = mani_move.speed;
        data.rot_y = mani_move.rot_y;
        data.hosei_pos = mani_move.hosei_pos;
        Marshal.StructureToPtr(data, ev_data, false);
        CActEventMgr.PushEvent(ev_base, ev_data);
        if (IntPtr.Zero != ev_data)
        {
            Marshal.FreeHGlobal(ev_data);
        }
        m_move_send_timer = EN_MOVE_SEND_TIME;
    }

    /// <summary>
    /// 攻撃情報送信イベントを送る
    /// </summary>
    /// <param name="mani_attack"></param>
    public void ExecEventAttack(ActManipulateAttack mani_attack)
    {
        // Only a real attack is sent, and its HP stage travels in hp_state for Event_ATTACK to put
        // back into hanyou[0].
        if (mani_attack.type != (int)ACT_MOTION_EN_STATE.NONE)
        {
            ActEventBase ev_base = new ActEventBase();
            ev_base.id = ACT_EVENT.ATTACK;
            ev_base.flag = ACT_EVENT_FLAG.SEND;
            ev_base.send_player_id = ActDef.m_self_id;
            ev_base.unique_id = ActDef.ACT_EVENT_NUM_NORMAL_ONE;
            int ev_size = CActEventMgr.s_act_event_size_tbl[(byte)ev_base.id];

            IntPtr ev_data = Marshal.AllocHGlobal(ev_size);
            var act_event = new ActEvent_ATTACK();
            act_event.chara_type = ACT_CHARA_TYPE.ENEMY;
            act_event.chara_idx = m_index;
            act_event.attack_type = mani_attack.type;
            act_event.rot_y = mani_attack.rot_y;
            act_event.wait_time = mani_attack.wait_time;
            act_event.hp_state = mani_attack.hanyou[0];
            Marshal.StructureToPtr(act_event, ev_data, false);
            CActEventMgr.PushEvent(ev_base, ev_data);
            if (IntPtr.Zero != ev_data)
            {
                Marshal.FreeHGlobal(ev_data);
            }

        }
    }

    /// <summary>
    /// モデルの更新
    /// </summary>
    /// <param name="force_lock"></param>
    public void ExecModel(FORCE_LOCK force_lock)
    {
        // Motion speed is 0 when stopped or force-locked, the SLOW rate while the SLOW counter
        // runs, and 1 otherwise. m_rot_y is handed to the model and read back after its Exec, so
        // any change the model makes to the angle is kept.
        if (force_lock == FORCE_LOCK.STOP)
        {
            m_model.m_motion_speed = 0.0f;
        }
        else if (force_lock == FORCE_LOCK.ON)
        {
            m_model.m_motion_speed = 0.0f;
        }
        else if (m_st_change_time[(int)ACT_ST_CHANGE_TYPE.SLOW] > 0)
        {
            m_model.m_motion_speed = m_st_change_rate[(int)ACT_ST_CHANGE_TYPE.SLOW];
        }
        else
        {
            m_model.m_motion_speed = 1;
        }
        m_model.m_rot_y = m_rot_y;
        m_model.Exec(m_move_speed);
        m_rot_y = m_model.m_rot_y;

        // The shadow is first placed slightly above the model with a per-index offset. Index 3,
        // for example, sits 0.05 + 0.003 + 0.004 = 0.057 above. The distinct offsets keep
        // overlapping enemy shadows off a shared height.
        m_model_shadow.m_pos = m_model.m_vec_pos;
        m_model_shadow.m_pos.y += 0.05f + m_index * 0.001f + 0.004f;
        m_model_shadow.m_mdl.transform.position = m_model_shadow.m_pos;

        RaycastHit hit;
        Vector3 start_pos = GetNodePos(ACT_NODE.JIMEN);
        Vector3 dir = new Vector3(0, -1, 0);
        int layermask = 1 << 12;
        // A sphere of radius 0.1 is cast up to 100 units down from the ground node, against layer
        // 12 only. On a hit, the shadow moves to the hit height plus the same offset and keeps the
        // model's x and z. Without a hit it stays at the model-based height.
        if (Physics.SphereCast(start_pos, 0.1f, dir, out hit, 100.0f, layermask) == true)
        {
            Vector3 hitpos = start_pos + (dir * (hit.distance));
            m_model_shadow.m_pos = new Vector3(m_model.m_vec_pos.x, hitpos.y + 0.05f + m_index * 0.001f + 0.004f, m_model.m_vec_pos.z);
            m_model_shadow.m_mdl.transform.position = m_model_shadow.m_pos;
        }
    }

    /// <summary>
    /// モーションステートを制御する
    /// </summary>
    public void ExeMotionState()
    {
        // Commits queued motions. With the attack lock off, an interrupt whose priority is at
        // least the current one is forced; otherwise a different queued next motion is set through
        // the priority check. With the lock on, a pending attack motion starts only inside the
        // attack window, and a queued next motion is forced only inside the cancel window.
        ActMotionEnemyState mot_en_state = ActLoadData.GetActMotionEnemyState((ACT_MOTION_EN_STATE)m_motion_state);
        ActMotionEnFrameData cancel_frm = ActLoadData.GetActMotionEnemyCancelData((ACT_MOTION_EN_STATE)m_motion_state);
        ActMotionEnFrameData attack_frm = ActLoadData.GetActMotionEnemyAttackData((ACT_MOTION_EN_STATE)m_motion_state);
        ActMotionEnLockData mot_en_lock_data = ActLoadData.GetActMotionEnemyLockData(mot_en_state.mot_id);
        int start_frm = cancel_frm.frame[m_job].start;
        int end_frm = cancel_frm.frame[m_job].end;
        int start_at = attack_frm.frame[m_job].start;
        int end_at = attack_frm.frame[m_job].end;
        int lock_flag = mot_en_lock_data.lock_data[m_job].lock_flag;

        int war_flag = 0;
        if (m_warikomi_motion_state != (int)ACT_MOTION_EN_STATE.NONE)
        {
            ActMotionEnemyState war_state = ActLoadData.GetActMotionEnemyState((ACT_MOTION_EN_STATE)m_warikomi_motion_state);
            // war_flag is set only when the interrupt's priority is at least the current motion's.
            // A weaker interrupt stays queued and is never taken here.
            if (war_state.prio >= mot_en_state.prio)
            {
                war_flag = 1;
            }
        }

        float frame = m_model.GetMotionFrame();
        if (lock_flag == CActMotionLoadData.ATK_MOTION_LOCK_OFF)
        {
            if (m_warikomi_motion_state != (int)ACT_MOTION_EN_STATE.NONE && war_flag == 1)
            {
                SetForceActMotionState((ACT_MOTION_EN_STATE)m_warikomi_motion_state);
            }
            else if (m_motion_state != m_next_motion_state && m_next_motion_state != (int)ACT_MOTION_EN_STATE.NONE)
            {//次のステートへの移行
                SetActMotionState((ACT_MOTION_EN_STATE)m_next_motion_state);
            }
        }
        else if (lock_flag == CActMotionLoadData.ATK_MOTION_LOCK_ON && m_motion_state != m_attack_motion_state &&
            m_attack_motion_state != (int)ACT_MOTION_EN_STATE.NONE)
        {//攻撃モーションへの移行
            // The attack and cancel windows use the same sentinel rules as the rotation lock.
            // INI_COMBO_CANCEL means from the first frame, and NEXT_COMBO_CANCEL means to the
            // motion's end.
            if (start_at == CActMotionLoadData.INI_COMBO_CANCEL && end_at == CActMotionLoadData.NEXT_COMBO_CANCEL)
            {
                SetActMotionState((ACT_MOTION_EN_STATE)m_attack_motion_state);
            }
            else if (start_at == CActMotionLoadData.INI_COMBO_CANCEL && end_at >= 0 && frame <= end_at)
            {
                SetActMotionState((ACT_MOTION_EN_STATE)m_attack_motion_state);
            }
            else if (end_at == CActMotionLoadData.NEXT_COMBO_CANCEL && start_at >= 0 && frame >= start_at)
            {
                SetActMotionState((ACT_MOTION_EN_STATE)m_attack_motion_state);
            }
            else if (start_at <= frame && frame <= end_at && start_at >= 0 && end_at >= 0)
            {
                SetActMotionState((ACT_MOTION_EN_STATE)m_attack_motion_state);
            }
        }
        else if (lock_flag == CActMotionLoadData.ATK_MOTION_LOCK_ON &&
            m_motion_state != m_next_motion_state && m_next_motion_state != (int)ACT_MOTION_EN_STATE.NONE)
        {//次のステートへの移行(強制開始by攻撃中は行動しない)
            if (start_frm == CActMotionLoadData.INI_COMBO_CANCEL && end_frm == CActMotionLoadData.NEXT_COMBO_CANCEL)
            {
                SetForceActMotionState((ACT_MOTION_EN_STATE)m_next_motion_state);
            }
            else if (start_frm == CActMotionLoadData.INI_COMBO_CANCEL && end_frm >= 0 && frame <= end_frm)
            {
                SetForceActMotionState((ACT_MOTION_EN_STATE)m_next_motion_state);
            }
            else if (end_frm == CActMotionLoadData.NEXT_COMBO_CANCEL && start_frm >= 0 && frame >= start_frm)
            {
                SetForceActMotionState((ACT_MOTION_EN_STATE)m_next_motion_state);
            }
            else if (start_frm <= frame && frame <= end_frm && start_frm >= 0 && end_frm >= 0)
            {
                SetForceActMotionState((ACT_MOTION_EN_STATE)m_next_motion_state);
            }
        }

        // At the motion's end the interrupt wins if its priority suffices. Otherwise the table's
        // follow-up is forced, or a debug motion override when one is set. When neither is present
        // the motion stays.
        if (m_model.IsMotionEnd())
        {//モーション終端
            if (m_warikomi_motion_state != (int)ACT_MOTION_EN_STATE.NONE && war_flag == 1)
            {
                SetForceActMotionState((ACT_MOTION_EN_STATE)m_warikomi_motion_state);
            }
            else
            {
                ActMotionEnemyState mot_en_state1 = ActLoadData.GetActMotionEnemyState((ACT_MOTION_EN_STATE)m_motion_state);
                ACT_MOTION_EN_STATE next_state = mot_en_state1.next_state[m_job];
                if (ActMain.DBGPRM.MOT_EN_STATE != ACT_MOTION_EN_STATE.NONE)
                {
                    SetForceActMotionState(ActMain.DBGPRM.MOT_EN_STATE);
                }
                else if (next_state != ACT_MOTION_EN_STATE.NONE)
                {
                    SetForceActMotionState(next_state);
                }
            }
        }
        ActMotionEnemyData mot_data = ActLoadData.GetActMotionEnemyData((ACT_MOTION_EN_STATE)m_motion_state);

        //SE再生終了フレーム
        int se_end_frame = -1;

        //攻撃計算
        for (int i = 0; i < ACT_ATTACK_JOB_SET_COUNT_MAX; i++)
        {
            // Sound effects of the current motion's attacks. Each SE plays when its frame lies in
            // (m_se_end_frame, current frame]. For example, with m_se_end_frame 10 and frame 13,
            // an SE at 12 plays, and the next call starts from 13, so it cannot repeat.
            // CalcActMotionChangeAfter resets the mark to -1, so a new motion starts from frame 0.
            if (mot_data.at_job_id[i] != ACT_ATTACK_EN_JOB.NONE)
            {
                ActAttackEnJobData job_data = ActLoadData.GetActAttackEnemyJobData(mot_data.at_job_id[i]);
                ActAttackData atk_data = ActLoadData.GetActAttackEnemyData(job_data.attack_id[(int)m_job]);
                if (atk_data != null)
                {
                    int mot_frame = m_model.GetMotionFrame();
                    //開発用
                    {
                        if (ActMain.DBGPRM.SE_TEST_FLAG)
                        {
                            atk_data.se_id[0] = (ACT_SE_ID)ActMain.DBGPRM.SE_TEST_00;
                            atk_data.se_id[1] = (ACT_SE_ID)ActMain.DBGPRM.SE_TEST_01;
                            atk_data.se_id[2] = (ACT_SE_ID)ActMain.DBGPRM.SE_TEST_02;
                            atk_data.se_id[3] = (ACT_SE_ID)ActMain.DBGPRM.SE_TEST_03;
                            atk_data.se_id[4] = (ACT_SE_ID)ActMain.DBGPRM.SE_TEST_04;
                            atk_data.se_id[5] = (ACT_SE_ID)ActMain.DBGPRM.SE_TEST_05;
                            atk_data.se_id[6] = (ACT_SE_ID)ActMain.DBGPRM.SE_TEST_06;
                            atk_data.se_id[7] = (ACT_SE_ID)ActMain.DBGPRM.SE_TEST_07;
                            atk_data.se_frame[0] = (short)ActMain.DBGPRM.SE_TEST_FRM_00;
                            atk_data.se_frame[1] = (short)ActMain.DBGPRM.SE_TEST_FRM_01;
                            atk_data.se_frame[2] = (short)ActMain.DBGPRM.SE_TEST_FRM_02;
                            atk_data.se_frame[3] = (short)ActMain.DBGPRM.SE_TEST_FRM_03;
                            atk_data.se_frame[4] = (short)ActMain.DBGPRM.SE_TEST_FRM_04;
                            atk_data.se_frame[5] = (short)ActMain.DBGPRM.SE_TEST_FRM_05;
                            atk_data.se_frame[6] = (short)ActMain.DBGPRM.SE_TEST_FRM_06;
                            atk_data.se_frame[7] = (short)ActMain.DBGPRM.SE_TEST_FRM_07;
                        }
                    }
                    // Sounds play only in ACT_MODE.PLAY or later modes.
                    if (ActMain.m_mode >= ACT_MODE.PLAY)
                    {
                        for (int j = 0; j < ActDef.ACT_HIT_SE_EN_ONE_MAX; j++)
                        {
                            if (atk_data.se_id[j] != ACT_SE_ID.NONE && m_se_end_frame < mot_frame)
                            {
                                se_end_frame = mot_frame;
                                if (m_se_end_frame < atk_data.se_frame[j] && atk_data.se_frame[j] <= se_end_frame)
                                {
                                    //登場モーションの場合は別キャラが同じSEをならしていなかったら鳴らす
                                    if ((ACT_MOTION_EN_STATE)m_motion_state == ACT_MOTION_EN_STATE.SMN_START)
                                    {
                                        // In the summon-in motion, the SE id is written to this
                                        // enemy's slot of m_shutugen_se. It plays only if no other
                                        // enemy slot holds the same id, so enemies appearing
                                        // together do not each play the same sound.
                                        ActMain.m_shutugen_se[m_index] = (int)atk_data.se_id[j];
                                        int cnt = 0;
                                        for (int k = 0; k < ActDef.ACT_MAX_ENEMY; k++)
                                        {
                                            if (k != m_index && ActMain.m_shutugen_se[k] == (int)atk_data.se_id[j])
                                            {
                                                cnt = 1;
                                                break;
                                            }
                                        }
                                        if (cnt == 0)
                                        {
                                            ActDef.SOUND_PlaySE(atk_data.se_id[j], m_model.m_mdl.transform.position);
                                        }
                                    }
                                    else
                                    {
                                        ActDef.SOUND_PlaySE(atk_data.se_id[j], m_model.m_mdl.transform.position);
                                    }

                                }
                            }
                        }
                    }
                }
            }
        }

        //SE再生終了フレーム
        if (se_end_frame != -1)
        {
            m_se_end_frame = se_end_frame;
        }
    }
    /// <summary>
    /// ダメージ無敵カウンタ
    /// </summary>
    public void ExecDamage()
    {
        // Per-attacker invincibility timers drop by one per call for players, enemies and bosses.
        // IsDamage accepts a hit only when the attacker's timer is at 0 or below. Timers already
        // at zero are left alone.
        for (int i = 0; i < ACT_MAX_PL; i++)
        {
            if (m_damage_pl[i].timer > 0) m_damage_pl[i].timer--;
        }
        for (int i = 0; i < ACT_MAX_ENEMY; i++)
        {
            if (m_damage_en[i].timer > 0) m_damage_en[i].timer--;
        }
        for (int i = 0; i < ACT_MAX_ENEMY_BOSS; i++)
        {
            if (m_damage_enb[i].timer > 0) m_damage_enb[i].timer--;
        }
    }

    /// <summary>
    /// 指定したモーションステートにする(強制変更)
    /// </summary>
    /// <param name="mot_state">モーションステート</param>
    public void SetForceActMotionState(ACT_MOTION_EN_STATE mot_state)
    {
        // A forced change skips the priority check. CalcActMotionChangeBefore runs while
        // m_motion_state still holds the old motion, so its checks see the motion being left. All
        // three queues are cleared afterwards, including the interrupt, which the non-forced
        // SetActMotionState keeps.
        mot_state = CalcActMotionChangeBefore(mot_state);
        m_motion_state = (int)mot_state;
        ActMotionEnemyState mot_en_state = ActLoadData.GetActMotionEnemyState((ACT_MOTION_EN_STATE)m_motion_state);
        ActMotionEnemyData mot_data = ActLoadData.GetActMotionEnemyData((ACT_MOTION_EN_STATE)m_motion_state);
        ActMotionEnColiData mot_coli_data = ActLoadData.GetActMotionEnemyCollisionData(mot_en_state.mot_id);
        // The collision table decides how the motion starts for this job. Waist-root motions start
        // through SetMotionKosi, and the others through SetMotionVec.
        if (mot_coli_data.coli_data[m_job].kosi == CActMotionLoadData.ROT_KOSI_ON)
        {
            m_model.SetMotionKosi(mot_data.mot_id[m_job]);
        }
        else
        {
            m_model.SetMotionVec(mot_data.mot_id[m_job]);
        }

        // Negative heights are clamped to 0 on both the logical and the motion position. The angle
        // is then read back from the model so m_rot_y matches it.
        if (m_model.m_pos.y < 0)
        {
            m_model.m_pos.y = 0;
        }
        if (m_model.m_vec_pos.y < 0)
        {
            m_model.m_vec_pos.y = 0;
        }
        m_rot_y = m_model.m_rot_y;

        m_attack_motion_state = (int)ACT_MOTION_EN_STATE.NONE;
        m_next_motion_state = (int)ACT_MOTION_EN_STATE.NONE;
        m_warikomi_motion_state = (int)ACT_MOTION_EN_STATE.NONE;

        CalcActMotionChangeAfter();
    }

    /// <summary>
    /// 指定したモーションステートにする
    /// </summary>
    /// <param name="mot_state">モーションステート</param>
    public void SetActMotionState(ACT_MOTION_EN_STATE mot_state)
    {
        // Switches only if the new motion's priority is at least the current one's, so equal
        // priority replaces. Otherwise the call does nothing, and all queued states stay.
        ActMotionEnemyState mot_en_state = ActLoadData.GetActMotionEnemyState(mot_state);
        ActMotionEnemyState mot_en_state_now = ActLoadData.GetActMotionEnemyState((ACT_MOTION_EN_STATE)m_motion_state);

        if (mot_en_state.prio >= mot_en_state_now.prio)
        {
            mot_state = CalcActMotionChangeBefore(mot_state);
            m_motion_state = (int)mot_state;
            ActMotionEnemyData mot_data = ActLoadData.GetActMotionEnemyData((ACT_MOTION_EN_STATE)m_motion_state);
            ActMotionEnemyState mot_en_state1 = ActLoadData.GetActMotionEnemyState(mot_state);
            ActMotionEnColiData mot_coli_data = ActLoadData.GetActMotionEnemyCollisionData(mot_en_state1.mot_id);
            if (mot_coli_data.coli_data[m_job].kosi == CActMotionLoadData.ROT_KOSI_ON)
            {
                m_model.SetMotionKosi(mot_data.mot_id[m_job]);
            }
            else
            {
                m_model.SetMotionVec(mot_data.mot_id[m_job]);
            }

            if (m_model.m_pos.y < 0)
            {
                m_model.m_pos.y = 0;
            }
            if (m_model.m_vec_pos.y < 0)
            {
                m_model.m_vec_pos.y = 0;
            }
            m_rot_y = m_model.m_rot_y;

            m_attack_motion_state = (int)ACT_MOTION_EN_STATE.NONE;
            m_next_motion_state = (int)ACT_MOTION_EN_STATE.NONE;

            CalcActMotionChangeAfter();
        }
    }

    /// <summary>
    /// モーション変更前の計算
    /// </summary>
    /// <param name="mot_state">変更後のモーション</param>
    /// <returns></returns>
    public ACT_MOTION_EN_STATE CalcActMotionChangeBefore(ACT_MOTION_EN_STATE mot_state)
    {
        // Handles the side effects of leaving the current motion. Leaving a slip or poison damage
        // motion for a different one with HP at 0 or below sends and applies DEAD. Leaving OUT
        // always does. The requested motion is returned unchanged.
        if (m_motion_state == (int)ACT_MOTION_EN_STATE.DAMAGE_SLIP ||
            m_motion_state == (int)ACT_MOTION_EN_STATE.DAMAGE_G_SLIP ||
            m_motion_state == (int)ACT_MOTION_EN_STATE.DAMAGE_POISON ||
            m_motion_state == (int)ACT_MOTION_EN_STATE.DAMAGE_G_POISON)
        {//スリップダメージ死亡チェック
            if (m_hp <= 0 && m_motion_state != (int)mot_state)
            {
                ActEventBase ev_base = new ActEventBase();
                ev_base.id = ACT_EVENT.DEAD;
                ev_base.flag = ACT_EVENT_FLAG.SEND;
                ev_base.send_player_id = ActDef.m_self_id;
                ev_base.unique_id = ActDef.ACT_EVENT_NUM_NORMAL_ONE;
                int ev_size = CActEventMgr.s_act_event_size_tbl[(byte)ev_base.id];
                IntPtr ev_data = Marshal.AllocHGlobal(ev_size);
                ActEvent_DEAD ev = new ActEvent_DEAD();
                ev.chara_type = ACT_CHARA_TYPE.ENEMY;
                ev.chara_idx = m_index;
                Marshal.StructureToPtr(ev, ev_data, false);
                CActEventMgr.PushEvent(ev_base, ev_data);
                if (IntPtr.Zero != ev_data)
                {
                    Marshal.FreeHGlobal(ev_data);
                }
                //自分操作の場合
                Event_DEAD(ev);
            }
        }
        if (m_motion_state == (int)ACT_MOTION_EN_STATE.OUT)
        {//退場
            ActEventBase ev_base = new ActEventBase();
            ev_base.id = ACT_EVENT.DEAD;
            ev_base.flag = ACT_EVENT_FLAG.SEND;
            ev_base.send_player_id = ActDef.m_self_id;
            ev_base.unique_id = ActDef.ACT_EVENT_NUM_NORMAL_ONE;
            int ev_size = CActEventMgr.s_act_event_size_tbl[(byte)ev_base.id];
            IntPtr ev_data = Marshal.AllocHGlobal(ev_size);
            ActEvent_DEAD ev = new ActEvent_DEAD();
            ev.chara_type = ACT_CHARA_TYPE.ENEMY;
            ev.chara_idx = m_index;
            Marshal.StructureToPtr(ev, ev_data, false);
            CActEventMgr.PushEvent(ev_base, ev_data);
            if (IntPtr.Zero != ev_data)
            {
                Marshal.FreeHGlobal(ev_data);
            }
            //自分操作の場合
            Event_DEAD(ev);
        }

        if (m_stan == 1)
        {
            if (m_motion_state == (int)ACT_MOTION_EN_STATE.YARARE_F_SLIDE_AO ||
                m_motion_state == (int)ACT_MOTION_EN_STATE.YARARE_B_SLIDE_UT)
            {
                // A stun from a wall hit is turned into a STUN status once the slide motion is
                // left for anything but a knock-away start. The flag is then cleared so the status
                // is applied once.
                if (mot_state != ACT_MOTION_EN_STATE.FUKI_F_START && mot_state != ACT_MOTION_EN_STATE.FUKI_B_START)
                {
                    SetStatusChange(ACT_STATUS_CHANGE.STUN, ACT_CHARA_TYPE.ENEMY, 0, false, 0);
                    m_stan = 0;
                }
            }
        }
        if (m_ai_ex_play == ACT_EX_PLAY_STATE.END)
        {
            // An ended extended sequence returns to NONE here, which lets ExecAiThink draw again.
            m_ai_ex_play = ACT_EX_PLAY_STATE.NONE;
        }
        if ((int)m_damage_kaihi_mot_state == m_motion_state)
        {
            // Leaving the motion that started damage evasion clears the evasion state and its
            // accumulated damage.
            m_damage_kaihi = false;
            m_damage_kaihi_damage = 0;
            m_damage_kaihi_mot_state = ACT_MOTION_EN_STATE.NONE;
        }
        return mot_state;
    }

    /// <summary>
    /// モーション変更後の計算
    /// </summary>
    public void CalcActMotionChangeAfter()
    {
        // Sets up the motion just entered. Each attack slot bumps m_attack_uniq, so IsDamage
        // treats it as a new attack, and starts the attack's effects. It also spawns flies aimed
        // at the thinking player from the current position and angle, and may add a camera move.
        for (int i = 0; i < ACT_ATTACK_JOB_SET_COUNT_MAX; i++)
        {
            //攻撃情報取得
            ACT_ATTACK_EN atk_id = GetEnemyActAttackEnemyId(i);
            if (atk_id != ACT_ATTACK_EN.NONE)
            {
                m_attack_uniq++;
                m_attack_uniq_set[i] = m_attack_uniq;
                ActAttackData atk_data = ActLoadData.GetActAttackEnemyData(atk_id);
                for (int j = 0; j < ACT_EFFECT_PLAY_EN_COUNT_MAX; j++)
                {
                    if (atk_data.eff_play[j] != CActCharaBase.ACT_MOT_EFF_PLAY_NONE)
                    {
                        SetEffectPlay((int)atk_data.eff_play[j], m_chara_type, m_motion_state, Vector3.zero, ACT_NODE.NONE);
                    }
                }
                for (int j = 0; j < ACT_CHARA_FLY_COUNT_MAX; j++)
                {
                    m_fly_idx[j] = ACT_FLY_IDX_NONE;
                    if (atk_data.fly[j] != ACT_FLY_IDX_NONE)
                    {
                        //種類、インデックス、飛ぶ対象の種類、インデックス、飛翔ファイル
                        m_fly_idx[j] = CActFlyManager.SetFlyData(
                            m_chara_type,
                            m_index,
                            ACT_CHARA_TYPE.PLAYER,
                            m_think_player_id,
                            atk_data.fly[j],
                            m_model.m_pos,
                            m_rot_y,
                            (short)atk_id,
                            m_attack_uniq_set[i],
                            m_motion_state,
                            -1, ACT_PL_SKILL.NONE);
                    }
                }
                if (atk_data.camera_add != ACT_ADD_CAMERA.NONE)
                {
                    //カメラ
                    ActMain.m_camera.SetAddCamera(atk_data.camera_add, atk_data.camera_add_wait, m_chara_type, m_index);
                }

                // Starting an attack ends an HP action when no extended sequence runs.
                // m_ai_act_end = 1 stops ExecAiAttack from issuing the same drawn action again.
                if (m_ai_ex_play == ACT_EX_PLAY_STATE.NONE)
                {
                    if (m_ai_hp_action == 1)
                    {
                        m_ai_hp_action = 0;
                    }
                }
                m_ai_act_end = 1;
            }
        }

        // The SE mark is reset for the new motion.
        m_se_end_frame = -1;

        // A step linked by a sentinel advances here, on the motion change. The next step's action
        // becomes an interrupt for WARIKOMI or an attack motion for ATTACK, and its tunagi_frame
        // becomes the new counter. The end rules match ExecCalcAi, and a negative action stops in
        // DEBUG_BREAK.
        if (m_ai_ex_play == ACT_EX_PLAY_STATE.PLAY)
        {
            ActAiEnData ai_en_data = ActLoadData.GetActEnemyAiData((ACT_EN_AI)m_ai);
            //拡張AIをセットする
            if (m_ai_ex_counter == ACT_AI_EX_TUNAGI_WARIKOMI ||
                m_ai_ex_counter == ACT_AI_EX_TUNAGI_ATTACK)
            {
                ActAiExData ai_ex_data = ActLoadData.GetActEnemyAiExData(ai_en_data.ex_id[m_ai_ex_no]);
                bool end_flag = false;

                m_ai_ex_play_idx++;
                if (m_ai_ex_play_idx >= ACT_AI_ACT_EX_COUNT_MAX)
                {
                    end_flag = true;
                }
                else if ((ai_ex_data.action_data[m_ai_ex_play_idx].action == -1) && (ai_ex_data.action_data[m_ai_ex_play_idx].move == -1))
                {
                    end_flag = true;
                }
                if (end_flag)
                {
                    m_ai_ex_play = ACT_EX_PLAY_STATE.END;
                    m_ai_ex_counter = 0;
                    m_ai_ex_play_idx = 0;
                }
                else
                {
                    int new_act = ai_ex_data.action_data[m_ai_ex_play_idx].action;
                    if (new_act < 0)
                    {
                        ActDef.DEBUG_BREAK();
                    }
                    else
                    {
                        if (m_ai_ex_counter == ACT_AI_EX_TUNAGI_WARIKOMI)
                        {
                            SetWarikomiMotionState((ACT_MOTION_EN_STATE)new_act);
                        }
                        else if (m_ai_ex_counter == ACT_AI_EX_TUNAGI_ATTACK)
                        {
                            SetAttackMotionState((ACT_MOTION_EN_STATE)new_act);
                        }
                        else
                        {
                            ActDef.DEBUG_BREAK();
                        }
                        m_ai_ex_counter = ai_ex_data.action_data[m_ai_ex_play_idx].tunagi_frame;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 次のモーションステートを設定する
    /// </summary>
    /// <param name="mot_state"></param>
    public void SetNextMotionState(ACT_MOTION_EN_STATE mot_state)
    {
        // An empty slot takes any state. A filled slot is replaced only by a request of equal or
        // higher priority. With a queued motion of priority P, a request below P is ignored and
        // one at P or above replaces it.
        if (m_next_motion_state != (int)ACT_MOTION_EN_STATE.NONE)
        {
            ActMotionEnemyState mot_en_state = ActLoadData.GetActMotionEnemyState(mot_state);
            ActMotionEnemyState next_mot_en_state = ActLoadData.GetActMotionEnemyState((ACT_MOTION_EN_STATE)m_next_motion_state);
            if (mot_en_state.prio >= next_mot_en_state.prio)
            {//優先度が高い場合は更新する
                m_next_motion_state = (int)mot_state;
            }
        }
        else
        {
            m_next_motion_state = (int)mot_state;
        }
    }

    /// <summary>
    /// 割り込みモーションステートを設定する
    /// </summary>
    /// <param name="mot_state"></param>
    public void SetWarikomiMotionState(ACT_MOTION_EN_STATE mot_state)
    {
        // The same priority rule as SetNextMotionState, applied to the interrupt slot that
        // ExeMotionState checks first.
        if (m_warikomi_motion_state != (int)ACT_MOTION_EN_STATE.NONE)
        {
            ActMotionEnemyState mot_en_state = ActLoadData.GetActMotionEnemyState(mot_state);
            ActMotionEnemyState next_mot_en_state = ActLoadData.GetActMotionEnemyState((ACT_MOTION_EN_STATE)m_warikomi_motion_state);
            if (mot_en_state.prio >= next_mot_en_state.prio)
            {//優先度が高い場合は更新する
                m_warikomi_motion_state = (int)mot_state;
            }
        }
        else
        {
            m_warikomi_motion_state = (int)mot_state;
        }
    }

    /// <summary>
    /// 次のモーションステートを設定する(なにがなんでも設定する)
    /// </summary>
    /// <param name="mot_state"></param>
    public void SetForceNextMotionState(ACT_MOTION_EN_STATE mot_state)
    {
        // No priority check: the slot is simply overwritten.
        m_next_motion_state = (int)mot_state;
    }
    /// <summary>
    ///  次の攻撃時のモーションステートを設定する
    /// </summary>
    /// <param name="mot_state"></param>
    public void SetAttackMotionState(ACT_MOTION_EN_STATE mot_state)
    {
        // The same priority rule for the attack slot. ExeMotionState starts this motion only
        // inside the current motion's attack window.
        if (m_attack_motion_state != (int)ACT_MOTION_EN_STATE.NONE)
        {
            ActMotionEnemyState mot_en_state = ActLoadData.GetActMotionEnemyState(mot_state);
            ActMotionEnemyState next_mot_en_state = ActLoadData.GetActMotionEnemyState((ACT_MOTION_EN_STATE)m_attack_motion_state);
            if (mot_en_state.prio >= next_mot_en_state.prio)
            {//優先度が高い場合は更新する
                m_attack_motion_state = (int)mot_state;
            }
        }
        else
        {
            m_attack_motion_state = (int)mot_state;
        }
    }
    /// <summary>
    /// 待機イベント
    /// </summary>
    /// <param name="data"></param>
    public void Event_IDLE(ActEvent_IDLE data)
    {
    }
    /// <summary>
    /// 移動イベント
    /// </summary>
    /// <param name="data"></param>
    public void Event_MOVE(ActEvent_MOVE data)
    {
        // Stores a received move for the next Exec and resets the no-event timer. ExecNoEvent
        // therefore keeps the target while move events arrive.
        m_mani_move.type = data.move_type;
        m_mani_move.tgt_pos = data.tgt_pos;
        m_mani_move.speed = data.speed;
        m_mani_move.rot_y = data.rot_y;
        m_mani_move.hosei_pos = data.hosei_pos;
        m_no_event_timer = 0;
    }
    /// <summary>
    /// 攻撃イベント
    /// </summary>
    /// <param name="data"></param>
    public void Event_ATTACK(ActEvent_ATTACK data)
    {
        // type keeps its +1 encoding, and ExecManiAttack removes it. A negative value stops in
        // DEBUG_BREAK but is still stored.
        if (data.attack_type < 0)
        {
            ActDef.DEBUG_BREAK();
        }
        m_mani_attack.type = data.attack_type;
        m_mani_attack.rot_y = data.rot_y;
        m_mani_attack.wait_time = data.wait_time;
        m_mani_attack.hanyou[0] = data.hp_state;
        m_no_event_timer = 0;
    }
    /// <summary>
    /// AIイベント
    /// </summary>
    /// <param name="data"></param>
    public void Event_EN_AI(ActEvent_EN_AI data)
    {
        // Copies the whole AI decision. If an extended sequence is playing or ending, the current
        // step's action is queued as an interrupt, so the motion follows the step.
        m_ai_think_timer = data.ai_think_timer;
        m_ai_kyori_type = data.ai_kyori_type;
        m_ai_act_no = data.ai_act_no;
        m_ai_ex_play = data.ai_ex_play;
        m_ai_ex_no = data.ai_ex_no;
        m_ai_ex_play_idx = data.ai_ex_play_idx;
        m_ai_ex_counter = data.ai_ex_counter;
        m_think_player_id = data.think_player_id;
        m_ai_act_end = data.ai_act_end;
        m_ai_hp_action = data.ai_hp_action;
        ActAiEnData ai_en_data = ActLoadData.GetActEnemyAiData((ACT_EN_AI)m_ai);
        if (m_ai_ex_play != ACT_EX_PLAY_STATE.NONE)
        {
            ActAiExData ai_ex_data = ActLoadData.GetActEnemyAiExData(ai_en_data.ex_id[m_ai_ex_no]);
            int new_act = ai_ex_data.action_data[m_ai_ex_play_idx].action;
            if (new_act >= 0)
            {
                SetWarikomiMotionState((ACT_MOTION_EN_STATE)new_act);
            }
        }
    }
    /// <summary>
    /// ダメージイベント
    /// </summary>
    /// <param name="ev_base"></param>
    /// <param name="ev_data"></param>
    /// <param name="send_flag"></param>
    public void Event_DAMAGE(ActEventBase ev_base, ActEvent_DAMAGE ev_data, bool send_flag)
    {
        // Applies one damage event, either locally from SetDamage or for a received event. The
        // attack's unique id is recorded before the miss check, so it is stored even for a miss.
        ActAttackData atk_data = GetActAttackData(ev_data.damage_chara_type, ev_data.attack_char_id);
        ActAttackHitData atkhit_data = GetActAttackHitData(ev_data.damage_chara_type, ev_data.attack_hit_id);
        ActMotionEnemyData mot_pc_data = ActLoadData.GetActMotionEnemyData((ACT_MOTION_EN_STATE)m_motion_state);

        SetDamageUniq(atk_data, atkhit_data, ev_data.damage_chara_type, ev_data.damage_chara_idx, ev_data.attack_uniq);

        if (ev_data.damage_type == ACT_DAMAGE_TYPE.MISS)
        {//ミス
        }
        else
        {
            // Damage is the base plus the random part. When enchant_hit equals 0 it is multiplied
            // by the ENC_FIRE status value. HP is then clamped to 0..max, and debug mode 2 refills
            // it.
            int tgt_damage = ev_data.damage + ev_data.damage_rand;

            if (ev_data.enchant_hit == 0)
            {//炎
                ActStatusChangeData enc_data = ActLoadData.GetActStatusChangeData(ACT_STATUS_CHANGE.ENC_FIRE);
                tgt_damage = (int)(tgt_damage * enc_data.val);
            }

            m_hp -= tgt_damage;
            if (ActMain.DBGPRM.DEBUG_ENEMY_MUTEKI == ActDef.ACT_DBG_MUTEKI_2)
            {
                m_hp = m_param.hp;
            }
            if (m_hp < 0)
            {
                m_hp = 0;
            }
            if (m_hp > m_param.hp)
            {
                m_hp = m_param.hp;
            }
            if (m_hp <= 0)
            {//撃破
                // On defeat every status change and the stun flag are cleared.
                m_hp = 0;
                StatusChangeAllClear();
                m_stan = 0;
            }

            //数字表示
            ActMain.m_ui.SetDamage(m_model.GetNodePos(ACT_NODE.HARA), tgt_damage, false, ev_data.damage_type);

            if (m_damage_kaihi)
            {
                // While evasion is active, damage accumulates for the armor check below.
                m_damage_kaihi_damage += tgt_damage;
            }

            //睡眠解除
            EndStatusChangeType(ACT_ST_SPECIAL.SLEEP);
            // Any damaging hit ends sleep. The NEMURI counter is zeroed as well, so Exec leaves
            // the sleep branch on the next call.
            m_st_change_time[(int)CActEnemy.ACT_ST_CHANGE_TYPE.NEMURI] = 0;

            // The event carries one flag byte per status parameter. enc_only becomes true if any
            // of them is 1, and below it decides whether the enemy reacts with knockback and a
            // reaction motion.
            byte[] st_param = new byte[] {
                ev_data.st_param_stagger,
                ev_data.st_param_poison,
                ev_data.st_param_flinch,
                ev_data.st_param_paralysis,
                ev_data.st_param_freeze,
                ev_data.st_param_stun,
                ev_data.st_param_sleep,
                ev_data.st_param_burn,
                ev_data.st_param_kb,
                ev_data.st_param_curse };
            bool enc_only = false;
            for (int i = 0; i < ActDef.ACT_MAX_ST_PARAM; i++)
            {
                if (st_param[i] == 1)
                {
                    enc_only = true;
                }

            }

            // Status build-up only happens while the enemy is alive. For a player attacker with a
            // skill, the skill can scale each parameter value. A MINUS_ST skill with SEISUU
            // numbers also passes its effect as a rate to SetStatusChange. Flagged parameters pass
            // their own id to SetStParam, and the others pass NONE.
            if (m_hp > 0)
            {
                //補助
                bool minus_st_flag = false;
                float minus_st_rate = 0;
                int[] st_param_val = new int[ActDef.ACT_MAX_ST_PARAM];
                float[] st_param_val_rate = new float[ActDef.ACT_MAX_ST_PARAM];
                for (int i = 0; i < (int)ACT_ST_PARAM.MAX; i++)
                {
                    st_param_val[i] = CalcAttackStParamVal(m_chara_type, (ACT_ST_PARAM)i, ev_data.damage_chara_type, ev_data.damage_chara_idx, atkhit_data);
                    st_param_val_rate[i] = 1.0f;
                    if ((ev_data.damage_chara_type == ACT_CHARA_TYPE.PLAYER) && (0 <= ev_data.damage_chara_idx) && (0 <= (int)ev_data.skill_id))
                    {
                        ACT_SKILL_STOCK player_skill_stock = ActMain.m_player[ev_data.damage_chara_idx].GetSkillID2StockID(ev_data.skill_id);
                        ACT_SKILL_NUM_TYPE skill_num_type = ActMain.m_player[ev_data.damage_chara_idx].m_skill_num_type[(int)player_skill_stock];
                        int skill_effect = 100;
                        ACT_PL_SKILL skill_id = ActMain.m_player[ev_data.damage_chara_idx].GetStockId2SkillId(player_skill_stock);
                        ActPlayerSkillData act_skill_data = ActLoadData.GetActPlayerSkillData(skill_id);
                        if (act_skill_data.skill_change_tgt == ACT_SKILL_CHANGE_TGT.MINUS_ST)
                        {
                            if (skill_num_type == ACT_SKILL_NUM_TYPE.SEISUU)
                            {
                                minus_st_flag = true;
                                minus_st_rate = ActMain.m_player[ev_data.damage_chara_idx].m_skill_effect[(int)player_skill_stock];
                            }
                        }
                        skill_effect = ActMain.m_player[ev_data.damage_chara_idx].m_skill_effect[(int)player_skill_stock];
                        st_param_val_rate[i] = CalcSkillChangeStParamRate((ACT_ST_PARAM)i, act_skill_data.skill_change_tgt, skill_num_type, skill_effect);
                    }
                    st_param_val[i] = (int)(st_param_val[i] * st_param_val_rate[i]);
                    if (st_param[i] == 1)
                    {
                        SetStParam((ACT_ST_PARAM)i, (ACT_ST_PARAM)i, st_param_val[i]);
                    }
                    else
                    {
                        SetStParam(ACT_ST_PARAM.NONE, (ACT_ST_PARAM)i, st_param_val[i]);
                    }
                }
                // The hit's status change is applied last, with the attacker type and the MINUS_ST
                // rate, if any.
                SetStatusChange(atkhit_data.status_change, ev_data.damage_chara_type, 1, minus_st_flag, minus_st_rate);
            }
            //クリティカル文字
            if (ev_data.damage_type == ACT_DAMAGE_TYPE.CRITICAL || ev_data.damage_type == ACT_DAMAGE_TYPE.BLOW_CRITICAL)
            {
                //クリティカル文字
                ActMain.m_ui.SetStatusChangeMoji(m_model.m_pos, ACT_STATUS_CHANGE_MOJI.CRITICAL);
            }

            // Armor from the event survives only if the attack's guard_mukou equals
            // ACT_IGNORFE_GUARD. It is restored when the current motion's armor type is
            // ACT_HIT_TYPE_GENERAL, and dropped when any status flag was set or HP is 0.
            bool armor = ev_data.s_armor;
            if (armor)
            {
                if (atk_data.guard_mukou != CActCharaBase.ACT_IGNORFE_GUARD)
                {
                    armor = false;
                }
                if (mot_pc_data.armor_type[m_job] == ActDef.ACT_HIT_TYPE_GENERAL)
                {
                    armor = true;
                }
                if (enc_only)
                {
                    armor = false;
                }
                if (m_hp <= 0)
                {
                    armor = false;
                }
            }

            // Hit stop is given in seconds: the frames from the hit data plus the debug extra,
            // divided by ACT_FPS. Exec counts it down with deltaTime.
            SetHitStop((atkhit_data.mot_stop + ActMain.DBGPRM.HIT_ADD_MOT_STOP) / (float)ActDef.ACT_FPS,
                                ev_data.damage_chara_type, ev_data.damage_chara_idx);
            // カメラ振動
            ActMain.m_camera.Shake(atkhit_data.shake);

            if (armor)
            {
                //ダメージ回避設定が行われた時、回避が開始されていなければ回避中にする
                if (m_damage_kaihi)
                {
                    // Under armor with evasion active, evasion breaks once accumulated damage
                    // reaches 0.00333 of max HP. With 3000 HP that is 10 damage, since 10 / 3000 ≈
                    // 0.003333. Flies, effects and the extra camera are then cleared, and the
                    // enemy is forced into YARARE_F_DOWN_L.
                    float damage_rate = (float)m_damage_kaihi_damage / (float)m_param.hp;
                    if (damage_rate >= 0.00333f)
                    {
                        m_damage_kaihi = false;
                        m_damage_kaihi_damage = 0;
                        CActFlyManager.ClearFlyData(ACT_CHARA_TYPE.ENEMY, m_index);
                        ClearEffectPlay();
                        ActMain.m_camera.ResetAddCamera(ACT_CHARA_TYPE.ENEMY, m_index);
                        SetForceActMotionState(ACT_MOTION_EN_STATE.YARARE_F_DOWN_L);
                    }
                }
            }
            else
            {//怯み無敵無しの場合、よろめき
                ACT_MOTION_EN_STATE yarare_type = ACT_MOTION_EN_STATE.NONE;
                // Knockback happens only when a status flag was set and STOP is not active. The
                // hit's forward and side values are rotated by the knock angle: x = tate·sin +
                // yoko·cos and z = tate·cos − yoko·sin, so at 90 degrees x = tate and z = −yoko.
                // In the air all three are 0. Components within ACT_CAL_MODEL_SMALL of zero leave
                // the current velocity untouched.
                if (enc_only)
                {
                    if (m_st_change_time[(int)CActEnemy.ACT_ST_CHANGE_TYPE.STOP] <= 0)
                    {
                        float tmp_x = ActDef.ActSin(ActDef.DEGtoRAD(ev_data.hukitobi_rot_y));
                        float tmp_z = ActDef.ActCos(ActDef.DEGtoRAD(ev_data.hukitobi_rot_y));

                        float tate = 0;
                        float yoko = 0;
                        float takasa = 0;
                        if (m_air == 0)
                        {
                            tate = atkhit_data.tate + ActMain.DBGPRM.HIT_ADD_TATE;
                            yoko = atkhit_data.yoko + ActMain.DBGPRM.HIT_ADD_YOKO;
                            takasa = atkhit_data.takasa + ActMain.DBGPRM.HIT_ADD_TAKASA;
                        }
                        float x = tate * tmp_x + yoko * tmp_z;
                        float y = takasa;
                        float z = tate * tmp_z - yoko * tmp_x;
                        if (x >= ActDef.ACT_CAL_MODEL_SMALL || x <= -ActDef.ACT_CAL_MODEL_SMALL)
                        {
                            m_speedv.x = x;
                        }
                        if (y >= ActDef.ACT_CAL_MODEL_SMALL || y <= -ActDef.ACT_CAL_MODEL_SMALL)
                        {
                            m_speedv.y = y;
                        }
                        if (z >= ActDef.ACT_CAL_MODEL_SMALL || z <= -ActDef.ACT_CAL_MODEL_SMALL)
                        {
                            m_speedv.z = z;
                        }
                    }
                    // Back hits take damage_b and other hits take damage_f. Airborne enemies
                    // (m_air 1) get no new reaction motion.
                    if (ev_data.fb_type == ACT_FB_TYPE.BACK)
                    {
                        if (m_air != 1 && atkhit_data.damage_b != CActCharaBase.ACT_MOT_EN_YARARE_NONE)
                        {
                            yarare_type = (ACT_MOTION_EN_STATE)atkhit_data.damage_b;
                        }
                    }
                    else
                    {
                        if (m_air != 1 && atkhit_data.damage_f != CActCharaBase.ACT_MOT_EN_YARARE_NONE)
                        {
                            yarare_type = (ACT_MOTION_EN_STATE)atkhit_data.damage_f;
                        }
                    }
                }

                // At 0 HP, flies, effects and the extra camera stop. Unless the enemy is in
                // DAMAGE_SLIP, a knock-away reaction is kept and any other reaction becomes DOWN.
                if (m_hp <= 0)
                {
                    CActFlyManager.ClearFlyData(ACT_CHARA_TYPE.ENEMY, m_index);
                    ClearEffectPlay();
                    ActMain.m_camera.ResetAddCamera(ACT_CHARA_TYPE.ENEMY, m_index);
                    if (m_motion_state != (int)ACT_MOTION_EN_STATE.DAMAGE_SLIP)
                    {
                        if (yarare_type == ACT_MOTION_EN_STATE.FUKI_F_START ||
                            yarare_type == ACT_MOTION_EN_STATE.FUKI_B_START)
                        {
                            SetForceActMotionState(yarare_type);
                        }
                        else
                        {
                            SetForceActMotionState(ACT_MOTION_EN_STATE.DOWN);
                        }
                    }
                }
                else
                {
                    // While alive, the reaction motion is forced. A counter attack may then be
                    // queued, unless this hit applies paralysis, sleep or stun, or paralysis,
                    // sleep or STOP is already running.
                    if (yarare_type != ACT_MOTION_EN_STATE.NONE)
                    {
                        SetForceActMotionState(yarare_type);
                    }
                    if (ev_data.st_param_paralysis == 0 &&
                        ev_data.st_param_sleep == 0 &&
                        ev_data.st_param_stun == 0 &&
                        m_st_change_time[(int)CActEnemy.ACT_ST_CHANGE_TYPE.SIBIRE] <= 0 &&
                        m_st_change_time[(int)CActEnemy.ACT_ST_CHANGE_TYPE.NEMURI] <= 0 &&
                        m_st_change_time[(int)CActEnemy.ACT_ST_CHANGE_TYPE.STOP] <= 0)
                    {
                        //しびれ、睡眠、スタン、停止の場合は攻撃処理を行わない
                        SetYarareAttack(ev_data.yarare_atk_prob);
                    }
                }
                // Entering a knock-away motion marks the enemy airborne, which blocks reaction
                // motions and knockback from later hits.
                if (m_motion_state == (int)ACT_MOTION_EN_STATE.FUKI_F_START || m_motion_state == (int)ACT_MOTION_EN_STATE.FUKI_B_START)
                {//空中に出たフラグ
                    m_air = 1;
                }

                if (atk_data.camera_hit_add != ACT_ADD_CAMERA.NONE)
                {
                    //カメラ
                    ActMain.m_camera.SetAddCamera(atk_data.camera_hit_add, atk_data.camera_hit_add_wait, m_chara_type, m_index);
                }
                // Any reaction cancels flies, effects, the extra camera and the AI sequence, so an
                // interrupted attack does not continue.
                if (yarare_type != ACT_MOTION_EN_STATE.NONE)
                {
                    //飛翔削除
                    CActFlyManager.ClearFlyData(ACT_CHARA_TYPE.ENEMY, m_index);
                    ClearEffectPlay();
                    ActMain.m_camera.ResetAddCamera(ACT_CHARA_TYPE.ENEMY, m_index);
                    ClearAiEx();
                }
            }

            // A physical critical plays SE_251 instead of the attack's hit sound. Otherwise the
            // hit sound plays, and nothing plays when the attack has none.
            if (atk_data.hit_se != ACT_SE_ID.NONE)
            {
                if (ev_data.damage_type == ACT_DAMAGE_TYPE.CRITICAL ||
                    ev_data.damage_type == ACT_DAMAGE_TYPE.BLOW_CRITICAL)
                {//クリティカルヒット
                    if (atkhit_data.at_damage_type == ACT_AT_DAMAGE_TYPE.PHYSICAL)
                    {
                        ActDef.SOUND_PlaySE(ACT_SE_ID.SE_251, m_model.m_mdl.transform.position);
                    }
                    else
                    {
                        ActDef.SOUND_PlaySE(atk_data.hit_se, m_model.m_mdl.transform.position);
                    }
                }
                else
                {
                    ActDef.SOUND_PlaySE(atk_data.hit_se, m_model.m_mdl.transform.position);
                }
            }

            Vector3 eff_pos = Vector3.zero;
            // The hit effect plays with a zero offset and no node.
            SetEffectPlay((int)atkhit_data.damage_eff, ev_data.damage_chara_type, CActCharaBase.ACT_MOT_EFF_PLAY_ALL_OK, eff_pos,
                ACT_NODE.NONE);

            if (send_flag)
            {
                // Anger is distributed only when send_flag is true, as in the call from SetDamage.
                ActMain.SetIkari(ACT_CHARA_TYPE.ENEMY, m_index, ev_data.damage_chara_idx, atk_data);
            }
        }
    }
    /// <summary>
    /// 受け付け攻撃を設定する
    /// </summary>
    /// <param name="yarare_atk_prob"></param>
    public void SetYarareAttack(int yarare_atk_prob)
    {
        // Counter attacks only come from the reaction motions listed in the AI data. The roll,
        // 0–99 from SetDamage, is matched against the cumulative weights of the current band.
        // Weights 10 and 20 give totals 10 and 30, so a roll of 25 selects slot 1 and 40 selects
        // nothing.
        ActAiEnData ai_en_data = ActLoadData.GetActEnemyAiData((ACT_EN_AI)m_ai);
        //該当するモーションがあるか
        bool yarare_mot_flag = false;
        for (int i = 0; i < ACT_AI_YARARE_MOT_MAX; i++)
        {
            if (m_motion_state == ai_en_data.yarare_mot_state[i])
            {
                yarare_mot_flag = true;
                break;
            }
        }
        if (yarare_mot_flag)
        {
            //受け付け攻撃候補配列
            int[] kakuritu_tbl = new int[ACT_AI_YARARE_ATK_MAX];
            int kakuritu_sum = 0;
            for (int i = 0; i < ACT_AI_YARARE_ATK_MAX; i++)
            {
                kakuritu_sum += ai_en_data.yarare[(int)m_ai_kyori_type].act_data[i].kakuritu;
                kakuritu_tbl[i] = kakuritu_sum;
            }
            int select_atk_idx = -1;
            for (int i = 0; i < ACT_AI_YARARE_ATK_MAX; i++)
            {
                if (yarare_atk_prob < kakuritu_tbl[i])
                {
                    select_atk_idx = i;
                    break;
                }
            }

            if (select_atk_idx != -1)
            {
                ACT_MOTION_EN_STATE new_yarare_state = (ACT_MOTION_EN_STATE)ai_en_data.yarare[(int)m_ai_kyori_type].act_data[select_atk_idx].action;
                if (new_yarare_state != ACT_MOTION_EN_STATE.NONE)
                {
                    SetAttackMotionState(new_yarare_state);
                }
            }
        }
    }
    /// <summary>
    /// ターゲット変更イベント
    /// </summary>
    /// <param name="data"></param>
    public void Event_CHANGE_TGT(ActEvent_CHANGE_TGT data)
    {
        // A target change is applied only while this enemy is being calculated.
        if (IsCalc())
        {
            SetTargetPlayerID(data.player_idx, false);
        }
    }
    /// <summary>
    /// 死亡イベント
    /// </summary>
    /// <param name="data"></param>
    public void Event_DEAD(ActEvent_DEAD data)
    {
        // Ends the enemy. It is marked END and hidden with its shadow. Statuses, stun, the AI
        // sequence, flies and effects are cleared, and the shadow is switched off.
        m_exist = ACT_EXIST.END;
        m_model.m_renderer.enabled = false;
        m_model_shadow.m_renderer.enabled = false;
        StatusChangeAllClear();
        m_stan = 0;
        ClearAiEx();
        CActFlyManager.ClearFlyData(ACT_CHARA_TYPE.ENEMY, m_index);
        ClearEffectPlay();
        EndEffectPlayAll();
        m_shadow_off = true;
    }

    /// <summary>
    /// 怒り値分配イベント
    /// </summary>
    /// <param name="data"></param>
    public void Event_IKARI(ActEvent_IKARI data)
    {
        if (IsCalc())
        {
            // Adds anger for the player, then picks the calculated player with the most anger.
            // Ties go to the higher index because of <=. If the result differs from the target,
            // CHANGE_TGT is sent and applied locally.
            m_ikari[data.player_idx] += data.ikari;
            //一番怒り値が高い人に書き換える
            int max_idx = -1;
            int max_ikari = 0;
            for (int i = 0; i < ActDef.ACT_MAX_PL; i++)
            {
                if (ActMain.m_player[i] != null && ActMain.m_player[i].IsCalc() == true)
                {
                    if (max_ikari <= m_ikari[i])
                    {
                        max_ikari = m_ikari[i];
                        max_idx = i;
                    }
                }
            }
            if (max_idx == -1)
            {
                // If no player qualifies, DEBUG_BREAK fires and player 0 is used.
                ActDef.DEBUG_BREAK();
                max_idx = 0;
            }
            if (m_tgt_player_id != max_idx)
            {
                //ターゲット変更の送信
                ActEventBase ev_base = new ActEventBase();
                ev_base.id = ACT_EVENT.CHANGE_TGT;
                ev_base.flag = ACT_EVENT_FLAG.SEND;
                ev_base.send_player_id = ActDef.m_self_id;
                int ev_size = CActEventMgr.s_act_event_size_tbl[(byte)ev_base.id];
                IntPtr ev_data = Marshal.AllocHGlobal(ev_size);
                ActEvent_CHANGE_TGT ev = new ActEvent_CHANGE_TGT();
                ev.chara_type = ACT_CHARA_TYPE.ENEMY;
                ev.chara_idx = m_index;
                ev.player_idx = max_idx;
                Marshal.StructureToPtr(ev, ev_data, false);
                CActEventMgr.PushEvent(ev_base, ev_data);
                if (IntPtr.Zero != ev_data)
                {
                    Marshal.FreeHGlobal(ev_data);
                }
                //自分操作の場合
                Event_CHANGE_TGT(ev);
            }
        }
    }
    /// <summary>
    /// ダメージ処理をくらえるかどうか
    /// </summary>
    /// <param name="chara_type"></param>
    /// <param name="ch_idx"></param>
    /// <param name="attack_uniq"></param>
    /// <param name="at_id"></param>
    /// <param name="hit_data"></param>
    /// <returns></returns>
    public bool IsDamage(ACT_CHARA_TYPE chara_type, int ch_idx, int attack_uniq, int at_id, ActAttackHitData hit_data)
    {
        // Decides whether a hit lands. Invincibility comes from the motion's window, the MUTEKI
        // counter or m_muteki_flag. A hit whose damage_hit is ACT_HIT_TYPE_MUTEKI_0 ignores the
        // first two but not m_muteki_flag.
        bool dmg_on = false;

        //モーションで無敵フレームかどうか
        ActMotionEnFrameData mot_en_frm = ActLoadData.GetActMotionEnemyMutekiData((ACT_MOTION_EN_STATE)m_motion_state);
        int start = mot_en_frm.frame[m_job].start;
        int end = mot_en_frm.frame[m_job].end;
        bool muteki_flag = false;

        float frame = m_model.GetMotionFrame();
        if (start == CActMotionLoadData.INI_COMBO_CANCEL && end == CActMotionLoadData.NEXT_COMBO_CANCEL)
        {
            muteki_flag = true;
        }
        else if (start == CActMotionLoadData.INI_COMBO_CANCEL && end >= 0 && frame <= end)
        {
            muteki_flag = true;
        }
        else if (end == CActMotionLoadData.NEXT_COMBO_CANCEL && start >= 0 && frame >= start)
        {
            muteki_flag = true;
        }
        else if (start <= frame && frame <= end && start >= 0 && end >= 0)
        {
            muteki_flag = true;
        }

        //状態異常中
        if (m_st_change_time[(int)CActEnemy.ACT_ST_CHANGE_TYPE.MUTEKI] > 0)
        {
            muteki_flag = true;
        }

        //ガードキャンセル攻撃
        if (hit_data != null && hit_data.damage_hit == ActDef.ACT_HIT_TYPE_MUTEKI_0)
        {
            muteki_flag = false;
        }

        if (m_muteki_flag)
        {
            muteki_flag = true;
        }

        if (ActMain.DBGPRM.DEBUG_ENEMY_MUTEKI == ActDef.ACT_DBG_MUTEKI_1)
        {
            // Debug mode 1 refills HP on every check.
            m_hp = m_param.hp;
        }

        if (!muteki_flag)
        {
            // Each attacker has its own record. A new attack unique id lands once the
            // invincibility timer is out, and the same id lands again only while its count is
            // below the attack's hit_count. For example, with hit_count 3, two hits recorded and
            // the timer at 0, the hit lands; at three it is refused. MY_ENEMY uses a single
            // record.
            switch (chara_type)
            {
                case ACT_CHARA_TYPE.PLAYER:
                    ActAttackData atk_data = ActLoadData.GetActAttackPlayerData((ACT_ATTACK_PL)at_id);
                    if (m_damage_pl[ch_idx].attack_uniq != attack_uniq)
                    {
                        if (m_damage_pl[ch_idx].timer <= 0)
                        {
                            dmg_on = true;
                        }
                    }
                    else if (m_damage_pl[ch_idx].count < atk_data.hit_count)
                    {
                        if (m_damage_pl[ch_idx].timer <= 0)
                        {
                            dmg_on = true;
                        }
                    }
                    break;
                case ACT_CHARA_TYPE.ENEMY:
                    ActAttackData atk_data_en = ActLoadData.GetActAttackEnemyData((ACT_ATTACK_EN)at_id);
                    if (m_damage_en[ch_idx].attack_uniq != attack_uniq)
                    {
                        if (m_damage_en[ch_idx].timer <= 0)
                        {
                            dmg_on = true;
                        }
                    }
                    else if (m_damage_en[ch_idx].count < atk_data_en.hit_count)
                    {
                        if (m_damage_en[ch_idx].timer <= 0)
                        {
                            dmg_on = true;
                        }
                    }
                    break;
                case ACT_CHARA_TYPE.ENEMY_BOSS:
                    ActAttackData atk_data_enb = ActLoadData.GetActAttackEnemyBossData((ACT_ATTACK_ENB)at_id);
                    if (m_damage_enb[ch_idx].attack_uniq != attack_uniq)
                    {
                        if (m_damage_enb[ch_idx].timer <= 0)
                        {
                            dmg_on = true;
                        }
                    }
                    else if (m_damage_enb[ch_idx].count < atk_data_enb.hit_count)
                    {
                        if (m_damage_enb[ch_idx].timer <= 0)
                        {
                            dmg_on = true;
                        }
                    }
                    break;
                case ACT_CHARA_TYPE.MY_ENEMY:
                    ActAttackData atk_data_enemy = ActLoadData.GetActAttackEnemyData((ACT_ATTACK_EN)at_id);
                    if (m_damage_my.attack_uniq != attack_uniq)
                    {
                        if (m_damage_my.timer <= 0)
                        {
                            dmg_on = true;
                        }
                    }
                    else if (m_damage_my.count < atk_data_enemy.hit_count)
                    {
                        if (m_damage_my.timer <= 0)
                        {
                            dmg_on = true;
                        }
                    }
                    break;
                default:
                    ActDef.DEBUG_BREAK();
                    break;
            }
        }
        return dmg_on;

    }

    public bool IsDamage(int _index_character, int _num_unique_attack, ACT_ATTACK_PL _enum_attack, ActAttackHitData _attack_hit_data)
    {
        // Typed overloads forward to the general IsDamage with the attacker type fixed.
        return (IsDamage(ACT_CHARA_TYPE.PLAYER, _index_character, _num_unique_attack, (int)_enum_attack, _attack_hit_data));
    }

    public bool IsDamage(int _index_character, int _num_unique_attack, ACT_ATTACK_EN _enum_attack, ActAttackHitData _attack_hit_data)
    {
        return (IsDamage(ACT_CHARA_TYPE.ENEMY, _index_character, _num_unique_attack, (int)_enum_attack, _attack_hit_data));
    }

    public bool IsDamage(int _index_character, int _num_unique_attack, ACT_ATTACK_ENB _enum_attack, ActAttackHitData _attack_hit_data)
    {
        return (IsDamage(ACT_CHARA_TYPE.ENEMY_BOSS, _index_character, _num_unique_attack, (int)_enum_attack, _attack_hit_data));
    }

    /// <summary>
    /// ダメージを受ける
    /// </summary>
    /// <param name="out_damage_type">現在のダメージタイプ上書き値</param>
    /// <param name="chara_type">攻撃してきたキャラの種類</param>
    /// <param name="ch_idx">攻撃してきたキャラのインデックス</param>
    /// <param name="at_id">攻撃ID</param>
    /// <param name="hit_id">当たりID</param>
    /// <param name="at_uniq">攻撃ユニーク番号</param>
    /// <param name="rot_y">ダメージを与えたものの角度</param>
    public void SetDamage(ref ACT_DAMAGE_TYPE out_damage_type, ACT_CHARA_TYPE chara_type,
        int ch_idx, int at_id, int hit_id, int at_uniq, float rot_y, ACT_SKILL_WAKU skill_waku, ACT_PL_SKILL skill_id)
    {
        // Builds a DAMAGE event: front or back from the two angles, armor from IsArmor, a 0–99
        // counter roll, damage from CalcDamagePoint for the attacker type, and ten status values.
        // The event is pushed and then applied locally through Event_DAMAGE with send_flag true.
        ActEventBase ev_base = new ActEventBase();
        ev_base.id = ACT_EVENT.DAMAGE;
        ev_base.flag = ACT_EVENT_FLAG.SEND;
        ev_base.send_player_id = ActDef.m_self_id;
        ev_base.unique_id = ActDef.ACT_EVENT_NUM_NORMAL_ONE;
        int ev_size = CActEventMgr.s_act_event_size_tbl[(byte)ev_base.id];
        IntPtr ev_data = Marshal.AllocHGlobal(ev_size);
        ActEvent_DAMAGE ev = new ActEvent_DAMAGE();
        ev.chara_type = ACT_CHARA_TYPE.ENEMY;
        ev.chara_idx = m_index;
        ev.damage_chara_type = chara_type;
        ev.damage_chara_idx = ch_idx;
        ev.attack_uniq = at_uniq;
        ev.hukitobi_rot_y = rot_y;
        ev.attack_char_id = at_id;
        ev.attack_hit_id = hit_id;
        ev.enchant_hit = ACT_BUKI_ENC.NONE;
        ev.fb_type = GetFrontBackType(m_rot_y, ev.hukitobi_rot_y);
        ev.damage_type = ACT_DAMAGE_TYPE.NORMAL;
        ev.s_armor = IsArmor();
        ev.yarare_atk_prob = (byte)(ActDef.ACT_RAND_I() % 100);


        ActAttackHitData atk_hit_data = GetActAttackHitData(chara_type, ev.attack_hit_id);
        //必殺技倍率
        ActEnemyData act_en_data = ActLoadData.GetActEnemyData((ACT_EN_JOB)m_job);
        // The special-move rate starts at 1. For a player attacker, no skill frame adds the base
        // rate, and BATU, SANKAKU or SIKAKU add the extra rate. Enemy and boss attackers keep 1.
        float hissatu_rate = 1.0f;
        ActDamageCalcDfData dfdata = new ActDamageCalcDfData();
        dfdata.param = m_param;
        dfdata.buff_data = m_buff;
        dfdata.slot_data = m_slot_data;
        bool hagane = false;
        ev.skill_id = ACT_PL_SKILL.NONE;
        switch (chara_type)
        {
            case ACT_CHARA_TYPE.PLAYER:
                ev.enchant_hit = ActMain.m_player[ch_idx].CalcEnchantDamage();
                ev.buki_enc = ActMain.m_player[ch_idx].m_enc;
                ev.drain = (byte)ActMain.m_player[ch_idx].CalcDrainDanage();

                if (ACT_SKILL_WAKU.NONE == skill_waku)
                {
                    hissatu_rate += ActMain.m_player[ch_idx].AddBaseBustRate();
                }
                else if ((ACT_SKILL_WAKU.BATU == skill_waku) || (ACT_SKILL_WAKU.SANKAKU == skill_waku) || (ACT_SKILL_WAKU.SIKAKU == skill_waku))
                {
                    hissatu_rate += ActMain.m_player[ch_idx].AddExtraBustRate();
                }
                ActDamageCalcAtData atdata = new ActDamageCalcAtData();
                atdata.param = ActMain.m_player[ch_idx].m_param;
                atdata.buff_data = ActMain.m_player[ch_idx].m_buff;
                atdata.slot_data = ActMain.m_player[ch_idx].m_slot_data;
                atdata.hit_data = atk_hit_data;
                atdata.bust_rate = hissatu_rate;
                atdata.fb_type = ev.fb_type;
                atdata.hit_chara_type = chara_type;
                atdata.family = act_en_data.family;
                atdata.hp_rcv = ActDef.act_load_param.player[ch_idx].hp_rcv;
                atdata.hit_id = hit_id;
                atdata.hp_auto = 0;

                // A player skill adds its change target, number type and effect to the attack
                // data.
                if (ACT_PL_SKILL.NONE != skill_id)
                {
                    ActPlayerSkillData player_skill_data = ActLoadData.GetActPlayerSkillData(skill_id);
                    ev.skill_id = skill_id;    // 使用スキル取得
                    ACT_SKILL_STOCK player_skill_stock = ActMain.m_player[ch_idx].GetSkillID2StockID(skill_id);
                    atdata.skill_change_tgt = player_skill_data.skill_change_tgt;
                    atdata.skill_num_type = ActMain.m_player[ch_idx].m_skill_num_type[(int)player_skill_stock];
                    atdata.skill_effect = ActMain.m_player[ch_idx].m_skill_effect[(int)player_skill_stock];
                }

                CalcDamagePoint(ref ev.damage_type, ref ev.damage, ref ev.damage_rand, atdata, dfdata);
                break;
            case ACT_CHARA_TYPE.ENEMY:
            case ACT_CHARA_TYPE.MY_ENEMY:
                ActDamageCalcAtData atdata_en = new ActDamageCalcAtData();
                atdata_en.param = ActMain.m_enemy[ch_idx].m_param;
                atdata_en.buff_data = ActMain.m_enemy[ch_idx].m_buff;
                atdata_en.slot_data = ActMain.m_enemy[ch_idx].m_slot_data;
                atdata_en.hit_data = atk_hit_data;
                atdata_en.bust_rate = hissatu_rate;
                atdata_en.fb_type = ev.fb_type;
                atdata_en.hit_chara_type = chara_type;
                atdata_en.family = act_en_data.family;
                atdata_en.skill_change_tgt = ACT_SKILL_CHANGE_TGT.NONE;
                atdata_en.skill_num_type = ACT_SKILL_NUM_TYPE.SEISUU;
                atdata_en.skill_effect = 0;
                atdata_en.hp_rcv = 0;
                atdata_en.hit_id = hit_id;
                atdata_en.hp_auto = 0;
                CalcDamagePoint(ref ev.damage_type, ref ev.damage, ref ev.damage_rand, atdata_en, dfdata);
                break;
            case ACT_CHARA_TYPE.ENEMY_BOSS:
                ActDamageCalcAtData atdata_enb = new ActDamageCalcAtData();
                atdata_enb.param = ActMain.m_boss[ch_idx].m_param;
                atdata_enb.buff_data = ActMain.m_boss[ch_idx].m_buff;
                atdata_enb.slot_data = ActMain.m_boss[ch_idx].m_slot_data;
                atdata_enb.hit_data = atk_hit_data;
                atdata_enb.bust_rate = hissatu_rate;
                atdata_enb.fb_type = ev.fb_type;
                atdata_enb.hit_chara_type = chara_type;
                atdata_enb.family = act_en_data.family;
                atdata_enb.skill_change_tgt = ACT_SKILL_CHANGE_TGT.NONE;
                atdata_enb.skill_num_type = ACT_SKILL_NUM_TYPE.SEISUU;
                atdata_enb.skill_effect = 0;
                atdata_enb.hp_rcv = 0;
                atdata_enb.hit_id = hit_id;
                atdata_enb.hp_auto = 0;
                CalcDamagePoint(ref ev.damage_type, ref ev.damage, ref ev.damage_rand, atdata_enb, dfdata);
                break;
            default:
                break;
        }
        //ひるみ等の設定
        float[] st_param_rate = new float[ActDef.ACT_MAX_ST_PARAM];
        // Each rate starts at 1 and is replaced by the skill's rate for player attackers. The ten
        // values are then computed by CalcStParam with the armor state and hagane, which is false
        // here.
        for (int i = 0; i < ActDef.ACT_MAX_ST_PARAM; i++)
        {
            st_param_rate[i] = 1.0f;
        }
        //スキルによる状態異常計算の計算
        if ((ev.damage_chara_type == ACT_CHARA_TYPE.PLAYER) && (0 <= ev.damage_chara_idx) &&
                (0 <= (int)ev.skill_id))
        {
            ACT_SKILL_STOCK player_skill_stock = ActMain.m_player[ev.damage_chara_idx].GetSkillID2StockID(ev.skill_id);
            ACT_SKILL_NUM_TYPE skill_num_type = ActMain.m_player[ev.damage_chara_idx].m_skill_num_type[(int)player_skill_stock];
            int skill_effect = 100;
            ACT_PL_SKILL stock_skill_id = ActMain.m_player[ev.damage_chara_idx].GetStockId2SkillId(player_skill_stock);
            ActPlayerSkillData act_skill_data = ActLoadData.GetActPlayerSkillData(stock_skill_id);
            skill_effect = ActMain.m_player[ev.damage_chara_idx].m_skill_effect[(int)player_skill_stock];
            for (int i = 0; i < ActDef.ACT_MAX_ST_PARAM; i++)
            {
                st_param_rate[i] = CalcSkillChangeStParamRate((ACT_ST_PARAM)i, act_skill_data.skill_change_tgt, skill_num_type, skill_effect);
            }
        }
        ev.st_param_stagger = CalcStParam(ACT_ST_PARAM.STAGGER, (int)(CActCharaBase.CalcAttackStParamVal(m_chara_type, ACT_ST_PARAM.STAGGER, ev.damage_chara_type, ev.damage_chara_idx, atk_hit_data) * (st_param_rate[(int)ACT_ST_PARAM.STAGGER])), ev.s_armor, hagane);
        ev.st_param_poison = CalcStParam(ACT_ST_PARAM.POISON, (int)(CActCharaBase.CalcAttackStParamVal(m_chara_type, ACT_ST_PARAM.POISON, ev.damage_chara_type, ev.damage_chara_idx, atk_hit_data) * (st_param_rate[(int)ACT_ST_PARAM.POISON])), ev.s_armor, hagane);
        ev.st_param_flinch = CalcStParam(ACT_ST_PARAM.FLINCH, (int)(CActCharaBase.CalcAttackStParamVal(m_chara_type, ACT_ST_PARAM.FLINCH, ev.damage_chara_type, ev.damage_chara_idx, atk_hit_data) * (st_param_rate[(int)ACT_ST_PARAM.FLINCH])), ev.s_armor, hagane);
        ev.st_param_paralysis = CalcStParam(ACT_ST_PARAM.PARALYSIS, (int)(CActCharaBase.CalcAttackStParamVal(m_chara_type, ACT_ST_PARAM.PARALYSIS, ev.damage_chara_type, ev.damage_chara_idx, atk_hit_data) * (st_param_rate[(int)ACT_ST_PARAM.PARALYSIS])), ev.s_armor, hagane);
        ev.st_param_freeze = CalcStParam(ACT_ST_PARAM.FREEZE, (int)(CActCharaBase.CalcAttackStParamVal(m_chara_type, ACT_ST_PARAM.FREEZE, ev.damage_chara_type, ev.damage_chara_idx, atk_hit_data) * (st_param_rate[(int)ACT_ST_PARAM.FREEZE])), ev.s_armor, hagane);
        ev.st_param_stun = CalcStParam(ACT_ST_PARAM.STUN, (int)(CActCharaBase.CalcAttackStParamVal(m_chara_type, ACT_ST_PARAM.STUN, ev.damage_chara_type, ev.damage_chara_idx, atk_hit_data) * (st_param_rate[(int)ACT_ST_PARAM.STUN])), ev.s_armor, hagane);
        ev.st_param_sleep = CalcStParam(ACT_ST_PARAM.SLEEP, (int)(CActCharaBase.CalcAttackStParamVal(m_chara_type, ACT_ST_PARAM.SLEEP, ev.damage_chara_type, ev.damage_chara_idx, atk_hit_data) * (st_param_rate[(int)ACT_ST_PARAM.SLEEP])), ev.s_armor, hagane);
        ev.st_param_burn = CalcStParam(ACT_ST_PARAM.BURN, (int)(CActCharaBase.CalcAttackStParamVal(m_chara_type, ACT_ST_PARAM.BURN, ev.damage_chara_type, ev.damage_chara_idx, atk_hit_data) * (st_param_rate[(int)ACT_ST_PARAM.BURN])), ev.s_armor, hagane);
        ev.st_param_kb = CalcStParam(ACT_ST_PARAM.KB, (int)(CActCharaBase.CalcAttackStParamVal(m_chara_type, ACT_ST_PARAM.KB, ev.damage_chara_type, ev.damage_chara_idx, atk_hit_data) * (st_param_rate[(int)ACT_ST_PARAM.KB])), ev.s_armor, hagane);
        ev.st_param_curse = CalcStParam(ACT_ST_PARAM.CURSE, (int)(CActCharaBase.CalcAttackStParamVal(m_chara_type, ACT_ST_PARAM.CURSE, ev.damage_chara_type, ev.damage_chara_idx, atk_hit_data) * (st_param_rate[(int)ACT_ST_PARAM.CURSE])), ev.s_armor, hagane);

        // The caller gets the damage type before the event is applied.
        out_damage_type = ev.damage_type;
        Marshal.StructureToPtr(ev, ev_data, false);
        CActEventMgr.PushEvent(ev_base, ev_data);
        if (IntPtr.Zero != ev_data)
        {
            Marshal.FreeHGlobal(ev_data);
        }
        //自分操作の場合
        Event_DAMAGE(ev_base, ev, true);

    }

    public void SetDamage(ref ACT_DAMAGE_TYPE _enum_damage_type, int _index_character, ACT_ATTACK_PL _enum_attack, ACT_ATTACK_PL_HIT _enum_attack_hit, int _num_unique_attack, float _angle_y, ACT_SKILL_WAKU _enum_skill_waku, ACT_PL_SKILL _enum_skill)
    {
        // Typed overloads fix the attacker type. The enemy and boss versions pass no skill frame
        // and no skill.
        SetDamage(ref _enum_damage_type, ACT_CHARA_TYPE.PLAYER, _index_character, (int)_enum_attack, (int)_enum_attack_hit, _num_unique_attack, _angle_y, _enum_skill_waku, _enum_skill);
    }

    public void SetDamage(ref ACT_DAMAGE_TYPE _enum_damage_type, int _index_character, ACT_ATTACK_EN _enum_attack, ACT_ATTACK_EN_HIT _enum_attack_hit, int _num_unique_attack, float _angle_y)
    {
        SetDamage(ref _enum_damage_type, ACT_CHARA_TYPE.ENEMY, _index_character, (int)_enum_attack, (int)_enum_attack_hit, _num_unique_attack, _angle_y, ACT_SKILL_WAKU.NONE, ACT_PL_SKILL.NONE);
    }

    public void SetDamage(ref ACT_DAMAGE_TYPE _enum_damage_type, int _index_character, ACT_ATTACK_ENB _enum_attack, ACT_ATTACK_ENB_HIT _enum_attack_hit, int _num_unique_attack, float _angle_y)
    {
        SetDamage(ref _enum_damage_type, ACT_CHARA_TYPE.ENEMY_BOSS, _index_character, (int)_enum_attack, (int)_enum_attack_hit, _num_unique_attack, _angle_y, ACT_SKILL_WAKU.NONE, ACT_PL_SKILL.NONE);
    }

    /// <summary>
    /// 現在のモーションのno番目の攻撃IDを取得
    /// </summary>
    /// <param name="no"></param>
    /// <returns></returns>
    public ACT_ATTACK_EN GetEnemyActAttackEnemyId(int no)
    {
        // Looks up slot no of the current motion and maps its job entry to this job's attack. An
        // invalid slot or a NONE entry gives NONE.
        ActMotionEnemyData mot_data = ActLoadData.GetActMotionEnemyData((ACT_MOTION_EN_STATE)m_motion_state);
        if (no < 0 || no >= CActCharaBase.ACT_ATTACK_JOB_SET_COUNT_MAX)
        {
            ActDef.DEBUG_BREAK();
            return ACT_ATTACK_EN.NONE;
        }

        if (mot_data.at_job_id[no] != ACT_ATTACK_EN_JOB.NONE)
        {
            ActAttackEnJobData job_data = ActLoadData.GetActAttackEnemyJobData(mot_data.at_job_id[no]);
            if (job_data.attack_id[m_job] != ACT_ATTACK_EN.NONE)
            {
                return job_data.attack_id[m_job];
            }
        }
        return ACT_ATTACK_EN.NONE;
    }

    /// <summary>
    /// 現在のモーションのno番目の攻撃データを取得(飛翔を持つ攻撃は除く)
    /// </summary>
    /// <param name="out_atk_data"></param>
    /// <param name="no"></param>
    /// <returns></returns>
    public bool GetEnemyActAttackEnemyData(ref ActAttackData out_atk_data, int no)
    {
        // Works like GetEnemyActAttackEnemyId but returns the data. It reports false with null for
        // attacks that launch any fly.
        bool rt = false;
        out_atk_data = null;
        if (no < 0 || no >= CActCharaBase.ACT_ATTACK_JOB_SET_COUNT_MAX)
        {
            ActDef.DEBUG_BREAK();
            return rt;
        }

        ACT_ATTACK_EN atk_id = GetEnemyActAttackEnemyId(no);
        if (atk_id != ACT_ATTACK_EN.NONE)
        {
            out_atk_data = ActLoadData.GetActAttackEnemyData(atk_id);
            rt = true;
            for (int i = 0; i < CActCharaBase.ACT_CHARA_FLY_COUNT_MAX; i++)
            {
                if (out_atk_data.fly[i] != CActCharaBase.ACT_FLY_IDX_NONE)
                {
                    out_atk_data = null;
                    rt = false;
                    break;
                }
            }
        }
        else
        {
            out_atk_data = null;
            rt = false;
        }
        return rt;
    }

    /// <summary>
    /// 何らかのヒットを行った時
    /// </summary>
    /// <param name="p_attack_data"></param>
    /// <param name="hit_data"></param>
    /// <param name="guard"></param>
    public void SetHit(ref ActAttackData p_attack_data, ActAttackHitData hit_data, ACT_GUARD_FLAG guard)
    {
        // Only guards against null. A hit otherwise changes nothing here.
        if (p_attack_data == null)
        {
            ActDef.DEBUG_BREAK();
            return;
        }

    }

    /// <summary>
    /// 体力フレーム取得
    /// </summary>
    /// <returns></returns>
    public int GetHpFrame()
    {
        // Returns HP as a truncated percentage: 333 of 1000 gives 33. A max HP of zero returns 0.
        if (m_param.hp == 0)
        {
            ActDef.DEBUG_BREAK();
            return 0;
        }
        float hp_rate = (float)m_hp / m_param.hp;
        int hp_frm = (int)(hp_rate * 100);
        return hp_frm;
    }

    /// <summary>
    /// 怯み無敵かどうか
    /// </summary>
    /// <returns></returns>
    public bool IsArmor()
    {
        //モーションで無敵フレームかどうか
        ActMotionEnFrameData mot_en_frm = ActLoadData.GetActMotionEnemyArmorData((ACT_MOTION_EN_STATE)m_motion_state);
        // Armor applies if the frame lies in the armor window, with the same sentinel rules as
        // above, or while the ARMOR or STOP counters run.
        int start = mot_en_frm.frame[m_job].start;
        int end = mot_en_frm.frame[m_job].end;

        float frame = m_model.GetMotionFrame();
        if (start == CActMotionLoadData.INI_COMBO_CANCEL && end == CActMotionLoadData.NEXT_COMBO_CANCEL)
        {
            return true;
        }
        if (start == CActMotionLoadData.INI_COMBO_CANCEL && end >= 0 && frame <= end)
        {
            return true;
        }
        if (end == CActMotionLoadData.NEXT_COMBO_CANCEL && start >= 0 && frame >= start)
        {
            return true;
        }
        if (start <= frame && frame <= end && start >= 0 && end >= 0)
        {
            return true;
        }
        //状態異常中
        if (m_st_change_time[(int)CActEnemy.ACT_ST_CHANGE_TYPE.ARMOR] > 0)
        {
            return true;
        }
        //停止中
        if (m_st_change_time[(int)CActEnemy.ACT_ST_CHANGE_TYPE.STOP] > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 攻撃対象となるプレイヤー位置
    /// </summary>
    /// <returns></returns>
    public int CalcTgtPlayerIdx()
    {
        // The first qualifying index wins. If none qualifies, DEBUG_BREAK fires and 0 is returned.
        int tgp_idx = -1;
        for (int i = 0; i < ActDef.ACT_MAX_PL; i++)
        {
            if (ActMain.m_player[i] != null && ActMain.m_player[i].IsCalc() &&
                ActMain.m_game_over[i] == CActCharaBase.ACT_GAME_OVER_OFF &&
                ActMain.m_next_in_flag[i])
            {
                tgp_idx = i;
                break;
            }
        }
        if (tgp_idx == -1)
        {
            ActDef.DEBUG_BREAK();
            tgp_idx = 0;
        }
        return tgp_idx;
    }
    /// <summary>
    /// AI思考時の移動に関してプレイヤーの位置を想定して良いか
    /// </summary>
    /// <param name="ai_type"></param>
    /// <returns></returns>
    public bool IsCalcAiTypeMoveOK(ACT_AI_TYPE ai_type)
    {
        // CLOSE always allows moving. LONG depends on the planar distance to the anger target.
        // Other types return false.
        bool move_ok = false;
        Vector3 tgt_pos = ActMain.m_player[m_tgt_player_id].m_model.m_vec_pos;//マニピュレートの生成時点
        float x = tgt_pos.x - m_model.m_vec_pos.x;
        float z = tgt_pos.z - m_model.m_vec_pos.z;
        float range = x * x + z * z;//PCとの距離のみ見る

        switch (ai_type)
        {
            case ACT_AI_TYPE.CLOSE:
                move_ok = true;
                break;
            case ACT_AI_TYPE.LONG:
                float range_min = ACT_LONG_RANGE_MIN;
                if (range > range_min)
                {
                    move_ok = true;
                }
                break;
            default:
                break;
        }
        return move_ok;
    }
    /// <summary>
    /// AI思考時の攻撃に関してプレイヤーの位置を想定して良いか
    /// </summary>
    /// <param name="ai_type"></param>
    /// <returns></returns>
    public bool IsCalcAiTypeAttackOK(ACT_AI_TYPE ai_type)
    {
        // Compares the squared planar distance with squared limits. CLOSE needs under 2 units, so
        // 1.5 passes and 2.5 does not. LONG needs between 4 and 12.
        bool attack_ok = false;
        Vector3 tgt_pos = ActMain.m_player[m_tgt_player_id].m_model.m_vec_pos;//マニピュレートの生成時点
        float x = tgt_pos.x - m_model.m_vec_pos.x;
        float z = tgt_pos.z - m_model.m_vec_pos.z;
        float range = x * x + z * z;//PCとの距離のみ見る(2次元)

        switch (ai_type)
        {
            case ACT_AI_TYPE.CLOSE:
                float range_min1 = ACT_CLOSE_RANGE * ACT_CLOSE_RANGE;
                if (range < range_min1)
                {
                    attack_ok = true;
                }
                break;
            case ACT_AI_TYPE.LONG:
                float range_max = ACT_LONG_ATK_RANGE_MAX * ACT_LONG_ATK_RANGE_MAX;
                float range_min2 = ACT_LONG_ATK_RANGE_MIN * ACT_LONG_ATK_RANGE_MIN;
                if (range < range_max && range > range_min2)
                {
                    attack_ok = true;
                }
                break;
            default:
                break;
        }
        return attack_ok;
    }
    /// <summary>
    /// AI的なプレイヤー計算を行った位置からRange分移動した位置を取得する
    /// </summary>
    /// <param name="start_pos">始点</param>
    /// <param name="end_pos">終点</param>
    /// <param name="range">距離</param>
    /// <returns>求める地点</returns>
    public Vector3 CalcTgtPosRange(Vector3 start_pos, Vector3 end_pos, float range)
    {
        // Takes the planar angle from start to end and returns end shifted by range: x minus
        // cos·range, z minus sin·range, with y taken from end. Every caller here passes 0, so the
        // result is end_pos.
        Vector3 tgt_pos;
        float dx = end_pos.x - start_pos.x;
        float dz = end_pos.z - start_pos.z;
        float tmp_range = range;

        //プレイヤーに向かうベクトルを求める
        float at = ActDef.ActATan2(dx, dz);
        float tmp_x = ActDef.ActSin(at);
        float tmp_z = ActDef.ActCos(at);
        tgt_pos.x = end_pos.x - (tmp_z * tmp_range);
        tgt_pos.y = end_pos.y;
        tgt_pos.z = end_pos.z - (tmp_x * tmp_range);

        return tgt_pos;
    }
    /// <summary>
    /// 状態異常による変化を行う
    /// </summary>
    public void ExeStatusChange(int calc_pl_idx)
    {
        // For each status slot, a permanent status (time 0) or one with time left keeps running,
        // and any other ends. A start delay counts first. After it, time goes down and the tick
        // counter goes up, both in frames.
        for (int i = 0; i < ACT_STATUS_COUNT_MAX; i++)
        {
            if (m_status_change[i].id != ACT_STATUS_CHANGE.NONE)
            {
                ActStatusChangeData change_data = ActLoadData.GetActStatusChangeData(m_status_change[i].id);
                if (change_data.time == 0 || m_status_change[i].time > 0.0f)
                {
                    if (m_status_change[i].wait_time > 0.0f)
                    {
                        m_status_change[i].wait_time -= Time.deltaTime * ActDef.ACT_FPS;
                    }
                    else
                    {
                        if (change_data.time > 0)
                        {
                            m_status_change[i].time -= Time.deltaTime * ActDef.ACT_FPS;
                        }

                        m_status_change[i].gap_count += Time.deltaTime * ActDef.ACT_FPS;
                        // damage_gap 0 means no ticks. With 30, a tick fires whenever 30 frame
                        // units have accumulated, and the counter restarts at 0.
                        if (m_status_change[i].gap_count >= change_data.damage_gap && change_data.damage_gap != 0)
                        {
                            m_status_change[i].gap_count = 0;
                            m_attack_uniq++;
                            // m_attack_uniq rises on every tick. Only a call whose calc_pl_idx
                            // equals the target player applies the damage, as self-inflicted
                            // MY_ENEMY damage.
                            if (calc_pl_idx == m_tgt_player_id)
                            {
                                ACT_ATTACK_EN_HIT hit_id = (ACT_ATTACK_EN_HIT)change_data.hit_id;
                                ActAttackHitData hit_data = ActLoadData.GetActAttackEnemyHitData(hit_id);
                                if ((hit_data != null) && (IsDamage(ACT_CHARA_TYPE.MY_ENEMY, 0, m_attack_uniq, (int)change_data.at_id, hit_data)))
                                {
                                    ACT_DAMAGE_TYPE out_damage_type = ACT_DAMAGE_TYPE.NORMAL;
                                    SetDamage(ref out_damage_type, ACT_CHARA_TYPE.MY_ENEMY, m_index, (int)change_data.at_id, (int)hit_id, m_attack_uniq, m_rot_y, ACT_SKILL_WAKU.NONE, ACT_PL_SKILL.NONE);
                                }
                            }
                        }

                    }
                }
                else
                {
                    EndStatusChange(i);
                }
            }
        }
    }

    /// <summary>
    /// 思考するべきなターゲットプレイヤーを割り出す
    /// </summary>
    /// <param name="tgt_type"></param>
    /// <returns>割り出したプレイヤーインデックス</returns>
    public int CalcThinkTargetPlayer(ACT_AI_TGT_TYPE tgt_type)
    {
        // IKARI keeps the anger target. CLOSE and FAR pick the nearest or farthest eligible player
        // on the XZ plane. CLOSE only considers squared distances under 10000, that is 100 units,
        // and ties keep the earlier index. If no one qualifies, the anger target stays.
        int tgt_player_id = m_tgt_player_id;
        switch (tgt_type)
        {
            case ACT_AI_TGT_TYPE.IKARI:
                tgt_player_id = m_tgt_player_id;
                break;

            case ACT_AI_TGT_TYPE.CLOSE:
                float range = 10000;
                for (int i = 0; i < ActDef.ACT_MAX_PL; i++)
                {
                    if (ActMain.m_player[i] != null && ActMain.m_player[i].IsCalc() && ActMain.m_next_in_flag[i])
                    {
                        float x = ActMain.m_player[i].m_model.m_vec_pos.x - m_model.m_vec_pos.x;
                        float z = ActMain.m_player[i].m_model.m_vec_pos.z - m_model.m_vec_pos.z;
                        float dist = x * x + z * z;
                        if (dist < range)
                        {
                            range = dist;
                            tgt_player_id = i;
                        }
                    }
                }
                break;

            case ACT_AI_TGT_TYPE.FAR:
                range = 0;
                for (int i = 0; i < ActDef.ACT_MAX_PL; i++)
                {
                    if (ActMain.m_player[i] != null && ActMain.m_player[i].IsCalc() && ActMain.m_next_in_flag[i])
                    {
                        float x = ActMain.m_player[i].m_model.m_vec_pos.x - m_model.m_vec_pos.x;
                        float z = ActMain.m_player[i].m_model.m_vec_pos.z - m_model.m_vec_pos.z;
                        float dist = x * x + z * z;
                        if (dist > range)
                        {
                            range = dist;
                            tgt_player_id = i;
                        }
                    }
                }
                break;

            // RANDOM picks the n-th eligible player, with n = random % count. With players 0, 2
            // and 3 eligible and n = 1, player 2 is chosen. RANDOM_NOT_TGT does the same without
            // the anger target.
            case ACT_AI_TGT_TYPE.RANDOM:
                int player_num = 0;
                for (int i = 0; i < ActDef.ACT_MAX_PL; i++)
                {
                    if (ActMain.m_player[i] != null && ActMain.m_player[i].IsCalc() && ActMain.m_next_in_flag[i])
                    {
                        player_num++;
                    }
                }
                if (player_num > 0)
                {
                    int tgt = ActDef.ACT_RAND_I() % player_num;
                    for (int i = 0; i < ActDef.ACT_MAX_PL; i++)
                    {
                        if (ActMain.m_player[i] != null && ActMain.m_player[i].IsCalc() && ActMain.m_next_in_flag[i])
                        {
                            if (tgt > 0)
                            {
                                tgt -= 1;
                            }
                            else
                            {
                                tgt_player_id = i;
                                break;
                            }
                        }
                    }
                }
                break;
            case ACT_AI_TGT_TYPE.RANDOM_NOT_TGT:
                int player_num2 = 0;
                for (int i = 0; i < ActDef.ACT_MAX_PL; i++)
                {
                    if (ActMain.m_player[i] != null && ActMain.m_player[i].IsCalc() && ActMain.m_next_in_flag[i]
                        && m_tgt_player_id != i)
                    {
                        player_num2++;
                    }
                }
                if (player_num2 > 0)
                {
                    int tgt = ActDef.ACT_RAND_I() % player_num2;
                    for (int i = 0; i < ActDef.ACT_MAX_PL; i++)
                    {
                        if (ActMain.m_player[i] != null && ActMain.m_player[i].IsCalc() && ActMain.m_next_in_flag[i]
                            && m_tgt_player_id != i)
                        {
                            if (tgt > 0)
                            {
                                tgt -= 1;
                            }
                            else
                            {
                                tgt_player_id = i;
                                break;
                            }
                        }
                    }
                }
                break;
            default:
                ActDef.DEBUG_BREAK();
                break;
        }
        return tgt_player_id;
    }

    /// <summary>
    /// AIが思考するプレイヤーとの距離
    /// </summary>
    /// <param name="tgt_pos"></param>
    /// <param name="my_pos"></param>
    /// <returns></returns>
    public ACT_AI_KYORI_TYPE CalcAiThinkKyori(Vector3 tgt_pos, Vector3 my_pos)
    {
        // Compares the squared planar distance with the squared radii of bands 0 and 1. With radii
        // 3 and 8, a distance of 5 gives MIDDLE, 2 gives CLOSE and 9 gives LONG.
        ACT_AI_KYORI_TYPE ai_kyori_type = ACT_AI_KYORI_TYPE.LONG;
        float dis_x = tgt_pos.x - my_pos.x;
        float dis_z = tgt_pos.z - my_pos.z;
        float range = dis_x * dis_x + dis_z * dis_z;//(2次元)

        //距離用テーブル取得
        ActAiEnData ai_en_data = ActLoadData.GetActEnemyAiData((ACT_EN_AI)m_ai);
        float kyori0 = ai_en_data.kyori_data[0].kyori * ai_en_data.kyori_data[0].kyori;
        float kyori1 = ai_en_data.kyori_data[1].kyori * ai_en_data.kyori_data[1].kyori;

        if (range < kyori0)
        {
            ai_kyori_type = ACT_AI_KYORI_TYPE.CLOSE;
        }
        else if (range < kyori1)
        {
            ai_kyori_type = ACT_AI_KYORI_TYPE.MIDDLE;
        }
        else
        {
            ai_kyori_type = ACT_AI_KYORI_TYPE.LONG;
        }

        return ai_kyori_type;
    }

    /// <summary>
    /// HP除け判定を行う
    /// </summary>
    /// <returns></returns>
    public ACT_AI_HP CheckHpAttack()
    {
        // Checks the stages in the order 100, 75, 50, 25, 10. A stage qualifies when it has an
        // action, HP is at or below its threshold, and m_hp_state is at most the previous stage.
        // The last qualifying stage is returned, so one heavy hit can skip straight to a deeper
        // stage.
        ActAiEnData ai_en_data = ActLoadData.GetActEnemyAiData((ACT_EN_AI)m_ai);
        //先にHP除けするかどうかを判定する
        float now_hp_rate = (float)m_hp / (float)m_param.hp;
        ACT_AI_HP new_hp = ACT_AI_HP.OK;

        if (m_hp_state <= ACT_AI_HP.OK && ai_en_data.hp_act[(int)ACT_AI_HP.HP_100] != (int)ActEnMove.HP_NONE && now_hp_rate <= CActCharaBase.ACT_ENEMY_HP_100)
        {
            new_hp = ACT_AI_HP.HP_100;
        }
        if (m_hp_state <= ACT_AI_HP.HP_100 && ai_en_data.hp_act[(int)ACT_AI_HP.HP_75] != (int)ActEnMove.HP_NONE && now_hp_rate <= CActCharaBase.ACT_ENEMY_HP_75)
        {
            new_hp = ACT_AI_HP.HP_75;
        }
        if (m_hp_state <= ACT_AI_HP.HP_75 && ai_en_data.hp_act[(int)ACT_AI_HP.HP_50] != (int)ActEnMove.HP_NONE && now_hp_rate <= CActCharaBase.ACT_ENEMY_HP_50)
        {
            new_hp = ACT_AI_HP.HP_50;
        }
        if (m_hp_state <= ACT_AI_HP.HP_50 && ai_en_data.hp_act[(int)ACT_AI_HP.HP_25] != (int)ActEnMove.HP_NONE && now_hp_rate <= CActCharaBase.ACT_ENEMY_HP_25)
        {
            new_hp = ACT_AI_HP.HP_25;
        }
        if (m_hp_state <= ACT_AI_HP.HP_25 && ai_en_data.hp_act[(int)ACT_AI_HP.HP_10] != (int)ActEnMove.HP_NONE && now_hp_rate <= CActCharaBase.ACT_ENEMY_HP_10)
        {
            new_hp = ACT_AI_HP.HP_10;
        }
        return new_hp;
    }
    /// <summary>
    /// 拡張AI関連をクリアする
    /// </summary>
    public void ClearAiEx()
    {
        // Resets the AI draw, the extended sequence and the pending interrupt. The HP action flag
        // and m_hp_state are kept.
        m_ai_kyori_type = ACT_AI_KYORI_TYPE.CLOSE;
        m_ai_act_no = 0;
        m_ai_think_timer = 0;
        m_ai_ex_play = ACT_EX_PLAY_STATE.NONE;
        m_ai_ex_no = 0;
        m_ai_ex_counter = 0;
        m_ai_ex_play_idx = 0;
        m_ai_act_end = 0;
        m_warikomi_motion_state = (int)ACT_MOTION_EN_STATE.NONE;
    }

    /// <summary>
    /// NO_EVENT_TIME以上イベントが無ければターゲットを変更する
    /// </summary>
    public void ExecNoEvent()
    {
        // Runs only while the target is not the local player. After ACT_NO_EVENT_TIME calls
        // without a move or attack event resetting the timer, the target moves to the calculated,
        // joining player with the most anger, excluding the current target. The later index wins
        // ties, and the local player is used if nobody qualifies.
        if (m_tgt_player_id != ActDef.m_self_id)
        {
            m_no_event_timer++;
            if (m_no_event_timer >= CActCharaBase.ACT_NO_EVENT_TIME)
            {
                m_no_event_timer = 0;

                //生き残っているプレイヤーの中から
                //怒り値が一番多い人
                if (IsCalc())
                {
                    int max_idx = -1;
                    int max_ikari = 0;
                    for (int i = 0; i < ActDef.ACT_MAX_PL; i++)
                    {
                        if (ActMain.m_player[i] != null && ActMain.m_player[i].IsCalc() == true)
                        {
                            if (m_tgt_player_id == i || !ActMain.m_next_in_flag[i])
                            {
                                //ターゲット以外
                            }
                            else
                            {//見られていない人
                                if (max_ikari <= m_ikari[i] || max_idx == -1)
                                {
                                    max_ikari = m_ikari[i];
                                    max_idx = i;
                                }
                            }
                        }
                    }
                    if (max_idx == -1)
                    {
                        max_idx = ActDef.m_self_id;
                    }

                    if (m_tgt_player_id != max_idx)
                    {
                        //ターゲット変更の送信
                        ActEventBase ev_base = new ActEventBase();
                        ev_base.id = ACT_EVENT.CHANGE_TGT;
                        ev_base.flag = ACT_EVENT_FLAG.SEND;
                        ev_base.send_player_id = ActDef.m_self_id;
                        int ev_size = CActEventMgr.s_act_event_size_tbl[(byte)ev_base.id];
                        IntPtr ev_data = Marshal.AllocHGlobal(ev_size);
                        ActEvent_CHANGE_TGT ev = new ActEvent_CHANGE_TGT();
                        ev.chara_type = ACT_CHARA_TYPE.ENEMY;
                        ev.chara_idx = m_index;
                        ev.player_idx = max_idx;
                        Marshal.StructureToPtr(ev, ev_data, false);
                        CActEventMgr.PushEvent(ev_base, ev_data);
                        if (IntPtr.Zero != ev_data)
                        {
                            Marshal.FreeHGlobal(ev_data);
                        }
                        //自分操作の場合
                        Event_CHANGE_TGT(ev);
                    }
                }
            }
        }
    }

    /// <summary>
    /// AI変更時間
    /// </summary>
    public void ExecChangeAi()
    {
        // Counts frames while m_ai_change_flag is 0.
        if (m_ai_change_flag == 0)
        {
            m_ai_change_timer++;
        }
    }
    /// <summary>
    ///  強制的に交換や出現によって消滅するときも含め
    /// </summary>
    /// <returns></returns>
    public bool IsCalc_NoDead()
    {
        //制限:しょうかんによる強制退場の流れはこの関数はtrueでIsCalc()はfalseになる
        //進行的にはCHANGE_STATE_OUTの状態を作れなかった時にしょうかんの強制退場を行うので
        //まだ問題は見えていない
        return IsCalc() || ((m_exist == ACT_EXIST.NOW) && (m_state == ACT_ENEMY_STATE.APPEAR_WAIT));
    }
    /// <summary>
    /// 指定したデータから使用されているデータを解析する
    /// </summary>
    /// <param name="_list_result">エフェクト一覧格納先</param>
    /// <param name="_enum_ai">AIデータ</param>
    public static void AnalysisActData(ref Dictionary<ACT_EFFECT, int> _list_result, ACT_EN_AI _enum_ai)
    {
        // AIデータから使用されているモーションデータを取得する
        List<ACT_MOTION_EN_STATE> list_motion = new List<ACT_MOTION_EN_STATE>();
        // Collects every motion the AI can reach: motions from the distance, extended, HP and
        // reaction tables, then the common motions, then their follow-ups. The effects of those
        // motions are counted one motion at a time and merged, and the common status effects are
        // added.
        ACT_EN_JOB enum_job = AnalysisActAiData(ref list_motion, _enum_ai);

        // 共通モーションデータを追加する
        AddCommonMotionState(ref list_motion);

        // モーションデータが持つ次のモーションも取得する
        AnalysisActMotionState(ref list_motion, enum_job);

        // モーションデータから使用されているデータを抽出する
        _list_result = new Dictionary<ACT_EFFECT, int>();
        AnalysisActMotionData(ref _list_result, list_motion, enum_job);

        // 後始末
        list_motion = null;

        // 共通データも取得する
        AnalysisCommonData(ref _list_result, enum_job);
    }

    /// <summary>
    /// 指定したデータから使用されているデータを解析する（飛翔のみ）
    /// </summary>
    /// <param name="_list_result">飛翔一覧格納先</param>
    /// <param name="_enum_ai">AIデータ</param>
    public static void AnalysisActData(ref Dictionary<ACT_ATTACK_EN_FLY, int> _list_result, ACT_EN_AI _enum_ai)
    {
        // AIデータから使用されているモーションデータを取得する
        List<ACT_MOTION_EN_STATE> list_motion = new List<ACT_MOTION_EN_STATE>();
        // The same walk as the effect version, but it counts fly ids, and LoadEnemyFly uses the
        // result.
        ACT_EN_JOB enum_job = AnalysisActAiData(ref list_motion, _enum_ai);

        // 共通モーションデータを追加する
        AddCommonMotionState(ref list_motion);

        // モーションデータが持つ次のモーションも取得する
        AnalysisActMotionState(ref list_motion, enum_job);

        // モーションデータから使用されているデータを抽出する
        _list_result = new Dictionary<ACT_ATTACK_EN_FLY, int>();
        AnalysisActMotionData(ref _list_result, list_motion, enum_job);

        // 後始末
        list_motion = null;

        // 共通データも取得する
        AnalysisCommonData(ref _list_result, enum_job);
    }

    /// <summary>
    /// 指定したAIデータから使用されているモーションデータを解析して取得する
    /// </summary>
    /// <param name="_list_motion">モーションデータ一覧格納先</param>
    /// <param name="_enum_ai">AIデータ</param>
    /// <returns>使用されている敵職業</returns>
    public static ACT_EN_JOB AnalysisActAiData(ref List<ACT_MOTION_EN_STATE> _list_motion, ACT_EN_AI _enum_ai)
    {
        // Returns the AI's job, or NONE when the AI data is missing. In that case the list is left
        // unchanged.
        ActAiEnData Data = ActLoadData.GetActEnemyAiData(_enum_ai);
        if (Data != null)
        {
            // 行動ステート
            for (int i = Data.kyori_data.Length - 1; i >= 0; i--)
            {
                ActAiKyoriMoveData KyoriMoveData = Data.kyori_data[i];
                for (int j = KyoriMoveData.action_data.Length - 1; j >= 0; j--)
                {
                    CActCharaBase.AddActMotionStateList<ACT_MOTION_EN_STATE>(ref _list_motion,
                        (ACT_MOTION_EN_STATE)KyoriMoveData.action_data[j].action);
                }
            }

            // 拡張AI行動
            for (int i = Data.ex_id.Length - 1; i >= 0; i--)
            {
                ACT_EN_AI_EX ExData = Data.ex_id[i];
                ActAiExData ActExData = ActLoadData.GetActEnemyAiExData(ExData);
                if (ActExData != null)
                {
                    for (int j = ActExData.action_data.Length - 1; j >= 0; j--)
                    {
                        CActCharaBase.AddActMotionStateList<ACT_MOTION_EN_STATE>(ref _list_motion,
                            (ACT_MOTION_EN_STATE)ActExData.action_data[j].action);
                    }
                }
            }

            // HP行動
            for (int i = Data.hp_act.Length - 1; i >= 0; i--)
            {
                CActCharaBase.AddActMotionStateList<ACT_MOTION_EN_STATE>(ref _list_motion,
                    (ACT_MOTION_EN_STATE)Data.hp_act[i]);
            }

            // やられ時行動
            for (int i = Data.yarare.Length - 1; i >= 0; i--)
            {
                ActAiEnYarareData Yarare = Data.yarare[i];
                for (int j = Yarare.act_data.Length - 1; j >= 0; j--)
                {
                    ActAiEnYarareActData YarareAct = Yarare.act_data[j];
                    CActCharaBase.AddActMotionStateList<ACT_MOTION_EN_STATE>(ref _list_motion,
                        (ACT_MOTION_EN_STATE)YarareAct.action);
                }
            }

            // 戻り値用の敵職業
            return (ACT_EN_JOB)Data.job_id;
        }
        else
        {
            // 戻り値用の敵職業
            return ACT_EN_JOB.NONE;
        }
    }

    /// <summary>
    /// 共通モーションをリストに追加する
    /// </summary>
    /// <param name="_list_motion">モーションデータ一覧格納先</param>
    public static void AddCommonMotionState(ref List<ACT_MOTION_EN_STATE> _list_motion)
    {
        // Adds the fixed common motions listed in s_common_motion_state.
        foreach (var common_mot in s_common_motion_state)
        {
            CActCharaBase.AddActMotionStateList<ACT_MOTION_EN_STATE>(ref _list_motion, common_mot);
        }
    }

    /// <summary>
    /// モーションデータが持つ次のモーションを解析してリストに追加する
    /// </summary>
    /// <param name="_list_motion">モーションデータ一覧格納先</param>
    /// <param name="_enum_job">敵職業</param>
    public static void AnalysisActMotionState(ref List<ACT_MOTION_EN_STATE> _list_motion, ACT_EN_JOB _enum_job)
    {
        // Count is read on every pass, so follow-ups appended during the loop are also visited.
        // This follows the next_state chains for this job.
        for (int i = 0; i < _list_motion.Count; i++)
        {
            ACT_MOTION_EN_STATE enum_state = _list_motion[i];
            ActMotionEnemyState ActData = ActLoadData.GetActMotionEnemyState(enum_state);
            if (ActData != null)
            {
                // 次のポーズへの移行
                CActCharaBase.AddActMotionStateList<ACT_MOTION_EN_STATE>(ref _list_motion,
                    ActData.next_state[(int)_enum_job]);

            }
        }
    }

    /// <summary>
    /// 共通データを解析する
    /// </summary>
    /// <param name="_dic_effect">エフェクトが格納された辞書型</param>
    /// <param name="_enum_job">解析したい職業</param>
    public static void AnalysisCommonData(ref Dictionary<ACT_EFFECT, int> _dic_effect, ACT_EN_JOB _enum_job)
    {
        // 問答無用で用意しているステータス関連
        AnalysisActStatusChangeData(ref _dic_effect, ACT_STATUS_CHANGE.SOUMETSU, 1);
        // Each listed status is counted with 1, whatever the job.
        AnalysisActStatusChangeData(ref _dic_effect, ACT_STATUS_CHANGE.DAMAGE_FIRE, 1);
        AnalysisActStatusChangeData(ref _dic_effect, ACT_STATUS_CHANGE.DAMAGE_G_FIRE, 1);
        AnalysisActStatusChangeData(ref _dic_effect, ACT_STATUS_CHANGE.DAMAGE_ICE, 1);
        AnalysisActStatusChangeData(ref _dic_effect, ACT_STATUS_CHANGE.DAMAGE_G_ICE, 1);
        AnalysisActStatusChangeData(ref _dic_effect, ACT_STATUS_CHANGE.DAMAGE_SUMAKO, 1);
        AnalysisActStatusChangeData(ref _dic_effect, ACT_STATUS_CHANGE.DAMAGE_G_SUMAKO, 1);
    }

    /// <summary>
    /// 共通データを解析する（飛翔のみ）
    /// </summary>
    /// <param name="_dic_attack_fly">飛翔が格納された辞書型</param>
    /// <param name="_enum_job">解析したい職業</param>
    public static void AnalysisCommonData(ref Dictionary<ACT_ATTACK_EN_FLY, int> _dic_attack_fly, ACT_EN_JOB _enum_job)
    {
        // 問答無用で用意しているステータス関連
        AnalysisActStatusChangeData(ref _dic_attack_fly, ACT_STATUS_CHANGE.SOUMETSU, 1);
        // The same fixed status list as the effect version.
        AnalysisActStatusChangeData(ref _dic_attack_fly, ACT_STATUS_CHANGE.DAMAGE_FIRE, 1);
        AnalysisActStatusChangeData(ref _dic_attack_fly, ACT_STATUS_CHANGE.DAMAGE_G_FIRE, 1);
        AnalysisActStatusChangeData(ref _dic_attack_fly, ACT_STATUS_CHANGE.DAMAGE_ICE, 1);
        AnalysisActStatusChangeData(ref _dic_attack_fly, ACT_STATUS_CHANGE.DAMAGE_G_ICE, 1);
        AnalysisActStatusChangeData(ref _dic_attack_fly, ACT_STATUS_CHANGE.DAMAGE_SUMAKO, 1);
        AnalysisActStatusChangeData(ref _dic_attack_fly, ACT_STATUS_CHANGE.DAMAGE_G_SUMAKO, 1);
    }

    /// <summary>
    /// モーションデータを解析する
    /// </summary>
    /// <param name="_dic_effect">エフェクトが格納された辞書型</param>
    /// <param name="_list_motion">モーションデータ一覧</param>
    /// <param name="_enum_job">解析したい職業</param>
    public static void AnalysisActMotionData(ref Dictionary<ACT_EFFECT, int> _dic_effect,
        List<ACT_MOTION_EN_STATE> _list_motion, ACT_EN_JOB _enum_job)
    {
        // Each motion's attacks are counted in a fresh dictionary, then merged into the result
        // with ComparisonCountDictionary.
        foreach (ACT_MOTION_EN_STATE enum_motion in _list_motion)
        {
            // 使用予定とされているモーションのデータを取得する
            ActMotionEnemyData ActMotion = ActLoadData.GetActMotionEnemyData(enum_motion);
            if (ActMotion != null)
            {

                // 使用している攻撃を列挙して、一時的な辞書に数を記入する
                Dictionary<ACT_EFFECT, int> tmp_dic_effect = new Dictionary<ACT_EFFECT, int>();
                for (int i = ActMotion.at_job_id.Length - 1; i >= 0; i--)
                {
                    ACT_ATTACK_EN_JOB enum_at_job_id = ActMotion.at_job_id[i];
                    ActAttackEnJobData ActAtJobData = ActLoadData.GetActAttackEnemyJobData(enum_at_job_id);
                    if (ActAtJobData != null)
                    {
                        AnalysisActAttackData(ref tmp_dic_effect, ActAtJobData.attack_id[(int)_enum_job], 1);
                    }
                }
                // 列挙した数と辞書型を比較して、多い方を採用する
                CActCharaBase.ComparisonCountDictionary<ACT_EFFECT>(ref _dic_effect, ref tmp_dic_effect);
                tmp_dic_effect = null;
            }
        }
    }

    /// <summary>
    /// モーションデータを解析する（飛翔のみ）
    /// </summary>
    /// <param name="_dic_fly">飛翔が格納された辞書型</param>
    /// <param name="_list_motion">モーションデータ一覧</param>
    /// <param name="_enum_job">解析したい職業</param>
    public static void AnalysisActMotionData(ref Dictionary<ACT_ATTACK_EN_FLY, int> _dic_fly,
        List<ACT_MOTION_EN_STATE> _list_motion, ACT_EN_JOB _enum_job)
    {
        // The same per-motion counting, for fly ids.
        foreach (ACT_MOTION_EN_STATE enum_motion in _list_motion)
        {
            // 使用予定とされているモーションのデータを取得する
            ActMotionEnemyData ActMotion = ActLoadData.GetActMotionEnemyData(enum_motion);
            if (ActMotion != null)
            {

                // 使用している攻撃を列挙して、一時的な辞書に数を記入する
                Dictionary<ACT_ATTACK_EN_FLY, int> tmp_dic_fly = new Dictionary<ACT_ATTACK_EN_FLY, int>();
                for (int i = ActMotion.at_job_id.Length - 1; i >= 0; i--)
                {
                    ACT_ATTACK_EN_JOB enum_at_job_id = ActMotion.at_job_id[i];
                    ActAttackEnJobData ActAtJobData = ActLoadData.GetActAttackEnemyJobData(enum_at_job_id);
                    if (ActAtJobData != null)
                    {
                        AnalysisActAttackData(ref tmp_dic_fly, ActAtJobData.attack_id[(int)_enum_job], 1);
                    }
                }
                // 列挙した数と辞書型を比較して、多い方を採用する
                CActCharaBase.ComparisonCountDictionary<ACT_ATTACK_EN_FLY>(ref _dic_fly, ref tmp_dic_fly);
                tmp_dic_fly = null;
            }
        }
    }

    /// <summary>
    /// 攻撃データを解析する
    /// </summary>
    /// <param name="_dic_effect">エフェクトが格納された辞書型</param>
    /// <param name="_enum_attack">攻撃対象</param>
    /// <param name="_num_count">出現数</param>
    public static void AnalysisActAttackData(ref Dictionary<ACT_EFFECT, int> _dic_effect, ACT_ATTACK_EN _enum_attack,
        int _num_count)
    {
        // Counts everything an attack can produce, using the given count for all of it: each hit's
        // status and damage effect, each fly, and each delayed effect.
        ActAttackData ActData = ActLoadData.GetActAttackEnemyData(_enum_attack);
        if (ActData != null)
        {
            // 当たり判定IDごとのデータ取得を行う
            for (int i = ActData.hit.Length - 1; i >= 0; i--)
            {
                AnalysisActAttackHitData(ref _dic_effect, (ACT_ATTACK_EN_HIT)ActData.hit[i], _num_count);
            }

            // 飛翔IDごとのデータ取得を行う
            for (int j = ActData.fly.Length - 1; j >= 0; j--)
            {
                AnalysisActAttackFlyData(ref _dic_effect, (ACT_ATTACK_EN_FLY)ActData.fly[j], _num_count);
            }
            // ディレイエフェクトID毎の取得を行う
            for (int i = ActData.eff_play.Length - 1; i >= 0; i--)
            {
                AnalysisActEffectPlayData(ref _dic_effect, (ACT_EFFECT_PLAY_EN)ActData.eff_play[i], _num_count);
            }
        }
    }

    /// <summary>
    /// 攻撃データを解析する（飛翔のみ）
    /// </summary>
    /// <param name="_dic_fly">飛翔が格納された辞書型</param>
    /// <param name="_enum_attack">攻撃対象</param>
    /// <param name="_num_count">出現数</param>
    public static void AnalysisActAttackData(ref Dictionary<ACT_ATTACK_EN_FLY, int> _dic_fly, ACT_ATTACK_EN _enum_attack,
        int _num_count)
    {
        // The fly version skips delayed effects.
        ActAttackData ActData = ActLoadData.GetActAttackEnemyData(_enum_attack);
        if (ActData != null)
        {
            // 当たり判定IDごとのデータ取得を行う
            for (int i = ActData.hit.Length - 1; i >= 0; i--)
            {
                AnalysisActAttackHitData(ref _dic_fly, (ACT_ATTACK_EN_HIT)ActData.hit[i], _num_count);
            }

            // 飛翔IDごとのデータ取得を行う
            for (int j = ActData.fly.Length - 1; j >= 0; j--)
            {
                AnalysisActAttackFlyData(ref _dic_fly, (ACT_ATTACK_EN_FLY)ActData.fly[j], _num_count);
            }
        }
    }

    protected static int AnalysisActAttackHitData_GetHitCount(ActAttackHitData _attack_hit_data)
    {
        // Estimates how many targets a hit can touch: the radius truncated, plus one, so 2.5 gives
        // 3. Single-target kinds are capped at ACT_HIT_TARGET_RADIUS_MAX, and the others at the
        // player count.
        int num_hit_count = (int)_attack_hit_data.radius + 1;
        if ((_attack_hit_data.hit_target == ActDef.ACT_HIT_TYPE_SINGLE) || (_attack_hit_data.hit_target == ActDef.ACT_HIT_TYPE_SINGLE_STEALTH))
        {
            // 半径を倍にすると面積が4倍になるので、
            // プレイヤー数として考えられないオーバー数になる可能性がある
            if (num_hit_count > ActDef.ACT_HIT_TARGET_RADIUS_MAX)
            {
                num_hit_count = ActDef.ACT_HIT_TARGET_RADIUS_MAX;
            }
        }
        else
        {
            if (num_hit_count > ActDef.act_load_param.player_count)
            {
                num_hit_count = ActDef.act_load_param.player_count;
            }
        }
        return (num_hit_count);
    }

    /// <summary>
    /// 当たり判定データを解析する
    /// </summary>
    /// <param name="_dic_effect">出現したエフェクトが格納されるDictionary</param>
    /// <param name="_enum_attack_hit">当たり判定対象</param>
    /// <param name="_num_count">出現数</param>
    protected static void AnalysisActAttackHitData(ref Dictionary<ACT_EFFECT, int> _dic_effect,
        ACT_ATTACK_EN_HIT _enum_attack_hit, int _num_count)
    {
        ActAttackHitData ActData = ActLoadData.GetActAttackEnemyHitData(_enum_attack_hit);
        if (ActData != null)
        {
            // Scales the count by the estimated number of targets. A count of 2 with 3 targets
            // records 6 uses.
            int num_hit_count = AnalysisActAttackHitData_GetHitCount(ActData) * _num_count;

            // 状態変化IDの解析を行う
            AnalysisActStatusChangeData(ref _dic_effect, ActData.status_change, num_hit_count);

            // ダメージエフェクトIDの解析を行う
            AnalysisActEffectPlayData(ref _dic_effect, (ACT_EFFECT_PLAY_EN)ActData.damage_eff, num_hit_count);
        }
    }

    /// <summary>
    /// 当たり判定データを解析する
    /// </summary>
    /// <param name="_dic_fly">出現した飛翔が格納されるDictionary</param>
    /// <param name="_enum_attack_hit">当たり判定対象</param>
    /// <param name="_num_count">出現数</param>
    protected static void AnalysisActAttackHitData(ref Dictionary<ACT_ATTACK_EN_FLY, int> _dic_fly,
        ACT_ATTACK_EN_HIT _enum_attack_hit, int _num_count)
    {
        ActAttackHitData ActData = ActLoadData.GetActAttackEnemyHitData(_enum_attack_hit);
        if (ActData != null)
        {
            int num_hit_count = AnalysisActAttackHitData_GetHitCount(ActData) * _num_count;

            // 状態変化IDの解析を行う
            AnalysisActStatusChangeData(ref _dic_fly, ActData.status_change, num_hit_count);
        }
    }

    /// <summary>
    /// 攻撃飛翔データを解析する
    /// </summary>
    /// <param name="_dic_effect">エフェクト一覧格納先</param>
    /// <param name="_enum_attack_fly">飛翔対象</param>
    /// <param name="_num_count">出現数</param>
    public static void AnalysisActAttackFlyData(ref Dictionary<ACT_EFFECT, int> _dic_effect,
        ACT_ATTACK_EN_FLY _enum_attack_fly, int _num_count)
    {
        // The count is multiplied by ACT_HIT_CHARACTER_NUM_TO_FLY_NUM. The fly's effect is added,
        // and its explosion attack is analysed with the larger count, so nested flies multiply
        // further.
        ActAttackFlyData ActData = ActLoadData.GetActAttackEnemyFlyData(_enum_attack_fly);
        if (ActData != null)
        {
            // 飛翔の障壁の消失を測定しないので倍にしとく
            int num_count = _num_count * ActDef.ACT_HIT_CHARACTER_NUM_TO_FLY_NUM;

            // エフェクトがあればリストに加算
            if (ActData.eff_id != ACT_EFFECT.NONE)
            {
                CActCharaBase.AddCountDictionary<ACT_EFFECT>(ref _dic_effect, ActData.eff_id, num_count);
            }

            // 飛翔から発射される攻撃を解析
            AnalysisActAttackData(ref _dic_effect, (ACT_ATTACK_EN)ActData.bom_at_id, num_count);
        }
    }

    /// <summary>
    /// 攻撃飛翔データを解析する（飛翔のみ）
    /// </summary>
    /// <param name="_dic_fly">飛翔一覧格納先</param>
    /// <param name="_enum_attack_fly">飛翔対象</param>
    /// <param name="_num_count">出現数</param>
    public static void AnalysisActAttackFlyData(ref Dictionary<ACT_ATTACK_EN_FLY, int> _dic_fly,
        ACT_ATTACK_EN_FLY _enum_attack_fly, int _num_count)
    {
        // Adds the fly id itself with the multiplied count, then recurses into its explosion
        // attack.
        ActAttackFlyData ActData = ActLoadData.GetActAttackEnemyFlyData(_enum_attack_fly);
        if (ActData != null)
        {
            // 飛翔の障壁の消失を測定しないので倍にしとく
            int num_count = _num_count * ActDef.ACT_HIT_CHARACTER_NUM_TO_FLY_NUM;

            // 自身を追加
            CActCharaBase.AddCountDictionary<ACT_ATTACK_EN_FLY>(ref _dic_fly, _enum_attack_fly, num_count);

            // 飛翔から発射される攻撃を解析
            AnalysisActAttackData(ref _dic_fly, (ACT_ATTACK_EN)ActData.bom_at_id, num_count);
        }
    }

    /// <summary>
    /// 状態変化データを解析する
    /// </summary>
    /// <param name="_dic_effect">エフェクト一覧格納先</param>
    /// <param name="_enum_status_change">状態変化対象</param>
    /// <param name="_num_count">出現数</param>
    protected static void AnalysisActStatusChangeData(ref Dictionary<ACT_EFFECT, int> _dic_effect,
        ACT_STATUS_CHANGE _enum_status_change, int _num_count)
    {
        // A status contributes its attacks, its hit, its fly and its own effect.
        ActStatusChangeData ActData = ActLoadData.GetActStatusChangeData(_enum_status_change);
        if (ActData != null)
        {
            // 状態変化から発射される攻撃を取得
            AnalysisActAttackData(ref _dic_effect, (ACT_ATTACK_EN)ActData.at_id, _num_count);
            AnalysisActAttackData(ref _dic_effect, (ACT_ATTACK_EN)ActData.fly_at_id, _num_count);

            // 当たり判定IDごとのデータ取得を行う
            AnalysisActAttackHitData(ref _dic_effect, (ACT_ATTACK_EN_HIT)ActData.hit_id, _num_count);

            // 状態変化IDごとの飛翔データ取得を行う
            AnalysisActAttackFlyData(ref _dic_effect, (ACT_ATTACK_EN_FLY)ActData.fly_id, _num_count);

            // エフェクトを取得（AttackDataを軸にして解析している場合状態異常のみ用意したエフェクトは取得できないため）
            AnalysisActEffectPlayData(ref _dic_effect, (ACT_EFFECT_PLAY_EN)ActData.eff, _num_count);
        }
    }

    /// <summary>
    /// 状態変化データを解析する（飛翔のみ）
    /// </summary>
    /// <param name="_dic_fly">飛翔一覧格納先</param>
    /// <param name="_enum_status_change">状態変化対象</param>
    /// <param name="_num_count">出現数</param>
    protected static void AnalysisActStatusChangeData(ref Dictionary<ACT_ATTACK_EN_FLY, int> _dic_fly,
        ACT_STATUS_CHANGE _enum_status_change, int _num_count)
    {
        // The fly version, without the effect.
        ActStatusChangeData ActData = ActLoadData.GetActStatusChangeData(_enum_status_change);
        if (ActData != null)
        {
            // 状態変化から発射される攻撃を取得
            AnalysisActAttackData(ref _dic_fly, (ACT_ATTACK_EN)ActData.at_id, _num_count);
            AnalysisActAttackData(ref _dic_fly, (ACT_ATTACK_EN)ActData.fly_at_id, _num_count);

            // 当たり判定IDごとのデータ取得を行う
            AnalysisActAttackHitData(ref _dic_fly, (ACT_ATTACK_EN_HIT)ActData.hit_id, _num_count);

            // 状態変化IDごとの飛翔データ取得を行う
            AnalysisActAttackFlyData(ref _dic_fly, (ACT_ATTACK_EN_FLY)ActData.fly_id, _num_count);
        }
    }

    /// <summary>
    /// エフェクト再生データを解析する
    /// </summary>
    /// <param name="_dic_effect">エフェクト一覧格納先</param>
    /// <param name="_enum_effect_play">エフェクト再生対象</param>
    /// <param name="_num_count">出現数</param>
    protected static void AnalysisActEffectPlayData(ref Dictionary<ACT_EFFECT, int> _dic_effect,
        ACT_EFFECT_PLAY_EN _enum_effect_play, int _num_count)
    {
        // Adds the effect behind a delayed-effect id, if it has one.
        ActEffectPlayData ActData = ActLoadData.GetActEffectPlayEnemyData(_enum_effect_play);
        if (ActData != null && ActData.eff_id != ACT_EFFECT.NONE)
        {
            // エフェクトがあればリストに加算
            CActCharaBase.AddCountDictionary<ACT_EFFECT>(ref _dic_effect, ActData.eff_id, _num_count);
        }
    }
}
