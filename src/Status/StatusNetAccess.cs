/*
 * Runs one server request at a time behind an input block and routes failures to an error routine.
 * The Access coroutine locks input and starts the indicator, then either waits m_EmulateTime and
 * feeds a local response file through RecvResponse, or sends a web request whose callback is
 * RecvWebResponse. m_Mode is the shared state: a successful parse in RecvParseData and
 * ErrorCallback return it to normal, CoError holds it in the error mode until its wait ends, and
 * Access unlocks input only after both waits.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Status
{
	public abstract class INetAccessRequest
	{
		public bool	m_forceDummyAccess = false;

		public abstract CIResponse GetCIResponse();

		/// <summary>
		/// Every accessor calls GetCIResponse again, so writes persist only if the subclass returns
		/// the same CIResponse object each time.
		/// </summary>
		public int res_code
		{
			get	{ return GetCIResponse().res_code; }
			set	{ GetCIResponse().res_code = value; }
		}

		public string error
		{
			get { return GetCIResponse().error; }
			set { GetCIResponse().error = value; }
		}

		public ServerConst.RESPONSE_TYPE type
		{
			get { return GetCIResponse().type; }
			set { GetCIResponse().type = value; }

		}

		public bool IsError()
		{
			return res_code != 0;
		}

		/// <summary>
		/// Resets only the code; error and type keep their earlier values.
		/// </summary>
		public void Clear()
		{
			res_code = 0;
		}

		public abstract ServerWebRequest	CreateRequest(ServerWebRequest.ResponseDelegate dlgt);
		public abstract string LoadResponseFile();
		public abstract void Parse(System.Collections.Generic.Dictionary<string, System.Object> dict);

		public virtual bool ForceDumyAccess()
		{
			return m_forceDummyAccess;
		}
	}

	public abstract class IInputBlock
	{
		public abstract void Lock();
		public abstract void Unlock();
		// ロックしている回数を返す.
		public abstract int	 UnlockForce();
		public abstract void RestoreLock(int count);
	}

	/// <summary>
	/// Blocks input by showing a single GameObject, so locking is a flag, not a count: two Lock
	/// calls followed by one Unlock leave input unblocked, and RestoreLock shows it again for any
	/// positive count.
	/// </summary>
	public class CInputBlock_UIButton : IInputBlock
	{
		private UIButton	m_Button = null;

		public CInputBlock_UIButton(UIButton button)
		{
			m_Button = button;
		}

		public override void Lock()
		{
			if(m_Button == null) {
				return;
			}
			m_Button.gameObject.SetActive(true);
		}

		public override void Unlock()
		{
			if(m_Button == null) {
				return;
			}
			m_Button.gameObject.SetActive(false);
		}

		// ロックしている回数を返す.
		public override int	 UnlockForce()
		{
			if(m_Button == null) {
				return 0;
			}

			// Returns 1 or 0 and hides the button; the dialog path relies on RestoreLock
			// afterwards.
			int result = m_Button.gameObject.activeInHierarchy ? 1 : 0;
			m_Button.gameObject.SetActive(false);
			return result;
		}

		public override void RestoreLock(int count)
		{
			if(m_Button == null) {
				return;
			}

			bool flag;

			if(count > 0) {
				flag = true;
			} else {
				flag = false;
			}

			m_Button.gameObject.SetActive(flag);
		}
	}

	/// <summary>
	/// Counts through UIManager: UnlockForce calls UnlockInput until blockInput turns false and
	/// returns how many calls that took, and RestoreLock calls LockInput that many times, so three
	/// calls taken are three locks put back.
	/// </summary>
	public class CInputBlock_Default : IInputBlock
	{
		public CInputBlock_Default()
		{
		}

		public override void Lock()
		{
			if(UIManager.instance == null) {
				return;
			}

			UIManager.instance.LockInput();
		}

		public override void Unlock()
		{
			if(UIManager.instance == null) {
				return;
			}

			UIManager.instance.UnlockInput();
		}

		// ロックしている回数を返す.
		public override int	 UnlockForce()
		{
			if(UIManager.instance == null) {
				return 0;
			}

			int result = 0;
			while(UIManager.instance.blockInput)
			{
				UIManager.instance.UnlockInput();
				result++;
			}

			return result;
		}

		public override void RestoreLock(int count)
		{
			if(UIManager.instance == null) {
				return;
			}

			for(int i = 0; i < count; i++)
			{
				UIManager.instance.LockInput();
			}
		}
	}
}

/// <summary>
/// ステータス[MonoBehaviour] ネットワークアクセスモジュール
/// </summary>
[AddComponentMenu("")]
public class StatusNetAccessScript : MonoBehaviour {
	protected enum EXEC_MODE : byte
	{
		EM_NORMAL			= 0,
		EM_SERVER_REQUEST	,
		EM_ERROR			,
		EM_MAX				,
	};

	protected EXEC_MODE m_Mode = EXEC_MODE.EM_NORMAL;

	// ダミーアクセス.
	public	bool		m_DumyAccess = false;
	// ブロック時間.
	public float		m_EmulateTime = 1f;

	public	bool		m_ErrorTestRecv		= false;
	public	bool		m_ErrorTestParse	= false;
	public	bool		m_ErrorTestResult	= false;

	// 現在のリクエスト.
	protected Status.INetAccessRequest	m_CurrentRequest	= null;
	// 現在の入力ブロック.
	protected Status.IInputBlock		m_CurrentInput		= null;

	protected UIButton					m_BlockInput		= null;

	///============================================================================.
	/// <summary>
	/// Awake
	/// </summary>
	///============================================================================.
	void Awake()
	{
		// Builds the overlay: a 4096 by 4096 UIButton with a clear colour, moved to z -9.9 before
		// parenting so that world position is kept under this object, and left inactive until a
		// Lock.
		GameObject blockInput = new GameObject("Block Input");
		blockInput.layer = LayerMask.NameToLayer("GUI");

		blockInput.transform.position	 = Vector3.zero;
		blockInput.transform.Translate(0f, 0f, -9.9f);
		blockInput.transform.parent		 = this.transform;

		m_BlockInput = blockInput.AddComponent<UIButton>();
		m_BlockInput.width 				 = 4096;
		m_BlockInput.height 			 = 4096;
		m_BlockInput.autoResize 		 = true;
		m_BlockInput.SetColor(Color.clear);

		MeshRenderer mr = (MeshRenderer)blockInput.GetComponent<MeshRenderer>();
		mr.material.shader				= Shader.Find("Sprite/Vertex Colored, Fast") ;

		blockInput.SetActive(false);
	}

	///============================================================================.
	/// <summary>
	/// リクエスト実行
	/// </summary>
	///============================================================================.
	public IEnumerator Access(Status.INetAccessRequest request)
	{
		// Every call blocks with the overlay button; a call made while mode is SERVER_REQUEST ends
		// at once without touching the running request.
		Status.IInputBlock input = new Status.CInputBlock_UIButton(m_BlockInput);

		if(m_Mode == EXEC_MODE.EM_SERVER_REQUEST) {
			yield break;
		}
		request.Clear();

		m_Mode = EXEC_MODE.EM_SERVER_REQUEST;
		m_CurrentRequest = request;
		m_CurrentInput   = input;

		IndicatorView.Start();
		if (m_CurrentInput != null)
		{
			m_CurrentInput.Lock();
		}
		// RecvResponse is called with chkWebError false here, so res_code is not read from the
		// file and a file that parses counts as success; a nonzero code left afterwards also
		// starts CoError with its dialog.
		if(m_DumyAccess || request.ForceDumyAccess())
		{
			yield return new WaitForSeconds(m_EmulateTime);

			string recvString = m_CurrentRequest.LoadResponseFile();
			RecvResponse(recvString, false);

			if(m_CurrentRequest.res_code != 0) {
				this.StartCoroutine(CoError());
			}
		}
		else
		{
			ServerWebAccessMain.Wakeup();

			ServerWebRequest req = m_CurrentRequest.CreateRequest(RecvWebResponse);
			req.m_errDlgt = ErrorCallback;

			ServerWebAccessMain.Request(req);
		}

		// The first loop ends when a result leaves SERVER_REQUEST; the second keeps input blocked
		// and the indicator running while CoError is active.
		while (m_Mode == EXEC_MODE.EM_SERVER_REQUEST)
		{
			yield return null;
		}

		while (m_Mode == EXEC_MODE.EM_ERROR)
		{
			yield return null;
		}

		if (m_CurrentInput != null)
		{
			m_CurrentInput.Unlock();
		}
		IndicatorView.Stop();
	}

	private CIResponse RecvWebResponse(ServerWebRequest req)
	{
		if (m_ErrorTestRecv)
		{
			req.isDone	= false;
			req.error	= "ErrorTestRecv";
		}

		// Only a finished request with no error text is parsed; anything else sets code 1 with the
		// request's error text and starts CoError without a dialog.
		if (req.isDone)
		{
			if(req.error == null) {
				return RecvResponse(req.stReturn);
			}
		}

		m_CurrentRequest.res_code	= 1;
		m_CurrentRequest.error		= req.error;
		this.StartCoroutine(CoError(false));
		return m_CurrentRequest.GetCIResponse();
	}

	private CIResponse RecvResponse(string strData, bool chkWebError = true)
	{
		try
		{
			if (m_ErrorTestParse)
			{
				throw new Exception("ErrorTestParse");
			}

			ServerSimpleJSON ssjson					= new ServerSimpleJSON(strData, true);
			Dictionary<string, System.Object> dict	= ssjson.parse();

			int res_code	= 0;

			if(chkWebError) {
				res_code		= System.Convert.ToInt32(dict["res_code"]);
			}

	        // Code 0 hands the dictionary to the request's own Parse; any other code takes
	        // error_msg through ServerUtility.PrepareErrorMessage.
	        if (res_code == 0)
	        {
				m_CurrentRequest.Parse(dict);
				return RecvParseData();
	        }

       		string errorMsg				= System.Convert.ToString(dict["error_msg"]);
			m_CurrentRequest.error		= ServerUtility.PrepareErrorMessage(errorMsg);
			m_CurrentRequest.res_code	= res_code;

			this.StartCoroutine(CoError(false));
			return m_CurrentRequest.GetCIResponse();
		}
		catch (Exception) 
		{
			// Reached on a failed parse, a missing res_code or error_msg key, a failed conversion,
			// or an exception from the request's Parse; the raw text is printed and the generic
			// unknown-error message is stored.
			m_CurrentRequest.res_code	= 1;
			m_CurrentRequest.error		= ServerConst.GetUnknownErrorMessage();

			ActUIUtil.JsonPrint(strData);

			this.StartCoroutine(CoError(false));
			return m_CurrentRequest.GetCIResponse();
		}
	}

	private CIResponse RecvParseData()
	{
		if (m_ErrorTestResult)
		{
			m_CurrentRequest.res_code	= 1;
			m_CurrentRequest.error		= "ErrorTestResult";
		}

		// Success releases the first wait in Access here; on failure the mode change is left to
		// CoError.
		if(m_CurrentRequest.res_code == 0) {
			m_Mode = EXEC_MODE.EM_NORMAL;

		} else {
			this.StartCoroutine(CoError(false));
		}

		return m_CurrentRequest.GetCIResponse();
	}

	private IEnumerator CoError(bool CreateErrorDialog = true)
	{
		// Switching to EM_ERROR moves Access from its first wait loop into the second, where it
		// stays until this coroutine ends.
		m_Mode = EXEC_MODE.EM_ERROR;

		FadeManager.SetClear();

		int currentCount = 0;
		if (m_CurrentInput != null)
		{
			// The block is lifted while the dialog is shown, and the count returned is given back
			// to RestoreLock afterwards so the block returns to its earlier state.
			currentCount = m_CurrentInput.UnlockForce();
		}

		//エラーダイアログ.
		if(CreateErrorDialog) {
			ErrorDialog.Context ct;
			ct.fatal		= false;
			ct.text			= m_CurrentRequest.error != null ? m_CurrentRequest.error : string.Empty;
			ct.buttonType	= GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK;
			ErrorDialog.SetDialog(ct);
		}

		yield return null;

		while (ErrorDialog.GetLastStatus() == ErrorDialog.EndStatus.DISPLAY)
		{
			yield return null;
		}

		if(CreateErrorDialog) {
			ErrorDialog.EndDialog();
		}

		if (m_CurrentInput != null)
		{
			m_CurrentInput.RestoreLock(currentCount);
		}

		m_Mode = EXEC_MODE.EM_NORMAL;
	}

	private void ErrorCallback(ServerConst.RESPONSE_TYPE type, bool isFatal)
	{
		// Returns straight to the normal mode without CoError, so Access finishes with no dialog
		// from this script; fatal errors are marked -1, others 1.
		m_Mode					= EXEC_MODE.EM_NORMAL;
		m_CurrentRequest.res_code = (isFatal ? -1 : 1);
		m_CurrentRequest.error  = ServerConst.GetUnknownErrorMessage();
	}
}
