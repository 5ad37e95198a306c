/*
 * Runs one server request at a time as a coroutine. Access locks input with an invisible
 * full-screen button and shows the indicator. It then either waits m_EmulateTime and parses a
 * canned response, or sends a web request whose reply passes through RecvWebResponse, RecvResponse
 * and RecvParseData. m_Mode is the state they share: EM_SERVER_REQUEST while waiting, EM_ERROR
 * while CoError runs and EM_NORMAL when done. Access polls it each frame before unlocking. The
 * m_ErrorTest flags force failures at the receive, parse and result stages.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu("")]
public class AuctionNetAccessScript : MonoBehaviour
{
	protected enum EXEC_MODE : byte {
		EM_NORMAL = 0,
		EM_SERVER_REQUEST,
		EM_ERROR,
		
		EM_MAX
	};

	//-------------------------------------------------------------------------
	protected EXEC_MODE m_Mode = EXEC_MODE.EM_NORMAL;

	public float m_EmulateTime = 1.0f;
	public bool m_DumyAccess = false;
	public bool m_ErrorTestRecv = false;
	public bool m_ErrorTestParse = false;
	public bool m_ErrorTestResult = false;

	protected Auction.INetAccessRequest m_CurrentRequest = null;
	protected Auction.IInputBlock m_CurrentInput = null;
	protected UIButton m_BlockInput;

	/// <summary>
	/// Builds the blocking button: a transparent 4096-unit square on the GUI layer at local z -9.9.
	/// It stays inactive until Lock activates it.
	/// </summary>
	void Awake() {
		//-------入力ブロック

		GameObject input = new GameObject("Block Input");
		input.layer = LayerMask.NameToLayer("GUI");
		input.transform.position = Vector3.zero;
		input.transform.Translate(0.0f, 0.0f, -9.9f);
		input.transform.parent = transform;

		m_BlockInput = input.AddComponent<UIButton>();

		m_BlockInput.width  = 4096.0f;
		m_BlockInput.height = 4096.0f;
		m_BlockInput.autoResize = true;
		m_BlockInput.SetColor(Color.clear);

		MeshRenderer mr = input.GetComponent<MeshRenderer>();
		mr.material.shader = Shader.Find("Sprite/Vertex Colored, Fast");

		input.SetActive(false);
	}

	public IEnumerator Access(Auction.INetAccessRequest request) {

		Auction.IInputBlock input = new Auction.CInputBlock_UIButton(m_BlockInput);

		// A second call made while a request is pending ends at once, without clearing or sending
		// its request.
		if (m_Mode == EXEC_MODE.EM_SERVER_REQUEST) {
			yield break;
		}

		request.Clear();
		
		m_Mode = EXEC_MODE.EM_SERVER_REQUEST;
		m_CurrentRequest = request;
		m_CurrentInput = input;

		IndicatorView.Start();
		if (m_CurrentInput != null) {
			m_CurrentInput.Lock();
		}

		if (m_DumyAccess || request.ForceDumyAccess()) {
			yield return new WaitForSeconds(m_EmulateTime);

			string recvString = m_CurrentRequest.LoadResponseFile();
			// The canned text is parsed with chkWebError false, so its res_code field is never
			// read. A nonzero res_code afterwards starts an error coroutine that shows a dialog.
			RecvResponse(recvString, false);

			if (m_CurrentRequest.res_code != 0) {
				StartCoroutine(CoError(true));
			}
		} else {
			ServerWebAccessMain.Wakeup();
			ServerWebRequest req = m_CurrentRequest.CreateRequest(RecvWebResponse);
			req.m_errDlgt = ErrorCallback;
			ServerWebAccessMain.Request(req);
		}
		
		// The response callbacks or ErrorCallback move the mode on. If it moved to EM_ERROR, the
		// next loop waits until CoError sets it back to normal.
		while (m_Mode == EXEC_MODE.EM_SERVER_REQUEST) {
			yield return null;
		}
		
		while (m_Mode == EXEC_MODE.EM_ERROR) {
			yield return null;
		}
		
		if (m_CurrentInput != null) {
			m_CurrentInput.Unlock();
		}
		
		IndicatorView.Stop();
		
	}

	CIResponse RecvWebResponse (ServerWebRequest req)
	{
		if (m_ErrorTestRecv) {
			req.isDone = false;
			req.error = "ErrorTestRecv";
        }

        // Success needs both isDone and a null error. Otherwise the request gets res_code 1 and
        // the transport error, and the error coroutine runs without a dialog.
        if (req.isDone && (req.error == null) ) {
			return RecvResponse(req.stReturn);
        } else {
			m_CurrentRequest.res_code = 1;
			m_CurrentRequest.error = req.error;

			StartCoroutine(CoError(false));
		}
	
		return m_CurrentRequest.GetCIResponse();
	}	

	/// <summary>
	/// Parses the JSON reply. With chkWebError true, a nonzero res_code from the reply stores
	/// error_msg and starts CoError. Any exception, such as a missing key, sets res_code 1 with the
	/// generic message.
	/// </summary>
	CIResponse RecvResponse(string strData, bool chkWebError = true) {
		try {
			if (m_ErrorTestParse) {
				throw new Exception("ErrorTestParse");
			}
			
			ServerSimpleJSON json = new ServerSimpleJSON(strData, true);
			var dict = json.parse();
			
			int res = 0;
			if (chkWebError) {
				res = Convert.ToInt32(dict["res_code"]);
			}
			if (res == 0) {
				m_CurrentRequest.Parse(dict);
				return RecvParseData();
			} else {
				string err = Convert.ToString(dict["error_msg"]);
				m_CurrentRequest.error =  ServerUtility.PrepareErrorMessage(err);

				m_CurrentRequest.res_code = res;
				StartCoroutine(CoError(false));
				return m_CurrentRequest.GetCIResponse();
			}
		} catch (Exception) {
			m_CurrentRequest.res_code = 1;
			m_CurrentRequest.error = ServerConst.GetUnknownErrorMessage();
			StartCoroutine(CoError(false));
			return m_CurrentRequest.GetCIResponse();
		}
	}
	CIResponse RecvParseData()
	{
		if (m_ErrorTestResult)
		{
			m_CurrentRequest.res_code = 1;
			m_CurrentRequest.error = "ErrorTestResult";
		}

		// Parse may itself set res_code, so a nonzero value here still leads to the error path.
		if (m_CurrentRequest.res_code == 0)
        {
			m_Mode = EXEC_MODE.EM_NORMAL;
		} else {
			StartCoroutine(CoError(false));
		}

		return m_CurrentRequest.GetCIResponse();
	}
	

	/// <summary>
	/// Releases the input lock completely so the error dialog can take taps, and remembers the
	/// depth. For example, an active block button gives 1, and the button is re-activated
	/// afterwards. It waits one frame, then waits while the dialog is displayed, and only then
	/// returns the mode to normal.
	/// </summary>
	IEnumerator CoError(bool CreateErrorDialog) {
		m_Mode = EXEC_MODE.EM_ERROR;
		FadeManager.SetClear();
		
		int currentCount = 0;
		if (m_CurrentInput != null) {
			currentCount = m_CurrentInput.UnlockForce();
		}
		
		if (CreateErrorDialog) {
 			ErrorDialog.Context ct;
			ct.fatal = false;
			ct.text = m_CurrentRequest.error != null ? m_CurrentRequest.error : string.Empty;
			ct.buttonType = GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK;

			ErrorDialog.SetDialog(ct);
		}
		
		yield return null;
		while (ErrorDialog.GetLastStatus() == ErrorDialog.EndStatus.DISPLAY) {
			yield return null;
		}
		
		if (CreateErrorDialog) {
			ErrorDialog.EndDialog();
		}
		
		if (m_CurrentInput != null) {
			m_CurrentInput.RestoreLock(currentCount);
		}
		m_Mode = EXEC_MODE.EM_NORMAL;
	}

	/// <summary>
	/// Sets the mode straight to normal so Access leaves its wait loops; res_code is -1 for a fatal
	/// error and 1 otherwise.
	/// </summary>
	void ErrorCallback(ServerConst.RESPONSE_TYPE type, bool isFatal) {
		// 何かエラーがあったら、
		m_Mode = EXEC_MODE.EM_NORMAL;
		m_CurrentRequest.res_code = isFatal ? -1 : 1;
		m_CurrentRequest.error = ServerConst.GetUnknownErrorMessage();
	}

}
