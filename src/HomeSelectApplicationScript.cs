/*
 * Runs the home area selection screen: it fetches the area list from the server, lays out panels
 * on a fixed grid, places towers and lets the player confirm an area through the shared
 * GenericWindow. Awake copies and clears the global estrangement flag, which later decides which
 * form fields are posted. CoStart then runs Access, builds panels, towers and texts, fades in, and
 * may start the recommendation flow. The friend search and recommendation coroutines both mark an
 * area with FriendPanel. Confirming goes through SetNum and PushOkArea, and PushOk activates
 * EnterGameObject once a level is set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;


[AddComponentMenu("")]
public class HomeSelectApplicationScript : MonoBehaviour {

	/// <summary>
	/// モード
	/// </summary>
	protected enum EXEC_MODE : byte {
		EM_NORMAL = 0,
		EM_SERVER_REQUEST,
		EM_ERROR,

		EM_MAX
	}

	/// <summary>
	/// Shared by both Access overloads as a busy flag; each response delegate returns it to
	/// EM_NORMAL, which ends their wait loops.
	/// </summary>
	protected EXEC_MODE m_Mode = EXEC_MODE.EM_NORMAL;

	public UIManager m_uiManager;

	/// <summary>
	/// ボタンガード
	/// </summary>
	protected GameObject m_OuterUI = null;
	public GameObject EnterGameObject;

	public GameObject m_AreaObject;
	public SystemText_ActiveScript m_WorldnameText;						// ワールド名テキスト
	public SystemText_ActiveScript m_SeasonnameText;					// シーズン名テキスト


	/// <summary>
	/// Local panel positions for area indices 0 to 35 in six rows of six; each step along a row
	/// moves about 68 right and 40 down, e.g. index 0 to index 1 goes from (-4.8, 210.78) to
	/// (63.48, 170.1). SetAreaPanel and SetTower loop over its Count, so the server's areas array
	/// is read at these 36 indices.
	/// </summary>
	public static readonly Dictionary<int, Vector3 > AreaPanelList =
		new Dictionary<int, Vector3 >{
												  {0, new Vector3(-4.8f, 210.78f, -1.0f)},
												  {1, new Vector3( 63.48f, 170.1f, -1.0f)},
												  {2, new Vector3(132.0f, 130.0f, -1.0f)},
												  {3, new Vector3(198.93f, 88.66f , -1.0f)},
												  {4, new Vector3(266.0f, 48.45f , -1.0f)},
												  {5, new Vector3(334.57f, 8.1f , -1.0f)},
												  
												  {6, new Vector3(-72.6f, 170.1f , -1.0f)},
												  {7, new Vector3(-4.8f, 128.8f , -1.0f)},
												  {8, new Vector3(63.48f, 88.66f , -1.0f)},
												  {9, new Vector3(132.0f, 48.45f , -1.0f)},
												  {10, new Vector3(198.93f, 8.1f , -1.0f)},
												  {11, new Vector3(266.0f, -32.9f , -1.0f)},
												  
												  {12, new Vector3(-139.30f, 130.0f , -1.0f)},
												  {13, new Vector3(-72.6f, 88.66f , -1.0f)},
												  {14, new Vector3(-4.8f, 48.45f , -1.0f)},
												  {15, new Vector3(63.48f, 8.1f , -1.0f)},
												  {16, new Vector3(132.0f, -32.74f , -1.0f)},
												  {17, new Vector3(198.93f, -74.16f , -1.0f)},
												  
												  {18, new Vector3(-208.3f, 88.66f, -1.0f)},
												  {19, new Vector3(-139.3f, 48.45f, -1.0f)},
												  {20, new Vector3(-72.6f, 8.1f, -1.0f)},
												  {21, new Vector3(-4.8f, -32.9f, -1.0f)},
												  {22, new Vector3(63.48f, -74.16f, -1.0f)},
												  {23, new Vector3(132.0f, -114.49f, -1.0f)},
												  
												  {24, new Vector3(-275.38f, 47.7f, -1.0f)},
												  {25, new Vector3(-208.3f, 7.86f, -1.0f)},
												  {26, new Vector3(-139.3f, -32.9f, -1.0f)},
												  {27, new Vector3(-72.6f, -74.16f, -1.0f)},
												  {28, new Vector3(-4.8f, -114.49f, -1.0f)},
												  {29, new Vector3(63.48f, -154.5f, -1.0f)},
												  
												  {30, new Vector3(-342.8f, 8.1f, -1.0f)},
												  {31, new Vector3(-275.38f, -32.9f, -1.0f)},
												  {32, new Vector3(-208.3f, -73.29f, -1.0f)},
												  {33, new Vector3(-139.3f, -114.49f, -1.0f)},
												  {34, new Vector3(-72.6f, -154.5f, -1.0f)},
												  {35, new Vector3(-4.9f, -195.3f, -1.0f)},
										  };
	
	/// <summary>
	/// Stays -1 until SetNum runs; EnterAreaScript's getForm posts no area field while it is
	/// negative.
	/// </summary>
	public int m_AreaNum = -1;
	/// <summary>
	/// 勢力指定メニューオープン中は4、そうでなければ0～3
	/// </summary>
	public int m_AreaLevel = 4;

	public int GetNum(){ return m_AreaNum ;}

	public void SetNum(int num,int level)
	{
		m_AreaNum = num;
		m_AreaLevel = level;
	}

	public void PushFriendSearch()
	{
		StartCoroutine( CoSearch());
	}

	public void PushRecommendSearch()
	{
		StartCoroutine( CoRecommendFlow());
	}
	
	/// <summary>
	/// Does nothing while the window is open, so repeated taps never reopen or overwrite it.
	/// </summary>
	public void PushOkArea()
	{
		if(!m_Window.IsOpen())
		{
			m_Window.m_ButtonType = GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK_CANCEL;
			m_Window.m_Text = MLTable.GetString(394);
			m_Window.Open();
		}
	}
	
	/// <summary>
	/// Same open-window guard, but with only an OK button.
	/// </summary>
	public void PushNgArea()
	{
		if(!m_Window.IsOpen())
		{
			m_Window.m_ButtonType = GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK;
			m_Window.m_Text = MLTable.GetString(241);
			m_Window.Open();
		}
	}

	
	//ウィンドウのOKボタン
	public void PushOk()
	{
		m_Window.Close();
		
		// A level of 4 means no area has been set, so the window just closes.
		if(m_AreaLevel != 4 )
		{
			EnterGameObject.SetActive(true);
		}

	}
	
	//ウィンドウのNGボタン
	public void PushCanselArea()
	{
		m_Window.Close();
	}

	
	// Use this for initialization
	IEnumerator CoStart()
	{
		// The screen starts black so panels and towers are built out of view before BlackIn.
		FadeManager.SetBlack();

		// APIアクセス
		yield return StartCoroutine( Access() );

		// Input stays locked while the panels are built, through the fade-in and the optional one
		// second pause.
		m_uiManager.LockInput();
		
		//エリアパネルの作成(順番あります)
		SetAreaPanel();

		//タワー作成
		SetTower();
		
		//テキスト表示
		SetTexts();
		
		FadeManager.BlackIn(0.2f);
		yield return new WaitForSeconds( 0.2f );//キレイに見せるため 必ず0秒値ではダメ


		// The recommendation flow starts only when m_AreaSelectEstrangementFlag is false, the
		// first request reported no error, and the response has a recommend entry.
		if (!m_AreaSelectEstrangementFlag && string.IsNullOrEmpty(m_HomeSelectResponse.error) && m_HomeSelectResponse.m_data.recommend != null)
		{
			//おススメ振り分けシステム
			yield return new WaitForSeconds( 1.0f );
			PushRecommendSearch();
		}
		
		m_uiManager.UnlockInput();

	}
	
	
//----------------------------------------------------------------------------------------------------
// リクエスト とレスポンス
//----------------------------------------------------------------------------------------------------

	/// <summary>
	/// エリア情報を要求する
	/// </summary>
	private IEnumerator Access()
	{
		// モード確認
		if( m_Mode == EXEC_MODE.EM_SERVER_REQUEST ) { yield break; }
		// 通信中
		m_Mode = EXEC_MODE.EM_SERVER_REQUEST;
		
		IndicatorView.Start();

		// レスポンス初期化
		m_dlgt = HomeSelectResponse_InitialDlgt;

		ServerWebAccessMain.Wakeup();

		// 初回か
		int first_flag = 1;
		
	
		// first_flag is always 1 here; callDelegate posts it as is_first only when the flag is
		// false, and sends an empty form otherwise.
		ServerWebRequest req = callDelegate(true, m_dlgt, first_flag, m_AreaSelectEstrangementFlag);

		ServerWebAccessMain.Request(req);
		
		// 通信完了待ち
		while(m_Mode == EXEC_MODE.EM_SERVER_REQUEST)
		{
			yield return null;
		}
		
		IndicatorView.Stop();
		
		while(m_Mode == EXEC_MODE.EM_ERROR)
		{
			yield return null;
		}
	}
	
	/// <summary>
	/// 名前を指定してエリア情報を要求する
	/// </summary>
	private IEnumerator Access(string name)
	{
		// モード確認
		if( m_Mode == EXEC_MODE.EM_SERVER_REQUEST ) { yield break; }
		// 通信中
		m_Mode = EXEC_MODE.EM_SERVER_REQUEST;
		
		IndicatorView.Start();

		// レスポンス初期化
		m_dlgt = HomeSelectResponse_Frienddlgt;

		ServerWebAccessMain.Wakeup();

		// 初回か
		int first_flag = 1;
			
		// With the flag false the form carries is_first and the name; with it true, only the name.
		ServerWebRequest req = callDelegate(true, m_dlgt, first_flag, name, m_AreaSelectEstrangementFlag);
		
		ServerWebAccessMain.Request(req);
		
		// 通信完了待ち
		while(m_Mode == EXEC_MODE.EM_SERVER_REQUEST)
		{
			yield return null;
		}
		
		IndicatorView.Stop();
		
		while(m_Mode == EXEC_MODE.EM_ERROR)
		{
			yield return null;
		}
	}
	
	void Awake()
	{
		// Closing first means the IsOpen guards in the tap handlers see a closed window from the
		// start.
		m_Window.Close();
		
		// areaEstrangementSelectからの推移か
		AppGlobal.GetAreaSelectEstrangement(ref m_AreaSelectEstrangementFlag);
		AppGlobal.SetAreaSelectEstrangement(false);
	}
	
	// Use this for initialization
	void Start () {
		StartCoroutine( CoStart() );
	}
	
	/// <summary>
	/// Picks the prefab by the area's server level, e.g. an area with level 2 uses
	/// m_Prefab_AreaLevel[2]; areas missing from the response or with no prefab for their level are
	/// skipped.
	/// </summary>
	public void SetAreaPanel()
	{
		for(int i = 0; i < AreaPanelList.Count; i++)
		{
			if(m_HomeSelectResponse == null || m_HomeSelectResponse.m_data == null || m_HomeSelectResponse.m_data.areas == null || m_HomeSelectResponse.m_data.areas[i] == null || m_Prefab_AreaLevel[m_HomeSelectResponse.m_data.areas[i].lv] == null){ continue;}

			GameObject obj = Instantiate(m_Prefab_AreaLevel[m_HomeSelectResponse.m_data.areas[i].lv]) as GameObject;
			obj.GetComponent<AreaNumManager>().Set(i,m_HomeSelectResponse.m_data.areas[i].lv);
			// The parent is set before localPosition, so the table values are relative to
			// m_AreaObject.
			obj.transform.parent = m_AreaObject.transform;
			obj.transform.localPosition = AreaPanelList[i];
		}
	}
	
	/// <summary>
	/// Places a tower 25 units above each area whose tower_exist is 1; z drops by 0.1 per index,
	/// e.g. area 3 gets z -1.3, so each tower gets its own depth.
	/// </summary>
	public void SetTower()
	{
		for(int i = 0;i < AreaPanelList.Count ; i++)
		{
			
			if(m_HomeSelectResponse.m_data == null || m_HomeSelectResponse.m_data.areas == null || m_HomeSelectResponse.m_data.areas[i] == null || m_HomeSelectResponse.m_data.areas[i].tower_exist != 1 || TowerObj == null){continue;}
	
			GameObject obj = Instantiate(TowerObj) as GameObject;
			obj.transform.localPosition = new Vector3( AreaPanelList[i].x, AreaPanelList[i].y +25f ,-1.0f - 0.1f* i);
		}
	}
	

	/// <summary>
	/// テキスト設定
	/// </summary>
	void SetTexts()
	{
		// シーズン名
		m_SeasonnameText.Text	= ServerComWork.UserPrefs.GetSeasonName();
		// ワールド名	
		m_WorldnameText.Text 	= ServerComWork.UserPrefs.GetWorldName();

	}
	
	/// <summary>
	/// Polls the search window's Status each frame until a button sets it, and reads the typed text
	/// before destroying the window. Cancel, close or empty text end the flow; otherwise
	/// Access(name) runs, and on res_code 0 FriendPanel moves to the friend's area.
	/// </summary>
	private IEnumerator CoSearch()
	{
		GameObject window = Instantiate(m_SearchWindow) as GameObject;
		if ( window == null ) { yield break; }

		HomeSelectSearchWindowScript script = window.GetComponent<HomeSelectSearchWindowScript>();
		if ( script == null ) { yield break; }
		
		// ボタン待ち
		while( script.Status == HomeSelectSearchWindowScript.STATUS.NONE)
		{
			yield return null;
		}

		HomeSelectSearchWindowScript.STATUS result = script.Status;
		string searchStr = script.m_EditComment.Text;

		// 画面消す
		Destroy(window);

		switch(result) {
		case HomeSelectSearchWindowScript.STATUS.CANCEL:
		case HomeSelectSearchWindowScript.STATUS.CLOSE:
			yield break;
		}

		if(searchStr.Length == 0){
			yield break;
		}

		yield return StartCoroutine( Access(searchStr) );

		if (m_HomeSelectResponseFriend.res_code != 0) {
			yield break;
		}

		//お友達枠表示
		FriendPanel.SetActive(true);
		// friend_area is used as a key into AreaPanelList, so only values 0 to 35 have a position.
		FriendPanel.transform.position = AreaPanelList[m_HomeSelectResponseFriend.m_data.friend_area];
	}
	
	/// <summary>
	/// おすすめ振り分けフローを行うコルーチン
	/// </summary>
	/// <returns></returns>
	private IEnumerator CoRecommendFlow()
	{
		// Set from recommend.large for WAR or recommend.small for PIECE; any other status,
		// including SELECT, hides FriendPanel and ends the flow.
		int autoSelectArea;
		
		
		// おすすめ振り分け箇所
		GameObject recommend = Instantiate( m_RecommendWindow ) as GameObject;
		HomeSelectRecommendWindowScript window = recommend.GetComponent<HomeSelectRecommendWindowScript>();
		
		// ボタン待ち
		while( window.Status == HomeSelectRecommendWindowScript.STATUS.NONE)
		{
			yield return null;
		}

		HomeSelectRecommendWindowScript.STATUS ret = window.Status;

		Destroy(recommend);

		//戦士
		if(ret == HomeSelectRecommendWindowScript.STATUS.WAR)
		{
			autoSelectArea = m_HomeSelectResponse.m_data.recommend.large;
		}//かたつむり
		else if (ret == HomeSelectRecommendWindowScript.STATUS.PIECE)
		{
			autoSelectArea = m_HomeSelectResponse.m_data.recommend.small;
		}//とおりすがり
		else
		{
			FriendPanel.SetActive(false);
			yield break;
		}
		//おすすめポイント
		if(!AreaPanelList.ContainsKey(autoSelectArea)){yield break;}

		// Reached only when the recommended index has an entry in AreaPanelList; other values end
		// the flow with no marker.
		FriendPanel.SetActive(true);
		FriendPanel.transform.position = AreaPanelList[autoSelectArea];

		// The one second lock lets the player see the marker before the confirmation window opens.
		m_uiManager.LockInput();
		yield return new WaitForSeconds( 1.0f );
		m_uiManager.UnlockInput();
		// Stores the recommended area with its server level, so a later PushOk passes the level
		// check.
		SetNum(autoSelectArea,m_HomeSelectResponse.m_data.areas[autoSelectArea].lv);
		PushOkArea();
	}
	
	
	/// <summary>
	/// Result of the initial request, read by the panel, tower and recommendation code.
	/// </summary>
	public HomeSelectResponse m_HomeSelectResponse;
	/// <summary>
	/// Kept separate so that a name search never replaces the area list.
	/// </summary>
	public HomeSelectResponse m_HomeSelectResponseFriend;
	
	
	ServerWebRequest.ResponseDelegate m_dlgt;

	public class HomeSelectResponse : CIResponse
	{
		public HomeSelect m_data;

		public HomeSelectResponse()
		{
			this.res_code = 0;
			this.error = "";
			this.m_data = new HomeSelect();
		}
			
	}

	/// <summary>
	/// A transport failure sets only error and leaves res_code at 0, which is why CoStart checks
	/// error. Resetting m_Mode releases Access.
	/// </summary>
	private CIResponse HomeSelectResponse_InitialDlgt( ServerWebRequest req )
	{
		m_HomeSelectResponse = new HomeSelectResponse();
		
		if( req.isDone && req.error == null )
		{
			Parse( req.stReturn, m_HomeSelectResponse );
		}
		else
		{
			
			m_HomeSelectResponse.error = req.error;
		}
		m_Mode = EXEC_MODE.EM_NORMAL;
		
		return m_HomeSelectResponse;
	}
	
	/// <summary>
	/// Same handling for the name search, writing only to m_HomeSelectResponseFriend.
	/// </summary>
	private CIResponse HomeSelectResponse_Frienddlgt( ServerWebRequest req )
	{
		m_HomeSelectResponseFriend = new HomeSelectResponse();
		
		if( req.isDone && req.error == null )
		{
			Parse( req.stReturn, m_HomeSelectResponseFriend );
		}
		else
		{
			
			m_HomeSelectResponseFriend.error = req.error;
		}
		m_Mode = EXEC_MODE.EM_NORMAL;
		
		return m_HomeSelectResponseFriend;
	}


	/// <summary>
	/// URLを取得する
	/// </summary>
	protected static string getURL()
	{
		string url = ServerComWork.stBaseURL + "CastleBuildAreaMenu.do";
		return url;
	}

	/// <summary>
	/// リクエストボディを作る（全部）
	/// </summary>
	protected static WWWForm getForm(int type)
	{
		WWWForm form = new WWWForm();
		
			// A negative type leaves the form empty.
			if(type >= 0)
			{
				form.AddField("is_first", type.ToString());
			}



		return form;
	}

	protected static WWWForm getForm(int type,string name)
	{
		WWWForm form = new WWWForm();
		
		// name is added only together with is_first, so a negative type sends neither field.
		if(type >= 0)
		{
			form.AddField("is_first", type.ToString());
			form.AddField("name", name);
		}
		
		return form;
	}

	protected static WWWForm getForm(string name)
	{
		WWWForm form = new WWWForm();

		form.AddField("name", name);

		return form;
	}

	protected static WWWForm getForm()
	{
		WWWForm form = new WWWForm();
		
		return form;
	}
	

	/// <summary>
	/// Both overloads post to CastleBuildAreaMenu.do; e.g. flag false with type 1 posts is_first=1,
	/// while flag true posts no fields.
	/// </summary>
	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt
											  , int type, bool flag
	){
		// URL
		string url = getURL();
		// POSTデータ

		WWWForm Form;
		//基本
		if(flag == false)
		{
			Form = getForm(type);
		}//お友達検索
		else{
			Form = getForm();
		}
		// サーバー通信
		ServerWebRequest Request
			= new ServerWebRequest(url, Form, ServerComWork.hsHeader, dlgt
		        , ServerConst.RESPONSE_TYPE.HomeSelect // レスポンス種類
		        , isTerminator
		);
		return Request;
	}

	/// <summary>
	/// Flag false posts is_first and name; flag true posts name only.
	/// </summary>
	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt
											  , int type,string name, bool flag
	)
	{
		// URL
		string url = getURL();
		
		WWWForm Form;
		
		// POSTデータ
		//お友達検索

		if(flag ==false)
		{
			Form = getForm(type,name);
		}
		//お友達検索
		else{
			Form = getForm(name);
		}
		// サーバー通信
		ServerWebRequest Request
			= new ServerWebRequest(url, Form, ServerComWork.hsHeader, dlgt
		        , ServerConst.RESPONSE_TYPE.HomeSelect // レスポンス種類
		        , isTerminator
		);
		return Request;
	}
	
	/// <summary>
	/// After CheckResultCode passes, reads friend_area, then the areas list into an array of the
	/// same length, then the three recommend values. Any exception gives res_code -1 and an error
	/// ending in the key in progress, e.g. a missing recommend key gives ':recommend'.
	/// </summary>
	public static void Parse( string jstr, HomeSelectResponse resp )
	{
		try
		{
			ServerSimpleJSON json = new ServerSimpleJSON( jstr, true );
			Dictionary<string, object> dic = json.parse();
			
			// 結果コードチェック
			if( ServerUtility.CheckResultCode( dic, resp ) != 0 ) { 
				return;
			}
			
			// friend_area
			parsekey = "friend_area";
			resp.m_data.friend_area = 
				System.Convert.ToInt32(dic[parsekey]);

			// areas
			parsekey = "areas";
			System.Collections.Generic.List<object> arData = dic[parsekey] as System.Collections.Generic.List<object>;
			int areaCount = arData.Count;
			resp.m_data.areas = new HomeSelect.HomeSelectArea[areaCount];


			for(int i=0; i<areaCount; i++)
			{
				System.Collections.Generic.Dictionary<string, object> data = arData[i] as System.Collections.Generic.Dictionary<string, object>;
				resp.m_data.areas[i] = new HomeSelect.HomeSelectArea();
				// parseField sets parsekey itself, so an error inside an area entry names the
				// field rather than 'areas'.
				parseField(data, resp.m_data.areas[i]);
			}

			// recommend
			parsekey = "recommend";
			System.Collections.Generic.Dictionary<string, object> reData = dic[parsekey] as System.Collections.Generic.Dictionary<string, object>;
			resp.m_data.recommend = new HomeSelect.Recommend();

			// large
			parsekey = "large";
			resp.m_data.recommend.large = 
				System.Convert.ToInt32(reData[parsekey]);

			// small
			parsekey = "small";
			resp.m_data.recommend.small = 
				System.Convert.ToInt32(reData[parsekey]);

			// random
			parsekey = "random";
			resp.m_data.recommend.random = 
				System.Convert.ToInt32(reData[parsekey]);
			
		}
		catch( System.Exception e )
		{
			resp.res_code = -1;
			if( e != null )
				resp.error = e.Message + ":" + parsekey;
			else
				resp.error = null;
		}
	}	//解析 end


	// フィールド
	public static void parseField(Dictionary<string, object> src, HomeSelect.HomeSelectArea dst)
	{
		// id
		parsekey = "id";
		// The JSON key 'level' is stored in lv, which SetAreaPanel uses as the prefab index.
		dst.id = 
			System.Convert.ToInt32(src[parsekey]);
		// level
		parsekey = "level";
		dst.lv = 
			System.Convert.ToInt32(src[parsekey]);
		// tower_exist
		parsekey = "tower_exist";
		dst.tower_exist = 
			System.Convert.ToInt32(src[parsekey]);
		//usr_num
		parsekey = "user_num";
		dst.user_num = 
			System.Convert.ToInt32(src[parsekey]);
	}
	
	/// <summary>
	/// Static, so one value is shared by Parse and parseField across all instances.
	/// </summary>
	public static string parsekey;
	
	/// <summary>
	/// Indexed by area level.
	/// </summary>
	public GameObject[] m_Prefab_AreaLevel;
	
	public GenericWindow m_Window;

	public GameObject m_SearchWindow;
	public GameObject m_RecommendWindow;
	
	public GameObject FriendPanel;
	
	public GameObject	TowerObj;

	//areaSelectEstrangementからの推移か
	public bool m_AreaSelectEstrangementFlag;
}
