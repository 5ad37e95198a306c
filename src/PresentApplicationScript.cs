/*
 * Runs the present-list screen. It loads one page of presents, either from a finished prefetch or
 * by a server request, and builds a scroll-list row for each present. It also runs the flows for
 * claiming one present, claiming or deleting the checked presents, sorting, filtering and jumping
 * to a page. AccessPage always builds the list request from the shared page, sort and filter
 * fields. Each claim or delete flow that gets as far as its server call ends with Restart, which
 * reloads the current page. Every dialog is handled the same way: instantiate a prefab, poll its
 * Status once per frame until it leaves NONE, copy the result, then destroy the window.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;		// StringBuilder
using System.Runtime.InteropServices;	// DllImport

///  メインクラス
[AddComponentMenu("")]
public class PresentApplicationScript : MonoBehaviour {
	/// <summary>
	/// Row prefab used when IsSkillOwnMonster is false for the present's monster;
	/// m_PrefabListItemMns is used when it is true.
	/// </summary>
	public	GameObject		m_PrefabListItem;
	public	GameObject		m_PrefabListItemMns;

	public Camera				m_UICamera;
	public UIScrollList			m_ScrollList;
	public ArrowSliderScript	m_ArrowSlider;
	public UIManager			m_uiManager;
	/// <summary>
	/// Points at the window most recently created by CallConfirmWindow or CallMessageWindow.
	/// TapMenu does nothing while this is set, and CloseWindow destroys it and clears it.
	/// </summary>
	protected GameObject		m_OuterUI;
	public ShopNetAccessScript	m_NetAccess;	// 通信
	private PresentListPrefabs	m_Prefabs = new PresentListPrefabs();
	public SpriteText			m_PageNumber;	// ページ番号
	/// <summary>
	/// InitItems sets this to at least 1. CoSort and CoFilter reset it to 0, so the following
	/// Restart requests page 0, the same page CoStart asks for on first load.
	/// </summary>
	protected int				m_CurrentPage = 0;		// 現在のページ
	protected int				m_TotalPage = 0;			// ページ数
	public SpriteText 			m_MessageSelectPresent;
	public SpriteText 			m_MessageNoPresent;
	public UIStateToggleBtn		m_BtnCheckAll;
	public UIButton				m_BtnGetAll;
	public InformationBarScript m_InformationBar;

	/// <summary>
	/// Each request object is created once and reused. Init refills its parameters before every
	/// Access, and its ResponseData is read after the access completes.
	/// </summary>
	protected PresentNS.CNetPresentListRequest			m_NetPresentListRequest = new PresentNS.CNetPresentListRequest();
	protected PresentNS.CNetPresentGetConfirmRequest	m_NetPresentGetConfirmRequest = new PresentNS.CNetPresentGetConfirmRequest();
	protected PresentNS.CNetPresentGetRequest			m_NetPresentGetRequest = new PresentNS.CNetPresentGetRequest();
	protected PresentNS.CNetPresentMultiGetConfirmRequest m_NetPresentMultiGetConfirmRequest = new PresentNS.CNetPresentMultiGetConfirmRequest();
	protected PresentNS.CNetPresentMultiGetRequest m_NetPresentMultiGetRequest = new PresentNS.CNetPresentMultiGetRequest();
	protected PresentNS.CNetPresentDeleteRequest m_NetPresentDeleteRequest = new PresentNS.CNetPresentDeleteRequest();

	// sorting
	protected int m_sort_key = 0;
	/// <summary>
	/// Sort and filter values are passed unchanged into every list request. A filter value of -1
	/// matches index 0 of both id tables in the filter window.
	/// </summary>
	protected int m_sort_type = 1;

	// categories
	protected int m_filter_key = -1;
	protected int m_filter_rarity = -1;
	
	// utility functions
	
	// 選択チェックボックスONの数を数える
	private int CountCheck() {
		// Counts rows whose first PresentListItemScript, inactive children included, reports
		// checked. Rows without that component are skipped rather than ending the count.
		int count = 0;
		for (int i = 0; i < m_ScrollList.Count; ++i) {
			IUIListObject obj = m_ScrollList.GetItem(i);
			PresentListItemScript[] sulist = obj.gameObject.GetComponentsInChildren<PresentListItemScript>(true);
			if (sulist == null || sulist.Length <= 0)
				continue;
			PresentListItemScript su = sulist[0];
			if (su == null)
				continue;
			if (su.GetBtnChecked())
				++count;
		}
		return count;
	}
	
	// ALLボタン表示に反映
	private void UpdateAllGetButton() {
		// With 3 checked rows, [VALUE_1] in the localized label becomes "3" and the button is
		// enabled; with 0 checked rows it is disabled.
		int all_count = CountCheck();

		// 選択オブジェクト数を反映
		string str;
		str = MLTable.GetString(ML.Message.MENU_SEA_DETAIL_WITH_HOWMANY_ARG);
		str = str.Replace("[VALUE_1]", all_count.ToString());
		m_BtnGetAll.spriteText.Text = str;
		m_BtnGetAll.controlIsEnabled = all_count > 0;
	}
	
	// スキルを所有するキャラか
	private bool IsSkillOwnMonster(SIM_Monster mns) {
		// Returns true whenever both the monster and its skills array are non-null, even if the
		// array is empty.
		if (mns == null || mns.skills == null)
			return false;

		return true;
	}

	// プレゼントリストを作る
	private IEnumerator InitItems() {
		// clean up before we make new items
		m_ScrollList.ClearList(true);
		// Old rows are removed and unused assets released before the new page's rows are
		// instantiated.
		AppGlobal.UnloadUnusedAssets();

		// get the page
		// 現在のページ数
		m_CurrentPage = Math.Max(m_NetPresentListRequest.ResponseData.data.page, 1);
		// Both values are clamped to at least 1, so a response with page 0 and page_max 0 is shown
		// as "1/1".
		m_TotalPage = Math.Max(m_NetPresentListRequest.ResponseData.data.page_max, 1);
		
		// For page 2 of 5 the label reads "2/5".
		m_PageNumber.Text = string.Format("{0}/{1}", m_CurrentPage, m_TotalPage);

		if (m_TotalPage <= 0) {
			yield break;
		}

		// With an empty presents array, the "no present" message is shown and no rows are built.
		SIM_PresentList list = m_NetPresentListRequest.ResponseData.data;

		// プレゼントがあるならばEna
		if (list.presents.Length > 0) {
			m_MessageSelectPresent.gameObject.SetActive(true);
			m_MessageNoPresent.gameObject.SetActive(false);
		} else {
			m_MessageSelectPresent.gameObject.SetActive(false);
			m_MessageNoPresent.gameObject.SetActive(true);
		}

		for (int i = 0; i < list.presents.Length; ++i) {
			// 画面のリストに載せるプレゼント１オブジェクトのプレハブ
			GameObject prefab;
			if ( IsSkillOwnMonster(list.presents[i].monster) ) {
				prefab = m_PrefabListItemMns;
			} else {
				prefab = m_PrefabListItem;
			}

			// If instantiation or the row script lookup fails, the coroutine ends here. Rows
			// already added stay, and the slider, button and toggle refresh at the end is skipped.
			GameObject newInstance = Instantiate(prefab) as GameObject;
			if (newInstance == null) {
				yield break;
			}
			newInstance.SetActive(true);
			PresentListItemScript Script = newInstance.GetComponentInChildren<PresentListItemScript>();
			if(Script == null) {
				yield break;
			}

			// Wires the row's callbacks: TapItem claims that present, TapCard opens its card
			// window, and TapCheck refreshes the claim-all button.
			Script.Set(m_Prefabs, list.presents[i], TapItem, TapCard, TapCheck);
			m_ScrollList.AddItem(newInstance);
		}

		// Waits one frame after the rows are added, then adjusts the slider, recounts the checks
		// and sets the check-all toggle to OFF.
		yield return null;

		m_ArrowSlider.AdjustSlider();
		UpdateAllGetButton();
		m_BtnCheckAll.SetToggleState("OFF");
	}

	// ページ切り替え
	private IEnumerator AccessPage(int page) {
		// Sends the list request with the current sort and filter. If the request errors, the
		// existing rows are left as they are; otherwise the list is rebuilt from the new response.
		if (m_NetAccess == null) {
			yield break;
		}
		
		m_NetPresentListRequest.Init(page, m_sort_key, m_sort_type, m_filter_key, m_filter_rarity);
		yield return StartCoroutine(m_NetAccess.Access(m_NetPresentListRequest));

		if (m_NetPresentListRequest.IsError()) {
			yield break;
		}

		yield return StartCoroutine(InitItems());
	}
	
	// 起動時のフェッチ処理
	private IEnumerator Prefetch() {
		// Polls every frame until the shared prefetch is no longer BUSY. On an error the prefetch
		// state is reset and the player is sent to the base screen.
		while (CommonPrefetch.Mode == CommonPrefetch.EXEC_MODE.BUSY) {
			yield return null;
		}
		if (CommonPrefetch.LatestError != CommonPrefetch.ERROR_MODE.NONE) {
			CommonPrefetch.Reset();
			TapCity();
			yield break;
		}
		
		// Adopts the prefetched request object as the list request. Later error checks and page
		// data, including those in CoStart, read this object.
		m_NetPresentListRequest = CPresentPrefetch.s_Result;
		CommonPrefetch.Reset();

		yield return StartCoroutine(InitItems());
	}

	// Use this for initialization
	private IEnumerator CoStart() {
		// The screen is held black until the first page is loaded, whether by the prefetch or by a
		// request for page 0.
		FadeManager.SetBlack();

		if (CommonPrefetch.Mode != CommonPrefetch.EXEC_MODE.IDLE) {
			yield return StartCoroutine(Prefetch());
		} else {
			yield return StartCoroutine(AccessPage(0));
		}
		
		if (m_NetPresentListRequest.IsError()) {
			TapCity();
			yield break;
		}

		// Input is locked for the 0.2 second fade-in and unlocked once the wait ends.
		if (m_uiManager)
			m_uiManager.LockInput();
		
		FadeManager.BlackIn(0.2f);
		yield return new WaitForSeconds(0.2f);
		
		if (m_uiManager)
			m_uiManager.UnlockInput();
	}

	// 情報リクエストし直す
	private IEnumerator CoRestart() {
		// Reloads the page held in m_CurrentPage. An error sends the player back to the base
		// screen.
		yield return StartCoroutine(AccessPage(m_CurrentPage));
		if (m_NetPresentListRequest.IsError()) {
			TapCity();
			yield break;
		}
	}

	// リクエストし直す
	private void Restart() {
		StartCoroutine(CoRestart());
	}

	/// <summary>
	/// Initializes the row prefab set before Start, so it is ready before InitItems passes it to
	/// any row.
	/// </summary>
	void Awake() {
		m_Prefabs.Init();
	}

	// Use this for initialization
	void Start () {
		if (m_UICamera != null) {
			// Sets the UI camera's orthographic size from the app's standard value.
			m_UICamera.orthographicSize = AppGlobal.GetStandardOrthographicSize();
		}
		BGMManager.Play(BGMManager.RequestID.BGM_010);

		StartCoroutine(CoStart());
	}



	// メニューボタンタップで開かれるウィンドウを探す
	// FindObjectOfTypeにより検索
	private void TapMenu() {
		// Does nothing while a window is already recorded in m_OuterUI.
		if (m_OuterUI != null) {
			return;
		}

		// upper bar
		UICommon uc = gameObject.GetComponent<UICommon>();
		if (uc) {
			uc.SendMessage("PushOtherButton");
		}
		
		m_OuterUI = FindObjectOfType(typeof(GenericWindow)) as GameObject;
		if (m_OuterUI == null)
			return;
	}

	// 拠点タップで拠点へ
	void TapCity() {
		// Locks input before sending PushCityButton so no further taps are handled during the
		// transition. Without a UICommon component nothing happens.
		UICommon uc = this.gameObject.GetComponent<UICommon>();
		if (uc) {
			if (m_uiManager)
				m_uiManager.LockInput();
			uc.SendMessage("PushCityButton");
		}
	}
	// ユニットタップでユニット編成へ
	void TapUnit() {
		UICommon uc = this.gameObject.GetComponent<UICommon>();
		if (uc) {
			if (m_uiManager)
				m_uiManager.LockInput();
			uc.SendMessage("PushUnitButton");
		}
	}

	/// <summary>
	/// Starts the network prefetch for the next scene, locks input, fades to black over 0.2
	/// seconds, then loads that scene.
	/// </summary>
	private IEnumerator WaitFadeOut(string next_scene) {
		CNetworkPrefetch.instance.Prefetch(next_scene);

		if (m_uiManager)
			m_uiManager.LockInput();
		FadeManager.BlackOut(0.2f);
		yield return new WaitForSeconds(0.2f);
		SceneTransitionScript.LoadLevel(next_scene);
	}
	
	private IEnumerator ItemFlow(SIM_PresentList.Present present) {
		// Asks the server to confirm the claim. If the monster box or item box is full, a message
		// is shown and nothing is claimed. Otherwise an optional world confirmation is shown, then
		// the prize description; only OK on every step sends the claim request. The flow then
		// reloads the page.
		m_NetPresentGetConfirmRequest.Init(present.type, present.id);
		yield return StartCoroutine(m_NetAccess.Access(m_NetPresentGetConfirmRequest));

		if (m_NetPresentGetConfirmRequest.IsError()) {
			// ダイアログ出して終了
			yield break;
		}

		// Either flag being nonzero is enough to stop the claim.
		if(m_NetPresentGetConfirmRequest.ResponseData.data.is_monster_full != 0 ||
			m_NetPresentGetConfirmRequest.ResponseData.data.is_item_full != 0)
		{
			string Message = MLTable.GetString(ML.Message.POLE_WARNING);				//塀の管理外メッセージ
			PoleGenericWindowScript presentwindow = CallMessageWindow(Message);
			while(presentwindow.Status == PoleGenericWindowScript.STATUS.NONE) {
				yield return null;
			}
			Destroy(presentwindow.gameObject);
			yield break;
		}
		// The world text is shown only when the server flags it; any answer other than OK ends the
		// flow.
		if(m_NetPresentGetConfirmRequest.ResponseData.data.is_world_common != 0)
		{
			string Message = HTMLUtility.ProcessNewLine(m_NetPresentGetConfirmRequest.ResponseData.data.world_common_str);				//ワールド確認メッセージ
			PoleGenericWindowScript presentwindow = CallConfirmWindow(Message);


			while(presentwindow.Status == PoleGenericWindowScript.STATUS.NONE) {
				yield return null;
			}
			// The status is copied before the window is destroyed, because it cannot be read
			// afterwards.
			PoleGenericWindowScript.STATUS ret = presentwindow.Status;
			Destroy(presentwindow.gameObject);
			if(ret != PoleGenericWindowScript.STATUS.OK)
				yield break;
		}
		string str = HTMLUtility.ProcessNewLine(m_NetPresentGetConfirmRequest.ResponseData.data.prize_desc);				//メッセージ
		PoleGenericWindowScript window = CallConfirmWindow(str);
		

		while(window.Status == PoleGenericWindowScript.STATUS.NONE) {
			yield return null;
		}
		PoleGenericWindowScript.STATUS status = window.Status;
		Destroy(window.gameObject);
		if(status != PoleGenericWindowScript.STATUS.OK)
			yield break;

		m_NetPresentGetRequest.Init(present.type, present.id);
		yield return StartCoroutine(m_NetAccess.Access(m_NetPresentGetRequest));
		Restart();
	}
	// (お知らせ)タップ
	private void TapItem(SIM_PresentList.Present present) {
		StartCoroutine(ItemFlow(present));
	}

	// 塀画面に確認(OK)(CANCEL)メッセージを表示させるウィンドウ呼び出し
	// message 	確認メッセージ
	// 戻り値 ウィンドウ
	public PoleGenericWindowScript CallConfirmWindow(string message)
	{
		// Points m_OuterUI at a new confirm window placed at z -3. Returns null if the prefab does
		// not instantiate or has no GenericWindow child; otherwise the text is set and the
		// PoleGenericWindowScript is returned.
		if(m_OuterUI != null)
		{
			m_OuterUI = null;
		}
		m_OuterUI = Instantiate(ResourceManager.Load("SIM/Present/Prefabs/PresentConfirmWindow")) as GameObject;
		if(m_OuterUI == null)
		{
			return null;
		}
		m_OuterUI.transform.position = new Vector3(0, 0, -3.0f);
		SceneManager.AppendSceneRoot(m_OuterUI);
		GenericWindow Window = m_OuterUI.GetComponentInChildren(typeof(GenericWindow)) as GenericWindow;
		if(Window == null)
		{
			return null;
		}
		Window.m_Text = message;
		return m_OuterUI.GetComponent<PoleGenericWindowScript>();
	}

	// 塀画面にメッセージを表示させるウィンドウ呼び出し
	// message 	確認メッセージ
	// 戻り値 ウィンドウ
	public PoleGenericWindowScript CallMessageWindow(string message)
	{
		// Same steps as CallConfirmWindow, but with the message-only window prefab.
		if(m_OuterUI != null)
		{
			m_OuterUI = null;
		}

		m_OuterUI = Instantiate(ResourceManager.Load("SIM/Present/Prefabs/PresentMessageWindow")) as GameObject;
		if(m_OuterUI == null)
		{
			return null;
		}
		m_OuterUI.transform.position = new Vector3(0, 0, -3.0f);
		SceneManager.AppendSceneRoot(m_OuterUI);
		GenericWindow Window = m_OuterUI.GetComponentInChildren(typeof(GenericWindow)) as GenericWindow;
		if(Window == null)
		{
			return null;
		}
		Window.m_Text = message;
		return m_OuterUI.GetComponent<PoleGenericWindowScript>();
	}

	// 塀のウィンドウ閉じる
	private void CloseWindow()
	{
		if(m_OuterUI)
		{
			Destroy(m_OuterUI);
			m_OuterUI = null;
		}
	}

	/// 参照ページ設定
	private void SetPage(int page) {
		// A request is sent only when the target differs from the current page. For example, on
		// page 5 of 5, TapNext computes Min(6, 5) = 5 and sends nothing.
		if (page != m_CurrentPage) {
			StartCoroutine(AccessPage(page));
		}
	}
	
	// 次へ(>)
	private void TapNext() {
		int target_page = Math.Min(m_CurrentPage + 1, m_TotalPage);
		SetPage(target_page);
	}
	// 戻る(<)
	private void TapBefore() {
		// On page 1 this computes Max(0, 1) = 1, so SetPage sends nothing.
		int target_page = Math.Max(m_CurrentPage - 1, 1);
		SetPage(target_page);
	}
	// はじめ(<<)
	private void TapFirst() {
		SetPage(1);
	}
	// おわり(>>)
	private void TapLast() {
		SetPage(m_TotalPage);
	}

	// 全チェック操作
	private void TapCheckAll() {
		// Reads the toggle's state after the tap. ON checks every row, and any other state
		// unchecks every row.
		bool bAllChecked = m_BtnCheckAll.StateNum == m_BtnCheckAll.GetStateIndex("ON");

		for (int i = 0; i < m_ScrollList.Count; ++i) {
			IUIListObject obj = m_ScrollList.GetItem(i);
			PresentListItemScript[] arr_su = obj.gameObject.GetComponentsInChildren<PresentListItemScript>(true);
			if (arr_su[0] == null)
				return;
			arr_su[0].BtnCheck(bAllChecked);
		}

		UpdateAllGetButton();
	}

	private void TapGetAll() {
		// Collects the presents from checked rows in list order. If none are checked, nothing is
		// sent.
		List<SIM_PresentList.Present> list = new List<SIM_PresentList.Present>();
		for (int i = 0; i < m_ScrollList.Count; ++i) {
			IUIListObject obj = m_ScrollList.GetItem(i);
			PresentListItemScript[] sulist = obj.gameObject.GetComponentsInChildren<PresentListItemScript>(true);
			if (sulist == null || sulist.Length <= 0)
				return;
			PresentListItemScript su = sulist[0];
			if (su == null)
				return;
			if (su.GetBtnChecked())
				list.Add(su.Present);
		}

		if (list.Count <= 0)
			return;

		StartCoroutine(MultiGetFlow(list));
	}

	/// <summary>
	/// Collects checked rows the same way as TapGetAll, then starts the delete flow.
	/// </summary>
	private void TapDeleteAll() {
		List<SIM_PresentList.Present> list = new List<SIM_PresentList.Present>();
		for (int i = 0; i < m_ScrollList.Count; ++i) {
			IUIListObject obj = m_ScrollList.GetItem(i);
			PresentListItemScript[] sulist = obj.gameObject.GetComponentsInChildren<PresentListItemScript>(true);
			if (sulist == null || sulist.Length <= 0)
				return;
			PresentListItemScript su = sulist[0];
			if (su == null)
				return;
			if (su.GetBtnChecked())
				list.Add(su.Present);
		}

		if (list.Count <= 0)
			return;

		StartCoroutine(MultiDeleteFlow(list));
	}
	
	void CloseCardWindow() {
		if (m_instanceCardWindow != null) {
			Destroy(m_instanceCardWindow);
			m_instanceCardWindow = null;
		}
	}
	
	private GameObject m_instanceCardWindow = null;
	/// <summary>
	/// Only one card window can be open at a time. Its close delegate, CloseCardWindow, destroys it
	/// and clears this field so another can open.
	/// </summary>
	void TapCard(SIM_Monster monster) {
		if (m_instanceCardWindow != null) {
			return;
		}

		m_instanceCardWindow = Instantiate(ResourceManager.Load("SIM/Auction/Prefabs/AuctionLineupCardWindow")) as GameObject;
		if (m_instanceCardWindow == null) {
			return;
		}

		SceneManager.AppendSceneRoot(m_instanceCardWindow);
		
		Vector3 loc_pos = m_instanceCardWindow.transform.position;
		// Only the z value is changed, to -1; x and y keep the instantiated position.
		loc_pos.z = -1.0f;
		m_instanceCardWindow.transform.localPosition = loc_pos;

		AuctionLineupCardWindowScript script = m_instanceCardWindow.GetComponent<AuctionLineupCardWindowScript>();
		if (script == null) {
			Destroy(m_instanceCardWindow);
			m_instanceCardWindow = null;
			return;
		}
		
		script.SetInitData(monster);

		script.DlgtOnClose = CloseCardWindow;
	}

	void TapCheck() {
		UpdateAllGetButton();
	}
	
	private IEnumerator MultiGetFlow(List<SIM_PresentList.Present> presents) {
		// Copies ids in list order, so presents with ids 11 and 12 give {11, 12}. The type sent to
		// the server comes from the first present only.
		int present_type = -1;
		int[] present_ids = new int[presents.Count];
		{
			int i = 0;
			while (i < presents.Count) {
				present_ids[i] = presents[i].id;
				++i;
			}
			present_type = presents[0].type;
		}
		m_NetPresentMultiGetConfirmRequest.Init(present_type, present_ids);
		yield return StartCoroutine(m_NetAccess.Access(m_NetPresentMultiGetConfirmRequest));

		if (m_NetPresentMultiGetConfirmRequest.IsError()) {
			// ダイアログ出して終了
			yield break;
		}
		
		// A non-empty not_prize_str means a message is shown and nothing is claimed.
		if(m_NetPresentMultiGetConfirmRequest.ResponseData.data.not_prize_str.Length > 0)
		{
			string Message = HTMLUtility.ProcessNewLine(m_NetPresentMultiGetConfirmRequest.ResponseData.data.not_prize_str);				//塀の管理外メッセージ
			PoleGenericWindowScript presentwindow = CallMessageWindow(Message);
			while(presentwindow.Status == PoleGenericWindowScript.STATUS.NONE) {
				yield return null;
			}
			Destroy(presentwindow.gameObject);
			yield break;
		}

		string str = HTMLUtility.ProcessNewLine(m_NetPresentMultiGetConfirmRequest.ResponseData.data.confirm_desc);				//メッセージ
		PoleGenericWindowScript window = CallConfirmWindow(str);
		
		while(window.Status == PoleGenericWindowScript.STATUS.NONE) {
			yield return null;
		}
		PoleGenericWindowScript.STATUS status = window.Status;
		Destroy(window.gameObject);
		if(status != PoleGenericWindowScript.STATUS.OK) {
			yield break;
		}

		// Sends the same type and ids that were confirmed.
		m_NetPresentMultiGetRequest.Init(present_type, present_ids);
		yield return StartCoroutine(m_NetAccess.Access(m_NetPresentMultiGetRequest));

		if (m_NetPresentMultiGetRequest.IsError()) {
			yield break;
		}

		{
			// The success text is the confirm response's prize_desc and is shown for 1.5 seconds
			// before the page reloads.
			string Message = HTMLUtility.ProcessNewLine(m_NetPresentMultiGetConfirmRequest.ResponseData.data.prize_desc);				//メッセージ
			m_InformationBar.PushMessage(Message, 1.5f);
		}
		Restart();
	}

	private IEnumerator MultiDeleteFlow(List<SIM_PresentList.Present> presents) {
		// Asks for a fixed localized confirmation. On OK it sends the delete, shows each returned
		// telop line for 1.5 seconds, then reloads the page.
		int[] present_ids = new int[presents.Count];
		{
			int i = 0;
			while (i < presents.Count) {
				present_ids[i] = presents[i].id;
				++i;
			}
		}

		{
			string Message = MLTable.GetString(ML.Message.SHOP_PRESENT_DELETE);				//メッセージ
			PoleGenericWindowScript presentwindow = CallConfirmWindow(Message);
			while(presentwindow.Status == PoleGenericWindowScript.STATUS.NONE) {
				yield return null;
			}
			PoleGenericWindowScript.STATUS ret = presentwindow.Status;
			Destroy(presentwindow.gameObject);
			if(ret != PoleGenericWindowScript.STATUS.OK)
				yield break;
		}

		m_NetPresentDeleteRequest.Init(present_ids);
		yield return StartCoroutine(m_NetAccess.Access(m_NetPresentDeleteRequest));

		if (m_NetPresentDeleteRequest.IsError()) {
			yield break;
		}

		{
			for (int i = 0; i < m_NetPresentDeleteRequest.ResponseData.m_data.telop.Length; ++i) {
				string tel = m_NetPresentDeleteRequest.ResponseData.m_data.telop[i];
				m_InformationBar.PushMessage(HTMLUtility.ProcessNewLine(tel), 1.5f);
			}
		}
		Restart();
	}


	
	// 選択ウインドウ操作
	private IEnumerator CoSort() {
		// Opens the sort window with the current key and order. Cancel, close, or an unchanged
		// choice leave the list alone. A changed choice is stored, the page is reset to 0, and the
		// list is reloaded.
		GameObject window = Instantiate(ResourceManager.Load("SIM/Present/Prefabs/PresentSortWindow")) as GameObject;
		if (window == null) {
			yield break;
		}

		SceneManager.AppendSceneRoot(window);

		PresentSortWindowManagerScript script = window.GetComponent<PresentSortWindowManagerScript>();
		if (script == null) {
			yield break;
		}

		script.Init(m_sort_key, m_sort_type);
		
		while (script.Status == PresentSortWindowManagerScript.STATUS.NONE) {
			yield return null;
		}

		PresentSortWindowManagerScript.STATUS result = script.Status;
		Destroy(window);

		switch (result) {
		case PresentSortWindowManagerScript.STATUS.CANCEL:
		case PresentSortWindowManagerScript.STATUS.CLOSE:
			yield break;
		default:
			{
				int sort_key = script.GetConditionsId();
				int sort_type = script.GetOrderId();
				if (sort_key == m_sort_key && sort_type == m_sort_type) {
					yield break;
				}
				m_sort_key = sort_key;
				m_sort_type = sort_type;

				m_CurrentPage = 0;
				Restart();
			}
			yield break;
		}
	}

	private void TapSort(){
		StartCoroutine(CoSort());
	}

	private IEnumerator CoFilter()
	{ 
		// Same flow as CoSort, for the category and rarity filter.
		GameObject window = Instantiate(ResourceManager.Load("SIM/Present/Prefabs/PresentFilterWindow")) as GameObject;
		if (window == null) {
			yield break;
		}

		SceneManager.AppendSceneRoot(window);

		PresentFilterWindowManagerScript script = window.GetComponent<PresentFilterWindowManagerScript>();
		if (script == null) {
			yield break;
		}

		script.Init(m_filter_key, m_filter_rarity);
		
		while (script.Status == PresentFilterWindowManagerScript.STATUS.NONE) {
			yield return null;
		}

		PresentFilterWindowManagerScript.STATUS result = script.Status;
		Destroy(window);
		switch (result) {
		case PresentFilterWindowManagerScript.STATUS.CANCEL:
		case PresentFilterWindowManagerScript.STATUS.CLOSE:
			yield break;
		default:
			{
				int filter_key = script.GetKey();
				int filter_rarity = script.GetRarity();
				if (filter_key == m_filter_key && filter_rarity == m_filter_rarity) {
					yield break;
				}
				m_filter_key = filter_key;
				m_filter_rarity = filter_rarity;

				m_CurrentPage = 0;
				Restart();
			}
			yield break;
		}

	}

	private void TapFilter() {
		StartCoroutine(CoFilter());
	}

	// 1オリジン
	private IEnumerator CoPage() {
		// The page window receives the 1-based current page and total. The chosen page is read
		// before the window is destroyed and then passed to SetPage, which ignores the current
		// page.
		GameObject window = Instantiate(ResourceManager.Load("SIM/Present/Prefabs/PresentInputPageWindow")) as GameObject;
		if (window == null) {
			yield break;
		}

		SceneManager.AppendSceneRoot(window);

		PresentInputPageWindowScript script = window.GetComponent<PresentInputPageWindowScript>();
		if (script == null) {
			yield break;
		}

		script.Init(m_CurrentPage, m_TotalPage);
		
		while (script.Status == PresentInputPageWindowScript.STATUS.NONE) {
			yield return null;
		}

		PresentInputPageWindowScript.STATUS result = script.Status;

		int page = script.GetPage();
		Destroy(window);
		switch (result) {
		case PresentInputPageWindowScript.STATUS.CANCEL:
		case PresentInputPageWindowScript.STATUS.CLOSE:
			yield break;
		default:
			SetPage(page);
			yield break;
		}
	}

	private void TapPage() {
		StartCoroutine(CoPage());
	}
}
