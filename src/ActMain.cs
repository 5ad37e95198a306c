/*
 * Runs the action scene as a static mode machine. Start fills the load parameters, directly or for
 * a tutorial, then Create allocates the per-player arrays and Init resets all state and enters
 * SYNC_INIT. Each Update, Exec dispatches on m_mode to one Exec_ method, and ChangeMode sets the
 * mode, runs the matching Init_ method and zeroes the mode counter and timer. The modes run from
 * player sync through scene and stage loading and a second sync, then fade-in, an optional boss
 * intro and stage start, into PLAY. Exec and LateExec gate events, action and time updates by
 * comparing m_mode against the enum's order, so that order must be kept. The dialog helpers tie
 * window state and the back-key handler to m_ui's dialog open and close.
 */
using System;
using UnityEngine;
using System.Runtime.InteropServices;

public partial class ActMain : MonoBehaviour
{
	public static ActDebugParam	DBGPRM		= null;
	public static ActControlParam	CTLPRM		= null;

	public	static	ActUIControllerScript		ActUI;

	/// <summary>
	/// Scene UI wrapper, rebuilt in Start; its Create runs in Exec_LOAD once the load coroutine
	/// reports done.
	/// </summary>
	public	static	CActMainUI					m_ui;

	public static CActPlayer[]		m_player	= null;
	public static CActEnemy[]		m_enemy		= null;
	public static CActEnemyBoss[]	m_boss		= null;

	public static ActCamera			m_camera	= null;

	public static CActStage			m_stage		= null;
	public static ActStageSet		m_stage_set;
	protected static ActStageDoorSet m_stage_door_set;

	protected static float			m_bgm_volume_timer;
	protected static float			m_bgm_volume;

	public static ACT_WND_STATE		m_wnd_state;

	public static ACT_MODE			m_mode;

	private static ACT_EN_AI			m_enemy_ai_set = ACT_EN_AI.NONE;

	/// <summary>
	/// One counter slot per appearance sound; Create sizes it to 30 and Init clears all 30 slots.
	/// </summary>
	public static int[]				m_shutugen_se;

	public static bool				m_abort_end;

	/// <summary>
	/// Set in Init_INIT before the fade-in and cleared, along with every per-player entry, in
	/// Exec_STAGE_START, so movement stays locked until play begins.
	/// </summary>
	private static bool				m_force_move_lock	= false;
	private static bool[]			m_force_move_lock_pl;

	/// <summary>
	/// Number of Exec calls since the last ChangeMode; ChangeMode zeroes it after running the
	/// mode's Init_ method.
	/// </summary>
	public static int				m_mode_counter		= 0;

	/// <summary>
	/// 60*60 = 3600 in the units of whatever timer it is compared with.
	/// </summary>
	protected const float		FLOOR_CLEAR_TIME	= 60.0f*60.0f;
	/// <summary>
	/// 2*60 = 120.
	/// </summary>
	protected const float		RAID_FLOOR_TIME		= 2.0f*60.0f;

	protected const float		ACT_FORCE_NEXT_TIME	= 10.0f;

	/// <summary>
	/// Sum of Time.deltaTime since the last ChangeMode; Exec adds to it after dispatching, so a
	/// mode entered this frame reads deltaTime on its first Exec.
	/// </summary>
	private static float		m_mode_timer = 0.0f;

	private static bool		m_start_set_flag = false;
	private static bool		m_fade_in_flag = false;

	private static float		m_next_in_fade_time = 0.0f;

	/// <summary>
	/// Per-player flags, all set true by Init and set true again by a white fade in Init_FADE_IN.
	/// </summary>
	public static bool[]		m_next_in_flag;

	private static ACT_NEXT_IN_STATE	m_next_in_state	= ACT_NEXT_IN_STATE.OK;

	/// <summary>
	/// Per-player 0/1 marks, indexed 0 to 3, for who has reported the init and start syncs;
	/// Exec_SYNC_START clears both arrays once every needed player is in.
	/// </summary>
	private static int[] m_sync_init_ok;
	private static int[] m_sync_start_ok;
	public static int[] m_game_over;
	public static int[] m_setudan_end;
	private static int[] m_continue_wait;
	public static int[] m_exit_flag;

	private static ACT_CLEAR_TYPE		m_clear_type	= ACT_CLEAR_TYPE.NONE;
	public static bool					m_dummy_event	= false;	// for debug
	private static bool					m_white_fade	= false;
	private static float				m_force_next_timer	= 0.0f;

	private static bool					m_load_ready	= false;
	private static bool					m_load_ok		= false;
	private static bool					m_load_stage_ready	= false;
	private static bool					m_load_stage_ok		= false;

	public static bool					m_sim_param_ok	= false;
	
	/// <summary>
	/// Refreshed every Exec except while m_boss_dead_muteki is set, which holds the clock at its
	/// last value.
	/// </summary>
	public static System.DateTime		m_now_time;

	public static ACT_TIME_STATE		m_time_state;
	public static float					m_time_draw_timer	= 0.0f;

	public static bool					m_debug_camera_tgt_en;

	public static bool					m_error_ok_flag	= false;
	public static ACT_MODE				m_error_mode;

	public static bool					m_kaisou_plus	= false;	// ダンジョン周回状態

	public static bool					m_boss_dead_muteki	= false;	// 最終キッキング完了後の無敵時間中

	public static bool					m_raid_leave;

	private static bool					m_revival_yoyaku	= false;	// 復活予約

	public static bool					m_is_raid_boss	= false;	// 現在進行中の敵がレイドボスの場合

	private static Vector3				posErrorDialog;
	private static System.Action		delegateBackKey;



	/// <summary>
	/// Changes window state and takes over the back key only when m_ui exists and accepted the
	/// open; otherwise it returns false and leaves state untouched.
	/// </summary>
	public static bool OpenDialog(ACT_WINDOW_TYPE _window_type, ACT_WND_STATE _window_state, int _index_player, CActMainUI.OnCloseDialog _delegate_close)
	{
		if(m_ui != null
		&& m_ui.OpenDialog(_window_type, _index_player, _delegate_close)){
			ChangeWndState(_window_state);
			BackKeyChangeDelegate(CloseDialog);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Resets window state and the back-key handler first, then hands the given callback to m_ui's
	/// close, even when m_ui is null and nothing is closed.
	/// </summary>
	public static void CloseDialog(CActMainUI.OnCloseDialog _delegate_invalid_close)
	{
		OnCloseDialog();

		if(m_ui != null){
			m_ui.CloseDialog(_delegate_invalid_close);
		}
	}

	public static void CloseDialog()
	{
		// Passes OnCloseDialog itself as the callback, so the plain close ends in the NONE window
		// state.
		CloseDialog(OnCloseDialog);
	}

	protected static void OnCloseDialog()
	{
		ChangeWndState(ACT_WND_STATE.NONE);
		BackKeyChangeDelegate(null);
	}

	/// <summary>
	/// Closes any open dialog and the self revive button first, then picks REVIVE_A when the own
	/// player's sortie count is above zero and REVIVE_B when it is zero or less.
	/// </summary>
	public static bool OpenDialogMyRevival()
	{
		CloseDialog();
		ActMain.m_ui.CloseReviveButton(0);

		ACT_WINDOW_TYPE _window_type;
		ACT_WND_STATE _window_state;

		if(ActDef.act_sim_data.shutugeki[ActDef.m_self_id] > 0){
			_window_type = ACT_WINDOW_TYPE.REVIVE_A;
			_window_state = ACT_WND_STATE.REVIVE_A;
		}else{
			_window_type = ACT_WINDOW_TYPE.REVIVE_B;
			_window_state = ACT_WND_STATE.REVIVE_B;
		}
		return OpenDialog(_window_type, _window_state, ActDef.m_self_id, OnCloseDialogMyRevivalWait);
	}
	/// <summary>
	/// Close callback for the revive dialogs: moves to REVIVE_WAIT, shows the revive button again
	/// only if the own player's continue-wait flag is nonzero, and re-enables touch on the
	/// resurrection button.
	/// </summary>
	protected static void OnCloseDialogMyRevivalWait()
	{
		ChangeWndState(ACT_WND_STATE.REVIVE_WAIT);
		if(ActMain.m_continue_wait[ActDef.m_self_id] != 0){
			ActMain.m_ui.SetReviveButton(0);
		}
		ActMain.m_ui.SetTouchFlagResurrectionButton(true);
	}

	/// <summary>
	/// Sends at most one request: while a resurrection request is already recorded in the sim data,
	/// the dialog still closes but nothing new is set or sent.
	/// </summary>
	public static void CloseDialogMyRevivalTry()
	{
		CloseDialog(OnCloseDialogMyRevivalWait);

		if(ActDef.act_sim_data.res_resurrection == ACT_RES_RESURRECTION.NONE){
			ActDef.act_sim_data.res_resurrection = ACT_RES_RESURRECTION.MYSELF_REQ;
			ActDef.act_sim_data.res_resurrection_idx = ActDef.m_self_id;

			// In no-server mode the request stays local in act_sim_data; otherwise the server gets
			// the own player's world and user ids.
			if(!ActDef.act_load_param.no_server_mode){
				int _world_id = ActDef.act_load_param.player[ActDef.m_self_id].world_id;
				int _user_id  = ActDef.act_load_param.player[ActDef.m_self_id].user_id;
				NetActMng.SetResurrection(_world_id, _user_id, 1);
			}
		}
	}
	/// <summary>
	/// Declines continuing for the own player and leaves the window in NO_TOUCH.
	/// </summary>
	public static void CloseDialogMySecede()
	{
		CloseDialog(OnCloseDialogMyRevivalWait);

		SetContinueNo(ActDef.m_self_id);

		ChangeWndState(ACT_WND_STATE.NO_TOUCH);
	}



	/// <summary>
	/// Entry point for the scene; it must fill the load parameters before Create and Init, because
	/// Init copies each player's sortie and revival counts from them.
	/// </summary>
	void Start()
	{
		DBGPRM =  GetComponent<ActDebugParam>();
		CTLPRM =  GetComponent<ActControlParam>();

		// A sound-off load parameter forces both debug mute switches on.
		if(ActDef.act_load_param.is_sound_off){
			DBGPRM.SOUND_SE_OFF = true;
			DBGPRM.SOUND_BGM_OFF = true;
		}

		ActUI = null;

		m_ui = new CActMainUI();

		m_player	= null;
		m_enemy	= null;
		m_boss	= null;

		m_stage	= null;

		m_wnd_state = ACT_WND_STATE.NONE;

		// The error dialog's old position is kept in posErrorDialog, and the main camera is parked
		// far below the scene until the action camera takes over.
		QuitManager.ForceTopSceneRequest();
		posErrorDialog = ErrorDialog.GetLocalPosition();
		ErrorDialog.SetLocalPosition(new Vector3(0.0f, 3000.0f, 5.0f));		// Slider用GameObject「InPlayerInfo」用
		Camera.main.transform.position = new Vector3(0.0f, -30000.0f, 0.0f);

		// Assumes an object named ActStageSet is present in the scene; Find returning null would
		// throw here.
		GameObject _work_obj = GameObject.Find("ActStageSet");
		m_stage_set = _work_obj.GetComponent(typeof(ActStageSet)) as ActStageSet;

		// Stays true for a normal launch and is set false only on the direct-launch path below.
		m_sim_param_ok = true;

		ActDef.act_load_param.no_server_mode = false;
		if(!ActDef.act_load_param_set_flag){	// no_server_mode でのシュミレータアクション直接起動
			ActDef.act_load_param.no_server_mode = true;
			m_sim_param_ok = false;

			ActDef.act_load_param_set_flag = true;

			ActDef.act_load_param.player_count = 0;
			ActDef.act_load_param.start_time = System.DateTime.Now;
			// Walks slots 3 down to 0; each slot with a test level counts as a player and gets its
			// level data, only slot 0 is non-ghost, and an empty slot gets flag 0 and job id 0.
			// Example: test levels in slots 0 and 2 give player_count 2, with slot 2 a ghost.
			for(int i = 3; i >= 0; i--){
				ActLoadParamPlayer act_load_param_player = ActDef.act_load_param.player[i];
				if(act_load_param_player.test_level != ACT_PLAYER_LEVEL.NONE){
					ActDef.act_load_param.player_count++;
					ActDef.act_load_param.player_flag[i] = 1;
					act_load_param_player.ghost = (i != 0);
					act_load_param_player.user_name = "プレイヤー" + i;

					ActLoadData.GetActPlayerLvData(ref act_load_param_player, act_load_param_player.test_level);
				}else{
					ActDef.act_load_param.player_flag[i] = 0;
					act_load_param_player.actplay_job_id = 0;
				}
			}
		}

		// Both tutorial modes run with no server, and every slot with a job gets -1 in all 7 skill
		// item counts.
		if(ActDef.act_load_param.tutrial_mode == ACT_TUTRIAL_MODE.JOB
		|| ActDef.act_load_param.tutrial_mode == ACT_TUTRIAL_MODE.KING){
			ActDef.act_load_param.no_server_mode = true;
			for(int i = 0 ; i < 4 ; i++){
				if(ActDef.act_load_param.player[i].actplay_job_id != 0){
					for(int j = 0 ; j < 7 ; j++){
						ActDef.act_load_param.player[i].skill_item_count[j] = -1;
					}
				}
			}
			ActDef.act_load_param.start_time = System.DateTime.Now;
		}

		PerformanceChecker.PrintMemoryPerformance("ACTION START ");

		Create();
		Init();
	}

	/// <summary>
	/// Logic runs before Draw each frame; Draw is empty.
	/// </summary>
	void Update()
	{
		Exec();

		Draw();
	}

	void LateUpdate()
	{
		LateExec();
	}

	static void Create()
	{
		// Switches the economy setting on for action, sets the frame rate from the control
		// parameters, and creates the event manager before the arrays the sync and receive methods
		// index.
		EconomyMode.onAction(true);

		Application.targetFrameRate = CTLPRM.FRAME_RATE;

		CActEventMgr.Create();

		m_sync_init_ok		= new int[4];
		m_sync_start_ok		= new int[4];
		m_game_over			= new int[4];
		m_setudan_end		= new int[4];
		m_continue_wait		= new int[4];
		m_exit_flag			= new int[4];
		m_next_in_flag		= new bool[4];
		m_shutugen_se		= new int[30]; // 増えたら修正する事
		m_force_move_lock_pl= new bool[4];
	}

	/// <summary>
	/// Puts every per-player flag back to its start value and enters SYNC_INIT through ChangeMode,
	/// so Init_SYNC_INIT runs here rather than on the first frame.
	/// </summary>
	void Init()
	{
		CActEventMgr.Init();

		ActDef.Init();

		for(int i = 0; i < 4; i++){
			ActDef.act_sim_data.shutugeki[i] = ActDef.act_load_param.player[i].shutugeki;
			ActDef.act_sim_data.revival_count[i] = ActDef.act_load_param.player[i].revival;
		}

		m_mode			= ACT_MODE.SYNC_INIT;
		m_mode_counter	= 0;
		m_mode_timer	= 0.0f;
		m_clear_type	= ACT_CLEAR_TYPE.NONE;

		m_start_set_flag= true;

		m_fade_in_flag	= true;

		m_next_in_state	= ACT_NEXT_IN_STATE.OK;
		m_next_in_fade_time = 0.0f;

		m_white_fade		= false;
		m_force_next_timer	= 0.0f;

		m_abort_end			= false;

		m_bgm_volume_timer	= 0.0f;
		m_bgm_volume		= 1.0f;

		m_load_ready		= false;
		m_load_ok			= false;
		m_load_stage_ready	= false;
		m_load_stage_ok		= false;

		m_now_time			= System.DateTime.Now;
		m_time_draw_timer	= 0.0f;

		m_revival_yoyaku	= false;

		m_error_mode		= ACT_MODE.RELEASE;

		m_boss_dead_muteki	= false;

		m_raid_leave		= false;

		m_is_raid_boss		= false;

		for(int i = 0; i < 4; i++){
			m_sync_init_ok[i]	= 0;
			m_sync_start_ok[i]	= 0;
			m_game_over[i]		= 0;
			m_setudan_end[i]	= 0;
			m_continue_wait[i]	= 0;
			m_exit_flag[i]		= 0;
			m_next_in_flag[i]	= true;
			m_force_move_lock_pl[i]	= false;
		}

		for(int i = 0; i < 30; i++){
			m_shutugen_se[i] = 0;
		}

		ChangeMode(m_mode);
	}

	void Exec()
	{
		// Modes not listed, such as NONE, do nothing this frame but still count up the mode
		// counter and timer below.
		switch(m_mode){
		case ACT_MODE.SYNC_INIT:			Exec_SYNC_INIT();		break;
		case ACT_MODE.LOAD_SCENE_TBL_DATA:	Exec_LOAD_SCENE_TBL_DATA();		break;
		case ACT_MODE.LOAD_SCENE_2D:		Exec_LOAD_SCENE_2D();		break;
		case ACT_MODE.LOAD:					Exec_LOAD();			break;
		case ACT_MODE.LOAD_STAGE:			Exec_LOAD_STAGE();		break;
		case ACT_MODE.SYNC_START:			Exec_SYNC_START();		break;
		case ACT_MODE.INIT:					Exec_INIT();			break;
		case ACT_MODE.FADE_IN:				Exec_FADE_IN();			break;
		case ACT_MODE.BOSS_IN:				Exec_BOSS_IN();			break;

		case ACT_MODE.STAGE_START:			Exec_STAGE_START();		break;

		case ACT_MODE.PLAY:					Exec_PLAY();			break;
		case ACT_MODE.DOOR_OPEN_OUT:		Exec_DOOR_OPEN_OUT();	break;
		case ACT_MODE.DOOR_OPEN_IN:			Exec_DOOR_OPEN_IN();	break;
		case ACT_MODE.DOOR_OPEN_IN_FADE_OUT:Exec_DOOR_OPEN_IN_FADE_OUT();	break;
		case ACT_MODE.DOOR_OPEN_IN_CAMERA:	Exec_DOOR_OPEN_IN_CAMERA();	break;

		case ACT_MODE.RELEASE_STAGE:		Exec_RELEASE_STAGE(); break;

		case ACT_MODE.TOWER_CLEAR_WAIT:		Exec_TOWER_CLEAR_WAIT();	break;

		case ACT_MODE.FADE_OUT:				Exec_FADE_OUT();		break;

		case ACT_MODE.STAGE_FADE_OUT:		Exec_STAGE_FADE_OUT();	break;
		case ACT_MODE.RELEASE:				Exec_RELEASE();			break;
		case ACT_MODE.GAME_OVER_WAIT:		Exec_GAME_OVER_WAIT();	break;

		case ACT_MODE.ERROR:				Exec_ERROR();			break;
		default:
			break;
		}

		m_mode_counter++;
		m_mode_timer += Time.deltaTime;

		if(!m_boss_dead_muteki){
			m_now_time = System.DateTime.Now;
		}

		// These gates rely on the ACT_MODE declaration order: events run up to STAGE_FADE_OUT,
		// action runs from FADE_IN to STAGE_FADE_OUT, and the time state runs only from FADE_IN to
		// DOOR_OPEN_IN_CAMERA.
		if(m_mode <= ACT_MODE.STAGE_FADE_OUT){
			CActEventMgr.Exec();
		}

		if(ACT_MODE.FADE_IN <= m_mode && m_mode <= ACT_MODE.STAGE_FADE_OUT){
			ExecAction();
		}
		if(ACT_MODE.FADE_IN <= m_mode && m_mode <= ACT_MODE.DOOR_OPEN_IN_CAMERA){
			ExecTimeState();
		}

		ExecBgm();

		// A network abort is handled once, and never while already in RELEASE. Inside FADE_IN up
		// to just before STAGE_FADE_OUT, the fade is cleared and the error mode then leads to
		// FADE_OUT; in any other mode it leads to RELEASE.
		if(!ActDef.act_load_param.no_server_mode){
			bool _abort = NetActMng.IsAbort();
			if(_abort && !m_abort_end && m_mode != ACT_MODE.RELEASE){
				m_abort_end = true;
				m_error_ok_flag = false;
				if(ACT_MODE.FADE_IN <= m_mode && m_mode < ACT_MODE.STAGE_FADE_OUT){
					FadeManager.SetClear();
					m_error_mode = ACT_MODE.FADE_OUT;
				}else{
					m_error_mode = ACT_MODE.RELEASE;
				}

				ChangeMode(ACT_MODE.ERROR);
			}
		}
	}

	void LateExec()
	{
		if(m_mode >= ACT_MODE.FADE_IN && m_mode <= ACT_MODE.STAGE_FADE_OUT){
			LateExecAction();
		}
	}

	void Draw()
	{
	}


	 /// <summary>
	 /// The mode is set before its Init_ method runs, so an Init_ method may call ChangeMode again,
	 /// as Init_INIT does; the counter and timer are zeroed after the nested calls return.
	 /// </summary>
	 static void ChangeMode(ACT_MODE next_mode)
	{
		m_mode = next_mode;

		switch(m_mode){
		case ACT_MODE.SYNC_INIT:			Init_SYNC_INIT();		break;
		case ACT_MODE.LOAD_SCENE_TBL_DATA:	Init_LOAD_SCENE_TBL_DATA();		break;
		case ACT_MODE.LOAD_SCENE_2D:		Init_LOAD_SCENE_2D();		break;
		case ACT_MODE.LOAD:					Init_LOAD();			break;
		case ACT_MODE.LOAD_STAGE:			Init_LOAD_STAGE();		break;
		case ACT_MODE.SYNC_START:			Init_SYNC_START();		break;
		case ACT_MODE.INIT:					Init_INIT();			break;
		case ACT_MODE.FADE_IN:				Init_FADE_IN();			break;
		case ACT_MODE.BOSS_IN:				Init_BOSS_IN();			break;

		case ACT_MODE.STAGE_START:			Init_STAGE_START();		break;

		case ACT_MODE.PLAY:					Init_PLAY();			break;
		case ACT_MODE.DOOR_OPEN_OUT:		Init_DOOR_OPEN_OUT();	break;
		case ACT_MODE.DOOR_OPEN_IN:			Init_DOOR_OPEN_IN();	break;
		case ACT_MODE.DOOR_OPEN_IN_FADE_OUT:Init_DOOR_OPEN_IN_FADE_OUT();	break;
		case ACT_MODE.DOOR_OPEN_IN_CAMERA:	Init_DOOR_OPEN_IN_CAMERA();	break;

		case ACT_MODE.RELEASE_STAGE:		Init_RELEASE_STAGE(); break;


		case ACT_MODE.TOWER_CLEAR_WAIT:		Init_TOWER_CLEAR_WAIT();	break;

		case ACT_MODE.FADE_OUT:				Init_FADE_OUT();		break;
		case ACT_MODE.STAGE_FADE_OUT:		Init_STAGE_FADE_OUT();	break;
		case ACT_MODE.RELEASE:				Init_RELEASE();			break;
		case ACT_MODE.GAME_OVER_WAIT:		Init_GAME_OVER_WAIT();	break;

		case ACT_MODE.ERROR:				Init_ERROR();			break;
		default:
			break;
		}
		m_mode_counter	= 0;
		m_mode_timer	= 0.0f;
	}




	static void Init_NONE()
	{
	}

	static void Exec_NONE()
	{
	}

#region Function of SYNC_INIT

	/// <summary>
	/// Records the own slot locally before pushing, so this player never waits on its own echo. The
	/// dummy-event debug flag then relabels the outgoing event as player 1 after that local record.
	/// </summary>
	static void Init_SYNC_INIT()
	{
		int size;
		IntPtr ptr;

		ActEventBase base_event = new ActEventBase();
		base_event.id = ACT_EVENT.SYNC_INIT;
		base_event.flag = ACT_EVENT_FLAG.SEND;
		base_event.send_player_id = ActDef.m_self_id;

		// The unmanaged buffer is sized from the event manager's table by event id and freed right
		// after PushEvent, so it is only valid during that call.
		size = CActEventMgr.s_act_event_size_tbl[(int)base_event.id];
		ptr = Marshal.AllocHGlobal(size);

		ActEvent_SYNC_INIT event_struct = new ActEvent_SYNC_INIT();

		event_struct.player_idx = ActDef.m_self_id;
		event_struct.act_job_id	= ActDef.act_load_param.player[ActDef.m_self_id].actplay_job_id;

		RecvSyncInitData(event_struct);


		if(m_dummy_event){
			base_event.send_player_id = 1;
			event_struct.player_idx = 1;
		}

		Marshal.StructureToPtr(event_struct, ptr, false);

		CActEventMgr.PushEvent(base_event, ptr);

		if(IntPtr.Zero != ptr){
			Marshal.FreeHGlobal(ptr);
		}
	}
	public static void RecvSyncInitData(ActEvent_SYNC_INIT data)
	{
		ActDef.act_load_param.player[data.player_idx].actplay_job_id	= data.act_job_id;
		m_sync_init_ok[data.player_idx] = 1;
	}

	/// <summary>
	/// Scans slots 3 down to 0 and stops at the first player still needed: present, not game over,
	/// not exited, not yet synced, connected and not a ghost. The index falls below zero only when
	/// no such player exists. Example: slot 0 synced and slot 1 a ghost gives i = -1, so loading
	/// begins.
	/// </summary>
	static void Exec_SYNC_INIT()
	{
		bool[]  is_player_disconnectring = GetPlayerDisconnectList();

		int i;
		for(i = 3; i >= 0; i--){
			if(ActDef.act_load_param.player_flag[i] != 0
			&& m_game_over[i] == 0
			&& m_exit_flag[i] == 0
			&& m_sync_init_ok[i] == 0
			&& !is_player_disconnectring[i]
			&& !ActDef.act_load_param.player[i].ghost
			){
				break;
			}
		}
		if(i < 0){
			ChangeMode(ACT_MODE.LOAD_SCENE_TBL_DATA);
		}
	}

#endregion


#region Function of LOAD_SCENE_TBL_DATA
	static void Init_LOAD_SCENE_TBL_DATA()
	{
		// ACTIONのみ統一

		PerformanceChecker.PrintMemoryPerformance ("==== MEMORY LOAD TBL == ");
		ProfilerScript.GetInstance(0).Print();

	}

	/// <summary>
	/// Holds until Unity reports no level loading, then advances on the first frame it is clear.
	/// </summary>
	void Exec_LOAD_SCENE_TBL_DATA()
	{
		if(Application.isLoadingLevel){
			// 待機
		}else{
			ChangeMode(ACT_MODE.LOAD_SCENE_2D);	/// 次へ移る
		}
	}
#endregion




#region Function of LOAD_SCENE_2D
	static void Init_LOAD_SCENE_2D()
	{
		// ACTIONのみ統一

		PerformanceChecker.PrintMemoryPerformance ("==== MEMORY LOAD 2D == ");
		ProfilerScript.GetInstance(0).Print();

		// Finds the UI controller anywhere under the instantiated prefab; if the prefab fails to
		// load, ActUI stays null, which Init_INIT checks.
		GameObject _obj = ResourceManager.Load("Action/ActMainUI") as GameObject;
		if(_obj != null){
			GameObject _obj_inst = Instantiate(_obj) as GameObject;
			ActUI = _obj_inst.GetComponentInChildren<ActUIControllerScript>();

			_obj = null;
		}

		if(ActDef.act_load_param.tutrial_mode == ACT_TUTRIAL_MODE.JOB
		|| ActDef.act_load_param.tutrial_mode == ACT_TUTRIAL_MODE.KING){
			_obj = ResourceManager.Load("Action/ActTutorialFukidashi") as GameObject;
			if(_obj != null){
				Instantiate(_obj);
			}
			_obj = null;
		}
	}

	void Exec_LOAD_SCENE_2D()
	{
		if(Application.isLoadingLevel){
			// 待機
		}else{
			PerformanceChecker.PrintMemoryPerformance ("==== MEMORY LOAD 2D_END == ");
			ProfilerScript.GetInstance(0).Print();

			// The loading indicator started here keeps running until Init_INIT stops it.
			ChangeMode(ACT_MODE.LOAD);	/// 次へ移る
			IndicatorView.Start();
		}
	}
#endregion




#region Function of LOAD
	static void Init_LOAD()
	{
	}

	/// <summary>
	/// m_load_ready is cleared only in Init, so the load coroutine starts once per scene; the mode
	/// then polls m_load_ok each frame.
	/// </summary>
	void Exec_LOAD()
	{
		if(!m_load_ready){
			m_load_ready = true;
			StartCoroutine(LoadCoroutine());
		}

		if(m_load_ok){
			PerformanceChecker.PrintMemoryPerformance ("==== MEMORY LOAD 2D_CREATE_ST == ");
			ProfilerScript.GetInstance(0).Print();

			m_ui.Create();

			PerformanceChecker.PrintMemoryPerformance ("==== MEMORY LOAD 2D_CREATE_ED == ");
			ProfilerScript.GetInstance(0).Print();

			ChangeMode(ACT_MODE.LOAD_STAGE);	/// 次へ移る
		}
	}
#endregion




#region LOAD_STAGE

	/// <summary>
	/// Clears the stage-load flags on every entry, unlike the flags used in the LOAD mode, so each
	/// entry into this mode starts a new stage coroutine after all effects are ended.
	/// </summary>
	static void Init_LOAD_STAGE()
	{
		CEffectManager.EndEffectAll();

		m_load_stage_ready = false;
		m_load_stage_ok = false;
	}

	void Exec_LOAD_STAGE()
	{
		if(!m_load_stage_ready){
			m_load_stage_ready = true;
			StartCoroutine(LoadStageCoroutine());
		}

		if(m_load_stage_ok){
			ChangeMode(ACT_MODE.SYNC_START);	/// 次へ移る
		}
	}

#endregion


#region Function of SYNC_START

	/// <summary>
	/// Mirrors Init_SYNC_INIT for the start sync, but takes the sender index from
	/// act_load_param.self_id.
	/// </summary>
	static void Init_SYNC_START()
	{
		int size;
		IntPtr ptr;

		ActEventBase base_event = new ActEventBase();
		base_event.id = ACT_EVENT.SYNC_START;
		base_event.flag = ACT_EVENT_FLAG.SEND;
		base_event.send_player_id = ActDef.act_load_param.self_id;

		size = CActEventMgr.s_act_event_size_tbl[(int)base_event.id];
		ptr = Marshal.AllocHGlobal(size);

		ActEvent_SYNC_START event_struct = new ActEvent_SYNC_START();

		event_struct.player_idx = ActDef.act_load_param.self_id;

		RecvSyncStartData(event_struct);

		if(m_dummy_event){
			base_event.send_player_id = 1;
			event_struct.player_idx = 1;
		}

		Marshal.StructureToPtr(event_struct, ptr, false);

		CActEventMgr.PushEvent(base_event, ptr);

		if(IntPtr.Zero != ptr){
			Marshal.FreeHGlobal(ptr);
		}
	}
	public static void RecvSyncStartData(ActEvent_SYNC_START data)
	{
		m_sync_start_ok[data.player_idx] = 1;
	}

	/// <summary>
	/// Same scan as Exec_SYNC_INIT, using the start marks; once no player is pending, both sync
	/// arrays are zeroed so a later sync round starts empty.
	/// </summary>
	static void Exec_SYNC_START()
	{
		bool[]  is_player_disconnectring = GetPlayerDisconnectList();

		int i;
		for(i = 3; i >= 0; i--){
			if(ActDef.act_load_param.player_flag[i] != 0
			&& m_game_over[i] == 0
			&& m_exit_flag[i] == 0
			&& m_sync_start_ok[i] == 0
			&& !is_player_disconnectring[i]
			&& !ActDef.act_load_param.player[i].ghost
			){
				break;
			}
		}
		if(i < 0){
			for(i = 3; i >= 0; i--){
				m_sync_init_ok[i]	= 0;
				m_sync_start_ok[i]	= 0;
			}

			ChangeMode(ACT_MODE.INIT);	/// 次へ移る
		}
	}

#endregion




#region Function of INIT

	/// <summary>
	/// Unlocks UI input if the UI and its manager exist, stops the loading indicator, and sets up
	/// the action before locking movement and touch. It then enters FADE_IN directly, so INIT
	/// itself never runs an Exec.
	/// </summary>
	static void Init_INIT()
	{
		if(ActUI != null){
			if(ActUI.m_UIManager != null){
				ActUI.m_UIManager.UnlockInput();
			}
		}

		IndicatorView.Stop();

		InitAction();

		m_force_move_lock = true;

		ChangeWndState(ACT_WND_STATE.NO_TOUCH);

		ChangeMode(ACT_MODE.FADE_IN);	/// 次へ移る

		ProfilerScript.GetInstance(0).Print();
	}
	static void Exec_INIT()
	{
	}

#endregion


#region Function of FADE_IN

	static void Init_FADE_IN()
	{
		// m_fade_in_flag is set only by Init and cleared here, so the camera and fade setup runs
		// on the first FADE_IN only.
		if(m_fade_in_flag){
			m_start_set_flag = false;
			m_fade_in_flag = false;

			// The current floor index m_kaisou selects the stage id from the tower data; that
			// stage gives the camera id, target offset and angle. The camera is then turned to the
			// own player's rotation and stepped once.
			ActTowerData tower_data = ActLoadData.GetActTowerData(m_stage_set.GetTowerID());
			ActStageData kaisou_data = ActLoadData.GetActStageData(tower_data.stage_id[m_stage_set.m_kaisou]);

			Vector3 cam_tgt_ofs = Vector3.zero;
			cam_tgt_ofs.Set(kaisou_data.cam_ofs_x, kaisou_data.cam_ofs_y, kaisou_data.cam_ofs_z);
			m_camera.SetForceCamera(kaisou_data.camera, cam_tgt_ofs, kaisou_data.cam_ofs_ang);
			m_camera.m_add_ang_y = m_player[ActDef.m_self_id].m_rot_y;
			m_camera.SetForceAngleCameraPos(m_camera.m_add_ang_y);
			m_camera.Exec(1);

			ActCameraData camera_data_work = ActLoadData.GetActCameraData(kaisou_data.camera);
			ActCameraData camera_data_next_work = ActLoadData.GetActCameraData(camera_data_work.next_id);

			// When the camera after this one is a target-lock type and boss 0 exists, both the
			// locked and the current camera targets become boss 0 at its first target node, and
			// the own player's last target is set to match.
			if(camera_data_next_work.type == ACT_CAMERA_TYPE.TARGET_LOCK && m_boss[0] != null){
				ActEnemyBossData boss_data_work = ActLoadData.GetActEnemyBossData((ACT_ENB_JOB)m_boss[0].m_job);

				m_camera.m_target_chara_type_lock	= ACT_CHARA_TYPE.ENEMY_BOSS;
				m_camera.m_target_chara_idx_lock	= 0;
				m_camera.m_target_chara_lock		= (CActCharaBase)(m_boss[0]);
				m_camera.m_target_chara_type		= ACT_CHARA_TYPE.ENEMY_BOSS;
				m_camera.m_target_chara_idx			= 0;
				m_camera.m_target_chara				= (CActCharaBase)(m_boss[0]);
				m_camera.m_target_chara_node		= boss_data_work.target_node[0];

				m_player[ActDef.m_self_id].m_last_ch_type	= ACT_CHARA_TYPE.ENEMY_BOSS;
				m_player[ActDef.m_self_id].m_last_en_idx	= 0;
			}

			// Both branches fade in from black over 0.2; only a pending white fade also clears its
			// flag and marks every player's next-in flag.
			if(m_white_fade){
				FadeManager.SetBlack();
				FadeManager.BlackIn(0.2f);
				m_white_fade = false;

				for(int i = 0 ; i < 4 ; i++){
					m_next_in_flag[i]		= true;
				}
			}else{
				FadeManager.SetBlack();
				FadeManager.BlackIn(0.2f);
			}

			// A boss intro hides the 2D UI; Init_STAGE_START turns it back on.
			if(kaisou_data.enshutu == ACT_ENSHUTU_CAMERA.BOSS_ARI){
				m_ui.Set2dOff();
			}
		}
	}

	static void Exec_FADE_IN()
	{
		// The timer is zeroed on entry and grows by deltaTime after each Exec, so this holds on
		// the first Exec after entry whenever deltaTime is above zero, and FADE_IN then advances.
		if(m_mode_timer > 0.0f){
			ActTowerData tower_data = ActLoadData.GetActTowerData(m_stage_set.GetTowerID());
			ActStageData kaisou_data = ActLoadData.GetActStageData(tower_data.stage_id[m_stage_set.m_kaisou]);
			if(kaisou_data.enshutu == ACT_ENSHUTU_CAMERA.BOSS_ARI){
				ChangeMode(ACT_MODE.BOSS_IN);
			}else{
				ChangeMode(ACT_MODE.STAGE_START);	/// 次へ移る
			}
		}
	}

#endregion


#region Function of BOSS_IN

	static void Init_BOSS_IN()
	{
		// The door-in object for floor n sits at index n-1, so floor 0 has none; only when the
		// object carries a MonoBehaviour are all mesh renderers under it enabled.
		if(m_stage_set.m_kaisou - 1 < 0){
			// 演出用メッシュ無し
		}else if(m_stage_door_set.m_DoorInObject[m_stage_set.m_kaisou - 1] != null){
			GameObject _work_obj = m_stage_door_set.m_DoorInObject[m_stage_set.m_kaisou - 1];
			MonoBehaviour _monoBehaviour = _work_obj.GetComponent<MonoBehaviour>();
			if(_monoBehaviour){
				MeshRenderer[] meshRenderers = _monoBehaviour.GetComponentsInChildren<MeshRenderer>();// Get Child meshrenderer
				foreach(MeshRenderer _mesh in meshRenderers)
				{
					_mesh.enabled = true;
				}
			}
		}
	}

	static void Exec_BOSS_IN()
	{
		// Advances once the camera's animation is no longer playing.
		if(m_camera.animation.isPlaying == false){
			ChangeMode(ACT_MODE.STAGE_START);	/// 次へ移る
		}
	}

#endregion


#region Function of STAGE_START

	/// <summary>
	/// Turns the camera to the own player's rotation again, plays the battle sign and a start
	/// sound, and lowers the BGM to 0.2 with a 2.0 timer for ExecBgm.
	/// </summary>
	static void Init_STAGE_START()
	{
		m_camera.m_add_ang_y = m_player[ActDef.m_self_id].m_rot_y;
		m_camera.SetForceAngleCameraPos(m_camera.m_add_ang_y);

		// SignAnimationScriptを起動する。
		SignAnimationScript setScript = GameObject.Find("SignBattle").GetComponent<SignAnimationScript>();
		if(setScript){
			setScript.Play();
		}

		ActDef.SOUND_PlaySE_NoPos(ACT_SE_ID.JIN_001);

		m_bgm_volume = 0.2f;
		BGMManager.SetVolume(m_bgm_volume);
		m_bgm_volume_timer = 2.0f;

		// ボス名
		ActTowerData tower_data = ActLoadData.GetActTowerData(m_stage_set.GetTowerID());
		ActStageData stage_data = ActLoadData.GetActStageData(tower_data.stage_id[m_stage_set.m_kaisou]);
		ActPlacementData placement_data = ActLoadData.GetActPlacementData(stage_data.placement_id);

		// The boss window info and UI target node come from the first boss slot's AI data and its
		// job's first target node; a slot with no AI gets the NONE job and node.
		if(placement_data.boss[0].ai_id != ACT_ENB_AI.NONE){
			ActAiEnbData ai_enb_data = ActLoadData.GetActEnemyBossAiData(placement_data.boss[0].ai_id);

			ActEnemyBossData boss_data = ActLoadData.GetActEnemyBossData((ACT_ENB_JOB)ai_enb_data.job_id);

			ActMain.m_ui.SetWindowInfo((ACT_ENB_JOB)ai_enb_data.job_id);

			ActMain.m_ui.m_target_node = boss_data.target_node[0];
		}else{					// ボスが選曲されていない場合の対応
			ActMain.m_ui.SetWindowInfo(ACT_ENB_JOB.NONE);

			ActMain.m_ui.m_target_node = ACT_NODE.NONE;
		}

		ChangeWndState(ACT_WND_STATE.NONE);

		m_ui.Set2dOn();
	}
	/// <summary>
	/// Releases the global and every per-player movement lock, then enters PLAY on the same Exec,
	/// so this mode lasts a single frame.
	/// </summary>
	static void Exec_STAGE_START()
	{
		m_force_move_lock = false;
		for(int i = 0; i < 4; i++){
			m_force_move_lock_pl[i] = false;
		}

		ChangeMode(ACT_MODE.PLAY);	/// 次へ移る
	}
	/// <summary>
	/// Sets the stage's treasure-box and heal-stone flags on entering PLAY.
	/// </summary>
	static void Init_PLAY()
	{
		m_stage.SetFlagTreBox();
		m_stage.SetFlagHealStone();
	}

#endregion

	
}
