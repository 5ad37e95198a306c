/*
 * Fetches city data from the server in the background, one request at a time, and keeps its
 * progress in public static fields that callers poll. Prefetch runs only from IDLE: it sets BUSY,
 * shows the indicator and sends the request. A successful reply is parsed into s_Result and sets
 * DONE. ErrorCallback stores an error result and moves to DONE with ERROR, or back to IDLE with
 * FATAL. Reset returns everything to idle for the next fetch.
 */
using UnityEngine;

public static class CCityPrefetch
{
	public static void Reset() {
		s_Mode = EXEC_MODE.IDLE;
		s_LatestError = ERROR_MODE.NONE;
		s_Result = null;
	}

	public static void Prefetch( string scenename )
	{
		// A call while BUSY or DONE is ignored, so after DONE the caller must Reset before another
		// prefetch can start.
		if( s_Mode != EXEC_MODE.IDLE ) return ;

		s_LatestError = ERROR_MODE.NONE;

		s_Mode = EXEC_MODE.BUSY;

		IndicatorView.Start ();


		// サーバーにアクセス.
		ServerWebAccessMain.Wakeup();
		ServerWebRequest req = SimGotoCity.callDelegate( true, RecvWebResponseRoot, AppGlobal.fieldID );
		req.m_errDlgt = ErrorCallback;
		ServerWebAccessMain.Request( req );
	}

	// ネット通信が終わった時のコールバック.
	private static CIResponse RecvWebResponseRoot( ServerWebRequest req ) {
		CIResponse res = RecvWebResponse( req );
		
		IndicatorView.Stop();

		// A nonzero code leaves s_Mode at BUSY here.
		if( res.res_code==0 ) {
			s_Mode = EXEC_MODE.DONE;
		}

		return res;
	}

	private static CIResponse RecvWebResponse( ServerWebRequest req ) {

		// An unfinished or failed transfer becomes res_code 1 carrying the request's error, and
		// s_Result is left as it was.
		if( !req.isDone || req.error != null ) {
			CIResponse ret = new CIResponse();
			ret.res_code = 1;
			ret.error = req.error;
			
			return ret;
		}

		return RecvResponse( req.stReturn );
	}

	private static CIResponse RecvResponse( string strData ) {

		try {
			// s_Result is assigned before parsing, so a parse failure leaves a partly filled
			// object there while the caller gets a separate error response.
			s_Result = new SimGotoCityResponse();
			
			s_Result.Parse( strData );
			return s_Result;
		}
		catch (System.Exception) {
			CIResponse res = new CIResponse();
			res.res_code = 1;
			res.error = ServerConst.GetUnknownErrorMessage();

			return res;
		}
	}

	//　WebRequestクラス内でエラーが発生したときのコールバック.
	private static void ErrorCallback( ServerConst.RESPONSE_TYPE type, bool isFatal ) {

		IndicatorView.Stop();

		s_Result = new SimGotoCityResponse();
		// A fatal error is marked -1 and returns to IDLE, so a new Prefetch can start without
		// Reset; a non-fatal one is marked 1 and ends in DONE.
		s_Result.res_code = (isFatal) ? -1 : 1;
		s_Result.error = ServerConst.GetUnknownErrorMessage();

		if( isFatal ) {
			s_Mode = EXEC_MODE.IDLE;
			s_LatestError = ERROR_MODE.FATAL;
			return ;
		}
		
		s_Mode = EXEC_MODE.DONE;
		s_LatestError = ERROR_MODE.ERROR;
	}

	public enum ERROR_MODE : byte {
		NONE,
		ERROR,
		FATAL,
		MAX
	};

	public enum EXEC_MODE : byte {
		IDLE,
		BUSY,
		DONE,
		MAX
	};

	public static EXEC_MODE s_Mode = EXEC_MODE.IDLE;
	public static ERROR_MODE s_LatestError = ERROR_MODE.NONE;

	public static SimGotoCityResponse s_Result = null;
}
