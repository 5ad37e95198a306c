/*
 * Coordinates server calls: Request puts each ServerWebRequest into this class's own queue and
 * into the ServerWebAccessScript transport queue, and Update polls the head request through Check
 * once per frame while in WaitRequest1. Responses from a series of requests are collected until a
 * request flagged as terminator finishes. Then they are published for GetResponseData, and either
 * the stored callback is invoked or the error dialog flow (ERROR_INIT, then ERROR) runs. It also
 * keeps server and real-time clocks that extrapolate from Time.realtimeSinceStartup, and formats
 * durations and dates from them. The static members all reach the single instance that Awake
 * stores.
 */
#define OVERWRITE_UNITY_DEBUG
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Every static wrapper goes through m_instance, which Awake sets and OnDestroy clears, so the
/// wrappers need a live component in the scene.
/// </summary>
public class ServerWebAccessMain : MonoBehaviour {
	/// <summary>
	/// Update acts on WAIT, WaitRequest1, ERROR_INIT and ERROR; its CONNECT_COMPLETE case does
	/// nothing.
	/// </summary>
	public enum Phase {
		WAIT = 0,
		WaitRequest1,		//１つ目のリクエスト待ち.
		ACCESS_WAIT,		//アクセス間隔インターバル.
		CONNECT_COMPLETE,	//通信完了
		ERROR_INIT,			//エラー処理初期化
		ERROR,				//エラー.

		MAX,
	};
	// マス(フィールドタイル)の種類 (SIM_Field.type). 名前の文字列IDと同じ並び
	public const int TYPE_SPACE				= 0;	// 空き地
	public const int TYPE_ROCK				= 1;	// 岩
	public const int TYPE_USER_FIELD		= 2;	// 拠点
	public const int TYPE_CLIFF				= 3;	// 崖
	public const int TYPE_BRIDE				= 4;	// 橋
	public const int TYPE_USER_BADLAND		= 5;	// 闇野
	public const int TYPE_USER_FIELD_SP		= 6;	// 特別拠点
	// 橋のサブ種類 (SIM_Field.sub_type). 名前の文字列IDと同じ並び
	public const int BRIDE_KIND_DIRECTIONAL_R0	= 0;	// 通常の橋
	public const int BRIDE_KIND_TROOP_ANTENNA	= 1;	// ツリーフォート兵舎
	public const int BRIDE_KIND_TREEFORT_BRIDGE	= 2;	// ツリーフォート橋
	public const int BRIDE_KIND_TREEFORT_BANNER	= 3;	// ツリーフォート旗坂
	public const int BRIDE_KIND_DIRECTIONAL_R1	= 4;	// 大規模街道
	// 簡易マップの拠点の種類 (SIM_SimpleMap.Town.type)
	public const int TYPE_COMPLEX_CASTLE	= 1;	// 城
	public const int TYPE_COMPLEX_BASE		= 2;	// 砦

	/// <summary>
	/// Selects which DateTime formatting call getDateTimeStringWithStyle uses; NORMAL keeps the
	/// full culture-formatted value.
	/// </summary>
	public enum DateStyle
	{
		NORMAL = 0,
		SHORT_DATE = 1,
		LONG_DATE = 2,
		SHORT_TIME = 3,
		LONG_TIME = 4
	};
	/// <summary>
	/// エラー時情報格納.
	/// </summary>
	protected class ErrorData
	{
		public int code = 0;
		public string mes = string.Empty;
		public ServerWebRequest.ErrorDelegate dlgt = null;
		public ServerConst.RESPONSE_TYPE type = ServerConst.RESPONSE_TYPE.UNKNOWN;

		public ErrorData(){}

		public void Init()
		{
			code = 0;
			mes = string.Empty;
			dlgt = null;
			type = ServerConst.RESPONSE_TYPE.UNKNOWN;
		}
	}

	public Phase ePhase = Phase.WAIT;					//Web接続フェイズ
	/// <summary>
	/// Request adds each request here and to the transport queue in the same call, so both queues
	/// see the same order and the head here is the request the transport is working on.
	/// </summary>
	public Queue<ServerWebRequest> queWebRequest = null;		//Web要求キュー
	/// <summary>
	/// The most recently dequeued request, kept whether it succeeded or failed.
	/// </summary>
	public ServerWebRequest oLastRequest = null;
	/// <summary>
	/// Counts frames in Update; Start and each accepted Wakeup reset it to 0.
	/// </summary>
	public int iCount = 0;

	protected static ServerWebAccessMain m_instance = null;
	/// <summary>
	/// Copied from the terminator request when a series ends; processComplete calls this method
	/// name on m_CallbackScript.
	/// </summary>
	public string m_Invoke = string.Empty;
	public MonoBehaviour m_CallbackScript = null;
	 
	/// <summary>
	/// Responses of the series in progress; when the terminator finishes they are copied into
	/// m_ResponseDataFix and this list is cleared.
	/// </summary>
	private List<CIResponse> m_ResponseData = null;
	private List<CIResponse> m_ResponseDataFix = null;
	/// <summary>
	/// Set by the first failing request of a series and cleared only in the ERROR phase after the
	/// dialog is confirmed.
	/// </summary>
	private bool m_ErrorFlg = false;
	protected ErrorData m_errorData = null;
	/// <summary>
	/// Each clock stores a base value plus the realtimeSinceStartup at which it was set, so reads
	/// add or subtract the time elapsed since then.
	/// </summary>
	private static long m_ServerTime = 0;
	private static float m_ServerTimeSetTime = 0.0f;
	private static long m_ReloadTime = 0;
	private static float m_ReloadTimeSetTime = 0.0f;
	protected static long m_BaseRealTime = 0;
	protected static long m_RealTime = 0;
	private static float m_RealTimeSetTime = 0.0f;
	protected static long m_BaseGameTime = 0;

	public static long ServerTime { 
		get { 
			return m_ServerTime; 
		} 
		set { 
			m_ServerTime = value; 
			m_ServerTimeSetTime = Time.realtimeSinceStartup; 
		} 
	}
	public static long CurrentTime { 
		get { 
			// Whole elapsed seconds are added: ServerTime set to 1000 at 5.0 s and read at 7.9 s
			// gives 1000 + (long)2.9 = 1002.
			return m_ServerTime + (long)(Time.realtimeSinceStartup - m_ServerTimeSetTime); 
		} 
	}
	public static long ReloadTime { 
		get { 
			// Counts down by whole elapsed seconds and is not clamped: set to 60 at 10.0 s and
			// read at 25.5 s gives 60 - 15 = 45, and it turns negative after 60 s.
			return m_ReloadTime - (long)(Time.realtimeSinceStartup - m_ReloadTimeSetTime); 
		} 
		set { 
			m_ReloadTime = value; 
			m_ReloadTimeSetTime = Time.realtimeSinceStartup; 
		} 
	}

	// RTC使用終了後は消しますのでものとしてあつかわないでください.
	public static long BaseRealTime {
		get {
			return m_BaseRealTime;
		}
		set {
			m_BaseRealTime = value;
			// Setting the base also restarts the running RealTime from the same value.
			ServerWebAccessMain.RealTime = value;
		}
	}
	
	// RTC使用終了後は消しますのでものとしてあつかわないでください.
	public static long RealTime {
		get {
			// Milliseconds: RealTime set to 5000 and read 1.25 s later gives 5000 + 1250 = 6250.
			return m_RealTime + (long)((Time.realtimeSinceStartup - m_RealTimeSetTime)*1000.0d);
		}
		set {
			m_RealTime = value;
			m_RealTimeSetTime = Time.realtimeSinceStartup;
		}
	}
	
	// RTC使用終了後は消しますのでものとしてあつかわないでください.
	public static long BaseGameTime {
		get {
			return m_BaseGameTime;
		}
		set {
			// Stored times 1000 so it shares RealTime's millisecond unit; setting 10 stores 10000.
			m_BaseGameTime = value*1000;
		}
	}

	// RTC使用終了後は消しますのでものとしてあつかわないでください.
	public static void AdjustRTC(long new_server_tm) {
		// Moves RealTime by how far the new server time is past BaseGameTime: with BaseRealTime
		// 5000 and BaseGameTime set to 10, AdjustRTC(12) gives 5000 + (12000 - 10000) = 7000.
		ServerWebAccessMain.RealTime = m_BaseRealTime + (new_server_tm*1000 - m_BaseGameTime);
	}

	/// <summary>
	/// 指定時刻までの残り秒数を返します(0未満は0)。
	/// </summary>
	/// <returns>残り秒数</returns>
	/// <param name="time">Time.</param>
	public static long GetSecondsRemaining(long time) {
		long result = (time - CurrentTime);
		// With CurrentTime 1002, time 1005 gives 3 and time 990 gives 0.
		if (0 > result) { result = 0; }
		return result;
	}

	/// <summary>
	/// 現在時刻からあと何秒かを取得する. マイナス値にもなり得る
	/// </summary>
	/// <returns>残り秒数</returns>
	/// <param name="time">Time.</param>
	public static long GetSecondsFromCurrent(long time) {
		// No clamp here: time 990 against CurrentTime 1002 gives -12.
		long result = (time - CurrentTime);
		return result;
	}

	public static string GetStringFromSecond(long second)
	{
		return GetStringFromSecond(second, string.Empty);
	}
	public static string GetStringFromSecond(long second,string format)
	{
		// Hours are not wrapped at 24: 3725 gives 1 h, 2 min, 5 s, so "01:02:05", and 90000 gives
		// "25:00:00". A custom format gets hour, minute and second as {0}, {1} and {2}.
		long hour	= second / ( 60 * 60 );
		second	-= hour * 60 * 60;
		long minute= second / 60;
		second		-= minute * 60;
		return string.Format(format == string.Empty ? "{0:d2}:{1:d2}:{2:d2}" : format,hour,minute,second);
	}
	public static string GetStringFromSecondToDay(long second)
	{
		// 90061 gives 1 day with 3661 left, so the day count, MLTable string 1808 and "01:01:01";
		// below 86400 seconds the plain "hh:mm:ss" form is used.
		long day	= second / ( 24 * 60 * 60 );
		second	-= day * 60 * 60 * 24;
		long hour	= second / ( 60 * 60 );
		second	-= hour * 60 * 60;
		long minute= second / 60;
		second		-= minute * 60;
		if(day >= 1) {
			return string.Format("{0:d1}{1} {2:d2}:{3:d2}:{4:d2}",day,MLTable.GetString(1808),hour,minute,second);
		}else{
			return string.Format("{0:d2}:{1:d2}:{2:d2}",hour,minute,second);
		}
	}
	/// <summary>
	/// 日付文字列を組み立てて返します(年月日時分秒)
	/// </summary>
	/// <returns>日付文字列を組み立てて返します(年月日時分秒)</returns>
	/// <param name="time">Time.</param>
	protected static DateTime getDateTime(long second)
	{
		// The result is the Unix epoch plus RealTime in milliseconds plus second, so second is an
		// offset from the current RealTime: 0 gives now and 3600 one hour later.
		DateTime dt = new DateTime(1970,1,1,0,0,0,0);

		dt = dt.AddMilliseconds((double)ServerWebAccessMain.RealTime);

		return dt.AddSeconds((double)second);
	}
	protected static string getDateTimeStringWithStyle(DateTime dt, DateStyle style, CultureInfo cinfo = null)
	{
		if (cinfo == null)
		{
			cinfo = CultureInfo.CurrentCulture;
		}
		// The full culture-formatted value is the result for NORMAL and any unlisted style; the
		// four named styles replace it.
		string ret_dt_str = dt.ToString(cinfo);
		switch (style){
		case DateStyle.SHORT_DATE:
			ret_dt_str = dt.ToShortDateString();
			break;
		case DateStyle.LONG_DATE:
			ret_dt_str = dt.ToLongDateString();
			break;
		case DateStyle.SHORT_TIME:
			ret_dt_str = dt.ToShortTimeString();
			break;
		case DateStyle.LONG_TIME:
			ret_dt_str = dt.ToLongTimeString();
			break;
		case DateStyle.NORMAL:
		default:
			//first init.
			break;
		}
		return ret_dt_str;
	}

	/// <summary>
	/// 日付文字列を組み立てて返します(年月日時分秒)
	/// </summary>
	/// <returns>日付文字列を組み立てて返します(年月日時分秒)</returns>
	/// <param name="time">Time.</param>
	public static string GetDateTimeString(long second, DateStyle style)
	{
		DateTime dt = getDateTime(second);
		CultureInfo cinfo = CultureInfo.CurrentCulture;
		return getDateTimeStringWithStyle(dt, style, cinfo);
	}

	public static bool Wakeup()
	{
		return m_instance._wakeup();
	}
	public static bool Request(ServerWebRequest req)
	{
		return m_instance._request(req);
	}

	/// <summary>
	/// Returns the list object itself, which is cleared and refilled when the next terminator
	/// finishes, so a caller holding it sees it change.
	/// </summary>
	public static List<CIResponse> GetResponseData()
	{
		return m_instance.m_ResponseDataFix;
	}

	public static bool IsThroughErrorCode(int code)
	{
		bool ret = false;
		switch (code)
		{
		case -4:
			ret = true;
			break;
		}
		return ret;
	}

	public static bool IsErrorErrorCode(int code)
	{
		// Any nonzero response code is an error.
		if (code == 0)
		{
			return false;
		}
		return true;
	}

	public static bool IsFatalErrorCode(int code)
	{
		//マイナス値と100～9999は致命的なエラー
		if (code < 0)
		{
			return true;
		}
		if (100 <= code
		    && code < 10000)
		{
			return true;
		}
		return false;
	}

	protected bool _wakeup()
	{
		//通信処理中にクイックの処理がガチッと来ても実行させない.
		if (QuitManager.IsDispQuitDialog())
		{
			QuitManager.ForceCancelQuitDialog();
			ePhase = Phase.WAIT;
		}

		// A repeat call while already in WaitRequest1 also returns true and only resets iCount.
		if(ePhase != Phase.WAIT && ePhase != Phase.WaitRequest1)
			//通信中ダメ
			return false;
		ePhase = Phase.WaitRequest1;
		iCount = 0;
		return true;
	}

	protected bool _request(ServerWebRequest req)
	{
		// There is no phase check and the result is always true; the request stays here until
		// Update dequeues it after it reaches a final status.
		queWebRequest.Enqueue(req);
		ServerWebAccessScript.Receive(req);
		return true;
	}
	protected void processComplete()
	{
		if (m_CallbackScript != null)
		{
			// MonoBehaviour.Invoke calls the named method on the callback script with zero delay.
			m_CallbackScript.Invoke(m_Invoke, 0f);
		}
		// Requests still queued belong to a following series, so polling resumes for them.
		if (queWebRequest.Count <= 0)
		{
			ePhase = Phase.WAIT;
		}
		else
		{
			ePhase = Phase.WaitRequest1;	//次のリクエストを待つ.
		}
	}
	
	void Awake()
	{
		// Collections are created here, before any Start or Update, so the static wrappers can
		// queue requests early.
		m_instance = this;

		queWebRequest = new Queue<ServerWebRequest>();
		m_ResponseData = new List<CIResponse>();
		m_ResponseDataFix = new List<CIResponse>();

		m_errorData = new ErrorData();
	}

	void Start()
	{
		ePhase = Phase.WAIT;
		iCount = 0;
		ServerComWork.CreateHeader();
	}
	void OnDestroy()
	{
		m_instance = null;
	}

	void Update()
	{
		switch(ePhase)
		{
		case Phase.WAIT:
			//待機中.
			break;

		case Phase.WaitRequest1:
			//最初のリクエストの結果を待っている.
			ServerWebRequest oWebRequest1 = queWebRequest.Peek();
			// Check moves the request's own phase forward; its first call only leaves
			// StartRequest, so completion is seen on the second polled frame at the earliest.
			ServerWebRequest.Phase WebRequestPhase1 = oWebRequest1.Check();
			if(ServerWebRequest.IsFinalStatus(WebRequestPhase1))
			{
				//完了（成功時・失敗時）
				oWebRequest1 = queWebRequest.Dequeue();	//リクエスト終了.
				oLastRequest = oWebRequest1;
				//変換
				if(oWebRequest1.IsError())
				{
					// A transport failure overwrites m_errorData even when an earlier request in
					// the series already set it.
					m_errorData.code = oWebRequest1.errorCode;
					m_errorData.mes = oWebRequest1.error;
					m_errorData.dlgt = oWebRequest1.m_errDlgt;
					m_errorData.type = oWebRequest1.m_RequestType;
					m_ErrorFlg = true;
				}
				else
				{
					// The count before this request shows whether it added a response.
					int respCount = m_ResponseData.Count;
					if(oWebRequest1.m_CallbackScript != null)
					{
						// Callback-script requests get their response from setReqest by request
						// type; the delegate is used only when no script is set.
						setReqest(oWebRequest1);
					}
					else
					if(oWebRequest1.m_respDlgt != null)
					{
						m_ResponseData.Add(oWebRequest1.m_respDlgt(oWebRequest1));
					}
					// Takes the last added response; if neither callback script nor delegate
					// produced one, there is nothing to check for this request.
					bool hasResp = m_ResponseData.Count > respCount;
					CIResponse resp = hasResp ? m_ResponseData[m_ResponseData.Count - 1] : default(CIResponse);
					if(hasResp) resp.type = oWebRequest1.m_RequestType;
					// Response codes are checked only while no error is flagged, so the first
					// response error of a series is the one kept.
					if(hasResp && m_ErrorFlg == false)
					{
						// Skipped only when the request allows through-errors and the code is -4:
						// res_code -4 with m_throughErrorEnable true leaves m_ErrorFlg untouched,
						// while -4 without it is flagged.
						if(!oWebRequest1.m_throughErrorEnable || !IsThroughErrorCode(resp.res_code))
						{
							//未ログインエラーはアプリの挙動が変わるのでスルー
							if(IsErrorErrorCode(resp.res_code))
							{
								m_errorData.code = resp.res_code;
								m_errorData.mes = resp.error;
								m_errorData.dlgt = oWebRequest1.m_errDlgt;
								m_errorData.type = oWebRequest1.m_RequestType;
								m_ErrorFlg = true;
							}
						}
					}
				}
				
				// For a non-terminator request the responses keep accumulating and the phase stays
				// WaitRequest1, so the next queued request is polled on the next frame.
				if(oWebRequest1.m_IsTerminator)
				{
					m_CallbackScript = oWebRequest1.m_CallbackScript;
					m_Invoke = oWebRequest1.m_Invoke;
					
					// The published list is refilled even when the series ended in error.
					m_ResponseDataFix.Clear();
					for(int i = 0; i < m_ResponseData.Count; i++)
					{
						m_ResponseDataFix.Add(m_ResponseData[i]);
					}
					m_ResponseData.Clear();
					
					if(m_ErrorFlg)
					{
						//デリゲートにエラーを渡して終了.
						ePhase = Phase.ERROR_INIT;
					}else{
						//処理完了.
						processComplete();
					}
				}
			}
			break;
			
		case Phase.ERROR_INIT:
			//ウインドウブロック解除
			if(UIManager.Exists())
			{
				// Calls UnlockInput until blockInput reads false.
				while(UIManager.instance.blockInput)
					UIManager.instance.UnlockInput();
			}

			//エラー処理初期化
			ePhase = Phase.ERROR;	//エラー待ち.
			//ここでエラー処理.
			ErrorDialog.Context errContext;
			// Fatality comes from the stored code, so an HTTP 404 passed up from the transport
			// gives a fatal dialog.
			if(IsFatalErrorCode(m_errorData.code))
			{
				errContext.fatal = true;
			}
			else
			{
				errContext.fatal = false;
			}
			errContext.text = m_errorData.mes;
			errContext.buttonType = GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK;
			ErrorDialog.SetDialog(errContext);
			//通信アイコン停止.
			IndicatorView.Stop();
			break;
			
		case Phase.ERROR:
			//エラー処理完了.
			if(ErrorDialog.GetLastStatus() == ErrorDialog.EndStatus.OK)
			{
				if(m_errorData.dlgt != null)
				{
					m_errorData.dlgt(m_errorData.type,IsFatalErrorCode(m_errorData.code));
				}
				
				// Queued requests resume; the terminator's callback script is not invoked on this
				// path.
				if(queWebRequest.Count > 0)
				{
					ePhase = Phase.WaitRequest1;
				}else{
					ePhase = Phase.WAIT;
				}
				m_ErrorFlg = false;
				m_errorData.Init();
			}
			break;

		case Phase.CONNECT_COMPLETE:
			//完了
			break;
		}
		// Counts every frame, whatever the phase.
		iCount++;
	}

	public static bool IsConnecting()
	{
		// True only while requests are being polled, and false during the error phases.
		return m_instance.ePhase == Phase.WaitRequest1;
	}
	public static bool IsWaiting()
	{
		return m_instance.ePhase == Phase.WAIT;
	}

	/// <summary>
	/// Builds the response for callback-script requests by calling the static close of the class
	/// matching the request type; any other type adds nothing, so Update finds no response to
	/// check.
	/// </summary>
	private void setReqest(ServerWebRequest oRequest)
	{
		switch (oRequest.m_RequestType)
		{
		case ServerConst.RESPONSE_TYPE.DebugAuth:
			m_ResponseData.Add(DebugAuth.close(oRequest));
			break;
		case ServerConst.RESPONSE_TYPE.BasePlayerLogin:
			m_ResponseData.Add(BasePlayerLogin.close(oRequest));
			break;
		case ServerConst.RESPONSE_TYPE.SimGotoCity:
			m_ResponseData.Add(SimGotoCity.close(oRequest));
			break;
		case ServerConst.RESPONSE_TYPE.SimFieldMap:
			m_ResponseData.Add(SimFieldMap.close(oRequest));
			break;
		}
	}
}
