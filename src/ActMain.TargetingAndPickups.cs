/*
 * Chooses the camera's lock-on target and handles stage pickups, floor traps, skill-set switching
 * and some per-frame and debug work for the main action scene, all through static state shared
 * across the partial class (m_camera, m_ui, m_player, m_enemy, m_boss, m_stage). The targeting
 * methods write the chosen character, its array index, its type and its aim node into the camera,
 * copy the node to the UI, record the choice on the local player and may switch the camera mode.
 * Each event sender follows one pattern: fill an ActEventBase and a payload struct, marshal the
 * payload into an unmanaged buffer sized from the event size table, push it, free the buffer, then
 * run the matching Event_ handler locally so the sender sees the result at once. The handlers
 * check indices and state flags before changing anything.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// 「狩人と竜-Hunters and Dragon-」ネットワークテスト
/// メイン
/// </summary>
public partial class ActMain : MonoBehaviour
{
  /// <summary>
  /// Locks onto the nearest live, targetable enemy or boss, measured as squared distance in the XZ
  /// plane from the local player, so height is ignored; squared lengths skip the square root and
  /// keep the same order. The target is cleared first, so if nothing qualifies the camera ends with
  /// no target and the mode is not changed. Enemies are scanned before bosses and only a strictly
  /// closer candidate replaces the pick, so on a tie an enemy wins over a boss and a lower index
  /// wins over a higher one.
  /// </summary>
  public static void SetAutoTarget()
  {
    if (m_camera == null) {
      return;
    }

    float len_sq = 0.0f;
    m_camera.m_target_chara = null;
    m_camera.m_target_chara_idx = -1;
    m_camera.m_target_chara_type = ACT_CHARA_TYPE.NONE;

    for (int i = 0; i < ActDef.ACT_ENEMY_MAX; i++) {
      CActEnemy enemy = m_enemy [i];
      // m_next_in_flag for the local player is tested inside the loop, so when it is false no
      // enemy or boss can be chosen at all.
      if (enemy != null && enemy.IsCalc_live () && m_next_in_flag[ActDef.m_self_id] && !enemy.m_no_target_flag) {
        float dx = enemy.m_model.m_pos.x - m_player[ActDef.m_self_id].m_model.m_pos.x;
        float dz = enemy.m_model.m_pos.z - m_player[ActDef.m_self_id].m_model.m_pos.z;
        float tgt_len_sq = dx * dx + dz * dz;

        // The first qualifying character gets in because the index is still -1, which also seeds
        // len_sq; after that only a smaller value wins. Example: self at (0,0), enemy 0 at (3,4)
        // gives 25, then enemy 1 at (1,2) gives 5 and replaces it.
        if (tgt_len_sq < len_sq || m_camera.m_target_chara_idx == -1) {
          len_sq = tgt_len_sq;
          m_camera.m_target_chara = enemy;
          m_camera.m_target_chara_idx = i;
          m_camera.m_target_chara_type = ACT_CHARA_TYPE.ENEMY;
          m_camera.m_target_chara_node = ACT_NODE.HARA;
          m_ui.m_target_node = ACT_NODE.HARA;
        }
      }
    }

    // Boss indices share m_target_chara_idx with enemy indices; only m_target_chara_type tells the
    // two arrays apart.
    for (int i = 0; i < ActDef.ACT_ENEMY_BOSS_MAX; i++) {
      CActEnemyBoss enemy_boss = m_boss [i];
      if (enemy_boss != null && enemy_boss.IsCalc_live () && m_next_in_flag[ActDef.m_self_id] && !enemy_boss.m_no_target_flag) {
        float dx = enemy_boss.m_model.m_pos.x - m_player[ActDef.m_self_id].m_model.m_pos.x;
        float dz = enemy_boss.m_model.m_pos.z - m_player[ActDef.m_self_id].m_model.m_pos.z;
        float tgt_len_sq = dx * dx + dz * dz;

        if (tgt_len_sq < len_sq || m_camera.m_target_chara_idx == -1) {
          // The boss aim point is the first target node from its job's data table; a NONE entry
          // there triggers the debug break.
          ActEnemyBossData enb_data = ActLoadData.GetActEnemyBossData ((ACT_ENB_JOB)m_boss [i].m_job);

          len_sq = tgt_len_sq;
          m_camera.m_target_chara = enemy_boss;
          m_camera.m_target_chara_idx = i;
          m_camera.m_target_chara_type = ACT_CHARA_TYPE.ENEMY_BOSS;
          m_camera.m_target_chara_node = enb_data.target_node [0];
          m_ui.m_target_node = enb_data.target_node [0];

          if (enb_data.target_node [0] == ACT_NODE.NONE) {
                        ActDef.DEBUG_BREAK();
          }
        }
      }
    }


    // Copies the chosen index and type onto the local player; a player target resets them to -1
    // and NONE instead.
    if (m_camera.m_target_chara != null) {
      if (m_camera.m_target_chara_type == ACT_CHARA_TYPE.ENEMY ||
          m_camera.m_target_chara_type == ACT_CHARA_TYPE.ENEMY_BOSS) {
        m_player [ActDef.m_self_id].m_last_en_idx = m_camera.m_target_chara_idx;
        m_player [ActDef.m_self_id].m_last_ch_type = m_camera.m_target_chara_type;
      } else if (m_camera.m_target_chara_type == ACT_CHARA_TYPE.PLAYER) {
        m_player [ActDef.m_self_id].m_last_en_idx = -1;
        m_player [ActDef.m_self_id].m_last_ch_type = ACT_CHARA_TYPE.NONE;
      }

      // Unless the camera is already in one of these four target or motion types, it is forced to
      // the mode named by its current data's next_id.
      if (m_camera.m_tgt_data.type != ACT_CAMERA_TYPE.TARGET_LOCK &&
          m_camera.m_tgt_data.type != ACT_CAMERA_TYPE.TARGET_KOTEI &&
          m_camera.m_tgt_data.type != ACT_CAMERA_TYPE.MOTION &&
          m_camera.m_tgt_data.type != ACT_CAMERA_TYPE.TARGET) {
        m_camera.SetForceCamera (m_camera.m_tgt_data.next_id, Vector3.zero, 0.0f);
      }
    }
  }

  /// <summary>
  /// Cycles to the next on-screen target. Each enemy and each boss node gets a key of type*100 +
  /// index*10 + node, and the first candidate in scan order whose key is above the current target's
  /// key is chosen. Enemies are scanned before bosses, and boss nodes in table order. When no key
  /// is larger it wraps to the first candidate seen; when there are no candidates the current
  /// target is left unchanged.
  /// </summary>
  public static void SetAutoTargetInScreen()
  {
    if (m_camera == null) {
      return;
    }

    ACT_CHARA_TYPE old_type = m_camera.m_target_chara_type;
    int old_idx = m_camera.m_target_chara_idx;
    ACT_NODE old_node = m_camera.m_target_chara_node;

    // The last_* values hold the first candidate found in the scan, which is the wrap-around
    // choice used when nothing ranks after the current target.
    ACT_CHARA_TYPE last_type = ACT_CHARA_TYPE.NONE;
    int last_idx = -1;
    ACT_NODE last_node = ACT_NODE.NONE;
    int old_val = 0;
    bool last_is_player = false;

    // When a player is the current target, enemies count as candidates even off screen; bosses
    // still have to be on screen.
    if (m_camera.m_target_chara_type == ACT_CHARA_TYPE.PLAYER) {
      last_is_player = true;
    }

    // old_val stays 0 for no target or a player target, so the first candidate with a positive key
    // is taken.
    if (m_camera.m_target_chara_type != ACT_CHARA_TYPE.NONE &&
        m_camera.m_target_chara_type != ACT_CHARA_TYPE.PLAYER) {
      // Example: if the current target is boss 1 on node n, old_val is ENEMY_BOSS*100 + 10 + n, so
      // boss 1's later nodes and boss 2 onward rank after it.
      old_val = (int)m_camera.m_target_chara_type * 100 + old_idx * 10 + (int)old_node;
    }

    bool brk = false;
    for (int i = 0; i < ActDef.ACT_ENEMY_MAX; i++) {
      CActEnemy enemy = m_enemy [i];
      if (enemy != null && enemy.IsCalc_live () && m_next_in_flag[ActDef.m_self_id] && !enemy.m_no_target_flag) {
        if (last_is_player || m_ui.IsInScreen (enemy.m_model.m_pos)) {
          // The first candidate is captured before the skip below, so a target that is the only
          // one on screen is picked again by the wrap-around instead of being lost.
          if (last_type == ACT_CHARA_TYPE.NONE) {
            last_type = ACT_CHARA_TYPE.ENEMY;
            last_idx = i;
          }

          // The current enemy is never taken as the next one.
          if (old_type == ACT_CHARA_TYPE.ENEMY && old_idx == i) {
            continue;
          }

          // The type part here uses ENEMY, so enemy keys rank against old_val by type the same way
          // boss keys do. Index times 10 assumes node values stay below 10.
          int val = (int)ACT_CHARA_TYPE.ENEMY * 100 + i * 10;
          // The first key above old_val is the next target in scan order; enemies are always aimed
          // at the HARA node.
          if (old_val < val && brk == false) {
            m_camera.m_target_chara = enemy;
            m_camera.m_target_chara_idx = i;
            m_camera.m_target_chara_type = ACT_CHARA_TYPE.ENEMY;
            m_camera.m_target_chara_node = ACT_NODE.HARA;
            m_ui.m_target_node = ACT_NODE.HARA;
            brk = true;
            break;
          }
        }
      }
    }

    for (int i = 0; i < ActDef.ACT_ENEMY_BOSS_MAX; i++) {
      CActEnemyBoss enemy_boss = m_boss [i];
      if (enemy_boss != null && enemy_boss.IsCalc_live () && m_next_in_flag[ActDef.m_self_id] && !enemy_boss.m_no_target_flag) {
        // Each valid node of an on-screen boss is a separate candidate, so a boss with several
        // target nodes is stepped through node by node.
        if (enemy_boss != null && m_ui.IsInScreen (enemy_boss.m_model.m_pos)) {
          ActEnemyBossData enb_data = ActLoadData.GetActEnemyBossData ((ACT_ENB_JOB)m_boss [i].m_job);

          for (int k = 0; k < CActCharaBase.ACT_TARGET_NODE_MAX; k++) {
            if (enb_data.target_node [k] != ACT_NODE.NONE) {
              if (last_type == ACT_CHARA_TYPE.NONE) {
                last_type = ACT_CHARA_TYPE.ENEMY_BOSS;
                last_idx = i;
                last_node = enb_data.target_node [k];
              }

              // This continue skips only the current node of the current boss, not the rest of
              // that boss's nodes.
              if (old_type == ACT_CHARA_TYPE.ENEMY_BOSS && 
                  old_idx == i && old_node == enb_data.target_node [k]) {
                continue;
              }

              int val = (int)ACT_CHARA_TYPE.ENEMY_BOSS * 100 + i * 10 + (int)enb_data.target_node [k];
              if (old_val < val && brk == false) {
                m_camera.m_target_chara = enemy_boss;
                m_camera.m_target_chara_idx = i;
                m_camera.m_target_chara_node = enb_data.target_node [k];
                m_camera.m_target_chara_type = ACT_CHARA_TYPE.ENEMY_BOSS;
                m_ui.m_target_node = enb_data.target_node [k];
                brk = true;
                break;
              }
            }
          }

          // Leaves the boss scan as soon as a node has been chosen.
          if (brk) {
            break;
          }
        }
      }
    }

    // Nothing ranked after the current target, so it wraps to the first candidate; last_idx of -1
    // means there was no candidate and the target stays as it was.
    if (!brk && last_idx != -1) {
      if (last_type == ACT_CHARA_TYPE.ENEMY) {
        m_camera.m_target_chara = m_enemy [last_idx];
        m_camera.m_target_chara_idx = last_idx;
        m_camera.m_target_chara_type = ACT_CHARA_TYPE.ENEMY;
        m_ui.m_target_node = ACT_NODE.HARA;
      } else if (last_type == ACT_CHARA_TYPE.ENEMY_BOSS) {
        m_camera.m_target_chara = m_boss [last_idx];
        m_camera.m_target_chara_idx = last_idx;
        m_camera.m_target_chara_type = ACT_CHARA_TYPE.ENEMY_BOSS;
        m_camera.m_target_chara_node = last_node;
        m_ui.m_target_node = last_node;
      }
    }
	
    // Same bookkeeping and camera switch as SetAutoTarget, applied to whatever target is now set,
    // including one left unchanged.
    if (m_camera.m_target_chara != null) {
      if (m_camera.m_target_chara_type == ACT_CHARA_TYPE.ENEMY ||
          m_camera.m_target_chara_type == ACT_CHARA_TYPE.ENEMY_BOSS) {
        m_player [ActDef.m_self_id].m_last_en_idx = m_camera.m_target_chara_idx;
        m_player [ActDef.m_self_id].m_last_ch_type = m_camera.m_target_chara_type;
      } else if (m_camera.m_target_chara_type == ACT_CHARA_TYPE.PLAYER) {
        m_player [ActDef.m_self_id].m_last_en_idx = -1;
        m_player [ActDef.m_self_id].m_last_ch_type = ACT_CHARA_TYPE.NONE;
      }

      if(m_camera.m_tgt_data.type != ACT_CAMERA_TYPE.TARGET_LOCK &&
         m_camera.m_tgt_data.type != ACT_CAMERA_TYPE.TARGET_KOTEI &&
         m_camera.m_tgt_data.type != ACT_CAMERA_TYPE.MOTION &&
         m_camera.m_tgt_data.type != ACT_CAMERA_TYPE.TARGET) {
        m_camera.SetForceCamera (m_camera.m_tgt_data.next_id, Vector3.zero, 0.0f);
      }
    }

  }


  /// <summary>
  /// Targets another player by number. no is turned into a player slot by
  /// CActMainUI.GetPlayerIndex, and -1 from it ends the call. The other player must have the same
  /// m_next_in_flag value as the local player, be non-null, pass IsCalc, not be the local player
  /// and be targetable; if any test fails, the existing target is kept.
  /// </summary>
  public static void SetTargetPlayer(int no)
  {
    if (m_camera == null) {
      return;
    }

    int idx = CActMainUI.GetPlayerIndex (no);
    if (idx == -1) {
      return;
    }

    if(m_next_in_flag[idx] != m_next_in_flag[ActDef.m_self_id]){
      return;
    }

    CActPlayer player = m_player [idx];
    if (player != null && player.IsCalc () && idx != ActDef.m_self_id && !player.m_no_target_flag) {
      m_ui.m_target_node = ACT_NODE.HARA;
      m_camera.m_target_chara = player;
      m_camera.m_target_chara_idx = idx;
      m_camera.m_target_chara_type = ACT_CHARA_TYPE.PLAYER;
    }
		
    // Runs whenever any target is set, so a kept earlier target also clears the local player's
    // last-enemy record and may switch the camera mode.
    if (m_camera.m_target_chara != null) {
      m_player [ActDef.m_self_id].m_last_en_idx = -1;
      m_player [ActDef.m_self_id].m_last_ch_type = ACT_CHARA_TYPE.NONE;

      if (m_camera.m_tgt_data.type != ACT_CAMERA_TYPE.TARGET_LOCK &&
          m_camera.m_tgt_data.type != ACT_CAMERA_TYPE.TARGET_KOTEI &&
          m_camera.m_tgt_data.type != ACT_CAMERA_TYPE.MOTION &&
          m_camera.m_tgt_data.type != ACT_CAMERA_TYPE.TARGET) {
        m_camera.SetForceCamera (m_camera.m_tgt_data.next_id, Vector3.zero, 0.0f);
      }
    }
  }


  /// <summary>
  /// Reports that player pl_idx took a treasure box. The event carries floor_idx and idx, the local
  /// handler opens box idx at once, and outside no-server mode the server is told with uniq_id,
  /// floor_no and floor_idx.
  /// </summary>
  public static void ColiTreBox(int pl_idx, int floor_no, int floor_idx, int uniq_id, int idx)
  {
    // 宝箱取得
    ActEventBase act_base = new ActEventBase();
    act_base.id = ACT_EVENT.TAKARA_GET;
    act_base.flag = ACT_EVENT_FLAG.SEND;
    act_base.send_player_id = pl_idx;
    act_base.unique_id = 10;

    // The buffer size comes from the size table indexed by event id, so that entry has to cover
    // the marshalled size of the payload struct that StructureToPtr writes.
    int sz = CActEventMgr.s_act_event_size_tbl[(byte)act_base.id];
    IntPtr ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(sz);
		
    ActEvent_TAKARA_GET event_data = new ActEvent_TAKARA_GET();
    // The byte casts keep only the low 8 bits, so an index above 255 wraps; for example 300
    // becomes 44.
    event_data.takara_idx = (Byte)floor_idx;
    event_data.idx = (Byte)idx;

    System.Runtime.InteropServices.Marshal.StructureToPtr(event_data, ptr, false);

    CActEventMgr.PushEvent(act_base, ptr);
		
    // The buffer is freed as soon as PushEvent returns, so PushEvent must have taken what it needs
    // from it by then.
    if (IntPtr.Zero != ptr)
    {
        System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);
    }
		
    // The local handler gets the managed struct, not the buffer, which has already been freed.
    Event_TAKARA_GET(act_base, event_data);

    if (!ActDef.act_load_param.no_server_mode) {
      NetActMng.GetTreasureBox(uniq_id, floor_no, floor_idx);
    }
  }

  /// <summary>
  /// Uses the same event pattern as ColiTreBox for a heal stone, without the server call, and then
  /// launches a fly object from the player's position and facing with the PL_HEAL_STONE1 attack id.
  /// </summary>
  public static void ColiHealStone(int pl_idx, int floor_no, int floor_idx, int idx)
  {
    // 回復石取得
    ActEventBase act_base = new ActEventBase();
    act_base.id = ACT_EVENT.HEAL_STONE_GET;
    act_base.flag = ACT_EVENT_FLAG.SEND;
    act_base.send_player_id = pl_idx;
    act_base.unique_id = 10;

    int sz = CActEventMgr.s_act_event_size_tbl[(byte)act_base.id];
    IntPtr ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(sz);
		
    ActEvent_HEAL_STONE_GET event_data = new ActEvent_HEAL_STONE_GET();
    event_data.heal_stone_idx = (Byte)floor_idx;
    event_data.idx = (Byte)idx;

    System.Runtime.InteropServices.Marshal.StructureToPtr(event_data, ptr, false);

    CActEventMgr.PushEvent(act_base, ptr);
		
    if (IntPtr.Zero != ptr)
    {
        System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);
    }
		
    Event_HEAL_STONE_GET(act_base, event_data);

    int code = CActFlyManager.ACT_FLY_MOT_ALL_OK;

    int en_idx = -1;
    ACT_CHARA_TYPE en_type = ACT_CHARA_TYPE.PLAYER;

    int act_fly_cat_idx = 122;

    // The player's attack counter is raised before SetFlyData, so the fly object carries a new
    // m_attack_uniq value instead of the previous attack's.
    m_player [pl_idx].m_attack_uniq++;
    CActFlyManager.SetFlyData(ACT_CHARA_TYPE.PLAYER, pl_idx,
                              en_type, en_idx, act_fly_cat_idx, 
                              m_player[pl_idx].m_model.m_pos, 
                              m_player[pl_idx].m_rot_y,
                              (int)ACT_ATTACK_PL.PL_HEAL_STONE1,
                              m_player[pl_idx].m_attack_uniq,
                              code,
                              -1,
                              ACT_PL_SKILL.NONE);
  }

  /// <summary>
  /// data.idx is a byte and can't be negative, so only a null array and the upper bound need
  /// checking. m_flag marks a box that is still available: the first event clears it, so a repeat
  /// of the same event finds it false and does nothing, and item_count rises once per box.
  /// </summary>
  public static void Event_TAKARA_GET(ActEventBase ev_base, ActEvent_TAKARA_GET data)
  {
    if (m_stage.m_trebox == null || data.idx >= m_stage.m_trebox.Length) {
      return;
    }

    if(m_stage.m_trebox[data.idx].m_flag == true){
      m_stage.m_trebox[data.idx].m_flag = false;
      m_stage.m_trebox[data.idx].m_model.m_mdl.SetActive(false);
      
      // エフェクトとサウンド
      Vector3 pos = m_stage.m_trebox[data.idx].m_model.m_mdl.transform.position;
      // The effect and sound play one unit above the box model's position.
      pos.y++;
      CEffectManager.SetEffectOneshot(ACT_EFFECT.EFK_26, pos, 0.0f);
      ActDef.SOUND_PlaySE(ACT_SE_ID.SE_053, pos);
      // Counts the box toward the result, then refreshes the UI treasure count and plays the UI
      // effect for this box's type.
      ActDef.act_result_param.item_count++;
      m_ui.RecalcDrawTakaraNum();
      m_ui.SetTresureEffect(m_stage.m_trebox[data.idx].m_type);
    }
  }

  /// <summary>
  /// Heal-stone version of Event_TAKARA_GET, with the same bounds check and one-shot m_flag guard,
  /// a different sound, and no UI update; it also adds to item_count.
  /// </summary>
  public static void Event_HEAL_STONE_GET(ActEventBase ev_base, ActEvent_HEAL_STONE_GET data)
  {
    if (m_stage.m_heal_stone == null || data.idx >= m_stage.m_heal_stone.Length) {
      return;
    }

    if(m_stage.m_heal_stone[data.idx].m_flag == true){
      m_stage.m_heal_stone[data.idx].m_flag = false;
      m_stage.m_heal_stone[data.idx].m_model.m_mdl.SetActive(false);
      
      // エフェクトとサウンド
      Vector3 pos = m_stage.m_heal_stone[data.idx].m_model.m_mdl.transform.position;
      pos.y++;
      CEffectManager.SetEffectOneshot(ACT_EFFECT.EFK_26, pos, 0.0f);
      ActDef.SOUND_PlaySE(ACT_SE_ID.SE_057, pos);
      ActDef.act_result_param.item_count++;
    }
  }

  /// <summary>
  /// Called while a player stands on a damaging floor. Time is added up per floor type in
  /// m_damage_yuka_time, and each time it passes ActDef.DAMAGE_YUKA_TIME the timer goes back to
  /// zero and one hit from the stage, using attack at_id, is pushed and applied to the player. Any
  /// time over the threshold is dropped at the reset, so hits come at least DAMAGE_YUKA_TIME apart.
  /// </summary>
  public static void ColliStageWana(CActPlayer player,
                                    int send_player_id, 
                                    ACT_YUKA_TYPE yuka_type,
                                    ACT_ATTACK_EN at_id)
  {
    // 落とし穴タイマー
    player.m_damage_yuka_time [(int)yuka_type] += Time.deltaTime;

    // 連続ダメージ処理
    if (player.m_damage_yuka_time [(int)yuka_type] > ActDef.DAMAGE_YUKA_TIME) {
      // countreset
      player.m_damage_yuka_time [(int)yuka_type] = 0.0f;
      
      // attack
      m_stage.m_attack_uniq++;
      
      ActAttackData act_atk_data = ActLoadData.GetActAttackEnemyData (at_id);
      
      // ダメージ
      ActEventBase act_base = new ActEventBase ();
      act_base.id = ACT_EVENT.DAMAGE;
      act_base.flag = ACT_EVENT_FLAG.SEND;
      act_base.send_player_id = send_player_id;
      act_base.unique_id = 10;
			
      int sz = CActEventMgr.s_act_event_size_tbl [(byte)act_base.id];
      IntPtr ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal (sz);
			
      ActEvent_DAMAGE event_data = new ActEvent_DAMAGE ();
      event_data.chara_type = ACT_CHARA_TYPE.PLAYER;
      event_data.chara_idx = player.m_index;
      // The attacker is the stage itself in slot 0, and the hit data and status values below are
      // looked up for that STAGE source.
      event_data.damage_chara_type = ACT_CHARA_TYPE.STAGE;
      event_data.damage_chara_idx = 0; // 0 固定
      // attack_uniq is the stage-wide counter raised just above, so each trap hit counts as a
      // separate attack.
      event_data.attack_uniq = m_stage.m_attack_uniq;
      event_data.attack_char_id = (Int16)at_id;
      // Only the first hit entry of the attack's data is used.
      event_data.attack_hit_id = act_atk_data.hit [0];
      event_data.hukitobi_rot_y = 0;
            
      // UTともにダメージ計算
      event_data.force_zero = false;
      event_data.damage_type = ACT_DAMAGE_TYPE.NORMAL;
      event_data.damage = 0; // 力、素材、血晶石合算
      event_data.damage_rand = 0;
      event_data.s_armor = false;
            
      // 状態異常
      ActAttackHitData hit_data = CActCharaBase.GetActAttackHitData(event_data.damage_chara_type, event_data.attack_hit_id);
      bool top_5best = false;
      // Each status value is the stage hit's base value from CalcAttackStParamVal, passed through
      // the player's own CalcStParam with super armor off and top_5best false; the ten lines
      // differ only in ACT_ST_PARAM.
      event_data.st_param_stagger = player.CalcStParam (ACT_ST_PARAM.STAGGER, CActCharaBase.CalcAttackStParamVal (ACT_CHARA_TYPE.PLAYER, ACT_ST_PARAM.STAGGER, event_data.damage_chara_type, event_data.damage_chara_idx, hit_data), event_data.s_armor, top_5best);
      event_data.st_param_poison = player.CalcStParam (ACT_ST_PARAM.POISON, CActCharaBase.CalcAttackStParamVal (ACT_CHARA_TYPE.PLAYER, ACT_ST_PARAM.POISON, event_data.damage_chara_type, event_data.damage_chara_idx, hit_data), event_data.s_armor, top_5best);
      event_data.st_param_flinch = player.CalcStParam (ACT_ST_PARAM.FLINCH, CActCharaBase.CalcAttackStParamVal (ACT_CHARA_TYPE.PLAYER, ACT_ST_PARAM.FLINCH, event_data.damage_chara_type, event_data.damage_chara_idx, hit_data), event_data.s_armor, top_5best);
      event_data.st_param_paralysis = player.CalcStParam (ACT_ST_PARAM.PARALYSIS, CActCharaBase.CalcAttackStParamVal (ACT_CHARA_TYPE.PLAYER, ACT_ST_PARAM.PARALYSIS, event_data.damage_chara_type, event_data.damage_chara_idx, hit_data), event_data.s_armor, top_5best);
      event_data.st_param_freeze = player.CalcStParam (ACT_ST_PARAM.FREEZE, CActCharaBase.CalcAttackStParamVal (ACT_CHARA_TYPE.PLAYER, ACT_ST_PARAM.FREEZE, event_data.damage_chara_type, event_data.damage_chara_idx, hit_data), event_data.s_armor, top_5best);
      event_data.st_param_stun = player.CalcStParam (ACT_ST_PARAM.STUN, CActCharaBase.CalcAttackStParamVal (ACT_CHARA_TYPE.PLAYER, ACT_ST_PARAM.STUN, event_data.damage_chara_type, event_data.damage_chara_idx, hit_data), event_data.s_armor, top_5best);
      event_data.st_param_sleep = player.CalcStParam (ACT_ST_PARAM.SLEEP, CActCharaBase.CalcAttackStParamVal (ACT_CHARA_TYPE.PLAYER, ACT_ST_PARAM.SLEEP, event_data.damage_chara_type, event_data.damage_chara_idx, hit_data), event_data.s_armor, top_5best);
      event_data.st_param_burn = player.CalcStParam (ACT_ST_PARAM.BURN, CActCharaBase.CalcAttackStParamVal (ACT_CHARA_TYPE.PLAYER, ACT_ST_PARAM.BURN, event_data.damage_chara_type, event_data.damage_chara_idx, hit_data), event_data.s_armor, top_5best);
      event_data.st_param_kb = player.CalcStParam (ACT_ST_PARAM.KB, CActCharaBase.CalcAttackStParamVal (ACT_CHARA_TYPE.PLAYER, ACT_ST_PARAM.KB, event_data.damage_chara_type, event_data.damage_chara_idx, hit_data), event_data.s_armor, top_5best);
      event_data.st_param_curse = player.CalcStParam (ACT_ST_PARAM.CURSE, CActCharaBase.CalcAttackStParamVal (ACT_CHARA_TYPE.PLAYER, ACT_ST_PARAM.CURSE, event_data.damage_chara_type, event_data.damage_chara_idx, hit_data), event_data.s_armor, top_5best);
			
      System.Runtime.InteropServices.Marshal.StructureToPtr (event_data, ptr, false);
			
      CActEventMgr.PushEvent (act_base, ptr);
			
      if (IntPtr.Zero != ptr) {
        System.Runtime.InteropServices.Marshal.FreeHGlobal (ptr);
      }
			
      // Applied locally after the push, using the managed struct.
      player.Event_DAMAGE (act_base, event_data);
    }
  }

  /// <summary>
  /// Switches the local player's skill set: TYPE_1 becomes TYPE_2 and any other value becomes
  /// TYPE_1. The event is pushed and applied to the local player, and the skill icon is then
  /// redrawn from m_skill_set_type after the handler has run.
  /// </summary>
  public static void SetSkillChange()
  {
    ActEventBase act_base = new ActEventBase();
    act_base.id = ACT_EVENT.SKILL_CHANGE;
    act_base.flag = ACT_EVENT_FLAG.SEND;
    act_base.send_player_id = ActDef.m_self_id;
    act_base.unique_id = 10;
		
    int sz = CActEventMgr.s_act_event_size_tbl[(byte)act_base.id];
    IntPtr ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(sz);
		
    ActEvent_SKILL_CHANGE event_data = new ActEvent_SKILL_CHANGE();
		
    if(m_player[ActDef.m_self_id].m_skill_set_type == ACT_SKILL_SET_TYPE.TYPE_1)
    {
      event_data.skill_set_type = ACT_SKILL_SET_TYPE.TYPE_2;
    }else{
      event_data.skill_set_type = ACT_SKILL_SET_TYPE.TYPE_1;
    }
		
    System.Runtime.InteropServices.Marshal.StructureToPtr(event_data, ptr, false);
		
    CActEventMgr.PushEvent(act_base, ptr);
		
    if (IntPtr.Zero != ptr)
    {
      System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);
    }
		
    m_player[ActDef.m_self_id].Event_SKILL_CHANGE(act_base, event_data);
    m_ui.ChangeSkillIcon(m_player[ActDef.m_self_id].m_skill_set_type);

    // 幽霊もスキル変更する
    for (int i = 0; i < ActDef.ACT_PLAYER_MAX; i++) {
      // Every other slot flagged as a ghost in the load parameters gets the same event, still
      // marked as sent by the local player.
      if(ActDef.m_self_id != i && ActDef.act_load_param.player[i].ghost){
        m_player[i].Event_SKILL_CHANGE(act_base, event_data);
      }
    }
  }

  /// <summary>
  /// Moves the local player back to its placement spawn point when its model has fallen below y =
  /// 0. m_kaisou is clamped into the tower's stage list and written back before the stage and
  /// placement data are looked up, so an out-of-range floor number is corrected along the way.
  /// </summary>
  void CheckScreenOutPos()
  {
    ActTowerData tower_data = ActLoadData.GetActTowerData(m_stage_set.GetTowerID());
    m_stage_set.m_kaisou = ActDef.Clampi(m_stage_set.m_kaisou, 0, tower_data.stage_id.Length -1);
    
    ActStageData stage_data = ActLoadData.GetActStageData(tower_data.stage_id[m_stage_set.m_kaisou]);
    
    ActPlacementData plc_data = ActLoadData.GetActPlacementData(stage_data.placement_id);
    
    if(m_player[ActDef.m_self_id] != null){
      if(m_player[ActDef.m_self_id].m_model.m_mdl.transform.position.y < 0){
        ActPlacePlayer pl_plc_data = plc_data.player[ActDef.m_self_id];
        Vector3 pos = new Vector3(pl_plc_data.x,  pl_plc_data.y,  pl_plc_data.z);
        m_player[ActDef.m_self_id].m_model.m_mdl.transform.position = pos;
      }
    }
  }
  
  /// <summary>
  /// Returns true when no slot holds a player that passes IsCalc_live. Empty slots count as dead,
  /// so with every slot null it also returns true; the loop stops at the first live player.
  /// </summary>
  public static bool IsPlayerAllDead()
  {
    bool all_dead = true;
    for (int i = 0; i < ActDef.ACT_PLAYER_MAX; i++) {
      if (m_player [i] != null) {
        if(m_player[i].IsCalc_live()){
          all_dead = false;
          break;
        }
      }
    }

    return all_dead;
  }

  /// <summary>
  /// Per-frame audio work: places the BGM listener, then fades the music in once a delay has run
  /// out.
  /// </summary>
  void ExecBgm()
  {
    if (m_camera != null && m_player != null && m_player[ActDef.m_self_id] != null) {
      // カメラがisonになってしまうので対策
      if (m_mode == ACT_MODE.BOSS_IN) {
        BGMManager.SetListeningPosition(m_camera.transform.position);
        BGMManager.SetListeningRotation(m_camera.transform.rotation);
      } else {
        BGMManager.SetListeningPosition(m_player[ActDef.m_self_id].m_model.m_mdl.transform.position);
        BGMManager.SetListeningRotation(m_camera.transform.rotation);
      }
    }

    // m_bgm_volume_timer is a delay in seconds; only once it reaches zero or below does the volume
    // rise by deltaTime, capped at 1. Example: from 0.4 at 60 frames per second it takes about 36
    // frames to reach 1, and SetVolume is no longer called after that.
    if (m_bgm_volume_timer > 0)  {
      m_bgm_volume_timer -= Time.deltaTime;
    }else{
      if (m_bgm_volume < 1.0f) {
        m_bgm_volume += Time.deltaTime;
        if (m_bgm_volume > 1) {
          m_bgm_volume = 1.0f;
        }
        BGMManager.SetVolume (m_bgm_volume);
      }
    }
  }
	
  /// <summary>
  /// Sends the local player's seven skill stock slots and applies them locally, so m_skill_stock
  /// needs at least seven entries.
  /// </summary>
  public static void SetSendDebugSkillChange()
  {
    ActEventBase act_base = new ActEventBase();
    act_base.id = ACT_EVENT.DEBUG_SKILL_CHANGE;
    act_base.flag = ACT_EVENT_FLAG.SEND;
    act_base.send_player_id = ActDef.m_self_id;
    act_base.unique_id = 10;
		
    int sz = CActEventMgr.s_act_event_size_tbl[(byte)act_base.id];
    IntPtr ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(sz);
		
    ActEvent_DEBUG_SKILL_CHANGE event_data = new ActEvent_DEBUG_SKILL_CHANGE();

    event_data.skill_stock_0 = m_player[ActDef.m_self_id].m_skill_stock[0];
    event_data.skill_stock_1 = m_player[ActDef.m_self_id].m_skill_stock[1];
    event_data.skill_stock_2 = m_player[ActDef.m_self_id].m_skill_stock[2];
    event_data.skill_stock_3 = m_player[ActDef.m_self_id].m_skill_stock[3];
    event_data.skill_stock_4 = m_player[ActDef.m_self_id].m_skill_stock[4];
    event_data.skill_stock_5 = m_player[ActDef.m_self_id].m_skill_stock[5];
    event_data.skill_stock_6 = m_player[ActDef.m_self_id].m_skill_stock[6];

    System.Runtime.InteropServices.Marshal.StructureToPtr(event_data, ptr, false);
		
    CActEventMgr.PushEvent(act_base, ptr);
		
    if (IntPtr.Zero != ptr)
    {
      System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);
    }

    Event_DEBUG_SKILL_CHANGE(act_base, event_data);
  }

  /// <summary>
  /// Only type 0 is handled, and only boss slot 0 receives it; other types and other bosses are
  /// ignored.
  /// </summary>
  public static void Event_HANYOU(ActEventBase ev_base, ActEvent_HANYOU data)
  {
    // ボス1にしか思考UP
    if (data.type == 0 && m_boss[0] != null) {
      m_boss[0].Event_HANYOU(ev_base, data);
    }
  }

  /// <summary>
  /// Writes the sender's seven stock slots, then rebuilds its active skills: m_skill_id[0] always
  /// takes stock 0, and slots 1 to 3 take stock 1 to 3 under TYPE_1 or stock 4 to 6 otherwise. The
  /// sender id is checked against the bounds of m_player first, so an out-of-range id is ignored.
  /// </summary>
  public static void Event_DEBUG_SKILL_CHANGE(ActEventBase ev_base, ActEvent_DEBUG_SKILL_CHANGE data)
  {
    if (m_player == null || ev_base.send_player_id < 0 || ev_base.send_player_id >= m_player.Length) {
      return;
    }

    if(m_player[ev_base.send_player_id] == null){
      return;
    }

    if(m_player[ev_base.send_player_id] != null){
      m_player[ev_base.send_player_id].m_skill_stock[0] = data.skill_stock_0;
      m_player[ev_base.send_player_id].m_skill_stock[1] = data.skill_stock_1;
      m_player[ev_base.send_player_id].m_skill_stock[2] = data.skill_stock_2;
      m_player[ev_base.send_player_id].m_skill_stock[3] = data.skill_stock_3;
      m_player[ev_base.send_player_id].m_skill_stock[4] = data.skill_stock_4;
      m_player[ev_base.send_player_id].m_skill_stock[5] = data.skill_stock_5;
      m_player[ev_base.send_player_id].m_skill_stock[6] = data.skill_stock_6;
    }
		
    // すべての所持スキル情報をコピッシュ
    m_player[ev_base.send_player_id].m_skill_id[0] = m_player[ev_base.send_player_id].m_skill_stock[0];
    if(m_player[ev_base.send_player_id].m_skill_set_type == ACT_SKILL_SET_TYPE.TYPE_1)
    {
      for(int i=1;i<4;i++){
        m_player[ev_base.send_player_id].m_skill_id[i] = m_player[ev_base.send_player_id].m_skill_stock[i];
      }
    }else{
      for(int i=4;i<7;i++){
        // Example: i = 4 writes m_skill_id[1] and i = 6 writes m_skill_id[3].
        m_player[ev_base.send_player_id].m_skill_id[(i-4)+1] = m_player[ev_base.send_player_id].m_skill_stock[i];
      }
    }
  }

  /// <summary>
  /// Keyboard debug hooks: B kills all enemies and shows counter-attack text over player slot 0, N
  /// drops every player, enemy and boss to 1 HP, M toggles what the camera follows, and L opens the
  /// current floor's door through the event path.
  /// </summary>
  void DebugControl()
  {
    if (Input.GetKeyDown (KeyCode.B)) {
      EnemyAllDeath ();

      m_ui.SetStatusChangeMoji(m_player[0].m_model.m_pos, ACT_STATUS_CHANGE_MOJI.COUNTER_ATK);
    }
		
    if (Input.GetKeyDown (KeyCode.N)) {
      for(int i=0;i<4;i++){
        if(m_player[i] != null){
          m_player[i].m_hp = 1;
        }
      }
			
      for(int i=0;i<30;i++){
        if(m_enemy[i] != null){
          m_enemy[i].m_hp = 1;
        }
      }

      for(int i=0;i<5;i++){
        if(m_boss[i] != null){
          m_boss[i].m_hp = 1;
        }
      }
    }
		
    if (Input.GetKeyDown (KeyCode.M)) {
      // m_debug_camera_tgt_en records where the camera points. When it is set, M returns the
      // camera to the local player; otherwise a debug-controlled boss is preferred over a
      // debug-controlled enemy, and the flag is set only if that slot is filled.
      if (m_debug_camera_tgt_en) {
        m_camera.m_targetTransform = m_player [ActDef.m_self_id].m_model.m_mdl.transform;
        m_debug_camera_tgt_en = false;
      } else {
        if (DBGPRM.DEBUG_ENB_CONTROL) {
          if (m_boss[DBGPRM.DEBUG_ENB_CONTROL_IDX] != null) {
            m_camera.m_targetTransform = m_boss[DBGPRM.DEBUG_ENB_CONTROL_IDX].m_model.m_mdl.transform;
            m_debug_camera_tgt_en = true;
          }
        } else if (DBGPRM.DEBUG_EN_CONTROL) {
          if (m_enemy[DBGPRM.DEBUG_EN_CONTROL_IDX] != null) {
            m_camera.m_targetTransform = m_enemy[DBGPRM.DEBUG_EN_CONTROL_IDX].m_model.m_mdl.transform;
            m_debug_camera_tgt_en = true;
          }
        }
      }
    }
		
    if (Input.GetKeyDown (KeyCode.L)) {
      ActEventBase act_base = new ActEventBase ();
      act_base.id = ACT_EVENT.DOOR_IN_OPEN;
      act_base.flag = ACT_EVENT_FLAG.SEND;
      act_base.send_player_id = 1; // 誰か
			
      int sz = CActEventMgr.s_act_event_size_tbl [(byte)act_base.id];
      IntPtr ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal (sz);
			
      ActEvent_DOOR_IN_OPEN event_data = new ActEvent_DOOR_IN_OPEN ();
      // The door event carries the current floor number and, like the other events, is applied
      // locally after the push.
      event_data.kaisou = m_stage_set.m_kaisou;
			
      System.Runtime.InteropServices.Marshal.StructureToPtr (event_data, ptr, false);
			
      CActEventMgr.PushEvent (act_base, ptr);
			
      if (IntPtr.Zero != ptr) {
        System.Runtime.InteropServices.Marshal.FreeHGlobal (ptr);
      }
			
      Event_DOOR_IN_OPEN (act_base, event_data);
    }
  }
}
