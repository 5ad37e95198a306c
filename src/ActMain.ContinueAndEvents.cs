/*
 * Runs the act scene's exit, death, continue, revive and game-over flow for up to four players,
 * along with received network events and tap targeting. Most senders fill an ActEventBase header
 * and copy a payload struct into unmanaged memory sized from CActEventMgr.s_act_event_size_tbl.
 * They hand it to CActEventMgr.PushEvent, free it, and often apply the same event locally through
 * the matching Event_ handler. Per-player arrays indexed 0..3 (m_game_over, m_exit_flag,
 * m_continue_wait, m_next_in_flag) are shared state that CalcGameOver and the continue handlers
 * read and write. ExecResurrection turns a pending res_resurrection request into a result state,
 * and CalcContinueWait acts on that result.
 */
using UnityEngine;
using System;

using System.Runtime.InteropServices;

//----------------------------------------------------------------------
// メイン
//----------------------------------------------------------------------
public partial class ActMain : MonoBehaviour {

	//----------------------------------------------------------------------
	// 抜ける
	//----------------------------------------------------------------------
	public static void SetPlayerExit(){
		// Once the self exit flag is 1 this returns at once, so a second call sends no second EXIT
		// event.
		if(m_exit_flag[ActDef.m_self_id] == 1) return;

		// 抜けた通信
		ActEventBase  ev_base = new ActEventBase();
		ev_base.id					= ACT_EVENT.EXIT;
		ev_base.flag				= ACT_EVENT_FLAG.SEND;
		ev_base.send_player_id		= ActDef.m_self_id;
		ev_base.unique_id = 10;

		// The buffer size comes from the size table indexed by the event id cast to byte, so the
		// table entry must be at least as large as the marshalled payload struct; StructureToPtr
		// is given false because the freshly allocated buffer holds no old structure to release.
		int size = CActEventMgr.s_act_event_size_tbl[(int)((byte)ev_base.id)];
		IntPtr ev_param = Marshal.AllocHGlobal(size);
		ActEvent_EXIT ev_data;
		ev_data.player_idx = ActDef.m_self_id;
		Marshal.StructureToPtr(ev_data,ev_param,false);
		// The unmanaged payload is freed right after PushEvent returns, so it only lives for the
		// duration of that call.
		CActEventMgr.PushEvent( ev_base , ev_param );
		if ( ev_param != IntPtr.Zero ){
			Marshal.FreeHGlobal( ev_param );
		}

		// 抜けた処理
		m_player[ActDef.m_self_id].Event_EXIT();

		// After exiting, the self player is left with game over 0 and exist ON but exit flag 1;
		// CalcGameOver then counts the self player as finished through m_exit_flag rather than
		// m_game_over.
		m_game_over[ActDef.m_self_id] = 0;
		m_player[ActDef.m_self_id].m_exist = ACT_EXIST.ON;
		m_exit_flag[ActDef.m_self_id] = 1;

		// NO_TOUCH is not in ChangeWndState's enabled list, so this closes any open dialog and
		// also turns touch input off.
		CloseDialog();
		ChangeWndState(ACT_WND_STATE.NO_TOUCH);

		// サーバーの仕事
		if(!ActDef.act_load_param.no_server_mode){
			// The floor-exit notification is sent only when not in no-server mode.
			NetActMng.SetFloorExit();
		}
	}

	//----------------------------------------------------------------------
	// ゲームオーバー計算
	//----------------------------------------------------------------------
	private static void CalcGameOver(){

		// is_all_over starts true and is cleared by the first present player slot that is neither
		// game over nor exited and still has shutugeki above 0. Example: slots 0 and 2 present,
		// slot 2 with game over 0, exit 0 and shutugeki 1, gives false.
		bool is_all_over = true;
		for(int i = 0 ; i < 4 ;i++ ){
			if(m_player[i] != null){
				if(m_game_over[i] == 0 && m_exit_flag[i] == 0){
					if(ActDef.act_sim_data.shutugeki[i] > 0){			// あと復活できるなら
						is_all_over = false;
						break;
					}
				}
			}
		}
		if(is_all_over){
			// Even when no player can continue, the result stays false until the self player is
			// actually waiting on the continue prompt (m_continue_wait 1).
			if( m_continue_wait[ActDef.m_self_id] == 0 ){
				is_all_over = false;
			}
		}
		// A remaining revival_count for the self player also blocks the all-over result; this
		// check runs before the decrement further down, so a count of 1 blocks it this call and
		// reaches 0 at the end.
		if(ActDef.act_sim_data.revival_count[ActDef.m_self_id] > 0){
			is_all_over = false;
		}

		// The presentation is entered when the self player is game over or exited, or when
		// everyone is out; setting m_clear_type to GAME_OVER inside makes the block run only once.
		if(m_game_over[ActDef.m_self_id] == 1 || m_exit_flag[ActDef.m_self_id] == 1 || is_all_over ){
			if(m_clear_type != ACT_CLEAR_TYPE.GAME_OVER ){
				// サイン表示
				SignAnimationScript script = GameObject.Find("SignGameOver").GetComponent<SignAnimationScript>();
				if (script) {
					script.Play();
				}

				// BGM drops to 0.2 volume, and m_bgm_volume_timer is set to 3.0 for other code to
				// use.
				m_bgm_volume = 0.2f;
				BGMManager.SetVolume(m_bgm_volume);
				m_bgm_volume_timer = 3.0f;

				ActDef.SOUND_PlaySE_NoPos(ACT_SE_ID.JIN_002);
				m_clear_type = ACT_CLEAR_TYPE.GAME_OVER;
				ChangeMode(ACT_MODE.GAME_OVER_WAIT);		// ゲームオーバー待機
				// Only the all-over case closes dialogs, blocks touch and shows the game-over
				// window; a lone self game over or exit only switches mode.
				if(is_all_over){
					CloseDialog();
					ChangeWndState(ACT_WND_STATE.NO_TOUCH);
					m_ui.SetWindowGameOver();
				}
			}
		}

		// 全回予約が入ってたら全回
		if(m_revival_yoyaku){
			// m_revival_yoyaku is set by SetContinueWait for the self player when revival_count is
			// above 0. Passing -1 as resurrect_use_idx makes Event_ALIVE skip the shutugeki
			// decrement, and the revival_count is spent here instead.
			SetContinueYes(ActDef.m_self_id,-1);
			ActDef.act_sim_data.revival_count[ActDef.m_self_id]--;
			m_revival_yoyaku = false;
		}
	}

	//----------------------------------------------------------------------
	// 全回応答
	//----------------------------------------------------------------------
	private static void ExecResurrection(){
		// A return of 0 means no reply yet and leaves the request state unchanged so it is polled
		// again; for a self request 1 maps to OK, 2 to already, and any other value to NG.
		if(ActDef.act_sim_data.res_resurrection == ACT_RES_RESURRECTION.MYSELF_REQ){
			int ret = NetActMng.RecvResurrection();
			if( ret != 0){
				if(ret == 1){
					ActDef.act_sim_data.res_resurrection = ACT_RES_RESURRECTION.MYSELF_OK;
				} else if(ret == 2){
					ActDef.act_sim_data.res_resurrection = ACT_RES_RESURRECTION.MYSELF_NG_ALREADY;
				} else{
					ActDef.act_sim_data.res_resurrection = ACT_RES_RESURRECTION.MYSELF_NG;
				}
			}
		}

		// If the first block has just set a MYSELF_ result, this block does not match in the same
		// call. For friend requests 3 and 5 both map to FRIEND_NG_EXIT, and any value other than
		// 1, 2, 3 or 5 maps to FRIEND_NG.
		if(ActDef.act_sim_data.res_resurrection == ACT_RES_RESURRECTION.FRIEND_REQ){
			int ret = NetActMng.RecvResurrection();
			if( ret != 0){
				if(ret == 1){
					ActDef.act_sim_data.res_resurrection = ACT_RES_RESURRECTION.FRIEND_OK;
				} else if(ret == 2){
					ActDef.act_sim_data.res_resurrection = ACT_RES_RESURRECTION.FRIEND_NG_ALREADY;
				} else if(ret == 3){
					ActDef.act_sim_data.res_resurrection = ACT_RES_RESURRECTION.FRIEND_NG_EXIT;
				} else if(ret == 5){
					ActDef.act_sim_data.res_resurrection = ACT_RES_RESURRECTION.FRIEND_NG_EXIT;
				} else{
					ActDef.act_sim_data.res_resurrection = ACT_RES_RESURRECTION.FRIEND_NG;
				}
			}
		}
	}

	//----------------------------------------------------------------------
	// 続けて戦う
	//----------------------------------------------------------------------
	public static void SetContinueYesFriend( int player_idx ){
		// The event is sent only while the target exists, is in dead-wait, is not game over and is
		// waiting on continue; nothing is applied locally here.
		if( m_player[player_idx] != null){
			if(m_player[player_idx].IsCalc_dead_wait()){
				if(m_game_over[player_idx] == 0){
					if(m_continue_wait[player_idx] == 1){

						// 続けて戦う
						ActEventBase  ev_base = new ActEventBase();
						ev_base.id					= ACT_EVENT.CONTINUE_FRIEND_SEND;
						ev_base.flag				= ACT_EVENT_FLAG.SEND;
						ev_base.send_player_id		= ActDef.m_self_id;
						ev_base.unique_id = 10;

						int size = CActEventMgr.s_act_event_size_tbl[(int)((byte)ev_base.id)];
						IntPtr ev_param = Marshal.AllocHGlobal(size);
						ActEvent_CONTINUE_FRIEND_SEND ev_data;
						ev_data = new ActEvent_CONTINUE_FRIEND_SEND();
						ev_data.player_idx = player_idx;
						// The sender's own index travels as resurrect_use_idx, so the ALIVE event
						// that follows decrements the sender's shutugeki, not the revived
						// player's.
						ev_data.resurrect_use_idx = ActDef.m_self_id;
						Marshal.StructureToPtr(ev_data,ev_param,false);
						CActEventMgr.PushEvent( ev_base , ev_param );
						if ( ev_param != IntPtr.Zero ){
							Marshal.FreeHGlobal( ev_param );
						}
					}
				}
			}
		}
	}

	//----------------------------------------------------------------------
	// Event_CONTINUE_FRIEND_SEND
	//
	// Event_CONTINUE_FRIEND_SENDイベント受信
	//----------------------------------------------------------------------
	public static void Event_CONTINUE_FRIEND_SEND( ActEventBase recv_base , ActEvent_CONTINUE_FRIEND_SEND recv_data ){
		int player_idx = recv_data.player_idx;
		// Indices outside 0..3 are dropped before any array access.
		if(player_idx < 0 || player_idx >= 4) return;
		if(m_continue_wait[player_idx] == 1){
			if( m_player[player_idx] != null && m_player[player_idx].IsCalc_dead_wait() ){
				// Only the instance whose self id equals the addressed player reacts; it revives
				// through SetContinueYes, which then broadcasts ALIVE.
				if( ActDef.m_self_id == player_idx){
					if(m_game_over[player_idx] == 0){
						if(m_continue_wait[player_idx] == 1){

							SetContinueYes(player_idx , recv_data.resurrect_use_idx);
						}
					}
				}
			}
		}
	}

	public static void Event_CONTINUE_FRIEND_RECV( ActEventBase ev_base , ActEvent_CONTINUE_FRIEND_RECV data ){
	}

	//----------------------------------------------------------------------
	// Event_ALIVE
	//
	// Event_ALIVEイベント受信
	//----------------------------------------------------------------------
	public static void Event_ALIVE( ActEventBase ev_base , ActEvent_ALIVE ev_data ){
		// Both the revived character index and the sender index must be in 0..3.
		if(ev_data.chara_idx < 0 || ev_data.chara_idx >= 4) return;
		if(ev_base.send_player_id < 0 || ev_base.send_player_id >= 4) return;

		// ウィンドウ閉じる
		if(ev_data.chara_idx != ActDef.m_self_id){
			// Other players' revive buttons are closed here; the self button is closed by
			// SetContinueYes.
			m_ui.CloseReviveButton(CActMainUI.GetPlayerUiIndex(ev_data.chara_idx));
		}

		// The revive applies only while the sender's player is in dead-wait and the revived player
		// is also in dead-wait; if either is not, the event is ignored.
		if( m_player[ev_base.send_player_id] != null && m_player[ev_base.send_player_id].IsCalc_dead_wait() ){
			ACT_CHARA_TYPE chara_type = ev_data.chara_type;
			if(chara_type == ACT_CHARA_TYPE.PLAYER){
				if( m_player[ev_data.chara_idx] != null && m_player[ev_data.chara_idx].IsCalc_dead_wait() ){
					m_player[ev_data.chara_idx].Event_ALIVE( ev_data );

					// ターゲット計算
					CharacterTargetCalcEnemy();

					// A resurrect_use_idx in 0..3 spends one shutugeki from that player; -1, as
					// sent by the revival path, spends none.
					if(ev_data.resurrect_use_idx >= 0 && ev_data.resurrect_use_idx < 4){
						ActDef.act_sim_data.shutugeki[ev_data.resurrect_use_idx]--;
					}
				}
			} else {
				// Only PLAYER revives are handled; any other character type hits the debug break.
				ActDef.DEBUG_BREAK();
			}
		}
	}

	//----------------------------------------------------------------------
	// 続けて戦う
	//----------------------------------------------------------------------
	public static void SetContinueYes( int player_idx , int resurrect_use_idx ){
		// The same four guards as SetContinueYesFriend; if any fails, nothing is sent or changed.
		if( m_player[player_idx] != null){
			if(m_player[player_idx].IsCalc_dead_wait()){
				if(m_game_over[player_idx] == 0){
					if(m_continue_wait[player_idx] == 1){

						// 続けて戦う
						ActEventBase  ev_base = new ActEventBase();
						ev_base.id					= ACT_EVENT.ALIVE;
						ev_base.flag				= ACT_EVENT_FLAG.SEND;
						ev_base.send_player_id		= ActDef.m_self_id;
						ev_base.unique_id = 10;

						int size = CActEventMgr.s_act_event_size_tbl[(int)((byte)ev_base.id)];
						IntPtr ev_param = Marshal.AllocHGlobal(size);
						ActEvent_ALIVE ev_data;
						ev_data = new ActEvent_ALIVE();
						ev_data.chara_type = ACT_CHARA_TYPE.PLAYER;
						ev_data.chara_idx = player_idx;
						ev_data.resurrect_use_idx = resurrect_use_idx;
						Marshal.StructureToPtr(ev_data,ev_param,false);
						CActEventMgr.PushEvent( ev_base , ev_param );
						if ( ev_param != IntPtr.Zero ){
							Marshal.FreeHGlobal( ev_param );
						}

						// The ALIVE event is applied locally right after pushing it, with
						// send_player_id set to the self id, so the sender check in Event_ALIVE
						// uses the self player.
						Event_ALIVE( ev_base , ev_data );
						CloseDialog();

						m_ui.CloseReviveButton(0);
					}
				}
			}
		}
	}

	//----------------------------------------------------------------------
	// 続けて戦わない
	//----------------------------------------------------------------------
	public static void SetContinueNo( int player_idx ){
		// After the same four guards, this sends DEAD and applies it directly on the player
		// through Event_DEAD, without going through a ActMain handler.
		if( m_player[player_idx] != null){
			if(m_player[player_idx].IsCalc_dead_wait()){
				if(m_game_over[player_idx] == 0){
					if(m_continue_wait[player_idx] == 1){

						// 続けて戦わない
						ActEventBase  ev_base;
						ev_base.id					= ACT_EVENT.DEAD;
						ev_base.flag				= ACT_EVENT_FLAG.SEND;
						ev_base.send_player_id		= ActDef.m_self_id;
						ev_base.unique_id = 10;

						int size = CActEventMgr.s_act_event_size_tbl[(int)((byte)ev_base.id)];
						IntPtr ev_param = Marshal.AllocHGlobal(size);
						ActEvent_DEAD ev_data;
						ev_data = new ActEvent_DEAD();
						ev_data.chara_type = ACT_CHARA_TYPE.PLAYER;
						ev_data.chara_idx = player_idx;
						Marshal.StructureToPtr(ev_data,ev_param,false);
						CActEventMgr.PushEvent( ev_base , ev_param );
						if ( ev_param != IntPtr.Zero ){
							Marshal.FreeHGlobal( ev_param );
						}
						
						m_player[player_idx].Event_DEAD( ev_data );
						CloseDialog();
					}
				}
			}
		}
	}


	//----------------------------------------------------------------------
	// 死んで続けて戦うか計算
	//----------------------------------------------------------------------
	public static void CalcContinueWait(){
		// On MYSELF_OK with a valid res_resurrection_idx, the target is revived with the self id
		// as resurrect_use_idx, and the state is reset to NONE so the revive runs once.
		if(ActDef.act_sim_data.res_resurrection == ACT_RES_RESURRECTION.MYSELF_OK){
			if( ActDef.act_sim_data.res_resurrection_idx >= 0 && ActDef.act_sim_data.res_resurrection_idx < 4){
				SetContinueYes( ActDef.act_sim_data.res_resurrection_idx , ActDef.m_self_id );
				CloseDialog();
				ActDef.act_sim_data.res_resurrection = ACT_RES_RESURRECTION.NONE;
			} else {
				// An index outside 0..3 leaves the OK state in place and hits the debug break.
				ActDef.DEBUG_BREAK();
			}
		} else if(ActDef.act_sim_data.res_resurrection == ACT_RES_RESURRECTION.MYSELF_NG_ALREADY){
			// This branch does not reset res_resurrection, so the state stays MYSELF_NG_ALREADY
			// after the dialog call.
			OpenDialogFinishingRevival();
		} else if(ActDef.act_sim_data.res_resurrection == ACT_RES_RESURRECTION.MYSELF_NG){
			// A plain NG aborts the scene into ERROR mode, with FADE_OUT stored as the follow-up
			// mode and m_error_ok_flag cleared.
			m_abort_end = true;
			m_error_ok_flag = false;
			m_error_mode = ACT_MODE.FADE_OUT;
			ChangeMode(ACT_MODE.ERROR);
		}

		// FRIEND_OK sends the revive request and resets the state; the dialog is left open when
		// the window is REVIVE_A or REVIVE_B and closed otherwise.
		if(ActDef.act_sim_data.res_resurrection == ACT_RES_RESURRECTION.FRIEND_OK){
			if( ActDef.act_sim_data.res_resurrection_idx >= 0 && ActDef.act_sim_data.res_resurrection_idx < 4){
				SetContinueYesFriend( ActDef.act_sim_data.res_resurrection_idx );
				ActDef.act_sim_data.res_resurrection = ACT_RES_RESURRECTION.NONE;
				if(m_wnd_state == ACT_WND_STATE.REVIVE_A || m_wnd_state == ACT_WND_STATE.REVIVE_B){
				} else{
					CloseDialog();
				}
			} else {
				ActDef.DEBUG_BREAK();
			}
		} else if(ActDef.act_sim_data.res_resurrection == ACT_RES_RESURRECTION.FRIEND_NG_EXIT){
			OpenDialogFinishingSecede();
		} else if(ActDef.act_sim_data.res_resurrection == ACT_RES_RESURRECTION.FRIEND_NG_ALREADY){
			OpenDialogFinishingRevival();
		} else if(ActDef.act_sim_data.res_resurrection == ACT_RES_RESURRECTION.FRIEND_NG){
			m_abort_end = true;
			m_error_ok_flag = false;
			m_error_mode = ACT_MODE.FADE_OUT;
			ChangeMode(ACT_MODE.ERROR);
		}
	}

	//----------------------------------------------------------------------
	// 死んで続けて戦うか表示
	//----------------------------------------------------------------------
	public static void SetContinueWait( int player_idx ){
		// Set before the revival check, so the player counts as waiting even when revival_count is
		// spent automatically.
		m_continue_wait[player_idx] = 1;

		// 全回予約
		if(ActDef.act_sim_data.revival_count[player_idx] > 0){
			if(player_idx == ActDef.m_self_id){
				m_revival_yoyaku = true;
			} else {
				ActDef.act_sim_data.revival_count[player_idx]--;
			}
		} else {
			if(player_idx == ActDef.m_self_id){
				if(m_wnd_state == ACT_WND_STATE.REVIVE_FRIEND_A || m_wnd_state == ACT_WND_STATE.REVIVE_FRIEND_B){
					// If a friend-revive window is open when the self player dies, its revive
					// button is shown again using res_resurrection_no.
					m_ui.SetReviveButton(ActDef.act_sim_data.res_resurrection_no);
				}

				int idx = CActMainUI.GetPlayerUiIndex(player_idx);
				m_ui.SetReviveFaceIcon(idx,1);
				// Face icon state 1 marks a dead, waiting player; SetAlive sets it back to 0.
				OpenDialogMyRevival();
			} else {
				int idx = CActMainUI.GetPlayerUiIndex(player_idx);
				m_ui.SetReviveButton(idx);
				m_ui.SetReviveFaceIcon(idx,1);
				// A friend's revive button accepts touch only when the window state is 0 or
				// REVIVE_WAIT; under any other window it is shown but not touchable.
				if(m_wnd_state == 0 || m_wnd_state == ACT_WND_STATE.REVIVE_WAIT){
					m_ui.SetTouchFlagResurrectionButton(true);
				} else {
					m_ui.SetTouchFlagResurrectionButton(false);
				}
			}
		}

	}

	//----------------------------------------------------------------------
	// UI操作可能かどうか 変更
	//----------------------------------------------------------------------
	public static void ChangeWndState(ACT_WND_STATE wnd_state){
		m_wnd_state = wnd_state;
		// Touch is enabled for NONE, REVIVE_WAIT, CHAT and INFO, and disabled for every other
		// state.
		if(m_wnd_state == ACT_WND_STATE.NONE || m_wnd_state == ACT_WND_STATE.REVIVE_WAIT || m_wnd_state == ACT_WND_STATE.CHAT || m_wnd_state == ACT_WND_STATE.INFO){
			if(ActUI != null){
				ActUI.SetTouchFlag(true);
			}
		} else {
			if(ActUI != null){
				ActUI.SetTouchFlag(false);
			}
		}
	}

	//----------------------------------------------------------------------
	// チャット開始ボタンが押されたら
	//----------------------------------------------------------------------
	public static void PushChatButton(ACT_CHAT_ID chat_id){
		// チャットを始める
		CloseDialog();
		// The dialog is closed before the chat is sent.
		SetChatId(chat_id);
	}

	//----------------------------------------------------------------------
	// ゲームオーバー
	//----------------------------------------------------------------------
	public static void Event_GAME_OVER( ActEventBase ev_base , ActEvent_GAME_OVER data ){
		// Indices outside 0..3 are dropped.
		if(data.player_idx < 0 || data.player_idx >= 4) return;
		SetGameOver(data.player_idx);
		// After SetGameOver the player is also hidden from drawing.
		m_player[data.player_idx].SetPlayerDrawFlag(false);

		// 全回ウィンドウを閉じる
		if(ActDef.m_self_id != data.player_idx){
			if(m_wnd_state == ACT_WND_STATE.REVIVE_FRIEND_A || m_wnd_state == ACT_WND_STATE.REVIVE_FRIEND_B){
				if(data.player_idx == ActDef.act_sim_data.res_resurrection_idx){
					CloseDialog();
					ActDef.act_sim_data.res_resurrection_idx = -1;
					ActDef.act_sim_data.res_resurrection_no = -1;
				}
			}
		}
	}

	/// <summary>
	/// Clearing continue-wait together with setting game over keeps the continue handlers' guards
	/// from passing for this player.
	/// </summary>
	public static void SetGameOver(int player_idx){
		m_continue_wait[player_idx] = 0;
		m_game_over[player_idx] = 1;
	}

	//----------------------------------------------------------------------
	// 生き返り
	//----------------------------------------------------------------------
	public static void SetAlive(int player_idx){
		// Both flags go back to 0, undoing SetContinueWait and SetGameOver.
		m_continue_wait[player_idx] = 0;
		m_game_over[player_idx] = 0;

		// The face icon goes back to state 0, the value used for a living player.
		int idx = CActMainUI.GetPlayerUiIndex(player_idx);
		m_ui.SetReviveFaceIcon(idx,0);

		// 全回ウィンドウを閉じる
		if(ActDef.m_self_id != player_idx){
			// As in Event_GAME_OVER, a friend-revive window aimed at this player is closed and its
			// index and number reset to -1.
			if(m_wnd_state == ACT_WND_STATE.REVIVE_FRIEND_A || m_wnd_state == ACT_WND_STATE.REVIVE_FRIEND_B){
				if(player_idx == ActDef.act_sim_data.res_resurrection_idx){
					CloseDialog();
					ActDef.act_sim_data.res_resurrection_idx = -1;
					ActDef.act_sim_data.res_resurrection_no = -1;
				}
			}
		}
	}

	//----------------------------------------------------------------------
	// チャットをIDで送る
	//----------------------------------------------------------------------
	public static void SetChatId( ACT_CHAT_ID chat_id ){
		// チャット開始通信
		ActEventBase  ev_base = new ActEventBase();
		ev_base.id					= ACT_EVENT.CHAT;
		ev_base.flag				= ACT_EVENT_FLAG.SEND;
		ev_base.send_player_id		= ActDef.m_self_id;
		ev_base.unique_id = 11;

		int size = CActEventMgr.s_act_event_size_tbl[(int)((byte)ev_base.id)];
		IntPtr ev_param = Marshal.AllocHGlobal(size);
		ActEvent_CHAT ev_data;
		ev_data = new ActEvent_CHAT();
		ev_data.player_idx = ActDef.m_self_id;
		ev_data.chat_id = chat_id;
		Marshal.StructureToPtr(ev_data,ev_param,false);
		CActEventMgr.PushEvent( ev_base , ev_param );
		if ( ev_param != IntPtr.Zero ){
			Marshal.FreeHGlobal( ev_param );
		}

		// The chat is also applied locally, with send_player_id set to the self id, so the
		// sender's own balloon opens.
		Event_CHAT(ev_base,ev_data);
	}

	//----------------------------------------------------------------------
	// Event_CHATイベント受信
	//----------------------------------------------------------------------
	public static void Event_CHAT( ActEventBase ev_base , ActEvent_CHAT data ){
		ActUI.OpenChatBalloon(ev_base.send_player_id,data.chat_id);
	}

	//----------------------------------------------------------------------
	// Event_SET_POSイベント受信
	//----------------------------------------------------------------------
	public static void Event_SET_POS( ActEventBase ev_base , ActEvent_SET_POS data ){
		// The sender must be in 0..3, present, and either active or in dead-wait, before the
		// position applies to any character.
		if(ev_base.send_player_id < 0 || ev_base.send_player_id >= 4) return;
		if( m_player[ev_base.send_player_id] != null){
			if(m_player[ev_base.send_player_id].IsCalc() || m_player[ev_base.send_player_id].IsCalc_dead_wait()){
				switch(data.chara_type){
				case ACT_CHARA_TYPE.PLAYER:
					if( data.chara_idx >= 0 && data.chara_idx < 4 && m_player[data.chara_idx] != null){
						if(m_player[data.chara_idx].IsCalc() || m_player[data.chara_idx].IsCalc_dead_wait()){
							// Effects, motion, in-flight projectiles for that player and charge
							// state are all cleared before and after the move.
							m_player[data.chara_idx].ClearEffectPlay();
							m_player[data.chara_idx].SetForceActMotionState(ACT_MOTION_PL_STATE.IDLE);
							m_player[data.chara_idx].Event_SET_POS(ev_base,data);
							CActFlyManager.ClearFlyData( ACT_CHARA_TYPE.PLAYER , data.chara_idx );
							m_player[data.chara_idx].m_charge_state = ACT_CHARGE_STATE.NONE;
							m_player[data.chara_idx].m_charge_pow = 0.0f;
							// The ground height is taken from the received y position.
							m_player[data.chara_idx].m_jimen_y	 = data.pos.y;	// 地面高さ

						}
					}
					break;
				case ACT_CHARA_TYPE.ENEMY:
					// Enemy indices are limited to 0..29 and boss indices to 0..4, matching the
					// loop bounds used elsewhere in this class.
					if(data.chara_idx >= 0 && data.chara_idx < 30 && m_enemy[data.chara_idx]!=null && m_enemy[data.chara_idx].IsCalc()){
						m_enemy[data.chara_idx].Event_SET_POS(ev_base,data);
					}
					break;
				case ACT_CHARA_TYPE.ENEMY_BOSS:
					if(data.chara_idx >= 0 && data.chara_idx < 5 && m_boss[data.chara_idx]!=null && m_boss[data.chara_idx].IsCalc()){
						m_boss[data.chara_idx].Event_SET_POS(ev_base,data);
					}
					break;
				default:
					ActDef.DEBUG_BREAK();
					break;
				}
			}
		}
	}

	//----------------------------------------------------------------------
	// Event_NEXT_INイベント受信
	//----------------------------------------------------------------------
	public static void Event_NEXT_IN( ActEventBase ev_base , ActEvent_NEXT_IN data ){
		// In no-server mode every present player is flagged, whatever chara_idx says; otherwise
		// only chara_idx in 0..3 is flagged.
		if(ActDef.act_load_param.no_server_mode){
			for(int idx = 3 ; idx >= 0 ; idx--){
				if(m_player[idx] != null){
					m_next_in_flag[idx] = true;
				}
			}

		} else if(data.chara_idx >= 0 && data.chara_idx < 4){
			m_next_in_flag[data.chara_idx] = true;
		}

		// If the camera is locked on the sending player, the target is dropped.
		if(m_camera.m_target_chara_type == ACT_CHARA_TYPE.PLAYER){
			if(m_camera.m_target_chara_idx == ev_base.send_player_id)
			{
				m_camera.m_target_chara = null;
				m_camera.m_target_chara_type = ACT_CHARA_TYPE.NONE;
				m_camera.m_target_chara_idx = -1;
			}
		}

		// ダメージ無効
		if( data.chara_idx >= 0 && data.chara_idx < 4 && m_player[data.chara_idx] != null){
			// All status changes are cleared first, then PL_MUTEKI is applied with zero values.
			m_player[data.chara_idx].StatusChangeAllClear();
			m_player[data.chara_idx].SetStatusChange(ACT_STATUS_CHANGE.PL_MUTEKI , ACT_CHARA_TYPE.PLAYER ,0.0f , false , 0.0f);
		}
	}



	//----------------------------------------------------------------------
	// 全体攻撃のモーション準備プレイヤー側
	//----------------------------------------------------------------------
	public static void SetBossMotionPlayer(){
		// m_force_move_lock is set before the players are moved.
		m_force_move_lock = true;

		// 位置を設定
		ActTowerData			ct_data;
		// The placement is found by chaining tower data, the stage for the current m_kaisou, and
		// that stage's placement_id.
		ct_data = ActLoadData.GetActTowerData( m_stage_set.GetTowerID() );

		ActStageData		st_data = ActLoadData.GetActStageData( ct_data.stage_id[m_stage_set.m_kaisou] );
		ActPlacementData    pl_data = ActLoadData.GetActPlacementData( st_data.placement_id );

		// プレイヤーを移動
		for(int i = 0 ; i < 4 ; i++){
			if(m_player[i] != null && m_player[i].IsCalc()){
				m_player[i].ExecModel(FORCE_LOCK.OFF);
				m_player[i].SetForceActMotionState(ACT_MOTION_PL_STATE.IDLE);
				// m_move_speed is set to the offset from the old position to the placement before
				// the position is overwritten. Example: x 2 moving to placement x 5 gives 3.
				// Swapping this line with the next would give zero.
				m_player[i].m_move_speed = new Vector3(pl_data.player[i].x - m_player[i].m_model.m_pos.x, pl_data.player[i].y - m_player[i].m_model.m_pos.y, pl_data.player[i].z - m_player[i].m_model.m_pos.z);
				m_player[i].m_model.m_pos = new Vector3( pl_data.player[i].x , pl_data.player[i].y , pl_data.player[i].z );
				// m_hosei_pos and the model transform are synced to the new position so the next
				// update starts there.
				m_player[i].m_hosei_pos = m_player[i].m_model.m_pos;		// 補正値も加味
				m_player[i].m_model.m_mdl.transform.position = m_player[i].m_model.m_pos;
				// The angle is written to all three rotation fields so the player does not turn
				// back toward an old target.
				m_player[i].m_model.m_rot_y = pl_data.player[i].ang;
				m_player[i].m_tgt_rot_y = pl_data.player[i].ang;
				m_player[i].m_rot_y = pl_data.player[i].ang;
			}
		}
	}

	//----------------------------------------------------------------------
	// 怒りパラメータ
	//----------------------------------------------------------------------
	public static void SetIkari( ACT_CHARA_TYPE chara_type , int chara_idx , int pl_idx , ActAttackData p_at_data ){
		// 怒りパラメータ
		ActEventBase  ev_base = new ActEventBase();
		// Unlike the other senders in this class, no unique_id is set here.
		ev_base.id					= ACT_EVENT.IKARI;
		ev_base.flag				= ACT_EVENT_FLAG.SEND;
		ev_base.send_player_id		= ActDef.m_self_id;

		int size = CActEventMgr.s_act_event_size_tbl[(int)((byte)ev_base.id)];
		IntPtr ev_param = Marshal.AllocHGlobal(size);
		ActEvent_IKARI ev_data;
		ev_data = new ActEvent_IKARI();
		ev_data.chara_type = chara_type;
		ev_data.chara_idx = chara_idx;
		ev_data.player_idx = pl_idx;
		ev_data.ikari_tgt = p_at_data.ikari_tgt;
		ev_data.ikari = p_at_data.ikari;
		Marshal.StructureToPtr(ev_data,ev_param,false);
		CActEventMgr.PushEvent( ev_base , ev_param );
		if ( ev_param != IntPtr.Zero ){
			Marshal.FreeHGlobal( ev_param );
		}

		// The same data is applied locally right after sending.
		Event_IKARI_ALL( ev_data );
	}

	//----------------------------------------------------------------------
	// 怒りパラメータEvent
	//----------------------------------------------------------------------
	public static void Event_IKARI_ALL( ActEvent_IKARI data ){
		// TEKI targets one enemy or boss by index; TEKI_ALL applies to every active enemy and
		// boss; any other ikari_tgt value does nothing.
		switch(data.ikari_tgt){
		case ACT_IKARI_TGT.TEKI:
			switch(data.chara_type){
			case ACT_CHARA_TYPE.ENEMY:			// enemy1-5,2-5,3-5,4-5
				if(data.chara_idx >= 0 && data.chara_idx < 30 && m_enemy[data.chara_idx] != null && m_enemy[data.chara_idx].IsCalc()){
					m_enemy[data.chara_idx].Event_IKARI(data);
				}
				break;
			case ACT_CHARA_TYPE.ENEMY_BOSS:		// boss
				if(data.chara_idx >= 0 && data.chara_idx < 5 && m_boss[data.chara_idx] != null && m_boss[data.chara_idx].IsCalc()){
					m_boss[data.chara_idx].Event_IKARI(data);
				}
				break;
			default:
				ActDef.DEBUG_BREAK();
				break;
			}
			break;

		case ACT_IKARI_TGT.TEKI_ALL:
			// 敵
			for(int i = 0 ; i < 30 ; i++){
				if(m_enemy[i] != null && m_enemy[i].IsCalc()){
					m_enemy[i].Event_IKARI(data);
				}
			}
			// ボス
			for(int i = 0 ; i < 5 ; i++){
				if(m_boss[i] != null && m_boss[i].IsCalc()){
					m_boss[i].Event_IKARI(data);
				}
			}
			break;

		}

	}

	//----------------------------------------------------------------------
	// 敵を全部一掃する
	//----------------------------------------------------------------------
	public static void EnemyAllDeath(){
		for(int idx = 0 ; idx < 30 ; idx++){
			CActEnemy tgt_enemy;
			tgt_enemy = m_enemy[idx];
			if( tgt_enemy != null){

				// Active enemies have hp set to 0 and are forced into DOWN. Inactive ones are
				// marked END with hp 0 and state NOW.
				if(tgt_enemy.IsCalc()){
					tgt_enemy.m_hp = 0;							// 体力0
					tgt_enemy.StatusChangeAllClear();
					tgt_enemy.ClearEffectPlay();
					tgt_enemy.m_stan = 0;

					tgt_enemy.SetForceActMotionState( ACT_MOTION_EN_STATE.DOWN );
				} else {
					tgt_enemy.m_exist = ACT_EXIST.END;
					tgt_enemy.m_hp = 0;							// 体力0
					tgt_enemy.m_state = ACT_ENEMY_STATE.NOW;	// リジェネ禁止
				}
			}
		}
	}

	//----------------------------------------------------------------------
	// 全ての敵出現をキャンセルする（フェードアウト対策）
	//----------------------------------------------------------------------
	public static void EnemyAllSmnEnd(){
		for(int idx = 0 ; idx < 30 ; idx++){
			CActEnemy tgt_enemy = m_enemy[idx];
			// Only active enemies are forced into SMN_END; inactive slots are left untouched.
			if(tgt_enemy != null && tgt_enemy.IsCalc()){
				tgt_enemy.StatusChangeAllClear();
				tgt_enemy.ClearEffectPlay();
				tgt_enemy.m_stan = 0;
				tgt_enemy.SetForceActMotionState( ACT_MOTION_EN_STATE.SMN_END );
			}
		}
	}


	//----------------------------------------------------------------------
	// タッチ結果ターゲット取得
	//----------------------------------------------------------------------
	public static bool TapScreen( Vector3 tap_screen_pos ){
		// Returns true only when a player, enemy or boss was picked.
		bool ret_val = false;
		float d_min = 0.0f;

		if(m_camera == null){
			return ret_val;
		}

			// The current target is saved and then cleared so the loops can treat a null
			// m_target_chara as no candidate yet; if nothing is hit, it is restored below.
			CActCharaBase tgt_chara = m_camera.m_target_chara;
			ACT_CHARA_TYPE tgt_type = m_camera.m_target_chara_type;
			int tgt_idx = m_camera.m_target_chara_idx;
			m_camera.m_target_chara = null;
			m_camera.m_target_chara_type = ACT_CHARA_TYPE.NONE;
			m_camera.m_target_chara_idx = -1;
			// プレイヤーを選択
			for(int idx = 0 ; idx < 4 ; idx++){
				CActPlayer tgt_player;
				tgt_player = m_player[idx];
				// A player can be picked only if alive, not the self player, not flagged
				// no-target, and sharing the self player's next_in flag.
				if( tgt_player != null && tgt_player.IsCalc_live() && idx != ActDef.m_self_id && m_next_in_flag[idx] == m_next_in_flag[ActDef.m_self_id] && !m_player[idx].m_no_target_flag){
					Vector3 chara_pos = Camera.main.WorldToScreenPoint(tgt_player.GetNodePos(ACT_NODE.UP));
					float dx = chara_pos.x - tap_screen_pos.x;
					float dy = chara_pos.y - tap_screen_pos.y;
					float dz = chara_pos.z - m_camera.m_data.dist;

					// d is the squared screen-plane distance; for a tap 6 px right and 8 px above
					// the node, d = 36 + 64 = 100. The hit radius grows with screen depth z and is
					// clamped up to TGT_MIN_RADIUS.
					float d = dx*dx+dy*dy;
					float tmp_r = CTLPRM.TGT_BASE_RADIUS + CTLPRM.TGT_ADD_RADIUS_RATE * chara_pos.z;
					if(tmp_r < CTLPRM.TGT_MIN_RADIUS) tmp_r = CTLPRM.TGT_MIN_RADIUS;
					float R2 = tmp_r*tmp_r;
					if(d < R2)
					{
						float d2 = d+dz*dz*CTLPRM.TGT_Z_EVAL;	// 距離に応じた補正を加える
						// d_min persists across all three loops, so the lowest score among
						// players, enemies and boss nodes wins; a tie keeps the earlier candidate.
						if(m_camera.m_target_chara == null || d_min > d2){
							d_min = d2;
							m_camera.m_target_chara = tgt_player;
							m_camera.m_target_chara_idx = idx;
							m_camera.m_target_chara_type = ACT_CHARA_TYPE.PLAYER;
							m_camera.m_target_chara_node = ACT_NODE.HARA;

							m_ui.m_target_node = ACT_NODE.HARA;
						}
					}
				}
			}

			// 敵選択
			for(int idx = 0 ; idx < 30 ; idx++){
				CActEnemy tgt_enemy;
				tgt_enemy = m_enemy[idx];
				// Enemies can be picked only once the self player's next_in flag is set.
				if( tgt_enemy != null && tgt_enemy.IsCalc_live() && m_next_in_flag[ActDef.m_self_id] && !m_enemy[idx].m_no_target_flag){

						Vector3 chara_pos = Camera.main.WorldToScreenPoint(tgt_enemy.GetNodePos(ACT_NODE.UP));
						float dx = chara_pos.x - tap_screen_pos.x;
						float dy = chara_pos.y - tap_screen_pos.y;
						float dz = chara_pos.z - m_camera.m_data.dist;

						float d = dx*dx+dy*dy;
						float tmp_r = CTLPRM.TGT_BASE_RADIUS + CTLPRM.TGT_ADD_RADIUS_RATE * chara_pos.z;
						if(tmp_r < CTLPRM.TGT_MIN_RADIUS) tmp_r = CTLPRM.TGT_MIN_RADIUS;
						float R2 = tmp_r*tmp_r;
						if(d < R2)
						{
							float d2 = d+dz*dz*CTLPRM.TGT_Z_EVAL;	// 距離に応じた補正を加える
							if(m_camera.m_target_chara == null || d_min > d2){
								d_min = d2;
								m_camera.m_target_chara = tgt_enemy;
								m_camera.m_target_chara_idx = idx;
								m_camera.m_target_chara_type = ACT_CHARA_TYPE.ENEMY;
								m_camera.m_target_chara_node = ACT_NODE.HARA;

								m_ui.m_target_node = ACT_NODE.HARA;
							}
						}
				}
			}

			// ボス選択
			for(int idx = 0 ; idx < 5 ; idx++){
				CActEnemyBoss tgt_enemy;
				tgt_enemy = m_boss[idx];
				if( tgt_enemy != null && tgt_enemy.IsCalc_live() && m_next_in_flag[ActDef.m_self_id] && !m_boss[idx].m_no_target_flag){
					ActEnemyBossData b_data;
					b_data = ActLoadData.GetActEnemyBossData((ACT_ENB_JOB)m_boss[idx].m_job);
					// Each boss is tested at every target node listed in its data, skipping NONE
					// entries; the winning node is stored for both the camera and the UI.
					for(int node_idx = 0 ; node_idx < CActCharaBase.ACT_TARGET_NODE_MAX ; node_idx++){
						ACT_NODE node_id = b_data.target_node[node_idx];
						if(node_id != ACT_NODE.NONE){
							Vector3 chara_pos = Camera.main.WorldToScreenPoint(tgt_enemy.GetNodePos(node_id));
							float dx = chara_pos.x - tap_screen_pos.x;
							float dy = chara_pos.y - tap_screen_pos.y;
							float dz = chara_pos.z - m_camera.m_data.dist;

							float d = dx*dx+dy*dy;
							float tmp_r = CTLPRM.TGT_BASE_RADIUS + CTLPRM.TGT_ADD_RADIUS_RATE * chara_pos.z;
							if(tmp_r < CTLPRM.TGT_MIN_RADIUS) tmp_r = CTLPRM.TGT_MIN_RADIUS;
							float R2 = tmp_r*tmp_r;
							if(d < R2)
							{
								float d2 = d+dz*dz*CTLPRM.TGT_Z_EVAL;	// 距離に応じた補正を加える
								if(m_camera.m_target_chara == null || d_min > d2){
									d_min = d2;
									m_camera.m_target_chara = tgt_enemy;
									m_camera.m_target_chara_idx = idx;
									m_camera.m_target_chara_type = ACT_CHARA_TYPE.ENEMY_BOSS;
									m_camera.m_target_chara_node = b_data.target_node[node_idx];

									m_ui.m_target_node = b_data.target_node[node_idx];
								}
							}
						}
					}
				}
			}

			if(m_camera.m_target_chara != null){
				if(m_camera.m_target_chara_type == ACT_CHARA_TYPE.ENEMY || m_camera.m_target_chara_type == ACT_CHARA_TYPE.ENEMY_BOSS){
					// An enemy or boss target is remembered as the self player's last enemy.
					m_player[ActDef.m_self_id].m_last_en_idx = m_camera.m_target_chara_idx;
					m_player[ActDef.m_self_id].m_last_ch_type = m_camera.m_target_chara_type;
					ret_val = true;
				} else if(m_camera.m_target_chara_type == ACT_CHARA_TYPE.PLAYER){	// プレイヤーをターゲットにしたらターゲットを変えないようにする
					// A player target clears the last enemy so it is not reused later.
					m_player[ActDef.m_self_id].m_last_en_idx = -1;
					m_player[ActDef.m_self_id].m_last_ch_type = ACT_CHARA_TYPE.NONE;
					ret_val = true;
				}

				// The camera switches to next_id unless it is already in TARGET_LOCK,
				// TARGET_KOTEI, MOTION or TARGET.
				if(m_camera.m_tgt_data.type != ACT_CAMERA_TYPE.TARGET_LOCK && m_camera.m_tgt_data.type != ACT_CAMERA_TYPE.TARGET_KOTEI && m_camera.m_tgt_data.type != ACT_CAMERA_TYPE.MOTION)
				{
					if(m_camera.m_tgt_data.type != ACT_CAMERA_TYPE.TARGET){	// ターゲットカメラプレイ中でなければ
						m_camera.SetForceCamera(m_camera.m_tgt_data.next_id ,Vector3.zero,0);
					}
				}

			} else {
				// ターゲットなし
				m_camera.m_target_chara = tgt_chara;
				m_camera.m_target_chara_type = tgt_type;
				m_camera.m_target_chara_idx = tgt_idx;
			}

		return ret_val;
	}


	//----------------------------------------------------------------------
	// ターゲットリセット
	//----------------------------------------------------------------------
	public static void ResetTarget(){
		// Clears the camera target in the same way TapScreen does at its start, with no restore.
		m_camera.m_target_chara = null;
		m_camera.m_target_chara_type = ACT_CHARA_TYPE.NONE;
		m_camera.m_target_chara_idx = -1;
	}

	//----------------------------------------------------------------------
	// カメラ後ろ
	//----------------------------------------------------------------------
	public static void SetCameraFront(){
		// The camera is aligned to the self player's rot_y, except under TARGET_LOCK or
		// TARGET_KOTEI.
		if(m_camera.m_tgt_data.type != ACT_CAMERA_TYPE.TARGET_LOCK && m_camera.m_tgt_data.type != ACT_CAMERA_TYPE.TARGET_KOTEI)
		{
			m_camera.SetForceAngleCameraPos(m_player[ActDef.m_self_id].m_rot_y);
		}
	}
}
