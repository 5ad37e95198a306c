/*
 * Sends one HTTP POST at a time from its own FIFO queue. Update steps a phase machine (Interval,
 * RequestWait, Request, Requested, Wait, then Done or Error, then Interval again), and the WebGet
 * coroutine performs the request and reports back through eHTTPPhase, stErrorMes, errorCode,
 * stReturn and the header dictionary. Results are written into the ServerWebRequest object itself,
 * which ServerWebAccessMain polls through Check. Cookies from responses are merged into
 * oCookieCollection and added to the HTTP.Request cookie store before later sends.
 * SetAccessWaitTime sets a minimum gap between requests.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Text;
using System.IO;
using System.Net;

public class ServerWebAccessScript : MonoBehaviour
{
	public enum Phase
	{
		Interval = 0,
		RequestWait,
		Request,
		Requested,
		Wait,
		Done,
		Error,

		MAX
	};
	public enum HTTPPhase
	{
		Listen = 0,
		Busy,
		Done,
		Complete,
		Error,

		MAX
	};

	public MemoryStream oMemoryStreamForReceive;
	public byte[] abBufferForResponse;

	/// <summary>
	/// ePhase is stepped by Update; eHTTPPhase is set by WebGet and put back to Listen by Update
	/// after each request.
	/// </summary>
	public Phase ePhase;
	public HTTPPhase eHTTPPhase;

	/// <summary>
	/// The head request stays queued, being read with Peek, until the Done or Error phase dequeues
	/// it.
	/// </summary>
	public Queue<ServerWebRequest> queWebRequest;
	public ServerWebRequest oWebRequest;

	/// <summary>
	/// Headers of the latest response, replaced on each response and copied into the request at
	/// Done.
	/// </summary>
	private Dictionary<string, string> oWebHeaderCollection;
	private int oHttpStatusCode = 200;
	public CookieCollection oCookieCollection;					//Cookieデータ

	/// <summary>
	/// A non-empty value makes the Wait phase treat the request as failed; RequestWait clears it
	/// before each request.
	/// </summary>
	public string stErrorMes;
	public int errorCode;
	public string stReturn;
	private bool m_TimeoutFlg = false;

	// Instance
	protected static ServerWebAccessScript m_instance = null;

	/// <summary>
	/// In seconds, compared with the deltaTime accumulated in m_accessWaitCount.
	/// </summary>
	protected static float m_accessWaitTime = 0;	// アクセス間隔時間
	protected static float m_accessWaitCount = 0;	// 

	/// <summary>
	/// 証明書判定.
	/// </summary>
	/// <returns><c>true</c>, if validation_cb was policyed, <c>false</c> otherwise.</returns>
	/// <param name="sender">Sender.</param>
	/// <param name="certificate">Certificate.</param>
	/// <param name="chain">Chain.</param>
	/// <param name="sslPolicyErrors">SSL policy errors.</param>
	protected static bool policyValidation_cb(object sender, 
                            System.Security.Cryptography.X509Certificates.X509Certificate certificate, 
                            System.Security.Cryptography.X509Certificates.X509Chain chain, 
                            System.Net.Security.SslPolicyErrors sslPolicyErrors)
	{
		Debug.Log ("call policyValidation_cb");
		// Accepts a server certificate only when there are no SSL policy errors; Start installs
		// this through ServicePointManager, whose callback applies process-wide.
		return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
	}

	/// <summary>
	/// アクセス間隔時間を設定
	/// </summary>
	/// <param name="time">時間</param>
	public static void SetAccessWaitTime(int time)
	{
		// A negative time keeps the previous gap, but the counter is reset in every case so the
		// new gap starts now; for example 15 gives 0.5 s.
		if (time >= 0)
		{
			m_accessWaitTime = time/30.0f;	// 非公開情報で受け取った時間は1/30秒で計算
		}
		m_accessWaitCount = 0;
	}

	private bool TimeoutFlg
	{
		get { return m_TimeoutFlg; }
		set { m_TimeoutFlg = value; }
	}

	/// <summary>
	/// 直近のCookieを取得する
	/// </summary>
	/// <returns>Cookie情報</returns>
	public static CookieCollection GetCookieCollection()
	{
		return m_instance.oCookieCollection;
	}

	public static string GetCookieValue(string key)
	{
		// Returns the value of the first cookie whose name matches exactly, or null when there is
		// no collection or no match.
		if (m_instance.oCookieCollection == null)
		{
			return null;
		}
		foreach (Cookie cookie in m_instance.oCookieCollection)
		{
			if (cookie.Name == key)
			{
				return cookie.Value;
			}
		}
		return null;
	}

	/// <summary>
	/// 接続先、送信データ、受取先を指定して、WEB通信開始.
	/// </summary>
	/// <param name="oWebRequest">接続先URL、送信データ、受取先を指定.</param>
	public static void Receive(ServerWebRequest oWebRequest)
	{
		m_instance.receive(oWebRequest);
	}
	private void receive(ServerWebRequest oWebRequest)
	{
		// Only enqueues; Update starts the request on this or a later frame.
		queWebRequest.Enqueue(oWebRequest);
	}

	void Awake()
	{
		m_instance = this;
		queWebRequest = new Queue<ServerWebRequest>();
	}
	void OnDestroy()
	{
		m_instance = null;
	}
	void Start()
	{
		ePhase = Phase.RequestWait;
		eHTTPPhase = HTTPPhase.Listen;

		//証明書
		ServicePointManager.ServerCertificateValidationCallback = policyValidation_cb;
	}

	void Update()
	{
		// Phases run back to back within one frame; each waiting state leaves with return until
		// the next frame.
		while(true)
		{
			switch(ePhase)
			{
			case Phase.Interval:
				//インターバル
				m_accessWaitCount = m_accessWaitCount + Time.deltaTime;
				// With the default gap of 0 this passes at once.
				if (m_accessWaitCount < m_accessWaitTime)
				{
					return;
				}
				m_accessWaitCount = 0;
				ePhase = Phase.RequestWait;
				break;
			case Phase.RequestWait:
				//要求を待機.
				if(queWebRequest.Count <= 0)
				{
					//※今度Requestが来るまで何もしない.
					return;	//問い合わせ無し.
				}

				//web要求キューから一つ掴む.
				oWebRequest = queWebRequest.Peek();
				// Reset for each request because the Wait phase and the Error phase read them.
				stErrorMes = null;
				TimeoutFlg = false;
				
				//接続開始
				ePhase = Phase.Request;
				break;

			case Phase.Request:
				//通信開始
				StartCoroutine("WebGet", oWebRequest);

				//リクエスト有効.
				ePhase = Phase.Requested;
				break;

			case Phase.Requested:
				//コネクション開始待ち.
				if(eHTTPPhase != HTTPPhase.Listen)
				{
					ePhase = Phase.Wait;
				}else{
					return;
				}
				break;

			case Phase.Wait:
				//通信待ち.
				if((stErrorMes != null) && (stErrorMes.Length > 0))
				{
					//接続エラー.
					ePhase = Phase.Error;
				}else
				if(eHTTPPhase == HTTPPhase.Complete)
				{
					ePhase = Phase.Done;
				}else{
					return;
				}
				break;

			case Phase.Done:
				//通信完了.
				oWebRequest.isDone = true;
				oWebRequest.error = null;
				oWebRequest.stReturn = stReturn;
				// A new dictionary per request, so each request holds its own copy of the headers.
				oWebRequest.dcResponseHeader = new Dictionary<string, string>(); //New.
				if(oWebHeaderCollection != null)
				{
					foreach(string stKey in oWebHeaderCollection.Keys)
					{
						oWebRequest.dcResponseHeader[stKey] = oWebHeaderCollection[stKey];
					}
				}
				oWebRequest = null;
				// Removes the request that RequestWait peeked.
				queWebRequest.Dequeue();	//キュー削除.

				//インターバルへ.
				ePhase = Phase.Interval;
				//通信リクエスト受付開始.
				eHTTPPhase = HTTPPhase.Listen;
				break;

			case Phase.Error:
				//通信エラー.
				if(oWebRequest != null)
				{
					// The request always gets the generic message from ServerConst, and when
					// stErrorMes is null the code is replaced by the generic code too; a non-null
					// error makes Check report Error.
					oWebRequest.errorCode = this.errorCode;
					if(stErrorMes != null)
					{
						oWebRequest.error = ServerConst.GetUnknownErrorMessage();
					}else{
						oWebRequest.error = ServerConst.GetUnknownErrorMessage();
						oWebRequest.errorCode = ServerConst.GetUnknownErrorCode();
					}
					oWebRequest.SetTimeoutFlag(TimeoutFlg);
					oWebRequest = null;
				}
				// Dequeued even when no current request is held.
				queWebRequest.Dequeue();	//キュー削除.

				//インターバルへ.
				ePhase = Phase.Interval;
				//通信リクエスト受付開始.
				eHTTPPhase = HTTPPhase.Listen;
				break;
			}
		}
	}

	/// <summary>
	/// 通信.
	/// </summary>
	/// <returns>結果データ</returns>
	/// <param name="serverWebRequest">接続先URL、送信データ</param>
	public IEnumerator WebGet(ServerWebRequest serverWebRequest)
	{
		//接続要求受付中以外は、WWW接続できない.
		if(eHTTPPhase != HTTPPhase.Listen)
		{
			yield break;	//中断
		}

		HTTP.Request oRequest = null;
		try{
			string req_url = serverWebRequest.stURL;
			oRequest = new HTTP.Request("POST", req_url);
		}catch(Exception webEx){
			Exception exception = webEx;
			stErrorMes = exception.Message;
			errorCode = ServerConst.GetUnknownErrorCode();
			eHTTPPhase = HTTPPhase.Error;	//エラー.
		}
		if(oRequest == null)
		{
			yield break;
		}

		if (!ServerComWork.bExpect100ContinueFlg)
		{
			// ServicePointManager.Expect100Continue is a process-wide setting.
			ServicePointManager.Expect100Continue = false;	//Expect100Continueを無効
		}

		if(oCookieCollection != null)
		{
			// Cookies received earlier are added to HTTP.Request's static cookie store before
			// sending.
			HTTP.Request.cookies.Add(oCookieCollection);
		}

		//time stampを加える.
		serverWebRequest.oWWWForm.AddField("_tm_", ServerWebAccessMain.RealTime.ToString());

		//送信データの作成
		byte[] abDataForPostData = serverWebRequest.oWWWForm.data;

		oRequest.headers.Set("Content-Type","application/x-www-form-urlencoded");
		// The length comes from the encoded form bytes that become the body.
		oRequest.headers.Set("Content-Length",abDataForPostData.Length.ToString());
		oRequest.bytes = abDataForPostData;

		oRequest.headers.Set("User-Agent", "DORBETOR Web Client for KC2-Android-Welbebex 2012");

		//デバッグビルドのみ、アドレスを選択した場合
		//オプションを追加する
		if (ServerComWork.bBuildVersion && ServerComWork.HttpProxyAddr != string.Empty)
		{
			// Port 8080 is used with the configured proxy address.
			oRequest.proxy_addr = ServerComWork.HttpProxyAddr;
			oRequest.proxy_port = 8080;
		}

		System.DateTime startTime	= System.DateTime.Now;
		// For example iTimeout 10000 gives a deadline 10 s after start.
		System.DateTime timeout	= startTime.AddMilliseconds(ServerComWork.iTimeout);
		// Set to Busy before Send so the Requested phase can move on.
		eHTTPPhase = HTTPPhase.Busy;	//Requestは排他
		oRequest.Send();

		// Polled once per frame at end of frame until the request finishes or the deadline passes.
		while(oRequest.isDone == false)
		{
			if(System.DateTime.Now > timeout)
			{
				oRequest.Abort();
				TimeoutFlg = true;
				errorCode = ServerConst.GetUnknownErrorCode();
				stErrorMes = "Request Time Out";
				break;
			}
			yield return new WaitForEndOfFrame();
		}

		if(oRequest.exception != null)
		{
			stErrorMes = oRequest.exception.Message;
			System.Net.WebException webEx = oRequest.exception as System.Net.WebException;

			if(webEx != null)
			{
				// For a protocol error the HTTP status code becomes errorCode, a Timeout status
				// leaves errorCode as it was, and other statuses get the generic code.
				switch (webEx.Status) {
				case WebExceptionStatus.SendFailure:
					if (webEx.Status == WebExceptionStatus.ProtocolError) {
						errorCode = (int)(webEx.Response as System.Net.HttpWebResponse).StatusCode;
					}
					else {
						errorCode = ServerConst.GetUnknownErrorCode();
					}
					break;
				case WebExceptionStatus.Timeout:
					break;
				default:
					if (webEx.Status == WebExceptionStatus.ProtocolError) {
						errorCode = (int)(webEx.Response as System.Net.HttpWebResponse).StatusCode;
					}
					else {
						errorCode = ServerConst.GetUnknownErrorCode();
					}
					break;
				}
			}else{
				errorCode = ServerConst.GetUnknownErrorCode();
			}
		}

		// Stops before reading a response; eHTTPPhase stays Busy and the Wait phase turns the
		// message into Error, which resets it to Listen.
		if(stErrorMes != null)
		{
			yield break;
		}

		try {
			HTTP.Response oResponse = oRequest.response;
			oWebHeaderCollection = new Dictionary<string, string>();
			foreach(string stKey in oResponse.headers.Keys)
			{
				oWebHeaderCollection[stKey] = oResponse.headers.Get(stKey);
			}

			//Cookieを取得.
			if(HTTP.Request.cookies.Count > 0)
			{
				if(oCookieCollection == null)
				{
					oCookieCollection = HTTP.Request.cookies.GetCookies(oRequest.uri);
				}else{
					oCookieCollection.Add(HTTP.Request.cookies.GetCookies(oRequest.uri));
				}
			}

			oHttpStatusCode = oResponse.status;
			// Done is only a step; Update waits for Complete or an error message.
			eHTTPPhase = HTTPPhase.Done;	//Request通信完了有効.

			if(oHttpStatusCode == 200)
			{
				//ここでストリーム→文字列へ変換.
				Encoding oEncoding = System.Text.Encoding.UTF8;
				// The body is decoded as UTF-8 into stReturn.
				stReturn = oEncoding.GetString(oResponse.Bytes);
				eHTTPPhase = HTTPPhase.Complete;	//通信を完了させる.
			}else{
				stErrorMes = "HTTP Status = "+oHttpStatusCode.ToString();
				errorCode = ServerConst.GetUnknownErrorCode();
				eHTTPPhase = HTTPPhase.Error;	//エラー.
			}
		}catch(Exception webEx){
			Exception exception = webEx;
			// Message and stack trace together, so the Wait phase sees a non-empty error.
			stErrorMes = exception.Message + "\r\n" + exception.StackTrace;
			eHTTPPhase = HTTPPhase.Error;	//エラー.
		}
	}

};
