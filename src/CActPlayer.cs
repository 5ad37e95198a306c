/*
 * Runs one player character in the action game. Load builds the body and two weapon models and
 * preloads every attack-fly object the equipped skills can spawn, and Init resets runtime state,
 * so Load must come first. Each frame, move and attack inputs become queued motion states.
 * ExeMotionState applies them inside data-defined frame windows, and every real change passes
 * through CalcActMotionChangeBefore and CalcActMotionChangeAfter, which handle status delays,
 * cooldowns, SP cost, fly spawning and combo tracking. Hits are screened by IsDamage, packed into
 * a DAMAGE event by SetDamage and applied in Event_DAMAGE. The static Analysis methods walk the
 * skill, motion, attack and status tables to count the effects and flies to preload.
 */
using UnityEngine;
using System.Collections.Generic;

public class CActPlayer : CActCharaBase
{
	// ====================================================================
	// Public field
	// ====================================================================
	public const int			PL_MOVE_SEND_TIME = 3;
	public const float			SP_KAIHUKU_SPEED = 0.005f;
	public const float			ACT_PL_BACK_SPEED_RATE = 0.5f;
	public const float			ACT_GUARD_SP_LOOP = 1.0f;
	public const float			ACT_CHARGE_SP_LOOP = 1.0f;
	public const int			ACT_COOL_DOWN_ON = 1;
	/// <summary>
	/// Sentinel that CalcComboSkillHit writes into m_combo_hit_count once a HIT_COUNT combo
	/// condition is met. It is negative, so a real count, which starts at 0 and only grows, cannot
	/// equal it.
	/// </summary>
	public const int			ACT_COMBO_HIT_COUNT_END = -1000;
	/// <summary>
	/// Sentinel that CalcComboSkillHit writes into m_combo_rengeki_hit once a RENGEKI_HIT condition
	/// is met. Real values there are attack indexes of 0 or more.
	/// </summary>
	public const int			ACT_COMBO_RENGEKI_HIT_END = -1001;
	/// <summary>
	/// Sentinel that CalcComboSkillHit writes into m_combo_rengeki_all once a RENGEKI_ALL_HIT
	/// condition is met. Otherwise the field holds only 0 or 1.
	/// </summary>
	public const int			ACT_COMBO_RENGEKI_ALL_END = -1002;
	/// <summary>
	/// Seconds each enchant effect stays on before ExeEnchant switches to the next tied top
	/// attribute. ExeEnchant reloads the timer with this value and counts it down by
	/// Time.deltaTime, so it is real time, not frames.
	/// </summary>
	public const float			ACT_ENCHANT_DRAW_TIME = 5.0f;

	public const string			s_node_name_player_buki_l_top = "buki_coli_top";
	public const string			s_node_name_player_buki_r_top = "buki_coli_top";

	// 武器
	public CModel				m_buki_l;
	/// <summary>
	/// Weapon models. Load parents them to the body's TE_L and TE_R nodes with a zero local
	/// transform, and GetNodePos and GetNodeRotation read their tip and enchant nodes. Release
	/// calls Cleanup on both.
	/// </summary>
	public CModel				m_buki_r;

	// エンチャント
	public ACT_BUKI_ENC			m_enc;
	/// <summary>
	/// One flag per element. SetParam sets ACT_USE_TRUE for every attribute tied at the highest
	/// positive slot value, and ExeEnchant rotates m_enc only among flagged elements.
	/// </summary>
	public int[]				m_enc_buki;
	/// <summary>
	/// Element index whose enchant effect is shown now, or -1 before SetParam picks the first top
	/// attribute. SetParam only sets it while it is still -1, so a later SetParam call keeps the
	/// earlier choice.
	/// </summary>
	public int					m_enc_buki_draw_no;
	/// <summary>
	/// Countdown in seconds until ExeEnchant rotates the shown element. SetParam primes it to 0.1
	/// so the first rotation check comes almost at once, and a value of 0 stops rotation.
	/// </summary>
	public float				m_enc_buki_draw_timer;

	// 最後に移動指定を行ったフレーム
	public int					m_move_send_timer;

	/// <summary>
	/// Special gauge. CalcActMotionChangeAfter spends it on skills, ExecCharge and ExecGuard drain
	/// it per frame, ExeSP and guard hits refill it, and every writer clamps it to the range 0 to
	/// m_param.sp.
	/// </summary>
	public float				m_sp;
	/// <summary>
	/// Source of the last hit. SetHit writes it unless this is the local player and the camera has
	/// a target, and StageClearInit resets it.
	/// </summary>
	public ACT_CHARA_TYPE		m_last_ch_type;
	public int					m_last_en_idx;
	/// <summary>
	/// Reset to 0 when a DAMAGE_AO or DAMAGE_UT motion is left, in CalcActMotionChangeBefore.
	/// </summary>
	public int					m_atk_hit_count;
	public ACT_PL_SKILL[]		m_skill_id;				// スキル番号(スキル枠単位)
	/// <summary>
	/// Load copies the first ACT_SKILL_WAKU_MAX entries of this array into m_skill_id.
	/// Event_SKILL_CHANGE later copies either the low entries or the entries from SKILL_4 onward
	/// into frames 1 and up, and frame 0 always keeps stock 0.
	/// </summary>
	public ACT_PL_SKILL[]		m_skill_stock;			// スキル番号(スロット単位)
	public ACT_SKILL_NUM_TYPE[]	m_skill_num_type;
	public ACT_SKILL_TYPE[]		m_skill_type;
	/// <summary>
	/// Per-stock multiplier on each attack's sp value. IsSpOk uses it to check the SP cost and
	/// CalcActMotionChangeAfter uses it to deduct that cost.
	/// </summary>
	public int[]				m_skill_use_sp;
	/// <summary>
	/// Per-stock effect number. It is added to SP on a blocked guard, used as the skill rate for
	/// status scaling in SetDamage and Event_DAMAGE, and used as a heal amount for SEISUU curse
	/// skills.
	/// </summary>
	public int[]				m_skill_effect;
	/// <summary>
	/// Per-frame cooldown in frames. CalcActMotionChangeAfter sets it, ExeSkill lowers it by 1 per
	/// call, and GetCoodDownCountMax gives the full value for the same frame.
	/// </summary>
	public int[]				m_cool_down_timer;
	/// <summary>
	/// Set to 1 when the current attack continues an unbroken hit chain, 0 when the chain broke, or
	/// ACT_COMBO_RENGEKI_ALL_END once a RENGEKI_ALL_HIT combo completes.
	/// </summary>
	public int					m_combo_rengeki_all;
	/// <summary>
	/// Set to 1 by CalcComboSkillHit when the current attack hits anything unguarded.
	/// CalcActMotionChangeAfter reads it to carry the chain into the next attack and then clears
	/// it.
	/// </summary>
	public int					m_combo_rengeki_all_ok;
	/// <summary>
	/// Attack index of the current motion within its skill, written through GetNowSkillInfo in
	/// CalcActMotionChangeAfter. CalcComboSkillHit compares it against combo_st_val-1.
	/// </summary>
	public int					m_combo_rengeki_hit;
	public int					m_combo_hit_count;
	/// <summary>
	/// Copy of m_attack_uniq taken when the latest attack motion started. SetHit stamps hit enemies
	/// with it, so CalcComboSkillHit can tell this attack's hits from older ones.
	/// </summary>
	public int					m_combo_attack_uniq;
	public int[]				m_combo_hit_enemy = new int[ActDef.ACT_ENEMY_MONSTER_MAX];
	public int[]				m_combo_hit_boss = new int[ActDef.ACT_ENEMY_BOSS_MONSTER_MAX];
	public ACT_PL_SKILL			m_combo_skill;
	public ACT_SKILL_WAKU		m_combo_skill_waku;
	/// <summary>
	/// Player level, loaded by SetParam. Attack motions, and the charge end levels, are only chosen
	/// when the level is at least the skill's lv_lock or lv_lock_charge entry.
	/// </summary>
	public int					m_lv;
	public int					m_down_count;
	public int					m_down_count_timer;
	/// <summary>
	/// Chooses which stock entries feed frames 1 and up, and with it how GetWakuId2StockId maps
	/// frames to stock. Event_SKILL_CHANGE sets it.
	/// </summary>
	public ACT_SKILL_SET_TYPE	m_skill_set_type;
	/// <summary>
	/// Queued state ExeMotionState may force during the current motion's can_atk window. It is set
	/// through SetCanAttackMotionState and cleared on every motion change.
	/// </summary>
	public ACT_MOTION_PL_STATE	m_can_atk_motion_state;

	public int[]				m_ikari = new int[30];		// どの敵に何回当たったかを記録する(アッガリンのため)


	// AI処理用
	public int					m_tgt_enemy_id;
	public int					m_think_enemy_id;
	public ACT_AI_HP			m_hp_state;
	public int					m_ai_think_timer;
	public ACT_AI_KYORI_TYPE	m_ai_kyori_type;
	public int					m_ai_act_no;			// 行動
	public ACT_EX_PLAY_STATE	m_ai_ex_play;			// 何かしている時のステート
	public int					m_ai_ex_no;				// 何していいるかの番号
	public int					m_ai_ex_play_idx;
	public int					m_ai_ex_counter;
	public int					m_at_wait_time;
	/// <summary>
	/// Set to 1 by CalcActMotionChangeAfter whenever a motion with at least one attack starts.
	/// Reset by ClearAiEx and Init.
	/// </summary>
	public int					m_ai_act_end;

	/// <summary>
	/// Reserved until the reserved item is consumed on a hit in SetHit. Every motion change clears
	/// it in CalcActMotionChangeBefore before CalcActMotionChangeAfter may reserve it again.
	/// </summary>
	public int					m_item_stock_idx = -1;			// 使用したアイテムのストックID(使用した場合のみ)


	/// <summary>
	/// Target sent with the last attack input by Event_ATTACK. CalcActMotionChangeAfter prefers it
	/// over a search by GetAttackTarget when choosing the hosei target.
	/// </summary>
	public ACT_CHARA_TYPE		m_tgt_attack_chara_type;
	public int					m_tgt_attack_chara_idx;
	public ACT_NODE				m_tgt_attack_chara_node;

	/// <summary>
	/// Number of elements tied at the top slot value. ExeEnchant only rotates when this is not 1.
	/// With 0, the timer stays at 0 and nothing runs.
	/// </summary>
	public int					m_top_attribute_count;

	// 補正中のターゲット情報
	public int					m_tgt_hosei_chara_idx;
	/// <summary>
	/// Target that the current motion turns toward and aims its flies at. CalcActMotionChangeAfter
	/// clears it and then fills it on each motion change, and ExecManiAttack skips its rot_y
	/// fallback while it is set.
	/// </summary>
	public ACT_CHARA_TYPE		m_tgt_hosei_chara_type;
	public ACT_NODE				m_tgt_hosei_chara_node;

	/// <summary>
	/// Taken from the job data in Init.
	/// </summary>
	public float				numPushRadius;

	// ====================================================================
	// Static field
	// ====================================================================
	protected static Dictionary	<ACT_PL_JOB, DebugCheckSkill>
								s_debug_check_skill = new Dictionary<ACT_PL_JOB, DebugCheckSkill>()
																{
																	{ ACT_PL_JOB.WARRI_01, new DebugCheckSkill(ACT_PL_SKILL.WARRI_01_ATTACK01, ACT_PL_SKILL.WARRI_01_PASSIVE) },
																	{ ACT_PL_JOB.HEALR_01, new DebugCheckSkill(ACT_PL_SKILL.HEALR_01_ATTACK01, ACT_PL_SKILL.HEALR_01_PASSIVE) },
																	{ ACT_PL_JOB.MAGIC_01, new DebugCheckSkill(ACT_PL_SKILL.MAGIC_01_ATTACK01, ACT_PL_SKILL.MAGIC_01_PASSIVE) },
																	{ ACT_PL_JOB.NINJA_01, new DebugCheckSkill(ACT_PL_SKILL.NINJA_01_ATTACK01, ACT_PL_SKILL.NINJA_01_PASSIVE) },
																	{ ACT_PL_JOB.HEAVW_01, new DebugCheckSkill(ACT_PL_SKILL.HEAVW_01_ATTACK01, ACT_PL_SKILL.HEAVW_01_PASSIVE) },
																};

	/// <summary>
	/// Motion states every job can enter whatever skills are equipped. AddCommonMotionState adds
	/// them to the preload analysis so their attacks, effects and flies are counted.
	/// </summary>
	protected static ACT_MOTION_PL_STATE[] s_common_motion_state =	new ACT_MOTION_PL_STATE[]
																	{
																		ACT_MOTION_PL_STATE.ATTACK_CHARGE_ED_1,
																		ACT_MOTION_PL_STATE.ATTACK_CHARGE_ED_2,
																		ACT_MOTION_PL_STATE.ATTACK_CHARGE_ED_3,
																		ACT_MOTION_PL_STATE.ATTACK_CHARGE_LP,
																		ACT_MOTION_PL_STATE.ATTACK_CHARGE_RUN,
																		ACT_MOTION_PL_STATE.ATTACK10,
																		ACT_MOTION_PL_STATE.DOWN,
																		ACT_MOTION_PL_STATE.DOWN_IDLE_AO,
																		ACT_MOTION_PL_STATE.DOWN_IDLE_UT,
																		ACT_MOTION_PL_STATE.FUKI_DOWN_AO,
																		ACT_MOTION_PL_STATE.FUKI_DOWN_UT,
																		ACT_MOTION_PL_STATE.GUARD_END_1,
																		ACT_MOTION_PL_STATE.GUARD_END_2,
																		ACT_MOTION_PL_STATE.GUARD_END_3,
																		ACT_MOTION_PL_STATE.GUARD_IT_1,
																		ACT_MOTION_PL_STATE.GUARD_IT_2,
																		ACT_MOTION_PL_STATE.GUARD_IT_3,
																		ACT_MOTION_PL_STATE.GUARD_START_1,
																		ACT_MOTION_PL_STATE.GUARD_START_2,
																		ACT_MOTION_PL_STATE.GUARD_START_3,
																		ACT_MOTION_PL_STATE.IDLE,
																		ACT_MOTION_PL_STATE.NUMB_ED,
																		ACT_MOTION_PL_STATE.NUMB_ST,
																		ACT_MOTION_PL_STATE.OKI_AO,
																		ACT_MOTION_PL_STATE.OKI_UT,
																		ACT_MOTION_PL_STATE.REBIRTH,
																		ACT_MOTION_PL_STATE.RUN,
																		ACT_MOTION_PL_STATE.RUN_BACK,
																		ACT_MOTION_PL_STATE.RUN_LEFT,
																		ACT_MOTION_PL_STATE.RUN_RIGHT,
																		ACT_MOTION_PL_STATE.SLEEP_ED,
																		ACT_MOTION_PL_STATE.SLEEP_ST,
																		ACT_MOTION_PL_STATE.STUN_ED,
																		ACT_MOTION_PL_STATE.STUN_ST,
																		ACT_MOTION_PL_STATE.YARARE_B_DOWN_D,
																		ACT_MOTION_PL_STATE.YARARE_F_DOWN_D,
																	};

	/// <summary>
	/// Maps the player's hp_auto_type to the status change whose assets are preloaded.
	/// SetPassiveSkill applies the same mapping for types 1 to 5, key 0 gives NONE, and types
	/// outside 0 to 5 are skipped by ContainsKey.
	/// </summary>
	protected static Dictionary	<int, ACT_STATUS_CHANGE>
								s_auto_heal_status_change = new Dictionary<int, ACT_STATUS_CHANGE>()
																{
																	{ 0, ACT_STATUS_CHANGE.NONE },
																	{ 1, ACT_STATUS_CHANGE.HP_AUTO01 },
																	{ 2, ACT_STATUS_CHANGE.HP_AUTO02 },
																	{ 3, ACT_STATUS_CHANGE.HP_AUTO03 },
																	{ 4, ACT_STATUS_CHANGE.HP_AUTO04 },
																	{ 5, ACT_STATUS_CHANGE.HP_AUTO05 },
																};

	/// <summary>
	/// Base enchant effect per element. The effect actually played is this value plus the job's
	/// m_enumEnchantType offset, in both SetEnchant and AnalysisCommonData.
	/// </summary>
	protected static Dictionary	<ACT_BUKI_ENC, ACT_EFFECT_PLAY_PL>
								s_enchant_effect_play = new Dictionary<ACT_BUKI_ENC, ACT_EFFECT_PLAY_PL>()
																{
																	{ ACT_BUKI_ENC.FIRE, ACT_EFFECT_PLAY_PL.PLAYER_COMMON_BUKI_FIRE_ATK_AO },
																	{ ACT_BUKI_ENC.WATER, ACT_EFFECT_PLAY_PL.PLAYER_COMMON_BUKI_WATER_ATK_AO },
																	{ ACT_BUKI_ENC.THUNDER, ACT_EFFECT_PLAY_PL.PLAYER_COMMON_BUKI_THUNDER_ATK_AO },
																	{ ACT_BUKI_ENC.WIND, ACT_EFFECT_PLAY_PL.PLAYER_COMMON_BUKI_WIND_ATK_AO },
																};

	/// <summary>
	/// Extra enchant effect bases that only NINJA_01 plays and preloads, on top of the common set.
	/// The same job offset is added.
	/// </summary>
	protected static Dictionary<ACT_BUKI_ENC, ACT_EFFECT_PLAY_PL>
								s_enchant_effect_play_ninja = new Dictionary<ACT_BUKI_ENC, ACT_EFFECT_PLAY_PL>()
																{
																	{ ACT_BUKI_ENC.FIRE, ACT_EFFECT_PLAY_PL.PLAYER_NINJA_USOKO_BUKI_FIRE_ATK_AO },
																	{ ACT_BUKI_ENC.WATER, ACT_EFFECT_PLAY_PL.PLAYER_NINJA_USOKO_BUKI_WATER_ATK_AO },
																	{ ACT_BUKI_ENC.THUNDER, ACT_EFFECT_PLAY_PL.PLAYER_NINJA_USOKO_BUKI_THUNDER_ATK_AO },
																	{ ACT_BUKI_ENC.WIND, ACT_EFFECT_PLAY_PL.PLAYER_NINJA_USOKO_BUKI_WIND_ATK_AO },
																};


	/// <summary>
	/// Allocates the arrays: frame-sized arrays for skill ids and cooldowns, stock-sized arrays for
	/// the skill tables. Every field gets an idle, untargeted default. Models are created empty and
	/// filled by Load. m_ai starts as the player index and Load replaces it with the job id.
	/// </summary>
	public CActPlayer( int idx )
	{
		m_skill_id = new ACT_PL_SKILL[ACT_SKILL_WAKU_MAX];
		m_skill_stock = new ACT_PL_SKILL[ACT_SKILL_STOCK_MAX];
		m_skill_use_sp = new int[ACT_SKILL_STOCK_MAX];
		m_skill_num_type = new ACT_SKILL_NUM_TYPE[ACT_SKILL_STOCK_MAX];
		m_skill_type = new ACT_SKILL_TYPE[ACT_SKILL_STOCK_MAX];
		m_cool_down_timer = new int[ACT_SKILL_WAKU_MAX];
		m_skill_effect = new int[ACT_SKILL_STOCK_MAX];
		m_buki_l = new CModel();
		m_buki_r = new CModel();
		m_enc_buki	= new int[ActDef.ACT_BUKI_ENC_MAX];
		m_move_send_timer = 0;

		m_hp = 0;
		m_sp = 0.0f;
		m_last_ch_type = ACT_CHARA_TYPE.PLAYER;
		m_last_en_idx = -1;
		m_index = idx;
		m_job = 0;
		m_speed = 0.0f;
		m_rot_y = 0.0f;
		m_motion_state = (int)ACT_MOTION_PL_STATE.IDLE;
		m_next_motion_state = -1;
		m_attack_motion_state = -1;
		m_attack_combo1_motion_state = -1;
		m_can_atk_motion_state = ACT_MOTION_PL_STATE.NONE;
		m_chara_type = ACT_CHARA_TYPE.PLAYER;
		m_enc = ACT_BUKI_ENC.NONE;
		m_combo_rengeki_all = 0;
		m_combo_rengeki_all_ok = 0;
		m_combo_rengeki_hit = 0;
		m_combo_hit_count = 0;
		m_combo_attack_uniq = 0;
		m_combo_skill = ACT_PL_SKILL.WARRI_01_ATTACK01;
		m_combo_skill_waku = ACT_SKILL_WAKU.MARU;
		m_ai = m_index;
		m_tgt_enemy_id = -1;
		m_think_enemy_id = -1;
		m_hp_state = ACT_AI_HP.OK;
		m_ai_think_timer = 0;
		m_ai_kyori_type = ACT_AI_KYORI_TYPE.NONE;
		m_ai_act_no = 0;
		m_ai_ex_play = ACT_EX_PLAY_STATE.NONE;
		m_ai_ex_no = 0;
		m_ai_ex_play_idx = 0;
		m_ai_ex_counter = 0;
		m_at_wait_time = 0;
		m_ai_act_end = 0;

		m_atk_hit_count = 0;
		m_lv = 1;
		m_down_count = 0;
		m_down_count_timer = 0;

		m_hosei_pos = Vector3.zero;

		m_charge_pow = 0.0f;
		m_charge_state = ACT_CHARGE_STATE.NONE;

		m_skill_set_type = ACT_SKILL_SET_TYPE.TYPE_1;

		m_tgt_attack_chara_type = ACT_CHARA_TYPE.NONE;
		m_tgt_attack_chara_idx = -1;
		m_tgt_attack_chara_node = ACT_NODE.NONE;

		m_tgt_hosei_chara_idx = -1;
		m_tgt_hosei_chara_type = ACT_CHARA_TYPE.NONE;
		m_tgt_hosei_chara_node = ACT_NODE.NONE;

		m_item_stock_idx = -1;

		m_enc_buki_draw_no = -1;
		m_enc_buki_draw_timer = 0.0f;
		m_top_attribute_count = 0;
		for(int i=0; i<ActDef.ACT_BUKI_ENC_MAX; i++)
		{
			m_enc_buki[i] = 0;
		}
	}

	// 初期読み込み
	public void Load( int _actplay_job_id )
	{
		// Load must run before Init. It sets m_job, builds the body and weapon models, and copies
		// the skill tables that Init, LoadPlayerFly and the skill methods read.
		PerformanceChecker.PrintMemoryPerformance("==== MEMORY  P0 ==== ");

		m_ai = _actplay_job_id;

		ACT_PL_JOB enumJobID = ActLoadData.GetJobID(_actplay_job_id);
		m_job = (int)enumJobID;

		//	プレイヤー キャラクター モデル 設定
		ActLoadParamPlayer			stActLoadParamPlayer = ActDef.act_load_param.player[m_index];
		// Model ids come from per-player levels in act_load_param (model_lv, buki_l_lv, buki_r_lv)
		// joined with the job's armor and weapon model kinds.
		ActPlayerData				cActPlayerData = ActLoadData.GetActPlayerData(enumJobID);

		if(cActPlayerData != null)
		{
			ActPlayerModelData			cActPlayerModelData = ActLoadData.GetActPlayerModelData(cActPlayerData.m_enumModelArmor, stActLoadParamPlayer.model_lv);
			if(cActPlayerModelData != null)
			{
				// In low memory mode, the alternate model id m_enumModelId_t is loaded when one
				// exists, otherwise the regular id. The weapon blocks below repeat the same
				// choice.
				if(ActLoadData.IsLowMemory() && cActPlayerModelData.m_enumModelId_t != ACT_MDL_ID.NONE)
				{
					LoadBase(cActPlayerModelData.m_enumModelId_t);
				}
				else
				{
					LoadBase(cActPlayerModelData.m_enumModelId);
				}
				CActCharaBase.SelectMaterial(ref m_model.m_renderer, cActPlayerModelData.m_numMaterialIndex);
			}
			ActPlayerModelData			cActPlayerModelData_l = ActLoadData.GetActPlayerModelData(cActPlayerData.m_enumModelWeaponL, stActLoadParamPlayer.buki_l_lv);
			if(cActPlayerModelData_l != null)
			{
				if(ActLoadData.IsLowMemory() && cActPlayerModelData_l.m_enumModelId_t != ACT_MDL_ID.NONE)
				{
					m_buki_l.LoadNoCharaController(cActPlayerModelData_l.m_enumModelId_t);
				}
				else
				{
					m_buki_l.LoadNoCharaController(cActPlayerModelData_l.m_enumModelId);
				}
				CActCharaBase.SelectMaterial(ref m_buki_l.m_renderer, cActPlayerModelData_l.m_numMaterialIndex);
				// Parenting to the body's TE_L node and zeroing the local position and rotation
				// puts the weapon exactly on that hand node. The body model must be loaded first.
				// The right weapon does the same with TE_R.
				m_buki_l.m_mdl.transform.parent = m_model.m_node_trans[(int)ACT_NODE.TE_L];
				m_buki_l.m_mdl.transform.localPosition = Vector3.zero;
				m_buki_l.m_mdl.transform.localRotation = Quaternion.identity;
			}
			ActPlayerModelData			cActPlayerModelData_r = ActLoadData.GetActPlayerModelData(cActPlayerData.m_enumModelWeaponR, stActLoadParamPlayer.buki_r_lv);
			if(cActPlayerModelData_r != null)
			{
				if(ActLoadData.IsLowMemory() && cActPlayerModelData_r.m_enumModelId_t != ACT_MDL_ID.NONE)
				{
					m_buki_r.LoadNoCharaController(cActPlayerModelData_r.m_enumModelId_t);
				}
				else
				{
					m_buki_r.LoadNoCharaController(cActPlayerModelData_r.m_enumModelId);
				}
				CActCharaBase.SelectMaterial(ref m_buki_r.m_renderer, cActPlayerModelData_r.m_numMaterialIndex);
				m_buki_r.m_mdl.transform.parent = m_model.m_node_trans[(int)ACT_NODE.TE_R];
				m_buki_r.m_mdl.transform.localPosition = Vector3.zero;
				m_buki_r.m_mdl.transform.localRotation = Quaternion.identity;
			}
		}

		PerformanceChecker.PrintMemoryPerformance("==== MEMORY  P2 ==== ");

		// スキル
		for(int j=0; j<ACT_SKILL_STOCK_MAX; j++)
		{
			// Copies every stock slot's skill id, SP multiplier, effect value, number type and
			// skill type from this player's load parameters.
			m_skill_stock[j] = ActDef.act_load_param.player[m_index].skill[j];
			m_skill_use_sp[j] = ActDef.act_load_param.player[m_index].skill_use_sp[j];
			m_skill_effect[j] = ActDef.act_load_param.player[m_index].skill_effect[j];
			m_skill_num_type[j] = ActDef.act_load_param.player[m_index].skill_num_type[j];
			m_skill_type[j] = ActDef.act_load_param.player[m_index].skill_type[j];
		}
		// Frames start as stock entries 0 to ACT_SKILL_WAKU_MAX-1, the TYPE_1 layout that
		// Event_SKILL_CHANGE also uses.
		for(int i=0; i<ACT_SKILL_WAKU_MAX; i++)
		{
			m_skill_id[i] = m_skill_stock[i];
		}

		// Has to follow the skill copy above, because LoadPlayerFly analyses m_skill_stock.
		LoadPlayerFly();

		PerformanceChecker.PrintMemoryPerformance("==== MEMORY  P3 ==== ");
	}

	/// <summary>
	/// Counterpart of Load. It frees the weapon models, the player's fly objects, and finally the
	/// base model.
	/// </summary>
	public void Release()
	{
		m_buki_l.Cleanup();
		m_buki_r.Cleanup();
		ReleasePlayerFly();
		ReleaseBase();
	}

	/// <summary>
	/// Attack-flyクラス事前ロード
	/// </summary>
	private void LoadPlayerFly()
	{
		// Works out how many instances of each fly type this player's skills can need, and loads
		// that many up front through CActFlyManager.
		ActLoadParamPlayer			stActLoadParamPlayer = ActDef.act_load_param.player[m_index];

		ACT_PL_SKILL[]				array_stock_skill;
		// In skill check debug mode, every skill id from the job's first attack to its passive is
		// analysed instead of the equipped stock. DebugCheckSkill treats the range as contiguous
		// and inclusive.
		if(ActMain.DBGPRM.DEBUG_SKILL_CHECK == true)
		{
			DebugCheckSkill				p_check_skill = s_debug_check_skill[(ACT_PL_JOB)m_job];
			array_stock_skill = new ACT_PL_SKILL[p_check_skill.GetSkillLength()];
			for(int i=p_check_skill.GetSkillLength() - 1; 0 <= i; i--)
			{
				array_stock_skill[i] = p_check_skill.GetSkillID(i);
			}
		}
		else
		{
			array_stock_skill = m_skill_stock;
		}

		Dictionary<ACT_ATTACK_PL_FLY, int>	list_analysis_result = null;
		// Fills list_analysis_result with fly type to instance count, built from the skill
		// motions, common motions, their follow-ups and the common status changes.
		AnalysisActData(ref list_analysis_result, array_stock_skill, (ACT_PL_JOB)m_job, stActLoadParamPlayer.hp_auto_type);
		array_stock_skill = null;
		foreach(KeyValuePair<ACT_ATTACK_PL_FLY, int> tmp_pair in list_analysis_result)
		{
			// Issues one Load call per counted instance. A count of 3 for a fly type loads three
			// objects of that type, each passed the body model's transform.
			for(int i=tmp_pair.Value - 1; 0 <= i; i--)
			{
				CActFlyManager.Load(ACT_CHARA_TYPE.PLAYER, m_index, (short)tmp_pair.Key, m_model.m_mdl.transform);
			}
		}
		list_analysis_result = null;
	}

	/// <summary>
	/// Attack-flyクラス解放
	/// </summary>
	private void ReleasePlayerFly()
	{
		// Frees every fly object registered for this player index.
		CActFlyManager.Release(ACT_CHARA_TYPE.PLAYER, m_index);
	}

	/// <summary>
	/// Places the player at (x, y, z) facing rot_y and resets all runtime state. It reads m_model,
	/// the weapon models and the job data, so Load must already have run.
	/// </summary>
	public void Init( float x, float y, float z, float rot_y )
	{
		ActPlayerData cActPlayerData = ActLoadData.GetActPlayerData((ACT_PL_JOB)m_job);

		InitBase();

		numPushRadius = cActPlayerData.numPushRadius;

		// ハード固有値
		m_motion_state = (int)ACT_MOTION_PL_STATE.IDLE;
		m_next_motion_state = -1;
		m_attack_motion_state = -1;
		m_attack_combo1_motion_state = -1;
		m_can_atk_motion_state = ACT_MOTION_PL_STATE.NONE;
		m_warikomi_motion_state = -1;
		// The motion id for the starting IDLE state comes from the per-job motion table.
		ActMotionPlayerData act_mot_pl = ActLoadData.GetActMotionPlayerData((ACT_MOTION_PL_STATE)m_motion_state, (ACT_PL_JOB)m_job);
		m_model.SetMotion(act_mot_pl.m_enumMotionID);
		m_model.Init();
		m_model.m_rot_y = rot_y;
		m_rot_y = rot_y;
		m_tgt_rot_y = rot_y;
		m_model_shadow.Init();

		// XYZ初期化
		m_model.m_pos.Set(x, y, z);
		m_model.m_vec_pos = m_model.m_pos;

		// モデル スケール
		float model_scale = cActPlayerData.m_numModelScale;
		m_chara_scale = model_scale;
		m_model.m_scale = new Vector3(model_scale, model_scale, model_scale);
		m_model.m_mdl.transform.localScale = m_model.m_scale;
		m_model.m_mdl.transform.position = m_model.m_pos;
		// The mesh yaw is m_rot_y plus 180 degrees, so a rot_y of 0 gives a transform yaw of 180.
		m_model.m_mdl.transform.rotation = Quaternion.Euler(0.0f, 180.0f + m_rot_y, 0.0f);

		m_hosei_pos = m_model.m_pos;

		// アクションを追加したらここで初期化が必要
		m_combo_rengeki_all = 0;
		m_combo_rengeki_all_ok = 0;
		m_combo_rengeki_hit = 0;
		m_combo_hit_count = 0;
		m_combo_attack_uniq = 0;
		m_combo_skill = ACT_PL_SKILL.WARRI_01_ATTACK01;
		m_tgt_enemy_id = -1;
		m_think_enemy_id = -1;
		m_hp_state = ACT_AI_HP.OK;
		m_ai_think_timer = 0;
		m_ai_kyori_type = ACT_AI_KYORI_TYPE.NONE;
		m_ai_act_no = 0;
		m_ai_ex_play = ACT_EX_PLAY_STATE.NONE;
		m_ai_ex_no = 0;
		m_ai_ex_play_idx = 0;
		m_ai_ex_counter = 0;
		m_at_wait_time = 0;
		m_ai_act_end = 0;

		m_atk_hit_count = 0;
		m_down_count = 0;
		m_down_count_timer = 0;

		m_charge_pow = 0.0f;
		m_charge_state = ACT_CHARGE_STATE.NONE;

		m_tgt_attack_chara_type = ACT_CHARA_TYPE.NONE;
		m_tgt_attack_chara_idx = -1;
		m_tgt_attack_chara_node = ACT_NODE.NONE;

		m_item_stock_idx = -1;

		m_enc_buki_draw_no = -1;
		m_enc_buki_draw_timer = 0.0f;
		m_top_attribute_count = 0;

		m_tgt_hosei_chara_idx = -1;
		m_tgt_hosei_chara_type = ACT_CHARA_TYPE.NONE;
		m_tgt_hosei_chara_node = ACT_NODE.NONE;

		// Recorded as the ground height at the spawn point.
		m_jimen_y = y;

		// 当たり判定サイズ
		m_hit_radius = cActPlayerData.m_numCollisionHit;

		for(int i=0; i<ActDef.ACT_BUKI_ENC_MAX; i++)
		{
			m_enc_buki[i] = 0;
		}

		// SetParam fills m_param and the enchant flags. It must come before HP and SP are filled,
		// and both start full.
		SetParam();
		m_hp = m_param.hp;
		m_sp = m_param.sp;
		m_last_en_idx = -1;

		// Forced, so the priority check cannot block it. This also runs the before and after hooks
		// once for the starting state.
		SetForceActMotionState((ACT_MOTION_PL_STATE)m_motion_state);

		SetGhostEffect();

		m_buki_l.Init();
		m_buki_r.Init();
	}

	// ステージクリア処理
	public void StageClearInit()
	{
		// Clears the last hit source between stages.
		m_last_en_idx = -1;
		m_last_ch_type = ACT_CHARA_TYPE.NONE;
	}

	public virtual void Exec( bool force_move_lock )
	{
	}

	/// <summary>
	/// True while the player exists, with m_exist set to ON, and this index is not flagged game
	/// over. IsCalc_live also requires HP above 0.
	/// </summary>
	public override bool IsCalc()
	{
		if((int)m_exist == ActDef.ACT_EXIST_ON && ActMain.m_game_over[m_index] == ActDef.ACT_GAME_OVER_OFF )
		{
			return( true );
		}
		return( false );
	}

	public override bool IsCalc_live()
	{
		if( ( (int)m_exist == ActDef.ACT_EXIST_ON )
		 && (ActMain.m_game_over[m_index] == ActDef.ACT_GAME_OVER_OFF)
		 && (m_hp>0) )
		{
			return( true );
		}
		return( false );
	}

	/// <summary>
	/// True while the player waits to continue after death, as set by Event_DEAD_WAIT.
	/// </summary>
	public bool IsCalc_dead_wait()
	{
		if((int)m_exist == ActDef.ACT_EXIST_DEAD_WAIT && ActMain.m_game_over[m_index] == ActDef.ACT_GAME_OVER_OFF)
		{
			return( true );
		}
		return( false );
	}

	// マニュピレート
	public void ExecManiMove( ActManipulateMove mani_move, FORCE_LOCK force_lock )
	{
		// 補正位置取得
		ActMotionPlayerData	act_motion_pl_data = ActLoadData.GetActMotionPlayerData((ACT_MOTION_PL_STATE)m_motion_state, (ACT_PL_JOB)m_job);

		// キーの指定があった場合
		if(mani_move.type != MANI_MOVE_TYPE.NONE)
		{
			// Move input from Event_MOVE. Any type except NONE updates m_hosei_pos and queues the
			// matching locomotion state by force. Speed, target position and facing are only taken
			// when the current motion's lock data leaves them unlocked.
			m_hosei_pos = mani_move.hosei_pos;

			if(act_motion_pl_data.GetLockData().movelock == 0) { m_speed = mani_move.speed; m_tgt_pos = mani_move.tgt_pos; }
			if(act_motion_pl_data.GetLockData().anglock == 0) { m_tgt_rot_y = mani_move.rot_y; }

			if(mani_move.type == MANI_MOVE_TYPE.IDLE) { SetForceNextMotionState( ACT_MOTION_PL_STATE.IDLE ); }
			else if(mani_move.type == MANI_MOVE_TYPE.CHARGE_RUN) { SetForceNextMotionState( ACT_MOTION_PL_STATE.ATTACK_CHARGE_RUN ); }
			else if(mani_move.type == MANI_MOVE_TYPE.RUN) { SetForceNextMotionState( ACT_MOTION_PL_STATE.RUN ); }
			else if(mani_move.type == MANI_MOVE_TYPE.RUN_LEFT) { SetForceNextMotionState( ACT_MOTION_PL_STATE.RUN_LEFT ); }
			else if(mani_move.type == MANI_MOVE_TYPE.RUN_RIGHT) { SetForceNextMotionState( ACT_MOTION_PL_STATE.RUN_RIGHT ); }
			else if(mani_move.type == MANI_MOVE_TYPE.RUN_BACK) { SetForceNextMotionState( ACT_MOTION_PL_STATE.RUN_BACK ); }
			else
			{
				// Unknown move types trigger the debug break and fall back to RUN.
				ActDef.DEBUG_BREAK();
				SetForceNextMotionState( ACT_MOTION_PL_STATE.RUN );
			}
		}

		// ロック情報を取得
		int 						force_ang_lock			= 0;
		float						frm_motion				= m_model.GetMotionFrame();
		ActMotionPlayerData			act_motion_pl_data_now	= ActLoadData.GetActMotionPlayerData((ACT_MOTION_PL_STATE)m_motion_state, (ACT_PL_JOB)m_job);
		int							ang_lock_s				= act_motion_pl_data_now.GetFrameData().ang_lock_s;
		int							ang_lock_e				= act_motion_pl_data_now.GetFrameData().ang_lock_e;
		// Frame windows use -2 for "from the start" and -3 for "to the end". Start -2 with end -3
		// locks the whole motion. Start 10 with end 20 locks frames 10 to 20. Start -2 with end 15
		// locks 0 to 15. Start 12 with end -3 locks from 12 on. The same encoding is used in
		// ExeMotionState, IsDamage and IsArmor.
		if(ang_lock_s == -2						 && ang_lock_e == -3)						{ force_ang_lock = 1; }
		else if(ang_lock_s == -2				 && ang_lock_e >= 0 && frm_motion <= ang_lock_e)	{ force_ang_lock = 1; }
		else if(ang_lock_e == -3				 && ang_lock_s >= 0 && frm_motion >= ang_lock_s)	{ force_ang_lock = 1; }
		else if(ang_lock_s <= frm_motion && frm_motion <= ang_lock_e && ang_lock_s >= 0 && ang_lock_e >= 0)	{ force_ang_lock = 1; }

		// Move and kosi_coli locks come from the current motion. The angle lock above uses the
		// frame window instead.
		int 						movelock				= act_motion_pl_data.GetLockData().movelock;
		int 						kosi_coli				= act_motion_pl_data.GetLockData().kosi_coli;
		MANI_MOVE_TYPE 				tgt_esc_type			= mani_move.type;

		// FORCE_LOCK.ON locks angle and movement. FORCE also clears kosi_coli and makes Move treat
		// the input as STOP.
		if(force_lock == FORCE_LOCK.ON)
		{
			force_ang_lock = 1;
			movelock = 1;
		}
		else if(force_lock == FORCE_LOCK.FORCE)
		{
			force_ang_lock = 1;
			movelock = 1;
			kosi_coli = 0;
			tgt_esc_type = MANI_MOVE_TYPE.STOP;
		}

		ACT_MOVE					move_type = Move(force_ang_lock, movelock, kosi_coli, tgt_esc_type);
		// While blown away (FUKI), an ESCAPE or edge result restarts the matching FUKI_DOWN state.
		// An edge result also zeroes velocity on the blocked axis and faces a fixed angle: for AO,
		// ERR_RIGHT faces -90 and ERR_LEFT faces 90, and the UT branch mirrors these.
		if(m_motion_state == (int)ACT_MOTION_PL_STATE.FUKI_DOWN_AO || m_motion_state == (int)ACT_MOTION_PL_STATE.FUKI_B_AO)
		{
			if(move_type == ACT_MOVE.ESCAPE)
			{
				SetActMotionState( ACT_MOTION_PL_STATE.FUKI_DOWN_AO );
			}
			else if(move_type == ACT_MOVE.ERR_RIGHT)
			{
				SetActMotionState( ACT_MOTION_PL_STATE.FUKI_DOWN_AO );
				m_speedv.x = 0.0f;
				m_rot_y = -90.0f;
				m_tgt_rot_y = m_rot_y;
			}
			else if(move_type == ACT_MOVE.ERR_LEFT)
			{
				SetActMotionState( ACT_MOTION_PL_STATE.FUKI_DOWN_AO );
				m_speedv.x = 0.0f;
				m_rot_y = 90.0f;
				m_tgt_rot_y = m_rot_y;
			}
			else if(move_type == ACT_MOVE.ERR_FRONT)
			{
				SetActMotionState( ACT_MOTION_PL_STATE.FUKI_DOWN_AO );
				m_speedv.z = 0.0f;
				m_rot_y = 180.0f;
				m_tgt_rot_y = m_rot_y;
			}
			else if(move_type == ACT_MOVE.ERR_BACK)
			{
				SetActMotionState( ACT_MOTION_PL_STATE.FUKI_DOWN_AO );
				m_speedv.z = 0.0f;
				m_rot_y = 0.0f;
				m_tgt_rot_y = m_rot_y;
			}
		}
		else if(m_motion_state == (int)ACT_MOTION_PL_STATE.FUKI_DOWN_UT || m_motion_state == (int)ACT_MOTION_PL_STATE.FUKI_B_UT)
		{
			if(move_type == ACT_MOVE.ESCAPE) 
			{
				SetActMotionState( ACT_MOTION_PL_STATE.FUKI_DOWN_UT );
			}
			else if(move_type == ACT_MOVE.ERR_RIGHT)
			{
				SetActMotionState( ACT_MOTION_PL_STATE.FUKI_DOWN_UT );
				m_speedv.x = 0.0f;
				m_rot_y = 90.0f;
				m_tgt_rot_y = m_rot_y;
			}
			else if(move_type == ACT_MOVE.ERR_LEFT)
			{
				SetActMotionState( ACT_MOTION_PL_STATE.FUKI_DOWN_UT );
				m_speedv.x = 0.0f;
				m_rot_y = -90.0f;
				m_tgt_rot_y = m_rot_y;
			}
			else if(move_type == ACT_MOVE.ERR_FRONT)
			{
				SetActMotionState( ACT_MOTION_PL_STATE.FUKI_DOWN_UT );
				m_speedv.z = 0.0f;
				m_rot_y = 0.0f;
				m_tgt_rot_y = m_rot_y;
			}
			else if(move_type == ACT_MOVE.ERR_BACK)
			{
				SetActMotionState( ACT_MOTION_PL_STATE.FUKI_DOWN_UT );
				m_speedv.z = 0.0f;
				m_rot_y = 180.0f;
				m_tgt_rot_y = m_rot_y;
			}
		}
	}

	// マニュピレート アタック
	public void GetNextMotionStateSkillWaku( ref ACT_MOTION_PL_STATE next_mot_state, ref ACT_MOTION_PL_STATE combo1_mot_state, ref ACT_PL_SKILL skill_id, ref int combo, ref int warikomi, ref int warikomi_mukou, ref int now_skill_flag, ref  ActPlayerSkillData p_now_pl_skill_data, ACT_SKILL_WAKU waku_id )
	{
		// Resolves which motion pressing waku_id should start. next_mot_state is only written when
		// a motion is allowed, so callers must pass NONE in it. correct_source stays 0 for an
		// unknown frame, and then no motion is chosen at all.
		int							correct_source = 0;

		switch(waku_id)
		{
		case ACT_SKILL_WAKU.MARU:
			skill_id = m_skill_id[(int)waku_id];
			correct_source = 1;
			break;
		case ACT_SKILL_WAKU.BATU:
			skill_id = m_skill_id[(int)waku_id];
			correct_source = 1;
			break;
		case ACT_SKILL_WAKU.SANKAKU:
			skill_id = m_skill_id[(int)waku_id];
			correct_source = 1;
			break;
		case ACT_SKILL_WAKU.SIKAKU:
			skill_id = m_skill_id[(int)waku_id];
			correct_source = 1;
			break;
		default:
			ActDef.DEBUG_BREAK();
			break;
		}

		ActPlayerSkillData			p_pl_skill_data = ActLoadData.GetActPlayerSkillData(skill_id);

		// Reset here. Only written again at the end when the frame was valid.
		combo1_mot_state = ACT_MOTION_PL_STATE.NONE;

		ACT_SKILL_WAKU				now_skill_waku = ACT_SKILL_WAKU.NONE;
		int							now_skill_no = -1;
		ACT_PL_SKILL				p_now_pl_skill = ACT_PL_SKILL.WARRI_01_ATTACK01;
		ACT_SKILL_STOCK				skill_stock = ACT_SKILL_STOCK.NONE;
		// Finds the skill and attack index of the motion playing now. If a frame skill owns it,
		// that skill's data becomes p_now_pl_skill_data and now_skill_flag is set to 1.
		GetNowSkillInfo(ref now_skill_waku, ref now_skill_no, ref p_now_pl_skill, ref skill_stock, (ACT_MOTION_PL_STATE)m_motion_state);
		if(now_skill_waku != ACT_SKILL_WAKU.NONE && now_skill_no != -1)
		{
			p_now_pl_skill_data = ActLoadData.GetActPlayerSkillData(m_skill_id[(int)now_skill_waku]);
			now_skill_flag = 1;
		}

		if(correct_source == 1)
		{
			if(now_skill_waku != ACT_SKILL_WAKU.NONE && now_skill_no != -1 && now_skill_flag == 1)
			{
				// The current skill's warikomi value is returned as warikomi_mukou. ExecManiAttack
				// only cuts in when it is 0.
				warikomi_mukou = p_now_pl_skill_data.warikomi;

				// Combo search: the first attack of the pressed skill that the current attack's
				// next_mot row lists and the level unlocks. Example: the current row lists
				// [ATTACK03, NONE], the pressed skill has at_mot [ATTACK01, ATTACK03] and lv_lock
				// [1, 5]. At level 5, j=1 matches, so ATTACK03 is chosen with combo 1. At level 3
				// nothing matches and the fallback below picks ATTACK01.
				for(int j=0; j<ACT_SKILL_ATTACK_MAX; j++)
				{
					if(p_pl_skill_data.at_mot[j] != ACT_MOTION_PL_STATE.NONE)
					{
						for(int j2=0; j2<ACT_SKILL_NEXT_ATTACK_MAX; j2++)
						{
							if(p_pl_skill_data.at_mot[j] == p_now_pl_skill_data.next_mot[now_skill_no,j2] && m_lv >= p_pl_skill_data.lv_lock[j])
							{
								next_mot_state = p_pl_skill_data.at_mot[j];
								combo = 1;
								break;
							}
						}
					}
					if(next_mot_state != ACT_MOTION_PL_STATE.NONE)
					{
						break;
					}
				}

				if(next_mot_state == ACT_MOTION_PL_STATE.NONE && m_lv >= p_pl_skill_data.lv_lock[0])
				{
					next_mot_state = p_pl_skill_data.at_mot[0];
				}
			}
			else
			{
				// With no skill motion playing, the pressed skill always starts from its first
				// attack, if level allows.
				if(m_lv >= p_pl_skill_data.lv_lock[0])
				{
					next_mot_state = p_pl_skill_data.at_mot[0];
				}
			}
			// The pressed skill's own cut-in flag, returned for ExecManiAttack.
			warikomi = p_pl_skill_data.warikomi;
			if(warikomi == 1 && next_mot_state == ACT_MOTION_PL_STATE.NONE && m_lv >= p_pl_skill_data.lv_lock[0])
			{
				next_mot_state = p_pl_skill_data.at_mot[0];
			}
			// The pressed skill's first attack. ExeMotionState uses it as the fallback when the
			// combo attack misses its attack window but the cancel window is open.
			combo1_mot_state = p_pl_skill_data.at_mot[0];
		}
	}

	/// <summary>
	/// Applies one attack input. Guard and charge inputs only queue their next state. Skill buttons
	/// resolve a motion with GetNextMotionStateSkillWaku, require the SP, item and target checks to
	/// pass, then queue it as a combo, cut in at once, or queue it as the next state. Finally,
	/// unless suppressed, the character turns toward the pad or attack direction.
	/// </summary>
	public void ExecManiAttack( ActManipulateAttack mani_attack )
	{
		// 攻撃前提動作
		if(mani_attack.type == (int)MANI_ATTACK_TYPE_PL.GUARD_START_1) 
		{
			// Each guard start input queues the matching GUARD_END through the priority-checked
			// SetNextMotionState. Charge start queues ATTACK_CHARGE_LP.
			SetNextMotionState(ACT_MOTION_PL_STATE.GUARD_END_1);
		}
		else if(mani_attack.type == (int)MANI_ATTACK_TYPE_PL.GUARD_START_2)
		{
			SetNextMotionState(ACT_MOTION_PL_STATE.GUARD_END_2);
		}
		else if(mani_attack.type == (int)MANI_ATTACK_TYPE_PL.GUARD_START_3)
		{
			SetNextMotionState(ACT_MOTION_PL_STATE.GUARD_END_3);
		}
		else if(mani_attack.type == (int)MANI_ATTACK_TYPE_PL.ATTACK_CHARGE_ST)
		{
			SetNextMotionState(ACT_MOTION_PL_STATE.ATTACK_CHARGE_LP);
		}
		else if(mani_attack.type == (int)MANI_ATTACK_TYPE_PL.ATTACK_CHARGE_ED_1)
		{
			// Charge ends clear playing effects before queuing the end motion.
			ClearEffectPlay();
			SetNextMotionState(ACT_MOTION_PL_STATE.ATTACK_CHARGE_ED_1);
		}
		else if(mani_attack.type == (int)MANI_ATTACK_TYPE_PL.ATTACK_CHARGE_ED_2)
		{
			ClearEffectPlay();
			SetNextMotionState(ACT_MOTION_PL_STATE.ATTACK_CHARGE_ED_2);
		}
		else if(mani_attack.type == (int)MANI_ATTACK_TYPE_PL.ATTACK_CHARGE_ED_3)
		{
			ClearEffectPlay();
			SetNextMotionState(ACT_MOTION_PL_STATE.ATTACK_CHARGE_ED_3);
		}
		else if(mani_attack.type != (int)MANI_ATTACK_TYPE_PL.NONE)
		{
			ACT_MOTION_PL_STATE	next_mot_state = ACT_MOTION_PL_STATE.NONE;
			ACT_MOTION_PL_STATE	combo1_mot_state = ACT_MOTION_PL_STATE.NONE;
			int					combo = 0;
			int					warikomi = 0;
			ACT_SKILL_WAKU		waku_id = ACT_SKILL_WAKU.NONE;
			int					warikomi_mukou = 0;
			ACT_PL_SKILL		skill_id = ACT_PL_SKILL.WARRI_01_ATTACK01;
			int					now_skill_flag = 0;
			// A fresh object, replaced by GetNextMotionStateSkillWaku only when a skill motion is
			// playing, which also sets now_skill_flag.
			ActPlayerSkillData	p_now_pl_skill_data = new ActPlayerSkillData();
			switch((MANI_ATTACK_TYPE_PL)mani_attack.type)
			{
			case MANI_ATTACK_TYPE_PL.ATTACK_MARU:
				waku_id = ACT_SKILL_WAKU.MARU;
				break;
			case MANI_ATTACK_TYPE_PL.ATTACK_BATU:
				waku_id = ACT_SKILL_WAKU.BATU;
				break;
			case MANI_ATTACK_TYPE_PL.ATTACK_SANKAKU:
				waku_id = ACT_SKILL_WAKU.SANKAKU;
				break;
			case MANI_ATTACK_TYPE_PL.ATTACK_SIKAKU:
				waku_id = ACT_SKILL_WAKU.SIKAKU;
				break;
			default:
				ActDef.DEBUG_BREAK();
				break;
			}

			GetNextMotionStateSkillWaku(ref next_mot_state, ref combo1_mot_state, ref skill_id, ref combo, ref warikomi, ref warikomi_mukou, ref now_skill_flag, ref p_now_pl_skill_data, waku_id);
			ActPlayerSkillData			p_pl_skill_data = ActLoadData.GetActPlayerSkillData(skill_id);

			if(next_mot_state != ACT_MOTION_PL_STATE.NONE)
			{
				// All three checks return 1 or 0, and the motion is only used when all are 1.
				int ok_sp = IsSpOk(next_mot_state, waku_id);
				int ok_item = IsItemOk(p_pl_skill_data, waku_id, m_skill_set_type);
				int ok_tgt = IsTgtOk(p_pl_skill_data);
				if(ok_sp == 1 && ok_item == 1 && ok_tgt == 1)
				{
					// Combo choices are not applied here. They are stored as attack, combo1 and
					// can-attack candidates, and ExeMotionState applies whichever one's frame
					// window is open.
					if(combo == 1)
					{
						SetAttackMotionState(next_mot_state);
						SetAttackCombo1MotionState(combo1_mot_state);
						SetCanAttackMotionState(next_mot_state);
					}
					else if(warikomi == 1 && m_motion_state != (int)next_mot_state && warikomi_mukou == 0)
					{
						// Cut-in path: the pressed skill allows warikomi, it differs from the
						// current motion, and the current skill does not forbid it. At equal or
						// higher priority the switch is immediate, after clearing flies, effects,
						// added camera and charge. Otherwise it is queued like a normal input.
						ActMotionPlayerState	mot_pl_state 		= ActLoadData.GetActMotionPlayerState(next_mot_state);
						ActMotionPlayerState	mot_pl_state_now 	= ActLoadData.GetActMotionPlayerState((ACT_MOTION_PL_STATE)m_motion_state);
						if(mot_pl_state.m_enumPriority >= mot_pl_state_now.m_enumPriority)
						{
							// 割り込めないステートならば強制的に変更する
							CActFlyManager.ClearFlyData(ACT_CHARA_TYPE.PLAYER, m_index);
							ClearEffectPlay();
							SetActMotionState(next_mot_state);

							ActMain.m_camera.ResetAddCamera(ACT_CHARA_TYPE.PLAYER, m_index);

							m_charge_state = ACT_CHARGE_STATE.NONE;
							m_charge_pow = 0.0f;
						}
						else
						{
							SetNextMotionState(next_mot_state);
							SetCanAttackMotionState(next_mot_state);
						}
					}
					else
					{
						SetNextMotionState(next_mot_state);
						SetCanAttackMotionState(next_mot_state);
					}

					// Facing is only adjusted when the motion does not come from a cut-in skill
					// already playing and the current motion's priority is below DAMAGE.
					int skill_idx = 1;
					if(now_skill_flag == 1 && p_now_pl_skill_data.warikomi == 1)
					{
						skill_idx = 0;
					}

					ActMotionPlayerState	mot_pl_state_chk = ActLoadData.GetActMotionPlayerState((ACT_MOTION_PL_STATE)m_motion_state);
					if(mot_pl_state_chk.m_enumPriority >= ACT_PRIO_PL.DAMAGE)
					{
						skill_idx = 0;
					}

					if(skill_idx == 1)
					{
						ACT_SKILL_WAKU				tmp_now_skill_waku = ACT_SKILL_WAKU.NONE;
						int							tmp_now_skill_no = -1;
						ACT_PL_SKILL				tmp_now_pl_skill_id = ACT_PL_SKILL.WARRI_01_ATTACK01;
						ACT_SKILL_STOCK				tmp_skill_stock = ACT_SKILL_STOCK.NONE;
						GetNowSkillInfo(ref tmp_now_skill_waku, ref tmp_now_skill_no, ref tmp_now_pl_skill_id, ref tmp_skill_stock, next_mot_state);
						ActPlayerSkillData		tmp_act_pl_skill_data = ActLoadData.GetActPlayerSkillData(tmp_now_pl_skill_id);
						// force_key_rot_flag 1 faces the pad angle. Flag 2 faces the pad angle
						// when the neutral flag is 1, where GetPadRotY returns the current facing,
						// and otherwise faces opposite it: pad 30 gives 210. Other values face the
						// attack input angle, but only when no hosei target exists.
						if((int)tmp_act_pl_skill_data.force_key_rot_flag[tmp_now_skill_no] == 1)
						{
							m_rot_y = mani_attack.pad_rot_y;
						}
						else if((int)tmp_act_pl_skill_data.force_key_rot_flag[tmp_now_skill_no] == 2)
						{
							if(mani_attack.hanyou[(int)MANI_ATTACK.PAD_ROT_NUTRAL] == 1)
							{
								m_rot_y = mani_attack.pad_rot_y;
							}
							else
							{
								m_rot_y = (mani_attack.pad_rot_y + 180.0f);
							}
						}
						else if(m_tgt_hosei_chara_type == ACT_CHARA_TYPE.NONE || m_tgt_hosei_chara_idx == -1)
						{
							m_rot_y = mani_attack.rot_y;
						}
						// The model, current and target rotations are synchronised so the turn is
						// instant.
						m_model.m_rot_y = m_rot_y;
						m_tgt_rot_y = m_rot_y;
					}
				}
			}
		}
	}

	// 必殺ゲージがあるか？
	public int IsSpOk( ACT_MOTION_PL_STATE mot_state, ACT_SKILL_WAKU waku_id )
	{
		// Returns 1 if SP covers the motion's cost, else 0. Each attack costs
		// m_skill_use_sp[stock] × attack sp × GetEnagySaveRate() × sp_keigen, truncated and
		// summed. Example: 2 × 10 × 1.0 × 0.5 = 10, so m_sp 8 gives 0 and m_sp 12 gives 1. A
		// motion without attack data, or a frame without a stock slot, costs 0 and passes.
		int						set_ok = -1;

        int						set_sp = 0;
        ActMotionPlayerData		act_motion_pl	= ActLoadData.GetActMotionPlayerData(mot_state, (ACT_PL_JOB)m_job);
		
		ACT_SKILL_STOCK		skill_stock = GetWakuId2StockId(waku_id);

		// Checks every attack slot of the motion, skipping empty ones.
		for(int j=0; j<ACT_ATTACK_JOB_SET_COUNT_MAX; j++)
        {
			ACT_ATTACK_PL_JOB	at_job_id = act_motion_pl.GetAttackJobID(j);
        	if(at_job_id != ACT_ATTACK_PL_JOB.NONE)
        	{
        		ACT_ATTACK_PL			at_id = ActLoadData.GetActAttackPlayerJobData(at_job_id, (ACT_PL_JOB)m_job);
		        ActAttackData			p_act_attack = ActLoadData.GetActAttackPlayerData(at_id);
				if(p_act_attack != null)
				{
					int val = 0;
					if(skill_stock != ACT_SKILL_STOCK.NONE)
					{
						val = m_skill_use_sp[(int)skill_stock] * p_act_attack.sp;
					}
					set_ok = 0;
					set_sp += (int)(val * GetEnagySaveRate() * m_buff.sp_keigen);
				}
        	}
        }

		if(set_sp <= m_sp)
		{
			set_ok = 1;
		}

		if(set_ok == -1)
		{
			set_ok = 1;
		}

		return set_ok;
	}

	// アイテムがあるか？
	public int IsItemOk( ActPlayerSkillData pl_skill_data, ACT_SKILL_WAKU waku_id, ACT_SKILL_SET_TYPE skill_set_type )
	{
		// Returns 1 when the skill is not item-type or enough stock is left. If this stock slot is
		// already reserved in m_item_stock_idx, one unit is still waiting to be consumed in
		// SetHit, so more than one must remain. Example: a count of 1 with this slot reserved
		// gives 0, a count of 1 unreserved gives 1, and a count of 0 always gives 0.
		ACT_SKILL_STOCK	skill_stock = GetWakuId2StockId(waku_id);

		if(IsSkillItemType(pl_skill_data.skill_icon_type, ActDef.act_sim_data.skill_item_count[(int)skill_stock]) == true)
		{
			if(skill_stock != ACT_SKILL_STOCK.NONE && ActDef.act_sim_data.skill_item_count[(int)skill_stock] > 0)
			{
				// 選択済み
				if(m_item_stock_idx == (int)skill_stock)
				{
					// ※在庫残り数が1以上の場合のみ
					if(ActDef.act_sim_data.skill_item_count[(int)skill_stock] > 1)
					{
						return 1;
					}
				}
				else
				{
					// 使用したアイテムではないなら選択
					return 1;
				}
			}
		}
		else
		{
			return 1;
		}
		
		return 0;
	}

	// ターゲットが選択されているか？
	public int IsTgtOk( ActPlayerSkillData pl_skill_data )
	{
		// Skills flagged tgt_en_atk need the camera's current target to be an enemy or a boss.
		if(pl_skill_data.tgt_en_atk == 1 && ActMain.m_camera.m_target_chara_type != ACT_CHARA_TYPE.ENEMY && ActMain.m_camera.m_target_chara_type != ACT_CHARA_TYPE.ENEMY_BOSS)
		{
			return 0;
		}
		return 1;
	}

	// 枠番号からストックした番号に検索する
	public ACT_SKILL_STOCK GetWakuId2StockId( ACT_SKILL_WAKU waku_id )
	{
		// Frame 0 (MARU) always maps to SKILL_0. In TYPE_1 the other frames map to the same stock
		// index. Otherwise frame index 1 maps to SKILL_4, index 2 to SKILL_4+1, and so on,
		// matching Event_SKILL_CHANGE. NONE returns -1 cast to ACT_SKILL_STOCK.
		int							return_stock_id = -1;

		if(waku_id != ACT_SKILL_WAKU.NONE)
		{
			if(waku_id == ACT_SKILL_WAKU.MARU)
			{
				// ストック先はマルで固定
				return_stock_id = (int)ACT_SKILL_STOCK.SKILL_0;
			}
			else
			{
				if(m_skill_set_type == ACT_SKILL_SET_TYPE.TYPE_1)
				{
					return_stock_id = (int)waku_id;
				}
				else
				{
					return_stock_id = (int)waku_id + (int)ACT_SKILL_STOCK.SKILL_4 - 1;
				}
			}
		}
		return (ACT_SKILL_STOCK)return_stock_id;
	}

	public ACT_PL_SKILL GetStockId2SkillId( ACT_SKILL_STOCK stock_id )
	{
		// NONE triggers the debug break and reads stock 0 instead of indexing with it.
		if(stock_id == ACT_SKILL_STOCK.NONE)
		{
			ActDef.DEBUG_BREAK();
			stock_id = ACT_SKILL_STOCK.SKILL_0;
		}
		return m_skill_stock[(int)stock_id];
	}

	public ACT_SKILL_STOCK GetSkillID2StockID( ACT_PL_SKILL skill_id )
	{
		// Linear search that returns the first stock slot holding skill_id, or NONE when none
		// does. NONE as input triggers the debug break.
		if(skill_id == ACT_PL_SKILL.NONE)
		{
			ActDef.DEBUG_BREAK();
			return ACT_SKILL_STOCK.NONE;
		}

		for(int i=0; i<ACT_SKILL_STOCK_MAX; i++)
		{
			if(skill_id == m_skill_stock[i])
			{
				return (ACT_SKILL_STOCK)i;
			}
		}
		return ACT_SKILL_STOCK.NONE;
	}

	/// <summary>
	/// Sets motion speed, then advances the model and drops the shadow onto the ground. FORCE
	/// freezes the motion. ON freezes it except in the blown-away and down states, which keep
	/// playing. A NOSPEED status uses its rate. Otherwise speed is 1 plus the debug extra.
	/// </summary>
	public void ExecModel( FORCE_LOCK force_lock )
	{
		if(force_lock == FORCE_LOCK.FORCE)
		{
			m_model.m_motion_speed = 0.0f;
		}
		else if(force_lock == FORCE_LOCK.ON 
				&& m_motion_state != (int)ACT_MOTION_PL_STATE.FUKI_DOWN_AO
				&& m_motion_state != (int)ACT_MOTION_PL_STATE.FUKI_DOWN_UT
				&& m_motion_state != (int)ACT_MOTION_PL_STATE.FUKI_B_AO
				&& m_motion_state != (int)ACT_MOTION_PL_STATE.FUKI_B_UT
				&& m_motion_state != (int)ACT_MOTION_PL_STATE.DOWN_AO
				&& m_motion_state != (int)ACT_MOTION_PL_STATE.DOWN_UT )
		{
			m_model.m_motion_speed = 0.0f;
		}
		else if(m_st_change_time[(int)ACT_ST_SPECIAL.NOSPEED] > 0)
		{
			m_model.m_motion_speed = m_st_change_rate[(int)ACT_ST_SPECIAL.NOSPEED];
		}
		else
		{
			m_model.m_motion_speed = 1.0f + ActMain.DBGPRM.ADD_PLAYER_MOT_SPEED;
		}

		// Rotation goes through the model, which may change it during Exec, and the result is read
		// back into m_rot_y.
		m_model.m_rot_y = m_rot_y;
		m_model.Exec( m_move_speed );
		m_rot_y = m_model.m_rot_y;
		
		// 影
		m_model_shadow.m_pos = m_model.m_vec_pos;
		// 少しだけ浮かせる
		m_model_shadow.m_pos.y += 0.05f + (m_index * 0.001f);
		// The shadow height offset grows with player index: index 0 gets 0.05 and index 2 gets
		// 0.052, so each player's shadow sits at its own height.
		m_model_shadow.m_mdl.transform.position = m_model_shadow.m_pos;

		// 接地判定
		RaycastHit chk_ray;
		Vector3 v = GetNodePos(ACT_NODE.VECTOR);
		Vector3 vec_dir = new Vector3(0.0f, -1.0f, 0.0f);
		int layer_mask1 = 4096;
		// Casts a 0.1 radius sphere straight down from the VECTOR node, up to 100 units, against
		// layer mask layer_mask1. On a hit the shadow is placed on the surface found with the same
		// offset. Without a hit it stays below the model's position.
		if(Physics.SphereCast(v, 0.1f, vec_dir, out chk_ray, 100.0f, layer_mask1))
		{
			Vector3 pos = v + (vec_dir * chk_ray.distance);
			m_model_shadow.m_pos = new Vector3(m_model.m_vec_pos.x, pos.y + 0.05f + (m_index * 0.001f), m_model.m_vec_pos.z);
			m_model_shadow.m_mdl.transform.position = m_model_shadow.m_pos;
		}
	}

	/// <summary>
	/// Counts down every per-source hit timer that IsDamage checks, by one per call. Arrays hold 4
	/// player slots, the enemy and boss slots, and 2 stage slots.
	/// </summary>
	public void ExecDamage()
	{
		for(int i=0; i<4; i++) { if(m_damage_pl[i].timer > 0) { m_damage_pl[i].timer--; } }
		for(int i=0; i<ACT_ENEMY_MONSTER_MAX; i++) { if(m_damage_en[i].timer > 0) { m_damage_en[i].timer--; } }
		for(int i=0; i<ACT_ENEMY_BOSS_MONSTER_MAX; i++) { if(m_damage_enb[i].timer > 0) { m_damage_enb[i].timer--; } }
		for(int i=0; i<2; i++) { if(m_damage_stg[i].timer > 0) { m_damage_stg[i].timer--; } }

		// The down counter only survives while its timer runs. When the timer reaches 0, the
		// quick-hit count starts over.
		if(m_down_count_timer > 0)
		{
			m_down_count_timer--;
		}
		else
		{
			m_down_count = 0;
		}
	}

	/// <summary>
	/// Per-frame motion driver. It applies queued states depending on the current motion's lock
	/// flag and frame windows, advances to the data-defined follow-up when the motion ends, plays
	/// attack SEs whose frame was crossed, and ends stun, numb and sleep when their timers run out.
	/// </summary>
	public void ExeMotionState()
	{
		// 次のモーションにするか？
		ActMotionPlayerData	act_motion_pl_data = ActLoadData.GetActMotionPlayerData((ACT_MOTION_PL_STATE)m_motion_state, (ACT_PL_JOB)m_job);
		int					cancel_s	= act_motion_pl_data.GetFrameData().cancel_s;
		int					cancel_e	= act_motion_pl_data.GetFrameData().cancel_e;
		int					can_atk_s	= act_motion_pl_data.GetFrameData().can_atk_s;
		int					can_atk_e	= act_motion_pl_data.GetFrameData().can_atk_e;
		int					attack_s	= act_motion_pl_data.GetFrameData().attack_s;
		int					attack_e	= act_motion_pl_data.GetFrameData().attack_e;
		int					lock_flag	= act_motion_pl_data.GetLockData().lock_flag;
		float				frm_motion	= m_model.GetMotionFrame();
		// Unlocked motions take the queued next state straight away. It is forced when the current
		// priority is MOVE or lower, otherwise the priority check applies.
		if(lock_flag == 0)
		{
			if(m_motion_state != m_next_motion_state && m_next_motion_state != -1)
			{
				ActMotionPlayerState	mot_pl_state = ActLoadData.GetActMotionPlayerState((ACT_MOTION_PL_STATE)m_motion_state);
				if(mot_pl_state.m_enumPriority <= ACT_PRIO_PL.MOVE)
				{
					SetForceActMotionState((ACT_MOTION_PL_STATE)m_next_motion_state);
				}
				else
				{
					SetActMotionState((ACT_MOTION_PL_STATE)m_next_motion_state);
				}
			}
		}
		else if(lock_flag == 1 && m_motion_state != m_attack_motion_state && m_attack_motion_state != -1)
		{
			// 攻撃設定
			if(attack_s == -2 && attack_e == -3) { SetActMotionState((ACT_MOTION_PL_STATE)m_attack_motion_state); }
			else if(attack_s == -2               && attack_e >= 0 && frm_motion <= attack_e) { SetActMotionState((ACT_MOTION_PL_STATE)m_attack_motion_state); }
			else if(attack_e == -3               && attack_s >= 0 && frm_motion >= attack_s) { SetActMotionState((ACT_MOTION_PL_STATE)m_attack_motion_state); }
			else if(attack_s <= frm_motion && frm_motion <= attack_e && attack_s >= 0 && attack_e >= 0) { SetActMotionState((ACT_MOTION_PL_STATE)m_attack_motion_state); }
			else
			{
				// Outside the attack window, the pressed skill's first attack (combo1) may still
				// replace the motion if its priority is at least MOVE and the cancel window is
				// open.
				ActMotionPlayerState	mot_pl_state = ActLoadData.GetActMotionPlayerState((ACT_MOTION_PL_STATE)m_attack_combo1_motion_state);
				if(mot_pl_state.m_enumPriority >= ACT_PRIO_PL.MOVE)
				{
					if(cancel_s == -2 && cancel_e == -3) { SetForceActMotionState((ACT_MOTION_PL_STATE)m_attack_combo1_motion_state); }
					else if(cancel_s == -2               && cancel_e >= 0 && frm_motion <= cancel_e) { SetForceActMotionState((ACT_MOTION_PL_STATE)m_attack_combo1_motion_state); }
					else if(cancel_e == -3               && cancel_s >= 0 && frm_motion >= cancel_s) { SetForceActMotionState((ACT_MOTION_PL_STATE)m_attack_combo1_motion_state); }
					else if(cancel_s <= frm_motion && frm_motion <= cancel_e && cancel_s >= 0 && cancel_e >= 0) { SetForceActMotionState((ACT_MOTION_PL_STATE)m_attack_combo1_motion_state); }
				}
			}
		}
		else if(lock_flag == 1)
		{
			// Locked motions with no pending combo apply the queued next state only inside the
			// cancel window.
			if(m_motion_state != m_next_motion_state && m_next_motion_state != -1)
			{
				ActMotionPlayerState	mot_pl_state = ActLoadData.GetActMotionPlayerState((ACT_MOTION_PL_STATE)m_next_motion_state);
				if(mot_pl_state.m_enumPriority >= ACT_PRIO_PL.MOVE)
				{
					if(cancel_s == -2 && cancel_e == -3) { SetForceActMotionState((ACT_MOTION_PL_STATE)m_next_motion_state); }
					else if(cancel_s == -2               && cancel_e >= 0 && frm_motion <= cancel_e) { SetForceActMotionState((ACT_MOTION_PL_STATE)m_next_motion_state); }
					else if(cancel_e == -3               && cancel_s >= 0 && frm_motion >= cancel_s) { SetForceActMotionState((ACT_MOTION_PL_STATE)m_next_motion_state); }
					else if(cancel_s <= frm_motion && frm_motion <= cancel_e && cancel_s >= 0 && cancel_e >= 0) { SetForceActMotionState((ACT_MOTION_PL_STATE)m_next_motion_state); }
				}
			}
			// A can-attack candidate, set by ExecManiAttack, is forced only inside the can_atk
			// window and only if its priority is at least MOVE.
			if(m_motion_state != (int)m_can_atk_motion_state && m_can_atk_motion_state != ACT_MOTION_PL_STATE.NONE)
			{
				ActMotionPlayerState	mot_pl_state = ActLoadData.GetActMotionPlayerState(m_can_atk_motion_state);
				if(mot_pl_state.m_enumPriority >= ACT_PRIO_PL.MOVE)
				{
					if(can_atk_s == -2 && can_atk_e == -3) { SetForceActMotionState(m_can_atk_motion_state); }
					else if(can_atk_s == -2               && can_atk_e >= 0 && frm_motion <= can_atk_e) { SetForceActMotionState(m_can_atk_motion_state); }
					else if(can_atk_e == -3               && can_atk_s >= 0 && frm_motion >= can_atk_s) { SetForceActMotionState(m_can_atk_motion_state); }
					else if(can_atk_s <= frm_motion && frm_motion <= can_atk_e && can_atk_s >= 0 && can_atk_e >= 0) { SetForceActMotionState(m_can_atk_motion_state); }
				}
			}
		}

		// 次のモーションにするか？(モーション終了したならば、なんが指定がある前提です、指定がなければ今作ったモーションを使います)
		if(m_model.IsMotionEnd())
		{
			// At motion end the queued warikomi state wins. Next comes a debug override, and
			// otherwise the follow-up state from the motion table for this job.
			if(m_warikomi_motion_state != -1)
			{
				SetForceActMotionState((ACT_MOTION_PL_STATE)m_warikomi_motion_state);
				m_warikomi_motion_state = -1;
			}
			else if(ActMain.DBGPRM.MOT_PL_STATE != ACT_MOTION_PL_STATE.NONE)
			{
				SetForceActMotionState(ActMain.DBGPRM.MOT_PL_STATE);
			}
			else
			{
				ActMotionPlayerState	mot_pl_state = ActLoadData.GetActMotionPlayerState((ACT_MOTION_PL_STATE)m_motion_state);
				if(mot_pl_state != null)
				{
					SetForceActMotionState(mot_pl_state.GetNextMotionState((ACT_PL_JOB)m_job));
				}
			}
		}

		// 攻撃SE
		ActMotionPlayerData			act_motion_pl_data_now = ActLoadData.GetActMotionPlayerData((ACT_MOTION_PL_STATE)m_motion_state, (ACT_PL_JOB)m_job);
		int							frame_max = -1;
		for(int i=0; i<ACT_ATTACK_JOB_SET_COUNT_MAX; i++)
        {
			ACT_ATTACK_PL_JOB	at_job_id = act_motion_pl_data_now.GetAttackJobID(i);
        	if(at_job_id != ACT_ATTACK_PL_JOB.NONE)
        	{
        		ACT_ATTACK_PL				at_id = ActLoadData.GetActAttackPlayerJobData(at_job_id, (ACT_PL_JOB)m_job);
		        ActAttackData				p_act_attack = ActLoadData.GetActAttackPlayerData(at_id);

				if(p_act_attack != null)
				{
					// SEs use the motion frame after the transitions above, so they belong to the
					// motion now playing.
					int frame_temp = m_model.GetMotionFrame();

					// The debug SE test overwrites the attack data object returned by ActLoadData.
					// Every later use of that attack then sees the test values.
					if(ActMain.DBGPRM.SE_TEST_FLAG == true)
					{
						p_act_attack.se_id[0] = (ACT_SE_ID)ActMain.DBGPRM.SE_TEST_00;
						p_act_attack.se_id[1] = (ACT_SE_ID)ActMain.DBGPRM.SE_TEST_01;
						p_act_attack.se_id[2] = (ACT_SE_ID)ActMain.DBGPRM.SE_TEST_02;
						p_act_attack.se_id[3] = (ACT_SE_ID)ActMain.DBGPRM.SE_TEST_03;
						p_act_attack.se_id[4] = (ACT_SE_ID)ActMain.DBGPRM.SE_TEST_04;
						p_act_attack.se_id[5] = (ACT_SE_ID)ActMain.DBGPRM.SE_TEST_05;
						p_act_attack.se_id[6] = (ACT_SE_ID)ActMain.DBGPRM.SE_TEST_06;
						p_act_attack.se_id[7] = (ACT_SE_ID)ActMain.DBGPRM.SE_TEST_07;
						p_act_attack.se_frame[0] = (short)ActMain.DBGPRM.SE_TEST_FRM_00;
						p_act_attack.se_frame[1] = (short)ActMain.DBGPRM.SE_TEST_FRM_01;
						p_act_attack.se_frame[2] = (short)ActMain.DBGPRM.SE_TEST_FRM_02;
						p_act_attack.se_frame[3] = (short)ActMain.DBGPRM.SE_TEST_FRM_03;
						p_act_attack.se_frame[4] = (short)ActMain.DBGPRM.SE_TEST_FRM_04;
						p_act_attack.se_frame[5] = (short)ActMain.DBGPRM.SE_TEST_FRM_05;
						p_act_attack.se_frame[6] = (short)ActMain.DBGPRM.SE_TEST_FRM_06;
						p_act_attack.se_frame[7] = (short)ActMain.DBGPRM.SE_TEST_FRM_07;
					}
					
					// An SE fires when its frame falls after m_se_end_frame and at or before the
					// current frame. Example: m_se_end_frame 5, current 8, SE frames 7 and 5:
					// frame 7 plays and frame 5 does not. m_se_end_frame then becomes 8, so each
					// SE plays once per motion.
					for(int j=0; j<ActDef.ACT_HIT_SE_PL_ONE_MAX; j++)
					{
						if(p_act_attack.se_id[j] != ACT_SE_ID.NONE && m_se_end_frame < frame_temp)
						{
							frame_max = frame_temp;
							if(m_se_end_frame < p_act_attack.se_frame[j] && p_act_attack.se_frame[j] <= frame_max)
							{
								ActDef.SOUND_PlaySE(p_act_attack.se_id[j], m_model.m_mdl.transform.position);
							}
						}
					}
				}
			}
		}
		if(frame_max != -1)
		{
			m_se_end_frame = frame_max;
		}

		// Stun, numb and sleep start motions hold until their status timers reach 0, then play
		// their end motion.
		if(m_motion_state == (int)ACT_MOTION_PL_STATE.STUN_ST && m_st_change_time[(int)ACT_ST_SPECIAL.STUN] <= 0)
		{
			SetForceActMotionState(ACT_MOTION_PL_STATE.STUN_ED);
		}
		
		if(m_motion_state == (int)ACT_MOTION_PL_STATE.NUMB_ST && m_st_change_time[(int)ACT_ST_SPECIAL.NUMB] <= 0)
		{
			SetForceActMotionState(ACT_MOTION_PL_STATE.NUMB_ED);
		}
		
		if(m_motion_state == (int)ACT_MOTION_PL_STATE.SLEEP_ST && m_st_change_time[(int)ACT_ST_SPECIAL.SLEEP] <= 0)
		{
			SetForceActMotionState(ACT_MOTION_PL_STATE.SLEEP_ED);
		}
	}

	/// <summary>
	/// Switches motion with no priority check. CalcActMotionChangeBefore may replace the requested
	/// state. The motion is then set on the kosi or vec track, negative heights are clamped to 0,
	/// all queued states are cleared, and CalcActMotionChangeAfter runs for the new state.
	/// </summary>
	public void SetForceActMotionState( ACT_MOTION_PL_STATE mot_state )
	{
		mot_state = CalcActMotionChangeBefore( mot_state );

		m_motion_state = (int)mot_state;
		ActMotionPlayerData act_mot_pl		= ActLoadData.GetActMotionPlayerData((ACT_MOTION_PL_STATE)m_motion_state, (ACT_PL_JOB)m_job);
		if(act_mot_pl.GetLockData().kosi == 1)
		{
			m_model.SetMotionKosi( act_mot_pl.m_enumMotionID );
		}
		else
		{
			m_model.SetMotionVec( act_mot_pl.m_enumMotionID );
		}

		if(m_model.m_pos.y < 0.0f) { m_model.m_pos.y = 0.0f; }
		if(m_model.m_vec_pos.y < 0.0f) { m_model.m_vec_pos.y = 0.0f; }
		m_rot_y = m_model.m_rot_y;

		// Clearing the queues stops ExeMotionState from replaying a request made for the previous
		// motion.
		m_attack_motion_state = -1;
		m_attack_combo1_motion_state = -1;
		m_can_atk_motion_state = ACT_MOTION_PL_STATE.NONE;

		m_next_motion_state = -1;

		CalcActMotionChangeAfter();
	}
	/// <summary>
	/// Same sequence as SetForceActMotionState, but only runs when the new state's priority is at
	/// least the current one's. Equal priority replaces.
	/// </summary>
	public void SetActMotionState( ACT_MOTION_PL_STATE mot_state )
	{
		ActMotionPlayerState	mot_pl_state = ActLoadData.GetActMotionPlayerState(mot_state);
		ActMotionPlayerState	mot_pl_state_now = ActLoadData.GetActMotionPlayerState((ACT_MOTION_PL_STATE)m_motion_state);
		if(mot_pl_state.m_enumPriority >= mot_pl_state_now.m_enumPriority)
		{
			mot_state = CalcActMotionChangeBefore( mot_state );

			m_motion_state = (int)mot_state;
			ActMotionPlayerData act_mot_pl	= ActLoadData.GetActMotionPlayerData((ACT_MOTION_PL_STATE)m_motion_state, (ACT_PL_JOB)m_job);
			if(act_mot_pl.GetLockData().kosi == 1)
			{
				m_model.SetMotionKosi( act_mot_pl.m_enumMotionID );
			}
			else
			{
				m_model.SetMotionVec( act_mot_pl.m_enumMotionID );
			}

			if(m_model.m_pos.y < 0.0f) { m_model.m_pos.y = 0.0f; }
			if(m_model.m_vec_pos.y < 0.0f) { m_model.m_vec_pos.y = 0.0f; }
			m_rot_y = m_model.m_rot_y;

			m_attack_motion_state = -1;
			m_attack_combo1_motion_state = -1;
			m_can_atk_motion_state = ACT_MOTION_PL_STATE.NONE;

			m_next_motion_state = -1;

			CalcActMotionChangeAfter();
		}
	}

	/// <summary>
	/// Runs while m_motion_state still holds the state being left, and returns the state to
	/// actually enter. It handles leaving DEAD_WAIT, ends invincibility after damage and FUKI_END,
	/// resets charge after a charge end, and reroutes to status or down states. It always clears
	/// the item reservation.
	/// </summary>
	public ACT_MOTION_PL_STATE CalcActMotionChangeBefore( ACT_MOTION_PL_STATE mot_state )
	{
		if(m_motion_state == (int)ACT_MOTION_PL_STATE.DEAD_WAIT)
		{
			// Only the local player reacts to leaving DEAD_WAIT: it retargets, sends and applies a
			// DEAD_WAIT event, and reports death online when no revivals are left.
			if(m_index == ActDef.m_self_id)
			{
				// ターゲット再計算
				ActMain.CharacterTargetCalcEnemy(m_index);

				// イベント
				ActEventBase					ev_base;
				ev_base = new ActEventBase();
				ev_base.id = ACT_EVENT.DEAD_WAIT;
				ev_base.flag = ACT_EVENT_FLAG.SEND;
				ev_base.send_player_id = ActDef.m_self_id;
				ev_base.unique_id = 10; // ※変更しない

				int							size;
				System.IntPtr					mem;
				// The event payload is marshalled into an unmanaged block sized from the event
				// size table. The block is freed right after PushEvent returns.
				size = CActEventMgr.s_act_event_size_tbl[(int)ev_base.id];
				mem = System.Runtime.InteropServices.Marshal.AllocHGlobal(size);
				ActEvent_DEAD_WAIT				ev_data;
				ev_data = new ActEvent_DEAD_WAIT();
				ev_data.chara_type = ACT_CHARA_TYPE.PLAYER;
				ev_data.chara_idx = m_index;
				System.Runtime.InteropServices.Marshal.StructureToPtr(ev_data, mem, false);
				CActEventMgr.PushEvent(ev_base, mem);

				if(System.IntPtr.Zero != mem)
				{
					System.Runtime.InteropServices.Marshal.FreeHGlobal(mem);
				}
				
				// The same event is applied locally as well as being queued.
				Event_DEAD_WAIT(ev_data);
				if(ActDef.act_load_param.no_server_mode == false && ActDef.act_sim_data.revival_count[ActDef.m_self_id] <= 0)
				{
					NetActMng.SetPlayerDead();
				}
			}
		}
		else if(m_motion_state == (int)ACT_MOTION_PL_STATE.DAMAGE_AO ||
				m_motion_state == (int)ACT_MOTION_PL_STATE.DAMAGE_UT )
		{
			// Leaving a damage motion or FUKI_END sets PL_MUTEKI with time 0.0.
			SetStatusChange(ACT_STATUS_CHANGE.PL_MUTEKI, m_chara_type, 0.0f, false, 0);
			m_atk_hit_count = 0;
		}

		if(m_motion_state == (int)ACT_MOTION_PL_STATE.FUKI_END)
		{
			SetStatusChange(ACT_STATUS_CHANGE.PL_MUTEKI, m_chara_type, 0.0f, false, 0);
		}
		
		if(m_motion_state == (int)ACT_MOTION_PL_STATE.ATTACK_CHARGE_ED_1 ||
				m_motion_state == (int)ACT_MOTION_PL_STATE.ATTACK_CHARGE_ED_2 ||
				m_motion_state == (int)ACT_MOTION_PL_STATE.ATTACK_CHARGE_ED_3)
		{
			m_charge_state = ACT_CHARGE_STATE.NONE;
			m_charge_pow = 0.0f;
		}

		// When leaving a hit reaction, a pending paralysis, stun or sleep replaces the next state,
		// checked in that order.
		if(m_motion_state == (int)ACT_MOTION_PL_STATE.DAMAGE_AO ||
				m_motion_state == (int)ACT_MOTION_PL_STATE.DAMAGE_UT ||
				m_motion_state == (int)ACT_MOTION_PL_STATE.YARARE_B_UT_D ||
				m_motion_state == (int)ACT_MOTION_PL_STATE.YARARE_F_AO_D ||
				m_motion_state == (int)ACT_MOTION_PL_STATE.YARARE_F_UT_D ||
				m_motion_state == (int)ACT_MOTION_PL_STATE.YARARE_B_AO_D ||
				m_motion_state == (int)ACT_MOTION_PL_STATE.YARARE_F_DOWN_D ||
				m_motion_state == (int)ACT_MOTION_PL_STATE.YARARE_B_DOWN_D ||
				m_motion_state == (int)ACT_MOTION_PL_STATE.FUKI_B_START ||
				m_motion_state == (int)ACT_MOTION_PL_STATE.FUKI_F_START )
		{
			// 状態異常 ディレイ処理
			if(IsStParam(ACT_ST_PARAM.PARALYSIS) == true) { mot_state = ACT_MOTION_PL_STATE.NUMB_ST; }
			else if(IsStParam(ACT_ST_PARAM.STUN) == true) { mot_state = ACT_MOTION_PL_STATE.STUN_ST; }
			else if(IsStParam(ACT_ST_PARAM.SLEEP) == true) { mot_state = ACT_MOTION_PL_STATE.SLEEP_ST; }
		}

		// While paralysis, stun or sleep is active, leaving DOWN goes to DOWN_IDLE. Once none is
		// active, leaving DOWN_IDLE goes to OKI. Example: DOWN_AO while asleep gives DOWN_IDLE_AO,
		// and after waking, leaving it gives OKI_AO.
		if(IsStParam(ACT_ST_PARAM.PARALYSIS) == true || IsStParam(ACT_ST_PARAM.STUN) == true || IsStParam(ACT_ST_PARAM.SLEEP) == true)
		{
			// 状態異常 次モーション変更
			if(m_motion_state == (int)ACT_MOTION_PL_STATE.DOWN_AO) { mot_state = ACT_MOTION_PL_STATE.DOWN_IDLE_AO; }
			else if(m_motion_state == (int)ACT_MOTION_PL_STATE.DOWN_UT) { mot_state = ACT_MOTION_PL_STATE.DOWN_IDLE_UT; }
		}
		else
		{
			// ダウンモーション変更
			if(m_motion_state == (int)ACT_MOTION_PL_STATE.DOWN_IDLE_AO) { mot_state = ACT_MOTION_PL_STATE.OKI_AO; }
			else if(m_motion_state == (int)ACT_MOTION_PL_STATE.DOWN_IDLE_UT) { mot_state = ACT_MOTION_PL_STATE.OKI_UT; }
		}

		m_item_stock_idx = -1;

		return mot_state;
	}

	/// <summary>
	/// Runs after m_motion_state is set. It clears the hosei target and starts the cooldown of a
	/// non-charge skill. If the motion has a revision angle it chooses a target and turns to it.
	/// Then, for each attack slot, it issues a new attack uniq, plays effects, reserves an item,
	/// spawns flies, adds camera, resets combo state and spends SP. Last, it updates the charge
	/// state.
	/// </summary>
	public void CalcActMotionChangeAfter()
	{
		// 後処理
		m_tgt_hosei_chara_idx = -1;
		m_tgt_hosei_chara_type = ACT_CHARA_TYPE.NONE;
		m_tgt_hosei_chara_node = ACT_NODE.NONE;

		// スキルで使われたもの
		ACT_SKILL_WAKU					now_skill_waku = ACT_SKILL_WAKU.NONE;
		int								now_skill_no = -1;
		ACT_PL_SKILL					p_now_pl_skill = ACT_PL_SKILL.NONE;
		ACT_SKILL_STOCK					skill_stock = ACT_SKILL_STOCK.NONE;
		GetNowSkillInfo(ref now_skill_waku, ref now_skill_no, ref p_now_pl_skill, ref skill_stock, (ACT_MOTION_PL_STATE)m_motion_state);
		// Cooldown starts when a frame skill's motion begins. Charge skills are skipped here and
		// get their cooldown at a charge end below.
		if(now_skill_waku == ACT_SKILL_WAKU.MARU ||
				now_skill_waku == ACT_SKILL_WAKU.BATU ||
				now_skill_waku == ACT_SKILL_WAKU.SANKAKU ||
				now_skill_waku == ACT_SKILL_WAKU.SIKAKU)
		{
			ActPlayerSkillData			now_pl_skill_data = ActLoadData.GetActPlayerSkillData(p_now_pl_skill);
			if(now_pl_skill_data.charge == 0)
			{
				m_cool_down_timer[(int)now_skill_waku] = now_pl_skill_data.cool_down;
			}
		}

		//補正セット
		ActMotionPlayerData act_mot_pl_past_data = ActLoadData.GetActMotionPlayerData((ACT_MOTION_PL_STATE)m_motion_state, (ACT_PL_JOB)m_job);
		// Revision target: the target from the attack input first, otherwise the best enemy within
		// the motion's revision angle and distance.
		if(act_mot_pl_past_data.m_numRevisionAngle > 0.0f)
		{
			if(m_tgt_attack_chara_type != ACT_CHARA_TYPE.NONE && m_tgt_attack_chara_idx != -1)
			{
				m_tgt_hosei_chara_type = m_tgt_attack_chara_type;
				m_tgt_hosei_chara_idx = m_tgt_attack_chara_idx;
				m_tgt_hosei_chara_node = m_tgt_attack_chara_node;
			}
			else
			{
				GetAttackTarget( ref m_tgt_hosei_chara_type, ref m_tgt_hosei_chara_idx, ref m_tgt_hosei_chara_node,
								 act_mot_pl_past_data.m_numRevisionAngle, act_mot_pl_past_data.m_numRevisionDistance );
			}
			if(m_tgt_hosei_chara_type != ACT_CHARA_TYPE.NONE && m_tgt_hosei_chara_idx != -1)
			{
				SetAttackHoseiKaku(m_tgt_hosei_chara_type, m_tgt_hosei_chara_idx, m_tgt_hosei_chara_node, act_mot_pl_past_data.m_numRevisionAngle);
			}
		}

		// 使用したアイテムが残っているならば破棄 (前スキルで使われた可能性を考慮しています)
		if(m_item_stock_idx != -1)
		{
			// ここで使われている可能性はありません (ターゲットディスプレイから使われるため、アクションが次に切り替わったフレームでのみ検索)
			ActDef.DEBUG_BREAK();
		}

		for(int j=0; j<ACT_ATTACK_JOB_SET_COUNT_MAX; j++)
		{
			ACT_ATTACK_PL		at_id = GetPlayerActAttackPlayerId(j);
			if(at_id != ACT_ATTACK_PL.NONE)
			{
				// Every attack slot gets a new uniq value. IsDamage then treats it as a new
				// attack, and the combo arrays can tell its hits apart.
				m_attack_uniq++;
				m_attack_uniq_set[j] = m_attack_uniq;
	
				ActAttackData		p_act_attack = ActLoadData.GetActAttackPlayerData(at_id);
				for(int i=0; i<ACT_EFFECT_PLAY_PL_COUNT_MAX; i++)
				{
					if(p_act_attack.eff_play[i] != -1)
					{
						SetEffectPlay((int)p_act_attack.eff_play[i], m_chara_type, m_motion_state, m_enc, ACT_ENCH_SCALE_OFF);
					}
				}
	
				ActPlayerSkillData		act_pl_skill_data = ActLoadData.GetActPlayerSkillData(p_now_pl_skill);
	
				// Item-type skills reserve their stock slot here, and SetHit consumes it on the
				// first hit.
				if(skill_stock != ACT_SKILL_STOCK.NONE && IsSkillItemType(act_pl_skill_data.skill_icon_type, ActDef.act_sim_data.skill_item_count[(int)skill_stock]) == true)
				{
					m_item_stock_idx = (int)skill_stock;
				}
	
				for(int i=0; i<ActDef.ACT_CHARA_FLY_COUNT_MAX; i++)
				{
					m_fly_idx[i] = -1;
					if(p_act_attack.fly[i] != -1)
					{
						// フライターゲットがいないなら敵を回り込んで取得
						if(m_tgt_hosei_chara_idx == -1)
						{
							if(m_tgt_attack_chara_type != ACT_CHARA_TYPE.NONE && m_tgt_attack_chara_idx != -1)
							{
								m_tgt_hosei_chara_type = m_tgt_attack_chara_type;
								m_tgt_hosei_chara_idx = m_tgt_attack_chara_idx;
								m_tgt_hosei_chara_node = m_tgt_attack_chara_node;
							}
							else
							{
								GetAttackTarget( ref m_tgt_hosei_chara_type, ref m_tgt_hosei_chara_idx, ref m_tgt_hosei_chara_node, 360.0f, 100.0f );
							}
						}
						m_fly_idx[i] = CActFlyManager.SetFlyData(ACT_CHARA_TYPE.PLAYER, m_index, m_tgt_hosei_chara_type, m_tgt_hosei_chara_idx, p_act_attack.fly[i], m_model.m_pos, m_rot_y, (short)at_id, m_attack_uniq, m_motion_state, m_item_stock_idx, p_now_pl_skill);
					}
				}
	
				if(p_act_attack.camera_add != ACT_ADD_CAMERA.NONE)
				{
					ActMain.m_camera.SetAddCamera(p_act_attack.camera_add, p_act_attack.camera_add_wait, ACT_CHARA_TYPE.PLAYER, m_index);
				}
	
				// アクション完了
				m_ai_act_end = 1;
	
				// コンボ用
				m_combo_hit_count = 0;
				// Combo tracking restarts with this attack. GetNowSkillInfo writes the skill's
				// attack index into m_combo_rengeki_hit. The chain flag becomes 1 for the first
				// attack (index 0) or when the previous attack hit, otherwise 0. Example: attack 1
				// after a hit gives 1, and attack 1 after a miss gives 0.
				m_combo_attack_uniq = m_attack_uniq;
				m_combo_skill_waku = ACT_SKILL_WAKU.NONE;
				GetNowSkillInfo(ref m_combo_skill_waku, ref m_combo_rengeki_hit, ref m_combo_skill, ref skill_stock, (ACT_MOTION_PL_STATE)m_motion_state);
				if(m_combo_rengeki_hit == 0)
				{
					m_combo_rengeki_all = 1;
				}
				else if(m_combo_rengeki_all_ok == 1)
				{
					m_combo_rengeki_all = 1;
				}
				else
				{
					m_combo_rengeki_all = 0;
				}
				m_combo_rengeki_all_ok = 0;
	
				// SP cost is m_skill_use_sp × attack sp × sp_keigen × save rate, then clamped.
				// Example: 3 × 10 × 0.8 × 1.0 takes 24 from a gauge of 50, leaving 26.
				int set_sp = 0;
				if(skill_stock != ACT_SKILL_STOCK.NONE)
				{
					set_sp = m_skill_use_sp[(int)skill_stock] * p_act_attack.sp;
				}
				m_sp -= (set_sp * m_buff.sp_keigen * GetEnagySaveRate());
	
				// 必殺ゲージデバッグ
				if(ActMain.DBGPRM.SP_MUGEN == true)
				{
					m_sp = m_param.sp;
				}
	
				// 必殺ゲージ
				if(m_sp < 0.0f) { m_sp = 0.0f; }
				if(m_sp > m_param.sp) { m_sp = m_param.sp; }
			}
		}

		// Resetting to -1 lets SEs of the new motion play from frame 0.
		m_se_end_frame = -1;
		// The first frame whose skill has charge set to 1. Its cooldown is applied when any charge
		// end motion starts.
		ACT_SKILL_WAKU		charge_button = GetChargeButton();
		int					charge_skill_cool_down_time = 0;
		if(charge_button != ACT_SKILL_WAKU.NONE)
		{
			ActPlayerSkillData	pl_skill_data = ActLoadData.GetActPlayerSkillData(m_skill_id[(int)charge_button]);
			charge_skill_cool_down_time = pl_skill_data.cool_down;
		}

		if(m_motion_state == (int)ACT_MOTION_PL_STATE.ATTACK_CHARGE_ST)
		{
			m_charge_state = ACT_CHARGE_STATE.ST;
		}
		else if(m_motion_state == (int)ACT_MOTION_PL_STATE.ATTACK_CHARGE_LP)
		{
			m_charge_state = ACT_CHARGE_STATE.LP;
		}
		else if(m_motion_state == (int)ACT_MOTION_PL_STATE.ATTACK_CHARGE_ED_1)
		{
			m_charge_state = ACT_CHARGE_STATE.ED_1;
			if(charge_button != ACT_SKILL_WAKU.NONE)
			{
				m_cool_down_timer[(int)charge_button] = charge_skill_cool_down_time;
			}
			m_charge_pow = 0.0f;
		}
		else if(m_motion_state == (int)ACT_MOTION_PL_STATE.ATTACK_CHARGE_ED_2)
		{
			m_charge_state = ACT_CHARGE_STATE.ED_2;
			if(charge_button != ACT_SKILL_WAKU.NONE)
			{
				m_cool_down_timer[(int)charge_button] = charge_skill_cool_down_time;
			}
			m_charge_pow = 0.0f;
		}
		else if(m_motion_state == (int)ACT_MOTION_PL_STATE.ATTACK_CHARGE_ED_3)
		{
			m_charge_state = ACT_CHARGE_STATE.ED_3;
			if(charge_button != ACT_SKILL_WAKU.NONE)
			{
				m_cool_down_timer[(int)charge_button] = charge_skill_cool_down_time;
			}
			m_charge_pow = 0.0f;
		}
		else if(m_motion_state == (int)ACT_MOTION_PL_STATE.ATTACK_CHARGE_RUN)
		{
			m_charge_state = ACT_CHARGE_STATE.RUN;
		}
	}

	/// <summary>
	/// Replaces the queued next state only when the new state's priority is at least the queued
	/// one's, or when nothing is queued. It always drops the attack and combo1 candidates, so a
	/// queued next state cancels a pending combo.
	/// </summary>
	public void SetNextMotionState( ACT_MOTION_PL_STATE mot_state )
	{
		if(m_next_motion_state != -1)
		{
			ActMotionPlayerState	mot_pl_state = ActLoadData.GetActMotionPlayerState(mot_state);
			ActMotionPlayerState	mot_pl_state_now = ActLoadData.GetActMotionPlayerState((ACT_MOTION_PL_STATE)m_next_motion_state);
			if(mot_pl_state.m_enumPriority >= mot_pl_state_now.m_enumPriority)
			{
				m_next_motion_state = (int)mot_state;
			}
		}
		else
		{
			m_next_motion_state = (int)mot_state;
		}

		m_attack_motion_state = -1;
		m_attack_combo1_motion_state = -1;
	}
	public void SetForceNextMotionState( ACT_MOTION_PL_STATE mot_state )
	{
		m_next_motion_state = (int)mot_state;
	}
	/// <summary>
	/// Same priority rule for the attack candidate. SetAttackCombo1MotionState,
	/// SetCanAttackMotionState and SetWarikomiMotionState below follow it for their own slots.
	/// </summary>
	public void SetAttackMotionState( ACT_MOTION_PL_STATE mot_state )
	{
		if(m_attack_motion_state != -1)
		{
			ActMotionPlayerState	mot_pl_state = ActLoadData.GetActMotionPlayerState(mot_state);
			ActMotionPlayerState	mot_pl_state_now = ActLoadData.GetActMotionPlayerState((ACT_MOTION_PL_STATE)m_attack_motion_state);
			if(mot_pl_state.m_enumPriority >= mot_pl_state_now.m_enumPriority)
			{
				m_attack_motion_state = (int)mot_state;
			}
		}
		else
		{
			m_attack_motion_state = (int)mot_state;
		}
	}
	public void SetAttackCombo1MotionState( ACT_MOTION_PL_STATE mot_state )
	{
		if(m_attack_combo1_motion_state != -1)
		{
			ActMotionPlayerState	mot_pl_state = ActLoadData.GetActMotionPlayerState(mot_state);
			ActMotionPlayerState	mot_pl_state_now = ActLoadData.GetActMotionPlayerState((ACT_MOTION_PL_STATE)m_attack_combo1_motion_state);
			if(mot_pl_state.m_enumPriority >= mot_pl_state_now.m_enumPriority)
			{
				m_attack_combo1_motion_state = (int)mot_state;
			}
		}
		else
		{
			m_attack_combo1_motion_state = (int)mot_state;
		}
	}
	public void SetCanAttackMotionState( ACT_MOTION_PL_STATE mot_state )
	{
		if(m_can_atk_motion_state != ACT_MOTION_PL_STATE.NONE)
		{
			ActMotionPlayerState	mot_pl_state = ActLoadData.GetActMotionPlayerState(mot_state);
			ActMotionPlayerState	mot_pl_state_now = ActLoadData.GetActMotionPlayerState(m_can_atk_motion_state);
			if(mot_pl_state.m_enumPriority >= mot_pl_state_now.m_enumPriority)
			{
				m_can_atk_motion_state = mot_state;
			}
		}
		else
		{
			m_can_atk_motion_state = mot_state;
		}
	}
	public void SetWarikomiMotionState( ACT_MOTION_PL_STATE mot_state )
	{
		if(m_warikomi_motion_state != -1)
		{
			ActMotionPlayerState	mot_pl_state = ActLoadData.GetActMotionPlayerState(mot_state);
			ActMotionPlayerState	mot_pl_state_now = ActLoadData.GetActMotionPlayerState((ACT_MOTION_PL_STATE)m_warikomi_motion_state);
			if(mot_pl_state.m_enumPriority >= mot_pl_state_now.m_enumPriority)
			{
				m_warikomi_motion_state = (int)mot_state;
			}
		}
		else
		{
			m_warikomi_motion_state = (int)mot_state;
		}
	}

	/// <summary>
	/// Returns true with the attack data only when the slot holds an attack that spawns no flies.
	/// An invalid slot, an empty slot, or an attack with any fly returns false with null.
	/// </summary>
	public bool GetPlayerActAttackPlayerData( ref ActAttackData out_attack_data, int no )
	{
		bool					ret = false;
		out_attack_data = null;
		
        if(no < 0 || no >= ACT_ATTACK_JOB_SET_COUNT_MAX)
        {
        	ActDef.DEBUG_BREAK();
        	return ret;
        }
		
		ACT_ATTACK_PL			at_pl_id = GetPlayerActAttackPlayerId(no);
		if(at_pl_id != ACT_ATTACK_PL.NONE)
		{
			out_attack_data = ActLoadData.GetActAttackPlayerData(at_pl_id);
			ret = true;

			for(int i=0; i<ActDef.ACT_CHARA_FLY_COUNT_MAX; i++)
			{
				if(out_attack_data.fly[i] != -1)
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
		return ret;
	}

	/// <summary>
	/// Maps an attack slot of the current motion to the player attack id for this job, or NONE.
	/// Slots outside 0 to ACT_ATTACK_JOB_SET_COUNT_MAX-1 trigger the debug break.
	/// </summary>
	public ACT_ATTACK_PL GetPlayerActAttackPlayerId( int no )
	{
        if(no < 0 || no >= ACT_ATTACK_JOB_SET_COUNT_MAX)
        {
        	ActDef.DEBUG_BREAK();
        	return ACT_ATTACK_PL.NONE;
        }

        ActMotionPlayerData		act_motion_pl_data = ActLoadData.GetActMotionPlayerData((ACT_MOTION_PL_STATE)m_motion_state, (ACT_PL_JOB)m_job);
        ACT_ATTACK_PL_JOB		at_job_id = act_motion_pl_data.GetAttackJobID(no);
        if(at_job_id != ACT_ATTACK_PL_JOB.NONE)
        {
			return ActLoadData.GetActAttackPlayerJobData(at_job_id, (ACT_PL_JOB)m_job);
        }
        return ACT_ATTACK_PL.NONE;
	}

	/// <summary>
	/// Resolves named nodes. Body nodes come from m_model, and weapon tip and enchant nodes come
	/// from the weapon models. GLOBAL is the origin. A missing weapon model or an unknown node
	/// triggers the debug break and returns Vector3.zero.
	/// </summary>
	public override Vector3 GetNodePos( ACT_NODE act_node_id )
	{
		Vector3					ret_pos = Vector3.zero;
		switch(act_node_id)
		{
		case ACT_NODE.GLOBAL:
			ret_pos = Vector3.zero;
			break;
		case ACT_NODE.KAO:
			ret_pos = m_model.GetNodePos(act_node_id);
			break;
		case ACT_NODE.KOSI:
			ret_pos = m_model.GetNodePos(act_node_id);
			break;
		case ACT_NODE.VECTOR:
			ret_pos = m_model.GetNodePos(act_node_id);
			break;
		case ACT_NODE.BUKI_L_TOP:
			if(m_buki_l.m_mdl != null)
			{
				ret_pos = m_buki_l.GetNodePos(ACT_NODE.MODEL_BUKI_TOP);
			}
			else
			{
				ActDef.DEBUG_BREAK();
			}
			break;
		case ACT_NODE.BUKI_R_TOP:
			if(m_buki_r.m_mdl != null)
			{
				ret_pos = m_buki_r.GetNodePos(ACT_NODE.MODEL_BUKI_TOP);
			}
			else
			{
				ActDef.DEBUG_BREAK();
			}
			break;
		case ACT_NODE.TE_L:
			ret_pos = m_model.GetNodePos(act_node_id);
			break;
		case ACT_NODE.TE_R:
			ret_pos = m_model.GetNodePos(act_node_id);
			break;
		case ACT_NODE.ASI_L:
			ret_pos = m_model.GetNodePos(act_node_id);
			break;
		case ACT_NODE.ASI_R:
			ret_pos = m_model.GetNodePos(act_node_id);
			break;
		case ACT_NODE.ENCH_EFF_L:
			if(m_buki_l.m_mdl != null)
			{
				ret_pos = m_buki_l.GetNodePos(act_node_id);
			}
			else
			{
				ActDef.DEBUG_BREAK();
			}
			break;
		case ACT_NODE.ENCH_EFF_R:
			if(m_buki_r.m_mdl != null)
			{
				ret_pos = m_buki_r.GetNodePos(act_node_id);
			}
			else
			{
				ActDef.DEBUG_BREAK();
			}
			break;
		case ACT_NODE.FOLLOW_EFF:
			ret_pos = m_model.GetNodePos(act_node_id);
			break;
		case ACT_NODE.HARA:
			ret_pos = m_model.GetNodePos(act_node_id);
			break;
		default:
			ActDef.DEBUG_BREAK();
			break;
		}
		return ret_pos;
	}

	/// <summary>
	/// Rotation counterpart of GetNodePos. It uses the same node routing and returns identity
	/// wherever GetNodePos returns zero.
	/// </summary>
	public override Quaternion GetNodeRotation( ACT_NODE act_node_id )
	{
		Quaternion					ret_quat = Quaternion.identity;
		switch(act_node_id)
		{
		case ACT_NODE.GLOBAL:
			ret_quat = Quaternion.identity;
			break;
		case ACT_NODE.KAO:
			ret_quat = m_model.GetNodeRotation(act_node_id);
			break;
		case ACT_NODE.KOSI:
			ret_quat = m_model.GetNodeRotation(act_node_id);
			break;
		case ACT_NODE.VECTOR:
			ret_quat = m_model.GetNodeRotation(act_node_id);
			break;
		case ACT_NODE.BUKI_L_TOP:
			if(m_buki_l.m_mdl != null)
			{
				ret_quat = m_buki_l.GetNodeRotation(ACT_NODE.MODEL_BUKI_TOP);
			}
			else
			{
				ActDef.DEBUG_BREAK();
			}
			break;
		case ACT_NODE.BUKI_R_TOP:
			if(m_buki_r.m_mdl != null)
			{
				ret_quat = m_buki_r.GetNodeRotation(ACT_NODE.MODEL_BUKI_TOP);
			}
			else
			{
				ActDef.DEBUG_BREAK();
			}
			break;
		case ACT_NODE.TE_L:
			ret_quat = m_model.GetNodeRotation(act_node_id);
			break;
		case ACT_NODE.TE_R:
			ret_quat = m_model.GetNodeRotation(act_node_id);
			break;
		case ACT_NODE.ASI_L:
			ret_quat = m_model.GetNodeRotation(act_node_id);
			break;
		case ACT_NODE.ASI_R:
			ret_quat = m_model.GetNodeRotation(act_node_id);
			break;
		case ACT_NODE.ENCH_EFF_L:
			if(m_buki_l.m_mdl != null)
			{
				ret_quat = m_buki_l.GetNodeRotation(act_node_id);
			}
			else
			{
				ActDef.DEBUG_BREAK();
			}
			break;
		case ACT_NODE.ENCH_EFF_R:
			if(m_buki_r.m_mdl != null)
			{
				ret_quat = m_buki_r.GetNodeRotation(act_node_id);
			}
			else
			{
				ActDef.DEBUG_BREAK();
			}
			break;
		case ACT_NODE.FOLLOW_EFF:
			ret_quat = m_model.GetNodeRotation(act_node_id);
			break;
		case ACT_NODE.HARA:
			ret_quat = m_model.GetNodeRotation(act_node_id);
			break;
		default:
			ActDef.DEBUG_BREAK();
			break;
		}
		return ret_quat;
	}

	// ダメージセット
	public void SetHit( ACT_CHARA_TYPE chara_type, int en_idx, ActAttackData attack_data, ActAttackHitData hit_data, ACT_DAMAGE_TYPE damage_type )
	{
		// The local player with a camera target keeps its recorded last hit source. Every other
		// case records this hit's target.
		if(ActMain.m_camera.m_target_chara != null && m_index == ActDef.m_self_id)
		{
		}
		else
		{
			m_last_ch_type = chara_type;
			m_last_en_idx = en_idx;
		}

		switch(chara_type)
		{
		case ACT_CHARA_TYPE.ENEMY:
			// Stamps the hit enemy or boss with the current combo uniq, which CalcComboSkillHit
			// later counts.
			this.m_combo_hit_enemy[en_idx] = m_combo_attack_uniq;
			break;
		case ACT_CHARA_TYPE.ENEMY_BOSS:
			this.m_combo_hit_boss[en_idx] = m_combo_attack_uniq;
			break;
		default:
			break;
		}

		if(m_item_stock_idx != -1)
		{
			ACT_PL_SKILL		skill_id = GetStockId2SkillId((ACT_SKILL_STOCK)m_item_stock_idx);
			// Every stock slot holding the reserved skill loses one unit, never going below 0.
			// Online, an ITEM-type slot also reports the use to the server. The reservation is
			// then cleared, so only the first hit consumes.
			for(int i=0; i<ACT_SKILL_STOCK_MAX; i++)
			{
				if(skill_id == m_skill_stock[i])
				{
					ActDef.act_sim_data.skill_item_count[i]--;
					if(ActDef.act_sim_data.skill_item_count[i] < 0)
					{
						ActDef.act_sim_data.skill_item_count[i] = 0;
					}
				}
			}

			// アイテム使用
			if(ActDef.act_load_param.no_server_mode == false && ActDef.act_load_param.player[m_index].skill_type[m_item_stock_idx] == ACT_SKILL_TYPE.ITEM)
			{
				// アイテム情報を減らす
				NetActMng.UsetItem(ActDef.act_load_param.player[m_index].skill_server_id[m_item_stock_idx]);
			}

			m_item_stock_idx = -1;
		}
	}

	public void CalcComboSkillHit( ACT_DAMAGE_TYPE damage_type )
	{
		// Counts enemies and bosses stamped with the current combo uniq. The count stays 0 when
		// this hit was guarded (GUARD or GUARD_KEIL). Any counted hit keeps the chain alive for
		// the next attack. The skill's combo_st_type then decides which completion sentinel to
		// set.
		ActPlayerSkillData			act_pl_skill = ActLoadData.GetActPlayerSkillData(this.m_combo_skill);
		
		// ヒットした数カウント
		int hit_count = 0;
		for(int i=0; i<ActDef.ACT_ENEMY_MONSTER_MAX; i++)
		{
			if(this.m_combo_hit_enemy[i] == m_combo_attack_uniq)
			{
				if(damage_type != ACT_DAMAGE_TYPE.GUARD && damage_type != ACT_DAMAGE_TYPE.GUARD_KEIL)
				{
					hit_count++;
				}
			}
		}
		for(int i=0; i<ActDef.ACT_ENEMY_BOSS_MONSTER_MAX; i++)
		{
			if(this.m_combo_hit_boss[i] == m_combo_attack_uniq)
			{
				if(damage_type != ACT_DAMAGE_TYPE.GUARD && damage_type != ACT_DAMAGE_TYPE.GUARD_KEIL)
				{
					hit_count++;
				}
			}
		}

		if(hit_count > 0)
		{
			m_combo_rengeki_all_ok = 1;
		}

		// HIT_COUNT: completes when the enemies hit by this attack reach combo_st_val. Example: a
		// value of 3 with three stamped enemies sets ACT_COMBO_HIT_COUNT_END.
		if(act_pl_skill.combo_st_type == ACT_COMBO_ST_TYPE.HIT_COUNT)
		{	
			if(m_combo_hit_count != ACT_COMBO_HIT_COUNT_END && hit_count >= act_pl_skill.combo_st_val)
			{
				m_combo_hit_count = ACT_COMBO_HIT_COUNT_END;
			}
		}
		else if(act_pl_skill.combo_st_type == ACT_COMBO_ST_TYPE.RENGEKI_HIT)
		{
			// RENGEKI_HIT: completes on an unguarded hit by the attack whose index is
			// combo_st_val-1. A value of 3 needs the third attack, index 2.
			if(m_combo_rengeki_hit != ACT_COMBO_RENGEKI_HIT_END && m_combo_rengeki_hit == act_pl_skill.combo_st_val-1 && damage_type != ACT_DAMAGE_TYPE.GUARD && damage_type != ACT_DAMAGE_TYPE.GUARD_KEIL)
			{
				m_combo_rengeki_hit = ACT_COMBO_RENGEKI_HIT_END;
			}
		}
		else if(act_pl_skill.combo_st_type == ACT_COMBO_ST_TYPE.RENGEKI_ALL_HIT)
		{
			// RENGEKI_ALL_HIT: as RENGEKI_HIT, but every earlier attack in the chain must have
			// hit, meaning the chain flag is still 1.
			if(m_combo_rengeki_all != ACT_COMBO_RENGEKI_ALL_END && m_combo_rengeki_all == 1 && m_combo_rengeki_hit == act_pl_skill.combo_st_val-1 && damage_type != ACT_DAMAGE_TYPE.GUARD && damage_type != ACT_DAMAGE_TYPE.GUARD_KEIL)
			{
				m_combo_rengeki_all = ACT_COMBO_RENGEKI_ALL_END;
			}
		}
	}

	/// <summary>
	/// Decides whether a hit may damage this player. Invincibility comes first, from motion muteki
	/// frames, SELFAID status, zero HP, the boss-death flag, m_muteki_flag and debug. A NOTHING hit
	/// clears only the frame and SELFAID parts. Then, per source slot, a new attack uniq passes
	/// once that slot's timer is 0, and a repeated uniq passes while its count is below the
	/// attack's hit_count and the timer is 0.
	/// </summary>
	public bool IsDamage( ACT_CHARA_TYPE chara_type, int ch_idx, int attack_uniq, int at_id, ActAttackHitData hit_data )
	{
		bool ok = false;

		// ダメージ処理
		ActMotionPlayerData		act_motion_pl_data = ActLoadData.GetActMotionPlayerData((ACT_MOTION_PL_STATE)m_motion_state, (ACT_PL_JOB)m_job);
		int						force_muteki_s = act_motion_pl_data.GetFrameData().muteki_s;
		int						force_muteki_e = act_motion_pl_data.GetFrameData().muteki_e;

		bool					force_muteki_flag = false;
		float					frm_motion = m_model.GetMotionFrame();
		if(force_muteki_s == -2 && force_muteki_e == -3) { force_muteki_flag = true; }
		else if(force_muteki_s == -2               && force_muteki_e >= 0 && frm_motion <= force_muteki_e) { force_muteki_flag = true; }
		else if(force_muteki_e == -3               && force_muteki_s >= 0 && frm_motion >= force_muteki_s) { force_muteki_flag = true; }
		else if(force_muteki_s <= frm_motion && frm_motion <= force_muteki_e && force_muteki_s >= 0 && force_muteki_e >= 0) { force_muteki_flag = true; }

		// 状態異常によるムテキチェック
		if(m_st_change_time[(int)ACT_ST_SPECIAL.SELFAID] > 0) { force_muteki_flag = true; }

		// Runs after the frame and SELFAID checks but before the others, so a NOTHING hit still
		// respects zero HP, the boss-death flag, m_muteki_flag and debug invincibility.
		if(hit_data != null && (int)hit_data.damage_hit == (int)ACT_A_HIT.NOTHING) { force_muteki_flag = false; }
		if(m_hp <= 0) { force_muteki_flag = true; }
		if(ActMain.m_boss_dead_muteki == true) { force_muteki_flag = true; }
		if(m_muteki_flag == true) { force_muteki_flag = true; }
		if(ActMain.DBGPRM.DEBUG_PLAYER_MUTEKI == 1) { force_muteki_flag = true; }

		// Recovery attacks skip the timer wait for a new attack from players, enemies and bosses.
		// For STAGE and MY_PLAYER the flag joins the uniq test instead, so the timer still has to
		// be 0.
		bool					force_muteki_flag_reco = (hit_data != null && (int)hit_data.at_damage_type == (int)ACT_AT_DAMAGE.RECOVER);
		if(force_muteki_flag == false)
		{
			switch(chara_type)
			{
			case ACT_CHARA_TYPE.PLAYER:
		        ActAttackData			player_attack_data = ActLoadData.GetActAttackPlayerData((ACT_ATTACK_PL)at_id);
		        if(m_damage_pl[ch_idx].attack_uniq != attack_uniq)
			    {
			    	if(m_damage_pl[ch_idx].timer <= 0 || force_muteki_flag_reco == true)
			    	{
						ok = true;
		        	}
		        }
		        else
		        {
				    // Example: same uniq, count 1, hit_count 3, timer 0 passes. Count 3 fails
				    // until a different attack arrives.
				    if(m_damage_pl[ch_idx].count < player_attack_data.hit_count && m_damage_pl[ch_idx].timer <= 0)
				    {
						ok = true;
			        }
		        }
				break;
			case ACT_CHARA_TYPE.ENEMY:
		        ActAttackData			enemy_attack_data = ActLoadData.GetActAttackEnemyData((ACT_ATTACK_EN)at_id);
		        if(m_damage_en[ch_idx].attack_uniq != attack_uniq)
			    {
			    	if(m_damage_en[ch_idx].timer <= 0 || force_muteki_flag_reco == true)
			    	{
						ok = true;
		        	}
		        }
		        else
		        {
				    if(m_damage_en[ch_idx].count < enemy_attack_data.hit_count && m_damage_en[ch_idx].timer <= 0)
				    {
						ok = true;
			        }
		        }
				break;
			case ACT_CHARA_TYPE.ENEMY_BOSS:
		        ActAttackData			enemy_boss_attack_data = ActLoadData.GetActAttackEnemyBossData((ACT_ATTACK_ENB)at_id);
		        if(m_damage_enb[ch_idx].attack_uniq != attack_uniq)
			    {
			    	if(m_damage_enb[ch_idx].timer <= 0 || force_muteki_flag_reco == true)
			    	{
						ok = true;
		        	}
		        }
		        else
		        {
				    if(m_damage_enb[ch_idx].count < enemy_boss_attack_data.hit_count && m_damage_enb[ch_idx].timer <= 0)
				    {
						ok = true;
			        }
		        }
				break;
			case ACT_CHARA_TYPE.STAGE:
		        // Stage hazards use the enemy attack table.
		        ActAttackData			stage_attack_data = ActLoadData.GetActAttackEnemyData((ACT_ATTACK_EN)at_id);
		        if(m_damage_stg[ch_idx].attack_uniq != attack_uniq || force_muteki_flag_reco == true)
			    {
			    	if(m_damage_stg[ch_idx].timer <= 0)
			    	{
						ok = true;
		        	}
		        }
		        else
		        {
				    if(m_damage_stg[ch_idx].count < stage_attack_data.hit_count && m_damage_stg[ch_idx].timer <= 0)
				    {
						ok = true;
			        }
		        }
				break;
			case ACT_CHARA_TYPE.MY_PLAYER:
		        ActAttackData			my_player_attack_data = ActLoadData.GetActAttackPlayerData((ACT_ATTACK_PL)at_id);
		        if(m_damage_my.attack_uniq != attack_uniq || force_muteki_flag_reco == true)
			    {
			    	if(m_damage_my.timer <= 0)
			    	{
						ok = true;
		        	}
		        }
		        else
		        {
				    if(m_damage_my.count < my_player_attack_data.hit_count && m_damage_my.timer <= 0)
				    {
						ok = true;
			        }
		        }
				break;
			default:
				ActDef.DEBUG_BREAK();
				break;
			}
		}
		return ok;
	}
	/// <summary>
	/// Typed wrappers that pick the source kind from the attack enum type. They are used by callers
	/// that hold player, enemy or boss attack ids.
	/// </summary>
	public bool IsDamage( int _index_character, int _num_unique_attack, ACT_ATTACK_PL _enum_attack, ActAttackHitData _attack_hit_data )
	{
		return IsDamage(ACT_CHARA_TYPE.PLAYER, _index_character, _num_unique_attack, (int)_enum_attack, _attack_hit_data);
	}
	public bool IsDamage( int _index_character, int _num_unique_attack, ACT_ATTACK_EN _enum_attack, ActAttackHitData _attack_hit_data )
	{
		return IsDamage(ACT_CHARA_TYPE.ENEMY, _index_character, _num_unique_attack, (int)_enum_attack, _attack_hit_data);
	}
	public bool IsDamage( int _index_character, int _num_unique_attack, ACT_ATTACK_ENB _enum_attack, ActAttackHitData _attack_hit_data )
	{
		return IsDamage(ACT_CHARA_TYPE.ENEMY_BOSS, _index_character, _num_unique_attack, (int)_enum_attack, _attack_hit_data);
	}

	// ダメージセット
	public void SetDamage( ref ACT_DAMAGE_TYPE out_damage_type, ACT_CHARA_TYPE chara_type, int ch_idx, int at_id, int hit_id, int at_uniq, float rot_y, bool force_zero, ACT_SKILL_WAKU skill_waku, ACT_PL_SKILL skill_id )
	{
		// Builds a DAMAGE event for a hit on this player. Guard and front/back come from the
		// facing against the knockback angle. Damage is worked out by CalcDamagePoint with the
		// attacker's stats for its source kind, and ten status values are scaled by the attacker's
		// skill. The event is applied locally through Event_DAMAGE, then pushed.
		ActEventBase			ev_base;
		ev_base = new ActEventBase();
		ev_base.id = ACT_EVENT.DAMAGE;
		ev_base.flag = ACT_EVENT_FLAG.SEND;
		ev_base.send_player_id = ActDef.m_self_id;
		ev_base.unique_id = 10; // ※変更しない

		int						size;
		System.IntPtr				mem;
		size = CActEventMgr.s_act_event_size_tbl[(int)ev_base.id];
		mem = System.Runtime.InteropServices.Marshal.AllocHGlobal( size );
		ActEvent_DAMAGE			ev_data;
		ev_data = new ActEvent_DAMAGE();
		ev_data.chara_type = ACT_CHARA_TYPE.PLAYER;
		ev_data.chara_idx = m_index;
		ev_data.damage_chara_type = chara_type;
		ev_data.damage_chara_idx = ch_idx;
		ev_data.attack_uniq = at_uniq;
		ev_data.attack_char_id = at_id;
		ev_data.attack_hit_id = hit_id;
		ev_data.hukitobi_rot_y = rot_y;
		ev_data.force_zero = force_zero;
		ev_data.enchant_hit = ACT_BUKI_ENC.NONE;
		// Guard type and front/back use this player's facing at the moment of the hit, not at the
		// time the event is later processed.
		ev_data.guard_type = IsGuard(this.m_rot_y, ev_data.hukitobi_rot_y);
		ev_data.fb_type = GetFrontBackType(this.m_rot_y, ev_data.hukitobi_rot_y);
		ev_data.damage_type = ACT_DAMAGE_TYPE.NORMAL;
		ev_data.s_armor = IsArmor();

		ActAttackHitData		attack_hit_data = GetActAttackHitData(chara_type, ev_data.attack_hit_id);

		// Bust rate starts at 1.0. Player attackers add their base rate for frame MARU and their
		// extra rate for the other three frames.
		float					buck_rate = 1.0f;
		ActDamageCalcDfData		df_data = new ActDamageCalcDfData();
		df_data.param = m_param;
		df_data.buff_data = m_buff;
		df_data.slot_data = m_slot_data;

		// Passed as false to every CalcStParam call below.
		bool					force_st_down_param = false;
		ev_data.skill_id = ACT_PL_SKILL.NONE;
		switch(chara_type)
		{
		case ACT_CHARA_TYPE.PLAYER:
			// Player attackers roll enchant and drain at this point, so the event carries the
			// result.
			ev_data.enchant_hit = ActMain.m_player[ch_idx].CalcEnchantDamage();
			ev_data.buki_enc = ActMain.m_player[ch_idx].m_enc;
			ev_data.drain =  (byte)ActMain.m_player[ch_idx].CalcDrainDanage();

			if(skill_waku == ACT_SKILL_WAKU.MARU)
			{
				buck_rate = buck_rate + ActMain.m_player[ch_idx].AddBaseBustRate();
			}
			else if(skill_waku == ACT_SKILL_WAKU.BATU || skill_waku == ACT_SKILL_WAKU.SANKAKU || skill_waku == ACT_SKILL_WAKU.SIKAKU)
			{
				buck_rate = buck_rate + ActMain.m_player[ch_idx].AddExtraBustRate();
			}

			ActDamageCalcAtData		player_at_data = new ActDamageCalcAtData();
			player_at_data.param = ActMain.m_player[ch_idx].m_param;
			player_at_data.buff_data = ActMain.m_player[ch_idx].m_buff;
			player_at_data.slot_data = ActMain.m_player[ch_idx].m_slot_data;
			player_at_data.hit_data = attack_hit_data;
			player_at_data.bust_rate = buck_rate;
			player_at_data.fb_type = ev_data.fb_type;
			player_at_data.hit_chara_type = chara_type;
			player_at_data.family = ACT_EN_FAMILY.PLAYER;
			player_at_data.hp_rcv = ActDef.act_load_param.player[ch_idx].hp_rcv;
			player_at_data.hit_id = hit_id;
			player_at_data.hp_auto = ActDef.act_load_param.player[ch_idx].hp_auto;
			// Skill-specific damage inputs are only filled when the attack came from a skill. The
			// stock slot is found in the attacker's own tables.
			if(skill_id != ACT_PL_SKILL.NONE)
			{
				ActPlayerSkillData		act_pl_skill = ActLoadData.GetActPlayerSkillData(skill_id);
				ACT_SKILL_STOCK				skill_stock = ActMain.m_player[ch_idx].GetSkillID2StockID(skill_id);
				ev_data.skill_id = skill_id;
				player_at_data.skill_change_tgt = act_pl_skill.skill_change_tgt;
				player_at_data.skill_num_type = ActMain.m_player[ch_idx].m_skill_num_type[(int)skill_stock];
				player_at_data.skill_effect = ActMain.m_player[ch_idx].m_skill_effect[(int)skill_stock];
			}
			
			CalcDamagePoint(ref ev_data.damage_type, ref ev_data.damage, ref ev_data.damage_rand, player_at_data, df_data);
			break;

		case ACT_CHARA_TYPE.ENEMY:
			ActDamageCalcAtData		enemy_at_data = new ActDamageCalcAtData();
			enemy_at_data.param = ActMain.m_enemy[ch_idx].m_param;
			enemy_at_data.buff_data = ActMain.m_enemy[ch_idx].m_buff;
			enemy_at_data.slot_data = ActMain.m_enemy[ch_idx].m_slot_data;
			enemy_at_data.hit_data = attack_hit_data;
			enemy_at_data.bust_rate = buck_rate;
			enemy_at_data.fb_type = ev_data.fb_type;
			enemy_at_data.hit_chara_type = chara_type;
			enemy_at_data.family = ACT_EN_FAMILY.PLAYER;
			enemy_at_data.skill_change_tgt = ACT_SKILL_CHANGE_TGT.NONE;
			enemy_at_data.skill_num_type = ACT_SKILL_NUM_TYPE.SEISUU;
			enemy_at_data.skill_effect = 0;
			enemy_at_data.hp_rcv = 0;
			enemy_at_data.hit_id = hit_id;
			enemy_at_data.hp_auto = 0;
			
			CalcDamagePoint(ref ev_data.damage_type, ref ev_data.damage, ref ev_data.damage_rand, enemy_at_data, df_data);
			break;
		case ACT_CHARA_TYPE.ENEMY_BOSS:
			ActDamageCalcAtData		enemy_boss_data = new ActDamageCalcAtData();
			enemy_boss_data.param = ActMain.m_boss[ch_idx].m_param;
			enemy_boss_data.buff_data = ActMain.m_boss[ch_idx].m_buff;
			enemy_boss_data.slot_data = ActMain.m_boss[ch_idx].m_slot_data;
			enemy_boss_data.hit_data = attack_hit_data;
			enemy_boss_data.bust_rate = buck_rate;
			enemy_boss_data.fb_type = ev_data.fb_type;
			enemy_boss_data.hit_chara_type = chara_type;
			enemy_boss_data.family = ACT_EN_FAMILY.PLAYER;
			enemy_boss_data.skill_change_tgt = ACT_SKILL_CHANGE_TGT.NONE;
			enemy_boss_data.skill_num_type = ACT_SKILL_NUM_TYPE.SEISUU;
			enemy_boss_data.skill_effect = 0;
			enemy_boss_data.hp_rcv = 0;
			enemy_boss_data.hit_id = hit_id;
			enemy_boss_data.hp_auto = 0;
			
			CalcDamagePoint(ref ev_data.damage_type, ref ev_data.damage, ref ev_data.damage_rand, enemy_boss_data, df_data);
			break;
		// Stage hits skip CalcDamagePoint, so the damage fields keep the values given at
		// construction.
		case ACT_CHARA_TYPE.STAGE:
			break;

		case ACT_CHARA_TYPE.MY_PLAYER:
			ActDamageCalcAtData		my_player_data = new ActDamageCalcAtData();
			my_player_data.param = ActMain.m_player[ch_idx].m_param;
			my_player_data.buff_data = ActMain.m_player[ch_idx].m_buff;
			my_player_data.slot_data = ActMain.m_player[ch_idx].m_slot_data;
			my_player_data.hit_data = attack_hit_data;
			my_player_data.bust_rate = buck_rate;
			my_player_data.fb_type = ev_data.fb_type;
			my_player_data.hit_chara_type = chara_type;
			my_player_data.family = ACT_EN_FAMILY.PLAYER;
			my_player_data.skill_change_tgt = ACT_SKILL_CHANGE_TGT.NONE;
			my_player_data.skill_num_type = ACT_SKILL_NUM_TYPE.SEISUU;
			my_player_data.skill_effect = 0;
			my_player_data.hp_rcv = 0;
			my_player_data.hit_id = hit_id;
			my_player_data.hp_auto = ActDef.act_load_param.player[ch_idx].hp_auto;
			
			CalcDamagePoint(ref ev_data.damage_type, ref ev_data.damage, ref ev_data.damage_rand, my_player_data, df_data);
			break;
		}

		// スキルフラグの反映率(味方の数値が5割り増しになっても、敵の攻撃で5割り増しになったりはしません)
		float[] skill_chage = new float[10];
		// One rate per status, indexed in ACT_ST_PARAM order from stagger to curse. A rate of 1.0
		// leaves the raw value unchanged.
		for(int i=0; i<10; i++)
		{
			skill_chage[i] = 1.0f;
		}

		if(ev_data.damage_chara_type == ACT_CHARA_TYPE.PLAYER && ev_data.damage_chara_idx >= 0 && ev_data.skill_id >= 0)
		{
			ACT_SKILL_STOCK				skill_stock = ActMain.m_player[ev_data.damage_chara_idx].GetSkillID2StockID(ev_data.skill_id);
			ACT_SKILL_NUM_TYPE			skill_num_type = ActMain.m_player[ev_data.damage_chara_idx].m_skill_num_type[(int)skill_stock];
			int							skill_effect = 100;

			ACT_PL_SKILL				pl_skill_id = ActMain.m_player[ev_data.damage_chara_idx].GetStockId2SkillId(skill_stock);
			ActPlayerSkillData			p_pl_skill_data = ActLoadData.GetActPlayerSkillData(pl_skill_id);

			skill_effect = ActMain.m_player[ev_data.damage_chara_idx].m_skill_effect[(int)skill_stock];
			
			for(int i=0; i<10; i++)
			{
				skill_chage[i] = CalcSkillChangeStParamRate((ACT_ST_PARAM)i, p_pl_skill_data.skill_change_tgt, skill_num_type, skill_effect);
			}
		}
		// Each status is CalcStParam applied to the raw attack value times the skill rate,
		// truncated to int. Example: raw 40 with a rate of 1.5 gives 60. Armor is passed through.
		ev_data.st_param_stagger	= CalcStParam(ACT_ST_PARAM.STAGGER,		(int)(CalcAttackStParamVal(m_chara_type, ACT_ST_PARAM.STAGGER,		ev_data.damage_chara_type, ev_data.damage_chara_idx, attack_hit_data) * skill_chage[0]),	ev_data.s_armor, force_st_down_param);
		ev_data.st_param_poison		= CalcStParam(ACT_ST_PARAM.POISON,		(int)(CalcAttackStParamVal(m_chara_type, ACT_ST_PARAM.POISON,		ev_data.damage_chara_type, ev_data.damage_chara_idx, attack_hit_data) * skill_chage[1]),	ev_data.s_armor, force_st_down_param);
		ev_data.st_param_flinch		= CalcStParam(ACT_ST_PARAM.FLINCH,		(int)(CalcAttackStParamVal(m_chara_type, ACT_ST_PARAM.FLINCH,		ev_data.damage_chara_type, ev_data.damage_chara_idx, attack_hit_data) * skill_chage[2]),	ev_data.s_armor, force_st_down_param);
		ev_data.st_param_paralysis	= CalcStParam(ACT_ST_PARAM.PARALYSIS,	(int)(CalcAttackStParamVal(m_chara_type, ACT_ST_PARAM.PARALYSIS,	ev_data.damage_chara_type, ev_data.damage_chara_idx, attack_hit_data) * skill_chage[3]),	ev_data.s_armor, force_st_down_param);
		ev_data.st_param_freeze		= CalcStParam(ACT_ST_PARAM.FREEZE,		(int)(CalcAttackStParamVal(m_chara_type, ACT_ST_PARAM.FREEZE,		ev_data.damage_chara_type, ev_data.damage_chara_idx, attack_hit_data) * skill_chage[4]),	ev_data.s_armor, force_st_down_param);
		ev_data.st_param_stun		= CalcStParam(ACT_ST_PARAM.STUN,		(int)(CalcAttackStParamVal(m_chara_type, ACT_ST_PARAM.STUN,			ev_data.damage_chara_type, ev_data.damage_chara_idx, attack_hit_data) * skill_chage[5]),	ev_data.s_armor, force_st_down_param);
		ev_data.st_param_sleep		= CalcStParam(ACT_ST_PARAM.SLEEP,		(int)(CalcAttackStParamVal(m_chara_type, ACT_ST_PARAM.SLEEP,		ev_data.damage_chara_type, ev_data.damage_chara_idx, attack_hit_data) * skill_chage[6]),	ev_data.s_armor, force_st_down_param);
		ev_data.st_param_burn		= CalcStParam(ACT_ST_PARAM.BURN,		(int)(CalcAttackStParamVal(m_chara_type, ACT_ST_PARAM.BURN,			ev_data.damage_chara_type, ev_data.damage_chara_idx, attack_hit_data) * skill_chage[7]),	ev_data.s_armor, force_st_down_param);
		ev_data.st_param_kb			= CalcStParam(ACT_ST_PARAM.KB,			(int)(CalcAttackStParamVal(m_chara_type, ACT_ST_PARAM.KB,			ev_data.damage_chara_type, ev_data.damage_chara_idx, attack_hit_data) * skill_chage[8]),	ev_data.s_armor, force_st_down_param);
		ev_data.st_param_curse		= CalcStParam(ACT_ST_PARAM.CURSE,		(int)(CalcAttackStParamVal(m_chara_type, ACT_ST_PARAM.CURSE,		ev_data.damage_chara_type, ev_data.damage_chara_idx, attack_hit_data) * skill_chage[9]),	ev_data.s_armor, force_st_down_param);

		out_damage_type = ev_data.damage_type;

		// Applied locally before the copy is pushed. The dummy event rewrite below changes only
		// the pushed copy's sender and index.
		Event_DAMAGE(ev_base, ev_data);

		if(ActMain.m_dummy_event == true)
		{
			ev_base.send_player_id = 1;
			ev_data.chara_idx = 1;
		}
		
		System.Runtime.InteropServices.Marshal.StructureToPtr(ev_data, mem, false);
		CActEventMgr.PushEvent(ev_base, mem);

		if(System.IntPtr.Zero != mem)
		{
			System.Runtime.InteropServices.Marshal.FreeHGlobal( mem );
		}
	}
	/// <summary>
	/// Typed wrappers for SetDamage. Attack and hit enums go through short before widening to int.
	/// Player hits never use force_zero, and enemy and boss hits carry no skill.
	/// </summary>
	public void SetDamage(ref ACT_DAMAGE_TYPE _enum_damage_type , int _index_character, ACT_ATTACK_PL _enum_attack, ACT_ATTACK_PL_HIT _enum_attack_hit, int _num_unique_attack, float _angle_y, ACT_SKILL_WAKU _enum_skill_waku, ACT_PL_SKILL _enum_skill)
	{
		SetDamage(ref _enum_damage_type, ACT_CHARA_TYPE.PLAYER , _index_character, (int)(short)_enum_attack, (int)(short)_enum_attack_hit, _num_unique_attack, _angle_y, false, _enum_skill_waku, _enum_skill);
	}
	public void SetDamage(ref ACT_DAMAGE_TYPE _enum_damage_type , int _index_character, ACT_ATTACK_EN _enum_attack, ACT_ATTACK_EN_HIT _enum_attack_hit, int _num_unique_attack, float _angle_y, bool _is_force_zero)
	{
		SetDamage(ref _enum_damage_type, ACT_CHARA_TYPE.ENEMY , _index_character, (int)(short)_enum_attack, (int)(short)_enum_attack_hit, _num_unique_attack, _angle_y, _is_force_zero, ACT_SKILL_WAKU.NONE, ACT_PL_SKILL.NONE);
	}
	public void SetDamage(ref ACT_DAMAGE_TYPE _enum_damage_type, int _index_character, ACT_ATTACK_ENB _enum_attack, ACT_ATTACK_ENB_HIT _enum_attack_hit, int _num_unique_attack, float _angle_y, bool _is_force_zero)
	{
		SetDamage(ref _enum_damage_type, ACT_CHARA_TYPE.ENEMY_BOSS , _index_character, (int)(short)_enum_attack, (int)(short)_enum_attack_hit, _num_unique_attack, _angle_y, _is_force_zero, ACT_SKILL_WAKU.NONE, ACT_PL_SKILL.NONE);
	}
	public void Event_IDLE( ActEvent_IDLE data )
	{
	}
	/// <summary>
	/// Only stores the move input. ExecManiMove later reads m_mani_move to act on it.
	/// </summary>
	public void Event_MOVE( ActEvent_MOVE data )
	{
		m_mani_move.type = data.move_type;
		m_mani_move.tgt_pos = data.tgt_pos;
		m_mani_move.speed = data.speed;
		m_mani_move.rot_y = data.rot_y;
		m_mani_move.hosei_pos = data.hosei_pos;
	}
	/// <summary>
	/// Stores the attack input, with the target packed into the hanyou slots. It also sets the
	/// attack target that CalcActMotionChangeAfter prefers for hosei and flies.
	/// </summary>
	public void Event_ATTACK( ActEvent_ATTACK data )
	{
		m_mani_attack.type = data.attack_type;
		m_mani_attack.rot_y = data.rot_y;
		m_mani_attack.pad_rot_y = data.pad_rot_y;
		m_mani_attack.wait_time = data.wait_time;
		m_mani_attack.hanyou[(int)MANI_ATTACK.HP_STATE] = data.hp_state;
		m_mani_attack.hanyou[(int)MANI_ATTACK.PAD_ROT_NUTRAL] = data.pad_rot_nutral;
		m_mani_attack.hanyou[(int)MANI_ATTACK.TGT_CH_TYPE] = (int)data.tgt_chara_type;
		m_mani_attack.hanyou[(int)MANI_ATTACK.TGT_CH_IDX] = data.tgt_chara_idx;
		m_mani_attack.hanyou[(int)MANI_ATTACK.TGT_CH_NODE] = (int)data.tgt_chara_node;

		m_tgt_attack_chara_type = data.tgt_chara_type;
		m_tgt_attack_chara_idx = data.tgt_chara_idx;
		m_tgt_attack_chara_node = data.tgt_chara_node;
	}

	/// <summary>
	/// GUARD_1 and GUARD_3 block only attacks whose guard_mukou is OFF. GUARD_2 blocks everything
	/// except FLAG_2. A guard flag outside these triggers the debug break and does not block.
	/// </summary>
	public bool IsGuardJudge( ACT_GUARD_FLAG guard_flag, ACT_GUARD_MUKOU mukou_type )
	{
		if(guard_flag == ACT_GUARD_FLAG.OFF)
		{
			return false;
		}
		if(guard_flag == ACT_GUARD_FLAG.GUARD_1)
		{
			if(mukou_type == ACT_GUARD_MUKOU.OFF) { return true; }
			else { return false; }
		}
		if(guard_flag == ACT_GUARD_FLAG.GUARD_2)
		{
			if(mukou_type == ACT_GUARD_MUKOU.FLAG_2) { return false; }
			else { return true; }
		}
		if(guard_flag == ACT_GUARD_FLAG.GUARD_3)
		{
			if(mukou_type == ACT_GUARD_MUKOU.OFF) { return true; }
			else { return false; }
		}

		ActDef.DEBUG_BREAK();
		return false;
	}

	/// <summary>
	/// Applies a DAMAGE event. Players with no HP ignore it. After recording hit tracking: GUARD
	/// does nothing more, GUARD_KEIL forces ATTACK10, and a successful guard plays GUARD_IT, gains
	/// SP and pushes back. Any other hit costs HP and applies hit stop, status build-up, knockback
	/// or down motions, status motions, SE and effects.
	/// </summary>
	public void Event_DAMAGE( ActEventBase ev_base, ActEvent_DAMAGE ev_data )
	{
		if(m_hp <= 0)
		{
			// すでに死んでいる状態ならば、ダメージを受け付けない
			return;
		}

		ActAttackData			attack_data = GetActAttackData(ev_data.damage_chara_type, ev_data.attack_char_id);
		ActAttackHitData		hit_data = GetActAttackHitData(ev_data.damage_chara_type, ev_data.attack_hit_id);
		// Recorded before branching, so guarded hits also count toward the hit limits checked by
		// IsDamage.
		SetDamageUniq(attack_data, hit_data, ev_data.damage_chara_type, ev_data.damage_chara_idx, ev_data.attack_uniq);

		if(ev_data.damage_type == ACT_DAMAGE_TYPE.GUARD)
		{
		}
		else if(ev_data.damage_type == ACT_DAMAGE_TYPE.GUARD_KEIL) 
		{
			SetForceActMotionState(ACT_MOTION_PL_STATE.ATTACK10);
		}
		else if(IsGuardJudge(ev_data.guard_type, attack_data.guard_mukou))
		{
			// ガード
			if(ev_data.guard_type == ACT_GUARD_FLAG.GUARD_1) 
			{
				// A guard that is already ending is not restarted. Otherwise the guard skill's
				// effect value, found through its GUARD_START motion, is added to SP. Example: 50
				// + 20 with a maximum of 100 gives 70.
				if(m_motion_state != (int)ACT_MOTION_PL_STATE.GUARD_END_1)
				{
					SetActMotionState(ACT_MOTION_PL_STATE.GUARD_IT_1);

					int guard_skill_stock_id = GetMotionState2StockId(ACT_MOTION_PL_STATE.GUARD_START_1);
					if(guard_skill_stock_id >= 0)
					{
						int guard_skill_effect = m_skill_effect[guard_skill_stock_id];
						m_sp = ActDef.Clampf(m_sp + guard_skill_effect, 0.0f, m_param.sp);
					}
				}
			}
			else if(ev_data.guard_type == ACT_GUARD_FLAG.GUARD_2)
			{
				if(m_motion_state != (int)ACT_MOTION_PL_STATE.GUARD_END_2)
				{
					SetActMotionState(ACT_MOTION_PL_STATE.GUARD_IT_2);

					int guard_skill_stock_id = GetMotionState2StockId(ACT_MOTION_PL_STATE.GUARD_START_2);
					if(guard_skill_stock_id >= 0)
					{
						int guard_skill_effect = m_skill_effect[guard_skill_stock_id];
						m_sp = ActDef.Clampf(m_sp + guard_skill_effect, 0.0f, m_param.sp);
					}
				}
			}
			else
			{
				if(m_motion_state != (int)ACT_MOTION_PL_STATE.GUARD_END_3)
				{
					SetActMotionState(ACT_MOTION_PL_STATE.GUARD_IT_3);

					int guard_skill_stock_id = GetMotionState2StockId(ACT_MOTION_PL_STATE.GUARD_START_3);
					if(guard_skill_stock_id >= 0)
					{
						int guard_skill_effect = m_skill_effect[guard_skill_stock_id];
						m_sp = ActDef.Clampf(m_sp + guard_skill_effect, 0.0f, m_param.sp);
					}
				}
			}

			// 吹き飛ばしは強制的に入力
			float sin = ActDef.ActSin(ActDef.DEGtoRAD(ev_data.hukitobi_rot_y));
			// Guard pushback: x = tate·sin + yoko·cos and z = tate·cos − yoko·sin of the knockback
			// angle. With 90 degrees, tate 2 and yoko 0, x is 2 and z is 0.
			float cos = ActDef.ActCos(ActDef.DEGtoRAD(ev_data.hukitobi_rot_y));
			float tate = hit_data.tate;
			float yoko = hit_data.yoko;
			this.m_speedv.x = (tate * (sin)) + (yoko * (cos));
			this.m_speedv.z = (tate * (cos)) - (yoko * (sin));
		}
		else
		{
			// force_zero skips the HP change and the damage number, but hit stop, status and
			// reactions still run.
			if(!ev_data.force_zero)
			{
				// ダメージ
				if(m_hp > 0)
				{
					m_hp -= ev_data.damage + ev_data.damage_rand;
				}

				if(ActMain.DBGPRM.DEBUG_PLAYER_MUTEKI == 2)
				{
					m_hp = m_param.hp;
				}

				// In JOB and KING tutorials, at least 1 HP is always left.
				if(ActDef.act_load_param.tutrial_mode == ACT_TUTRIAL_MODE.JOB || ActDef.act_load_param.tutrial_mode == ACT_TUTRIAL_MODE.KING)
				{
					if(m_hp <= 0)
					{
						m_hp = 1;
					}
				}

				// Clamped to the range 0 to maximum, which also caps healing from negative damage.
				if(m_hp < 0)
				{
					m_hp = 0;
				}
				if(m_hp > m_param.hp)
				{
					m_hp = m_param.hp;
				}

				int damage_value = ev_data.damage + ev_data.damage_rand;

				ActMain.m_ui.SetDamage(m_model.GetNodePos(ACT_NODE.HARA), damage_value, true, ev_data.damage_type);
			}

			// Hit stop in seconds, counting 30 frames per second: mot_stop 6 gives 0.2.
			SetHitStop( (hit_data.mot_stop + ActMain.DBGPRM.HIT_ADD_MOT_STOP) / 30.0f, ev_data.damage_chara_type, ev_data.damage_chara_idx);
			// Any damaging hit ends sleep at once.
			EndStatusChangeType(ACT_ST_SPECIAL.SLEEP);
			m_st_change_time[(int)ACT_ST_SPECIAL.SLEEP] = 0;
			// Ten flags in ACT_ST_PARAM order. A value of 1 means that status was triggered.
			// st_param_check records whether any was.
			byte[]					st_param =
									{
										ev_data.st_param_stagger,
										ev_data.st_param_poison,
										ev_data.st_param_flinch,
										ev_data.st_param_paralysis,
										ev_data.st_param_freeze,
										ev_data.st_param_stun,
										ev_data.st_param_sleep,
										ev_data.st_param_burn,
										ev_data.st_param_kb,
										ev_data.st_param_curse
									};
			bool					st_param_check = false;
			for(int i=0; i<(int)ACT_ST_PARAM.MAX; i++)
			{
				if(st_param[i] == 1)
				{
					st_param_check = true;
				}
			}

			// 状態異常処理
			if(m_hp > 0)
			{
				// A curse skill with the SEISUU number type passes its effect value to
				// SetStatusChange as a heal amount.
				bool					s_kyukou_flag = false;
				float					s_kyukou_heal = 0;
				int[]					ev_st_param = new int[(int)ACT_ST_PARAM.MAX];
				float[]					skill_chage = new float[(int)ACT_ST_PARAM.MAX];
				// Recomputes each raw status value scaled by the attacker's skill rate, and adds
				// it through SetStParam. Triggered statuses are passed as their own type, the rest
				// as NONE.
				for(int i=0; i<(int)ACT_ST_PARAM.MAX; i++)
				{
					ev_st_param[i] = CalcAttackStParamVal(m_chara_type, (ACT_ST_PARAM)i, ev_data.damage_chara_type, ev_data.damage_chara_idx, hit_data);
					skill_chage[i] = 1.0f;

					// スキルフラグの反映率(味方の数値が5割り増しになっても、敵の攻撃で5割り増しになったりはしません)
					if(ev_data.damage_chara_type == ACT_CHARA_TYPE.PLAYER && ev_data.damage_chara_idx >= 0 && ev_data.skill_id >= 0)
					{
						ACT_SKILL_STOCK				skill_stock = ActMain.m_player[ev_data.damage_chara_idx].GetSkillID2StockID(ev_data.skill_id);
						ACT_SKILL_NUM_TYPE			skill_num_type = ActMain.m_player[ev_data.damage_chara_idx].m_skill_num_type[(int)skill_stock];
						int							skill_effect = 100;

						ActPlayerSkillData			p_pl_skill_data = ActLoadData.GetActPlayerSkillData(ev_data.skill_id);

						if(p_pl_skill_data.skill_change_tgt == ACT_SKILL_CHANGE_TGT.CURSE)
						{
							// 呪いは反映状態で取得
							if(ActMain.m_player[ev_data.damage_chara_idx].m_skill_num_type[(int)skill_stock] == ACT_SKILL_NUM_TYPE.SEISUU)
							{
								s_kyukou_flag = true;
								s_kyukou_heal = ActMain.m_player[ev_data.damage_chara_idx].m_skill_effect[(int)skill_stock];
							}
						}

						skill_effect = ActMain.m_player[ev_data.damage_chara_idx].m_skill_effect[(int)skill_stock];

						skill_chage[i] = CalcSkillChangeStParamRate((ACT_ST_PARAM)i, p_pl_skill_data.skill_change_tgt, skill_num_type, skill_effect);
					}
					ev_st_param[i] = (int)(ev_st_param[i] * skill_chage[i]);

					if(st_param[i] == 1)
					{
						SetStParam((ACT_ST_PARAM)i, (ACT_ST_PARAM)i, ev_st_param[i]);
					}
					else
					{
						SetStParam(ACT_ST_PARAM.NONE, (ACT_ST_PARAM)i, ev_st_param[i]);
					}
				}

				SetStatusChange(hit_data.status_change, ev_data.damage_chara_type, 1.0f, s_kyukou_flag, s_kyukou_heal);
			}

			if(ev_data.damage_type == ACT_DAMAGE_TYPE.CRITICAL || ev_data.damage_type == ACT_DAMAGE_TYPE.ENC_CRITICAL)
			{
				ActMain.m_ui.SetStatusChangeMoji(m_model.m_pos, ACT_STATUS_CHANGE_MOJI.CRITICAL);
			}
		
			// Only the local player's camera shakes.
			if(m_index == ActDef.m_self_id)
			{
				ActMain.m_camera.Shake(hit_data.shake);
			}

			// アーマー中ならば、プレイヤーを強制的に浮かせたり(ダウン)させない
			bool force_st_boost = ev_data.s_armor;
			// Armor cancels knockback and reaction motions unless the attack has a guard_mukou
			// setting or a status was triggered.
			if(force_st_boost == true)
			{
				if(attack_data.guard_mukou != ACT_GUARD_MUKOU.OFF)
				{
					force_st_boost = false;
				}
				if(st_param_check == true)
				{
					force_st_boost = false;
				}
			}

			if(force_st_boost == true)
			{
				// Under armor, only death still forces the down motion.
				if(this.m_hp <= 0)
				{
					// 死亡時のみダウン
					SetForceActMotionState(ACT_MOTION_PL_STATE.DOWN);
					StatusChangeDownClear();
					ClearAiEx();
				}
			}
			else
			{
				ACT_MOTION_PL_STATE		mot_state = ACT_MOTION_PL_STATE.NONE;
				if(this.m_hp <= 0)
				{
					// On death, vertical motion and height are zeroed before DOWN.
					this.m_speedv.y = 0.0f; this.m_model.m_pos.y = 0.0f;
					this.m_air = 0;
					SetForceActMotionState(ACT_MOTION_PL_STATE.DOWN);
					StatusChangeDownClear();
					ClearAiEx();
				}
				else
				{
					// Knockback velocity and reaction motions only run when a status was
					// triggered, or when the debug setting forces one.
					if(st_param_check == true || ActMain.DBGPRM.HIT_FORCE_ST_PARAM != ACT_ST_PARAM.NONE)
					{
						if(m_st_change_time[(int)ACT_ST_SPECIAL.NUMB] <= 0)
						{
							float sin = ActDef.ActSin(ActDef.DEGtoRAD(ev_data.hukitobi_rot_y));
							float cos = ActDef.ActCos(ActDef.DEGtoRAD(ev_data.hukitobi_rot_y));
	
							float tate = 0.0f;
							float yoko = 0.0f;
							float takasa = 0.0f;
							// Airborne players get zero push. A component smaller than ACT_P_MIN
							// leaves the existing velocity on that axis.
							if(this.m_air == 0)
							{
								tate = hit_data.tate + ActMain.DBGPRM.HIT_ADD_TATE;
								yoko = hit_data.yoko + ActMain.DBGPRM.HIT_ADD_YOKO;
								takasa = hit_data.takasa + ActMain.DBGPRM.HIT_ADD_TAKASA;
							}
							
							float v_all = (tate * (sin)) + (yoko * (cos));
							float v_y = takasa;
							float v_z = (tate * (cos)) - (yoko * (sin));
							if(v_all >= ActDef.ACT_P_MIN || v_all <= -ActDef.ACT_P_MIN)
							{
								this.m_speedv.x = v_all;
							}
							if(v_y >= ActDef.ACT_P_MIN || v_y <= -ActDef.ACT_P_MIN)
							{
								this.m_speedv.y = v_y;
							}
							if(v_z >= ActDef.ACT_P_MIN || v_z <= -ActDef.ACT_P_MIN)
							{
								this.m_speedv.z = v_z;
							}
						}

						int kb_next = 0;
						// Hits from behind use damage_b and other hits use damage_f. Airborne
						// players choose no reaction motion.
						if(ev_data.fb_type == ACT_FB_TYPE.BACK)
						{
							kb_next = 0;
							if(this.m_air == 1)
							{
							}
							else if(hit_data.damage_b != -1)
							{
								mot_state = (ACT_MOTION_PL_STATE)hit_data.damage_b;
							}
						}
						else
						{
							kb_next = 1;
							if(this.m_air == 1)
							{
							}
							else if(hit_data.damage_f != -1)
							{
								mot_state = (ACT_MOTION_PL_STATE)hit_data.damage_f;
							}
						}

						if(mot_state != ACT_MOTION_PL_STATE.NONE)
						{
							// FUKI starts reset the down count. Other reactions add one, with a 40
							// frame window. The fourth within the window becomes a YARARE_*_DOWN_D
							// down and resets the count. Example: hits 1, 2 and 3 react normally,
							// and hit 4 knocks down.
							if(mot_state == ACT_MOTION_PL_STATE.FUKI_F_START || mot_state == ACT_MOTION_PL_STATE.FUKI_B_START)
							{
								m_down_count = 0;
								m_down_count_timer = 0;
							}
							else
							{
								m_down_count++;
								m_down_count_timer = 40;
								if(m_down_count >= 4)
								{
									m_down_count = 0;
									m_down_count_timer = 0;
									if(kb_next == 1)
									{
										mot_state = ACT_MOTION_PL_STATE.YARARE_F_DOWN_D;
									}
									else
									{
										mot_state = ACT_MOTION_PL_STATE.YARARE_B_DOWN_D;
									}
								}
							}

							// Players already lying in DOWN_IDLE ignore a new reaction motion.
							if(m_motion_state == (int)ACT_MOTION_PL_STATE.DOWN_IDLE_AO ||
									m_motion_state == (int)ACT_MOTION_PL_STATE.DOWN_IDLE_UT)
							{
								mot_state = ACT_MOTION_PL_STATE.NONE;
							}
							else if(mot_state != ACT_MOTION_PL_STATE.NONE && mot_state != ACT_MOTION_PL_STATE.FUKI_F_START && mot_state != ACT_MOTION_PL_STATE.FUKI_B_START )
							{
								// 状態異常 ディレイ処理
								if(m_motion_state == (int)ACT_MOTION_PL_STATE.NUMB_ST || m_motion_state == (int)ACT_MOTION_PL_STATE.NUMB_ED)
								{
									// During numb or stun, a non-FUKI reaction restarts NUMB_ST or
									// STUN_ST instead of the reaction.
									SetForceActMotionState(ACT_MOTION_PL_STATE.NUMB_ST);
								}
								else if(m_motion_state == (int)ACT_MOTION_PL_STATE.STUN_ST || m_motion_state == (int)ACT_MOTION_PL_STATE.STUN_ED)
								{
									SetForceActMotionState(ACT_MOTION_PL_STATE.STUN_ST);
								}
								else
								{
									SetForceActMotionState(mot_state);
								}
							}
							else
							{
								SetForceActMotionState(mot_state);
							}
						}
					}

					// マヒ
					if(ev_data.st_param_paralysis == 1 || ActMain.DBGPRM.HIT_FORCE_ST_PARAM == ACT_ST_PARAM.PARALYSIS)
					{
						// A triggered paralysis, stun or sleep, checked in that order, forces its
						// start motion and clears flies, effects and added camera.
						SetForceActMotionState(ACT_MOTION_PL_STATE.NUMB_ST);
		
						CActFlyManager.ClearFlyData(ACT_CHARA_TYPE.PLAYER, m_index);
						ClearEffectPlay();
		
						ActMain.m_camera.ResetAddCamera(ACT_CHARA_TYPE.PLAYER, m_index);
					}
					else if(ev_data.st_param_stun == 1 || ActMain.DBGPRM.HIT_FORCE_ST_PARAM == ACT_ST_PARAM.STUN)
					{
						SetForceActMotionState(ACT_MOTION_PL_STATE.STUN_ST);
		
						CActFlyManager.ClearFlyData(ACT_CHARA_TYPE.PLAYER, m_index);
						ClearEffectPlay();
		
						ActMain.m_camera.ResetAddCamera(ACT_CHARA_TYPE.PLAYER, m_index);
					}
					else if(ev_data.st_param_sleep == 1 || ActMain.DBGPRM.HIT_FORCE_ST_PARAM == ACT_ST_PARAM.SLEEP)
					{
						SetForceActMotionState(ACT_MOTION_PL_STATE.SLEEP_ST);
		
						CActFlyManager.ClearFlyData(ACT_CHARA_TYPE.PLAYER, m_index);
						ClearEffectPlay();
		
						ActMain.m_camera.ResetAddCamera(ACT_CHARA_TYPE.PLAYER, m_index);
					}
				}

				if(m_motion_state == (int)ACT_MOTION_PL_STATE.FUKI_DOWN_AO || m_motion_state == (int)ACT_MOTION_PL_STATE.FUKI_DOWN_UT)
				{
					m_air = 1;
				}

				// Any reaction motion cancels the charge and clears flies, effects and added
				// camera.
				if(mot_state != ACT_MOTION_PL_STATE.NONE)
				{
					// スキルのチャージ状態を解除
					CActFlyManager.ClearFlyData(ACT_CHARA_TYPE.PLAYER, m_index);
					ClearEffectPlay();

					ActMain.m_camera.ResetAddCamera(ACT_CHARA_TYPE.PLAYER, m_index);

					m_charge_state = ACT_CHARGE_STATE.NONE;
					m_charge_pow = 0.0f;
				}
			}

			// ヒットSEを鳴らす
			if(attack_data.hit_se != ACT_SE_ID.NONE)
			{
				// A critical hit of NORMAL damage type plays SE_251 instead of the attack's hit
				// SE.
				if(ev_data.damage_type == ACT_DAMAGE_TYPE.CRITICAL || 
				   ev_data.damage_type == ACT_DAMAGE_TYPE.ENC_CRITICAL )
				{
					if((int)hit_data.at_damage_type == (int)ACT_AT_DAMAGE.NORMAL) 
					{
						ActDef.SOUND_PlaySE(ACT_SE_ID.SE_251, m_model.m_mdl.transform.position);
					}
					else 
					{
						ActDef.SOUND_PlaySE(attack_data.hit_se, m_model.m_mdl.transform.position);
					}
				}
				else
				{
					ActDef.SOUND_PlaySE(attack_data.hit_se, m_model.m_mdl.transform.position);
				}
			}

			if(hit_data.damage_eff != -1)
			{
				SetEffectPlay((int)hit_data.damage_eff, ev_data.damage_chara_type, ACT_MOT_EFF_PLAY_ALL_OK, Vector3.zero, ACT_NODE.NONE);
			}
		}
	}
	/// <summary>
	/// Sets IDLE directly, without the change hooks. With m_exist at DEAD_WAIT, IsCalc turns false
	/// and IsCalc_dead_wait turns true. The player is hidden and ActMain starts its continue wait.
	/// </summary>
	public void Event_DEAD_WAIT( ActEvent_DEAD_WAIT data )
	{
		m_motion_state = (int)ACT_MOTION_PL_STATE.IDLE;
		m_exist = ACT_EXIST.DEAD_WAIT;
		StatusChangeDownClear();

		EndEffectPlayAll();
		SetPlayerDrawFlag(false);

		ActMain.SetContinueWait(m_index);
	}

	/// <summary>
	/// Weapon renderers are checked for null because a weapon model may not have been loaded.
	/// </summary>
	public void SetPlayerDrawFlag( bool flag )
	{
		m_model.m_renderer.enabled = flag;
		m_model_shadow.m_renderer.enabled = flag;
		m_shadow_off = !flag;
		if(m_buki_l.m_renderer != null)m_buki_l.m_renderer.enabled = flag;
		if(m_buki_r.m_renderer != null)m_buki_r.m_renderer.enabled = flag;
	}

	/// <summary>
	/// Marks this index game over and ends the player. SetudanEnd below also removes effects and
	/// hides the player.
	/// </summary>
	public void Event_DEAD( ActEvent_DEAD data )
	{
		ActMain.SetGameOver(m_index);
		m_exist = ACT_EXIST.END;
	}

	public void SetudanEnd( )
	{
		ActMain.SetGameOver(m_index);
		m_exist = ACT_EXIST.END;

		EndEffectPlayAll();
		SetPlayerDrawFlag(false);
	}

	public void Event_EXIT(  )
	{
		ActMain.m_exit_flag[m_index] = 1;

		EndEffectPlayAll();
	}

	/// <summary>
	/// Revives with full HP and SP into REBIRTH. SetEnchant runs again because death ended all
	/// effects, including the enchant effect.
	/// </summary>
	public void Event_ALIVE( ActEvent_ALIVE data )
	{
		m_exist = ACT_EXIST.ON;
		m_hp = m_param.hp;
		m_sp = m_param.sp;
		SetForceActMotionState(ACT_MOTION_PL_STATE.REBIRTH);
		StatusChangeDownClear();

		ActMain.SetAlive(m_index);

		// 再度更新
		SetEnchant();

		SetPlayerDrawFlag(true);
	}

	// 体力を0~100の値に直すとこれくらいだよってのをゲームに教えます
	public int GetHpFrame()
	{
		// Percentage of HP, truncated: 37 of 120 gives 30. A maximum of 0 triggers the debug break
		// and returns 0. GetSpFrame does the same for SP.
		if(m_param.hp == 0)
		{
			ActDef.DEBUG_BREAK();
			return 0;
		}
		float ratio = (float)m_hp / (float)m_param.hp;
		int frame = (int)(ratio * 100.0f);
		return frame;
	}

	// 必殺ゲージを0~100の値に直すとこれくらいだよってのをゲームに教えます
	public int GetSpFrame()
	{
		if(m_param.sp == 0)
		{
			ActDef.DEBUG_BREAK();
			return 0;
		}
		float ratio = m_sp / m_param.sp;
		int frame = (int)(ratio * 100.0f);
		return frame;
	}

	public ACT_GUARD_FLAG IsGuard( float my_rot_y, float hukitobi_rot_y )
	{
		// Guarding only works when the angle gap from CalcKakudoGap is beyond ±45 degrees. A gap
		// of 60 while in GUARD_LP_2 returns GUARD_2, and a gap of 30 returns OFF.
		float kakudo_gap = CalcKakudoGap(my_rot_y, hukitobi_rot_y);
		if(kakudo_gap > 45.0f || kakudo_gap < -45.0f)
		{
			// ガード
			if(m_motion_state == (int)ACT_MOTION_PL_STATE.GUARD_LP_1 ||
				m_motion_state == (int)ACT_MOTION_PL_STATE.GUARD_START_1 ||
				m_motion_state == (int)ACT_MOTION_PL_STATE.GUARD_IT_1 ||
				m_motion_state == (int)ACT_MOTION_PL_STATE.GUARD_END_1 )
			{
				return ACT_GUARD_FLAG.GUARD_1;
			}		
			else if(m_motion_state == (int)ACT_MOTION_PL_STATE.GUARD_LP_2 ||
					m_motion_state == (int)ACT_MOTION_PL_STATE.GUARD_START_2 ||
					m_motion_state == (int)ACT_MOTION_PL_STATE.GUARD_IT_2 ||
					m_motion_state == (int)ACT_MOTION_PL_STATE.GUARD_END_2 )
			{
				return ACT_GUARD_FLAG.GUARD_2;
			}		
			else if(m_motion_state == (int)ACT_MOTION_PL_STATE.GUARD_LP_3 ||
					m_motion_state == (int)ACT_MOTION_PL_STATE.GUARD_START_3 ||
					m_motion_state == (int)ACT_MOTION_PL_STATE.GUARD_IT_3 ||
					m_motion_state == (int)ACT_MOTION_PL_STATE.GUARD_END_3 )
			{
				return ACT_GUARD_FLAG.GUARD_3;
			}
		}
		return ACT_GUARD_FLAG.OFF;
	}

	/// <summary>
	/// Returns the first stock slot whose skill lists mot_state among its attack motions, or -1.
	/// </summary>
	public int GetMotionState2StockId( ACT_MOTION_PL_STATE mot_state )
	{
		int						skill_stock_id = -1;

		for(int i=0; i<ACT_SKILL_STOCK_MAX; i++)
		{
			ActPlayerSkillData		p_act_skill = ActLoadData.GetActPlayerSkillData(m_skill_stock[i]);
			for(int j=0; j<ACT_SKILL_ATTACK_MAX; j++)
			{
				if(p_act_skill.at_mot[j] == mot_state)
				{
					skill_stock_id = i;
					return skill_stock_id;
				}
			}
		}
		return skill_stock_id;
	}

	public bool IsArmor()
	{
		ActMotionPlayerData		act_motion_pl_data = ActLoadData.GetActMotionPlayerData((ACT_MOTION_PL_STATE)m_motion_state, (ACT_PL_JOB)m_job);
		int						force_armor_s = act_motion_pl_data.GetFrameData().armor_s;
		int						force_armor_e = act_motion_pl_data.GetFrameData().armor_e;

		float					frm_motion = m_model.GetMotionFrame();
		// True inside the motion's armor frame window, using the same -2/-3 encoding, or while the
		// ARMOR status runs.
		if(force_armor_s == -2 && force_armor_e == -3) { return true; }
		else if(force_armor_s == -2               && force_armor_e >= 0 && frm_motion <= force_armor_e) { return true; }
		else if(force_armor_e == -3               && force_armor_s >= 0 && frm_motion >= force_armor_s) { return true; }
		else if(force_armor_s <= frm_motion && frm_motion <= force_armor_e && force_armor_s >= 0 && force_armor_e >= 0) { return true; }

		// 状態異常によるアーマー
		if(m_st_change_time[(int)ACT_ST_SPECIAL.ARMOR] > 0) { return true; }

		return false;
	}
	
	/// <summary>
	/// Ticks every status change slot in units of 30 per second: deltaTime 1/60 gives 0.5. A slot
	/// stays active while its data time is 0 (no limit) or its remaining time is above 0, and
	/// otherwise it ends. wait_time delays ticking, and gap_count fires a periodic attack every
	/// damage_gap units.
	/// </summary>
	public void ExeStatusChange()
	{
		for(int i=0; i<ACT_STATUS_COUNT_MAX; i++)
		{
			if(m_status_change[i].id != ACT_STATUS_CHANGE.NONE)
			{
				ActStatusChangeData		act_status_change = ActLoadData.GetActStatusChangeData(m_status_change[i].id);

				if(act_status_change.time == 0 || m_status_change[i].time > 0.0f)
				{
					// 待ち時間(繰り返し計算用)
					if(m_status_change[i].wait_time > 0.0f)
					{
						m_status_change[i].wait_time -= Time.deltaTime * 30.0f;
					}
					else
					{
						// 時間経過があれば
						if(act_status_change.time > 0)
						{
							m_status_change[i].time -= Time.deltaTime * 30.0f;
						}

						// ダメージ処理
						m_status_change[i].gap_count += Time.deltaTime * 30.0f;
						if(m_status_change[i].gap_count >= act_status_change.damage_gap && act_status_change.damage_gap != 0)
						{
							m_status_change[i].gap_count = 0.0f;

							//　アタックで処理を行う
							m_attack_uniq++;
							if(m_index == ActDef.m_self_id || ActDef.act_load_param.player[m_index].ghost)
							{
								if(act_status_change.at_id != (int)ACT_ATTACK_PL.NONE)
								{
									ActAttackHitData				p_pl_attack_hit = ActLoadData.GetActAttackPlayerHitData((ACT_ATTACK_PL_HIT)act_status_change.hit_id);
									if(p_pl_attack_hit != null && IsDamage(ACT_CHARA_TYPE.MY_PLAYER, 0, m_attack_uniq, (int)act_status_change.at_id, p_pl_attack_hit))
									{
										bool					dmy = false;
										ACT_DAMAGE_TYPE					dmy2 = ACT_DAMAGE_TYPE.NORMAL;
										SetDamage(ref dmy2, ACT_CHARA_TYPE.MY_PLAYER, m_index, (int)act_status_change.at_id, (int)act_status_change.hit_id, m_attack_uniq, m_rot_y, dmy, ACT_SKILL_WAKU.NONE, ACT_PL_SKILL.NONE);
									}
								}
								if(act_status_change.fly_id != (int)ACT_ATTACK_PL_FLY.NONE)
								{
									// Status flies spawn with target index -1, so they have no
									// target character.
									int						target_chara_idx = -1;
									ACT_CHARA_TYPE			target_chara_type = ACT_CHARA_TYPE.PLAYER;

									m_attack_uniq++;
									CActFlyManager.SetFlyData(ACT_CHARA_TYPE.PLAYER, m_index, target_chara_type, target_chara_idx, act_status_change.fly_id, m_model.m_pos, m_rot_y, act_status_change.fly_at_id, m_attack_uniq, m_motion_state, -1, ACT_PL_SKILL.NONE);
								}
							}
						}
					}
				}
				else
				{
					// StatusChange終了
					EndStatusChange(i);
				}
			}
		}
	}

	/// <summary>
	/// Picks the live normal enemy with the lowest score, distance/at_hosei_kyori + angle/2, inside
	/// half the cone and the range. Example with cone 90 and range 100: 50 units at 20 degrees
	/// scores 10.5, and 90 units at 5 degrees scores 3.4, so it wins. When none qualifies, it
	/// returns type PLAYER with index -1.
	/// </summary>
	public void GetAttackTarget( ref ACT_CHARA_TYPE out_chara_type, ref int out_chara_idx, ref ACT_NODE out_chara_node, float at_hosei_kaku, float at_hosei_kyori )
	{
		float chara_gap = 100000;
		out_chara_type = ACT_CHARA_TYPE.PLAYER;
		out_chara_idx = -1;
		out_chara_node = ACT_NODE.HARA;
		Vector3 my_vector = Vector3.zero;
		float sin = ActDef.ActSin(ActDef.DEGtoRAD(m_rot_y));
		float cos = ActDef.ActCos(ActDef.DEGtoRAD(m_rot_y));
		my_vector.Set(sin, 0.0f, cos);

		// 敵
		for(int i=0; i<ActDef.ACT_ENEMY_MONSTER_MAX; i++)
		{
			CActEnemy act_enemy = ActMain.m_enemy[i];
			if(act_enemy != null)
			{
				if(act_enemy.IsCalc_live())
				{
					// 方向計算
					Vector3 enemy_vector = Vector3.zero;
					enemy_vector = act_enemy.m_model.m_vec_pos - m_model.m_vec_pos;
					enemy_vector.y = 0.0f;

					float val = Vector3.Dot(my_vector, enemy_vector) / (Vector3.Magnitude(my_vector) * Vector3.Magnitude(enemy_vector));
					float radval = ActDef.ActACos(val);
					float kakudo = ActDef.RADtoDEG(radval);

					float kyori = Vector3.Magnitude(enemy_vector);

					float v = kyori / at_hosei_kyori + kakudo / 2.0f;

					// Bosses and players are not scanned, and the node stays HARA.
					if(kakudo <= at_hosei_kaku / 2.0f && kyori <= at_hosei_kyori && chara_gap > v)
					{
						chara_gap = v;
						out_chara_type = ACT_CHARA_TYPE.ENEMY;
						out_chara_idx = i;
					}
				}
			}
		}
	}

	/// <summary>
	/// Turns the player straight at the target node. The angle comes from the dot product and the
	/// side from the sign of the cross product's y. Targets at zero distance, or with an angle that
	/// is NaN, leave the facing unchanged. Model and target rotation are synced either way.
	/// </summary>
	public void SetAttackHoseiKaku( ACT_CHARA_TYPE chara_type, int chara_idx, ACT_NODE chara_node, float at_hosei_kaku )
	{
		CActCharaBase act_chara = null;
		switch(chara_type)
		{
		case ACT_CHARA_TYPE.PLAYER:
			act_chara = ActMain.m_player[chara_idx];
			break;
		case ACT_CHARA_TYPE.ENEMY:
			act_chara = ActMain.m_enemy[chara_idx];
			break;
		case ACT_CHARA_TYPE.ENEMY_BOSS:
			act_chara = ActMain.m_boss[chara_idx];
			break;
		default:
			ActDef.DEBUG_BREAK();
			break;
		}

		if(act_chara != null)
		{
			// 自分の位置取得
			Vector3 my_vector = Vector3.zero;
			float sin = ActDef.ActSin(ActDef.DEGtoRAD(m_rot_y));
			float cos = ActDef.ActCos(ActDef.DEGtoRAD(m_rot_y));
			my_vector.Set(sin, 0.0f, cos);

			// 予定したいキャラの位置取得
			Vector3 pos = act_chara.m_model.GetNodePos(chara_node);

			// 方向計算
			Vector3 enemy_vector = Vector3.zero;
			enemy_vector = pos - m_model.m_vec_pos;
			enemy_vector.y = 0.0f;

			float kyori = Vector3.Magnitude(enemy_vector);
			if(kyori > ActDef.ACT_P_MIN || kyori < -ActDef.ACT_P_MIN)
			{
				float val = Vector3.Dot(my_vector, enemy_vector) / (Vector3.Magnitude(my_vector) * Vector3.Magnitude(enemy_vector));
				float radval = ActDef.ActACos(val);
				float kakudo = ActDef.RADtoDEG(radval);

				if(float.IsNaN(val) ||
					float.IsNaN(radval) ||
					float.IsNaN(kakudo))
				{
				}
				else
				{
					Vector3 gai = Vector3.Cross(my_vector, enemy_vector);
					if(gai.y > 0.0f)
					{
						m_rot_y += kakudo;
					}
					else
					{
						m_rot_y -= kakudo;
					}
				}
			}

			m_model.m_rot_y = m_rot_y;
			m_tgt_rot_y = m_rot_y;
		}
	}	

	// 必殺ゲージ回復＆消費
	public void ExeSP()
	{
		// アイテムチェック
		bool sp_keitai = true;

		// SP only regenerates when no skill motion is playing or the playing skill has a job or
		// item icon. Zero HP sets SP to 0. Regen per call is (job recover + sp_rcv ×
		// ACT_STATUS_BASE01) × sp_speed × deltaTime × 30. Example: 0.5 at 60 fps gives 0.25 per
		// frame, 15 per second.
		ACT_SKILL_WAKU				now_skill_waku = ACT_SKILL_WAKU.NONE;
		int							now_skill_no = -1;
		ACT_PL_SKILL				p_now_pl_skill = ACT_PL_SKILL.NONE;
		ACT_SKILL_STOCK				skill_stock = ACT_SKILL_STOCK.NONE;
		GetNowSkillInfo(ref now_skill_waku, ref now_skill_no, ref p_now_pl_skill, ref skill_stock, (ACT_MOTION_PL_STATE)m_motion_state);
		if(p_now_pl_skill != ACT_PL_SKILL.NONE)
		{
			ActPlayerSkillData			pl_skill_data = ActLoadData.GetActPlayerSkillData(p_now_pl_skill);
			
			if(pl_skill_data.skill_icon_type != ACT_MDL_ID.SK_JOB_WARRI && 
				pl_skill_data.skill_icon_type != ACT_MDL_ID.SK_JOB_HEALR && 
				pl_skill_data.skill_icon_type != ACT_MDL_ID.SK_JOB_MAGIC && 
				pl_skill_data.skill_icon_type != ACT_MDL_ID.SK_JOB_NINJA && 
				pl_skill_data.skill_icon_type != ACT_MDL_ID.SK_JOB_HEAVW &&
				pl_skill_data.skill_icon_type != ACT_MDL_ID.SK_ITEM_KAIHUKU && 
				pl_skill_data.skill_icon_type != ACT_MDL_ID.SK_ITEM_BURN && 
				pl_skill_data.skill_icon_type != ACT_MDL_ID.SK_ITEM_CURSE && 
				pl_skill_data.skill_icon_type != ACT_MDL_ID.SK_ITEM_FREEZE && 
				pl_skill_data.skill_icon_type != ACT_MDL_ID.SK_ITEM_JIRAI && 
				pl_skill_data.skill_icon_type != ACT_MDL_ID.SK_ITEM_KAIHUKU && 
				pl_skill_data.skill_icon_type != ACT_MDL_ID.SK_ITEM_PARALYZE && 
				pl_skill_data.skill_icon_type != ACT_MDL_ID.SK_ITEM_POISON && 
				pl_skill_data.skill_icon_type != ACT_MDL_ID.SK_ITEM_SIBIREWANA && 
				pl_skill_data.skill_icon_type != ACT_MDL_ID.SK_ITEM_SLEEP && 
				pl_skill_data.skill_icon_type != ACT_MDL_ID.SK_ITEM_STAN
			  )
			{
				sp_keitai = false;
			}
		}
		
		if(m_hp <= 0) { sp_keitai = false; m_sp = 0.0f; }

		if(sp_keitai == true)
		{
			ActPlayerData				act_pl_data = ActLoadData.GetActPlayerData((ACT_PL_JOB)m_job);
			m_sp += (act_pl_data.m_numSpRecover + (m_param.sp_rcv * ActDef.ACT_STATUS_BASE01)) * m_buff.sp_speed * Time.deltaTime * 30.0f;
			if(m_sp > m_param.sp)
			{
				m_sp = m_param.sp;
			}
		}
	}

	/// <summary>
	/// Cooldowns count frames: they drop by 1 per call whatever the frame time.
	/// </summary>
	public void ExeSkill()
	{
		// クールダウンを減らす
		for(int i=0; i<ACT_SKILL_WAKU_MAX; i++)
		{
			if(m_cool_down_timer[i] > 0)
			{
				m_cool_down_timer[i]--;
			}
		}
	}

	/// <summary>
	/// Copies this player's stats, slot data and level from the load parameters, then selects the
	/// enchant elements.
	/// </summary>
	public void SetParam()
	{
		m_param.hp				= ActDef.act_load_param.player[m_index].param.hp;
		m_param.sp				= ActDef.act_load_param.player[m_index].param.sp;
		m_param.sp_rcv			= ActDef.act_load_param.player[m_index].param.sp_rcv;
		m_param.physical_at		= ActDef.act_load_param.player[m_index].param.physical_at;
		m_param.physical_df		= ActDef.act_load_param.player[m_index].param.physical_df;
		m_param.magic_at		= ActDef.act_load_param.player[m_index].param.magic_at;
		m_param.magic_df		= ActDef.act_load_param.player[m_index].param.magic_df;
		m_param.hit				= ActDef.act_load_param.player[m_index].param.hit;
		m_param.dodge			= ActDef.act_load_param.player[m_index].param.dodge;
		m_param.critical		= ActDef.act_load_param.player[m_index].param.critical;
		m_param.run_speed		= ActDef.act_load_param.player[m_index].param.run_speed;
		m_slot_data				= ActDef.act_load_param.player[m_index].slot_data;

		m_lv					= ActDef.act_load_param.player[m_index].lv;

		// エンチャントセット
		int						dentai_enc_max = -1;
		// Two passes. The first finds the highest positive add_val. The second flags every element
		// equal to it. Example: add_val [0,5,5,0] flags elements 1 and 2, the count becomes 2, and
		// element 1 is shown first. All zeros give count 0 and NONE.
		int						dentai_enc_val = 0;
		m_top_attribute_count = 0;
		for(int i=0; i<ActDef.ACT_BUKI_ENC_MAX; i++)
		{
			if(m_slot_data.attribute.add_val[i] > 0)
			{
				if(dentai_enc_max == -1 || dentai_enc_val < m_slot_data.attribute.add_val[i])
				{
					dentai_enc_max = i;
					dentai_enc_val = m_slot_data.attribute.add_val[i];
				}
			}
		}
		for(int i=0; i<ActDef.ACT_BUKI_ENC_MAX; i++)
		{
			// 手前の属性順に並び変え
			int enc_idx = ActDef.Clampi(i, 0, (int)ACT_BUKI_ENC.MAX - 1);

			if(m_slot_data.attribute.add_val[enc_idx] == dentai_enc_val && dentai_enc_val > 0)
			{
				m_enc_buki[enc_idx] = ActDef.ACT_USE_TRUE;
				m_top_attribute_count++;

				if(m_enc_buki_draw_no == -1)
				{
					m_enc_buki_draw_no = enc_idx;
					m_enc_buki_draw_timer = 0.1f;
				}
			}
		}
		m_enc = ACT_BUKI_ENC.NONE;
		if(dentai_enc_max != -1)
		{
			m_enc = (ACT_BUKI_ENC)m_enc_buki_draw_no;
		}
	}

	public void ExeEnchant()
	{
		bool enc_eff_init = true;
		ActPlayerData				act_pl_data = ActLoadData.GetActPlayerData((ACT_PL_JOB)m_job);

		ACT_EFFECT[]				enc_eff_check_list = {
															ACT_EFFECT.CM_ENCFIRE_AX,
															ACT_EFFECT.CM_ENCFIRE_BL,
															ACT_EFFECT.CM_ENCFIRE_SW,
															ACT_EFFECT.CM_ENCHOLY_AX,
															ACT_EFFECT.CM_ENCHOLY_BL,
															ACT_EFFECT.CM_ENCHOLY_SW,
															ACT_EFFECT.CM_ENCICE_AX,
															ACT_EFFECT.CM_ENCICE_BL,
															ACT_EFFECT.CM_ENCICE_SW,
															ACT_EFFECT.CM_ENCTHUNDER_AX,
															ACT_EFFECT.CM_ENCTHUNDER_BL,
															ACT_EFFECT.CM_ENCTHUNDER_SW,
															ACT_EFFECT.CM_ENCWIND_AX,
															ACT_EFFECT.CM_ENCWIND_BL,
															ACT_EFFECT.CM_ENCWIND_SW
														};
		for(int i=0; i<enc_eff_check_list.Length; i++)
		{
			if(CEffectManager.IsCreatedEffect(enc_eff_check_list[i]) == false)
			{
				enc_eff_init = false;
			}
		}

		// Rotation waits until all fifteen enchant effects listed above exist, and only runs with
		// a running timer and a tie count other than 1.
		if(enc_eff_init == true && m_enc_buki_draw_timer > 0.0f && m_top_attribute_count != 1)
		{
			m_enc_buki_draw_timer -= Time.deltaTime;
			if(m_enc_buki_draw_timer <= 0.0f)
			{
				switch(m_enc)
				{
				case ACT_BUKI_ENC.NONE:
					break;
				case ACT_BUKI_ENC.FIRE:
					EndEffectPlay((int)ACT_EFFECT_PLAY_PL.PLAYER_COMMON_BUKI_FIRE_ATK_AO + (int)act_pl_data.m_enumEnchantType);
					break;
				case ACT_BUKI_ENC.WATER:
					EndEffectPlay((int)ACT_EFFECT_PLAY_PL.PLAYER_COMMON_BUKI_WATER_ATK_AO + (int)act_pl_data.m_enumEnchantType);
					break;
				case ACT_BUKI_ENC.THUNDER:
					EndEffectPlay((int)ACT_EFFECT_PLAY_PL.PLAYER_COMMON_BUKI_THUNDER_ATK_AO + (int)act_pl_data.m_enumEnchantType);
					break;
				case ACT_BUKI_ENC.WIND:
					EndEffectPlay((int)ACT_EFFECT_PLAY_PL.PLAYER_COMMON_BUKI_WIND_ATK_AO + (int)act_pl_data.m_enumEnchantType);
					break;
				default:
					ActDef.DEBUG_BREAK();
					break;
				}

				if(m_job == (int)ACT_PL_JOB.NINJA_01)
				{
					switch(m_enc)
					{
					case ACT_BUKI_ENC.NONE:
						break;
					case ACT_BUKI_ENC.FIRE:
						EndEffectPlay((int)ACT_EFFECT_PLAY_PL.PLAYER_NINJA_USOKO_BUKI_FIRE_ATK_AO + (int)act_pl_data.m_enumEnchantType);
						break;
					case ACT_BUKI_ENC.WATER:
						EndEffectPlay((int)ACT_EFFECT_PLAY_PL.PLAYER_NINJA_USOKO_BUKI_WATER_ATK_AO + (int)act_pl_data.m_enumEnchantType);
						break;
					case ACT_BUKI_ENC.THUNDER:
						EndEffectPlay((int)ACT_EFFECT_PLAY_PL.PLAYER_NINJA_USOKO_BUKI_THUNDER_ATK_AO + (int)act_pl_data.m_enumEnchantType);
						break;
					case ACT_BUKI_ENC.WIND:
						EndEffectPlay((int)ACT_EFFECT_PLAY_PL.PLAYER_NINJA_USOKO_BUKI_WIND_ATK_AO + (int)act_pl_data.m_enumEnchantType);
						break;
					default:
						ActDef.DEBUG_BREAK();
						break;
					}
				}

				// Steps cyclically to the next flagged element, wrapping back to FIRE. Example:
				// FIRE and WIND flagged with WIND shown switches to FIRE. The ending effect,
				// including the ninja one, is stopped first, and then the timer reloads to
				// ACT_ENCHANT_DRAW_TIME.
				int temp_no = m_enc_buki_draw_no;
				for(int i=0; i<(int)ACT_BUKI_ENC.MAX; i++)
				{
					temp_no++;
					if(temp_no >= (int)ACT_BUKI_ENC.MAX)
					{
						temp_no = (int)ACT_BUKI_ENC.FIRE;
					}
					if(m_enc_buki[temp_no] == ActDef.ACT_USE_TRUE)
					{
						m_enc_buki_draw_no = temp_no;
						m_enc = (ACT_BUKI_ENC)m_enc_buki_draw_no;
						break;
					}
				}

				SetEnchant();
				m_enc_buki_draw_timer = ACT_ENCHANT_DRAW_TIME;
			}
		}
	}

	/// <summary>
	/// Starts the effect for m_enc: the common base plus the job's enchant type offset, plus the
	/// ninja base for NINJA_01. NONE plays nothing.
	/// </summary>
	public void SetEnchant()
	{
		ActPlayerData				act_pl_data = ActLoadData.GetActPlayerData((ACT_PL_JOB)m_job);
		if(m_job == (int)ACT_PL_JOB.NINJA_01)
		{
			switch(m_enc)
			{
			case ACT_BUKI_ENC.NONE:
				break;
			case ACT_BUKI_ENC.FIRE:
				SetEffectPlay((int)ACT_EFFECT_PLAY_PL.PLAYER_NINJA_USOKO_BUKI_FIRE_ATK_AO + (int)act_pl_data.m_enumEnchantType, m_chara_type, ACT_MOT_EFF_PLAY_ALL_OK, m_enc, ACT_ENCH_SCALE_ON);
				break;
			case ACT_BUKI_ENC.WATER:
				SetEffectPlay((int)ACT_EFFECT_PLAY_PL.PLAYER_NINJA_USOKO_BUKI_WATER_ATK_AO + (int)act_pl_data.m_enumEnchantType, m_chara_type, ACT_MOT_EFF_PLAY_ALL_OK, m_enc, ACT_ENCH_SCALE_ON);
				break;
			case ACT_BUKI_ENC.THUNDER:
				SetEffectPlay((int)ACT_EFFECT_PLAY_PL.PLAYER_NINJA_USOKO_BUKI_THUNDER_ATK_AO + (int)act_pl_data.m_enumEnchantType, m_chara_type, ACT_MOT_EFF_PLAY_ALL_OK, m_enc, ACT_ENCH_SCALE_ON);
				break;
			case ACT_BUKI_ENC.WIND:
				SetEffectPlay((int)ACT_EFFECT_PLAY_PL.PLAYER_NINJA_USOKO_BUKI_WIND_ATK_AO + (int)act_pl_data.m_enumEnchantType, m_chara_type, ACT_MOT_EFF_PLAY_ALL_OK, m_enc, ACT_ENCH_SCALE_ON);
				break;
			default:
				ActDef.DEBUG_BREAK();
				break;
			}
		}

		switch(m_enc)
		{
		case ACT_BUKI_ENC.NONE:
			break;
		case ACT_BUKI_ENC.FIRE:
			SetEffectPlay((int)ACT_EFFECT_PLAY_PL.PLAYER_COMMON_BUKI_FIRE_ATK_AO + (int)act_pl_data.m_enumEnchantType, m_chara_type, ACT_MOT_EFF_PLAY_ALL_OK, m_enc, ACT_ENCH_SCALE_ON);
			break;
		case ACT_BUKI_ENC.WATER:
			SetEffectPlay((int)ACT_EFFECT_PLAY_PL.PLAYER_COMMON_BUKI_WATER_ATK_AO + (int)act_pl_data.m_enumEnchantType, m_chara_type, ACT_MOT_EFF_PLAY_ALL_OK, m_enc, ACT_ENCH_SCALE_ON);
			break;
		case ACT_BUKI_ENC.THUNDER:
			SetEffectPlay((int)ACT_EFFECT_PLAY_PL.PLAYER_COMMON_BUKI_THUNDER_ATK_AO + (int)act_pl_data.m_enumEnchantType, m_chara_type, ACT_MOT_EFF_PLAY_ALL_OK, m_enc, ACT_ENCH_SCALE_ON);
			break;
		case ACT_BUKI_ENC.WIND:
			SetEffectPlay((int)ACT_EFFECT_PLAY_PL.PLAYER_COMMON_BUKI_WIND_ATK_AO + (int)act_pl_data.m_enumEnchantType, m_chara_type, ACT_MOT_EFF_PLAY_ALL_OK, m_enc, ACT_ENCH_SCALE_ON);
			break;
		default:
			ActDef.DEBUG_BREAK();
			break;
		}
	}

	public void SetGhostEffect()
	{
	}

	/// <summary>
	/// Starts the auto-heal status for hp_auto_type 1 to 5 when hp_auto is positive. Type 0
	/// triggers the debug break, and other types do nothing.
	/// </summary>
	public void SetPassiveSkill()
	{
		if(ActDef.act_load_param.player[m_index].hp_auto > 0)
		{
			switch(ActDef.act_load_param.player[m_index].hp_auto_type)
			{
			case 0:
				ActDef.DEBUG_BREAK();
				break;
			case 1:
				SetStatusChange(ACT_STATUS_CHANGE.HP_AUTO01, ACT_CHARA_TYPE.MY_PLAYER, 1.0f, false, 0);
				break;
			case 2:
				SetStatusChange(ACT_STATUS_CHANGE.HP_AUTO02, ACT_CHARA_TYPE.MY_PLAYER, 1.0f, false, 0);
				break;
			case 3:
				SetStatusChange(ACT_STATUS_CHANGE.HP_AUTO03, ACT_CHARA_TYPE.MY_PLAYER, 1.0f, false, 0);
				break;
			case 4:
				SetStatusChange(ACT_STATUS_CHANGE.HP_AUTO04, ACT_CHARA_TYPE.MY_PLAYER, 1.0f, false, 0);
				break;
			case 5:
				SetStatusChange(ACT_STATUS_CHANGE.HP_AUTO05, ACT_CHARA_TYPE.MY_PLAYER, 1.0f, false, 0);
				break;
			}
		}
	}

	public void ExeComboSkill()
	{
	}

	/// <summary>
	/// While charging (LP or RUN), builds charge power and drains SP at m_numSpCharge × sp_keigen ×
	/// deltaTime × 30. The end type comes from GetChargeEndManiAttackType with a fixed power of
	/// 2.0, which selects level 2. With ED_1 the power stays 0, with ED_2 it is capped at 1, and
	/// with ED_3 it grows without a cap.
	/// </summary>
	public void ExecCharge()
	{
		ActPlayerData				act_pl_data = ActLoadData.GetActPlayerData((ACT_PL_JOB)m_job);

		if(m_charge_state == ACT_CHARGE_STATE.LP || m_charge_state == ACT_CHARGE_STATE.RUN)
		{
			MANI_ATTACK_TYPE_PL		charge_type = GetChargeEndManiAttackType(2.0f, m_lv);
			if(charge_type == MANI_ATTACK_TYPE_PL.ATTACK_CHARGE_ED_1)
			{
				m_charge_pow = 0.0f;
			}
			else if(charge_type == MANI_ATTACK_TYPE_PL.ATTACK_CHARGE_ED_2)
			{
				m_charge_pow += Time.deltaTime;
				m_charge_pow = ActDef.Clampf(m_charge_pow, 0.0f, 1.0f);
			}
			else
			{
				m_charge_pow += Time.deltaTime;
			}

			m_sp -= (act_pl_data.m_numSpCharge * m_buff.sp_keigen * Time.deltaTime * 30.0f);

			m_sp = ActDef.Clampf(m_sp, 0.0f, m_param.sp);
		}
	}

	/// <summary>
	/// Each guard level drains SP at its own m_numSpGuard rate, indexed 0 to 2 by guard level,
	/// during start, loop, impact and end.
	/// </summary>
	public void ExecGuard()
	{
		ActPlayerData				act_pl_data = ActLoadData.GetActPlayerData((ACT_PL_JOB)m_job);

		if(m_motion_state == (int)ACT_MOTION_PL_STATE.GUARD_LP_1 || m_motion_state == (int)ACT_MOTION_PL_STATE.GUARD_START_1 || m_motion_state == (int)ACT_MOTION_PL_STATE.GUARD_IT_1 || m_motion_state == (int)ACT_MOTION_PL_STATE.GUARD_END_1)
		{
			m_sp -= (act_pl_data.m_numSpGuard[0] * m_buff.sp_keigen * Time.deltaTime * 30.0f);
			m_sp = ActDef.Clampf(m_sp, 0.0f, m_param.sp);
		}
		else if(m_motion_state == (int)ACT_MOTION_PL_STATE.GUARD_LP_2 || m_motion_state == (int)ACT_MOTION_PL_STATE.GUARD_START_2 || m_motion_state == (int)ACT_MOTION_PL_STATE.GUARD_IT_2 || m_motion_state == (int)ACT_MOTION_PL_STATE.GUARD_END_2)
		{
			m_sp -= (act_pl_data.m_numSpGuard[1] * m_buff.sp_keigen * Time.deltaTime * 30.0f);
			m_sp = ActDef.Clampf(m_sp, 0.0f, m_param.sp);
		}
		else if(m_motion_state == (int)ACT_MOTION_PL_STATE.GUARD_LP_3 || m_motion_state == (int)ACT_MOTION_PL_STATE.GUARD_START_3 || m_motion_state == (int)ACT_MOTION_PL_STATE.GUARD_IT_3 || m_motion_state == (int)ACT_MOTION_PL_STATE.GUARD_END_3)
		{
			m_sp -= (act_pl_data.m_numSpGuard[2] * m_buff.sp_keigen * Time.deltaTime * 30.0f);
			m_sp = ActDef.Clampf(m_sp, 0.0f, m_param.sp);
		}
	}

	/// <summary>
	/// True when this job has a real motion for ATTACK_CHARGE_RUN.
	/// </summary>
	public bool IsChargeRun()
	{
        ActMotionPlayerData act_mot_run		= ActLoadData.GetActMotionPlayerData(ACT_MOTION_PL_STATE.ATTACK_CHARGE_RUN, (ACT_PL_JOB)m_job);
		if(act_mot_run != null && act_mot_run.m_enumMotionID != ACT_MOT_ID.NONE)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Resets the AI action state and any queued warikomi. Distance type becomes CLOSE, not the
	/// NONE the constructor uses.
	/// </summary>
	public void ClearAiEx()
	{
		m_ai_kyori_type = ACT_AI_KYORI_TYPE.CLOSE;
		m_ai_act_no = 0;
		m_ai_think_timer = 0;
		m_ai_ex_play = ACT_EX_PLAY_STATE.NONE;
		m_ai_ex_no = 0;
		m_ai_ex_counter = 0;
		m_ai_ex_play_idx = 0;
		m_ai_act_end = 0;
		m_warikomi_motion_state = -1;
	}

	/// <summary>
	/// First search: the frame whose skill owns mot_state, which sets frame, attack index and id.
	/// Second search: the stock slot owning it, which overwrites the index and id. out_skill_stock
	/// is not reset, so callers must pass NONE or the stock loop stops after its first slot.
	/// </summary>
	public void GetNowSkillInfo( ref ACT_SKILL_WAKU out_now_skill_waku, ref int out_now_skill_no, ref ACT_PL_SKILL out_skill_id, ref ACT_SKILL_STOCK out_skill_stock, ACT_MOTION_PL_STATE mot_state )
	{
		out_now_skill_waku = ACT_SKILL_WAKU.NONE;
		out_now_skill_no = -1;
		out_skill_id = ACT_PL_SKILL.NONE;

		for(int i=0; i<ACT_SKILL_WAKU_MAX; i++)
		{
			ActPlayerSkillData			pl_skill = ActLoadData.GetActPlayerSkillData(m_skill_id[i]);
	
			for(int j=0; j<ACT_SKILL_ATTACK_MAX; j++)
			{
				if(pl_skill.at_mot[j] == mot_state)
				{
					out_now_skill_waku = (ACT_SKILL_WAKU)i;
					out_now_skill_no = j;
					out_skill_id = m_skill_id[i];
					break;
				}
			}

			if(out_now_skill_waku != ACT_SKILL_WAKU.NONE)
			{
				break;
			}
		}

		// ストックから検索
		for(int i=0; i<ACT_SKILL_STOCK_MAX; i++)
		{
			ActPlayerSkillData			pl_skill = ActLoadData.GetActPlayerSkillData(m_skill_stock[i]);
	
			for(int j=0; j<ACT_SKILL_ATTACK_MAX; j++)
			{
				if(pl_skill.at_mot[j] == mot_state)
				{
					out_skill_stock = (ACT_SKILL_STOCK)i;
					out_now_skill_no = j;
					out_skill_id = m_skill_stock[i];
					break;
				}
			}

			if(out_skill_stock != ACT_SKILL_STOCK.NONE)
			{
				break;
			}
		}
	}

	/// <summary>
	/// Full cooldown of the skill in skill_waku, for comparison with m_cool_down_timer.
	/// </summary>
	public int GetCoodDownCountMax(ACT_SKILL_WAKU skill_waku)
	{
		ActPlayerSkillData			pl_skill = ActLoadData.GetActPlayerSkillData(m_skill_id[(int)skill_waku]);
		return pl_skill.cool_down;
	}

	/// <summary>
	/// Rolls rand % ACT_STATUS_BASE00 against the slot's probability for the current element. The
	/// element applies only when the roll is lower, so the probability is in units of
	/// ACT_STATUS_BASE00.
	/// </summary>
	public ACT_BUKI_ENC CalcEnchantDamage()
	{
		ACT_BUKI_ENC			enc = ACT_BUKI_ENC.NONE;
		if(this.m_enc != ACT_BUKI_ENC.NONE)
		{
			int temp = ActDef.ACT_RAND_I() % ActDef.ACT_STATUS_BASE00;
			if(temp < m_slot_data.enc_prob[(int)this.m_enc])
			{
				enc = this.m_enc;
			}
		}
		return enc;
	}

	/// <summary>
	/// Same roll against the DRAIN ability value. Returns 1 when drain applies.
	/// </summary>
	public int CalcDrainDanage()
	{
		int				temp = ActDef.ACT_RAND_I() % ActDef.ACT_STATUS_BASE00;
		if(temp < m_slot_data.ability[(int)ACT_EQUIP_ABILITY.DRAIN])
		{
			return 1;
		}
		return 0;
	}

	/// <summary>
	/// Returns the first frame whose skill has charge set to 1, or NONE.
	/// </summary>
	public ACT_SKILL_WAKU GetChargeButton()
	{
		ACT_SKILL_WAKU				charge_skill_waku = ACT_SKILL_WAKU.NONE;
		for(int i=0; i<(int)ACT_SKILL_WAKU_MAX; i++)
		{
			ActPlayerSkillData			pl_skill_data = ActLoadData.GetActPlayerSkillData(m_skill_id[i]);
			if(pl_skill_data.charge == 1)
			{
				charge_skill_waku = (ACT_SKILL_WAKU)i;
				break;
			}
		}
		return charge_skill_waku;
	}

	/// <summary>
	/// With the pad active, returns camera yaw plus pad angle. Otherwise returns the current facing
	/// and sets pad_nutral to true.
	/// </summary>
	public float GetPadRotY(ref int pad_nutral)
	{
		float				pad_rot_y = 0.0f;
		pad_nutral = ActDef.ACT_USE_FALSE;

		float				camera_rot_y = Camera.main.transform.localEulerAngles.y;
		
		if(ActDef.m_act_pad.pad_rot_flag == true)
		{
			pad_rot_y = camera_rot_y + ActDef.m_act_pad.pad_rot;
		}
		else
		{
			pad_rot_y = m_rot_y;
			pad_nutral = ActDef.ACT_USE_TRUE;
		}

		return pad_rot_y;
	}

	/// <summary>
	/// Charge level: power below 1 gives 0, below 2 gives 1, otherwise 2. The result is the highest
	/// level up to that one whose lv_lock_charge the player level meets. Example: power 1.5, locks
	/// [1,10,20], level 15 gives ED_2. Relies on ED_1 to ED_3 being consecutive enum values.
	/// </summary>
	public MANI_ATTACK_TYPE_PL GetChargeEndManiAttackType(float charge_pow, int lv)
	{
		MANI_ATTACK_TYPE_PL			out_attack_type = MANI_ATTACK_TYPE_PL.ATTACK_CHARGE_ED_1;

		ACT_SKILL_WAKU				charge_skill_waku = GetChargeButton();
		if(charge_skill_waku != ACT_SKILL_WAKU.NONE)
		{
			ActPlayerSkillData			pl_skill_data = ActLoadData.GetActPlayerSkillData(m_skill_id[(int)charge_skill_waku]);

			int				charge_lv = 0;
			if(charge_pow < 1.0f) { charge_lv = 0; }	// レベル1
			else if(charge_pow < 2.0f) { charge_lv = 1; }	// レベル2
			else { charge_lv = 2; }	// レベル3

			for(int i=0; i<(int)ACT_CHARGE_ED_LV.MAX; i++)
			{
				if(i <= charge_lv && pl_skill_data.lv_lock_charge[i] <= lv)
				{
					out_attack_type = (MANI_ATTACK_TYPE_PL)(MANI_ATTACK_TYPE_PL.ATTACK_CHARGE_ED_1 + i);
				}
			}
		}

		return out_attack_type;
	}

	public void Event_SKILL_CHANGE( ActEventBase ev_base, ActEvent_SKILL_CHANGE ev_data)
	{
		// TYPE_1 fills frames 1 and up from stock 1 and up. Other types fill them from SKILL_4 and
		// up. Frame 0 is never changed.
		m_skill_set_type = ev_data.skill_set_type;

		if(m_skill_set_type == ACT_SKILL_SET_TYPE.TYPE_1) 
		{
			for(int i=1; i<ACT_SKILL_WAKU_MAX; i++)
			{
				m_skill_id[i] = m_skill_stock[i];
			}
		}
		else 
		{
			for(int i=(int)ACT_SKILL_STOCK.SKILL_4; i<ACT_SKILL_STOCK_MAX; i++)
			{
				m_skill_id[i - (int)ACT_SKILL_STOCK.SKILL_4 + 1] = m_skill_stock[i];
			}
		}
	}

	// 必要なエフェクトなどを検索し、参照するリストを返す
	public static void AnalysisActData( ref Dictionary<ACT_EFFECT, int> _list_result, ACT_PL_SKILL[] _list_skill, ACT_PL_JOB _enum_job, int _num_auto_heal_type )
	{
		// Builds the motion list: equipped skill motions, then the common motions, then every
		// follow-up state. It then counts per motion the attacks' effects, and adds the assets
		// every player needs. The overload below does the same for fly types.
		List<ACT_MOTION_PL_STATE>			_list_motion;

		_list_motion = new List<ACT_MOTION_PL_STATE>();

		AnalysisActPlayerSkillData(ref _list_motion, _list_skill);
		AddCommonMotionState(ref _list_motion);
		AnalysisActMotionState(ref _list_motion, _enum_job);

		_list_result = new Dictionary<ACT_EFFECT, int>();
		AnalysisActMotionData(ref _list_result, _list_motion, _enum_job);

		_list_motion = null;

		AnalysisCommonData(ref _list_result, _enum_job, _num_auto_heal_type);
	}
	public static void AnalysisActData( ref Dictionary<ACT_ATTACK_PL_FLY, int> _list_result, ACT_PL_SKILL[] _list_skill, ACT_PL_JOB _enum_job, int _num_auto_heal_type )
	{
		List<ACT_MOTION_PL_STATE>			_list_motion;

		_list_motion = new List<ACT_MOTION_PL_STATE>();

		AnalysisActPlayerSkillData(ref _list_motion, _list_skill);
		AddCommonMotionState(ref _list_motion);
		AnalysisActMotionState(ref _list_motion, _enum_job);

		_list_result = new Dictionary<ACT_ATTACK_PL_FLY, int>();
		AnalysisActMotionData(ref _list_result, _list_motion, _enum_job);

		_list_motion = null;

		AnalysisCommonData(ref _list_result, _num_auto_heal_type);
	}
	/// <summary>
	/// NO_SET slots are skipped. Every attack motion of each skill is added.
	/// </summary>
	protected static void AnalysisActPlayerSkillData( ref List<ACT_MOTION_PL_STATE> _list_motion, ACT_PL_SKILL[] _list_skill )
	{
		for(int loop_skill=_list_skill.Length - 1; 0 <= loop_skill; loop_skill--)
		{
			ACT_PL_SKILL						enum_skill = _list_skill[loop_skill];

			if(enum_skill != ACT_PL_SKILL.NO_SET)
			{
				ActPlayerSkillData					act_pl_skill;

				act_pl_skill = ActLoadData.GetActPlayerSkillData(enum_skill);
				if(act_pl_skill != null)
				{
					for(int loop_att_mot=act_pl_skill.at_mot.Length - 1; 0 <= loop_att_mot; loop_att_mot--)
					{
						AddActMotionStateList(ref _list_motion, act_pl_skill.at_mot[loop_att_mot]);
					}
				}
			}
		}
	}
	protected static void AddCommonMotionState( ref List<ACT_MOTION_PL_STATE> _list_motion )
	{
		foreach(ACT_MOTION_PL_STATE tmp_motion_state in s_common_motion_state)
		{
			AddActMotionStateList(ref _list_motion, tmp_motion_state);
		}
	}
	protected static void AnalysisActMotionState( ref List<ACT_MOTION_PL_STATE> _list_motion, ACT_PL_JOB _enum_job )
	{
		// The list grows during the loop and Count is read each pass, so appended follow-up states
		// are themselves visited.
		for(int loop_motion=0; loop_motion < _list_motion.Count; loop_motion++)
		{
			ActMotionPlayerState				act_motion_state;

			act_motion_state = ActLoadData.GetActMotionPlayerState(_list_motion[loop_motion]);
			if(act_motion_state != null)
			{
				AddActMotionStateList(ref _list_motion, act_motion_state.GetNextMotionState(_enum_job));
			}
		}
	}
	
	// 参加者はすべてもつ
	protected static void AnalysisCommonData( ref Dictionary<ACT_EFFECT, int> _dic_effect, ACT_PL_JOB _enum_job, int _num_auto_heal_type )
	{
		// ステータス
		if(s_auto_heal_status_change.ContainsKey(_num_auto_heal_type) == true)
		{
			// Every player registers the same fixed set once: its own auto-heal, numb, three last
			// stands, ghost, sleep and stun, the item-get fly and aura, and the enchant effects
			// with the job offset. NINJA_01 registers both enchant tables.
			AnalysisActStatusChangeData(ref _dic_effect, s_auto_heal_status_change[_num_auto_heal_type], 1);
		}	// HP 自己回復(各自の持つ)

		AnalysisActStatusChangeData(ref _dic_effect, ACT_STATUS_CHANGE.NUMB, 1);	// 金縛り
		AnalysisActStatusChangeData(ref _dic_effect, ACT_STATUS_CHANGE.LAST_STAND1, 1);	// ラストスタンド01
		AnalysisActStatusChangeData(ref _dic_effect, ACT_STATUS_CHANGE.LAST_STAND2, 1);	// ラストスタンド02
		AnalysisActStatusChangeData(ref _dic_effect, ACT_STATUS_CHANGE.LAST_STAND3, 1);	// ラストスタンド03
		AnalysisActStatusChangeData(ref _dic_effect, ACT_STATUS_CHANGE.PL_GHOST, 1);	// ゴースト効果
		AnalysisActStatusChangeData(ref _dic_effect, ACT_STATUS_CHANGE.SLEEP, 1);	// 眠り
		AnalysisActStatusChangeData(ref _dic_effect, ACT_STATUS_CHANGE.STUN, 1);	// スタン

		// ファイル
		AnalysisActAttackFlyData(ref _dic_effect, ACT_ATTACK_PL_FLY.PL_EFF_ITEMGET, 1);	// プレイヤー用アイテム取得エフェクト

		// データ内に存在しないエフェクト
		CActCharaBase.AddCountDictionary<ACT_EFFECT>(ref _dic_effect, ACT_EFFECT.CM_ITEMGET, 1);	// アイテム取得オーラ

		ActPlayerData				act_pl_data = ActLoadData.GetActPlayerData(_enum_job);
		if(act_pl_data != null)
		{
			foreach(KeyValuePair<ACT_BUKI_ENC,ACT_EFFECT_PLAY_PL> loop_enchant in s_enchant_effect_play)
			{
				ACT_EFFECT_PLAY_PL					enum_effect_play;

				enum_effect_play = (ACT_EFFECT_PLAY_PL)((short)loop_enchant.Value + (int)act_pl_data.m_enumEnchantType);
				AnalysisActEffectPlayData(ref _dic_effect, enum_effect_play, 1);
			}

			// エンチャントの登録
			if(_enum_job == ACT_PL_JOB.NINJA_01)
			{
				foreach(KeyValuePair<ACT_BUKI_ENC,ACT_EFFECT_PLAY_PL> loop_enchant in s_enchant_effect_play_ninja)
				{
					ACT_EFFECT_PLAY_PL					enum_effect_play;

					enum_effect_play = (ACT_EFFECT_PLAY_PL)((short)loop_enchant.Value + (int)act_pl_data.m_enumEnchantType);
					AnalysisActEffectPlayData(ref _dic_effect, enum_effect_play, 1);
				}
			}
		}
	}
	protected static void AnalysisCommonData( ref Dictionary<ACT_ATTACK_PL_FLY, int> _dic_attack_fly, int _num_auto_heal_type )
	{
		// ステータス
		if(s_auto_heal_status_change.ContainsKey(_num_auto_heal_type) == true)
		{
			AnalysisActStatusChangeData(ref _dic_attack_fly, s_auto_heal_status_change[_num_auto_heal_type], 1);
		}	// HP 自己回復(各自の持つ)

		AnalysisActStatusChangeData(ref _dic_attack_fly, ACT_STATUS_CHANGE.NUMB, 1);	// 金縛り
		AnalysisActStatusChangeData(ref _dic_attack_fly, ACT_STATUS_CHANGE.LAST_STAND1, 1);	// ラストスタンド01
		AnalysisActStatusChangeData(ref _dic_attack_fly, ACT_STATUS_CHANGE.LAST_STAND2, 1);	// ラストスタンド02
		AnalysisActStatusChangeData(ref _dic_attack_fly, ACT_STATUS_CHANGE.LAST_STAND3, 1);	// ラストスタンド03
		AnalysisActStatusChangeData(ref _dic_attack_fly, ACT_STATUS_CHANGE.PL_GHOST, 1);	// ゴースト効果
		AnalysisActStatusChangeData(ref _dic_attack_fly, ACT_STATUS_CHANGE.SLEEP, 1);	// 眠り
		AnalysisActStatusChangeData(ref _dic_attack_fly, ACT_STATUS_CHANGE.STUN, 1);	// スタン

		// ファイル
		AnalysisActAttackFlyData(ref _dic_attack_fly, ACT_ATTACK_PL_FLY.PL_EFF_ITEMGET, 1);	// プレイヤー用アイテム取得エフェクト
	}
	// モーションデータからファイルを探す
	protected static void AnalysisActMotionData( ref Dictionary<ACT_EFFECT, int> _dic_effect, List<ACT_MOTION_PL_STATE> _list_motion, ACT_PL_JOB _enum_job )
	{
		// Each motion's attacks are tallied into a fresh dictionary, then folded into the result
		// with ComparisonCountDictionary. The attack loop stops at the first NONE job id.
		foreach(ACT_MOTION_PL_STATE loop_motion in _list_motion)
		{
			ActMotionPlayerData						act_motion_pl_data;

			act_motion_pl_data = ActLoadData.GetActMotionPlayerData(loop_motion, _enum_job);
			if(act_motion_pl_data != null)
			{
				Dictionary<ACT_EFFECT, int>				dic_effect_tmp;

				dic_effect_tmp = new Dictionary<ACT_EFFECT, int>();

				for(int loop_at_pl_move=0; ;loop_at_pl_move++)
				{
					ACT_ATTACK_PL_JOB						enum_at_pl_job;

					enum_at_pl_job = act_motion_pl_data.GetAttackJobID(loop_at_pl_move);
					if(enum_at_pl_job == ACT_ATTACK_PL_JOB.NONE)
					{
						break;
					}

					ACT_ATTACK_PL 							enum_at_pl;

					enum_at_pl = ActLoadData.GetActAttackPlayerJobData(enum_at_pl_job, _enum_job);
					if(enum_at_pl != ACT_ATTACK_PL.NONE)
					{
						AnalysisActAttackData(ref dic_effect_tmp, enum_at_pl, 1);
					}
				}

				CActCharaBase.ComparisonCountDictionary<ACT_EFFECT>(ref _dic_effect, ref dic_effect_tmp);
				dic_effect_tmp = null;
			}
		}
	}
	protected static void AnalysisActMotionData( ref Dictionary<ACT_ATTACK_PL_FLY, int> _dic_fly, List<ACT_MOTION_PL_STATE> _list_motion, ACT_PL_JOB _enum_job )
	{
		foreach(ACT_MOTION_PL_STATE loop_motion in _list_motion)
		{
			ActMotionPlayerData						act_motion_pl_data;

			act_motion_pl_data = ActLoadData.GetActMotionPlayerData(loop_motion, _enum_job);
			if(act_motion_pl_data != null)
			{
				Dictionary<ACT_ATTACK_PL_FLY, int>		dic_fly_tmp;

				dic_fly_tmp = new Dictionary<ACT_ATTACK_PL_FLY, int>();

				for(int loop_at_pl_move=0; ;loop_at_pl_move++)
				{
					ACT_ATTACK_PL_JOB						enum_at_pl_job;

					enum_at_pl_job = act_motion_pl_data.GetAttackJobID(loop_at_pl_move);
					if(enum_at_pl_job == ACT_ATTACK_PL_JOB.NONE)
					{
						break;
					}

					ACT_ATTACK_PL 							enum_at_pl;

					enum_at_pl = ActLoadData.GetActAttackPlayerJobData(enum_at_pl_job, _enum_job);
					if(enum_at_pl != ACT_ATTACK_PL.NONE)
					{
						AnalysisActAttackData(ref dic_fly_tmp, enum_at_pl, 1);
					}
				}

				CActCharaBase.ComparisonCountDictionary<ACT_ATTACK_PL_FLY>(ref _dic_fly, ref dic_fly_tmp);
				dic_fly_tmp = null;
			}
		}
	}

	// 使用しているアタックにあるエフェクト、アタックフライを探す
	// (Effect,Fly)
	protected static void AnalysisActAttackData( ref Dictionary<ACT_EFFECT, int> _dic_effect, ACT_ATTACK_PL _enum_attack, int _num_count )
	{
		// An attack's asset needs are the sum of its hit data, attached flies and played effects.
		// The fly overload below skips effect plays.
		ActAttackData						act_attack_data;

		act_attack_data = ActLoadData.GetActAttackPlayerData(_enum_attack);
		if(act_attack_data != null)
		{
			// ヒット判定(ステータス、Fly)
			for(int loop_hit=act_attack_data.hit.Length - 1; 0 <= loop_hit; loop_hit--)
			{
				AnalysisActAttackHitData(ref _dic_effect, (ACT_ATTACK_PL_HIT)act_attack_data.hit[loop_hit], _num_count);
			}

			// 付属Fly情報
			for(int loop_fly=act_attack_data.fly.Length - 1; 0 <= loop_fly; loop_fly--)
			{
				AnalysisActAttackFlyData(ref _dic_effect, (ACT_ATTACK_PL_FLY)act_attack_data.fly[loop_fly], _num_count);
			}

			for(int loop_effect=act_attack_data.eff_play.Length - 1; 0 <= loop_effect; loop_effect--)
			{
				AnalysisActEffectPlayData(ref _dic_effect, (ACT_EFFECT_PLAY_PL)act_attack_data.eff_play[loop_effect], _num_count);
			}
		}
	}
	protected static void AnalysisActAttackData( ref Dictionary<ACT_ATTACK_PL_FLY, int> _dic_fly, ACT_ATTACK_PL _enum_attack, int _num_count )
	{
		ActAttackData						act_attack_data;

		act_attack_data = ActLoadData.GetActAttackPlayerData(_enum_attack);
		if(act_attack_data != null)
		{
			// ヒット判定(ステータス、Fly)
			for(int loop_hit=act_attack_data.hit.Length - 1; 0 <= loop_hit; loop_hit--)
			{
				AnalysisActAttackHitData(ref _dic_fly, (ACT_ATTACK_PL_HIT)act_attack_data.hit[loop_hit], _num_count);
			}

			// 付属Fly情報
			for(int loop_fly=act_attack_data.fly.Length - 1; 0 <= loop_fly; loop_fly--)
			{
				AnalysisActAttackFlyData(ref _dic_fly, (ACT_ATTACK_PL_FLY)act_attack_data.fly[loop_fly], _num_count);
			}
		}
	}
	// ヒットデータからファイルを探す
	// (Effect,Fly)
	protected static int AnalysisActAttackHitData_GetHitCount(ActAttackHitData _attack_hit_data)
	{
		// Instance count is the hit radius truncated plus one, so a radius of 3.0 gives 4, with
		// the cap at 8 applied on the else branch.
		int						hit_count;

		hit_count = ((int)_attack_hit_data.radius) + 1;
		if((sbyte)_attack_hit_data.hit_target == 1 && (sbyte)_attack_hit_data.hit_target == 2)
		{
			if(hit_count > ActDef.act_load_param.player_count)
			{
				hit_count = ActDef.act_load_param.player_count;
			}
		}
		else
		{
			if(hit_count > 8)
			{
				hit_count = 8;
			}
		}

		return hit_count;
	}
	protected static void AnalysisActAttackHitData( ref Dictionary<ACT_EFFECT, int> _dic_effect, ACT_ATTACK_PL_HIT _enum_attack_hit, int _num_count )
	{
		ActAttackHitData					act_attack_hit_data;

		act_attack_hit_data = ActLoadData.GetActAttackPlayerHitData(_enum_attack_hit);
		if(act_attack_hit_data != null)
		{
			// Each hit's status change and damage effect is counted once per possible hit target,
			// times the caller's count.
			int											num_volume = AnalysisActAttackHitData_GetHitCount(act_attack_hit_data) * _num_count;

			// ステータス
			AnalysisActStatusChangeData(ref _dic_effect, act_attack_hit_data.status_change, num_volume);

			// ファイル
			AnalysisActEffectPlayData(ref _dic_effect, (ACT_EFFECT_PLAY_PL)act_attack_hit_data.damage_eff, num_volume);
		}
	}
	protected static void AnalysisActAttackHitData( ref Dictionary<ACT_ATTACK_PL_FLY, int> _dic_fly, ACT_ATTACK_PL_HIT _enum_attack_hit, int _num_count )
	{
		ActAttackHitData					act_attack_hit_data;

		act_attack_hit_data = ActLoadData.GetActAttackPlayerHitData(_enum_attack_hit);
		if(act_attack_hit_data != null)
		{
			int											num_volume = AnalysisActAttackHitData_GetHitCount(act_attack_hit_data) * _num_count;

			// ステータス
			AnalysisActStatusChangeData(ref _dic_fly, act_attack_hit_data.status_change, num_volume);
		}
	}
	// アタックフライデータからファイルを探す
	// (Effect,Fly)
	protected static void AnalysisActAttackFlyData( ref Dictionary<ACT_EFFECT, int> _dic_effect, ACT_ATTACK_PL_FLY _enum_attack_fly, int _num_count )
	{
		// A fly's assets are counted twice per use: its own effect and its bom attack, analysed
		// recursively with the doubled volume.
		ActAttackFlyData						act_attack_fly_data;

		act_attack_fly_data = ActLoadData.GetActAttackPlayerFlyData(_enum_attack_fly);
		if(act_attack_fly_data != null)
		{
			int										num_volume = _num_count * 2;

			// エフェクト
			if(act_attack_fly_data.eff_id != ACT_EFFECT.NONE)
			{
				CActCharaBase.AddCountDictionary<ACT_EFFECT>(ref _dic_effect, act_attack_fly_data.eff_id, num_volume);
			}

			// 自爆
			AnalysisActAttackData(ref _dic_effect, (ACT_ATTACK_PL)act_attack_fly_data.bom_at_id, num_volume);
		}
	}
	/// <summary>
	/// Registers the fly type itself with double the count. One use gives 2 instances, which
	/// LoadPlayerFly then loads.
	/// </summary>
	protected static void AnalysisActAttackFlyData( ref Dictionary<ACT_ATTACK_PL_FLY, int> _dic_fly, ACT_ATTACK_PL_FLY _enum_attack_fly, int _num_count )
	{
		ActAttackFlyData						act_attack_fly_data;

		act_attack_fly_data = ActLoadData.GetActAttackPlayerFlyData(_enum_attack_fly);
		if(act_attack_fly_data != null)
		{
			int										num_volume = _num_count * 2;

			// 自爆
			CActCharaBase.AddCountDictionary<ACT_ATTACK_PL_FLY>(ref _dic_fly, _enum_attack_fly, num_volume);
			AnalysisActAttackData(ref _dic_fly, (ACT_ATTACK_PL)act_attack_fly_data.bom_at_id, num_volume);
		}
	}
	// ステータスチェンジデータからファイルを探す
	// (Effect,Fly)
	protected static void AnalysisActStatusChangeData( ref Dictionary<ACT_EFFECT, int> _dic_effect, ACT_STATUS_CHANGE _enum_status_change, int _num_count )
	{
		// A status change contributes its attack, fly attack, hit and fly data, plus its own
		// effect, all with the caller's count.
		ActStatusChangeData						act_status_change_data;

		act_status_change_data = ActLoadData.GetActStatusChangeData(_enum_status_change);
		if(act_status_change_data != null)
		{
			// HitData指定
			AnalysisActAttackData(ref _dic_effect, (ACT_ATTACK_PL)act_status_change_data.at_id, _num_count);
			AnalysisActAttackData(ref _dic_effect, (ACT_ATTACK_PL)act_status_change_data.fly_at_id, _num_count);
			AnalysisActAttackHitData(ref _dic_effect, (ACT_ATTACK_PL_HIT)act_status_change_data.hit_id, _num_count);
			AnalysisActAttackFlyData(ref _dic_effect, (ACT_ATTACK_PL_FLY)act_status_change_data.fly_id, _num_count);

			// ファイル
			AnalysisActEffectPlayData(ref _dic_effect, (ACT_EFFECT_PLAY_PL)act_status_change_data.eff, _num_count);
		}
	}
	protected static void AnalysisActStatusChangeData( ref Dictionary<ACT_ATTACK_PL_FLY, int> _dic_fly, ACT_STATUS_CHANGE _enum_status_change, int _num_count )
	{
		ActStatusChangeData						act_status_change_data;

		act_status_change_data = ActLoadData.GetActStatusChangeData(_enum_status_change);
		if(act_status_change_data != null)
		{
			// HitData指定
			AnalysisActAttackData(ref _dic_fly, (ACT_ATTACK_PL)act_status_change_data.at_id, _num_count);
			AnalysisActAttackData(ref _dic_fly, (ACT_ATTACK_PL)act_status_change_data.fly_at_id, _num_count);
			AnalysisActAttackHitData(ref _dic_fly, (ACT_ATTACK_PL_HIT)act_status_change_data.hit_id, _num_count);
			AnalysisActAttackFlyData(ref _dic_fly, (ACT_ATTACK_PL_FLY)act_status_change_data.fly_id, _num_count);
		}
	}
	// エフェクトプレイデータからファイル・エフェクトを探す
	// (Effect)
	protected static void AnalysisActEffectPlayData( ref Dictionary<ACT_EFFECT, int> _dic_effect, ACT_EFFECT_PLAY_PL _enum_effect_play, int _num_count )
	{
		// Counts the effect an effect-play entry uses. Entries without data or without an effect
		// add nothing.
		ActEffectPlayData						act_effect_play_data;

		act_effect_play_data = ActLoadData.GetActEffectPlayPlayerData(_enum_effect_play);
		if(act_effect_play_data != null)
		{
			// エフェクト
			if(act_effect_play_data.eff_id != ACT_EFFECT.NONE)
			{
				CActCharaBase.AddCountDictionary<ACT_EFFECT>(ref _dic_effect, act_effect_play_data.eff_id, _num_count);
			}
		}
	}

	/// <summary>
	/// Inclusive range of skill ids used by the skill check debug mode. GetSkillLength returns end
	/// − top + 1, and GetSkillID offsets from top, so the enum values between the two ends must be
	/// contiguous.
	/// </summary>
	protected class DebugCheckSkill
	{
		public ACT_PL_SKILL				enumCheckTop;
		public ACT_PL_SKILL				enumCheckEnd;

		public DebugCheckSkill(ACT_PL_SKILL _enum_check_top, ACT_PL_SKILL _enum_check_end)
		{
			enumCheckTop = _enum_check_top;
			enumCheckEnd = _enum_check_end;
		}
		public int GetSkillLength()
		{
			return( (int)enumCheckEnd - (int)enumCheckTop ) + 1;
		}
		public ACT_PL_SKILL GetSkillID( int _index_skill )
		{
			return (ACT_PL_SKILL)((int)enumCheckTop + _index_skill);
		}
	}
}
