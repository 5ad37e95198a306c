/*
 * Runs one request at a time as a coroutine. Access locks input, sends the request (or loads a
 * local response in dummy mode), then waits on m_Mode, which the response handlers set. A good
 * response is parsed into the request and ends the wait by setting EM_NORMAL. Any failure writes
 * res_code and error into the request and starts CoError, which holds EM_ERROR until the error
 * dialog closes. The public test flags force a failure at the receive, parse or result stage.
 */
using System.Collections;
using UnityEngine;
using System;

[AddComponentMenu("")]
public class BallistaNetAccessScript : MonoBehaviour 
{
	protected enum EXEC_MODE : byte
	{	
		EM_NORMAL,
		EM_SERVER_REQUEST,
		EM_ERROR,
		EM_MAX,
	};
	
	protected EXEC_MODE m_Mode = EXEC_MODE.EM_NORMAL;
	
	// デバッグコントロース用
	public bool m_DumyAccess;
	public bool m_ErrorTestRecv;
	public bool m_ErrorTestParse;
	public bool m_ErrorTestResult;
	
	//
	protected Ballista.INetAccessRequest m_CurrentRequest = null;
	protected Ballista.IInputBlock m_CurrentInput = null;
	
	//
	public float m_EmulateTime = 1.0f;

	public IEnumerator Access(Ballista.INetAccessRequest request, Ballista.IInputBlock input)
	{
		// A call made while another is in flight returns at once and leaves its request as it was,
		// so the caller sees whatever res_code the request already held.
		if( m_Mode == EXEC_MODE.EM_SERVER_REQUEST ) yield break;			/// 通信中
		
		/// 通信
		request.Clear();
		m_Mode = EXEC_MODE.EM_SERVER_REQUEST;
		m_CurrentRequest = request;
		m_CurrentInput = input;
		
		IndicatorView.Start();
		if(m_CurrentInput != null)
		{
			m_CurrentInput.Lock();
		}
		
		// The local response is read with the res_code check turned off.
		if( m_DumyAccess || request.ForceDumyAccess() )
		{
			string recvString = m_CurrentRequest.LoadResponseFile();
			RecvResponse(recvString, false);
			if( m_CurrentRequest.res_code != 0 )
			{ 
				StartCoroutine(this.CoError(true));
			}
		}
		else
		{
			ServerWebAccessMain.Wakeup();
			ServerWebRequest req = m_CurrentRequest.CreateRequest(this.RecvWebResponse);
			ServerWebAccessMain.Request(req);				// 通信開始
		}
		
		// Success moves from EM_SERVER_REQUEST to EM_NORMAL, and failure moves to EM_ERROR, so the
		// second loop waits out the error dialog before input is unlocked.
		while( m_Mode == EXEC_MODE.EM_SERVER_REQUEST ){
			yield return null;
		}
		while( m_Mode == EXEC_MODE.EM_ERROR ){
			yield return null;
		}

		if(m_CurrentInput != null)
		{
			m_CurrentInput.Unlock();
		}
		
		IndicatorView.Stop();
	}

	//親から使用していくつか置いておきます。
	private CIResponse RecvWebResponse(ServerWebRequest req)
	{
		if( m_ErrorTestRecv ){
			req.isDone = false;
			req.error = "ErrorTestRecv";
		}
		if( req.isDone && req.error == null)
		{
			return RecvResponse(req.stReturn);
		}
		else
		{
			// Transport failures always report res_code 1 together with the request's own error
			// text.
			m_CurrentRequest.res_code = 1;
			m_CurrentRequest.error = req.error;
			StartCoroutine( CoError(false) );		// サーバから復帰後にエラー表示
			return m_CurrentRequest.GetCIResponse();
		}
	}
	
	private CIResponse RecvResponse(string strData, bool chkWebError = true)
	{
		try{
			if( m_ErrorTestParse ) 
			{
				throw new System.Exception("ErrorTestParse");
			}
			//JSON解析
			ServerSimpleJSON SSJ = new ServerSimpleJSON(strData, true);
			System.Collections.Generic.Dictionary<string, object> dict = SSJ.parse();

			//res_codeを取得
			int res_code = 0;
			if( chkWebError ){
				// A missing res_code or error_msg key throws, and the catch below turns that into
				// the unknown-error message.
				res_code = System.Convert.ToInt32(dict["res_code"]);
			}
			if(res_code == 0)
			{
				m_CurrentRequest.Parse(dict);

				return RecvParseData();
			}
			else
			{
				//error_msgを取得
				String error_msg = System.Convert.ToString(dict["error_msg"]);
				m_CurrentRequest.error = ServerUtility.PrepareErrorMessage(error_msg);

				m_CurrentRequest.res_code = res_code;
				StartCoroutine(CoError(false));
				return m_CurrentRequest.GetCIResponse();
			}
		}
		catch( Exception )
		{
			m_CurrentRequest.res_code = 1;
			m_CurrentRequest.error = ServerConst.GetUnknownErrorMessage();
			StartCoroutine(CoError(false));
			return m_CurrentRequest.GetCIResponse();
		}
	}

	private CIResponse RecvParseData()
	{
		// チェック (エラーチェック）
		if( m_ErrorTestResult ) 
		{
			m_CurrentRequest.res_code = 1;
			m_CurrentRequest.error ="ErrorTestResult";
		}
	
		if(m_CurrentRequest.res_code == 0)
		{
			m_Mode = EXEC_MODE.EM_NORMAL;
		}
		else
		{
			StartCoroutine( CoError(false) );		// サーバから復帰後にエラー表示
		}
		
		return m_CurrentRequest.GetCIResponse();
	}
	
	private IEnumerator CoError(bool CreateErrorDialog)
	{
		m_Mode = EXEC_MODE.EM_ERROR;
		FadeManager.SetClear();
		int currentCount = 0;
		if( m_CurrentInput != null )
		{
			// Input is released completely while the dialog is up, and the same count is restored
			// afterwards, so locks the caller took itself are still there.
			currentCount = m_CurrentInput.UnlockForce();
		}
		
		if( CreateErrorDialog )
		{
			ErrorDialog.Context ct;
			ct.fatal      = false;
			ct.text       = ( m_CurrentRequest.error != null )?( m_CurrentRequest.error ):( string.Empty );
			ct.buttonType = GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK;
			
			ErrorDialog.SetDialog( ct );
		}
		
		yield return null;
		
		// With CreateErrorDialog false, nothing is created here; the loop only waits while
		// ErrorDialog reports DISPLAY.
		while( ErrorDialog.GetLastStatus() == ErrorDialog.EndStatus.DISPLAY )
		{
			yield return null;
		}
		
		// エラー文表示（ＯＫ押せ）
		if( CreateErrorDialog )
		{
			ErrorDialog.EndDialog();
		}
		if( m_CurrentInput != null )
		{
			m_CurrentInput.RestoreLock(currentCount);
		}
		m_Mode = EXEC_MODE.EM_NORMAL;
	}
};
