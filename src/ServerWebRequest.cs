/*
 * Holds one server call: its URL, form, headers, how the response is handled (a callback script
 * plus method name, or a delegate that returns a CIResponse), an optional error delegate, and
 * flags for the end of a series and a tolerated error code. The transport fills isDone, error,
 * errorCode, stReturn and dcResponseHeader, and ServerWebAccessMain calls Check once per frame to
 * turn them into a phase. The constructors share commonInitialize.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ServerWebRequest
{
	/// <summary>
	/// リクエスト結果表示情報格納.
	/// </summary>
	public delegate CIResponse ResponseDelegate(ServerWebRequest req);

	/// <summary>
	/// エラー通知デリゲート.
	/// </summary>
	public delegate void ErrorDelegate(ServerConst.RESPONSE_TYPE type, bool isFatal);

	public enum Phase
	{
		StartRequest = 0,
		WaitResponse,
		Complete,
		Error,

		MAX
	};

	public string stURL;
	public string m_Invoke = string.Empty;
	public WWWForm oWWWForm;						//※新規.
	public Hashtable hsHeader;

	/// <summary>
	/// Written by ServerWebAccessScript; Check turns these into Complete or Error.
	/// </summary>
	public bool isDone;
	public string error;
	public int errorCode;
	public string stReturn;							//※変更.
	public Dictionary<string, string> dcResponseHeader; //※新規

	private Phase ePhase;							//※新規.
	/// <summary>
	/// Frames since the last phase change: reset on each change and incremented on every Check.
	/// </summary>
	public int iCount;								//※新規.

	public bool m_IsTerminator;						//一連のシリーズ処理の終端かどうか.
	/// <summary>
	/// Holds the enum's zero value until commonInitialize sets it.
	/// </summary>
	public ServerConst.RESPONSE_TYPE m_RequestType = 0;
	public MonoBehaviour m_CallbackScript = null;
	public ResponseDelegate m_respDlgt = null;
	public ErrorDelegate m_errDlgt = null;
	/// <summary>
	/// When true, ServerWebAccessMain does not flag response code -4 as an error.
	/// </summary>
	public bool m_throughErrorEnable = false;
	private bool m_TimeoutFlg = false;

	/// <summary>
	/// コンストラクタ：レスポンスデリゲート使用時.
	/// </summary>
	/// <param name="stURL">ST URL.</param>
	/// <param name="oWWWForm">O WWW form.</param>
	/// <param name="hsHeader">Hs header.</param>
	public ServerWebRequest(string stURL,
		WWWForm oWWWForm,
		Hashtable hsHeader,
		ResponseDelegate dlgt,
		ServerConst.RESPONSE_TYPE Type,
		bool isTerminator,
		ErrorDelegate edlgt = null,
		bool isThroughError = false)
	{
		commonInitialize(stURL, hsHeader, Type, isTerminator, isThroughError);
		this.oWWWForm = oWWWForm;
		this.m_CallbackScript = null;
		this.m_Invoke = string.Empty;
		this.m_respDlgt = dlgt;
		this.m_errDlgt = edlgt;
	}

	/// <summary>
	/// コンストラクタ：レスポンスデリゲート使用時.
	/// </summary>
	/// <param name="stURL">ST URL.</param>
	/// <param name="hsHeader">Hs header.</param>
	public ServerWebRequest(string stURL,
		Hashtable hsHeader,
		ResponseDelegate dlgt,
		ServerConst.RESPONSE_TYPE Type,
		bool isTerminator,
		ErrorDelegate edlgt = null,
		bool isThroughError = false)
	{
		commonInitialize(stURL, hsHeader, Type, isTerminator, isThroughError);
		// Requests built this way carry a null oWWWForm.
		this.oWWWForm = null;
		this.m_CallbackScript = null;
		this.m_Invoke = string.Empty;
		this.m_respDlgt = dlgt;
		this.m_errDlgt = edlgt;
	}


	/// <summary>
	/// コンストラクタ：スクリプト的にレスポンスを扱う場合
	/// </summary>
	/// <param name="stURL">ST URL.</param>
	/// <param name="oWWWForm">O WWW form.</param>
	/// <param name="hsHeader">Hs header.</param>
	public ServerWebRequest(string stURL,
		WWWForm oWWWForm,
		Hashtable hsHeader,
		MonoBehaviour callbackScript,
		string invoke,
		ServerConst.RESPONSE_TYPE Type,
		bool isTerminator,
		bool isThroughError = false)
	{
		// The callback-script constructors leave m_errDlgt null, so no error delegate runs for
		// these requests.
		commonInitialize(stURL, hsHeader, Type , isTerminator, isThroughError);
		this.oWWWForm = oWWWForm;
		this.m_CallbackScript = callbackScript;
		this.m_Invoke = invoke;
		this.m_respDlgt = null;
	}

	/// <summary>
	/// コンストラクタ：スクリプト的にレスポンスを扱う場合
	/// </summary>
	/// <param name="stURL">ST URL.</param>
	/// <param name="hsHeader">Hs header.</param>
	public ServerWebRequest(string stURL,
		Hashtable hsHeader,
		MonoBehaviour callbackScript,
		string invoke,
		ServerConst.RESPONSE_TYPE Type,
		bool isTerminator,
		bool isThroughError = false)
	{
		commonInitialize(stURL, hsHeader, Type , isTerminator, isThroughError);
		this.oWWWForm = null;
		this.m_CallbackScript = callbackScript;
		this.m_Invoke = invoke;
		this.m_respDlgt = null;
	}

	/// <summary>
	/// Set by the transport's Error phase, true when the deadline passed.
	/// </summary>
	public void SetTimeoutFlag(bool f)
	{
		m_TimeoutFlg = f;
	}
	public bool IsTimeout()
	{
		return m_TimeoutFlg;
	}


	public bool IsFinalStatus()
	{
		// Complete and Error are the only final phases, and neither changes afterwards.
		return (ePhase == Phase.Complete || ePhase == Phase.Error);
	}
	public static bool IsFinalStatus(Phase phase)
	{
		return (phase == Phase.Complete || phase == Phase.Error);
	}
	public bool IsError()
	{
		return (ePhase == Phase.Error);
	}

	/// <summary>
	/// コンストラクタ：初期化共通部分
	/// </summary>
	/// <param name="stURL">ST URL.</param>
	/// <param name="hsHeader">Hs header.</param>
	protected void commonInitialize(string stURL, Hashtable hsHeader, ServerConst.RESPONSE_TYPE type , bool isTerminator, bool isThroughError)
	{
		// Every transport result field is reset, so a new request always starts at StartRequest
		// with no result.
		this.stURL = stURL;
		this.hsHeader = hsHeader;
		this.m_RequestType = type;
		this.m_IsTerminator = isTerminator;
		this.isDone = false;
		this.error = null;
		this.errorCode = 0;
		this.stReturn = null;
		this.dcResponseHeader = null;
		this.iCount = 0;
		this.ePhase = Phase.StartRequest;
		this.m_TimeoutFlg = false;
		this.m_throughErrorEnable = isThroughError;
	}

	/// <summary>
	/// 状態確認.
	/// </summary>
	public Phase Check()
	{
		switch(ePhase)
		{
		// The first call only moves to WaitResponse, even if the transport has already finished.
		case Phase.StartRequest:
			iCount = 0;
			ePhase = Phase.WaitResponse;
			break;

		case Phase.WaitResponse:
			// error is checked before isDone, so a request with both set ends in Error.
			if(error != null)
			{
				iCount = 0;
				ePhase = Phase.Error;
			}else
			if(isDone == true)
			{
				iCount = 0;
				ePhase = Phase.Complete;
			}
			break;
			
		case Phase.Complete:
			break;

		case Phase.Error:
			break;
		}

		// For example the first Check resets iCount to 0 and returns with it at 1.
		iCount++;

		return ePhase;
	}
};
