/*
 * Runs the action-game lobby as a state machine in m_eScrState. Start shuts down any running
 * NetActMng session, fills default init parameters and, when logged in, asks the server for the
 * player's profile. OnGUI draws the library log and the controls for the current state. Creating
 * or joining a room calls NetActMng.Init, and the wait screens lead to GameInit, where
 * ExecuteActMain fetches the party data and loads the stage scene. Update pumps NetActMng.Exec
 * only after room setup. Finish runs the shutdown wait again, which returns the state to
 * CreateRoom.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class ActLobbyScript : MonoBehaviour
{
	// Use this for initialization
	private IEnumerator Start ()
	{
		// Layout is designed for a width of 960 pixels; a 1920-pixel-wide screen gives a scale of
		// 2.
		this.m_fScale = (float)Screen.width / 960f;
		this.m_cLog = string.Empty;
		this.m_cLogBuf = new byte[4096];
		Application.LoadLevelAdditive("ActLoadData");
		// Nop keeps Update from pumping the library and OnGUI from drawing buttons while an
		// earlier session shuts down.
		this.m_eScrState = ActLobbyScript.ScrState.Nop;
		yield return this.ExecuteWaitForLibNetAct();
		this.m_eScrState = ActLobbyScript.ScrState.CreateRoom;
		// Defaults only. SetupInitParam later overwrites the create and crypt flags, server
		// address, port, stage and, without a login, the job. The profile response overwrites job,
		// id, level and name.
		this.m_InitParam.m_CreateRoom = NetActMng.SPE_BOOL.FALSE;
		this.m_InitParam.m_UseCryptFlag = NetActMng.SPE_BOOL.FALSE;
		this.m_InitParam.m_DebugConsoleFlag = NetActMng.SPE_BOOL.FALSE;
		this.m_InitParam.m_userId = 1;
		this.m_InitParam.m_user_name = "player";
		this.m_InitParam.m_job_id = 0;
		this.m_InitParam.m_level = 0;
		this.m_InitParam.m_distributorSPID = 0U;
		this.m_InitParam.m_lobbySPID = 1073741825U;
		this.m_InitParam.m_lobbyAttr = 0U;
		this.m_InitParam.m_roomSPID = 0U;
		this.m_InitParam.m_roomPasswd = string.Empty;
		this.m_InitParam.m_room_type = 0;
		this.m_InitParam.m_stage_id = 101000;
		this.m_InitParam.m_ServerIP = string.Empty;
		this.m_InitParam.m_ServerPort = 0;
		// A positive ServerComWork.userID gates every server request in this class. The profile
		// reply arrives asynchronously.
		if (ServerComWork.userID > 0) {
			this.RequestActPlay();
		}
		// A non-empty FQDN replaces the inspector address and is copied into the init parameters
		// at the next SetupInitParam.
		if (ServerComWork.stActFqdn.Length != 0) {
			this.m_ServerIP = ServerComWork.stActFqdn;
		}
		yield return null;
		yield break;
	}

	private void OnDestroy()
	{
		// Loaded data is kept when leaving in the Game state and released otherwise.
		if (this.m_eScrState != ActLobbyScript.ScrState.Game) {
			ActLoadData.InstanceRelease();
		}
	}

	// Update is called once per frame
	private void Update ()
	{
		switch (this.m_eScrState) {
		case ActLobbyScript.ScrState.Nop:
		case ActLobbyScript.ScrState.CreateRoom:
			break;
		default:
			NetActMng.Exec();
			break;
		}
		// The whole 4096-byte buffer is decoded each frame and shown in the log panel.
		NetActMng.GetLogString(this.m_cLogBuf, this.m_cLogBuf.Length);
		this.m_cLog = Encoding.UTF8.GetString(this.m_cLogBuf);
	}

	private void ExecuteRecvData()
	{
		byte[] buffer = new byte[256];
		ushort size = 0;
		int result;
		while ((result = NetActMng.RecvData(ref size, buffer, 256)) > 0) {
		}
	}

	private IEnumerator ExecuteWaitForSeconds(float time)
	{
		// Counts down by frame time, so it ends on the first frame where the total elapsed time
		// reaches the given time; a time of zero or less ends at once.
		while (time > 0f) {
			time -= Time.deltaTime;
			yield return null;
		}
		yield break;
	}

	private IEnumerator ExecuteWaitForLibNetAct()
	{
		// Shutdown order is TermRequest, then polling IsTerm once per frame, then TermFinish. The
		// whole sequence is skipped when the library is not booted.
		if (NetActMng.IsBoot()) {
			NetActMng.TermRequest();
			while (!NetActMng.IsTerm()) {
				yield return null;
			}
			NetActMng.TermFinish();
		}
		this.m_eScrState = ActLobbyScript.ScrState.CreateRoom;
		yield break;
	}

	private IEnumerator ExecuteGotoCity()
	{
		CNetworkPrefetch.instance.Prefetch("City");
		SceneManager.LoadLevel("City");
		yield break;
	}

	private IEnumerator ExecuteActMain(float fTime)
	{
		// Cleared first so that only the regulation response requested below can release the wait
		// loop.
		ActDef.act_load_param_set_flag = false;
		if (ServerComWork.userID > 0) {
			this.CreateRequest(this.m_dungeonID);
		}
		if (NetActMng.GetUserNum() <= 0) {
			yield return null;
		}
		if (ServerComWork.userID > 0) {
			this.RequestActPlayRegulation();
		}
		// Waits until the regulation response fills in the party data and sets this flag; with no
		// login none is asked, and the action game starts without load parameters.
		while (ServerComWork.userID > 0 && !ActDef.act_load_param_set_flag) {
			yield return null;
		}
		// m_dungeonID may by now hold the dungeon_id from the regulation response rather than the
		// GUI selection.
		yield return new WaitForSeconds(fTime);
		Resources.UnloadUnusedAssets();
		yield return null;
		ActTowerData actTowerData = ActLoadData.GetActTowerData(this.m_dungeonID);
		ActDef.act_load_param.tower_id = actTowerData.id;
		SceneManager.LoadLevel("ActStgBase");
		yield break;
	}

	/// <summary>
	/// The y value is measured up from the bottom edge. With scale 2 on a 1080-pixel-high screen,
	/// (10,100,150,60) becomes x 20, top 880, width 300, height 120.
	/// </summary>
	private Rect MakeRectBottom(int x, int y, int w, int h)
	{
		return new Rect((float)x * this.m_fScale, (float)Screen.height - (float)y * this.m_fScale, (float)w * this.m_fScale, (float)h * this.m_fScale);
	}

	private void SetupInitParam(bool bCreateRoom)
	{
		this.m_InitParam.m_CreateRoom = ((!bCreateRoom) ? NetActMng.SPE_BOOL.FALSE : NetActMng.SPE_BOOL.TRUE);
		this.m_InitParam.m_UseCryptFlag = ((!this.m_UseCrypt) ? NetActMng.SPE_BOOL.FALSE : NetActMng.SPE_BOOL.TRUE);
		this.m_InitParam.m_ServerIP = this.m_ServerIP;
		this.m_InitParam.m_ServerPort = (ushort)this.m_ServerPort;
		this.m_InitParam.m_stage_id = this.m_dungeonID;
		// With a login, the job from the profile response is kept instead of the GUI choice.
		if (ServerComWork.userID <= 0) {
			this.m_InitParam.m_job_id = this.m_actplayJob;
		}
	}

	private void OnGUICreateRoom()
	{
		if (GUI.Button(this.MakeRectBottom(0x14, 0x46, 0x96, 0x3c), "Craete Room")) {
			this.SetupInitParam(true);
			// A return of 0 is treated as success; anything else goes to Finish, which shuts the
			// library down and returns to room creation.
			int num = NetActMng.Init(ref this.m_InitParam);
			if (num == 0) {
				this.m_eScrState = ActLobbyScript.ScrState.SystemClientWaitRoom;
			} else {
				this.m_eScrState = ActLobbyScript.ScrState.Finish;
			}
		} else if (GUI.Button(this.MakeRectBottom(0xb4, 0x46, 0x96, 0x3c), "JoinRoom")) {
			this.SetupInitParam(false);
			// The same path as creating, but with the create flag false, and the joiner waits in
			// GameClientWaitRoom.
			int result = NetActMng.Init(ref this.m_InitParam);
			if (result == 0) {
				this.m_eScrState = ActLobbyScript.ScrState.GameClientWaitRoom;
			} else {
				this.m_eScrState = ActLobbyScript.ScrState.Finish;
			}
		} else if (GUI.Button(this.MakeRectBottom(0x168, 0x46, 0x96, 0x3c), "City")) {
			this.m_eScrState = ActLobbyScript.ScrState.GotoCity;
			base.StartCoroutine(this.ExecuteGotoCity());
		}
		int row_y = 0x26c;
		string text = "Character Select - ";
		text += this.m_actplayJob.ToString();
		// Character buttons appear only without a login and store the listed job numbers in
		// m_actplayJob for SetupInitParam.
		if (ServerComWork.userID <= 0) {
			GUI.Label(this.MakeRectBottom(0, row_y, 0x15e, 0x32), text);
			if (GUI.Button(this.MakeRectBottom(0x14, row_y - 0x1e, 0x96, 0x32), "WARRIOR")) {
				this.m_actplayJob = 1;
			} else if (GUI.Button(this.MakeRectBottom(0xb4, row_y - 0x1e, 0x96, 0x32), "HEALER")) {
				this.m_actplayJob = 4;
			} else if (GUI.Button(this.MakeRectBottom(0x154, row_y - 0x1e, 0x96, 0x32), "MAGIC")) {
				this.m_actplayJob = 3;
			} else if (GUI.Button(this.MakeRectBottom(0x14, row_y - 100, 0x96, 0x32), "HEAVW")) {
				this.m_actplayJob = 2;
			} else if (GUI.Button(this.MakeRectBottom(0xb4, row_y - 100, 0x96, 0x32), "NINJA")) {
				this.m_actplayJob = 5;
			}
		}
		row_y = 0x1c2;
		text = string.Format("Dungeon Select - {0}-{1}", this.m_iStageNo + 1, this.m_iLevelNo + 1);
		GUI.Label(this.MakeRectBottom(0, row_y, 0x15e, 0x32), text);
		if (GUI.Button(this.MakeRectBottom(0x14, row_y - 0x1e, 0x96, 0x32), "Stage 1")) {
			this.m_iStageNo = 0;
		} else if (GUI.Button(this.MakeRectBottom(0xb4, row_y - 0x1e, 0x96, 0x32), "Stage 2")) {
			this.m_iStageNo = 1;
		} else if (GUI.Button(this.MakeRectBottom(0x154, row_y - 0x1e, 0x96, 0x32), "Stage 3")) {
			this.m_iStageNo = 2;
		} else if (GUI.Button(this.MakeRectBottom(0x14, row_y - 100, 0x96, 0x32), "Stage 4")) {
			this.m_iStageNo = 3;
		} else if (GUI.Button(this.MakeRectBottom(0xb4, row_y - 100, 0x96, 0x32), "Stage 5")) {
			this.m_iStageNo = 4;
		} else if (GUI.Button(this.MakeRectBottom(0x154, row_y - 100, 0x96, 0x32), "Stage 6")) {
			this.m_iStageNo = 5;
		} else if (GUI.Button(this.MakeRectBottom(0x14, row_y - 170, 0x96, 0x32), "Stage 7")) {
			this.m_iStageNo = 7;
		}
		row_y = 200;
		text = string.Format("Rank {0}", this.m_iLevelNo + 1);
		GUI.Label(this.MakeRectBottom(0, row_y, 0x15e, 0x32), text);
		if (GUI.Button(this.MakeRectBottom(0x14, row_y - 0x1e, 0x96, 0x32), "Rank 1")) {
			this.m_iLevelNo = 0;
		} else if (GUI.Button(this.MakeRectBottom(0xb4, row_y - 0x1e, 0x96, 0x32), "Rank 2")) {
			this.m_iLevelNo = 1;
		} else if (GUI.Button(this.MakeRectBottom(0x154, row_y - 0x1e, 0x96, 0x32), "Rank 3")) {
			this.m_iLevelNo = 2;
		}
		// Example: the Stage 3 and Rank 2 buttons give 2*10+1 = 21; the labels show both values
		// plus one.
		this.m_dungeonID = this.m_iStageNo * 10 + this.m_iLevelNo;
	}

	private void OnGUISystemClientWaitRoom()
	{
		if (GUI.Button(this.MakeRectBottom(0x14, 0x46, 0x96, 0x3c), "GameStart")) {
			// Only the room creator can start; a joiner instead watches IsGameStart.
			NetActMng.GameStart();
			this.m_eScrState = ActLobbyScript.ScrState.GameInit;
		} else if (GUI.Button(this.MakeRectBottom(0xb4, 0x46, 0x96, 0x3c), "Test Send")) {
			NetActMng.Ping();
		} else if (GUI.Button(this.MakeRectBottom(0x168, 0x46, 0x96, 0x3c), "Cancel")) {
			this.m_eScrState = ActLobbyScript.ScrState.Finish;
		}
	}

	private void OnGUIGameClientWaitRoom()
	{
		if (GUI.Button(this.MakeRectBottom(0x14, 0x46, 0x96, 0x3c), "Test Send")) {
			NetActMng.Ping();
		} else if (GUI.Button(this.MakeRectBottom(0xb4, 0x46, 0x96, 0x3c), "Cancel")) {
			this.m_eScrState = ActLobbyScript.ScrState.Finish;
		} else if (NetActMng.IsGameStart()) {
			this.m_eScrState = ActLobbyScript.ScrState.GameInit;
		}
	}

	private void OnGUIGameInit()
	{
		// OnGUI can run several times per frame; switching to Game at once keeps this coroutine
		// from being started more than once.
		base.StartCoroutine(this.ExecuteActMain(0.5f));
		this.m_eScrState = ActLobbyScript.ScrState.Game;
	}

	private void OnGUIGame()
	{
		if (NetActMng.IsAbort()) {
			this.m_eScrState = ActLobbyScript.ScrState.Finish;
		}
	}

	private void OnFinish()
	{
		// Moving off Finish makes OnFinish run once; the coroutine sets CreateRoom when the
		// shutdown completes.
		this.m_eScrState = ActLobbyScript.ScrState.WaitLibNetAct;
		base.StartCoroutine(this.ExecuteWaitForLibNetAct());
	}

	private void OnGUI()
	{
		// The log panel fills a 400-pixel column on the right in every state except Game.
		if (this.m_eScrState != ActLobbyScript.ScrState.Game) {
			Rect screenRect = new Rect((float)(Screen.width - 400), 10f, 400f, (float)(Screen.height - 20));
			GUI.Box(screenRect, string.Empty);
			this.m_vScrollPos = GUI.BeginScrollView(screenRect, this.m_vScrollPos, new Rect(0f, 0f, 370f, 600f));
			GUI.Label(new Rect(0f, 0f, 350f, (float)Screen.height), this.m_cLog);
			GUI.EndScrollView();
		}
		switch (this.m_eScrState) {
		case ActLobbyScript.ScrState.CreateRoom:
			this.OnGUICreateRoom();
			break;
		case ActLobbyScript.ScrState.SystemClientWaitRoom:
			this.OnGUISystemClientWaitRoom();
			break;
		case ActLobbyScript.ScrState.GameClientWaitRoom:
			this.OnGUIGameClientWaitRoom();
			break;
		case ActLobbyScript.ScrState.GameInit:
			this.OnGUIGameInit();
			break;
		case ActLobbyScript.ScrState.Game:
			this.OnGUIGame();
			break;
		case ActLobbyScript.ScrState.GotoCity:
			break;
		case ActLobbyScript.ScrState.Finish:
			this.OnFinish();
			break;
		case ActLobbyScript.ScrState.WaitLibNetAct:
			break;
		}
	}

	private ServerWebRequest RequestActPlay()
	{
		ServerWebAccessMain.Wakeup();
		string url = ServerComWork.stBaseURL + "ActplayTop.do";
		WWWForm wwwform = new WWWForm();
		ServerWebRequest result = new ServerWebRequest(url, wwwform, ServerComWork.hsHeader, new ServerWebRequest.ResponseDelegate(this.ActPlayResponseDelegate), ServerConst.RESPONSE_TYPE.SimActUIResult, true, null, false);
		ServerWebAccessMain.Request(result);
		return result;
	}

	/// <summary>
	/// A non-zero res_code stores the code and the prepared error message. Zero copies the profile
	/// into the init parameters and the GUI job. A missing key or a bad value ends in the catch,
	/// and its message becomes the error.
	/// </summary>
	private CIResponse ActPlayResponseDelegate(ServerWebRequest request)
	{
		CIResponse ciresponse = new CIResponse();
		if (request.isDone && request.error == null) {
			string text = "unknown";
			try {
				ServerSimpleJSON serverSimpleJSON = new ServerSimpleJSON(request.stReturn, true);
				Dictionary<string, object> dictionary = serverSimpleJSON.parse();
				int num = Convert.ToInt32(dictionary[text = "res_code"]);
				if (num != 0) {
					ciresponse.res_code = num;
					text = "error_msg";
					string text2 = Convert.ToString(dictionary[text]);
					ciresponse.error = ServerUtility.PrepareErrorMessage(text2);
				} else {
					this.m_InitParam.m_job_id = Convert.ToInt32(dictionary["job"]);
					this.m_actplayJob = this.m_InitParam.m_job_id;
					this.m_InitParam.m_userId = Convert.ToInt32(dictionary["user_id"]);
					this.m_InitParam.m_level = Convert.ToInt32(dictionary["level"]);
					this.m_InitParam.m_user_name = Convert.ToString(dictionary["user_name"]);
				}
			}
			catch (Exception ex) {
				ciresponse.error = ex.Message;
			}
		} else {
			ciresponse.error = request.error;
		}
		return ciresponse;
	}

	private ServerWebRequest CreateRequest(int num_stage_id)
	{
		ServerWebAccessMain.Wakeup();
		string url = ServerComWork.stBaseURL + "ActplayStageSelect.do";
		WWWForm wwwform = new WWWForm();
		wwwform.AddField("stage_id", num_stage_id);
		ServerWebRequest result = new ServerWebRequest(url, wwwform, ServerComWork.hsHeader, new ServerWebRequest.ResponseDelegate(this.ResponseDelegate), ServerConst.RESPONSE_TYPE.SimActUIResult, true, null, false);
		ServerWebAccessMain.Request(result);
		return result;
	}

	/// <summary>
	/// Only a transport error is reported; the body of a successful reply is not read.
	/// </summary>
	private CIResponse ResponseDelegate(ServerWebRequest request)
	{
		CIResponse result = new CIResponse();
		if (request.isDone && request.error == null) {
		} else {
			result.error = request.error;
		}
		return result;
	}

	private ServerWebRequest RequestActPlayRegulation()
	{
		ServerWebAccessMain.Wakeup();
		string url = ServerComWork.stBaseURL + "ActplayRegulation.do";
		WWWForm wwwform = new WWWForm();
		ServerWebRequest result = new ServerWebRequest(url, wwwform, ServerComWork.hsHeader, new ServerWebRequest.ResponseDelegate(this.ActPlayRegulationResponseDelegate), ServerConst.RESPONSE_TYPE.SimActUIResult, true, null, false);
		ServerWebAccessMain.Request(result);
		return result;
	}

	private CIResponse ActPlayRegulationResponseDelegate(ServerWebRequest request)
	{
		CIResponse ciresponse = new CIResponse();
		if (request.isDone && request.error == null) {
			string text = "unknown";
			try {
				ServerSimpleJSON serverSimpleJSON = new ServerSimpleJSON(request.stReturn, true);
				Dictionary<string, object> dictionary = serverSimpleJSON.parse();
				int num = Convert.ToInt32(dictionary[text = "res_code"]);
				if (num != 0) {
					ciresponse.res_code = num;
					text = "error_msg";
					string text2 = Convert.ToString(dictionary[text]);
					ciresponse.error = ServerUtility.PrepareErrorMessage(text2);
				} else {
					// This replaces the dungeon the player picked, and ExecuteActMain uses it to
					// look up the tower data.
					this.m_dungeonID = Convert.ToInt32(dictionary["dungeon_id"]);
					List<object> list = dictionary["players"] as List<object>;
					ActDef.act_load_param.player_count = list.Count;
					ActDef.act_load_param.self_id = NetActMng.GetPlayerNo();
					ActDef.m_self_id = ActDef.act_load_param.self_id;
					// Four slots are always filled. Example: two players give flags 1,1,0,0, and
					// the empty slots get job 0. With more than four players only four are copied,
					// while player_count keeps the full count.
					for (int i = 0; i < 4; i++) {
						ActDef.act_load_param.player_flag[i] = ((i >= list.Count) ? 0 : 1);
						ActLoadParamPlayer actLoadParamPlayer = ActDef.act_load_param.player[i];
						if (ActDef.act_load_param.player_flag[i] != 0) {
							Dictionary<string, object> dictionary2 = list[i] as Dictionary<string, object>;
							actLoadParamPlayer.user_name = Convert.ToString(dictionary2["name"]);
							actLoadParamPlayer.actplay_job_id = Convert.ToInt32(dictionary2["job_id"]);
							actLoadParamPlayer.ghost = false;
							actLoadParamPlayer.lv = Convert.ToInt32(dictionary2["level"]);
							actLoadParamPlayer.param.hp = Convert.ToInt32(dictionary2["hp"]);
							actLoadParamPlayer.param.sp = Convert.ToInt32(dictionary2["sp"]);
							actLoadParamPlayer.param.sp_rcv = Convert.ToSingle(dictionary2["sp_rcv"]);
							actLoadParamPlayer.param.physical_at = Convert.ToSingle(dictionary2["attack"]);
							actLoadParamPlayer.param.physical_df = Convert.ToSingle(dictionary2["defense"]);
							actLoadParamPlayer.param.magic_at = Convert.ToSingle(dictionary2["m_attack"]);
							actLoadParamPlayer.param.magic_df = Convert.ToSingle(dictionary2["m_defense"]);
							actLoadParamPlayer.param.hit = Convert.ToSingle(dictionary2["hit"]);
							actLoadParamPlayer.param.dodge = Convert.ToSingle(dictionary2["dodge"]);
							actLoadParamPlayer.param.critical = Convert.ToSingle(dictionary2["critical"]);
							actLoadParamPlayer.param.run_speed = 0f;
						} else {
							actLoadParamPlayer.actplay_job_id = 0;
						}
					}
					// Set only after every slot is written. If parsing throws, it stays false, and
					// ExecuteActMain keeps waiting.
					ActDef.act_load_param_set_flag = true;
				}
			}
			catch (Exception ex) {
				ciresponse.error = ex.Message;
			}
		} else {
			ciresponse.error = request.error;
		}
		return ciresponse;
	}

	public string m_ServerIP = "203.0.113.10";

	public int m_ServerPort = 30000;

	public bool m_UseCrypt = true;

	private string m_cLog;

	private byte[] m_cLogBuf;

	private int m_actplayJob = 1;

	private float m_fScale = 1f;

	/// <summary>
	/// Starts as Nop, the first enum member, until Start changes it.
	/// </summary>
	private ActLobbyScript.ScrState m_eScrState;

	private Vector2 m_vScrollPos = default(Vector2);

	/// <summary>
	/// Built from stage and rank in OnGUICreateRoom, and replaced by the regulation response.
	/// </summary>
	private int m_dungeonID;

	private int m_iStageNo;

	private int m_iLevelNo;

	private NetActMng.InitParam m_InitParam;

	private enum ScrState
	{
		Nop,
		CreateRoom,
		SystemClientWaitRoom,
		GameClientWaitRoom,
		GameInit,
		Game,
		GotoCity,
		Finish,
		WaitLibNetAct
	}
}
