/*
 * Debug overlays and enemy retargeting for the action scene, working on the shared static arrays
 * m_player, m_enemy and m_boss plus m_camera. The text methods emit DebugPrint rows, while the
 * sphere methods place each character's debug spheres while DBGPRM.DEBUG_SPHERE is set:
 * DebugDrawCharaColi fills the body sphere in slot 0, DebugDrawCharaColiOff hides it again, and
 * DebugDrawAttackColi hides every slot from 1 on and then re-enables one per active attack hit.
 * For retargeting, GetPlayerDisconnectList yields per-player disconnect flags, and the
 * CharacterTargetCalcEnemy overloads pick new targets for enemies and bosses. The int overload
 * also sends each change as a CHANGE_TGT event through CharacterTargetSendEnemy.
 */
using UnityEngine;

public partial class ActMain : MonoBehaviour
{
    /// <summary>
    /// Attack hits whose node equals this number keep their offset unrotated (identity rotation)
    /// instead of taking the node's rotation.
    /// </summary>
    private const sbyte DEBUG_USER_NODE_NO = 36;
    /// <summary>
    /// Attack hits whose hit_target equals this value have their sphere placed at the camera's
    /// locked player target, or at the attacker itself.
    /// </summary>
    private const sbyte DEBUG_HIT_TARGET_LOCK = 2;

    /// <summary>
    /// True for every mode except NONE and RELEASE, read from the static m_mode.
    /// </summary>
    public static bool isPlaying
    {
        get
        {
            if (m_mode == ACT_MODE.NONE)
            {
                return false;
            }
            if (m_mode == ACT_MODE.RELEASE)
            {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// The old delegate is unregistered from QuitManager before the new one is stored, so at most
    /// one delegate from this field stays registered; passing null only removes the current one.
    /// </summary>
    private static void BackKeyChangeDelegate(System.Action _set_action)
    {
        if (delegateBackKey != null)
        {
            QuitManager.UnregisterBackDelegate(delegateBackKey);
        }
        delegateBackKey = _set_action;
        if (delegateBackKey != null)
        {
            QuitManager.RegisterBackDelegate(delegateBackKey);
        }
    }

    /// <summary>
    /// The ref values change only when exactly one of the two characters has a positive PUSH change
    /// time. For example, character1 at 5 and character2 at 0 gives push1 = 0 and push2 =
    /// _num_push_not_stop. When both are positive or neither is, the caller's values are returned
    /// untouched.
    /// </summary>
    protected void CalcPushSize(ref float _num_push1, ref float _num_push2, CActCharaBase _character1, CActCharaBase _character2, float _num_push_not_stop)
    {

        if (_character1.m_st_change_time[(int)(ACT_MOTION_CHANGE.PUSH)] > 0)
        {
            // When both characters are pushing, this empty branch leaves both amounts as passed
            // in.
            if (0 < _character2.m_st_change_time[(int)(ACT_MOTION_CHANGE.PUSH)])
            {
            }
            else
            {
                _num_push1 = 0;
                _num_push2 = _num_push_not_stop;
            }
        }
        else if (0 < _character2.m_st_change_time[(int)(ACT_MOTION_CHANGE.PUSH)])
        {
            _num_push1 = _num_push_not_stop;
            _num_push2 = 0;
        }
    }

	/// <summary>
	/// Returns early unless all three character arrays and the local player exist. Rows are then
	/// emitted in sections: player, camera, enemy slot 0, boss slot 0 and sync attack state,
	/// followed by mouse and touch positions. add_count is advanced as rows are emitted.
	/// </summary>
	private void DebugDrawMoji() 
	{
		if (m_player == null || m_enemy == null || m_boss == null)
		{
			return;
		}
		
		// Only the first enemy and the first boss are inspected; either may be null, and each is
		// checked before its section.
		CActPlayer temp_pl = m_player [(int)ActDef.m_self_id];
		CActEnemy temp_en = m_enemy [0];
		CActEnemyBoss temp_en_b = m_boss [0];
		if (temp_pl == null)
		{
			return;
		}
		
		int base_x = -400;
		int base_y = 300;
		int add_y = -20;
		int add_count = 0;
		
		Vector3 nodepos_00;
		Vector3 nodepos_01;
		
		nodepos_00 = m_player[(int)ActDef.m_self_id].m_model.m_chara_controller.transform.position;
		nodepos_01 = m_player [(int)ActDef.m_self_id].m_model.m_node_trans [0].transform.localPosition;
		nodepos_01 = m_player [(int)ActDef.m_self_id].m_model.m_node_trans [1].transform.localPosition;
		
		ACT_MOTION_PL_STATE motion_state = (ACT_MOTION_PL_STATE)temp_pl.m_motion_state;
		ACT_MOTION_PL_STATE next_motion_state = (ACT_MOTION_PL_STATE)temp_pl.m_next_motion_state;
		// Motion data is looked up by the current motion state together with the player's job.
		ActMotionPlayerData act_motion_pl_data = ActLoadData.GetActMotionPlayerData (motion_state, (ACT_PL_JOB)(temp_pl.m_job));

        // ------プレイヤー情報------ //
        DebugPrint.Draw(); add_count++;
        DebugPrint.Draw(); add_count++;
        DebugPrint.Draw(); add_count++;
        DebugPrint.Draw(); add_count++;
        DebugPrint.Draw(); add_count++;
        DebugPrint.Draw(); add_count++;
        DebugPrint.Draw(); add_count++;
        DebugPrint.Draw(); add_count++;
        DebugPrint.Draw(); add_count++;
        DebugPrint.Draw(); add_count++;
        DebugPrint.Draw(); add_count++;
        DebugPrint.Draw(); add_count++;
        DebugPrint.Draw(); add_count++;
		// ------カメラ情報------ //
		if (m_camera != null)
		{
            DebugPrint.Draw(); add_count++;
            DebugPrint.Draw(); add_count++;
		}
		// ------エネミー情報------ //
		if (temp_en != null)
		{
			ACT_MOTION_EN_STATE en_motion_state = (ACT_MOTION_EN_STATE)temp_en.m_motion_state;
			ActMotionEnemyData act_motion_en_data = ActLoadData.GetActMotionEnemyData (en_motion_state);
            DebugPrint.Draw(); add_count++;
            DebugPrint.Draw(); add_count++;
            DebugPrint.Draw(); add_count++;
		}
		
		// ------ボスエネミー情報------ //
		if (temp_en_b != null && temp_en_b.IsCalc())
		{
			ACT_MOTION_ENB_STATE en_motion_state = (ACT_MOTION_ENB_STATE)temp_en_b.m_motion_state;
			ActMotionEnemyBossData act_motion_en_data = ActLoadData.GetActMotionEnemyBossData (en_motion_state);
            DebugPrint.Draw(); add_count++;
            DebugPrint.Draw(); add_count++;
            DebugPrint.Draw(); add_count++;
            DebugPrint.Draw(); add_count++;
            DebugPrint.Draw(); add_count++;
            DebugPrint.Draw(); add_count++;
            DebugPrint.Draw(); add_count++;
            DebugPrint.Draw(); add_count++;
			// One draw per boss chance entry, but add_count advances only once after the loop, so
			// all entries share one counted row.
			for (int i = 0; i < CActCharaBase.ACT_CHANCE_BOSS_COUNT; ++i) {
                DebugPrint.Draw();
			}
            add_count++;
    
            DebugPrint.Draw(); add_count++;
            add_count++;
		}
        DebugPrint.Draw(); add_count++;
		// Same condition as the boss section above, checked again for the sync attack rows.
		if (m_boss[0] != null && m_boss[0].IsCalc())
		{
			switch(m_boss[0].m_sync_attack_state)
			{
			default:
			case ACT_SYNC_ATTACK_STATE.NONE           :
				break;
			case ACT_SYNC_ATTACK_STATE.READY          :
				break;
			case ACT_SYNC_ATTACK_STATE.READY_WAIT     :
				break;
			case ACT_SYNC_ATTACK_STATE.READY_SEND_WAIT:
				break;
			case ACT_SYNC_ATTACK_STATE.READY_SEND_OK  :
				break;
			case ACT_SYNC_ATTACK_STATE.READY_OK       :
				break;
			case ACT_SYNC_ATTACK_STATE.ACT_END        :
				break;
			case ACT_SYNC_ATTACK_STATE.END_WAIT       :
				break;
			case ACT_SYNC_ATTACK_STATE.END            :
				break;
			case ACT_SYNC_ATTACK_STATE.TGT_CHANGE_LOCK:
				break;
			}
			
            DebugPrint.Draw(); add_count++;
            DebugPrint.Draw(); add_count++;
			// One row for each occupied player slot, up to ACT_PLAYER_MAX.
			for (int i = 0; i < ActDef.ACT_PLAYER_MAX; ++i) {
				if (m_player[i] != null) {
                    DebugPrint.Draw(); add_count++;
				} 
			}
		}
		
		// ------マウス座標------ //
		if (Input.GetMouseButton(0))
		{
			Vector3 mouse_postion = Input.mousePosition;
			// The int cast truncates toward zero, so 123.7 becomes 123.
			int mouse_x = (int)(mouse_postion.x);
			int mouse_y = (int)(mouse_postion.y);
            DebugPrint.Draw(); add_count++;
		}

		// One row per active touch; Touch.position is a Vector2, so the Vector3 gets z = 0.
		for (int i = 0; i < Input.touchCount; ++i) {
			Vector3 mouse_postion = Input.GetTouch (i).position;
			int mouse_x = (int)(mouse_postion.x);
			int mouse_y = (int)(mouse_postion.y);
            DebugPrint.Draw(); add_count++;
		}
	}

    /// <summary>
    /// Draws the boss AI rows (sync attack state, per-player rows and the attack timer) starting at
    /// base_y 200. It uses the same guards as DebugDrawMoji and adds nothing unless boss slot 0
    /// exists and IsCalc is true.
    /// </summary>
    private void DebugDrawMojiBossAi()
    {
        if (m_player == null || m_enemy == null || m_boss == null)
        {
            return;
        }

        CActPlayer temp_pl = m_player[(int)ActDef.m_self_id];
        CActEnemyBoss temp_en_b = m_boss[0];
        if (temp_pl == null)
        {
            return;
        }

        int base_x = -400;
        int base_y = 200;
        int add_y = -20;
        int add_count = 0;

        if (m_boss[0] != null && m_boss[0].IsCalc())
        {
            switch (m_boss[0].m_sync_attack_state)
            {
                default:
                case ACT_SYNC_ATTACK_STATE.NONE            :
                    break;
                case ACT_SYNC_ATTACK_STATE.READY           :
                    break;
                case ACT_SYNC_ATTACK_STATE.READY_WAIT      :
                    break;
                case ACT_SYNC_ATTACK_STATE.READY_SEND_WAIT :
                    break;
                case ACT_SYNC_ATTACK_STATE.READY_SEND_OK   :
                    break;
                case ACT_SYNC_ATTACK_STATE.READY_OK        :
                    break;
                case ACT_SYNC_ATTACK_STATE.ACT_END         :
                    break;
                case ACT_SYNC_ATTACK_STATE.END_WAIT        :
                    break;
                case ACT_SYNC_ATTACK_STATE.END             :
                    break;
                case ACT_SYNC_ATTACK_STATE.TGT_CHANGE_LOCK :
                    break;
            }

            DebugPrint.Draw(); add_count++;
            DebugPrint.Draw(); add_count++;
            for (int i = 0; i < ActDef.ACT_PLAYER_MAX; ++i)
            {
                if (m_player[i] != null)
                {
                    DebugPrint.Draw(); add_count++;
                }
            }

            // ボスの攻撃タイマーを描画
            int time = (int)temp_en_b.m_think_atk1_timer;
            // The timer was truncated by the int cast above, so 2.9 shows as 2.
            DebugPrint.Draw(); add_count++;
        }
    }

    /// <summary>
    /// Places sphere slot 0 on each calculated player's and enemy's waist position (m_kosi_pos),
    /// sized to the body hit radius. Bosses get one sphere per hit part whose node is not -1,
    /// filling consecutive slots from 0. Nothing is drawn unless DBGPRM.DEBUG_SPHERE is set.
    /// </summary>
    private void DebugDrawCharaColi()
	{
		if (m_player == null || m_enemy == null || m_boss == null)
		{
			return;
		}
		
		CActPlayer temp_pl = m_player [(int)ActDef.m_self_id];
		
		if (temp_pl == null) 
		{
			return;
		}
		
		if (DBGPRM.DEBUG_SPHERE == true)
		{
		
			for (int k = 0; k < ActDef.ACT_PLAYER_MAX; k++)
			{
				if (m_player [k] != null && m_player[k].IsCalc())
				{
					int idx = 0;
					ActPlayerData pl_data = ActLoadData.GetActPlayerData ((ACT_PL_JOB)(m_player[k].m_job));
					Vector3 model_pos = m_player [k].m_model.m_kosi_pos;
					Vector3 hit_offset = Vector3.zero;
					Matrix4x4 hit_offset_mat = Matrix4x4.identity;
					Matrix4x4 model_pos_mat = Matrix4x4.identity;
					Vector3 hit_scale = Vector3.zero;
					// The diameter is the hit radius doubled, divided by the model scale. A radius
					// of 0.5 with a model scale of 2 gives 0.5 on each axis.
					float scale = pl_data.m_numCollisionHit * 2.0f / pl_data.m_numModelScale;
					Quaternion rot = Quaternion.identity;
					hit_scale.Set (scale, scale, scale);
					hit_offset_mat.SetTRS (hit_offset, Quaternion.identity, Vector3.one);
					model_pos_mat.SetTRS (model_pos, rot, Vector3.one);
					// With a zero offset and identity rotation, the product's translation column
					// equals model_pos. Column 3 of a TRS matrix holds the translation.
					var temp_mat = model_pos_mat * hit_offset_mat;
					Vector4 drawPos = temp_mat.GetColumn (3);
					m_player [k].m_debug_sphere [idx].renderer.enabled = true;
					m_player [k].m_debug_sphere [idx].transform.position = drawPos;
					m_player [k].m_debug_sphere [idx].transform.localScale = hit_scale;
					++idx;
					// Clamping keeps idx inside m_debug_sphere; any later writes would reuse the
					// last slot.
					if (idx >= CActCharaBase.DEBUG_SPHERE_MAX)
					{
						idx = CActCharaBase.DEBUG_SPHERE_MAX - 1;
					}
				}
			}
		
			for (int k = 0; k < ActDef.ACT_ENEMY_MAX; k++)
			{
				if (m_enemy [k] != null && m_enemy[k].IsCalc())
				{
					int idx = 0;
					// The job is cast through short before converting to the enum type.
					ActEnemyData en_data = ActLoadData.GetActEnemyData ((ACT_EN_JOB)(short)(m_enemy[k].m_job));
					Vector3 model_pos = m_enemy [k].m_model.m_kosi_pos;
					Vector3 hit_offset = Vector3.zero;
					Matrix4x4 hit_offset_mat = Matrix4x4.identity;
					Matrix4x4 model_pos_mat = Matrix4x4.identity;
					Vector3 hit_scale = Vector3.zero;
					float scale = en_data.hit_r * 2.0f / en_data.scale;
					Quaternion rot = Quaternion.identity;
					hit_scale.Set (scale, scale, scale);
					hit_offset_mat.SetTRS (hit_offset, Quaternion.identity, Vector3.one);
					model_pos_mat.SetTRS (model_pos, rot, Vector3.one);
					var temp_mat = model_pos_mat * hit_offset_mat;
					Vector4 drawPos = temp_mat.GetColumn (3);
					m_enemy [k].m_debug_sphere [idx].renderer.enabled = true;
					m_enemy [k].m_debug_sphere [idx].transform.position = drawPos;
					m_enemy [k].m_debug_sphere [idx].transform.localScale = hit_scale;
					++idx;
					if (idx >= CActCharaBase.DEBUG_SPHERE_MAX)
					{
						idx = CActCharaBase.DEBUG_SPHERE_MAX - 1;
					}
				}
			}
			
			for (int k = 0; k < ActDef.ACT_ENEMY_BOSS_MAX; k++)
			{
				if (m_boss [k] != null && m_boss[k].IsCalc())
				{
					int idx = 0;
					ActEnemyBossData enb_data = ActLoadData.GetActEnemyBossData ((ACT_ENB_JOB)(short)(m_boss[k].m_job));
					for (int i = 0; i < CActCharaBase.ACT_ENB_PARTS_MAX; ++i)
					{
						// A node of -1 marks an unused boss part; such parts are skipped and take
						// no sphere slot.
						if ((sbyte)(enb_data.hit[i].node) != -1)
						{
							Vector3 node_pos = m_boss[k].GetNodePos(enb_data.hit[i].node);
							Vector3 hit_scale = Vector3.zero;
							// Each boss part has its own radius, but all parts share the boss-wide
							// scale divisor.
							float scale = enb_data.hit[i].radius * 2.0f / enb_data.scale;
							Vector3 hit_offset = Vector3.zero;
							Matrix4x4 hit_offset_mat = Matrix4x4.identity;
							Matrix4x4 model_pos_mat = Matrix4x4.identity;
							Quaternion rot = Quaternion.identity;
							hit_scale.Set (scale, scale, scale);
							hit_offset_mat.SetTRS (hit_offset, Quaternion.identity, Vector3.one);
							model_pos_mat.SetTRS (node_pos, rot, Vector3.one);
							var temp_mat = model_pos_mat * hit_offset_mat;
							Vector4 drawPos = temp_mat.GetColumn (3);
							m_boss [k].m_debug_sphere [idx].renderer.enabled = true;
							m_boss [k].m_debug_sphere [idx].transform.position = drawPos;
							m_boss [k].m_debug_sphere [idx].transform.localScale = hit_scale;
							++idx;
							// If a boss has more valid parts than sphere slots, the extra parts
							// overwrite the last slot.
							if (idx >= CActCharaBase.DEBUG_SPHERE_MAX)
							{
								idx = CActCharaBase.DEBUG_SPHERE_MAX - 1;
							}
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Shows the attack hit volumes that are active at the current motion frame. For each
	/// calculated character it first hides slots 1 and up, then walks every attack job set index
	/// and up to four hit entries per set. A sphere is drawn for each COLI-shaped hit whose frame
	/// window contains the current frame. Flying objects from CActFlyManager are handled the same
	/// way at the end. Slot 0 is left alone so the body sphere from DebugDrawCharaColi survives.
	/// </summary>
	private void DebugDrawAttackColi()
	{
		if (m_player == null || m_enemy == null || m_boss == null)
		{
			return;
		}
		
		CActPlayer temp_pl = m_player [(int)ActDef.m_self_id];
		
		if (temp_pl == null) 
		{
			return;
		}
		
		if (DBGPRM.DEBUG_SPHERE == true)
		{
			for (int k = 0; k < ActDef.ACT_PLAYER_MAX; k++)
			{
				if (m_player [k] != null && m_player[k].IsCalc())
				{
					//プレイヤー
					for (int i = 1; i < CActCharaBase.DEBUG_SPHERE_MAX; ++i)
					{
						m_player [k].m_debug_sphere [i].renderer.enabled = false;
					}
					
					int idx = 1;
					ActPlayerData pl_data = ActLoadData.GetActPlayerData ((ACT_PL_JOB)(m_player[k].m_job));
					for (int j = 0; j < CActCharaBase.ACT_ATTACK_JOB_SET_COUNT_MAX; j++)
					{
						// A fresh struct is filled by the ref getter for each job set; it is used
						// only when the getter returns true.
						ActAttackData act_at_data = new ActAttackData ();
						if (m_player [k].GetPlayerActAttackPlayerData (ref act_at_data, j))
						{
							for (int i = 0; i < 4; i++)
							{
								// -1 marks an empty hit entry among the four.
								if (act_at_data.hit [i] != -1)
								{
									ActAttackHitData act_ath_data = ActLoadData.GetActAttackPlayerHitData ((ACT_ATTACK_PL_HIT)(act_at_data.hit [i]));
									int frame = m_player[k].m_model.GetMotionFrame ();	
									// The window is inclusive at both ends: start_f 10 and end_f
									// 14 draw on frames 10 through 14.
									if (frame >= act_ath_data.start_f && frame <= act_ath_data.end_f)
									{
										if ((sbyte)act_ath_data.katati == (sbyte)(ACT_ATTACK_KATATI.COLI))
										{
											// The DBGPRM additions enlarge or shift the drawn
											// sphere only. For example, radius 0.3 plus 0.1 gives
											// 0.4, doubled to 0.8, then divided by a model scale
											// of 2 gives 0.4.
											float scale = (act_ath_data.radius + DBGPRM.HIT_ADD_RADIUS) * 2f / pl_data.m_numModelScale;
											Vector3 node_pos = m_player[k].GetNodePos(act_ath_data.node);
											Vector3 hit_offset = Vector3.zero;
											hit_offset.Set (act_ath_data.off_x + DBGPRM.HIT_ADD_OFS_X, act_ath_data.off_y + DBGPRM.HIT_ADD_OFS_Y, act_ath_data.off_z + DBGPRM.HIT_ADD_OFS_Z);
											Quaternion rot = Quaternion.identity;
											if((sbyte)act_ath_data.node == DEBUG_USER_NODE_NO){
												rot = Quaternion.identity;
											}else{
												rot = m_player[k].GetNodeRotation(act_ath_data.node);
											}
											Matrix4x4 hit_offset_mat = Matrix4x4.identity;
											Matrix4x4 model_pos_mat = Matrix4x4.identity;
											Vector3 hit_scale = Vector3.one;
											hit_scale.Set (scale, scale, scale);
											hit_offset_mat.SetTRS (hit_offset, Quaternion.identity, Vector3.one);
											model_pos_mat.SetTRS (node_pos, rot, Vector3.one);
											// The offset is rotated by the node rotation and then
											// added to the node position. A node at (0,1,0) turned
											// 90 degrees about Y with offset (0,0,1) draws at
											// (1,1,0).
											var temp_mat = model_pos_mat * hit_offset_mat;
											Vector3 drawPos = temp_mat.GetColumn (3);
											
											// Lock-target hits ignore the computed node position.
											// They use the locked player's waist position when the
											// camera target is a calculated player, and the
											// attacker's own waist position otherwise.
											if((sbyte)act_ath_data.hit_target == DEBUG_HIT_TARGET_LOCK){
												bool is_target = false;
												
												if(m_camera.m_target_chara!=null)
												{
													if(m_camera.m_target_chara.IsCalc())
													{
														int target_num = (int)m_camera.m_target_chara_idx;
														// Only PLAYER-type camera targets are accepted here;
														// any other type falls back to the attacker's
														// position.
														if(m_camera.m_target_chara_type == ACT_CHARA_TYPE.PLAYER)
														{
															if(m_player[target_num]!=null)
															{
																if(m_player[target_num].IsCalc())
																{
																	is_target = true;
																	drawPos = m_player[target_num].m_model.m_kosi_pos;
																}
															}
														}
													}
													
												}
												
												if(is_target == false)
												{
													drawPos = m_player[k].m_model.m_kosi_pos;
												}
												
											}
											m_player [k].m_debug_sphere [idx].renderer.enabled = true;
											m_player [k].m_debug_sphere [idx].transform.position = drawPos;
											m_player [k].m_debug_sphere [idx].transform.localScale = hit_scale;
											++idx;
											if (idx >= CActCharaBase.DEBUG_SPHERE_MAX)
											{
												idx = CActCharaBase.DEBUG_SPHERE_MAX - 1;
											}
										}
									}
								}
							}
						}
					}
				}
			}
			
			// Same procedure for enemies, without the lock-target placement; the scale divisor
			// comes from the enemy data's scale.
			for (int k = 0; k < ActDef.ACT_ENEMY_MAX; k++)
			{
				if (m_enemy [k] != null && m_enemy[k].IsCalc())
				{
					for (int i = 1; i < CActCharaBase.DEBUG_SPHERE_MAX; ++i)
					{
						m_enemy [k].m_debug_sphere [i].renderer.enabled = false;
					}
					
					int idx = 1;
					ActEnemyData en_data = ActLoadData.GetActEnemyData ((ACT_EN_JOB)(short)(m_enemy[k].m_job));
					for (int j = 0; j < CActCharaBase.ACT_ATTACK_JOB_SET_COUNT_MAX; j++)
					{
						ActAttackData act_at_data = new ActAttackData ();
						if (m_enemy [k].GetEnemyActAttackEnemyData (ref act_at_data, j))
						{
							for (int i = 0; i < 4; i++)
							{
								if (act_at_data.hit [i] != -1)
								{
									ActAttackHitData act_ath_data = ActLoadData.GetActAttackEnemyHitData ((ACT_ATTACK_EN_HIT)(act_at_data.hit [i]));
									int frame = m_enemy[k].m_model.GetMotionFrame ();	
									if (frame >= act_ath_data.start_f && frame <= act_ath_data.end_f)
									{
										if ((sbyte)act_ath_data.katati == (sbyte)(ACT_ATTACK_KATATI.COLI))
										{
											float scale = (act_ath_data.radius + DBGPRM.HIT_ADD_RADIUS) * 2f / en_data.scale;
											Vector3 node_pos = m_enemy[k].GetNodePos(act_ath_data.node);
											Vector3 hit_offset = Vector3.zero;
											hit_offset.Set (act_ath_data.off_x + DBGPRM.HIT_ADD_OFS_X, act_ath_data.off_y + DBGPRM.HIT_ADD_OFS_Y, act_ath_data.off_z + DBGPRM.HIT_ADD_OFS_Z);
											Quaternion rot = Quaternion.identity;
											if((sbyte)act_ath_data.node == DEBUG_USER_NODE_NO){
												rot = Quaternion.identity;
											}else{
												rot = m_enemy[k].GetNodeRotation(act_ath_data.node);
											}
											Matrix4x4 hit_offset_mat = Matrix4x4.identity;
											Matrix4x4 model_pos_mat = Matrix4x4.identity;
											Vector3 hit_scale = Vector3.one;
											hit_scale.Set (scale, scale, scale);
											hit_offset_mat.SetTRS (hit_offset, Quaternion.identity, Vector3.one);
											model_pos_mat.SetTRS (node_pos, rot, Vector3.one);
											var temp_mat = model_pos_mat * hit_offset_mat;
											Vector3 drawPos = temp_mat.GetColumn (3);
											m_enemy [k].m_debug_sphere [idx].renderer.enabled = true;
											m_enemy [k].m_debug_sphere [idx].transform.position = drawPos;
											m_enemy [k].m_debug_sphere [idx].transform.localScale = hit_scale;
											++idx;
											if (idx >= CActCharaBase.DEBUG_SPHERE_MAX)
											{
												idx = CActCharaBase.DEBUG_SPHERE_MAX - 1;
											}
										}
									}
								}
							}
						}
					}
				}
			}
			
			// Same procedure for bosses, using the boss attack getter and the boss hit table.
			for (int k = 0; k < ActDef.ACT_ENEMY_BOSS_MAX; k++)
			{
				if (m_boss [k] != null && m_boss[k].IsCalc())
				{
					for (int i = 1; i < CActCharaBase.DEBUG_SPHERE_MAX; ++i)
					{
						m_boss [k].m_debug_sphere [i].renderer.enabled = false;
					}
					
					int idx = 1;
					ActEnemyBossData en_data = ActLoadData.GetActEnemyBossData ((ACT_ENB_JOB)(short)(m_boss[k].m_job));
					for (int j = 0; j < CActCharaBase.ACT_ATTACK_JOB_SET_COUNT_MAX; j++)
					{
						ActAttackData act_at_data = new ActAttackData ();
						if (m_boss [k].GetEnemyBossActAttackEnemyBossData (ref act_at_data, j))
						{
							for (int i = 0; i < 4; i++)
							{
								if (act_at_data.hit [i] != -1)
								{
									ActAttackHitData act_ath_data = ActLoadData.GetActAttackEnemyBossHitData ((ACT_ATTACK_ENB_HIT)(act_at_data.hit [i]));
									int frame = m_boss[k].m_model.GetMotionFrame ();	
									if (frame >= act_ath_data.start_f && frame <= act_ath_data.end_f)
									{
										if ((sbyte)act_ath_data.katati == (sbyte)(ACT_ATTACK_KATATI.COLI))
										{
											float scale = (act_ath_data.radius + DBGPRM.HIT_ADD_RADIUS) * 2f / en_data.scale;
											Vector3 node_pos = m_boss[k].GetNodePos(act_ath_data.node);
											Vector3 hit_offset = Vector3.zero;
											hit_offset.Set (act_ath_data.off_x + DBGPRM.HIT_ADD_OFS_X, act_ath_data.off_y + DBGPRM.HIT_ADD_OFS_Y, act_ath_data.off_z + DBGPRM.HIT_ADD_OFS_Z);
											Quaternion rot = Quaternion.identity;
											if((sbyte)act_ath_data.node == DEBUG_USER_NODE_NO){
												rot = Quaternion.identity;
											}else{
												rot = m_boss[k].GetNodeRotation(act_ath_data.node);
											}
											Matrix4x4 hit_offset_mat = Matrix4x4.identity;
											Matrix4x4 model_pos_mat = Matrix4x4.identity;
											Vector3 hit_scale = Vector3.one;
											hit_scale.Set (scale, scale, scale);
											hit_offset_mat.SetTRS (hit_offset, Quaternion.identity, Vector3.one);
											model_pos_mat.SetTRS (node_pos, rot, Vector3.one);
											var temp_mat = model_pos_mat * hit_offset_mat;
											Vector4 drawPos = temp_mat.GetColumn (3);
											m_boss [k].m_debug_sphere [idx].renderer.enabled = true;
											m_boss [k].m_debug_sphere [idx].transform.position = drawPos;
											m_boss [k].m_debug_sphere [idx].transform.localScale = hit_scale;
											++idx;
											if (idx >= CActCharaBase.DEBUG_SPHERE_MAX)
											{
												idx = CActCharaBase.DEBUG_SPHERE_MAX - 1;
											}
										}
									}
								}
							}
						}
					}
				}
			}
			
			// All debug spheres of every fly slot are hidden first, with null slots skipped.
			// Spheres are then re-enabled only for entries whose flag is PLAY.
			for (int i = 0; i < CActFlyManager.ACT_FLY_COUNT_MAX; ++i)
			{
				for (int j = 0; j < CActFlyManager.DEBUG_SPHERE_MAX; ++j) 
				{
					if((CActFlyManager.m_fly_data[i].m_debug_sphere[j])!=null)
					{
						CActFlyManager.m_fly_data [i].m_debug_sphere [j].renderer.enabled = false;
					}
				}
				
				if (CActFlyManager.m_fly_data [i].flag == ACT_FLY_FLAG.PLAY)
				{
					int idx = 0;
					float rot_y = CActFlyManager.m_fly_data[i].rot_y;
					// Attack and hit data are resolved through the owner type, so the same table
					// lookup serves fly objects of any owner.
					ActAttackData act_at_data = CActCharaBase.GetActAttackData (CActFlyManager.m_fly_data [i].owner_type, CActFlyManager.m_fly_data [i].attack_id);
					for (int j = 0; j < 4; j++)
					{
						if (act_at_data.hit [j] != -1)
						{
							ActAttackHitData act_ath_data = CActCharaBase.GetActAttackHitData(CActFlyManager.m_fly_data[i].owner_type, act_at_data.hit [j]);
							float frame = CActFlyManager.m_fly_data[i].frame;	
							// A hit is drawn only after wait_time has run out and the fly's frame
							// lies in the inclusive window. No shape check is made here, and the
							// size is not divided by a model scale.
							if (CActFlyManager.m_fly_data[i].wait_time <= 0 && frame >= act_ath_data.start_f && frame <= act_ath_data.end_f)
							{
								float scale = (act_ath_data.radius + DBGPRM.HIT_ADD_RADIUS) * 2.0f;
								Vector3 node_pos = CActFlyManager.m_fly_data[i].pos;
								Vector3 hit_offset = Vector3.zero;
								hit_offset.Set (act_ath_data.off_x + DBGPRM.HIT_ADD_OFS_X, act_ath_data.off_y + DBGPRM.HIT_ADD_OFS_Y, act_ath_data.off_z + DBGPRM.HIT_ADD_OFS_Z);
                                // The fly's heading rotates the offset around Y only, with rot_y
                                // in degrees.
                                Quaternion rot = Quaternion.Euler(0f, rot_y, 0f);
								Matrix4x4 hit_offset_mat = Matrix4x4.identity;
								Matrix4x4 model_pos_mat = Matrix4x4.identity;
								Vector3 hit_scale = Vector3.one;
								hit_scale.Set (scale, scale, scale);
								hit_offset_mat.SetTRS (hit_offset, Quaternion.identity, Vector3.one);
								model_pos_mat.SetTRS (node_pos, rot, Vector3.one);
								var temp_mat = model_pos_mat * hit_offset_mat;
								Vector4 drawPos = temp_mat.GetColumn (3);
								
								CActFlyManager.m_fly_data [i].m_debug_sphere [idx].renderer.enabled = true;
								CActFlyManager.m_fly_data [i].m_debug_sphere [idx].transform.position = drawPos;
								CActFlyManager.m_fly_data [i].m_debug_sphere [idx].transform.localScale = hit_scale;
								++idx;
								if (idx >= CActFlyManager.DEBUG_SPHERE_MAX)
								{
									idx = CActCharaBase.DEBUG_SPHERE_MAX - 1;
								}
							}
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Hides only sphere slot 0, the body sphere, on calculated characters; the attack spheres in
	/// later slots are untouched.
	/// </summary>
	private void DebugDrawCharaColiOff()
	{
		if (m_player == null || m_enemy == null || m_boss == null)
		{
			return;
		}
		
		if (DBGPRM.DEBUG_SPHERE == true)
		{
			for (int k = 0; k < ActDef.ACT_PLAYER_MAX; k++)
			{
				if (m_player [k] != null && m_player[k].IsCalc())
				{
					m_player [k].m_debug_sphere [0].renderer.enabled = false;
				}
			}

			for (int k = 0; k < ActDef.ACT_ENEMY_MAX; k++)
			{
				if (m_enemy [k] != null && m_enemy[k].IsCalc())
				{
					m_enemy [k].m_debug_sphere [0].renderer.enabled = false;
				}
			}
			
			for (int k = 0; k < ActDef.ACT_ENEMY_BOSS_MAX; k++)
			{
				if (m_boss [k] != null && m_boss[k].IsCalc())
				{
					m_boss [k].m_debug_sphere [0].renderer.enabled = false;
				}
			}
		}
	}
	
	/// <summary>
	/// Shows one row for the character selected by the DBGPRM control index. Boss control takes
	/// precedence: the enemy row is considered only when boss control is off.
	/// </summary>
	private void DebugEnControlDraw()
	{
		if (m_enemy == null || m_boss == null)
		{
			return;
		}
		
		int base_x = 200;
		int base_y = 50;
		int add_y = -20;
		int add_count = 0;
		
		if (DBGPRM.DEBUG_ENB_CONTROL == true)
		{
			CActEnemyBoss temp_enb = m_boss [DBGPRM.DEBUG_ENB_CONTROL_IDX];
			if (temp_enb != null)
			{
                DebugPrint.Draw(); add_count++;
			}
		} 
		else if (DBGPRM.DEBUG_EN_CONTROL == true)
		{
			CActEnemy temp_en = m_enemy [DBGPRM.DEBUG_EN_CONTROL_IDX];
			if (temp_en != null)
			{
                DebugPrint.Draw(); add_count++;
			}
		}
	}
	
	
	//プレイヤー切断時の処理追加
	/// <summary>
	/// プレイヤー切断との通信切断判定
	/// </summary>
	/// <returns>The player disconnect list.</returns>
	protected static bool[] GetPlayerDisconnectList()
	{
		// A new bool array starts all false, so in no-server mode every player reads as connected.
		bool[] is_disconnect = new bool[4];
		
		//プレイヤー通信切断判定
		if(ActDef.act_load_param.no_server_mode == false)
		{
			// A player counts as disconnected only if its slot is occupied (player_flag non-zero)
			// and NetActMng reports that it has left.
			for (int i = 3; i >= 0; --i) {
				is_disconnect[i] = (ActDef.act_load_param.player_flag[i] != 0)&&
					(NetActMng.IsPlayerLeave(i));
			}
		}
		
		return is_disconnect;
	}
	
	/// <summary>
	/// ターゲット情報通知
	/// </summary>
	/// <param name="_enum_my_type">Chara type.</param>
	/// <param name="_index_my">Chara index.</param>
	/// <param name="_index_target">Chara target.</param>
	protected static void CharacterTargetSendEnemy(ACT_CHARA_TYPE _enum_my_type, int _index_my, int _index_target)
	{
		//エネミーのターゲット変更は専用のイベントを利用する。
		ActEventBase act_event_base;
		// The event header names CHANGE_TGT and the sender. The payload struct is marshaled into
		// an unmanaged buffer and pushed together with the header.
		act_event_base = new ActEventBase();
		act_event_base.id = ACT_EVENT.CHANGE_TGT;
		act_event_base.flag = ACT_EVENT_FLAG.SEND;
		act_event_base.send_player_id = ActDef.m_self_id;
		act_event_base.unique_id = 10;
		
		ActEvent_CHANGE_TGT act_event;
		act_event = new ActEvent_CHANGE_TGT();
		act_event.chara_type = _enum_my_type;
		act_event.chara_idx = _index_my;
		act_event.player_idx = _index_target;
		
		// The buffer size comes from the size table entry for the event id. StructureToPtr writes
		// the struct's full marshaled size, so that entry must be at least that large.
		System.IntPtr event_p = System.Runtime.InteropServices.Marshal.AllocHGlobal(CActEventMgr.s_act_event_size_tbl[(int)(act_event_base.id)]);
		System.Runtime.InteropServices.Marshal.StructureToPtr(act_event, event_p, false);
		// The buffer is freed right after PushEvent returns, so it is valid only for the duration
		// of that call.
		CActEventMgr.PushEvent(act_event_base, event_p);
		if(System.IntPtr.Zero != event_p){
			System.Runtime.InteropServices.Marshal.FreeHGlobal(event_p);
		}
	}
	
	/// <summary>
	/// キャラクタターゲット再選択
	/// </summary>
	/// <param name="_index_target">Index target.</param>
	public static void CharacterTargetCalcEnemy(int _index_target)
	{
		// Retargets each existing, calculated enemy with m_exist of 1 that matches. A match is one
		// whose target is _index_target, or, when _index_target is negative, one whose target is
		// no longer valid. Each matching enemy gets the best player as its new target, has its
		// extra AI state cleared, and the change is sent to the other players. For example, 2
		// retargets everyone aimed at player 2, while -1 retargets only those with invalid
		// targets.
		foreach(CActEnemy chara in m_enemy)
		{
			if(chara!=null){
				if(chara.IsCalc()){
					if((sbyte)chara.m_exist == 1){
						if(chara.m_tgt_player_id == _index_target || (_index_target < 0 && !(chara.isValidTarget)))	//切断プレイヤーに向いていたら
						{
							//再選択
							int idx = chara.GetPlayerIndexBestTarget(m_player, m_setudan_end);
							chara.SetTargetPlayerID(idx, true);
							chara.ClearAiEx();
							//通知
							CharacterTargetSendEnemy(	ACT_CHARA_TYPE.ENEMY, (int)chara.m_index, idx);
						}
					}
				}
			}
		}

		// Bosses follow the same rule, and their sync attack progress is reset as well, because it
		// was tied to the old target.
		foreach(CActEnemyBoss chara in m_boss)
		{
			if(chara!=null){
				if(chara.IsCalc()){
					if((sbyte)chara.m_exist == 1){
						if(chara.m_tgt_player_id == _index_target || (_index_target < 0 && !(chara.isValidTarget)))	//切断プレイヤーに向いていたら
						{
							//再選択
							int idx = chara.GetPlayerIndexBestTarget(m_player, m_setudan_end);
							chara.SetTargetPlayerID(idx, true);
							chara.ClearAiEx();

							//通知
							CharacterTargetSendEnemy(	ACT_CHARA_TYPE.ENEMY_BOSS, (int)chara.m_index, idx);

							// All four per-player sync attack flags are cleared, and the state
							// returns to NONE.
							for(int i=3; i>=0; --i) {
								chara.m_sync_attack_ok[i] = 0; //ターゲットが変わったので、同期攻撃OKを初期化
							}
							chara.m_sync_attack_state = ACT_SYNC_ATTACK_STATE.NONE;
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// キャラクタターゲット再選択
	/// </summary>
	public static void CharacterTargetCalcEnemy()
	{
		// -1 selects no specific player, so only characters with an invalid target are retargeted.
		CharacterTargetCalcEnemy(-1);
	}
	
	/// <summary>
	/// キャラターゲット切り替え管理(通知＆受信)
	/// </summary>
	/// <param name="_is_disconnect">Is disconnect.</param>
	public static void CharacterTargetCalcEnemy(bool[] _is_disconnect)
	{
		// Retargets on a local check only: no AI clear, event or sync reset happens here. The
		// array must cover indices 0 to 3, as the one from GetPlayerDisconnectList does.
		foreach(CActEnemy chara in m_enemy)
		{
			if(chara!=null){
				if(chara.IsCalc()){
					if((sbyte)chara.m_exist == 1){
						// The range checks run first and short-circuit, so _is_disconnect is
						// indexed only with a target from 0 to 3.
						if( (chara.m_tgt_player_id<0) || (chara.m_tgt_player_id>=4) || _is_disconnect[chara.m_tgt_player_id])
						{
							//再選択
							int idx = chara.GetPlayerIndexBestTarget(m_player, m_setudan_end);
							chara.SetTargetPlayerID(idx, true);
						}
					}
				}
			}
		}
		
		foreach(CActEnemyBoss chara in m_boss)
		{
			if(chara!=null){
				if(chara.IsCalc()){
					if((sbyte)chara.m_exist == 1){
						if( (chara.m_tgt_player_id<0) || (chara.m_tgt_player_id>=4) || _is_disconnect[chara.m_tgt_player_id])
						{
							//再選択
							int idx = chara.GetPlayerIndexBestTarget(m_player, m_setudan_end);
							chara.SetTargetPlayerID(idx, true);
						}
					}
				}
			}
		}
	}
}
