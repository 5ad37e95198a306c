/*
 * Runs the per-mode Init_ and Exec_ handlers that ActMain steps through after a floor starts:
 * normal play, the door sequence between floors, stage release and reload, tower clear, game over,
 * fade-out, scene exit and error recovery, plus the coroutine that loads a tower. The handlers
 * share static state: m_next_in_state and m_next_in_flag track who has reached the exit door,
 * m_stage_set.m_kaisou is the current floor index, and m_mode_timer gates timed steps. Each
 * outgoing event is marshalled into a temporary unmanaged buffer, pushed with
 * CActEventMgr.PushEvent, then freed. Most events are also applied locally through Event_SET_POS
 * or Event_NEXT_IN. The usual order after a floor is DOOR_OPEN_OUT, DOOR_OPEN_IN, a fade or camera
 * mode, then RELEASE_STAGE and LOAD_STAGE.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Runtime.InteropServices;
using System.IO;
using System.Collections.Generic;

public partial class ActMain : MonoBehaviour {


	/// <summary>
	/// The exit button takes priority over everything else. A cleared floor moves on only when this
	/// player has reached the door. Otherwise, while m_next_in_state is not OK, a sub-sequence runs
	/// that places the player on the floor just loaded: PREV_KAISOU, then FADE_OUT, then FADE_IN,
	/// then OK.
	/// </summary>
	private static void Exec_PLAY(){

		if( ActDef.m_exit_button_flag ){
			ChangeMode(ACT_MODE.FADE_OUT);
		}else if(m_stage.IsClearStage() == true
			&& m_next_in_flag[ActDef.m_self_id] == true
			&& m_next_in_state == ACT_NEXT_IN_STATE.OK){
			//次の階に行くための扉を見つけた
			//全員揃うまで次へ行かない
			bool next_in=true;

			// Only the four slots that hold a player with IsCalc true are checked, so empty or
			// inactive slots never block progress. For example, with two active players where the
			// other's flag is still false, next_in stays false and the mode does not change.
			for(int i=0;i<4;i++){
				if( (m_player[i] != null)
					&& (m_player[i].IsCalc() == true)
					&& (m_next_in_flag[i] == false) ){
					//ここに来てない人がいる
					next_in = false;
				}
			}

			if(next_in == true){
				ActTowerData tower_data = ActLoadData.GetActTowerData(m_stage_set.GetTowerID());
				// The last floor index is Length-1. With three stages, floor index 2 ends the
				// tower, and lower indices open the exit door.
				if(m_stage_set.m_kaisou == (tower_data.stage_id.Length - 1)){
					ChangeMode(ACT_MODE.TOWER_CLEAR_WAIT);
				}else{
					ChangeMode(ACT_MODE.DOOR_OPEN_OUT);
				}
			}
		}else if(m_next_in_state != ACT_NEXT_IN_STATE.OK){
			// Exec_RELEASE_STAGE has already advanced m_kaisou, so this is the floor that was just
			// left. On floor 0 the result is -1 and the whole entry sub-sequence is skipped.
			int _kaisou = m_stage_set.m_kaisou-1;
			if(_kaisou >= 0){
				if((m_next_in_state == ACT_NEXT_IN_STATE.PREV_KAISOU) || (m_next_in_state == ACT_NEXT_IN_STATE.PREV_KAISOU_EVENT_END)){
					bool force_next = false;
					// The fade is forced either after ACT_FORCE_NEXT_TIME seconds, or as soon as
					// the previous floor's entry-door script is enabled, whichever happens first.
					m_force_next_timer += Time.deltaTime;
					if(	m_force_next_timer >= ACT_FORCE_NEXT_TIME ){
						force_next = true;
					}
					if(m_stage_door_set.m_DoorInObject[_kaisou] != null){
						MonoBehaviour door_script = m_stage_door_set.m_DoorInObject[_kaisou].GetComponent<MonoBehaviour>();
						if((door_script != null) && (door_script.enabled == true)){
							force_next = true;
						}
					}
					if(force_next == true){
						m_force_next_timer = 0.0f;
						FadeManager.SetBlack();
						FadeManager.BlackOut(1/*sec*/);
						ActDef.SOUND_PlaySE_NoPos(ACT_SE_ID.SE_271);
						m_next_in_state = ACT_NEXT_IN_STATE.FADE_OUT;
						m_next_in_fade_time = 0.0f;
						// This locks only this player's movement for the length of the 1-second
						// blackout. The lock is released when the FADE_OUT step completes.
						m_force_move_lock_pl[ActDef.m_self_id]=true;
					}
				}else if(m_next_in_state == ACT_NEXT_IN_STATE.FADE_OUT){
					m_next_in_fade_time += Time.deltaTime;
					// The 1-second threshold matches the BlackOut(1) started above, so the player
					// is moved while the screen is fully black.
					if(m_next_in_fade_time >= 1f){
						ActTowerData tower_data = ActLoadData.GetActTowerData(m_stage_set.GetTowerID());
						// The placement comes from the current floor's stage data, because
						// m_kaisou already points at the new floor.
						ActStageData stage_data = ActLoadData.GetActStageData(tower_data.stage_id[m_stage_set.m_kaisou]);
						ActPlacementData place_data = ActLoadData.GetActPlacementData(stage_data.placement_id);
						if(m_player[ActDef.m_self_id] != null){
							ActPlacePlayer place_pl = place_data.player[ActDef.m_self_id];
							m_player[ActDef.m_self_id].m_model.m_pos.Set( place_pl.x, place_pl.y, place_pl.z);
							m_player[ActDef.m_self_id].m_rot_y = place_pl.ang;
							m_player[ActDef.m_self_id].m_tgt_rot_y = place_pl.ang;
							m_player[ActDef.m_self_id].m_model.m_mdl.transform.position = m_player[ActDef.m_self_id].m_model.m_pos;
							// m_rot_y keeps the raw placement angle, while the model's transform
							// faces 180 degrees further round. For example, an angle of 90 gives a
							// Euler y of 270.
							m_player[ActDef.m_self_id].m_model.m_mdl.transform.rotation = Quaternion.Euler(0/*x*/,180+place_pl.ang/*y*/,0/*z*/);
							ActEventBase ev_base = new ActEventBase();
							ev_base.id = ACT_EVENT.SET_POS;
							ev_base.flag = ACT_EVENT_FLAG.SEND;
							ev_base.send_player_id = ActDef.act_load_param.self_id;
							// The buffer size is looked up by event id in s_act_event_size_tbl.
							// The buffer exists only for the PushEvent call, and the same data is
							// then applied locally through Event_SET_POS.
							int data_len = CActEventMgr.s_act_event_size_tbl[(byte)ev_base.id];
							IntPtr data = Marshal.AllocHGlobal(data_len);
							ActEvent_SET_POS ev_data = new ActEvent_SET_POS();
							ev_data.chara_type = ACT_CHARA_TYPE.PLAYER;
							ev_data.chara_idx = ActDef.act_load_param.self_id;
							ev_data.pos.Set( place_pl.x, place_pl.y, place_pl.z);
							ev_data.rot_y = place_pl.ang;
							Marshal.StructureToPtr(ev_data,data,false);
							CActEventMgr.PushEvent(ev_base,data);
							if(IntPtr.Zero != data) {
								Marshal.FreeHGlobal(data);
							}
							Event_SET_POS(ev_base,ev_data);
						
							// The second event announces that this player has entered. Both events
							// go to the event manager and are also applied locally.
							ev_base = new ActEventBase();
							ev_base.id = ACT_EVENT.NEXT_IN;
							ev_base.flag = ACT_EVENT_FLAG.SEND;
							ev_base.send_player_id = ActDef.act_load_param.self_id;
							data_len = CActEventMgr.s_act_event_size_tbl[(byte)ev_base.id];
							data = Marshal.AllocHGlobal(data_len);
							ActEvent_NEXT_IN ev_data_next = new ActEvent_NEXT_IN();
							ev_data_next.chara_idx = ActDef.act_load_param.self_id;
							Marshal.StructureToPtr(ev_data_next,data,false);
							CActEventMgr.PushEvent(ev_base,data);
							if(IntPtr.Zero != data) {
								Marshal.FreeHGlobal(data);
							}
							Event_NEXT_IN(ev_base,ev_data_next);
						}
						// The camera snaps to the player's new facing before the fade-in, so the
						// first visible frame is already aligned.
						m_camera.m_add_ang_y = m_player[ActDef.m_self_id].m_rot_y;
						m_camera.SetForceAngleCameraPos(m_camera.m_add_ang_y);
						m_camera.Exec(1);
						m_next_in_state = ACT_NEXT_IN_STATE.FADE_IN;
						m_next_in_fade_time = 0.0f;
						m_force_move_lock_pl[ActDef.m_self_id]=false;
						m_stage.SetNoUseFloor(m_stage_set.GetTowerID(),m_stage_set.m_kaisou);
					}
				}else if(m_next_in_state == ACT_NEXT_IN_STATE.FADE_IN){
					m_next_in_fade_time += Time.deltaTime;
					// The screen waits 0.2 seconds in black before the 0.2-second fade-in begins,
					// and then the state returns to OK.
					if(m_next_in_fade_time >= 0.2f){
						FadeManager.SetBlack();
						FadeManager.BlackIn(0.2f/*sec*/);
						m_next_in_state = ACT_NEXT_IN_STATE.OK;
						m_next_in_fade_time = 0.0f;
					}
				}
			}
		}
	}

	/// <summary>
	/// Restarts the door handshake. The state is set back to PREV_KAISOU and every arrival flag is
	/// cleared before each active player's StageClearInit runs.
	/// </summary>
	private static void Init_DOOR_OPEN_OUT(){

		m_next_in_state = ACT_NEXT_IN_STATE.PREV_KAISOU;
		for(int i=0;i<4;i++){
			m_next_in_flag[i] = false;
			if(	(m_player[i] != null)
				&& (m_player[i].IsCalc() == true)){
				m_player[i].StageClearInit();
			}
		}

		// The floor-clear sign animation plays only if its component is found on the
		// SignFloorClear object.
		SignAnimationScript finishAnimation = GameObject.Find("SignFloorClear").GetComponent<SignAnimationScript>();
		if(finishAnimation) {
			finishAnimation.Play();
		}

		//バトル終了なのでBGMを下げる
		m_bgm_volume=0.2f;
		BGMManager.SetVolume(m_bgm_volume);
		// The BGM volume drops to 0.2, and m_bgm_volume_timer is set to 2.5 seconds; this same
		// pair is set again with 4 seconds in the tower-clear branch.
		m_bgm_volume_timer = 2.5f;
		ActDef.SOUND_PlaySE_NoPos(ACT_SE_ID.JIN_004);
	}
	/// <summary>
	/// Execution continues after an exit request, so the door handling below can still change the
	/// mode in the same frame.
	/// </summary>
	private static void Exec_DOOR_OPEN_OUT(){

		if( ActDef.m_exit_button_flag ){
			ChangeMode(ACT_MODE.FADE_OUT);
		}
		// The exit-door object is indexed by the current floor. Enabling its script moves the game
		// to DOOR_OPEN_IN, where the entry-door script is then watched.
		if(m_stage_door_set.m_DoorOutObject[m_stage_set.m_kaisou] != null){
			MonoBehaviour door_script = m_stage_door_set.m_DoorOutObject[m_stage_set.m_kaisou].GetComponent<MonoBehaviour>();
			if(door_script != null){
				door_script.enabled = true;
				ChangeMode(ACT_MODE.DOOR_OPEN_IN);
			}
			// 入り口にカメラ移動にする
			if( m_stage.m_stage_eye_pos_obj[m_stage_set.m_kaisou] != null ){

				m_camera.m_targetDoorTransform = m_stage.m_stage_eye_pos_obj[m_stage_set.m_kaisou].transform;
				m_camera.m_targetDoorTime = 2f;
				m_camera.m_target_chara = null;
				m_camera.m_target_chara_type = ACT_CHARA_TYPE.NONE;
				m_camera.m_target_chara_idx = -1;

			} else if( m_stage_door_set.m_DoorOutObject[m_stage_set.m_kaisou] != null ){

				m_camera.m_targetDoorTransform = m_stage_door_set.m_DoorOutObject[m_stage_set.m_kaisou].transform;
				m_camera.m_targetDoorTime = 2f;
				m_camera.m_target_chara = null;
				m_camera.m_target_chara_type = ACT_CHARA_TYPE.NONE;
				m_camera.m_target_chara_idx = -1;

			}

		}

	}

	private static void Init_DOOR_OPEN_IN(){

	}

	/// <summary>
	/// This handles the door-opened event from any player, whether local or received. It acts only
	/// while m_next_in_state is still PREV_KAISOU, so repeated events after the first one are
	/// ignored.
	/// </summary>
	public static void Event_DOOR_IN_OPEN(ActEventBase ev_base,ActEvent_DOOR_IN_OPEN data){
		if(m_next_in_state == ACT_NEXT_IN_STATE.PREV_KAISOU){
			ActTowerData tower_data = ActLoadData.GetActTowerData(m_stage_set.GetTowerID());
			ActStageData stage_data = ActLoadData.GetActStageData(tower_data.stage_id[m_stage_set.m_kaisou]);
			// enshutu equal to 1 means a plain fade with no cutscene. Any other value shows the
			// sender's companion window, stops all active players, and releases the stage straight
			// away.
			if((int)stage_data.enshutu == 1){
				//演出なし
				m_next_in_state = ACT_NEXT_IN_STATE.OK;
				m_next_in_flag[ActDef.m_self_id] = true;
				ChangeMode(ACT_MODE.DOOR_OPEN_IN_FADE_OUT);
			}else{
				//演出あり
				m_ui.SetWindowNakama(ev_base.send_player_id);
				for(int i=0;i<4;i++){
					if((m_player[i] != null) && (m_player[i].IsCalc() == true)){
						m_player[i].ExecModel(FORCE_LOCK.STOP);
					}
				}
				m_next_in_state = ACT_NEXT_IN_STATE.PREV_KAISOU_EVENT_END;
				ChangeMode(ACT_MODE.RELEASE_STAGE);
			}
			
			// If the camera was following the player who opened the door, it drops that target so
			// it does not track them after they leave.
			if((m_camera.m_target_chara_type == ACT_CHARA_TYPE.PLAYER) && (m_camera.m_target_chara_idx == ev_base.send_player_id)){
				m_camera.m_target_chara = null;
				m_camera.m_target_chara_type = ACT_CHARA_TYPE.NONE;
				m_camera.m_target_chara_idx = -1;
			}

			if(m_player[ev_base.send_player_id] != null){
				m_player[ev_base.send_player_id].StatusChangeAllClear();
			}

			//全員分の事が押されているか
			if(m_continue_wait[ActDef.m_self_id] == 1){
				bool flag = true;
				bool exists = false;

				//自分 + 他の人の状態を確認
				for( int i = 0; i < 4; i ++ ){
					if( i != ActDef.m_self_id
					&& (m_player[i] != null)
					&& (m_player[i].IsCalc() == true) ){
						exists = true;
						if( m_next_in_flag[i] == false ){
							flag = false;
							break;
						}
					}
				}

				if( exists == true	// 自分以外に誰か居て
				&& flag == false ){	// フラグが立っていない

					// みんながいないからあきらめてねウィンドウ
					CloseDialogMySecede();
				}

			}
		}
	}

	/// <summary>
	/// This polls every frame until the current floor's entry-door script is enabled. The door-open
	/// and entry events are then sent in one frame, and the mode leaves DOOR_OPEN_IN, so the events
	/// are not sent a second time.
	/// </summary>
	private static void Exec_DOOR_OPEN_IN(){

		if( ActDef.m_exit_button_flag ){
			ChangeMode(ACT_MODE.FADE_OUT);
		}

		if(m_stage_door_set.m_DoorInObject[m_stage_set.m_kaisou] != null){
			MonoBehaviour door_script = m_stage_door_set.m_DoorInObject[m_stage_set.m_kaisou].GetComponent<MonoBehaviour>();
			if((door_script != null) && (door_script.enabled == true)){
				//扉をあけるイベントを通知
				ActEventBase ev_base = new ActEventBase();
				ev_base.id = ACT_EVENT.DOOR_IN_OPEN;
				ev_base.flag = ACT_EVENT_FLAG.SEND;
				ev_base.send_player_id = ActDef.act_load_param.self_id;
				int data_len = CActEventMgr.s_act_event_size_tbl[(byte)ev_base.id];
				IntPtr data = Marshal.AllocHGlobal(data_len);
				ActEvent_DOOR_IN_OPEN ev_data_open = new ActEvent_DOOR_IN_OPEN();
				ev_data_open.kaisou = m_stage_set.m_kaisou;
				Marshal.StructureToPtr(ev_data_open,data,false);
				// The DOOR_IN_OPEN event is only pushed. Only NEXT_IN is applied locally below.
				CActEventMgr.PushEvent(ev_base,data);
				if(IntPtr.Zero != data) {
					Marshal.FreeHGlobal(data);
				}


				ev_base = new ActEventBase();
				ev_base.id = ACT_EVENT.NEXT_IN;
				ev_base.flag = ACT_EVENT_FLAG.SEND;
				ev_base.send_player_id = ActDef.act_load_param.self_id;
				data_len = CActEventMgr.s_act_event_size_tbl[(byte)ev_base.id];
				data = Marshal.AllocHGlobal(data_len);
				ActEvent_NEXT_IN ev_data_next = new ActEvent_NEXT_IN();
				ev_data_next.chara_idx = ActDef.act_load_param.self_id;
				Marshal.StructureToPtr(ev_data_next,data,false);
				CActEventMgr.PushEvent(ev_base,data);
				if(IntPtr.Zero != data) {
					Marshal.FreeHGlobal(data);
				}

				Event_NEXT_IN(ev_base,ev_data_next);

				// The state is marked OK before the mode change, so the Exec_PLAY sub-sequence is
				// skipped for this transition. Both branches lock movement, and
				// Exec_STAGE_FADE_OUT unlocks it later.
				m_next_in_state = ACT_NEXT_IN_STATE.OK;
				ActTowerData tower_data = ActLoadData.GetActTowerData(m_stage_set.GetTowerID());
				ActStageData stage_data = ActLoadData.GetActStageData(tower_data.stage_id[m_stage_set.m_kaisou]);
				if((int)stage_data.enshutu == 1){
					//演出なし
					m_force_move_lock_pl[ActDef.m_self_id]=true;
					ChangeMode(ACT_MODE.DOOR_OPEN_IN_FADE_OUT);
				}else{
					//演出あり
					m_force_move_lock_pl[ActDef.m_self_id]=true;
					ChangeMode(ACT_MODE.STAGE_FADE_OUT);
				}
			}
		}
	}

	/// <summary>
	/// This starts a 1-second blackout. Exec_DOOR_OPEN_IN_FADE_OUT waits for the same 1 second
	/// before cutting to the door camera.
	/// </summary>
	private static void Init_DOOR_OPEN_IN_FADE_OUT(){
		FadeManager.SetBlack();
		FadeManager.BlackOut(1/*sec*/);
		ActDef.SOUND_PlaySE_NoPos(ACT_SE_ID.SE_271);
	}

	private static void Exec_DOOR_OPEN_IN_FADE_OUT(){
		if(m_mode_timer > 1f){
			ActDef.SOUND_PlaySE_NoPos(ACT_SE_ID.SE_500);
			ChangeMode(ACT_MODE.DOOR_OPEN_IN_CAMERA);
		}
	}

	/// <summary>
	/// The forced camera, the door effect and the effect's angle all come from the current floor's
	/// stage data. The camera offset is also used as the effect's position.
	/// </summary>
	private static void Init_DOOR_OPEN_IN_CAMERA(){

		ActTowerData tower_data = ActLoadData.GetActTowerData(m_stage_set.GetTowerID());
		ActStageData stage_data = ActLoadData.GetActStageData(tower_data.stage_id[m_stage_set.m_kaisou]);

		Vector3 ofs = Vector3.zero;
		ofs.Set(stage_data.cam_ofs_x,stage_data.cam_ofs_y,stage_data.cam_ofs_z);
		m_camera.SetForceCamera(stage_data.enshutu_camera,ofs,stage_data.cam_ofs_ang);

		CEffectManager.SetEffectOneshot(stage_data.door_effect, ofs, stage_data.cam_ofs_ang);

		m_white_fade = false;
		FadeManager.SetBlack();
		FadeManager.BlackIn(0.2f/*sec*/);
		// The next floor index wraps to 0 past the last floor. For example, with three stages,
		// index 2 becomes 0.
		int next_kaisou = m_stage_set.m_kaisou+1;
		if(next_kaisou > (tower_data.stage_id.Length - 1)){
			next_kaisou = 0;
		}
		ActStageData next_stage_data = ActLoadData.GetActStageData(tower_data.stage_id[next_kaisou]);
		ActPlacementData place_data = ActLoadData.GetActPlacementData(next_stage_data.placement_id);

		//次のフロアにプレイヤーを配置
		ActEventBase ev_base = new ActEventBase();
		ev_base.id = ACT_EVENT.SET_POS;
		ev_base.flag = ACT_EVENT_FLAG.SEND;
		ev_base.send_player_id = ActDef.act_load_param.self_id;
		int data_len = CActEventMgr.s_act_event_size_tbl[(byte)ev_base.id];
		IntPtr data = Marshal.AllocHGlobal(data_len);
		ActEvent_SET_POS ev_data = new ActEvent_SET_POS();
		ev_data.chara_type = ACT_CHARA_TYPE.PLAYER;
		ev_data.chara_idx = ActDef.act_load_param.self_id;
		// The placement slot is chosen by act_load_param.self_id, while m_self_id indexes the
		// arrays in other places.
		ActPlacePlayer place_pl = place_data.player[ActDef.act_load_param.self_id];
		ev_data.pos.Set( place_pl.x, place_pl.y, place_pl.z);
		ev_data.rot_y = place_pl.ang;
		Marshal.StructureToPtr(ev_data,data,false);
		CActEventMgr.PushEvent(ev_base,data);
		if(IntPtr.Zero != data) {
			Marshal.FreeHGlobal(data);
		}
		Event_SET_POS(ev_base,ev_data);
		if(m_stage_door_set.m_DoorInObject[m_stage_set.m_kaisou] != null){
			MonoBehaviour door_script = m_stage_door_set.m_DoorInObject[m_stage_set.m_kaisou].GetComponent<MonoBehaviour>();
			if(door_script != null){

				// The entry door's meshes are hidden, not destroyed, for the length of the camera
				// sequence.
				MeshRenderer[] renders = door_script.GetComponentsInChildren<MeshRenderer>();
				foreach(MeshRenderer render in renders){
					render.enabled = false;
				}

			}
		}

		m_ui.Set2dOff();
		// This sets the global movement lock, which is separate from the per-player
		// m_force_move_lock_pl array.
		m_force_move_lock = true;
	}

	private static void Exec_DOOR_OPEN_IN_CAMERA(){

		// m_white_fade makes the 0.2-second blackout after 3 seconds happen only once.
		if(m_white_fade == false){
			if(m_mode_timer >= 3f){
				m_white_fade = true;
				FadeManager.SetBlack();
				FadeManager.BlackOut(0.2f/*sec*/);
			}
		}
		// The sequence ends once the camera's target type is no longer MOTION, which does not
		// depend on the timer.
		if(m_camera.m_tgt_data.type != ACT_CAMERA_TYPE.MOTION){
			// 待機フラグ
			m_fade_in_flag = true;

			ActTowerData tower_data = ActLoadData.GetActTowerData(m_stage_set.GetTowerID());
			int next_kaisou = m_stage_set.m_kaisou+1;
			if(next_kaisou > (tower_data.stage_id.Length - 1)){
				next_kaisou = 0;
			}

			ActStageData next_stage_data = ActLoadData.GetActStageData(tower_data.stage_id[next_kaisou]);
			ActPlacementData place_data = ActLoadData.GetActPlacementData(next_stage_data.placement_id);
			// These SET_POS events are applied locally only and never pushed. Offline, each active
			// slot i is moved to its own placement. Online, every iteration moves only this
			// player, using its own placement.
			for(int i=0;i<4;i++){
				if((m_player[i] != null) && (m_player[i].IsCalc() == true)){
					ActPlacePlayer place_pl = place_data.player[i];

					// 連戦で移ったことにする
					ActEventBase ev_base = new ActEventBase();
					ev_base.id = ACT_EVENT.SET_POS;
					ev_base.flag = ACT_EVENT_FLAG.SEND;
					ev_base.send_player_id = ActDef.act_load_param.self_id;
					ActEvent_SET_POS ev_data = new ActEvent_SET_POS();
					ev_data.chara_type = ACT_CHARA_TYPE.PLAYER;

					if( ActDef.act_load_param.no_server_mode ){
						// ネットワーク使わない場合はforループ内で移動
						ev_data.chara_idx = i;
					}else{
						ev_data.chara_idx = ActDef.act_load_param.self_id;
						place_pl = place_data.player[ActDef.act_load_param.self_id];
					}

					ev_data.pos.Set( place_pl.x, place_pl.y, place_pl.z);
					ev_data.rot_y = place_pl.ang;
					Event_SET_POS(ev_base,ev_data);
				}
			}

			// ステージを切り替える
			ChangeMode(ACT_MODE.RELEASE_STAGE);

		}
	}

	private static void Init_STAGE_FADE_OUT(){
		FadeManager.SetBlack();
		FadeManager.BlackOut(1/*sec*/);
		ActDef.SOUND_PlaySE_NoPos(ACT_SE_ID.SE_271);
	}

	/// <summary>
	/// After the 1-second blackout, players are placed on the next floor, using the same wrap rule
	/// as the door camera.
	/// </summary>
	private static void Exec_STAGE_FADE_OUT(){
		if(m_mode_timer > 1f){

			ActTowerData tower_data = ActLoadData.GetActTowerData(m_stage_set.GetTowerID());
			int next_kaisou = m_stage_set.m_kaisou+1;
			if(next_kaisou > (tower_data.stage_id.Length - 1)){
				next_kaisou = 0;
			}
			ActStageData next_stage_data = ActLoadData.GetActStageData(tower_data.stage_id[next_kaisou]);
			ActPlacementData place_data = ActLoadData.GetActPlacementData(next_stage_data.placement_id);

			//次のフロアにプレイヤーを配置
			ActEventBase ev_base = new ActEventBase();
			ev_base.id = ACT_EVENT.SET_POS;
			ev_base.flag = ACT_EVENT_FLAG.SEND;
			ev_base.send_player_id = ActDef.act_load_param.self_id;
			int data_len = CActEventMgr.s_act_event_size_tbl[(byte)ev_base.id];
			IntPtr data = Marshal.AllocHGlobal(data_len);
			ActEvent_SET_POS ev_data = new ActEvent_SET_POS();
			ev_data.chara_type = ACT_CHARA_TYPE.PLAYER;

			if( ActDef.act_load_param.no_server_mode ){
				// ネットワーク使わない場合は全員設置
				for(int i=3;i>=0;i--){
					if( m_player[i] != null ){
						ev_data.chara_idx = i;
						ActPlacePlayer place_pl = place_data.player[i];
						ev_data.pos.Set( place_pl.x, place_pl.y, place_pl.z);
						ev_data.rot_y = place_pl.ang;
						Event_SET_POS(ev_base,ev_data);
					}
				}
				if(IntPtr.Zero != data) {
					Marshal.FreeHGlobal(data);
				}
			}else{
				// プレイヤー分だけ設置
				ev_data.chara_idx = ActDef.act_load_param.self_id;
				ActPlacePlayer place_pl = place_data.player[ActDef.act_load_param.self_id];
				ev_data.pos.Set( place_pl.x, place_pl.y, place_pl.z);
				ev_data.rot_y = place_pl.ang;
				Marshal.StructureToPtr(ev_data,data,false);
				CActEventMgr.PushEvent(ev_base,data);
				if(IntPtr.Zero != data) {
					Marshal.FreeHGlobal(data);
				}
				Event_SET_POS(ev_base,ev_data);
			}
			m_fade_in_flag = true;
			m_force_move_lock_pl[ActDef.m_self_id]=false;
			// The camera is aligned to this player's facing so the next floor starts with the
			// camera behind them.
			m_camera.m_add_ang_y = m_player[ActDef.m_self_id].m_rot_y;
			m_camera.SetForceAngleCameraPos(m_camera.m_add_ang_y);

			ChangeMode(ACT_MODE.RELEASE_STAGE);
		}
	}

	/// <summary>
	/// The released stage is rebuilt in LOAD_STAGE, which Exec_RELEASE_STAGE switches to.
	/// </summary>
	private static void Init_RELEASE_STAGE(){
		ReleaseStage();
		IndicatorView.Start();

		CloseDialog();
	}
	private static void Exec_RELEASE_STAGE(){

		ActTowerData tower_data = ActLoadData.GetActTowerData(m_stage_set.GetTowerID());

		// The floor index is advanced with wrap-around, and in online mode the new index is
		// reported to the server. For example, leaving floor 1 of 3 reports 2.
		m_stage_set.m_kaisou++;
		if(m_stage_set.m_kaisou > (tower_data.stage_id.Length - 1)){
			m_stage_set.m_kaisou = 0;
		}
		if( ! ActDef.act_load_param.no_server_mode ){
			NetActMng.SetFloorClear(m_stage_set.m_kaisou);
		}
		IndicatorView.Start();
		ChangeMode(ACT_MODE.LOAD_STAGE);
	}

	/// <summary>
	/// A raid leave shows the game-over sign instead of the clear sign. In both cases is_clear is
	/// set to true.
	/// </summary>
	private static void Init_TOWER_CLEAR_WAIT(){
		m_ui.Set2dOn();

		SignAnimationScript clearAnimation = null;

		if( m_raid_leave ){
			clearAnimation = GameObject.Find("SignGameOver").GetComponent<SignAnimationScript>();

		} else {
			clearAnimation = GameObject.Find("SignClear").GetComponent<SignAnimationScript>();
		}

		if(clearAnimation) {
			clearAnimation.Play();
		}

		//クリアした時のshukan通知
		int clear_floor = m_stage_set.m_kaisou + 1;
		if( ! ActDef.act_load_param.no_server_mode ){
			NetActMng.SetFloorClear(clear_floor);
		}
		ActDef.act_result_param.is_clear = true;

		m_force_move_lock = false;

		//バトル終了なのでBGMを下げる
		m_bgm_volume=0.2f;
		BGMManager.SetVolume(m_bgm_volume);
		m_bgm_volume_timer = 4f;
		ActDef.SOUND_PlaySE_NoPos(ACT_SE_ID.JIN_003);
	}
	private static void Exec_TOWER_CLEAR_WAIT(){
		// The clear sign and jingle get 7 seconds before the fade-out.
		if(m_mode_timer > 7f){
			ChangeMode(ACT_MODE.FADE_OUT);
		}
	}

	private static void Init_FADE_OUT(){
		FadeManager.SetBlack();
		FadeManager.BlackOut(1/*sec*/);
	}

	private static void Init_GAME_OVER_WAIT(){
	}
	/// <summary>
	/// After 2 seconds, the GAME_OVER event for this player is pushed, but it is not applied
	/// locally.
	/// </summary>
	private static void Exec_GAME_OVER_WAIT(){
		if(m_mode_timer > 2f){
			ActEventBase ev_base = new ActEventBase();
			ev_base.id = ACT_EVENT.GAME_OVER;
			ev_base.flag = ACT_EVENT_FLAG.SEND;
			ev_base.send_player_id = ActDef.m_self_id;
			ev_base.unique_id = 10;
			int data_len = CActEventMgr.s_act_event_size_tbl[(byte)ev_base.id];
			IntPtr data = Marshal.AllocHGlobal(data_len);
			ActEvent_GAME_OVER ev_data = new ActEvent_GAME_OVER();
			ev_data.player_idx = ActDef.m_self_id;
			Marshal.StructureToPtr(ev_data,data,false);
			CActEventMgr.PushEvent(ev_base,data);
			if(IntPtr.Zero != data) {
					Marshal.FreeHGlobal(data);
			}
			ChangeMode(ACT_MODE.FADE_OUT);
		}
	}

	private static void Exec_FADE_OUT(){
		if(m_mode_timer > 1f){
			ChangeMode(ACT_MODE.RELEASE);
		}
	}

	private static void Init_RELEASE(){
		Release();
	}

	/// <summary>
	/// m_mode is assigned directly instead of going through ChangeMode before the coroutine starts.
	/// </summary>
	private void Exec_RELEASE(){

		m_mode = ACT_MODE.RELEASE_WAIT;

		StartCoroutine(CoRelease());
	}

	/// <summary>
	/// Online, the network layer is asked to terminate, and NetActMng.Exec is pumped once per frame
	/// until IsTerm reports true. TermFinish is called only after that.
	/// </summary>
	private IEnumerator CoRelease() {

		BackKeyChangeDelegate(null);
		ErrorDialog.SetLocalPosition(posErrorDialog);

		IndicatorView.Start();
		if(ActDef.act_load_param.no_server_mode == false){
	        NetActMng.AllClear();
   	    	NetActMng.TermRequest();
   	    	while(NetActMng.IsTerm() == false){
        		NetActMng.Exec();
        		yield return null;
   	    	}
   	    	NetActMng.TermFinish();
		}


		// Each tutorial mode returns to its own scene. Otherwise an abort goes to the title scene
		// and clears m_abort_end, and a normal end goes to ActionResult. ActLoadData is released
		// on every path except the ActionResult one.
		if(ActDef.act_load_param.tutrial_mode == ACT_TUTRIAL_MODE.JOB){
			ActLoadData.InstanceRelease();
			SceneManager.LoadLevel("JobDecide");
		}else if(ActDef.act_load_param.tutrial_mode == ACT_TUTRIAL_MODE.KING){
			ActLoadData.InstanceRelease();
			SceneManager.LoadLevel("OpeningEnd");
		}else{
			if(m_abort_end){
				m_abort_end = false;
				ActLoadData.InstanceRelease();
				SceneManager.LoadLevel("title");
			}else{
				SceneManager.LoadLevel("ActionResult");
			}
		}
	}

	private static void Init_ERROR(){
		// If no error dialog opens, the flag is true at once, and Exec_ERROR returns to
		// m_error_mode on its next call.
		m_error_ok_flag = !OpenDialogErrorInfo();
	}
	private static void Exec_ERROR(){
		if(m_error_ok_flag == true){
			m_error_ok_flag = false;
			ChangeMode(m_error_mode);
		}
	}

	/// <summary>
	/// Loading is spread over several frames. m_abort_end is checked after each yield, so a cancel
	/// stops loading before the next step. m_load_ok is set only when every step has finished.
	/// </summary>
	private IEnumerator LoadCoroutine() {
		if( m_abort_end ){
			yield break;
		}

		PerformanceChecker.PrintMemoryPerformance("==== MEMORY  1 ==== ");
		ProfilerScript.GetInstance(0).Print();

		CEffectManager.CreateInstance();
		yield return null;

		if( m_abort_end ){
			yield break;
		}

		PerformanceChecker.PrintMemoryPerformance("==== MEMORY  1-0 == ");
		ProfilerScript.GetInstance(0).Print();

		//飛距離エフェクトの作成
		CActFlyManager.Create();

		//ステージロード
		{
			string prefab_name;
			// The stage prefab path is built from "Stages/" plus the tower's prefab name.
			prefab_name = "Stages/";
			{
				ActTowerData tower_data = ActLoadData.GetActTowerData(m_stage_set.GetTowerID());
				prefab_name += tower_data.GetPrefabName();
			}
			GameObject stage_prefab = ResourceManager.Load(prefab_name) as GameObject;
			GameObject stage_obj = GameObject.Instantiate(stage_prefab) as GameObject;
			stage_prefab = null;
		}

		{
			// The door set is found by object name, so it must come from the stage prefab
			// instantiated just above.
			GameObject stage_door_set_obj = GameObject.Find("ActStageDoorSet");
			m_stage_door_set = stage_door_set_obj.GetComponent(
				typeof(ActStageDoorSet)) as ActStageDoorSet;
		}
		yield return null;



		if( m_abort_end ){
			yield break;
		}

		PerformanceChecker.PrintMemoryPerformance("==== MEMORY  1-1 == ");
		ProfilerScript.GetInstance(0).Print();

		m_stage = new CActStage();
		yield return null;

		if( m_abort_end ){
			yield break;
		}

		if(m_stage != null){
			m_stage.Load(m_stage_set.GetTowerID());
		}


		//シミュレーターからのパラメーターがきていたら
		if( m_sim_param_ok == true
			&& ActDef.act_load_param.tutrial_mode != ACT_TUTRIAL_MODE.JOB
			&& ActDef.act_load_param.tutrial_mode != ACT_TUTRIAL_MODE.KING ){
			// Simulator parameters override the three packs of every floor, and for each pack that
			// is not NONE, its eight enemies as well. These overrides are written straight into
			// the placement objects returned by ActLoadData. Tutorial modes are excluded.
			ActTowerData tower_data = ActLoadData.GetActTowerData(m_stage_set.GetTowerID());
			for(int i=0;i<tower_data.stage_id.Length;i++){
				ActStageData stage_data = ActLoadData.GetActStageData(tower_data.stage_id[i]);
				ActPlacementData place_data = ActLoadData.GetActPlacementData(stage_data.placement_id);
				
				for(int j=0;j<3;j++){
					//パックを上書き
					place_data.place_stage[j]=ActDef.act_load_param.placement[i].place_stage[j];
					if(place_data.place_stage[j].place_en != ACT_PLACEMENT_EN.NONE){
						ActPlaceStageData place_stage_data = place_data.place_stage[j];
						ActPlacementEnData place_en_data = ActLoadData.GetActPlacementEnemyData(place_stage_data.place_en);
						for(int k=0;k<8;k++){
							//パックの敵を上書き
							place_en_data.enemy[k] = ActDef.act_load_param.place_enemy[i,j,k];
						}
					}
				}
			}

		}

		PerformanceChecker.PrintMemoryPerformance("==== MEMORY  1-2 == ");
		ProfilerScript.GetInstance(0).Print();

		yield return null;

		if( m_abort_end ){
			yield break;
		}

		PerformanceChecker.PrintMemoryPerformance("==== MEMORY  2 ==== ");
		ProfilerScript.GetInstance(0).Print();

		//プレイヤー
		m_player = new CActPlayer[ActDef.ACT_PLAYER_MAX];
		// The self slot always gets a CActPlayerSelf. Another slot with job id 0 stays null. A
		// ghost gets a CActPlayerSelf, and any other player gets a CActPlayerFriend. One player is
		// created per frame.
		for(int i=0;i<ActDef.ACT_PLAYER_MAX;i++){

			if( m_abort_end ){
				yield break;
			}


			ActLoadParamPlayer load_player = ActDef.act_load_param.player[i];
			if(i == ActDef.m_self_id){
					CActPlayerSelf player = new CActPlayerSelf(i);
					player.Load(load_player.actplay_job_id);
					m_player[i] = player;
			}else{
				if(load_player.actplay_job_id != 0){
					if(load_player.ghost == true){
						CActPlayerSelf player = new CActPlayerSelf(i);
						player.Load(load_player.actplay_job_id);
						m_player[i] = player;
					}else{
						CActPlayerFriend player = new CActPlayerFriend(i);
						player.Load(load_player.actplay_job_id);
						m_player[i] = player;
					}
				}else{
					m_player[i] = null;
				}
			}
			yield return null;
		}

		PerformanceChecker.PrintMemoryPerformance("==== MEMORY  2-1 ==== ");
		ProfilerScript.GetInstance(0).Print();

		//カメラのオブジェクトを発見して、アタッチして保持
		GameObject camera_object = GameObject.Find("ActMainCamera");
		if(camera_object != null){
			m_camera = camera_object.AddComponent(typeof(ActCamera)) as ActCamera;
			//カメラが追尾する
			m_camera.m_targetTransform = m_player[ActDef.m_self_id].m_model.m_mdl.transform;

		}

		yield return null;
		m_load_ok = true;
		yield return null;

	}

}
