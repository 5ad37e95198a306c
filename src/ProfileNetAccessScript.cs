/*
 * Runs one server request at a time as a coroutine and keeps the user's input blocked until it
 * finishes. Access locks input behind a full-screen invisible button and shows an indicator. It
 * then either waits m_EmulateTime and parses a locally loaded response, or queues a
 * ServerWebRequest with RecvWebResponse and ErrorCallback as callbacks. The callbacks and CoError
 * move m_Mode between EM_SERVER_REQUEST, EM_ERROR and EM_NORMAL, and Access polls it every frame
 * before unlocking. m_CurrentRequest and m_CurrentInput are overwritten by each Access call and
 * read by every callback, and the test flags force receive, parse or result failures.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

[AddComponentMenu("")]
public class ProfileNetAccessScript : MonoBehaviour
{
	protected enum EXEC_MODE : byte
	{
		EM_NORMAL = 0,		// ノーマル.
		EM_SERVER_REQUEST,	// サーバに依頼中.
		EM_ERROR,			// エラーダイアログ表示中.
		EM_MAX
	};

	public bool	m_DumyAccess		= false;			// ダミーアクセス.
	public bool	m_ErrorTestRecv		= false;			// 受信失敗テスト.
	public bool	m_ErrorTestParse	= false;			// 解析失敗テスト.
	public bool	m_ErrorTestResult	= false;			// 処理失敗テスト.

	protected EXEC_MODE					m_Mode			= EXEC_MODE.EM_NORMAL;	// モード.
	protected Profile.INetAccessRequest	m_CurrentRequest= null;					// 現在のリクエスト.

	protected Profile.IInputBlock		m_CurrentInput  = null;					// 入力ブロック.

	public float m_EmulateTime = 1.0f;				// ダミーアクセスのエミュレート時間.

	protected UIButton				m_BlockInput		= null;						// 入力ブロック用.

	private void Awake()
	{
		// 入力ブロック用のボタンを設定する.
		GameObject go = new GameObject("Block Input");

		go.layer = LayerMask.NameToLayer("GUI");
		go.transform.position = Vector3.zero;
		go.transform.Translate(0.0f, 0.0f, -9.9f);
		// The parent is assigned after positioning; assigning transform.parent keeps the world
		// position, so the blocker stays at world z -9.9 rather than being offset from this
		// object.
		go.transform.parent = transform;
		m_BlockInput = go.AddComponent<UIButton>();
		// A 4096 by 4096 clear button is large enough to cover the screen and catch touches while
		// drawing nothing.
		m_BlockInput.width = 4096.0f;
		m_BlockInput.height = 4096.0f;
		m_BlockInput.autoResize = true;
		m_BlockInput.SetColor(Color.clear);

		MeshRenderer mr = go.GetComponent<MeshRenderer>();

		mr.material.shader = Shader.Find("Sprite/Vertex Colored, Fast");
		// The blocker starts inactive and is only wrapped by the input block created in each
		// Access call.
		go.SetActive( false );
	}

	public IEnumerator Access( Profile.INetAccessRequest request )
	{
		//=========================================================
		// 統一した工程の前に、個別の初期化処理.

		// 個別の入力ブロック.
		Profile.IInputBlock pLocalInputBlock = new Profile.CInputBlock_UIButton(m_BlockInput);

		//=========================================================
		// 統一した工程.

		// 排他.
		if( m_Mode == EXEC_MODE.EM_SERVER_REQUEST )
		{
			// 通信中なので処理を終了する.
			yield break;
		}
		// 設定をクリア.
		request.Clear();
		// 次のアクセスが始まった.
		m_Mode = EXEC_MODE.EM_SERVER_REQUEST;
		// リクエストを取っておく.
		m_CurrentRequest = request;
		// メインの入力ブロックを保存しておき、APIで再接続された時に利用する.
		m_CurrentInput = pLocalInputBlock;

		// Indicator 表示.
		IndicatorView.Start();

		if( m_CurrentInput != null ){
			// 入力のロック.
			m_CurrentInput.Lock();
		}

		// The dummy path calls RecvResponse directly, with no ServerWebAccessMain involvement.
		if( m_DumyAccess || request.ForceDumyAccess() == true )
		{
			// ダミーアクセスが有効なら、ダミー.
			yield return new WaitForSeconds(m_EmulateTime);
			string stData = m_CurrentRequest.LoadResponseFile();
			// With chkWebError false, any res_code in the file's JSON is not read; only
			// m_CurrentRequest.Parse can set a nonzero res_code here.
			RecvResponse( stData, false );
			// エラーなら、エラーダイアログ表示してエラー状態.
			if (m_CurrentRequest.res_code != 0) {
				// Only this path asks CoError to open an OK error dialog; every network failure
				// path passes false.
				StartCoroutine(CoError(true));
			}
		}
		else
		{
			// 常駐サーバーの開始.
			ServerWebAccessMain.Wakeup();
			// 受付処理.
			ServerWebRequest req = m_CurrentRequest.CreateRequest( RecvWebResponse );
			// ErrorCallback sets m_Mode to EM_NORMAL itself, so the wait loops below end without
			// going through CoError.
			req.m_errDlgt = ErrorCallback;
			ServerWebAccessMain.Request(req);
		}
		// 通信待ち.
		while( m_Mode == EXEC_MODE.EM_SERVER_REQUEST )
		{
			// Polls once per frame until a callback or CoError changes the mode.
			yield return null;
		}
		// エラーの場合はエラーダイアログの表示持ち.
		while( m_Mode == EXEC_MODE.EM_ERROR )
		{
			yield return null;
		}

		//エラー時ロック解除できずにフリーズ？の為、自由な場合は問答無用でロック解除
		if (m_CurrentInput != null)
		{
			// Unlock runs whether the request succeeded or failed.
			m_CurrentInput.Unlock();
		}
		// Indicator 停止.
		IndicatorView.Stop();
	}

	/// <summary>
	/// Callback handed to CreateRequest; a failed transfer is recorded as res_code 1 with the
	/// transport's error text.
	/// </summary>
	private CIResponse RecvWebResponse( ServerWebRequest req )
	{
		if( m_ErrorTestRecv )
		{
			// 受信失敗テスト.
			req.isDone = false;
			req.error = "ErrorTestRecv";
		}
		// 受信成功かチェック.
		if( req.isDone && (req.error == null) )
		{
			// 成功ならパース.
			return RecvResponse( req.stReturn );
		}
		// 通信失敗.
		m_CurrentRequest.res_code = 1;
		m_CurrentRequest.error = req.error;
		StartCoroutine( CoError(false) );		//通信失敗時はエラーダイアログを表示しない.
		return m_CurrentRequest.GetCIResponse();
	}

	/// <summary>
	/// Example: {"res_code":0,...} is passed to m_CurrentRequest.Parse and then RecvParseData;
	/// {"res_code":5,"error_msg":"x"} stores res_code 5 and the prepared message. A missing key or
	/// non-numeric res_code throws and lands in the catch as res_code 1 with the unknown-error
	/// text.
	/// </summary>
	private CIResponse RecvResponse(string strData, bool chkWebError = true)
	{
		try
		{
			// 解析.
			if( m_ErrorTestParse )
			{
				throw new Exception("ErrorTestParse");
			}
			ServerSimpleJSON json = new ServerSimpleJSON(strData, true);
			Dictionary<string, object> dict = json.parse();

			// 受信データのエラー解析.
			int res_code = 0;
			if (chkWebError) {
				res_code = Convert.ToInt32(dict["res_code"]);
			}
			if (res_code == 0) {
				// 渡されたデータを解析する.
				m_CurrentRequest.Parse( dict );
				// パース.
				return RecvParseData();
			} else {
				//格子専用返却データ名(error_msg)が帰ってくる場合、エラーと受け取り、エラーコードを加工してエラー処理に行かせる
				string errormsg = Convert.ToString(dict["error_msg"]);
				m_CurrentRequest.error = ServerUtility.PrepareErrorMessage(errormsg);
				m_CurrentRequest.res_code = res_code;
				StartCoroutine( CoError(false) );
				return m_CurrentRequest.GetCIResponse();
			}

		}
		catch( Exception )
		{
			// 解析失敗.
			m_CurrentRequest.res_code = 1;
			m_CurrentRequest.error = ServerConst.GetUnknownErrorMessage();
			StartCoroutine( CoError(false) );
			return m_CurrentRequest.GetCIResponse();
		}
	}

	/// <summary>
	/// Success is the only outcome here that returns m_Mode to EM_NORMAL directly; failures stay in
	/// EM_ERROR until CoError finishes.
	/// </summary>
	private CIResponse RecvParseData()
	{
		if( m_ErrorTestResult )
		{
			// 処理失敗テスト.
			m_CurrentRequest.res_code = 1;
			m_CurrentRequest.error = "ErrorTestResult";
		}
		// 結果でエラー分岐.
		if( m_CurrentRequest.res_code == 0 )
		{
			// 成功.
			// 通常状態に訂正.
			m_Mode = EXEC_MODE.EM_NORMAL;
		}
		else
		{
			// エラーなら、エラー状態.
			StartCoroutine(CoError(false));
		}
		return m_CurrentRequest.GetCIResponse();
	}

	/// <summary>
	/// Setting EM_ERROR first keeps Access in its second wait loop. UnlockForce's returned count is
	/// later handed to RestoreLock, so the previous lock depth is restored only after the dialog
	/// has gone.
	/// </summary>
	private IEnumerator CoError(bool CreateErrorDialog)
	{
		m_Mode = EXEC_MODE.EM_ERROR;

		//このタイミングで一旦通信中フェードを消し、
		FadeManager.SetClear();

		//ReLock前に、全閉じする
		int currentCount = 0;
		if( m_CurrentInput != null ){
			// 入力のロック解除.
			currentCount=m_CurrentInput.UnlockForce();
		}

		if (CreateErrorDialog) {
			// ダイアログを開く
			ErrorDialog.Context ct;
			ct.fatal      = false;
			ct.text       = (m_CurrentRequest.error != null)? m_CurrentRequest.error : string.Empty;
			ct.buttonType = GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK;
			ErrorDialog.SetDialog(ct);
		}

		yield return null;

		// ダイアログが表示し終わるまで待ちます
		while(ErrorDialog.GetLastStatus() == ErrorDialog.EndStatus.DISPLAY) {
			yield return null;
		}

		if (CreateErrorDialog) {
			// ダイアログを終了する
			ErrorDialog.EndDialog();
		}
		//ダイアログが消えてからロック.
		if( m_CurrentInput != null ){
			// 入力のロックを戻す.
			m_CurrentInput.RestoreLock(currentCount);
		}
		// 通常状態に訂正.
		m_Mode = EXEC_MODE.EM_NORMAL;
	}

	private void ErrorCallback( ServerConst.RESPONSE_TYPE type, bool isFatal)
	{
		m_Mode = EXEC_MODE.EM_NORMAL;
		// Fatal errors are marked -1 and others 1, and no dialog is shown.
		m_CurrentRequest.res_code = ( isFatal ) ? -1 : 1;
		m_CurrentRequest.error = ServerConst.GetUnknownErrorMessage();
	}
}
