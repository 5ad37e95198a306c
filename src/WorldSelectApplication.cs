/*
 * Runs the world selection screen. CoStart requests the world list, and GetServerMessage fills the
 * scroll list and the recommendation and inherit data, then selects a world. Choosing a world and
 * confirming sends an Auth request. Its response saves the chosen world and either changes scene
 * or sends a login request, whose reply GetJSON turns into a scene change. dicWorldListIndex maps
 * world ids to list positions and numSelectWorldIndex holds the current selection; selection,
 * dialogs and requests all look items up through them. With no network, the static dictionaries
 * are fed straight into GetServerMessage as if they were server responses.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("Scripts/WorldSelect/Application")]
public class WorldSelectApplication : CommonMenuBase
{
	public enum RECOMMEND_AREA
	{
		OTHER,
		JAPAN,
		ASIA
	}

	/// <summary>
	/// Per area: the JSON key read from each "recommend" entry, the text id of its title, and the
	/// order in which areas are listed in the recommend dialog.
	/// </summary>
	public class RecommendInfo
	{
		public string stringNameJSON;

		public ushort enumTitleTextID;

		public RECOMMEND_AREA[] listOrder;

		public RecommendInfo(string _string_name_json, ushort _enum_title_text_id, RECOMMEND_AREA[] _list_order)
		{
			stringNameJSON = _string_name_json;
			enumTitleTextID = _enum_title_text_id;
			listOrder = _list_order;
		}
	}

	public class WorldInfo
	{
		public bool isNew;

		public bool isFull;

		public bool isRegist;

		public bool isMaintenance;

		public bool isInherit;

		public bool isRecommend;

		public int numID;

		public int numConnect;

		public string stringName;

		public string stringComment;

		public string stringSeason;

		public string stringStartDate;

		public string stringVersion;

		public WorldInfo()
		{
		}

		public WorldInfo(int _num_id, string _string_name, int _num_connect, bool _is_new, bool _is_inherit, bool _is_recommend, bool _is_full, bool _is_regist, bool _is_maintenance, string _string_season, string _string_version, string _string_start_date, string _string_comment)
		{
			numID = _num_id;
			numConnect = _num_connect;
			stringName = _string_name;
			stringComment = _string_comment;
			stringSeason = _string_season;
			stringVersion = _string_version;
			stringStartDate = _string_start_date;
			isNew = _is_new;
			isFull = _is_full;
			isRegist = _is_regist;
			isMaintenance = _is_maintenance;
			isInherit = _is_inherit;
			isRecommend = _is_recommend;
		}
	}

	public UIButton buttonDecide;

	public UIButton buttonBack;

	public UIButton buttonRecommend;

	public UIButton buttonCheckDialogDecide;

	public UIButton buttonCheckDialogCancel;

	public ShopUIScrollList listWorld;

	public ShopUIScrollList listRecommend;

	public ShopUIScrollList listInherit;

	public ArrowSliderScript sliderWorldList;

	public ArrowSliderScript sliderInheritList;

	public GameObject prefabWorldListItem;

	public GameObject prefabRecommendListItem;

	public GameObject prefabInheritListItem;

	public GameObject objectSelectInfoBase;

	public GameObject objectCheckDialog;

	public GameObject objectRecommendDialog;

	public GameObject objectInheritDialog;

	public SystemText_Active2Script textCheckDialogMessage;

	public SystemText_Active2Script textSelectWorldName;

	public SystemText_Active2Script textSelectStartDate;

	public SystemText_Active2Script textSelectVersion;

	public SystemText_Active2Script[] textSelectComment;

	/// <summary>
	/// Maps each area to the world id recommended for it; an id of 0 or less yields an entry with
	/// no world.
	/// </summary>
	protected Dictionary<RECOMMEND_AREA, int> dicRecommend;

	/// <summary>
	/// Keys are negated timestamps, so ascending iteration lists inherit worlds newest first.
	/// </summary>
	protected SortedDictionary<long, int> dicInherit;

	/// <summary>
	/// World id to position in listWorld, filled in the same order the items are added.
	/// </summary>
	protected Dictionary<int, int> dicWorldListIndex;

	/// <summary>
	/// Japan lists JAPAN, ASIA, OTHER; Asia lists ASIA, OTHER; Other lists OTHER, ASIA.
	/// TapRecommend reads dicRecommend for every area in the chosen order.
	/// </summary>
	public static Dictionary<RECOMMEND_AREA, RecommendInfo> dicRecommendData = new Dictionary<RECOMMEND_AREA, RecommendInfo>
	{
		{
			RECOMMEND_AREA.JAPAN,
			new RecommendInfo("jp", 1739, new RECOMMEND_AREA[3]
			{
				RECOMMEND_AREA.JAPAN,
				RECOMMEND_AREA.ASIA,
				RECOMMEND_AREA.OTHER
			})
		},
		{
			RECOMMEND_AREA.ASIA,
			new RecommendInfo("asia", 2024, new RECOMMEND_AREA[2]
			{
				RECOMMEND_AREA.ASIA,
				RECOMMEND_AREA.OTHER
			})
		},
		{
			RECOMMEND_AREA.OTHER,
			new RecommendInfo("other", 2025, new RECOMMEND_AREA[2]
			{
				RECOMMEND_AREA.OTHER,
				RECOMMEND_AREA.ASIA
			})
		}
	};

	public static Dictionary<string, object> dummyWorldList = null;

	public static Dictionary<string, object> dummyWorldSelect = null;

	/// <summary>
	/// -1 means nothing is selected yet.
	/// </summary>
	protected int numSelectWorldIndex = -1;

	/// <summary>
	/// The one back-key callback currently registered with QuitManager.
	/// </summary>
	protected Action delegateBackKey;

	public bool isInspectorDebug;

	public bool isActiveRecommend;

	public bool isInvalidInherit;

	public MLTable.Language enumLanguageClient;

	public MLTable.Language enumLanguageServer;

	private void OnDestroy()
	{
		// Passing null unregisters any back-key callback, so none is left pointing at this
		// destroyed screen.
		BackKeyChangeDelegate(null);
		dicWorldListIndex = null;
		dicInherit = null;
		dicRecommend = null;
	}

	public override IEnumerator CoStart()
	{
		// The debug branch loads the language tables from the inspector values; otherwise the
		// fields are read from the current settings.
		if (isInspectorDebug)
		{
			MLTable.Clear();
			MLTable.LoadTable(enumLanguageClient);
			ServerComWork.UserPrefs.SetLanguage(enumLanguageServer);
		}
		else
		{
			isActiveRecommend = AppGlobal.worldSelectOrigin == AppGlobal.WorldSelectOrigin.START_SEQ;
			isInvalidInherit = false;
			enumLanguageClient = MLTable.GetLanguage();
			enumLanguageServer = ServerComWork.UserPrefs.GetLanguage();
		}
		BGMManager.Play(BGMManager.RequestID.BGM_010);
		// The recommend button appears only when entered from the start sequence, and the back
		// button only otherwise.
		buttonRecommend.gameObject.SetActive(isActiveRecommend);
		buttonBack.gameObject.SetActive(!isActiveRecommend);
		// Decide stays disabled until SelectWorldList picks a world.
		ChangeValidButton(buttonDecide, false);
		objectSelectInfoBase.SetActive(false);
		dicWorldListIndex = new Dictionary<int, int>();
		if (IsValidNetwork())
		{
			SendServerMessage("common/WorldList.do", ServerConst.RESPONSE_TYPE.WorldList, 0);
		}
		else
		{
			GetServerMessage("WorldList.do", dummyWorldList);
		}
		yield return null;
	}

	public override string MakeURL(string _url_name)
	{
		return ServerComWork.stAuthURL + _url_name;
	}

	/// <summary>
	/// Every request carries the account credentials, language and build version. Auth also needs
	/// the selected world, so it must only be sent after a selection exists.
	/// </summary>
	public override void SetServerMessage(string _request_url, WWWForm _request_form, int _supplement_flag)
	{
		string buildVersion = BundleInfo.GetBuildVersion();
		_request_form.AddField("kc_id", ServerComWork.UserPrefs.GetKCID());
		_request_form.AddField("password", ServerComWork.UserPrefs.GetPassword());
		_request_form.AddField("language", (int)enumLanguageServer);
		_request_form.AddField("check_code", buildVersion);
		if (_request_url == "common/Auth.do")
		{
			WorldSelectListItem component = listWorld.GetItem(numSelectWorldIndex).gameObject.GetComponent<WorldSelectListItem>();
			_request_form.AddField("world_id", component.GetWorldInfo().numID);
			_request_form.AddField("cid", NativeService.GetInviteParamCid());
			_request_form.AddField("serial", NativeService.GetInviteParamSerial());
		}
	}

	/// <summary>
	/// Responses arrive here with the short URL, without the "common/" prefix used when sending.
	/// </summary>
	public override void GetServerMessage(string _request_url, Dictionary<string, object> _json_dictionary)
	{
		string authIp = string.Empty;
		if (_request_url == "WorldList.do")
		{
			dicRecommend = new Dictionary<RECOMMEND_AREA, int>();
			List<object> list = _json_dictionary["recommend"] as List<object>;
			// Each recommend entry is read for the key of every area in dicRecommendData; a second
			// entry would add the same area keys again, which makes Dictionary.Add throw.
			foreach (Dictionary<string, object> item in list)
			{
				foreach (KeyValuePair<RECOMMEND_AREA, RecommendInfo> item2 in dicRecommendData)
				{
					int value = Convert.ToInt32(item[item2.Value.stringNameJSON]);
					dicRecommend.Add(item2.Key, value);
				}
			}
			dicInherit = new SortedDictionary<long, int>();
			listWorld.ClearList(true);
			List<object> worldList = _json_dictionary["world_list"] as List<object>;
			foreach (Dictionary<string, object> world in worldList)
			{
				WorldInfo worldInfo = new WorldInfo();
				if (world.ContainsKey("is_new"))
				{
					worldInfo.isNew = Convert.ToInt32(world["is_new"]) != 0;
				}
				else
				{
					worldInfo.isNew = false;
				}
				// Inherit flags are ignored when isInvalidInherit is set.
				worldInfo.isInherit = false;
				if (world.ContainsKey("is_inherit") && !isInvalidInherit)
				{
					worldInfo.isInherit = Convert.ToInt32(world["is_inherit"]) != 0;
				}
				worldInfo.isFull = Convert.ToInt32(world["is_full"]) != 0;
				worldInfo.isRegist = Convert.ToInt32(world["is_regist_user"]) != 0;
				worldInfo.isMaintenance = Convert.ToInt32(world["is_maintenance"]) != 0;
				worldInfo.numID = Convert.ToInt32(world["world_id"]);
				worldInfo.numConnect = Convert.ToInt32(world["online"]);
				worldInfo.stringName = Convert.ToString(world["world_name"]);
				worldInfo.stringComment = Convert.ToString(world["info"]);
				worldInfo.stringSeason = Convert.ToString(world["season_name"]);
				worldInfo.stringStartDate = Convert.ToString(world["start_tm_str"]);
				worldInfo.stringVersion = Convert.ToString(world["version"]);
				// A world is marked recommended when any area recommends its id.
				worldInfo.isRecommend = dicRecommend.ContainsValue(worldInfo.numID);
				if (worldInfo.isInherit)
				{
					// Multiplying by 10 and adding the count keeps equal timestamps distinct.
					// Timestamps 100 and 200 give 1000 and 2001, stored as -1000 and -2001, so the
					// 200 world comes first.
					long key = Convert.ToInt64(world["timestamp_start"]) * 10 + dicInherit.Count;
					dicInherit.Add(-key, worldInfo.numID);
				}
				AddWorldList(worldInfo);
			}
			// Positions and the slider are updated once, after all items are added.
			listWorld.RepositionItems();
			sliderWorldList.AdjustSlider();
			int worldId = Convert.ToInt32(_json_dictionary["last_login_world_id"]);
			// An id of 0 falls back to the first world; this needs a non-empty list. An id not in
			// the list is ignored by SelectWorldList, leaving nothing selected.
			if (worldId == 0)
			{
				WorldSelectListItem component = listWorld.GetItem(0).gameObject.GetComponent<WorldSelectListItem>();
				worldId = component.GetWorldInfo().numID;
			}
			// Selection happens before TapRecommend, so a recommend or inherit dialog opens over
			// an already populated list.
			SelectWorldList(worldId, true);
			if (isActiveRecommend)
			{
				TapRecommend();
			}
			// isStarted is set only after the list is built and a world is selected.
			isStarted = true;
		}
		else if (_request_url == "Auth.do")
		{
			bool isNewUser = Convert.ToInt32(_json_dictionary["is_new_user"]) != 0;
			bool existUserName = Convert.ToInt32(_json_dictionary["exist_user_name"]) != 0;
			int id = Convert.ToInt32(_json_dictionary["user_id"]);
			string simFqdn = Convert.ToString(_json_dictionary["sim_fqdn"]);
			string actFqdn = Convert.ToString(_json_dictionary["act_fqdn"]);
			string actPort = Convert.ToString(_json_dictionary["act_port"]);
			ServerComWork.SetAuthInfo(id, simFqdn, actFqdn, actPort, authIp);
			// A new user takes priority over a missing user name; only users with both an account
			// and a name are set to LOGIN.
			if (isNewUser)
			{
				AppGlobal.start_seq_auth_type = AppGlobal.START_SEQ_AUTH_TYPE.REGIST_ACCOUNT;
			}
			else if (!existUserName)
			{
				AppGlobal.start_seq_auth_type = AppGlobal.START_SEQ_AUTH_TYPE.REGIST_NAME;
			}
			else
			{
				AppGlobal.start_seq_auth_type = AppGlobal.START_SEQ_AUTH_TYPE.LOGIN;
			}
			// The world saved to preferences is the one selected when Auth was sent.
			WorldSelectListItem component2 = listWorld.GetItem(numSelectWorldIndex).gameObject.GetComponent<WorldSelectListItem>();
			ServerComWork.UserPrefs.SetWorldID(component2.GetWorldInfo().numID);
			ServerComWork.UserPrefs.SetWorldName(component2.GetWorldInfo().stringName);
			ServerComWork.UserPrefs.SetSeasonName(component2.GetWorldInfo().stringSeason);
			NativeService.ClearInviteCode();
			ServerComWork.UserPrefs.Save();
			AppGlobal.Init();
			// These checks run after AppGlobal.Init; NONE and REGIST_NAME leave the screen
			// directly, and any other type sends the login request handled in GetJSON.
			if (AppGlobal.start_seq_auth_type == AppGlobal.START_SEQ_AUTH_TYPE.NONE)
			{
				StartCoroutine(CoExitScene("OpeningStart", false, false));
				return;
			}
			if (AppGlobal.start_seq_auth_type == AppGlobal.START_SEQ_AUTH_TYPE.REGIST_NAME)
			{
				StartCoroutine(CoExitScene("UserNameEntry", false, false));
				return;
			}
			SendServerMessage(BasePlayerLogin.callDelegate(true, ResponseSendServerMessage, null));
		}
		else if (_request_url == "Login.do")
		{
		}
	}

	protected override Dictionary<string, object> GetJSON(string _request_url, string _string_return)
	{
		// Login.do is handled during parsing: the server times are stored and the scene chosen
		// from start_seq is entered. The base result is still returned.
		if (_request_url == "Login.do")
		{
			BasePlayerLoginResponse basePlayerLoginResponse = new BasePlayerLoginResponse();
			BasePlayerLogin.Parse(_string_return, basePlayerLoginResponse);
			string loginNextScene = StartSequenceReq.GetLoginNextScene(basePlayerLoginResponse.m_loginInfo.start_seq);
			if (basePlayerLoginResponse.m_loginInfo.start_seq == 6)
			{
				AppGlobal.start_seq_opening_gacha_after = true;
			}
			ServerWebAccessMain.BaseRealTime = basePlayerLoginResponse.m_loginInfo.real_tm_msec;
			ServerWebAccessMain.BaseGameTime = basePlayerLoginResponse.m_loginInfo.game_tm_sec;
			StartCoroutine(CoExitScene(loginNextScene, false, false));
		}
		return base.GetJSON(_request_url, _string_return);
	}

	public override void GetServerMessageError(string _request_url, int _error_code)
	{
		StartCoroutine(GotoBackScene(_request_url, _error_code));
	}

	/// <summary>
	/// Polls each frame until ServerWebAccessMain.IsWaiting returns true, then goes back to where
	/// the screen was entered from.
	/// </summary>
	private IEnumerator GotoBackScene(string _request_url, int _error_code)
	{
		while (!ServerWebAccessMain.IsWaiting())
		{
			yield return null;
		}
		if (AppGlobal.worldSelectOrigin == AppGlobal.WorldSelectOrigin.OPTION)
		{
			StartCoroutine(CoExitScene("AccountTop", true, false));
		}
		else
		{
			StartCoroutine(CoExitScene("title", true, false));
		}
		yield return null;
	}

	/// <summary>
	/// Requires a current selection. It closes any open recommend or inherit dialog, fills the
	/// confirmation text by replacing "[world_No]" with the world name, and makes the back key
	/// cancel the dialog.
	/// </summary>
	public void TapDecide()
	{
		listRecommend.ClearList(true);
		objectRecommendDialog.SetActive(false);
		listInherit.ClearList(true);
		objectInheritDialog.SetActive(false);
		WorldSelectListItem component = listWorld.GetItem(numSelectWorldIndex).gameObject.GetComponent<WorldSelectListItem>();
		textCheckDialogMessage.Text = MLTable.GetString(1744);
		textCheckDialogMessage.Text = textCheckDialogMessage.Text.Replace("[world_No]", component.GetWorldInfo().stringName);
		objectCheckDialog.SetActive(true);
		GenericWindow componentInChildren = objectCheckDialog.GetComponentInChildren<GenericWindow>();
		componentInChildren.SetButton();
		BackKeyChangeDelegate(TapCheckDialogCancel);
	}

	private void TapBack()
	{
		if (AppGlobal.worldSelectOrigin == AppGlobal.WorldSelectOrigin.OPTION)
		{
			StartCoroutine(CoExitScene("AccountTop", false, false));
		}
		else
		{
			StartCoroutine(CoExitScene("title", false, false));
		}
	}

	private void TapRecommend()
	{
		// Inherit worlds take priority: if any exist, only the inherit dialog is shown, listed
		// newest first.
		if (dicInherit.Count > 0)
		{
			listInherit.ClearList(true);
			foreach (KeyValuePair<long, int> item in dicInherit)
			{
				AddInheritList(item.Value);
			}
			listInherit.RepositionItems();
			objectInheritDialog.SetActive(true);
			GenericWindow componentInChildren = objectInheritDialog.GetComponentInChildren<GenericWindow>();
			componentInChildren.SetButton();
			BackKeyChangeDelegate(TapInheritDialogCancel);
		}
		else
		{
			RecommendInfo recommendInfo;
			// The client language picks the area: Japanese uses JAPAN, Taiwan, Korean and Chinese
			// use ASIA, and all others use OTHER.
			switch (enumLanguageClient)
			{
			case MLTable.Language.Japanese:
				recommendInfo = dicRecommendData[RECOMMEND_AREA.JAPAN];
				break;
			case MLTable.Language.Taiwan:
			case MLTable.Language.Korean:
			case MLTable.Language.Chinese:
				recommendInfo = dicRecommendData[RECOMMEND_AREA.ASIA];
				break;
			default:
				recommendInfo = dicRecommendData[RECOMMEND_AREA.OTHER];
				break;
			}
			listRecommend.ClearList(true);
			foreach (RECOMMEND_AREA key in recommendInfo.listOrder)
			{
				// A key missing from dicRecommend throws here, so the world list response must
				// include every area listed in the chosen order.
				AddRecommendList(dicRecommend[key], dicRecommendData[key].enumTitleTextID);
			}
			listRecommend.RepositionItems();
			objectRecommendDialog.SetActive(true);
			GenericWindow componentInChildren2 = objectRecommendDialog.GetComponentInChildren<GenericWindow>();
			componentInChildren2.SetButton();
			BackKeyChangeDelegate(TapRecommendDialogCancel);
		}
	}

	private void TapCheckDialogDecide()
	{
		// Both buttons are disabled so the confirmation cannot be tapped again while Auth is
		// pending.
		ChangeValidButton(buttonCheckDialogDecide, false);
		ChangeValidButton(buttonCheckDialogCancel, false);
		if (IsValidNetwork())
		{
			SendServerMessage("common/Auth.do", ServerConst.RESPONSE_TYPE.WorldSelect, 0);
		}
		else
		{
			GetServerMessage("Auth.do", dummyWorldSelect);
		}
	}

	private void TapCheckDialogCancel()
	{
		objectCheckDialog.SetActive(false);
		BackKeyChangeDelegate(null);
	}

	private void TapRecommendDialogCancel()
	{
		objectRecommendDialog.SetActive(false);
		BackKeyChangeDelegate(null);
	}

	private void TapInheritDialogCancel()
	{
		objectInheritDialog.SetActive(false);
		BackKeyChangeDelegate(null);
	}

	private void AddInheritList(int _num_world_id)
	{
		GameObject gameObject = UnityEngine.Object.Instantiate(prefabInheritListItem) as GameObject;
		gameObject.SetActive(true);
		WorldSelectRecommendListItem component = gameObject.GetComponent<WorldSelectRecommendListItem>();
		// The id must be in dicWorldListIndex; dicInherit is filled from the same world list, so
		// its ids are present.
		WorldSelectListItem component2 = listWorld.GetItem(dicWorldListIndex[_num_world_id]).gameObject.GetComponent<WorldSelectListItem>();
		component.SetData(_num_world_id, component2.GetWorldInfo().stringName, string.Empty);
		listInherit.AddItem(gameObject);
	}

	private void AddRecommendList(int _num_world_id, ushort _num_text_id_title)
	{
		GameObject gameObject = UnityEngine.Object.Instantiate(prefabRecommendListItem) as GameObject;
		gameObject.SetActive(true);
		WorldSelectRecommendListItem component = gameObject.GetComponent<WorldSelectRecommendListItem>();
		// A world id of 0 or less shows the area title with an empty name; the item's SetData then
		// disables its button.
		if (_num_world_id > 0)
		{
			// Throws if a recommended id is missing from the world list.
			WorldSelectListItem component2 = listWorld.GetItem(dicWorldListIndex[_num_world_id]).gameObject.GetComponent<WorldSelectListItem>();
			component.SetData(_num_world_id, component2.GetWorldInfo().stringName, MLTable.GetString(_num_text_id_title));
		}
		else
		{
			component.SetData(0, string.Empty, MLTable.GetString(_num_text_id_title));
		}
		listRecommend.AddItem(gameObject);
	}

	private void AddWorldList(WorldInfo _add_world_data)
	{
		GameObject gameObject = UnityEngine.Object.Instantiate(prefabWorldListItem) as GameObject;
		gameObject.SetActive(true);
		WorldSelectListItem component = gameObject.GetComponent<WorldSelectListItem>();
		component.SetData(_add_world_data);
		// listWorld.Count is read before AddItem, so the stored index is the new item's position.
		// A duplicate world_id makes Add throw.
		dicWorldListIndex.Add(_add_world_data.numID, listWorld.Count);
		listWorld.AddItem(gameObject);
	}

	public void SelectWorldList(int _num_world_id, bool _is_adjust_position)
	{
		// An unknown id is ignored and the current selection is kept.
		if (!dicWorldListIndex.ContainsKey(_num_world_id))
		{
			return;
		}
		if (numSelectWorldIndex >= 0)
		{
			WorldSelectListItem component = listWorld.GetItem(numSelectWorldIndex).gameObject.GetComponent<WorldSelectListItem>();
			component.ChangeSelect(false);
		}
		objectSelectInfoBase.SetActive(true);
		numSelectWorldIndex = dicWorldListIndex[_num_world_id];
		WorldSelectListItem component2 = listWorld.GetItem(numSelectWorldIndex).gameObject.GetComponent<WorldSelectListItem>();
		textSelectWorldName.Text = component2.GetWorldInfo().stringName;
		textSelectStartDate.Text = component2.GetWorldInfo().stringStartDate;
		textSelectVersion.Text = component2.GetWorldInfo().stringVersion;
		// Comment lines fill the text fields in order; extra lines are dropped and unused fields
		// cleared. A comment "a\nb" with four fields sets fields 0 and 1 and clears 2 and 3.
		string[] array = component2.GetWorldInfo().stringComment.Split('\n');
		int i;
		for (i = 0; i < array.Length && i < textSelectComment.Length; i++)
		{
			textSelectComment[i].Text = array[i];
		}
		for (; i < textSelectComment.Length; i++)
		{
			textSelectComment[i].Text = string.Empty;
		}
		component2.ChangeSelect(true);
		// The scroll position is the index over Count - 1, so index 2 of 5 scrolls to 0.5. A
		// single item skips this, which also avoids dividing by zero.
		if (_is_adjust_position && listWorld.Count > 1)
		{
			listWorld.ScrollListTo((float)numSelectWorldIndex / (float)(listWorld.Count - 1));
		}
		ChangeValidButton(buttonDecide, true);
	}

	/// <summary>
	/// Keeps at most one callback registered: the previous one is unregistered first. Passing null
	/// only unregisters.
	/// </summary>
	private void BackKeyChangeDelegate(Action _set_action)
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
}
