/*
 * Runs server requests for the job screens and blocks input while a request is pending. A call
 * made while another is still pending returns at once and sends nothing. Each request class keeps
 * one reused response object and builds its web call from the id given to Init. Access locks
 * input, then either loads a bundled JSON text after m_EmulateTime seconds or sends the call, and
 * waits on m_Mode. The callbacks parse the JSON, pass the dictionary to the request's Parse and
 * set EM_NORMAL on success; failures either go through CoError, which holds EM_ERROR until the
 * error dialog closes, or come through ErrorCallback, which ends the wait at once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace JobRebirthNS
{
	/// <summary>
	/// Request for the rebirth call; Init must set the job id before Access runs, because
	/// CreateRequest passes m_job_id to SimJobRebirth.callDelegate.
	/// </summary>
	public class CNetJobRebirthRequest : JobSelect.INetAccessRequest 
	{
		protected int m_job_id;
		/// <summary>
		/// Created once per request object and reused for every Access call with it; GetCIResponse
		/// and ResponseData both return this same instance.
		/// </summary>
		protected SimJobRebirthResponse m_Response = new SimJobRebirthResponse();
		
		public CNetJobRebirthRequest()
		{
			
		}
		
		public SimJobRebirthResponse ResponseData
		{
			get{return this.m_Response;}
		}
		
		/// <summary>
		/// 初期化
		/// </summary>
		public void Init(int job_id)
		{
			this.m_job_id = job_id;
		}
		
		public override CIResponse GetCIResponse(){
			return this.m_Response;
		}
		
		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			// When called from Access, dlgt is RecvWebResponse, so the reply comes back through
			// that method.
			return SimJobRebirth.callDelegate(true, dlgt, m_job_id);
		}
		
		
		public override void Parse(Dictionary<string,object> dict)
		{
			this.m_Response.Parse(dict);
		}
		
		/// <summary>
		/// Used only on the dummy path of Access: the loaded TextAsset is instantiated, its text
		/// copied out, the reference dropped and Resources.UnloadUnusedAssets called.
		/// </summary>
		public override string LoadResponseFile()
		{
			TextAsset jsontext = UnityEngine.Object.Instantiate(ResourceManager.Load("JobSelect", typeof(TextAsset))) as TextAsset;			// ファイル読み込み
			string str = jsontext.text;
			jsontext = null;
			Resources.UnloadUnusedAssets();
			return str;
		}
	}
}
namespace JobSelectNS
{
	/// <summary>
	/// Request for the job select call; like the rebirth request, Init must set the job id before
	/// Access.
	/// </summary>
	public class CNetJobSelectRequest : JobSelect.INetAccessRequest 
	{
		protected int m_job_id;
		protected SimJobSelectResponse m_Response = new SimJobSelectResponse();
		
		public CNetJobSelectRequest()
		{
			
		}
		
		public SimJobSelectResponse ResponseData
		{
			get{return this.m_Response;}
		}
		
		/// <summary>
		/// 初期化
		/// </summary>
		public void Init(int job_id)
		{
			this.m_job_id = job_id;
		}

			public override CIResponse GetCIResponse(){
				return this.m_Response;
			}

		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			return SimJobSelect.callDelegate(true, dlgt, m_job_id);
		}
		
		
		public override void Parse(Dictionary<string,object> dict)
		{
			this.m_Response.Parse(dict);
		}
			
			public override string LoadResponseFile()
			{
				TextAsset jsontext = UnityEngine.Object.Instantiate(ResourceManager.Load("JobSelect", typeof(TextAsset))) as TextAsset;			// ファイル読み込み
				string str = jsontext.text;
				jsontext = null;
				Resources.UnloadUnusedAssets();
				return str;
			}
		}
	
	/// <summary>
	/// Has no job id: CreateRequest passes only the flag and delegate, and the dummy text comes
	/// from the JobSelectList resource.
	/// </summary>
	public class CNetJobSelectListRequest : JobSelect.INetAccessRequest 
	{
		protected SimJobSelectListResponse m_Response = new SimJobSelectListResponse();
		
		public CNetJobSelectListRequest()
		{
			
		}
		
		public SimJobSelectListResponse ResponseData
		{
			get{return this.m_Response;}
		}
		
			public override CIResponse GetCIResponse(){
				return this.m_Response;
			}
			
		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			return SimJobSelectList.callDelegate(true, dlgt);
		}
		
		
		public override void Parse(Dictionary<string,object> dict)
		{
			this.m_Response.Parse(dict);
		}
			public override string LoadResponseFile()
			{
				TextAsset jsontext = UnityEngine.Object.Instantiate(ResourceManager.Load("JobSelectList", typeof(TextAsset))) as TextAsset;			// ファイル読み込み
				string str = jsontext.text;
				jsontext = null;
				Resources.UnloadUnusedAssets();
				return str;
			}
		}
	}
	
	[AddComponentMenu("")]
	public class JobSelectNetAccessScript : MonoBehaviour
	{
		/// <summary>
		/// EM_SERVER_REQUEST while a call is pending and EM_ERROR while CoError waits on the error
		/// dialog; Access waits through both before it unlocks input.
		/// </summary>
		protected enum EXEC_MODE:byte
		{
			EM_NORMAL = 0,
			EM_SERVER_REQUEST,
			EM_ERROR,
			
			EM_MAX,
		}
		
		public JobSelectNetAccessScript()
		{
			
		}
		
		/// <summary>
		/// 初期化 : Start前に実行して下さい
		/// </summary>
		private void Awake()
		{
			// Builds the input blocker once: a transparent 4096 by 4096 UIButton on the GUI layer,
			// moved to z -9.9 and parented under this object. It stays inactive until
			// CInputBlock_UIButton.Lock activates it.
			GameObject block_input = new GameObject("Block Input");
			block_input.layer = LayerMask.NameToLayer("GUI");
			block_input.transform.position = Vector3.zero;
			block_input.transform.Translate(0f, 0f, -9.9f);
			block_input.transform.parent = this.transform;
			m_BlockInput = block_input.AddComponent<UIButton>();
			m_BlockInput.width = 4096f;
			m_BlockInput.height = 4096f;
			m_BlockInput.autoResize = true;
			m_BlockInput.SetColor(Color.clear);
			MeshRenderer mesh = block_input.GetComponent<MeshRenderer>();
			mesh.material.shader = Shader.Find("Sprite/Vertex Colored, Fast");
			block_input.SetActive(false);
		}
		
		/// <summary>
		/// アクセスのコルーチン
		/// </summary>
		public IEnumerator Access( JobSelect.INetAccessRequest request )
		{
			// The blocker wrapper is made on every call, before the busy check, but it is only
			// stored and locked when the call goes ahead.
			JobSelect.IInputBlock input = new JobSelect.CInputBlock_UIButton(m_BlockInput);
			
			// A second Access during a pending request ends here and leaves the first request's
			// state alone.
			if(this.m_Mode == EXEC_MODE.EM_SERVER_REQUEST)
			{
				yield break;
			}
			
			//リクエストデータを初期化しておく
			request.Clear();
			
			//通信中に指定
			this.m_Mode = EXEC_MODE.EM_SERVER_REQUEST;
			
			//現在実行中なので覚えておく
			this.m_CurrentRequest = request;
			
			//入力禁止フレーム
			this.m_CurrentInput = input;
			
			//ローディングオープン
			IndicatorView.Start();
			
			//入力をロック
			if(this.m_CurrentInput != null)
				m_CurrentInput.Lock();
			// Dummy path: waits m_EmulateTime seconds, then feeds the bundled text to RecvResponse
			// with chkWebError false, so no res_code in that text is checked and the dictionary
			// goes straight to Parse.
			if(this.m_DumyAccess || request.ForceDumyAccess() )
			{
				yield return new WaitForSeconds(this.m_EmulateTime);
				string recvString = m_CurrentRequest.LoadResponseFile();
				RecvResponse( recvString, false );
				// A nonzero res_code left by the parse or the test flags shows an error dialog on
				// this path.
				if(m_CurrentRequest.res_code!=0)
				{
					StartCoroutine(this.CoError( true ));
				}
			}
			else
			{
				//通信開始
				ServerWebAccessMain.Wakeup();
				// RecvWebResponse handles completion and ErrorCallback handles network errors; one
				// of them must leave EM_SERVER_REQUEST or the wait loop below never ends.
				ServerWebRequest req = this.m_CurrentRequest.CreateRequest( RecvWebResponse );
				req.m_errDlgt = ErrorCallback;
				ServerWebAccessMain.Request(req);
			}
			
			{
				//通信が終わるまで待機
				while(this.m_Mode==EXEC_MODE.EM_SERVER_REQUEST)
				{
					// StartCoroutine runs CoError up to its first yield, which sets EM_ERROR, so
					// an error moves this wait into the next loop rather than ending the call.
					yield return null;
				}
				
				//エラー処理
				while(this.m_Mode==EXEC_MODE.EM_ERROR)
				{
					// Holds until CoError sets EM_NORMAL after the dialog has closed.
					yield return null;
				}
			}
				
			//入力をアンロック
			if(this.m_CurrentInput != null)
				this.m_CurrentInput.Unlock();
			
			//ローディングクローズ
			IndicatorView.Stop();
		}
		
		
		/// <summary>
		/// 通信完了時
		/// </summary>
		private CIResponse RecvWebResponse( ServerWebRequest req )
		{
			// Test switch: forces the failure branch below with this error text.
			if(this.m_ErrorTestRecv)
			{
				req.isDone = false;
				req.error = "ErrorTestRecv";
			}
			
			if(req.isDone && req.error == null)
			{
				//通信成功
				return this.RecvResponse( req.stReturn );
			}
			else
			{
				//通信失敗
				this.m_CurrentRequest.res_code = 1;
				// res_code 1 marks the failure, the transport's error text becomes the message,
				// and CoError runs without creating a dialog.
				this.m_CurrentRequest.error = req.error;
				StartCoroutine(this.CoError(false));
				return this.m_CurrentRequest.GetCIResponse();
			}
		}
		
		/// <summary>
		/// ロードされた文字列をJSONとしてパース
		/// </summary>
		private CIResponse RecvResponse( string strData, bool chkWebError = true )
		{
			try
			{
				if(this.m_ErrorTestParse)
				{
					throw new System.Exception ("ErrorTestParse");
				}
				
				// Any exception from here on, including a missing res_code key or one thrown by
				// the request's Parse, lands in the catch with res_code 1 and the unknown-error
				// message.
				ServerSimpleJSON json = new ServerSimpleJSON( strData, true );
				Dictionary<string,object> dict = json.parse();
				
				int res_code = 0;
				if(chkWebError)
				{
					// Example: a body with res_code 3 skips Parse, stores 3 with the prepared
					// error_msg text, and starts CoError.
					res_code = Convert.ToInt32 (dict ["res_code"]);
				}
				
				if(res_code == 0)
				{
					//エラー無しの場合は、この関数を呼び出した子供がパースする
					this.m_CurrentRequest.Parse( dict );
					return this.RecvParseData();
				}
				else
				{
					//エラー
					string serverErrorMsg = Convert.ToString (dict ["error_msg"]);
					
					//サーバー側にエラーが発生
					this.m_CurrentRequest.error = ServerUtility.PrepareErrorMessage(serverErrorMsg);
					this.m_CurrentRequest.res_code = res_code;
					StartCoroutine(this.CoError(false));
					
					return this.m_CurrentRequest.GetCIResponse();
				}
			}
			catch (System.Exception )
			{
				//サーバーからのレスポンスをパースできませんでした
				this.m_CurrentRequest.res_code = 1;
				this.m_CurrentRequest.error = ServerConst.GetUnknownErrorMessage();
				StartCoroutine(this.CoError(false));
				return this.m_CurrentRequest.GetCIResponse();
			}
		}
		
		/// <summary>
		/// 最終行為
		/// </summary>
		private CIResponse RecvParseData()
		{
			//エラーテスト
			if(this.m_ErrorTestResult)
			{
				// Test switch: turns a successful parse into an error.
				this.m_CurrentRequest.res_code = 1;
				this.m_CurrentRequest.error = "ErrorTestResult";
			}
			
			//通信終了
			if(this.m_CurrentRequest.res_code == 0)
			{
				// Only this branch ends the pending state on success; Access then unlocks input
				// and stops the indicator.
				this.m_Mode = EXEC_MODE.EM_NORMAL;
			}
			else
			{
				//エラーが起きた時の処理
				StartCoroutine(this.CoError( false ));
			}
			return this.m_CurrentRequest.GetCIResponse();
		}
		
		/// <summary>
		/// エラー発生時の処理
		/// </summary>
		private IEnumerator CoError( bool CreateErrorDialog )
		{
			// Access's wait loops hold until this coroutine sets EM_NORMAL again at its end.
			this.m_Mode = EXEC_MODE.EM_ERROR;
			
			FadeManager.SetClear();
			
			//入力をアンロック
			int currentCount = 0;
			// The blocker is lifted while the error is shown; the returned count records the lock
			// state that RestoreLock puts back afterwards.
			if(this.m_CurrentInput != null)
				currentCount = m_CurrentInput.UnlockForce();
			
			if(CreateErrorDialog)
			{
				//エラーウインドウをセットしておく
				ErrorDialog.Context ct;
				ct.fatal = false;
				// A null error shows as empty text.
				ct.text = (m_CurrentRequest.error != null) ? m_CurrentRequest.error : string.Empty;
				ct.buttonType = GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK;//OKだけだよ！
				ErrorDialog.SetDialog(ct);
			}
			
			//一フレーム待機し、入力状態を反映させます
			yield return null;
			
			//ダイアログが表示終了するまで待機
			while(ErrorDialog.GetLastStatus() == ErrorDialog.EndStatus.DISPLAY)
			{
				yield return null;
			}
			
			if(CreateErrorDialog)
			{
				// Ends the dialog only when this coroutine created it.
				ErrorDialog.EndDialog();
			}
			
			//入力をアンロック
			if(this.m_CurrentInput != null)
				m_CurrentInput.RestoreLock(currentCount);
			
			//エラー終了
			this.m_Mode = EXEC_MODE.EM_NORMAL;
		}
		
		/// <summary>
		/// ネットワークエラー時の処理
		/// </summary>
		private void ErrorCallback(ServerConst.RESPONSE_TYPE type,bool isFatal)
		{
			// Ends the pending state at once without CoError, so no dialog is created here; a
			// fatal error gives res_code -1, any other 1.
			m_Mode = EXEC_MODE.EM_NORMAL;
			//NetworkErrorが通知された時
			m_CurrentRequest.res_code = isFatal ? -1 : 1;
			m_CurrentRequest.error = ServerConst.GetUnknownErrorMessage();
		}
		
		/// <summary>
		/// Seconds the dummy path waits before loading the bundled response.
		/// </summary>
		public float m_EmulateTime = 1.0f;
		
		public bool m_DumyAccess = false;
		/// <summary>
		/// Test switches, each forcing an error at a different stage: the transport result, the
		/// JSON parse, or after Parse.
		/// </summary>
		public bool m_ErrorTestRecv = false;
		public bool m_ErrorTestParse = false;
		public bool m_ErrorTestResult = false;
		
		/// <summary>
		/// 通信全体の状態
		/// </summary>
		protected EXEC_MODE m_Mode = EXEC_MODE.EM_NORMAL;
		
		/// <summary>
		/// 入力をロック
		/// </summary>
		protected UIButton m_BlockInput = null;
		
		/// <summary>
		/// 現在の入力禁止フレーム
		/// </summary>
		protected JobSelect.IInputBlock m_CurrentInput = null;
		
		/// <summary>
		/// 現在のリクエスト
		/// </summary>
		protected JobSelect.INetAccessRequest m_CurrentRequest = null;
	}
