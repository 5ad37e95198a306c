/*
 * Preallocates pooled particle effects for a tower stage and hands them out by effect id. A
 * coroutine started by CreateInstance counts how many instances of each of the 258 effect ids the
 * four players and the tower's stage bosses, enemies and doors can need. It caps those counts by
 * per-effect limits weighted by the limit sets in use, then instantiates that many CEffect objects
 * into one flat array in which each id owns a contiguous slice starting at m_ptc_top_idx.
 * SetEffect hands out an idle entry, or takes over the busiest one, and returns its slice index
 * plus a uniq number as a handle. Every later call resolves that handle through GetEffect, and
 * Exec must run each frame to advance active entries and end them once nothing plays.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//---------------------------------------------------------
//! Effect管理クラス
public class CEffectManager : MonoBehaviour {

	//---------------------------------------------------------
	//! Effect管理ポインタ

	public static CEffect[]						m_effect;
	public static GameObject[]					m_ptc_obj		= null;		// #パーティクルオブジェクト
	/// <summary>
	/// Start index of each effect id's slice in m_effect; filled from id 257 downward, so id 257
	/// starts at 0.
	/// </summary>
	public static int[]							m_ptc_top_idx;				// #先頭インデックス
	/// <summary>
	/// Number of pooled instances per effect id, indexed by the id cast to an integer; also the
	/// length of that id's slice in m_effect.
	/// </summary>
	public static int[]							m_num_load_effect_size;		// #生成数
	/// <summary>
	/// Length of m_effect and the bound of every loop over the pool.
	/// </summary>
	public static int							m_total_eff_count;			// 総数サイズ
	public static int							m_tower_eff_no;
	/// <summary>
	/// Set only at the end of ExecuteCreate, after every pooled instance exists; before that,
	/// m_effect may still be null or hold null entries.
	/// </summary>
	public static bool							m_load_end = false;			// ロードが完了したか

	// インスタンス
	public static CEffectManager				m_instance;


	//---------------------------------------------------------
	//! インスタンス作成
	public static void CreateInstance() {
		// A coroutine needs a live MonoBehaviour, so the manager is hosted on a new scene object
		// before loading starts.
		GameObject obj = new GameObject("EffectManager");
		obj.AddComponent<CEffectManager>();
		obj.GetComponent<CEffectManager>().StartCreate();
	}
	public void StartCreate() {
		// Starts ExecuteCreate by name; it runs across several frames, so m_load_end has to be
		// polled before the pool is used.
		StartCoroutine("ExecuteCreate");
	}
	IEnumerator ExecuteCreate() {

		// Stays true unless the tower has no limit set, in which case the counted sizes are used
		// uncapped.
		bool is_valid_effect_data			= true;
		// Counts how many times each limit set applies; each occurrence later adds that set's
		// per-effect limit once more.
		Dictionary<ACT_EFFECT_LIMIT, int> dic_effect_limit = new Dictionary<ACT_EFFECT_LIMIT, int>();

		//---------------------------------------------------------
		{
			// エフェクト数計算
			m_num_load_effect_size			= new int[258];
			// Zeroes all 258 slots; ids are used directly as indexes, so every id must be below
			// 258.
			int index_effect				= 257;
			while ( 0 <= index_effect ) {
				m_num_load_effect_size[index_effect] = 0;
				--index_effect;
			}
		}

		// Tower data supplies the stage list for enemy counts and the limit set ids for the cap.
		ActTowerData tower_data = ActLoadData.GetActTowerData(ActMain.m_stage_set.GetTowerID());

		// プレイヤー
		int index_player = 3;
		// Walks player slots 3 down to 0.
		while ( 0 <= index_player ) {
			ActLoadParamPlayer player_param			= ActDef.act_load_param.player[index_player];

			// 職業からプレイヤー情報取得
			ACT_PL_JOB	enum_job			= ActLoadData.GetJobID(player_param.actplay_job_id);
			// A player with no data adds neither effect counts nor a limit set.
			ActPlayerData player_data		= ActLoadData.GetActPlayerData(enum_job);
			if ( player_data != null ) {

				// 装備データ解析
				Dictionary<ACT_EFFECT, int> dic_character_effect = null;
				// Fills dic_character_effect with the effects this job, skill set and automatic HP
				// type use and how many of each; the loop below needs it non-null after the call.
				CActPlayer.AnalysisActData(ref dic_character_effect, player_param.skill, enum_job, player_param.hp_auto_type);
				// 使用数数え
				foreach ( KeyValuePair<ACT_EFFECT, int> pair_character_effect in dic_character_effect ) {
					// Player counts go straight into the per-id totals, so four players using the
					// same effect need four times its count.
					m_num_load_effect_size[(short)pair_character_effect.Key] += pair_character_effect.Value;
				}
				dic_character_effect			= null;

				// Player limit sets are only collected outside low memory; in low memory the cap
				// uses SET_01 and the tower's low-memory set instead.
				if ( false == ActLoadData.IsLowMemory() ) {
					// 低メモリ未対応なら上限を数える
					ACT_EFFECT_LIMIT enum_effect_limit		= player_data.m_enumEffectLimit;
					if ( ActLoadData.IsLowMemory() ) {
						enum_effect_limit					= player_data.m_enumEffectLimit_t;
					}
					// A repeated set raises its weight instead of adding a key; for example, two
					// players on SET_01 give SET_01 a weight of 2.
					if ( dic_effect_limit.ContainsKey(enum_effect_limit) ) {
						++dic_effect_limit[enum_effect_limit];
					} else {
						dic_effect_limit.Add(enum_effect_limit, 1);
					}
				}
			}
			--index_player;
		}


		// 敵
		// インゲームで使用する可能性があるエフェクトデータを集める
		Dictionary<ACT_EFFECT, int> dic_tower_effect = new Dictionary<ACT_EFFECT, int>();
		{
			// Stages are scanned from last to first, skipping NONE entries.
			int index_stage_index						= tower_data.stage_id.Length - 1;
			while ( index_stage_index >= 0 ) {

				if ( ACT_STAGE.NONE != tower_data.stage_id[index_stage_index] ) {

					// Per-stage totals: the door effect, bosses and enemy groups of one stage are
					// summed here before being merged into the tower totals.
					Dictionary<ACT_EFFECT, int> dic_stage_effect = new Dictionary<ACT_EFFECT, int>();
					ActStageData stage_data							= ActLoadData.GetActStageData(tower_data.stage_id[index_stage_index]);
					ActPlacementData placement_data					= ActLoadData.GetActPlacementData(stage_data.placement_id);
					// The door effect counts one instance per stage.
					if ( ACT_EFFECT.NONE != stage_data.door_effect ) {
						CActCharaBase.AddCountDictionary(ref dic_stage_effect, stage_data.door_effect, 1);
					}

					// ボス
					int index_boss			= placement_data.boss.Length - 1;
					while ( 0 <= index_boss ) {
						ACT_ENB_AI enum_ai	= placement_data.boss[index_boss].ai_id;
						// Boss effect counts are added on top of what the stage already holds, so
						// two bosses with the same effect double it.
						if ( enum_ai != ACT_ENB_AI.NONE ) {
							Dictionary<ACT_EFFECT, int> dic_character_effect = null;
							CActEnemyBoss.AnalysisActData(ref dic_character_effect, enum_ai);
							CheckEffectLoadSize_AddMotionEffect(ref dic_stage_effect, ref dic_character_effect);
							dic_character_effect	= null;
						}
						--index_boss;
					}

					// 雑魚
					int index_enemy_group			= placement_data.place_stage.Length - 1;
					while ( 0 <= index_enemy_group ) {
						ActPlaceStageData place_stage_data = placement_data.place_stage[index_enemy_group];
						if ( place_stage_data.place_en != ACT_PLACEMENT_EN.NONE ) {
							// A placement group lists individual enemies; each enemy with an AI
							// adds its full effect counts.
							ActPlacementEnData enemy_group_data = ActLoadData.GetActPlacementEnemyData(place_stage_data.place_en);
							int index_enemy				= enemy_group_data.enemy.Length - 1;
							while ( 0 <= index_enemy ) {
								ACT_EN_AI enum_ai		= enemy_group_data.enemy[index_enemy].ai_id;
								if ( enum_ai != ACT_EN_AI.NONE ) {
									Dictionary<ACT_EFFECT, int> dic_character_effect = null;
									CActEnemy.AnalysisActData(ref dic_character_effect, enum_ai);
									CheckEffectLoadSize_AddMotionEffect(ref dic_stage_effect, ref dic_character_effect);
									dic_character_effect	= null;
								}
								--index_enemy;
							}
						}
						--index_enemy_group;
					}

					// Folds this stage's totals into dic_tower_effect through
					// CActCharaBase.ComparisonCountDictionary, so the tower result depends on how
					// that method combines one stage with the others.
					CActCharaBase.ComparisonCountDictionary(ref dic_tower_effect, ref dic_stage_effect);
					dic_stage_effect				= null;
				}
				--index_stage_index;
			}
		}
		// 集めたデータで数計算
		foreach ( KeyValuePair<ACT_EFFECT, int> tower_effect in dic_tower_effect ) {
			// Enemy-side totals are added to the player counts already in the array.
			m_num_load_effect_size[(short)tower_effect.Key] += tower_effect.Value;
		}
		dic_tower_effect		= null;


		//低メモリ動的エフェクト減数
		if ( ActLoadData.IsLowMemory() ) {
			// In low memory no player keys are present, so only the tower limit can repeat SET_01.
			dic_effect_limit.Add(ACT_EFFECT_LIMIT.SET_01,				1);
			// Low memory always contributes SET_01 once plus the tower's low-memory set; if that
			// set is also SET_01, its weight becomes 2.
			if ( dic_effect_limit.ContainsKey(tower_data.effect_limit_id_t) ) {
				++dic_effect_limit[tower_data.effect_limit_id_t];
			} else {
				dic_effect_limit.Add(tower_data.effect_limit_id_t,			1);
			}
			// A tower without a low-memory set leaves every count uncapped.
			is_valid_effect_data	= ( ACT_EFFECT_LIMIT.NONE != tower_data.effect_limit_id_t );
		} else {
			// Outside low memory, SET_02 always contributes once, in addition to the player sets
			// and the tower's own set.
			if ( dic_effect_limit.ContainsKey(ACT_EFFECT_LIMIT.SET_02) ) {
				++dic_effect_limit[ACT_EFFECT_LIMIT.SET_02];
			} else {
				dic_effect_limit.Add(ACT_EFFECT_LIMIT.SET_02,				1);
			}
			if ( dic_effect_limit.ContainsKey(tower_data.effect_limit_id) ) {
				++dic_effect_limit[tower_data.effect_limit_id];
			} else {
				dic_effect_limit.Add(tower_data.effect_limit_id,			1);
			}
			is_valid_effect_data	= ( ACT_EFFECT_LIMIT.NONE != tower_data.effect_limit_id );
		}
		// Caps each id at the weighted sum of its per-set limits and only ever lowers counts.
		// Example: sets {SET_01: 2, SET_02: 2} with limits 3 and 1 give 2*3 + 2*1 = 8, so a
		// counted 12 becomes 8 while a counted 5 stays 5.
		if ( is_valid_effect_data ) {
			int index_effect			= 257;
			while ( 0 <= index_effect ) {
				ActEffectData check_effect_data		= ActLoadData.GetActEffectData((ACT_EFFECT)index_effect);
				int num_effect_limit				= 0;
				foreach ( KeyValuePair<ACT_EFFECT_LIMIT, int> pair_effect_limit in dic_effect_limit ) {
					// m_LimiteCount is indexed by the limit set's integer value.
					int num_check_size				= check_effect_data.m_LimiteCount[(int)pair_effect_limit.Key];
					num_effect_limit				+= (num_check_size * pair_effect_limit.Value);
				}
				if ( num_effect_limit < m_num_load_effect_size[index_effect] ) {
					m_num_load_effect_size[index_effect] = num_effect_limit;
				}
				--index_effect;
			}
		}
		dic_effect_limit				= null;

		// 最終的な総数計算
		m_total_eff_count	= 0;
		{
			// 配列番号開始位置指定
			m_ptc_top_idx = new int[258];
			// Prefix sums from the top id down: sizes 2, 0 and 3 for ids 257, 256 and 255 give
			// starts 0, 2 and 2 and a running total of 5.
			int index_effect	= 257;
			while ( 0 <= index_effect ) {
				m_ptc_top_idx[index_effect] = m_total_eff_count;
				m_total_eff_count += m_num_load_effect_size[index_effect];
				--index_effect;
			}
		}

		// 親ノード
		GameObject go = GameObject.Find("ActMain");
		// One flat array holds every instance; an id's entries are m_effect[top] through
		// m_effect[top + size - 1].
		m_effect = new CEffect[m_total_eff_count];
		{
			int index_effect = 257;
			while ( 0 <= index_effect ) {
				// Ids with no instances load no prefab.
				if ( m_num_load_effect_size[index_effect] > 0 ) {
					ActEffectData effect_data	= ActLoadData.GetActEffectData((ACT_EFFECT)index_effect);
					string file_name;
					// Low memory uses the alternative particle when the effect defines one,
					// otherwise the normal particle.
					if ( ActLoadData.IsLowMemory() && effect_data.m_ParticleID_T != ACT_PTC.NONE ) {
						file_name	= ActLoadData.GetFilePath(effect_data.m_ParticleID_T);
					} else {
						file_name	= ActLoadData.GetFilePath(effect_data.m_ParticleID);
					}
					GameObject prefab_particle = ResourceManager.Load(file_name) as GameObject;
					int num_effect_index		= m_ptc_top_idx[index_effect];
					int j						= m_num_load_effect_size[index_effect] - 1;
					while ( 0 <= j ) {
						m_effect[num_effect_index] = new CEffect();
						// Each instance is its own clone of the prefab, parented under ActMain and
						// left inactive with renderers off.
						m_effect[num_effect_index].Create(prefab_particle, go.transform);
						m_effect[num_effect_index].Init();
						++num_effect_index;
						--j;
					}
					prefab_particle				= null;
					// Yields one frame after each effect id, spreading instantiation over several
					// frames.
					yield return null;
				}
				--index_effect;
			}
		}

		m_load_end = true;

		yield break;
	}

	//---------------------------------------------------------
	//! データ削除
	public static void Release()
	{
		m_ptc_top_idx = null;
		m_num_load_effect_size = null;

		// The loop uses the total from the last load, and CEffect.Release only drops references to
		// the scene objects.
		for (int i = 0; i < m_total_eff_count; i++) {
			if (m_effect != null && m_effect[i] != null) {
				m_effect[i].Release();
				m_effect[i] = null;
			}
		}
		m_effect = null;
		m_instance = null;
	}

	//---------------------------------------------------------
	//! 初期化
	public static void Init()
	{
		// Resets every pooled entry to idle, including m_counter and m_uniq.
		for (int i = 0; i < m_total_eff_count; i++) {
			if (m_effect[i] != null) {
				m_effect[i].Init();
			}
		}
	}

	//---------------------------------------------------------
	//! 実行
	public static void Exec()
	{
		// Only active entries advance; idle entries keep their state until reused.
		for (int i = 0; i < m_total_eff_count; i++) {
			if (m_effect[i] != null) {
				if (m_effect[i].m_flag == true) {
					m_effect[i].Exec();
				}
			}
		}
	}

	//---------------------------------------------------------
	//! エフェクト出力
	public static CEffect SetEffect_core(ref int p_out_idx, ACT_EFFECT eff_id)
	{
		// 上限を考慮して出力（古いものから殺す）
		int count_max = -1;
		// idx_max tracks the active entry with the largest m_counter, the one taken over when none
		// is idle.
		int idx_max = -1;
		//全対策でid=nullの場合はnullを返却しエラー回避する
		if(eff_id == ACT_EFFECT.NONE){
			return null;
		}
		{
			// Scans only this id's slice; the first idle entry wins immediately.
			int top = m_ptc_top_idx[(int)eff_id];
			for (int i = top; i < top + m_num_load_effect_size[(int)eff_id]; i++) {
				if (m_effect[i] != null) {
					if (m_effect[i].m_flag == false) {
						// p_out_idx is relative to the slice start, which is what the handle
						// functions expect.
						p_out_idx = i - top;
						return m_effect[i];
					} else {
						// Strict comparison keeps the first entry among equal counters.
						if (count_max < m_effect[i].m_counter) {
							count_max = m_effect[i].m_counter;
							idx_max = i;
						}
					}
				}
			}
			// With an empty slice nothing is found, so null comes back and p_out_idx is left
			// untouched.
			if (idx_max != -1) {
				p_out_idx = idx_max - top;
				if (m_effect[idx_max] != null) {
					return m_effect[idx_max];
				}
			}
		}
		return null;
	}

	public static void SetEffectOneshot(ACT_EFFECT _eff_id, Vector3 pos, float rot_y)
	{
		// The handle is discarded, so the effect cannot be adjusted later through the handle
		// functions.
		int out_idx = -1;
		int out_uniq = -1;
		SetEffect(ref out_idx, ref out_uniq, _eff_id, pos, rot_y);
	}

	public static CEffect SetEffect(ref int out_idx, ref int out_uniq, ACT_EFFECT eff_id, Vector3 pos, float rot_y)
	{
		int idx = -1;
		int uniq = -1;
		// When the returned entry is still playing, it is a stolen oldest effect; Destroy then
		// Init clears its state before Start. m_uniq is kept across Init, so the uniq handed out
		// after a steal still differs from the earlier one.
		CEffect ptc = SetEffect_core(ref idx, eff_id);
		if (ptc != null) {
			if (ptc.m_flag == true) {
				int prev_uniq = ptc.m_uniq;
				ptc.Destroy();
				ptc.Init();
				ptc.m_uniq = prev_uniq;
			}
			// Only yaw is applied; pitch and roll are zero.
			Quaternion rot = Quaternion.Euler(0.0f, rot_y, 0.0f);
			int top = m_ptc_top_idx[(int)eff_id];
			// m_effect[top + idx] is the entry SetEffect_core returned; Start activates it and
			// sets m_flag.
			if (m_effect[top + idx] != null) {
				m_effect[top + idx].Start(pos, rot);
			}
			// The uniq is bumped on each start, so a handle from an earlier use of this entry no
			// longer matches in GetEffect. Example: an entry at m_uniq 4 is reused and hands out
			// 5; callers still holding 4 get null.
			ptc.m_uniq++;
			uniq = ptc.m_uniq;
		}
		// On failure the caller gets idx -1 and uniq -1, which GetEffect treats as no effect.
		out_idx = idx;
		out_uniq = uniq;
		return ptc;
	}

	public static void SetEffectOneshot(ACT_EFFECT _eff_id, Vector3 pos, Quaternion qua)
	{
		int out_idx = -1;
		int out_uniq = -1;
		SetEffect(ref out_idx, ref out_uniq, _eff_id, pos, qua);
	}

	public static void SetEffectOneshotRotScale(ACT_EFFECT _eff_id, Vector3 pos, float rot_y, float scale)
	{
		int out_idx = -1;
		int out_uniq = -1;
		// Scaling goes through the new handle; if no entry was obtained, out_idx is -1 and
		// SetOffsetScale does nothing.
		SetEffect(ref out_idx, ref out_uniq, _eff_id, pos, rot_y);
		Vector3 eff_scale = new Vector3(scale, scale, scale);
		SetOffsetScale(_eff_id, out_idx, out_uniq, eff_scale);
	}
	
	/// <summary>
	/// Same flow as the yaw overload, but with a full rotation.
	/// </summary>
	public static CEffect SetEffect(ref int out_idx, ref int out_uniq, ACT_EFFECT eff_id, Vector3 pos, Quaternion qua)
	{
		int idx = -1;
		int uniq = -1;
		CEffect ptc = SetEffect_core(ref idx, eff_id);
		if (ptc != null) {
			if (ptc.m_flag == true) {
				int prev_uniq = ptc.m_uniq;
				ptc.Destroy();
				ptc.Init();
				ptc.m_uniq = prev_uniq;
			}
			ptc.m_flag = true;
			int top = m_ptc_top_idx[(int)eff_id];
			if (m_effect[top + idx] != null) {
				m_effect[top + idx].Start(pos, qua);
			}
			ptc.m_uniq++;
			uniq = ptc.m_uniq;
		}
		out_idx = idx;
		out_uniq = uniq;
		return ptc;
	}

	//---------------------------------------------------------
	//! エフェクト終了
	public static void EndEffect(ACT_EFFECT eff_id, int idx, int uniq, float fade)
	{
		// With a fade, Exec fades animation alpha and ends the entry once nothing plays; the slot
		// stays taken until then.
		CEffect ptc = GetEffect(eff_id, idx, uniq);
		if (ptc != null) {
			ptc.Stop(fade);
		}
	}
	//---------------------------------------------------------
	//! エフェクト解放
	public static void DestroyEffect(ACT_EFFECT eff_id, int idx, int uniq)
	{
		// Destroy only clears m_flag: the slot becomes free for SetEffect_core and the handle
		// stops resolving, but the scene objects are not deactivated here.
		CEffect ptc = GetEffect(eff_id, idx, uniq);
		if (ptc != null) {
			ptc.Destroy();
		}
	}

	//---------------------------------------------------------
	//! エフェクト表示終了確認
	public static bool IsEndEffect(ACT_EFFECT eff_id, int idx, int uniq)
	{
		bool ret = false;
		// GetEffect already returns null for an idle or reused entry, so a stale or unknown handle
		// reports ended.
		CEffect ptc = GetEffect(eff_id, idx, uniq);
		if (ptc != null) {
			if ((ptc.m_flag == false) || (ptc.m_uniq != uniq)) {
				ret = true;
			}
		} else {
			ret = true;
		}
		return ret;
	}

	//---------------------------------------------------------
	//! 生成確認
	public static bool IsCreatedEffect(ACT_EFFECT eff_id)
	{
		bool ret = true;
		int top = m_ptc_top_idx[(int)eff_id];
		// True when every slot of this id holds an instance, and also when the id has no slots.
		for (int i = m_num_load_effect_size[(int)eff_id] - 1; i >= 0; i--) {
			if (m_effect[top + i] == null) {
				ret = false;
				break;
			}
		}
		return ret;
	}

	//---------------------------------------------------------
	//! オフセットスケール設定
	public static void SetOffsetScale(ACT_EFFECT eff_id, int idx, int uniq, Vector3 scale)
	{
		CEffect ptc = GetEffect(eff_id, idx, uniq);
		if (ptc != null) {
			ptc.SetOffsetScale(scale);
		}
	}
	//---------------------------------------------------------
	//! 再生スピード設定
	public static void SetPlaySpeed(ACT_EFFECT eff_id, int idx, int uniq, float spd)
	{
		CEffect ptc = GetEffect(eff_id, idx, uniq);
		if (ptc != null) {
			ptc.SetPlaySpeed(spd);
		}
	}
	//---------------------------------------------------------
	//! エフェクト終了全部
	public static void EndEffectAll()
	{
		// Stop(0) halts playback without setting a fade; entries end on a later Exec once nothing
		// is playing.
		for (int i=0; i<(int)m_total_eff_count; i++) {
			if (m_effect[i] != null) {
				if (m_effect[i].m_flag == true) {
					m_effect[i].Stop(0);
				}
			}
		}
	}

	//---------------------------------------------------------
	//! 指定エフェクト取得
	public static CEffect GetEffect(ACT_EFFECT eff_id, int idx, int uniq)
	{
		CEffect effect = null;
		// idx -1 marks a handle that never got an entry.
		if (idx != -1) {
			int top = m_ptc_top_idx[(int)eff_id];
			if (m_effect[top + idx] != null) {
				// Both checks are needed: an idle entry, or one restarted with a newer m_uniq, no
				// longer belongs to this handle.
				if ((m_effect[top + idx].m_flag == true) && (m_effect[top + idx].m_uniq == uniq)) {
					effect = m_effect[top + idx];
				}
			}
		}
		return effect;
	}

	//---------------------------------------------------------
	//! 位置設定
	public static void SetPos(ACT_EFFECT eff_id, int idx, int uniq, Vector3 pos)
	{
		CEffect effect = GetEffect(eff_id, idx, uniq);
		if (effect != null) {
			effect.SetPos(pos);
		}
	}
	//---------------------------------------------------------
	//! 回転設定
	public static void SetRot(ACT_EFFECT eff_id, int idx, int uniq, Quaternion qua)
	{
		CEffect effect = GetEffect(eff_id, idx, uniq);
		if (effect != null) {
			effect.SetRotation(qua);
		}
	}

	//---------------------------------------------------------
	//! 位置回転設定
	public static void SetPosRot(ACT_EFFECT eff_id, int idx, int uniq, Vector3 pos, Quaternion qua)
	{
		CEffect effect = GetEffect(eff_id, idx, uniq);
		if (effect != null) {
			effect.SetPos(pos);
			effect.SetRotation(qua);
		}
	}

	//---------------------------------------------------------
	//! エフェクト必要数リストを作成/敵
	public static void CheckEffectLoadSize_AddMotionEffect(ref Dictionary<ACT_EFFECT, int> _dic_motion_effect, ref Dictionary<ACT_EFFECT, int> _dic_check_effect)
	{
		// Adds counts rather than keeping the larger one, so enemies sharing an effect within one
		// stage sum up; for example, two enemies each needing 3 give 6.
		foreach (KeyValuePair<ACT_EFFECT, int> check_effect in _dic_check_effect) {
			if (_dic_motion_effect.ContainsKey(check_effect.Key)) {
				_dic_motion_effect[check_effect.Key] += check_effect.Value;
			} else {
				_dic_motion_effect.Add(check_effect.Key, check_effect.Value);
			}
		}
	}

}

//---------------------------------------------------------
//! エフェクト動作クラス
public class CEffect {

	//---------------------------------------------------------
	//! 定数
	public static int PTC_SIZE_MAX = 12;	// ParticleSystemの最大数

    /// <summary>
    /// The prefab clone; the component arrays below come from its children in Create.
    /// </summary>
    public GameObject m_ptc;					// パーティクルオブジェクト
	public Animation[] m_anim;					// アニメーション部品
	public ParticleSystem[] m_ps;				// エフェクト配列
	public Renderer[] m_renderers;				// 表示部品配列
	/// <summary>
	/// True while the entry is in use; SetEffect_core hands out entries where it is false first.
	/// </summary>
	public bool m_flag;
	/// <summary>
	/// Set to the fade time by Stop, counted down by Exec and reset to 0 by Start.
	/// </summary>
	public float m_life;							// 寿命
	public Vector3 m_speed;							// 移動速度
	public Vector3 m_scale_speed;					// スケール速度
	public float m_alpha;							// 透過度
	public float m_alpha_speed;						// 透過度速度
	/// <summary>
	/// Raised once per Exec while active and reset only by Init, so the highest value marks the
	/// entry SetEffect_core takes over.
	/// </summary>
	public int m_counter;							// 管理カウンタ
	/// <summary>
	/// Identity of the current use; bumped on every SetEffect and compared against callers'
	/// handles.
	/// </summary>
	public int m_uniq;								// パーティクル識別用
	/// <summary>
	/// Alpha lost per second, 1 / fade after Stop; 0 means no fade.
	/// </summary>
	public float m_fade_alpha_add;					// フェード用アルファ移動値
	/// <summary>
	/// Values cached in Create per particle system, up to PTC_SIZE_MAX entries, so scaling and
	/// restarting always begin from the prefab's values.
	/// </summary>
	public float[]	m_startSize;					// ps毎の初期サイズ
	public float[]	m_startSpeed;					// ps毎の初期スピード
	public float[]	m_gravityModifier;				// ps毎の受ける重力
	public float[]  m_startLifeTime;                // ps毎の初期寿命
	public float[]  m_startRotation;                // ps毎の初期回転
	/// <summary>
	/// Exec calls to wait after Start before renderers are switched on.
	/// </summary>
	public int m_render_wait;						// 表示開始ウエイト

    public void Init()
    {
        // Resets playback state only; scene objects and cached start values stay.
        m_flag = false;
        m_life = 0;
        m_speed = Vector3.zero;
        m_scale_speed = Vector3.zero;
        m_alpha = 1.0f;
        m_alpha_speed = 0.0f;
        m_counter = 0;
        m_uniq = 0;
        m_fade_alpha_add = 0.0f;
        m_render_wait = 0;

    }

	/// <summary>
	/// Allocates the cached start arrays at PTC_SIZE_MAX so Create can fill them for up to that
	/// many particle systems.
	/// </summary>
	public CEffect() {
        m_flag = false;
        m_life = 0;
        m_speed = Vector3.zero;
        m_scale_speed = Vector3.zero;
        m_alpha = 1.0f;
        m_alpha_speed = 0.0f;
        m_uniq = 0;
        m_counter = 0;
        m_fade_alpha_add = 0.0f;
        m_render_wait = 0;
		m_startSize		= new float[PTC_SIZE_MAX];
		m_startSpeed	= new float[PTC_SIZE_MAX];
		m_gravityModifier = new float[PTC_SIZE_MAX];
        m_startLifeTime = new float[PTC_SIZE_MAX];
        m_startRotation = new float[PTC_SIZE_MAX];
	}

	//---------------------------------------------------------
	//! 実行
	public void Exec()
	{
		// Start sets the wait to 2, so renderers come on in the third Exec after it: Exec 1 leaves
		// 1, Exec 2 leaves 0, and Exec 3 enables them.
		if (m_render_wait > 0) {
			m_render_wait--;
		} else {
			// 一度有効にしていたら、確実に有効処理を行う
			if ( m_ps != null) {
				foreach ( ParticleSystem ps in m_ps) {
					if ( ps != null) {
						ps.renderer.enabled = true;
					}
				}
			}
			if (m_renderers != null) {
				foreach (Renderer r in m_renderers) {
					if (r != null) {
						r.enabled = true;
					}
				}
			}
		}
		if (m_flag == true) {
			// Marking it idle keeps the manager's Exec from running it again.
			if (m_ptc == null) {
				// パーティクルが消されている
				m_flag = false;
				return;
			}
			// The effect ends once no animation and no particle system is playing.
			bool end_flag = true;
			if (m_anim != null) {
				foreach (Animation anim in m_anim) {
					if (anim != null) {
						if (anim.renderer != null) {
							Color col = anim.renderer.material.color;
							// Alpha falls by m_fade_alpha_add per second; with a fade of 0.5, Stop
							// set 2, so alpha 1 reaches 0 after about 0.5 s and the renderer is
							// hidden.
							col.a -= m_fade_alpha_add * Time.deltaTime;
							anim.renderer.material.SetColor("_Color", col);
							if (col.a <= 0) {
								anim.renderer.enabled = false;
							} else {
								anim.renderer.enabled = true;
							}
						}
					}
					// anim is checked for null here as above.
					if (anim != null && anim.isPlaying == true) {
						end_flag = false;
					}
				}
			}
			if (m_ps != null) {
				foreach (ParticleSystem es in m_ps) {
					if (es != null) {
						if (es.isPlaying == true) {
							end_flag = false;
						}
					}
				}
			}
			// End deactivates the clone and its renderers and clears m_flag.
			if (end_flag == true) {
				this.End();
			}
			m_counter++;
			// m_life only counts down; nothing here ends the effect when it reaches zero.
			if (m_life > 0) {
				m_life -= Time.deltaTime;
			}
		}
	}

	//---------------------------------------------------------
	//! 作成
	public void Create(GameObject ptc_prefab, Transform parent)
	{
		// Without a prefab the entry stays empty and its component arrays remain null.
		if (ptc_prefab == null) {
			ActDef.DEBUG_BREAK();
			return;
		}
		m_ptc = UnityEngine.Object.Instantiate(ptc_prefab) as GameObject;
		m_anim = m_ptc.GetComponentsInChildren<Animation>();
		m_ps = m_ptc.GetComponentsInChildren<ParticleSystem>();
		m_renderers = m_ptc.GetComponentsInChildren<Renderer>();
		if (m_ptc != null) {
			m_ptc.gameObject.transform.parent = parent;
			// The clone waits inactive under the parent until Start.
			m_ptc.SetActive(false);
		}
		if (m_anim != null) {
			foreach (Animation anim in m_anim) {
				anim.gameObject.SetActive(false);
				// Disabling each state keeps animations from advancing until Start enables them.
				foreach (AnimationState state in anim) {
					state.enabled = false;
				}
			}
		}
		if (m_ps != null) {
			int idx = 0;
			foreach (ParticleSystem ps in m_ps) {
				if (ps != null) {
                    ps.gameObject.SetActive(false);
					// idx counts only non-null systems, matching how Start and SetOffsetScale walk
					// m_ps.
					m_startSize[idx] = ps.startSize;
					m_startSpeed[idx] = ps.startSpeed;
					m_gravityModifier[idx] = ps.gravityModifier;
                    m_startLifeTime[idx] = ps.startLifetime;
                    m_startRotation[idx] = ps.startRotation;
					idx++;
					// Caching stops at PTC_SIZE_MAX systems.
					if (idx >= PTC_SIZE_MAX) {
						ActDef.DEBUG_BREAK();
						break;
					}
				}
			}
		}
		if (m_renderers != null) {
			foreach (Renderer r in m_renderers) {
				r.enabled = false;
			}
		}
	}

	//---------------------------------------------------------
	//! 削除
	public void Release()
	{
		// Only drops references; the clone itself is not destroyed here.
		m_ptc		= null;
		m_anim		= null;
		m_ps		= null;
		m_renderers = null;
	}

    //---------------------------------------------------------
    //! 開始
	public void Start(Vector3 pos, Quaternion qua) {
        // Moves the clone into place before its children play, so particles start at pos.
        if (m_ptc != null) {
            m_ptc.SetActive(true);
            m_ptc.transform.position = pos;
            m_ptc.transform.rotation = qua;
        }
		if (m_anim != null) {
			foreach (Animation anim in m_anim) {
				anim.gameObject.SetActive(true);
				// Alpha is restored to 1 in case an earlier Stop faded it out.
				if (anim.renderer != null) {
					Color col = anim.renderer.material.color;
					col.a = 1.0f;
					anim.renderer.material.SetColor("_Color", col);
				}
				foreach (AnimationState state in anim) {
					state.enabled = true;
				}
			}
		}
		if (m_ps != null) {
			int idx = 0;
			foreach (ParticleSystem ps in m_ps) {
				if (ps != null) {
					ps.gameObject.SetActive(true);
                    // Lifetime and rotation are restored from the values cached in Create before
                    // Play.
                    ps.startLifetime = m_startLifeTime[idx];
					ps.startRotation = m_startRotation[idx];
                    ps.Play();
					idx++;
				}
			}
		}
        m_flag = true;
		// Renderers stay as they are until Exec counts this down; End and Create leave them
		// disabled.
		m_render_wait = 2;
		m_fade_alpha_add = 0;
		m_life = 0;
	}

    //---------------------------------------------------------
    //! 終了
	public void End() {

        // Reverses Start: deactivates the clone, its animations and particle systems, and hides
        // every renderer.
        if (m_ptc != null) {
            m_ptc.SetActive(false);
        }
		if (m_anim != null) {
			foreach (Animation anim in m_anim) {
				anim.gameObject.SetActive(false);
				foreach (AnimationState state in anim) {
					state.enabled = false;
				}
			}
		}
		if (m_ps != null) {
			foreach (ParticleSystem ps in m_ps) {
				if (ps != null) {
					ps.gameObject.SetActive(false);
				}
			}
		}
		if (m_renderers != null) {
			foreach (Renderer r in m_renderers) {
				r.enabled = false;
			}
		}
		m_flag = false;
		m_fade_alpha_add = 0;
	}

    //---------------------------------------------------------
    //! 停止
	public void Stop(float fade) {
		// A positive fade sets the per-second alpha loss, so a fade of 0.25 gives 4 per second; a
		// fade of 0 keeps the current rate, which is 0 after Start.
		if (fade > 0) {
			m_fade_alpha_add = 1.0f / fade;
			m_life	= fade;
		}
		if (m_anim != null) {
			foreach (Animation anim in m_anim) {
				if (anim != null) {
					anim.Stop();
				}
			}
		}
		if (m_ps != null) {
			foreach (ParticleSystem es in m_ps) {
				if (es != null) {
					es.Stop();
				}
			}
		}
	}

    //---------------------------------------------------------
    //! 消去
	public void Destroy() {
		m_flag = false;
	}

    //---------------------------------------------------------
    //! 再生スピード設定
	public void SetPlaySpeed(float speed)
	{
		if (m_anim != null) {
			foreach (Animation anim in m_anim) {
				foreach (AnimationState state in anim) {
					// The debug offset ActMain.DBGPRM.EFF_ADD_SPEED is added to every speed.
					state.speed = speed + ActMain.DBGPRM.EFF_ADD_SPEED;
				}
			}
		}
		if (m_ps != null) {
			foreach (ParticleSystem ps in m_ps) {
				if (ps != null) {
					ps.playbackSpeed = speed + ActMain.DBGPRM.EFF_ADD_SPEED;
				}
			}
		}
	}

    //---------------------------------------------------------
    //! 座標設定
	public void SetPos(Vector3 pos) {
		if (m_ptc != null) {
			m_ptc.transform.position = pos;
		}
	}

    //---------------------------------------------------------
    //! 回転設定
	public void SetRotation(Quaternion rot) {
		if (m_ptc != null) {
			m_ptc.transform.rotation= rot;
		}
	}

    //---------------------------------------------------------
    //! スケール設定
	public void SetOffsetScale(Vector3 scale) {
		if (m_ptc != null) {
			m_ptc.transform.localScale= scale;
		}
		if (m_ps != null) {
			// Only scale.x scales particle values; a cached startSize of 2 with scale 1.5 and a
			// zero debug offset gives 3. Working from cached values keeps repeated calls from
			// compounding.
			float scale_x = scale.x;
			int idx = 0;
			foreach (ParticleSystem ps in m_ps) {
				if (ps != null) {
					ps.startSize = m_startSize[idx] * (scale_x + ActMain.DBGPRM.EFF_ADD_SCALE);
					ps.startSpeed = m_startSpeed[idx] * (scale_x + ActMain.DBGPRM.EFF_ADD_SCALE);
					ps.gravityModifier = m_gravityModifier[idx] * (scale_x + ActMain.DBGPRM.EFF_ADD_SCALE);
					idx++;
				}
			}
		}
	}
}
