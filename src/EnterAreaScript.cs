/*
 * Sends the area entry request for the currently selected area and then fades to a scene chosen
 * from the result. CoStart waits on Access, which builds a POST through callDelegate and spins
 * until EnterAreaResponse_dlgt stores the parsed response and resets m_Mode to EM_NORMAL. Both the
 * endpoint and the follow-up scene depend on m_AreaSelectEstrangementFlag of the
 * HomeSelectApplicationScript on ApplicationObj. When it is false, success goes to JobSelect and
 * failure to title. When it is true, success prefetches and goes to City, and failure sets the
 * alliance manage jump and goes to AllianceBoot.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EnterAreaScript : MonoBehaviour {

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
	/// Acts as a busy flag: Access refuses to start while it is EM_SERVER_REQUEST, and the response
	/// delegate sets it back to EM_NORMAL.
	/// </summary>
	protected EXEC_MODE m_Mode = EXEC_MODE.EM_NORMAL;

	//
	// デレゲート
	//
	ServerWebRequest.ResponseDelegate m_dlgt;

	/// <summary>
	/// Starts with res_code 0 and an empty error, so a reply that parses without problems reads as
	/// success.
	/// </summary>
	public class EnterAreaResponse : CIResponse
	{
		public EnterArea m_data;
		public EnterAreaResponse()
		{
			this.res_code = 0;
			this.error = "";
			this.m_data = new EnterArea();
		}
	}

	EnterAreaResponse m_EnterAreaResponse;

	public GameObject ApplicationObj;
	
	/// <summary>
	/// Start
	/// </summary>
	IEnumerator CoStart()
	{
		// サーバ通信
		yield return StartCoroutine(Access());
		
		// areaSelectからの推移でなければ
		if(ApplicationObj.GetComponent<HomeSelectApplicationScript>().m_AreaSelectEstrangementFlag == false)
		{
			// 成功
			if(m_EnterAreaResponse.res_code == 0)
			{
				// 次のﾕｰｻﾞ:職業選択
				StartCoroutine(WaitFadeOut("JobSelect"));
			}
			else{
				// エラー:タイトルへ
				StartCoroutine(WaitFadeOut("title"));
			}
		}//areaSelectからの推移なら
		else{
			// 成功
			if(m_EnterAreaResponse.res_code == 0)
			{
				// 事前フェッチを登録 いきなり都市に進める
				CNetworkPrefetch.instance.Prefetch("City");
				// 都市へ
				StartCoroutine(WaitFadeOut("City"));
			}
			else{
				// 都市管理へ
				AppGlobal.SetAllianceManageJump(true);

				// 事前フェッチを登録
				CNetworkPrefetch.instance.Prefetch("AllianceBoot");		// 都市管理の前に飛ぶ

				StartCoroutine(WaitFadeOut("AllianceBoot"));			// 同盟一覧へ飛ぶ
			}
		}
		
		yield return new WaitForSeconds( 0.1f );
	}
	
	/// <summary>
	/// Waits until the delegate clears the busy mode, then one more frame, then for as long as an
	/// error dialog is displayed, so CoStart picks the next scene only after any error dialog is
	/// gone.
	/// </summary>
	private IEnumerator Access()
	{
		// モード確認
		if(m_Mode == EXEC_MODE.EM_SERVER_REQUEST)
		{
			yield break;
		}
		// 通信中
		m_Mode = EXEC_MODE.EM_SERVER_REQUEST;
		// レスポンス初期化
		m_dlgt = EnterAreaResponse_dlgt;

		ServerWebAccessMain.Wakeup();

		// GetNum returns -1 until an area is set, and getForm leaves out the area field for
		// negative values.
		int type = ApplicationObj.GetComponent<HomeSelectApplicationScript>().GetNum();

		ServerWebRequest req;

		// areaSelectからの推移なら
		if(ApplicationObj.GetComponent<HomeSelectApplicationScript>().m_AreaSelectEstrangementFlag == false)
		{
			req = callDelegate(true, m_dlgt, type, "CastleBuildAreaSelect.do");
		}//areaSelectEstrangemntからの推移なら
		else{
			req = callDelegate(true, m_dlgt, type, "AllianceBreakaway.do");
		}
		ServerWebAccessMain.Request(req);

		// 通信完了待ち
		while(m_Mode == EXEC_MODE.EM_SERVER_REQUEST)
		{
			yield return null;
		}

		yield return null;
	
		while(ErrorDialog.GetLastStatus() == ErrorDialog.EndStatus.DISPLAY)
		{
			yield return null;
		}
	}
	
	/// <summary>
	/// Deactivates this object on load, so Start, and with it the request, waits until the object
	/// is activated again.
	/// </summary>
	void Awake() {
		// ルート表示 OFF
		AppUtil.ForceSetActiveRecursively(gameObject, false);
	}
	
	// Use this for initialization
	void Start () {
		StartCoroutine( CoStart() );
	}
	
	/// <summary>
	/// A transport failure stores req.error with res_code -1; otherwise Parse fills the response.
	/// Setting m_Mode last releases the wait loop in Access.
	/// </summary>
	private CIResponse EnterAreaResponse_dlgt( ServerWebRequest req )
	{
		m_EnterAreaResponse = new EnterAreaResponse();
		
		if( req.isDone && req.error == null )
		{
			Parse( req.stReturn, m_EnterAreaResponse );
		}
		else
		{

			m_EnterAreaResponse.error = req.error;
			m_EnterAreaResponse.res_code = -1;
		}
		m_Mode = EXEC_MODE.EM_NORMAL;
		
		return m_EnterAreaResponse;
	}

	/// <summary>
	/// URLを取得する
	/// </summary>
	protected static string getURL(string urlstr)
	{
		string url = ServerComWork.stBaseURL + urlstr;
		return url;
	}

	/// <summary>
	/// リクエストボディを作る（全部）
	/// </summary>
	protected static WWWForm getForm(int type)
	{
		WWWForm form = new WWWForm();
		// For example, area 5 posts area=5, while -1 posts an empty form.
		if(type >= 0)
		{
			form.AddField("area", type.ToString());
		}

		return form;
	}

	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt
											  , int type
											  , string urlstr
	)
	{
		// URL
		string url = getURL(urlstr);
		// POSTデータ
		WWWForm Form = getForm(type);

		// サーバー通信
		ServerWebRequest Request
		= new ServerWebRequest(url, Form, ServerComWork.hsHeader, dlgt
			, ServerConst.RESPONSE_TYPE.EnterArea // レスポンス種類
			, isTerminator
		);
		return Request;
	}


	/// <summary>
	/// A nonzero CheckResultCode leaves resp as that check set it; otherwise res_code is read from
	/// the JSON, and any exception, such as a missing key, gives res_code -1 and an error ending in
	/// ':' plus the key being read.
	/// </summary>
	public static void Parse( string jstr, EnterAreaResponse resp )
	{
		try
		{
			ServerSimpleJSON json = new ServerSimpleJSON( jstr, true );
			Dictionary<string, object> dic = json.parse();
			
			// 結果コードチェック
			if( ServerUtility.CheckResultCode( dic, resp ) != 0 ) { 
				return;
			}

			parsekey = "res_code";
			resp.res_code = 
				System.Convert.ToInt32(dic[parsekey]);
		}
		catch( System.Exception e )
		{
			resp.res_code = -1;
			if( e != null )
				resp.error = e.Message + ":" + parsekey;
			else
				resp.error = null;
		}
	}	
	/// <summary>
	/// Static and overwritten by each Parse, so the catch block can name the key that failed.
	/// </summary>
	public static string parsekey = string.Empty;
	
	/// <summary>
	/// Waits the same 0.2 seconds as the blackout so the scene loads only once the screen is dark.
	/// </summary>
	IEnumerator WaitFadeOut(string next_scene)
	{
		// フェードアウト表示
		FadeManager.BlackOut(0.2f);
		yield return new WaitForSeconds(0.2f);
		
		// Load next Scene.
		SceneTransitionScript.LoadLevel( next_scene );
	}
}
