/*
 * Drives the profile territory screen. It loads one page of a user's territories from the server,
 * fills two scroll lists from the same response and pages through them. It also lets the owner
 * rename a territory or jump to its map location. CoStart resolves which user is shown, then
 * AccessPage fetches data, or takes a finished prefetch, and rebuilds the lists. m_Mode is shared
 * by AccessPage and AccessName so that only one server call runs at a time. Renaming opens a
 * window, waits for its status, sends the new name and reloads the page.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using ProfileNS;

[AddComponentMenu("")]
public class ProfileTerritoryApplicationScript : MonoBehaviour
{
	public	const	int Scroll_Max = 6;					// 最大数

	/// <summary>
	/// EM_SERVER_REQUEST blocks new requests; EM_ERROR is set after a failed call and is cleared
	/// again by CoNameChange.
	/// </summary>
	protected enum EXEC_MODE : byte
	{
		EM_NORMAL,										// 通常
		EM_SERVER_REQUEST,								// サーバへ問い合わせ中（待ち）
		EM_ERROR,										// エラー
		EM_MAX
	}

	protected	EXEC_MODE						m_Mode;

	public		UIManager						m_uiManager = null;
	public		ProfileNetAccessScript			m_NetAccess = null;						// 通信処理

	protected	GameObject						m_OuterUI = null;
	private		ServerWebRequest.ResponseDelegate	m_dlgt;

	public		GameObject						m_PrefabList = null;					// リスト用プレハブ
	public		GameObject						m_PrefabResourse = null;				// リスト用プレハブ

	public		bool							m_UpdateFlag = false;					// アップデートフラグ

	public		UIScrollList					m_ScrollList = null;					// 建物リスト
	public		UIScrollList					m_ScrollResourseList = null;			// 建物リスト

	public		ArrowSliderScript				m_ArrowSlider;							// 建物リストスライダー
	public		ArrowSliderScript				m_ArrowResourseSlider;					// 建物リストスライダー

	public		GenericWindow					m_Window;

	public UITextField textField;
	public SpriteText spText;
	
	/// <summary>
	/// Filled from outside through SetId and SetText; CoNameChangeMan snapshots both values when
	/// the window opens.
	/// </summary>
	public int changeID = -1;
	public string territoryName;

	public void SetId( int id )
	{
		changeID = id;
	}

	public void SetText( string text )
	{
		territoryName = text;
	}
	
	public string GetText()
	{
		return textField.text;
	}


	public int m_UserID;

	void TerritoryTap()
	{
		// Clears the other list before reloading; each Init*List call skips filling any list whose
		// object is inactive in the hierarchy.
		m_ScrollResourseList.ClearList(true);
		StartCoroutine(CoTapTerritory());
	}
	void ResourseTap()
	{
		m_ScrollList.ClearList(true);
		StartCoroutine(CoTapResourse());
	}

	IEnumerator CoTapTerritory()
	{
		// Both taps reload with page -1, which leaves page out of the form.
		yield return StartCoroutine(AccessPage(-1));
	}
	IEnumerator CoTapResourse()
	{
		yield return StartCoroutine(AccessPage(-1));
	}

	IEnumerator CoStart()
	{
		// Takes the user ID handed over through AppGlobal; -1 means none was passed, so the
		// logged-in user's own ID is stored and read back instead.
		AppGlobal.RecvUserIDForProfile( ref ProfileContextScript.s_UserID );
		if(ProfileContextScript.s_UserID == -1)
		{
			AppGlobal.SetUserIDForProfile( ServerComWork.userID );
			AppGlobal.RecvUserIDForProfile( ref ProfileContextScript.s_UserID );
		}
		// Clears the handed-over ID so it is consumed only once.
		AppGlobal.SetUserIDForProfile( -1 );
		m_UserID		= ProfileContextScript.s_UserID;

		// Data is loaded before the fade-in, and input stays locked for the 0.2 second fade.
		yield return(StartCoroutine(AccessPage( -1 )));

		if(m_uiManager)
		{
			m_uiManager.LockInput();
		}
		FadeManager.BlackIn(0.2f);
		yield return(new WaitForSeconds(0.2f));
		if(m_uiManager)
		{
			m_uiManager.UnlockInput();
		}
	}


	// プリフェッチ待機処理
	IEnumerator WaitPrefetch()
	{
		// プリフェッチ中待機
		while(CommonPrefetch.Mode == CommonPrefetch.EXEC_MODE.BUSY)
		{
			yield return(null);
		}
		// プリフェッチ成功の場合
		m_NetUserProfileTerritoryRequest = CProfileTerritoryPrefetch.s_Result;
		// The prefetched request object has replaced m_NetUserProfileTerritoryRequest; resetting
		// lets the next AccessPage take the Init and Access path instead of waiting on a prefetch
		// again.
		CommonPrefetch.Reset();
	}


	IEnumerator AccessPage( int page )
	{
		// すでに通信中の場合は来たらダメ！
		if(m_Mode == EXEC_MODE.EM_SERVER_REQUEST)
		{
			yield break;
		}

		// Set before any yield, so a second call during the wait returns at the guard above.
		m_Mode		= EXEC_MODE.EM_SERVER_REQUEST;
		// While a prefetch is pending, its result is used as it is, so neither the page argument
		// nor m_UserID is sent on this path.
		if(CommonPrefetch.Mode!=CommonPrefetch.EXEC_MODE.IDLE)
		{
			yield return(StartCoroutine(WaitPrefetch()));
		}
		else if(m_NetAccess)
		{
			m_NetUserProfileTerritoryRequest.Init(m_UserID, page);
			yield return(StartCoroutine(m_NetAccess.Access(m_NetUserProfileTerritoryRequest)));
		}
		// Mode returns to normal before the error check, so on failure EM_ERROR overwrites it.
		m_Mode		= EXEC_MODE.EM_NORMAL;

		// エラー発生チェック
		if(m_NetUserProfileTerritoryRequest.IsError())
		{
			FadeManager.BlackIn(0);//見える方が見栄えが良いので…
			// A failed load leaves this screen for ProfileTop, storing m_UserID on the way.
			TapProfileTop();
			m_Mode	= EXEC_MODE.EM_ERROR;
			yield break;
		}

		// Server page numbers are clamped to at least 1; e.g. page 0 and page_max 0 display as
		// "1/1", and paging then stays on page 1.
		m_CurrentPage = System.Math.Max(m_NetUserProfileTerritoryRequest.ResponseData.m_data.page, 1);
		m_TotalPage   = System.Math.Max(m_NetUserProfileTerritoryRequest.ResponseData.m_data.page_max, 1);

		m_PageNumber.Text = string.Format("{0}/{1}", m_CurrentPage, m_TotalPage);
		
		// ページ数0の場合はリストの処理は行わない
		if(m_TotalPage<=0)
		{
			yield break;
		}
		// Both lists are rebuilt from the same response.
		InitList();
		InitResourseList();
	}


	public GameObject m_PrefabNameChange;							// 名前変更用Window

	private	bool		m_bNameChanging		= false;			// 名前変更中か(多重化防止)
	private	int			m_NameChangeID		= -1;
	private	string		m_ChangeTerritoryName	= "";


	protected ProfileNS.CNetUserProfileTerritoryRequest	m_NetUserProfileTerritoryRequest	=new ProfileNS.CNetUserProfileTerritoryRequest();
	protected ProfileNS.CNetUserProfileTerritoryNameChangeRequest	m_NetUserNameChangeRequest			=new ProfileNS.CNetUserProfileTerritoryNameChangeRequest();

	IEnumerator AccessName( string name )
	{
		// すでに通信中の場合は来たらダメ！
		if(m_Mode == EXEC_MODE.EM_SERVER_REQUEST)
		{
			yield break;
		}
		
		// Same single-request guard as AccessPage, shared through m_Mode.
		m_Mode		= EXEC_MODE.EM_SERVER_REQUEST;
		if(m_NetAccess)
		{
			m_NetUserNameChangeRequest.Init(m_NameChangeID, name);
			yield return(StartCoroutine(m_NetAccess.Access(m_NetUserNameChangeRequest)));
		}
		m_Mode		= EXEC_MODE.EM_NORMAL;

		// エラー発生チェック
		if(m_NetUserNameChangeRequest.IsError())
		{
			// Only a fatal error leaves the screen; otherwise EM_ERROR is left for CoNameChange to
			// clear.
			if(m_NetUserNameChangeRequest.IsFatal())
			{
				FadeManager.BlackIn(0);//見える方が見栄えが良いので…
				TapProfileTop();
			}
			m_Mode	= EXEC_MODE.EM_ERROR;
			yield break;
		}
	}

	IEnumerator CoNameChangeMan()
	{
		// Stays set for the whole window lifetime, including any reload, so OpenWindow ignores
		// repeated taps until it ends.
		m_bNameChanging = true;
		m_NameChangeID		= changeID;
		m_ChangeTerritoryName	= territoryName;
		yield return(StartCoroutine(CoNameChange()));
		m_bNameChanging = false;
	}

	// ***********************************************************************
	// * 建物名称変更処理
	// ***********************************************************************
	IEnumerator CoNameChange()
	{
		// If the prefab or its script is missing, the coroutine ends without contacting the
		// server.
		GameObject window = Instantiate(m_PrefabNameChange) as GameObject;
		if(window == null)
		{
			yield break;
		}

		SceneManager.AppendSceneRoot(window);

		ProfileTerritoryNameChangeWindowScript	script = window.GetComponent<ProfileTerritoryNameChangeWindowScript>();
		if(script==null)
		{
			yield break;
		}
		// Waits one frame so the new window's Start, which registers its length limiter, has run
		// before the current name is put in the field.
		yield return null;
		script.m_EditComment.Text = m_ChangeTerritoryName;

		// Polls each frame until a button or the back key sets a status.
		while(script.Status == ProfileTerritoryNameChangeWindowScript.STATUS.NONE)
		{
			yield return(null);
		}

		ProfileTerritoryNameChangeWindowScript.STATUS	result = script.Status;
		// The typed text is still read from script below; Destroy only takes effect at the end of
		// the frame.
		Destroy(window);		// ウィンドウ撤去
	
		switch(result)
		{
		// キャンセルまたは中断
		case ProfileTerritoryNameChangeWindowScript.STATUS.CANCEL:		// キャンセル
		case ProfileTerritoryNameChangeWindowScript.STATUS.CLOSE:		// クローズ
			yield break;												// 終了

		// Any status other than CANCEL or CLOSE, including OK and BACK, sends the edited text.
		default:														// 名前変更開始
			// サーバへの問い合わせ中待ち
			yield return(StartCoroutine(AccessName(script.m_EditComment.Text)));
			if(m_Mode == EXEC_MODE.EM_ERROR)
			{
				// Resets the error mode so later requests start from the normal state.
				m_Mode = EXEC_MODE.EM_NORMAL;
				yield break;
			}
			
			// Reloads with page -1 so the lists show the new name.
			yield return(StartCoroutine(AccessPage(-1)));
			if(m_Mode == EXEC_MODE.EM_ERROR)
			{
				m_Mode = EXEC_MODE.EM_NORMAL;
				yield break;
			}
			yield break;
		}
	}


	public void OpenWindow()
	{
		//ウィンドウ起動中
		if(m_bNameChanging)
		{
			return;
		}

		StartCoroutine(CoNameChangeMan());
	}

	
	// ***********************************************************************
	// * リスト表示関連
	// ***********************************************************************
	private void InitList()
	{
		CNetUserProfileTerritoryRequest.ProfileTerritoryResponse	respData = m_NetUserProfileTerritoryRequest.ResponseData;

		// リストクリア
		m_ScrollList.ClearList(true);
		// The list is cleared even when inactive, but filling and slider adjustment happen only
		// when it is active.
		if(m_ScrollList.gameObject.activeInHierarchy==false)
		{
			return;
		}

		for(int i = 0;i < respData.m_data.fields.Length;++i)
		{
			GameObject	item = Instantiate(m_PrefabList) as GameObject;
			if(item == null)
			{
				// A failed instantiation, or an item without ProfileTerritoryList, stops the loop;
				// later fields stay unlisted and the slider is not adjusted.
				return;
			}
	
			item.SetActive(true);
			
			ProfileTerritoryList	listScript = item.GetComponentInChildren<ProfileTerritoryList>();
			if(listScript == null)
			{
				return;
			}

			// SetButton runs before Set and reads the owner's m_UserID, not only the field data.
			listScript.SetButton(respData.m_data.fields[i].type);
			// TapTerritory becomes the row's tap callback, so tapping the row calls back with this
			// field.
			listScript.Set(respData.m_data.fields[i], TapTerritory);

			m_ScrollList.AddItem(item);
		}

		// スライダを再調整する (uGUIで使用しない)
		m_ArrowSlider.AdjustSlider();
	}


	private void InitResourseList()
	{
		CNetUserProfileTerritoryRequest.ProfileTerritoryResponse	respData = m_NetUserProfileTerritoryRequest.ResponseData;

		// リストクリア
		m_ScrollResourseList.ClearList(true);
		if(m_ScrollResourseList.gameObject.activeInHierarchy==false)
		{
			return;
		}

		for(int i = 0;i < respData.m_data.fields.Length;++i)
		{
			// Each field gets one row from m_PrefabResourse, with TapResourseTerritory as its
			// callback.
			GameObject	item = Instantiate(m_PrefabResourse) as GameObject;

			item.SetActive(true);

			ProfileTerritoryResourseList	listScript = item.GetComponentInChildren<ProfileTerritoryResourseList>();

			listScript.SetButton(respData.m_data.fields[i].type);
			
			listScript.Set(respData.m_data.fields[i], TapResourseTerritory);
			
			m_ScrollResourseList.AddItem(item);
		}

		// スライダを再調整する (uGUIで使用しない)
		m_ArrowResourseSlider.AdjustSlider();
	}

	void Start()
	{
		BGMManager.Play(BGMManager.RequestID.BGM_010);
		// Pushes a fresh back-key layer and registers TapProfileTop in it; OnDestroy unregisters
		// and pops in reverse order.
		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate(TapProfileTop);
		StartCoroutine(CoStart());
	}

	void OnDestroy()
	{

		QuitManager.UnregisterBackDelegate(TapProfileTop);
		QuitManager.PopBackDelegate();
	}

	IEnumerator CoTerritory(int field_id, int type, int sub_type)
	{
		bool showTown = false;
		// A field counts as a town when its type is TOWN, or when it is a BUILD whose sub_type is
		// TOWN.
		if(type == (int)SIM_WORLD_ID.TOWN)
		{
			showTown = true;
		}
		else if(type == (int)SIM_WORLD_ID.BUILD)
		{
			if(sub_type == (int)SIM_BUILD_TYPE.TOWN)
			{
				showTown = true;
			}
		}

		// The choice window appears only for towns, only when s_TownShow is set, and only when the
		// profile is not the player's own; otherwise the tap goes straight to the map.
		if(showTown && ProfileContextScript.s_TownShow && !ProfileContextScript.IsShowMyProfile())
		{
			var createObject = ResourceManager.Load("SIM/Profile/ProfileTerritorySelectWindow");
			GameObject window = Instantiate(createObject) as GameObject;
			SceneManager.AppendSceneRoot(window);
			window.transform.position = new Vector3(0, 0, -3);
			ProfileTerritorySelectWindowScript script = window.GetComponent<ProfileTerritorySelectWindowScript>();
			// Waits until the window reports either a status or a selection.
			while(script.Status == ProfileTerritorySelectWindowScript.STATUS.NONE
				&& script.SelectStatus == ProfileTerritorySelectWindowScript.SELECT_STATUS.NONE)
			{
				yield return (null);
			}

			ProfileTerritorySelectWindowScript.SELECT_STATUS retSelect = script.SelectStatus;
			Destroy(window);		// ウィンドウ撤去
			script = null;
			window = null;
			// VIEW opens the field detail scene for this field and stores the profile user ID;
			// without a UICommon it falls through to the map jump.
			if(retSelect == ProfileTerritorySelectWindowScript.SELECT_STATUS.VIEW)
			{
				var uicommon = GetComponent<UICommon>();
				if(uicommon)
				{
					AppGlobal.fieldMapDetailJumpID = field_id;
					StartCoroutine(uicommon.WaitFadeOut("FieldMapDetail"));
					AppGlobal.SetUserIDForProfile( ProfileContextScript.s_UserID );
					yield break;
				}
			}
			else if(retSelect != ProfileTerritorySelectWindowScript.SELECT_STATUS.MOVE)
			{
				// Anything other than VIEW or MOVE ends without moving.
				yield break;
			}
		}

		// マップへ移動
		UICommon common = GetComponent<UICommon>();
		if(common)
		{
			// The target field is stored in AppGlobal before the map button handler runs.
			AppGlobal.fieldJumpID = field_id;
			common.PushMapButton();
		}
	}
	public void TapTerritory(SIM_ProfileTerriory.SIM_ProfileTerrioryField fields)
	{
		StartCoroutine(CoTerritory(fields.id, fields.type, fields.sub_type));
	}
	
	public void TapResourseTerritory(SIM_ProfileTerriory.SIM_ProfileTerrioryField fields)
	{
		StartCoroutine(CoTerritory(fields.id, fields.type, fields.sub_type));
	}
	
	public void TapProfileTop()
	{
		UICommon common = GetComponent<UICommon>();
		if(common)
		{
			// Stores m_UserID for the next scene in the same slot that CoStart reads on entry.
			AppGlobal.SetUserIDForProfile( m_UserID );
			StartCoroutine(common.WaitFadeOut("ProfileTop"));
		}
	}

	public	SpriteText		m_PageNumber;
	
	protected	int								m_CurrentPage;						// 現在ページ
	protected	int								m_TotalPage;						// 全体ページ数
	
	private void SetPage( int page )
	{
		// Requesting the page already shown does nothing, so the clamped taps below are no-ops at
		// either end.
		if(page != m_CurrentPage)
		{
			StartCoroutine(AccessPage( page ));
		}
	}
	private void TapNext()
	{
		// Clamped to the last page; e.g. on page 3 of 3 this gives 3, so SetPage sends nothing.
		int		page	= System.Math.Min( m_CurrentPage + 1, m_TotalPage );
		SetPage( page );
	}
	private void TapBefore()
	{
		// Clamped to 1; on page 1 nothing is requested.
		int		page	= System.Math.Max( m_CurrentPage - 1, 1 );
		SetPage( page );
	}
	private void TapFirst()
	{
		SetPage( 1 );
	}
	private void TapLast()
	{
		SetPage( m_TotalPage );
	}

}
