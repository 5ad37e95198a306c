/*
 * Runs the dungeon selection screen. It requests player status and the dungeon and room lists,
 * stores each reply in the shared ActUISharedData instance, and rebuilds the icons, room list and
 * detail views from that data. Button handlers branch on the active group's menu type to open the
 * rank, raid-open, raid-check or passcode dialogs. Their callbacks either send another request or
 * leave for RoomCreate or RoomReady. Replies from the server and replies built locally when
 * offline both go through GetServerMessage. The #define keeps calls to the Conditional methods
 * compiled in; without the symbol those calls are removed.
 */
#define OVERWRITE_UNITY_DEBUG
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
///   ダンジョン選択画面用　画面制御用クラス
/// </summary>
[AddComponentMenu("Scripts/ActUI/DungeonSelectApplication")]
public class ActUIDungeonSelectApplication : CommonMenuBase {

	//!< =================================
	// 外部設定情報群
	public ActUIRoomListObject scriptRoomListObject;		//!< ルームリスト項目の元
	public GameObject objectRoomList;						//!< ルームリスト
	public ArrowSliderScript scriptRoomListSlider;			//!< ルームリストのスライダー
	public ActUIDungeonIconList scriptDungeonIconList;		//!< ダンジョンアイコン一覧
	public SystemText_Active2Script textSelectDungeonName;	//!< 選択中ダンジョン名
	public ActUIDungeonDetailView scriptDetailView;			//!< 詳細画面
	public ActUIDungeonCommentView scriptCommentView;		//!< コメントスレッド
	public ActUIActionPointView scriptActionPointView;		//!< アクションポイント表示
	public UIButton buttonCreateRoom;						//!< ルーム作成ボタン
	public UIButton buttonSearchRoom;						//!< ルーム検索ボタン
	public UIPanelTab tabRoomListLock;						//!< ロックタブ
	public ActUIDungeonRankSelect scriptDialogRankSelect;	//!< 難易度選択ダイアログ
	public ActUIRaidOpenDialog scriptDialogRaidOpen;		//!< レイド開催ダイアログ
	public ActUIRaidCheckDialog scriptDialogRaidCheck;		//!< レイド確認ダイアログ
	public ActUIPasscodeDialog scriptDialogPasscode;		//!< パスコード入力ダイアログ

	//!< ==============================================================
	[System.Diagnostics.Conditional("OVERWRITE_UNITY_DEBUG")]
	protected void DummyCreateJSON_ActplayRoomSelect(ref Dictionary<string, object> _dummy_json, bool _is_search_all)
	{
	}

	//!< ==============================================================
	[System.Diagnostics.Conditional("OVERWRITE_UNITY_DEBUG")]
	protected void DummyCreateJSON_ActplayRaidKeyUse(ref Dictionary<string, object> _dummy_json, int _num_request_use_key)
	{
	}

	//!< ==============================================================
	public override void SetServerMessage(string _request_url, WWWForm _request_form, int _supplement_flag)
	{
		// Fills the request form per URL. For RoomSelect, a nonzero _supplement_flag narrows the
		// search to the active dungeon's stage: SelectRankForSearch sends 1, while the full list
		// requests send 0. For RaidKeyUse the same argument carries the number of keys to spend.
		if(_request_url == "ActplayTop.do")
		{
			//!<通信情報はなし
		}
		else if(_request_url == "ActplayRoomSelect.do")
		{
			//!< 必須な項目
			_request_form.AddField ("is_access_from_lobby", 0);

			//!< 切り替わったダンジョンの情報を取る
			if(_supplement_flag != 0)
			{
				// The stage id comes from the dungeon and rank currently active in the shared
				// data, so the rank dialog must have set them before this request.
				int num_stage_id = ActUISharedData.GetInstance().GetDungeonInfoActive().numServerStageID;
				_request_form.AddField ("stage_id", num_stage_id);
			}
		}
		else if(_request_url == "ActplayRaidKeyUse.do")
		{
			//!< 消費キー数を通知する
			_request_form.AddField ("num", _supplement_flag);
		}
	}


	//!< ==============================================================
	public override void GetServerMessage(string _request_url, Dictionary<string, object> _json_dictionary)
	{
		// Replies are handled in a coroutine so they can wait for master data; this call returns
		// before the reply is processed.
		StartCoroutine(CoGetServerMessage(_request_url, _json_dictionary));
	}

	//!< ==============================================================
	public IEnumerator CoGetServerMessage(string _request_url, Dictionary<string, object> _json_dictionary)
	{
		//マスターデータロード待ち
		while(!ActLoadData.IsLoaded())
		{
			// CoStart may load the ActLoadData scene additively, so a reply can arrive before
			// master data exists. IsDispTutorialArrow, reached through UpdateSafeSelectDungeon,
			// reads tower data from it.
			yield return null;
		}

		//!< 「ActpLayTop」処理
		if(_request_url == "ActplayTop.do")
		{
			ActUISharedData.GetInstance().MakeDataFromJSON_PlayerInfo(_json_dictionary);
		}
		//!< 「ActPlayRoomSelect」処理
		else if(_request_url == "ActplayRoomSelect.do")
		{
			// A nonzero is_lobby_full makes the reply a fatal menu error and skips every data
			// update below. The action point view and the input unlock after the else block still
			// run.
			bool is_lobby_full = System.Convert.ToInt32(_json_dictionary["is_lobby_full"]) == 0 ? false : true;
			if(is_lobby_full == true)
			{
				string error_message = System.Convert.ToString(_json_dictionary["msg"]);
				CallErrorMessage(error_message, ERROR_LEVEL.FATAL_MENU);
			}
			else
			{
				//!< レイド情報
				if(_json_dictionary.ContainsKey("raid_data"))
				{
					Dictionary<string, object> raid_data = _json_dictionary["raid_data"] as Dictionary<string, object>;
					ActUISharedData.GetInstance().MakeDataFromJSON_RaidInfo(raid_data);
				}
				//!< 存在しないならば開催していない
				else
				{
					// A reply without raid_data means no raid is running, so the old flag is
					// cleared rather than left from an earlier reply.
					ActUISharedData.GetInstance().infoRaid.isDuringEvent = false;
				}

				//!< アクトプレイのチケット設定
				AppGlobal.resource.actplay_cp		= System.Convert.ToInt32(_json_dictionary["actplay_ticket_cp"]);
				AppGlobal.resource.actplay_free		= System.Convert.ToInt32(_json_dictionary["actplay_ticket_free"]);
				// The usable ticket count is the sum of both ticket kinds. For example, 2 paid
				// plus 3 free gives 5. ActUIRaidCheckDialog compares this total against a
				// dungeon's numNeedTicket.
				ActUISharedData.GetInstance().numPlayerTicket = AppGlobal.resource.actplay_cp + AppGlobal.resource.actplay_free;

				//!< ダンジョングループ
				List<object> list_dungeon = _json_dictionary["dungeon_list"] as List<object>;
				// The dungeon data is rebuilt before the icons, because the loop below reads
				// dicDungeonGroup filled by this call.
				ActUISharedData.GetInstance().MakeDataFromJSON_DungeonList(list_dungeon);
				//!< アイコンリストを作成する
				scriptDungeonIconList.ClearIcon();
				foreach (KeyValuePair<int, ActUISharedData.DungeonGroupInfo> pair_group  in ActUISharedData.GetInstance().dicDungeonGroup)
				{
					scriptDungeonIconList.AddIcon(pair_group.Key, pair_group.Value.stringIconName);

					//!< ショップ関連で呼び出された場合は、最要選択を外からの情報で合わせる
					if(AppGlobal.ShopActDungeon >= 0 && pair_group.Value.numGachaDef == AppGlobal.ShopActDungeon)
					{
						// When the screen is opened from the shop, the group whose numGachaDef
						// matches ShopActDungeon becomes the selected group. For example,
						// ShopActDungeon 3 matching group key 10 selects group 10. The value is
						// then reset to -1, so later refreshes and later groups do not override
						// the choice.
						ActUISharedData.GetInstance().numDungeonGroupID = pair_group.Key;
						//!< 必要ないかもしれないので消しておく
						AppGlobal.ShopActDungeon = -1;
					}
				}
				// Called only after every icon is added and the shop selection is applied, so the
				// current icon reflects the final numDungeonGroupID.
				scriptDungeonIconList.ResetCurrent();

				//!< ルーム情報
				List<object> list_room = _json_dictionary["room_list"] as List<object>;
				ActUISharedData.GetInstance().MakeDataFromJSON_RoomInfo(list_room);
				//!< 一覧を更新する
				if(ActUISharedData.GetInstance().isRoomListSelectLock == true)
				{
					// The list shown must match isRoomListSelectLock, because RoomListItemUpdate
					// reads the same flag to choose which dictionary to look items up in.
					UpdateRoomList(ActUISharedData.GetInstance().dicRoomInfoLock);
				}
				else
				{
					UpdateRoomList(ActUISharedData.GetInstance().dicRoomInfoUnlock);
				}

				//!< イベントメッセージ
				List<object> list_event_message = _json_dictionary["event_message"] as List<object>;
				ActUISharedData.GetInstance().MakeDataFromJSON_EventMessage(list_event_message);

				//!< チュートリアル情報の更新
				if(_json_dictionary.ContainsKey("tutorial_mode"))
				{
					int tutorial_mode = System.Convert.ToInt32(_json_dictionary["tutorial_mode"]);
					// Only mode 7 carries a step in tutorial_val; any other mode sets the step to
					// -1. If tutorial_mode is missing, the previous step is kept.
					if(tutorial_mode == 7)
					{
						//!< チュートリアル進行中
						int num_tutorial_step = System.Convert.ToInt32(_json_dictionary["tutorial_val"]);
						ActUISharedData.GetInstance().numTutorialStep = num_tutorial_step;
					}
					else
					{
						//!< チュートリアル終了
						ActUISharedData.GetInstance().numTutorialStep = -1;
					}
				}

				//!< テロップ警告で上げになっている場合は表示させる
				if(_json_dictionary.ContainsKey("telop_text"))
				{
					List<object> list_telop = _json_dictionary["telop_text"] as List<object>;
					// Each telop string is queued for display in order; the key may be absent, in
					// which case nothing is added.
					foreach(string string_telop in list_telop)
					{
						AddTelopWebText(string_telop);
					}
				}


				// The server sends these permissions as integers, with any nonzero value meaning
				// allowed. They are mirrored into AppGlobal for use outside this shared data.
				ActUISharedData.GetInstance().isValidReadyRoomChat = System.Convert.ToInt32(_json_dictionary["chat_propriety"]) == 0 ? false : true;	//!< チャットボタン制御
				ActUISharedData.GetInstance().isValidChangeJob = System.Convert.ToInt32(_json_dictionary["job_chenge_propriety"]) == 0 ? false : true;	//!< 転職ボタン制御
				AppGlobal.bReadyRoomChatEnable = ActUISharedData.GetInstance().isValidReadyRoomChat;
				AppGlobal.bRebirthBtnEnable = ActUISharedData.GetInstance().isValidChangeJob;
			}

			//!< アクションポイント情報
			scriptActionPointView.UpdateView();

			// Requests after the first are sent after LockInput and IndicatorView.Start, from
			// TapRoomSearch, SelectRankForSearch or the refresh in DelegateJoinRoomError. Their
			// replies release both here. The first reply only marks the screen as started.
			if(isStarted == true)
			{
				IndicatorView.Stop();
				managerUI.UnlockInput();
			}

			// Set after the check, so the first RoomSelect reply leaves the indicator and input
			// untouched. Every later reply releases them.
			isStarted = true;
		
		}
		else if(_request_url == "ActplayRaidKeyUse.do")
		{
			//!< キーを適応する
			ActUISharedData.GetInstance().MakeDataFromJSON_RaidUseKey(_json_dictionary);
			//!< 画面を更新する
			UpdateSafeSelectDungeon();

			//!< 開催中はすぐに閉じる
			if(ActUISharedData.GetInstance().infoRaid.isOpeningRaid == true)
			{
				// Once the spent keys open the raid, the key dialog has no further use. Otherwise
				// OpenDialogInitialize redraws it with the updated used, needed and possessed
				// counts, and the dialog stays open.
				scriptDialogRaidOpen.CloseDialog();
			}
			else
			{
				//!< 開催前ダイアログは残しておく
				scriptDialogRaidOpen.OpenDialogInitialize();
			}
		}

		yield return null;
	}

	//!< ==============================================================
	public override void GetServerMessageError(string _request_url, int _error_code)
	{
		// Any failed request on this screen returns to City. The City data is prefetched first so
		// the scene change can use it.
		CNetworkPrefetch.instance.Prefetch("City");
		StartCoroutine(CoExitScene("City", false, false));
	}

	//!< ==============================================================
	public override void OnDestoryCommonMenuBase(string _next_scene_name)
	{
		// RoomCreate and RoomReady continue from the shared data, such as paramNetActMng and the
		// selected stage, so it survives only those transitions. Every other exit releases it.
		if(_next_scene_name != "RoomCreate" && _next_scene_name != "RoomReady")
		{
			ActUISharedData.ReleaseInstance();
		}
	}
	
	//!< ==============================================================
	public override void ExitFatalError(bool _is_fatal_error_application)
	{
		// Only the non-application case leaves for City here; for an application-level fatal error
		// this method does nothing.
		if(_is_fatal_error_application == false)
		{
			CNetworkPrefetch.instance.Prefetch("City");
			StartCoroutine(CoExitScene("City", false, false));
		}
	}
	
	//!< ==============================================================
	// Use this for initialization
	public override IEnumerator CoStart ()
	{
		//!< ゲームデータ読み込みがなければロードする
		if(GameObject.Find("ActLoadData") == null)
		{
			// The loaded scene supplies the master data that CoGetServerMessage waits on. It is
			// loaded only if no ActLoadData object exists yet.
			Application.LoadLevelAdditive("ActLoadData");
		}

		//!< 一覧はアンロック状態（自分で作る）
		ActUISharedData.GetInstance().isRoomListSelectLock = false;
		CommonScrollListLightExpansion script_room_list_exp = objectRoomList.GetComponent<CommonScrollListLightExpansion>();
		// Registers the room list item prefab and RoomListItemUpdate as the callback that fills
		// each visible item.
		script_room_list_exp.SetupSubstance(scriptRoomListObject.gameObject, 5, RoomListItemUpdate);

		//!< ネットワーク通信を切る
		ActUIUseNetActMng script_net_act_mng = GetComponent<ActUIUseNetActMng>();
		if(script_net_act_mng != null)
		{
			// Waits for any existing network session to end before the screen sends its own
			// requests.
			yield return StartCoroutine(script_net_act_mng.CoServerDeconnect());
		}

		//!< ネットワーク未接続時はオフライン情報を代用する
		if(IsValidNetwork())
		{
			//!< ステータス情報を取得する
			SendServerMessage("ActplayTop.do", ServerConst.RESPONSE_TYPE.SimActplayTop, 0);
			//!< ダンジョン一覧を要求する
			SendServerMessage("ActplayRoomSelect.do", ServerConst.RESPONSE_TYPE.SimActplayTop, 0);
		}
		else
		{
			//!< オフライン情報代用コード
			Dictionary<string, object> dummy_json_actplay_top = new Dictionary<string, object>();
			ActUISharedData.MakeDummyData_ActplayTop(ref dummy_json_actplay_top);
			// Offline, locally built dictionaries are handed to the same handler as server
			// replies, so both paths share one update code path.
			GetServerMessage("ActplayTop.do", dummy_json_actplay_top);

			Dictionary<string, object> dummy_json_room_select = new Dictionary<string, object>();
			//!< オフライン情報代用コード
			DummyCreateJSON_ActplayRoomSelect(ref dummy_json_room_select, true);
			GetServerMessage("ActplayRoomSelect.do", dummy_json_room_select);
		}

		BGMManager.Play(BGMManager.RequestID.BGM_101);

		yield return null;
	}




	//!< ==============================================================
	// ボタンへ登録する関数群
	//!< ==============================================================
	//!< キャラクターページへのボタン動作
	void TapPlayerSetting()
	{
		StartCoroutine(CoExitScene("StatusTop", false, false));
	}


	//!< ==============================================================
	//!< ルームに入る動作
	public void TapRoomJoin()
	{
		// Marks the request as joining an existing room rather than creating one. It is set before
		// the request, because paramNetActMng is passed as is.
		ActUISharedData.GetInstance().paramNetActMng.m_CreateRoom = NetActMng.SPE_BOOL.FALSE;
		ActUIUseNetActMng script_net_act_mng = GetComponent<ActUIUseNetActMng>();
		if(script_net_act_mng != null)
		{
			managerUI.LockInput();
			IndicatorView.Start();
			// The screen is locked, the indicator started and the screen faded to black before the
			// request. DelegateJoinRoomError undoes the fade. The input lock is released by the
			// refresh reply or directly when offline.
			FadeManager.BlackOut(0.2f);
			StartCoroutine(script_net_act_mng.CoRequestAccessRoom(ActUISharedData.GetInstance().paramNetActMng, DelegateJoinRoomSuccess, DelegateJoinRoomError));
		}
	}


	//!< ==============================================================
	void DelegateJoinRoomSuccess(int _num_stage_id)
	{
		//!< シーンを遷移する
		ActUISharedData.GetInstance().SetSelectServerStageID(_num_stage_id);
		// The stage id from the join result is stored before the change of scene, so RoomReady
		// reads the room actually joined.
		StartCoroutine(CoExitScene("RoomReady", false, true));
	}

	//!< ==============================================================
	void DelegateJoinRoomError(bool _is_fatal, string _string_error_message)
	{
		//!< 黒抜けているのを開ける
		FadeManager.SetClear();

		// A join failure is only a warning. Online, the room list is requested again, and that
		// reply's isStarted branch stops the indicator and unlocks input.
		CallErrorMessage(_string_error_message, ERROR_LEVEL.WARNNING);
		if(IsValidNetwork())
		{
			//!< ダンジョン一覧を取得する(リフレッシュ)
			SendServerMessage("ActplayRoomSelect.do", ServerConst.RESPONSE_TYPE.SimActplayTop, 0);
		}
		else
		{
			//!< インジケーターを止める
			IndicatorView.Stop();
			//!< 入力ロックを解除する
			managerUI.UnlockInput();
		}
	}

	
	//!< ==============================================================
	//!< パスコード入力経由でルームに入る動作
	public void TapRoomJoinWithPassword()
	{
		scriptDialogPasscode.OpenDialog(DelegateInputPasscode);
	}

	//!< ==============================================================
	void DelegateInputPasscode(string _string_input_code)
	{
		scriptDialogPasscode.CloseDialog();
		// An empty string is how ActUIPasscodeDialog reports cancel, so an empty entry is treated
		// the same and no join is sent.
		if(_string_input_code != string.Empty)
		{
			//!< プレイヤー情報更新
			ActUISharedData.GetInstance().paramNetActMng.m_roomPasswd = _string_input_code;
			//!< 入室リクエスト
			TapRoomJoin();
		}
	}

	//!< ==============================================================
	//!< ルーム作成押し込みから
	void TapRoomCreate()
	{
		ActUISharedData.DungeonGroupInfo _group_info = ActUISharedData.GetInstance().GetDungeonGroupInfoActive();
		// A raid that is already open only needs a confirmation before creating the room. A raid
		// not yet open first asks for keys to spend through RequestRaidUseKey.
		if(_group_info.enumMenuTypeID == ActTowerData.MENU_TYPE.RAID)
		{
			if(ActUISharedData.GetInstance().infoRaid.isOpeningRaid == true)
			{
				scriptDialogRaidCheck.OpenDialog(RequestCreateRoom);
			}
			else
			{
				scriptDialogRaidOpen.OpenDialog(RequestRaidUseKey);
			}
		}
		else if(_group_info.enumMenuTypeID == ActTowerData.MENU_TYPE.NORMAL)
		{
			//!< チュートリアル矢印
			if(IsDispTutorialArrow() == true)
			{
				// During the tutorial step, DispTutorialArrow is given to the rank dialog as well,
				// so the arrow can follow the dialog.
				scriptDialogRankSelect.OpenDialog(SelectRankForCreateRoom, DispTutorialArrow);
			}
			else
			{
				scriptDialogRankSelect.OpenDialog(SelectRankForCreateRoom);
			}
		}
		else if(_group_info.enumMenuTypeID == ActTowerData.MENU_TYPE.SINGLE)
		{
			// Single-type groups skip the rank dialog: the first entry of dicDungeon is taken as
			// the rank. This relies on the group having at least one dungeon, which
			// UpdateSafeSelectDungeon enforces by disabling the create button when dicDungeon is
			// empty.
			foreach(KeyValuePair<ActTowerData.DUNGEON_RANK, ActUISharedData.DungeonInfo> pair_dungeon in _group_info.dicDungeon)
			{
				ActUISharedData.GetInstance().enumDungeonRunk = pair_dungeon.Key;
				break;
			}

			// Passing true goes straight to the stage id setup and the RoomCreate transition, as
			// if a rank had been confirmed.
			SelectRankForCreateRoom(true);
		}
	}
	
	//!< ==============================================================
	//!< ルーム検索ダイアログ押し込みから
	void TapRoomSearch()
	{
		ActUISharedData.DungeonGroupInfo _group_info = ActUISharedData.GetInstance().GetDungeonGroupInfoActive();
		// SYSTEM groups list every room with a flag of 0. RAID searches run only while the raid is
		// open. NORMAL asks for a rank first. Other menu types do nothing.
		if(_group_info.enumMenuTypeID == ActTowerData.MENU_TYPE.SYSTEM)
		{
			managerUI.LockInput();
			IndicatorView.Start();
			if(IsValidNetwork())
			{
				//!< 全部検索する
				SendServerMessage("ActplayRoomSelect.do", ServerConst.RESPONSE_TYPE.SimActplayTop, 0);
			}
			else
			{
				Dictionary<string, object> dummy_json = new Dictionary<string, object>();
				//!< オフライン情報代用コード
				DummyCreateJSON_ActplayRoomSelect(ref dummy_json, true);
				GetServerMessage("ActplayRoomSelect.do", dummy_json);
			}
		}
		else if(_group_info.enumMenuTypeID == ActTowerData.MENU_TYPE.RAID)
		{
			if(ActUISharedData.GetInstance().infoRaid.isOpeningRaid == true)
			{
				// Raids need no rank dialog. Calling with true sends the stage-filtered search for
				// the active dungeon directly.
				SelectRankForSearch(true);
			}
		}
		else if(_group_info.enumMenuTypeID == ActTowerData.MENU_TYPE.NORMAL)
		{
			scriptDialogRankSelect.OpenDialog(SelectRankForSearch);
		}
	}
	
	//!< ==============================================================
	//!< ロックタブ
	void TapTabLock()
	{
		// The flag is set before the list is rebuilt, because RoomListItemUpdate reads it for
		// every item it fills.
		ActUISharedData.GetInstance().isRoomListSelectLock = true;
		UpdateRoomList(ActUISharedData.GetInstance().dicRoomInfoLock);
	}

	//!< ==============================================================
	//!< アンロック
	void TapTabUnlock()
	{
		ActUISharedData.GetInstance().isRoomListSelectLock = false;
		UpdateRoomList(ActUISharedData.GetInstance().dicRoomInfoUnlock);
	}


	//!< ==============================================================
	public void SelectRankForSearch(bool _is_valid)
	{
		//!< ダイアログを閉じる
		scriptDialogRankSelect.CloseDialog();

		// False means the rank dialog was cancelled: it is closed and nothing else happens.
		if(_is_valid == true)
		{
			//!< ロック
			managerUI.LockInput();
			//!< 通知開始
			IndicatorView.Start();
			if(IsValidNetwork())
			{
				//!< 難易度を加味して検索する
				SendServerMessage("ActplayRoomSelect.do", ServerConst.RESPONSE_TYPE.SimActplayTop, 1);
			}
			else
			{
				Dictionary<string, object> dummy_json = new Dictionary<string, object>();
				//!< オフライン情報代用コード
				DummyCreateJSON_ActplayRoomSelect(ref dummy_json, false);
				GetServerMessage("ActplayRoomSelect.do", dummy_json);
			}
		}
	}
	

	//!< ==============================================================
	public void SelectRankForCreateRoom(bool _is_valid)
	{
		//!< ダイアログを閉じる
		scriptDialogRankSelect.CloseDialog();
		// The arrow is hidden first in every case; on cancel it is shown again below while the
		// tutorial still applies.
		DispTutorialArrow(false);
		
		if(_is_valid == true)
		{
			ActUISharedData.DungeonInfo _dungeon_info = ActUISharedData.GetInstance().GetDungeonInfoActive();
			// The active dungeon reflects the rank just chosen. Its server stage id is stored for
			// the room creation scene, which keeps the shared data.
			ActUISharedData.GetInstance().paramNetActMng.m_stage_id = _dungeon_info.numServerStageID;
			//!< シーンをRoomCreateに遷移
			StartCoroutine(CoExitScene("RoomCreate", false, true));
		}
		else
		{
			if (IsDispTutorialArrow() == true)
			{
				DispTutorialArrow(buttonCreateRoom.gameObject );
			}
		}
	}

	//!< ==============================================================
	public void RequestRaidUseKey(int _num_request_use_key)
	{
		//!< 入力された数値群分の動作
		if(IsValidNetwork())
		{
			//!< キーの使用を要求する
			SendServerMessage("ActplayRaidKeyUse.do", ServerConst.RESPONSE_TYPE.SimActplayTop, _num_request_use_key);
		}
		else
		{
			Dictionary<string, object> dummy_json = new Dictionary<string, object>();
			//!< オフライン情報代用コード
			DummyCreateJSON_ActplayRaidKeyUse(ref dummy_json, _num_request_use_key);
			GetServerMessage("ActplayRaidKeyUse.do", dummy_json);
		}
	}

	//!< ==============================================================
	public void RequestCreateRoom()
	{
		scriptDialogRaidCheck.CloseDialog();
		// Same handoff as SelectRankForCreateRoom, used after the raid check dialog is confirmed.
		ActUISharedData.GetInstance().paramNetActMng.m_stage_id = ActUISharedData.GetInstance().GetDungeonInfoActive().numServerStageID;
		//!< シーンをRoomCreateに遷移
		StartCoroutine(CoExitScene("RoomCreate", false, true));
	}

	//!< ==============================================================
	public void UpdateSelectDungeon(ActUISharedData.DungeonGroupInfo _group_info)
	{
		//!< 初期値
		textSelectDungeonName.Text = _group_info.stringDispName;

		//!< 詳細画面更新
		scriptDetailView.UpdateView(_group_info);

		//!< コメントスレッド更新
		if(_group_info.enumMenuTypeID == ActTowerData.MENU_TYPE.RAID)
		{
			// Raid groups show the raid score thread in the comment view; every other menu type
			// shows the event messages.
			scriptCommentView.UpdateView(ActUIDungeonCommentView.VIEW_TYPE.RAID_SCORE);
		}
		else
		{
			scriptCommentView.UpdateView(ActUIDungeonCommentView.VIEW_TYPE.EVENT_MESSAGE);
		}
	}

	//!< ==============================================================
	public void UpdateSafeSelectDungeon()
	{
		ActUISharedData.DungeonGroupInfo _group_info = ActUISharedData.GetInstance().GetDungeonGroupInfoActive();

		// After the common views are refreshed, creation needs at least one dungeon in the group.
		// Search is allowed for non-raid groups, or for a raid that is currently open.
		UpdateSelectDungeon(_group_info);

		//!< ルーム作成
		ChangeValidButton(buttonCreateRoom, _group_info.dicDungeon.Count > 0);
		//!< ルーム検索
		ChangeValidButton(buttonSearchRoom, _group_info.enumMenuTypeID != ActTowerData.MENU_TYPE.RAID || ActUISharedData.GetInstance().infoRaid.isOpeningRaid == true);

		//!< チュートリアル矢印
		if(IsDispTutorialArrow() == true)
		{
			// The tutorial arrow points at the create button only while IsDispTutorialArrow holds;
			// otherwise it is hidden.
			DispTutorialArrow(buttonCreateRoom.gameObject);
		}
		else
		{
			DispTutorialArrow(false);
		}
	}

	//!< ==============================================================
	public void UpdateDangerSelectDungeon()
	{
		ActUISharedData.DungeonGroupInfo _group_info = ActUISharedData.GetInstance().GetDungeonGroupInfoActive();

		// Same view refresh as UpdateSafeSelectDungeon, but both buttons are disabled and the
		// arrow is hidden, whatever the data says.
		UpdateSelectDungeon(_group_info);

		//!< ルーム作成
		ChangeValidButton(buttonCreateRoom, false);
		//!< ルーム検索
		ChangeValidButton(buttonSearchRoom, false);

		//!< チュートリアル矢印
		DispTutorialArrow(false);
	}

	//!< ==============================================================
	//!< ルームリスト更新
	public void UpdateRoomList(SortedList<int, ActUISharedData.RoomInfo> dicRoomInfo)
	{
		CommonScrollListLightExpansion script_room_list_exp = objectRoomList.GetComponent<CommonScrollListLightExpansion>();
		// The list is rebuilt from scratch each time, so switching tabs or refreshing leaves no
		// items from the previous dictionary.
		script_room_list_exp.ClearList();

		//!< 入力された数値群分の動作
		foreach(KeyValuePair<int, ActUISharedData.RoomInfo> pair_room in dicRoomInfo)
		{
			// Only the room key is added. The content is filled later by RoomListItemUpdate, which
			// looks up the same key in the dictionary the lock flag selects.
			script_room_list_exp.AddItemDummy(pair_room.Key);
		}

		// Resets the scroll position and then resizes the slider to match the new item count.
		script_room_list_exp.AdjustList(0);
		scriptRoomListSlider.AdjustSlider();
	}

	//!< ==============================================================
	//!< ルームリスト項目更新
	//!< 更新関数で呼び出す
	public void RoomListItemUpdate(GameObject _update_object, int _num_manage_id)
	{
		//!< 登録してある数値を元にオブジェクトごとに必要情報を更新する
		ActUIRoomListObject script_room_list_object = _update_object.GetComponent<ActUIRoomListObject>();

		//!< 同時に引っかからないので一緒でいいや
		if (script_room_list_object != null)
		{
			if(ActUISharedData.GetInstance().isRoomListSelectLock == true)
			{
				// If the key is missing from the selected dictionary, for example after a refresh
				// removed the room, the object is left as it was.
				if(ActUISharedData.GetInstance().dicRoomInfoLock.ContainsKey(_num_manage_id))
				{
					script_room_list_object.UpdateView(ActUISharedData.GetInstance().dicRoomInfoLock[_num_manage_id], true);
				}
			}
			else
			{
				if(ActUISharedData.GetInstance().dicRoomInfoUnlock.ContainsKey(_num_manage_id))
				{
					script_room_list_object.UpdateView(ActUISharedData.GetInstance().dicRoomInfoUnlock[_num_manage_id], false);
				}
			}
		}
	}

	//!< ==============================================================
	//!< チュートリアル
	public bool IsDispTutorialArrow()
	{
		//!< チュートリアル中
		if(ActUISharedData.GetInstance().numTutorialStep == 12017 || ActUISharedData.GetInstance().numTutorialStep == 12018)
		{
			// The arrow is shown only at two specific tutorial steps, and only when the active
			// group contains a dungeon whose tower data id is CAROL_01.
			ActUISharedData.DungeonGroupInfo _group_info = ActUISharedData.GetInstance().GetDungeonGroupInfoActive();

			//!< ダンジョンお入った個数だけ動かす
			foreach(KeyValuePair<ActTowerData.DUNGEON_RANK, ActUISharedData.DungeonInfo> pair_dungeon in _group_info.dicDungeon)
			{
				ActTowerData _tower_data = ActLoadData.GetActTowerData(pair_dungeon.Value.numServerStageID);
				if(_tower_data.id == ActTowerData.ACTTOWER_ID.CAROL_01)
				{
					return true;
				}
			}
		}

		return false;
	}


	//!< ==============================================================
	protected class DummyDungeonInfo
	{
		public bool isJoin;
		public bool isExistBoss;
		public int numNeedTicket;
		public int numRecommendLevel;
		public int numStatus;
		public int numInvalidLevel;
	
		public DummyDungeonInfo(bool _is_join, bool _is_exist_boss, int _num_need_ticket, int _num_recommend_level, int _num_status, int _num_error_level)
		{
			isJoin = _is_join;
			isExistBoss = _is_exist_boss;
			numNeedTicket = _num_need_ticket;
			numRecommendLevel = _num_recommend_level;
			numStatus = _num_status;
			numInvalidLevel = _num_error_level;
		}
	}
}
