/*
 * Drives the ruins list screen. At start it either takes the prefetched CRuinListPrefetch result
 * once CommonPrefetch is no longer BUSY, or requests type 0, page 1 itself, then builds rows from
 * m_ruinsRespData. Requests run as coroutines guarded by m_Mode, which the response delegates set
 * back to EM_NORMAL. Tabs and page buttons change m_Type and m_Page, then clear and rebuild the
 * list from a new response. Status 4 rows can request a prize whose text opens in a window, and
 * closing that window fetches the list again.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class RuinApplicationScript : MonoBehaviour {
	protected enum EXEC_MODE : byte
	{
		EM_NORMAL = 0,
		EM_SERVER_REQUEST,
		EM_ERROR,
	}
	/// <summary>
	/// Shared by every Access coroutine: an Access started while this is EM_SERVER_REQUEST ends at
	/// once, and the response delegates reset it to EM_NORMAL to end the wait.
	/// </summary>
	protected EXEC_MODE m_Mode;

	// エキスパンダーリストプレファブコピー用.
	public GameObject m_ArrowSlider;
	private UnityEngine.Object m_UnderCaptureRuinResource;
	private UnityEngine.Object m_CaptureRuinResource;

	public UIScrollList m_ScrollList;

	// サーバからの返信データ解析用.
	private ServerWebRequest.ResponseDelegate	m_dlgt;
	private RuinNetAccessScript.RuinsListResponse	m_ruinsRespData;

	private GameObject m_ExaminationResultWindow;
	private bool m_LookExaminationResultWindowFlag = false;

	public SpriteText m_NoRuinsText;
	public SystemText_ActiveManagerScript m_SystemTextActiveManager;

	/// <summary>
	/// The arrow slider is shown only when more than this many rows, 3, are built.
	/// </summary>
	private readonly int NoScrollLimit = 3;

	private int	m_Type;
	private int	m_Page;
	private int m_PageMax;
	public SpriteText m_PageNumber;

	public UIRadioBtn m_TabAll;
	public UIRadioBtn m_TabUser;
	public UIRadioBtn m_TabAlliance;

	private bool m_Examing;

//	-------------------------------
	void Awake()
	{
		m_UnderCaptureRuinResource = ResourceManager.Load("SIM/Ruin/RuinUnderCaptureListItemPrefab");
		m_CaptureRuinResource = ResourceManager.Load("SIM/Ruin/RuinCaptureListItemPrefab");
	}

	// プリフェッチデータ待ち.
	IEnumerator WaitPrefetch()
	{
		// s_Result is read only after CommonPrefetch leaves BUSY.
		while (CommonPrefetch.Mode == CommonPrefetch.EXEC_MODE.BUSY)
		{
			yield return null;
		}
		// 取得の完了が保障されているので直書きに近い.
		m_ruinsRespData = CRuinListPrefetch.s_Result;
		CommonPrefetch.Reset();
	}

	IEnumerator CoStart()
	{
		if (UIManager.Exists())
		{
			UIManager.instance.LockInput();
		}
		// Input stays locked and the screen black until the first list is built; then the screen
		// fades in over 0.2 s and input is unlocked.
		FadeManager.SetBlack();

		m_Type = 0;
		m_Page = 1;
		// Any prefetch state other than IDLE means a prefetched result is expected, so this screen
		// sends no request of its own.
		if (CommonPrefetch.Mode != CommonPrefetch.EXEC_MODE.IDLE)
		{
			yield return StartCoroutine(WaitPrefetch());
		}
		else
		{
			yield return StartCoroutine(Access(m_Type, m_Page));
		}
		InitList();

		FadeManager.BlackIn(0.2f);
		yield return new WaitForSeconds( 0.2f );
		if (UIManager.Exists())
		{
			UIManager.instance.UnlockInput();
		}
	}

	// Use this for initialization
	void Start () {
		m_NoRuinsText.gameObject.SetActive(false);

		StartCoroutine(CoStart());
	}
	//! 画面の生成.
	private GameObject createExaminationResultWindow( string text )
	{
		UnityEngine.Object obj = ResourceManager.Load("Window/GenericWindow");
		GameObject window_obj = Instantiate(obj) as GameObject;
		window_obj.transform.parent = this.transform;
		window_obj.transform.position = this.transform.position;
		window_obj.transform.Translate(0.0f, 0.0f, -2.0f);
		GenericWindow window = window_obj.GetComponent<GenericWindow>();

		window.m_WindowSize = new Vector2(552, 330);
		window.m_IsBgPlate = true;
		window.m_ButtonType = GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK;
		window.m_IsCloseButton = false;
		window.m_Text = text;

		UIButton ok_button = window_obj.transform.FindChild( "OkButton" ).GetComponent<UIButton>();

		ok_button.scriptWithMethodToInvoke = this;
		ok_button.methodToInvoke = "TapExaminationResultOk";
		
		SimpleSpriteSystemFont meg_systemfont = window_obj.transform.FindChild("SimpleSpriteSystemFont").GetComponent<SimpleSpriteSystemFont>();
		meg_systemfont.m_TextAreaSize = new Vector2(512, 256);
		
		return window_obj;
	}
	//ここから、通信.


	public IEnumerator Access(int type, int page)
	{
		// A call made while another request is pending returns without waiting, leaving the caller
		// with the earlier data.
		if (m_Mode == EXEC_MODE.EM_SERVER_REQUEST) yield break;
		m_Mode = EXEC_MODE.EM_SERVER_REQUEST;

		IndicatorView.Start ();
		// オンラインチェック & リクエスト.
		ServerWebAccessMain.Wakeup();
		m_dlgt = new ServerWebRequest.ResponseDelegate(RuinsListRequestDlgt);
		ServerWebRequest req = RuinNetAccessScript.callDelegate(true, m_dlgt, type, page);
		// The loops below wait until a response delegate resets m_Mode to EM_NORMAL.
		ServerWebAccessMain.Request(req);
		while (m_Mode == EXEC_MODE.EM_SERVER_REQUEST) yield return null;
		while (m_Mode == EXEC_MODE.EM_ERROR) yield return null;
		IndicatorView.Stop();
	}

	public IEnumerator Access(long ruins_id)
	{
		if (m_Mode == EXEC_MODE.EM_SERVER_REQUEST) yield break;
		m_Mode = EXEC_MODE.EM_SERVER_REQUEST;

		IndicatorView.Start ();
		// オンラインチェック & リクエスト.
		ServerWebAccessMain.Wakeup();
		// Reuses m_dlgt, which only the paged Access assigns.
		ServerWebRequest req = RuinNetAccessScript.callDelegate(true, m_dlgt, ruins_id);
		ServerWebAccessMain.Request(req);
		while (m_Mode == EXEC_MODE.EM_SERVER_REQUEST) yield return null;
		while (m_Mode == EXEC_MODE.EM_ERROR) yield return null;
		IndicatorView.Stop();
	}

	public IEnumerator Access(ServerWebRequest.ResponseDelegate dlgt, long ruins_id)
	{
		if (m_Mode == EXEC_MODE.EM_SERVER_REQUEST) yield break;
		m_Mode = EXEC_MODE.EM_SERVER_REQUEST;

		IndicatorView.Start ();
		// オンラインチェック & リクエスト.
		ServerWebAccessMain.Wakeup();
		ServerWebRequest req = RuinNetAccessScript.callDelegate(true, dlgt, ruins_id);
		ServerWebAccessMain.Request(req);
		while (m_Mode == EXEC_MODE.EM_SERVER_REQUEST) yield return null;
		while (m_Mode == EXEC_MODE.EM_ERROR) yield return null;
		IndicatorView.Stop();
	}
//	-------------------------------------------------------
//	サーバから帰ってきた時の処理関係.
//	-------------------------------------------------------
	private CIResponse RuinsListRequestDlgt(ServerWebRequest req)
	{
		// A failed request still yields a response object, carrying the request's error instead of
		// parsed data.
		m_ruinsRespData = new RuinNetAccessScript.RuinsListResponse();
	
		if( req.isDone && req.error == null){
			RuinNetAccessScript.RuinsListParse(req.stReturn, m_ruinsRespData);
		}else{
			m_ruinsRespData.error = req.error;
		}

		IndicatorView.Stop();
		
		m_Mode = EXEC_MODE.EM_NORMAL;

		return m_ruinsRespData;
	}
	private void InitList()
	{
		if( m_ruinsRespData == null ){
			return;
		}

		// The response, not the request, sets the shown type and page: page 2 of 5 shows 2/5.
		m_Type = m_ruinsRespData.m_data.type;
		m_Page = m_ruinsRespData.m_data.page;
		m_PageMax = m_ruinsRespData.m_data.page_max;
		m_PageNumber.Text = string.Format("{0}/{1}",m_Page,m_PageMax);

		// Each tab label is its MLTable text followed by the matching count in brackets.
		if(m_TabAll) {m_TabAll.Text = string.Format("{0} ({1})",MLTable.GetString( 1215 ), m_ruinsRespData.m_data.num_all );}
		if(m_TabUser) {m_TabUser.Text = string.Format("{0} ({1})",MLTable.GetString( 1216 ), m_ruinsRespData.m_data.num_user );}
		if(m_TabAlliance) {m_TabAlliance.Text = string.Format("{0} ({1})",MLTable.GetString( 1217 ), m_ruinsRespData.m_data.num_alliance );}

		int num = 0;
		SIM_RuinsList info = m_ruinsRespData.m_data;
		if (info.ruins == null)	return;

		num = info.ruins.Length;
		for( int i = 0; i < num; i++ ){
			GameObject itemObj;
			// Status 4 rows use the capture prefab, which receives the examination callback; every
			// other status uses the under-capture prefab.
			if (info.ruins[i].status == 4) {
				itemObj = CreateCaptureItem (info.ruins[i]);
			} else {
				itemObj = CreateUnderCaptureItem(info.ruins[i]);
			}
			// A row that fails to build ends the method early, so the slider and the empty-list
			// text are not updated.
			if( itemObj == null ){
				return;
			}
			m_ScrollList.AddItem( itemObj );
		}

		if( num > NoScrollLimit ){
			m_ArrowSlider.SetActive( true );
		}else{
			m_ArrowSlider.SetActive( false );
		}


		m_NoRuinsText.gameObject.SetActive(m_ScrollList.Count == 0);
	}

	private GameObject CreateUnderCaptureItem( SIM_RuinsList.Ruin ruin ){

		GameObject obj = Instantiate(m_UnderCaptureRuinResource) as GameObject;
		if( obj == null ){
			return null;
		}
		RuinUnderCaptureListItemScript listmanager = obj.GetComponentInChildren<RuinUnderCaptureListItemScript>();
		if( listmanager == null ){
			return null;
		}
		// Under-capture rows draw their coordinate text through this screen's system text manager.
		listmanager.m_SystemTextCoord.m_Manager = m_SystemTextActiveManager;
		listmanager.Set( ruin, TapCoord );
		// Both row kinds call Destruction, which fetches the current page again.
		listmanager.SetRequestRuinsListCallback( Destruction );

		return obj;
	}
	
	private GameObject CreateCaptureItem( SIM_RuinsList.Ruin ruin ){

		GameObject obj = Instantiate(m_CaptureRuinResource) as GameObject;
		if( obj == null ){
			return null;
		}
		RuinListItemScript listmanager = obj.GetComponentInChildren<RuinListItemScript>();
		if( listmanager == null ){
			return null;
		}
		listmanager.Set( ruin, TapExamination, TapCoord );
		listmanager.SetRequestRuinsListCallback( Destruction );

		return obj;
	}

	/// <summary>
	/// Stores the field id for the map jump, then presses the map button of the first UICommon
	/// found in the scene.
	/// </summary>
	private void TapCoord( SIM_RuinsList.Ruin ruin ) {
		AppGlobal.fieldJumpID = ruin.field_id;
		
		UICommon common = FindObjectOfType (typeof(UICommon)) as UICommon;
		if (common) {
			common.PushMapButton ();
		}
	}
	private IEnumerator RequestGetPrize( long ruins_id ){
		// Cleared first, so an Access that was skipped because another request was pending opens
		// no window.
		m_getPrizeRespData = null;
		yield return StartCoroutine( Access( GetPrizeRequestDlgt, ruins_id ));	
		
		if (m_getPrizeRespData != null)
		{
			// The server marks line breaks with <BR>; they become newlines for the window text.
			string item_text = m_getPrizeRespData.m_data.prize_str.Replace("<BR>", "\n");
			m_ExaminationResultWindow = createExaminationResultWindow(item_text);
			m_LookExaminationResultWindowFlag = true;
		}
		
		// Reset whether or not a window opened, so the next examination tap is accepted.
		m_Examing = false;
	}
	protected CIResponse GetPrizeRequestDlgt(ServerWebRequest req)
	{
		m_getPrizeRespData = new RuinNetAccessScript.GetPrizeResponse();
		
		if( req.isDone && req.error == null){
			RuinNetAccessScript.GetPrizeParse(req.stReturn, m_getPrizeRespData);
		}else{
			m_getPrizeRespData.error = req.error;
		}
		
		IndicatorView.Stop();
		
		m_Mode = EXEC_MODE.EM_NORMAL;
		
		return m_getPrizeRespData;
	}
	

	private RuinNetAccessScript.GetPrizeResponse	m_getPrizeRespData;	

	private void TapExamination( SIM_RuinsList.Ruin ruin )
	{
		// Ignored while a prize request is running or its result window is still open.
		if( m_Examing || m_ExaminationResultWindow != null ){
			return;
		}
		m_Examing = true;
		StartCoroutine( RequestGetPrize( ruin.ruins_id ));
	}

	/// <summary>
	/// Closing the result window fetches the current page again.
	/// </summary>
	private void TapExaminationResultOk(){
		StartCoroutine( RequestRuinsList() );
		Destroy( m_ExaminationResultWindow );
		m_ExaminationResultWindow = null;
	}
	private void Destruction()
	{
		StartCoroutine( RequestRuinsList() );
	}

	private IEnumerator RequestRuinsList()
	{
		// While a request runs this does nothing; otherwise the old rows are cleared only after
		// the new response has arrived.
		if (m_Mode == EXEC_MODE.EM_SERVER_REQUEST) yield break;
		yield return StartCoroutine( Access( m_Type, m_Page ));
		m_ScrollList.ClearList( true );
		InitList();
	}
	
	
	//! メニュータップ.
	private void TapMenu()
	{
		UICommon common = GetComponent<UICommon>();
		if( common ){
			common.SendMessage( "PushOtherButton" );
		}
	}

	//! 戻るボタンタップ.
	private void TapReturn()
	{
		StartCoroutine(WaitFadeOut("City"));
	}
	
	IEnumerator WaitFadeOut(string next_scene)
	{
		// Starts the next scene's prefetch, then fades out over 0.2 s before loading that scene.
		CNetworkPrefetch.instance.Prefetch( next_scene );		
		if (UIManager.Exists())
		{
			UIManager.instance.LockInput();
		}
		FadeManager.BlackOut(0.2f);
		yield return new WaitForSeconds( 0.2f );

		SceneTransitionScript.LoadLevel(next_scene);
	}

	private void SetPage( int page )
	{
		// Asking for the current page does nothing, so Next on the last page or Before on page 1
		// sends no request.
		if( page != m_Page ){
			m_Page = page;
			StartCoroutine( RequestRuinsList() );
		}
	}

	private void TapNext()
	{
		int page = Math.Min( m_Page + 1, m_PageMax );
		SetPage( page );
	}
	private void TapBefore()
	{
		int page = Math.Max( m_Page - 1, 1 );		
		SetPage( page );
	}
	private void TapFirst()
	{
		SetPage( 1 );
	}
	private void TapLast()
	{
		SetPage( m_PageMax );
	}
	private void TapPage()
	{
	}

	private void TapAll()
	{
		m_Type = 0;
		// m_Page is set to 0 so that SetPage(1) always fetches, even when page 1 of another type
		// is showing.
		m_Page = 0;
		SetPage( 1 );
	}

	private void TapUser()
	{
		m_Type = 1;
		m_Page = 0;
		SetPage( 1 );
	}

	private void TapAlliance()
	{
		m_Type = 2;
		m_Page = 0;
		SetPage( 1 );
	}
}
