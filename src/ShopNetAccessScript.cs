/*
 * Runs one shop server request at a time as a coroutine, blocking input and showing an indicator
 * until the request finishes. Access either loads a local response file after a delay or sends a
 * web request whose reply comes back through RecvWebResponse. RecvResponse parses that reply and
 * RecvParseData settles the outcome. A failure at any of these steps starts CoError, which sets
 * m_Mode to EM_ERROR, can show a dialog and restores input. Access waits while m_Mode is
 * EM_SERVER_REQUEST or EM_ERROR, then unlocks input and stops the indicator.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Shop;

[AddComponentMenu("")]
public class ShopNetAccessScript : MonoBehaviour
{

    /// <summary>
    /// m_Mode drives the wait loops in Access. EM_SERVER_REQUEST rejects new requests and holds
    /// Access until a reply or error arrives, and EM_ERROR holds it until CoError ends.
    /// </summary>
    protected enum EXEC_MODE : byte
    {
        EM_NORMAL = 0,          // 通常
        EM_SERVER_REQUEST,      // サーバリクエスト
        EM_ERROR,               // エラー状態
        EM_MAX
    }

    protected EXEC_MODE m_Mode;
    /// <summary>
    /// When set, each request reads its reply from a local file after m_EmulateTime seconds instead
    /// of going to the server.
    /// </summary>
    public bool m_DumyAccess = false;
    public float m_EmulateTime = 1.0f;

    /// <summary>
    /// These test flags force a failure in RecvWebResponse, RecvResponse and RecvParseData, in that
    /// order.
    /// </summary>
    public bool m_ErrorTestRecv = false;
    public bool m_ErrorTestParse = false;
    public bool m_ErrorTestResult = false;

    /// <summary>
    /// サーバリクエストクラス
    /// </summary>
    protected INetAccessRequest m_CurrentRequest = null;
    protected IInputBlock m_CurrentInput = null;

    /// <summary>
    /// 入力プロック用UIButton
    /// </summary>
    protected UIButton m_BlockInput = null;

    /// <summary>
    /// 初期化
    /// </summary>
    void Awake()
    {
        // Builds an inactive, transparent 4096 by 4096 button on the GUI layer at z -9.9, parented
        // to this object. Access wraps it in the input block it locks.
        GameObject ui = new GameObject("Block Input");
        ui.layer = LayerMask.NameToLayer("GUI");
        ui.transform.position = Vector3.zero;
        ui.transform.Translate(0.0f, 0.0f, -9.9f);
        ui.transform.parent = this.transform;
        m_BlockInput = (UIButton)ui.AddComponent<UIButton>();
        m_BlockInput.width = 4096.0f;
        m_BlockInput.height = 4096.0f;
        m_BlockInput.autoResize = true;
        m_BlockInput.SetColor(Color.clear);

        MeshRenderer renderer = (MeshRenderer)ui.GetComponent<MeshRenderer>();
        renderer.material.shader = Shader.Find("Sprite/Vertex Colored, Fast");

        ui.SetActive(false);
    }

    /// <summary>
    /// ショップサーバアクセス
    /// </summary>
    /// <param name="request">サーバリクエストインスタンス</param>
    /// <returns></returns>
    System.Collections.IEnumerator CoProcessNetAccess(INetAccessRequest request, Done doneFunc)
    {
        // doneFunc runs only after Access has finished, including any error handling. If Access
        // returns early because a request is pending, doneFunc still runs right away.
        yield return StartCoroutine(Access(request));
        doneFunc();
    }

    /// <summary>
    /// 外部コントロール側の実行ラッパー
    /// </summary>
    /// <param name="request"></param>
    /// <param name="doneFunc"></param>
    public void ProcessNetAccess(INetAccessRequest request, Done doneFunc)
    {
        StartCoroutine(CoProcessNetAccess(request, doneFunc));
    }


    /// <summary>
    /// ショップサーバアクセス
    /// </summary>
    /// <param name="request">サーバリクエストインスタンス</param>
    /// <returns></returns>
    public IEnumerator Access(INetAccessRequest request)
    {
        IInputBlock input = new CInputBlock_UIButton(this.m_BlockInput);

        // リクエスト要求中は、新要求を受け付けない
        if (m_Mode == EXEC_MODE.EM_SERVER_REQUEST)
        {
            // A new request made while one is pending is dropped without being cleared or sent.
            yield break;
        }
        request.Clear();

        // 状態遷移
        m_Mode = EXEC_MODE.EM_SERVER_REQUEST;
        m_CurrentRequest = request;
        m_CurrentInput = input;

        // インジゲーター表示開始
        IndicatorView.Start();

        // 操作不可アクションのロック
        if (m_CurrentInput != null)
        {
            m_CurrentInput.Lock();
        }

        // サーバ側サーバアクセスルーチンへリクエスト発行
        if (m_DumyAccess || request.ForceDumyAccess())
        {
            // The file reply is parsed with webErrChk false, so res_code is not read from the
            // text. Whatever the request's own Parse sets decides the result, and a non-zero value
            // also starts CoError with a dialog.
            yield return new WaitForSeconds(m_EmulateTime);
            // ローカルFile Dummy
            string recvString = m_CurrentRequest.LoadResponseFile();
            RecvResponse(recvString, false);

            // エラー時
            if (m_CurrentRequest.res_code != 0)
            {
                StartCoroutine(CoError(true));
            }
        }
        else
        {
            // サーバアクセス立ち上げ
            ServerWebAccessMain.Wakeup();
            // The reply arrives later through RecvWebResponse and transport failures through
            // ErrorCallback, while the loops below wait.
            ServerWebRequest req = m_CurrentRequest.CreateRequest(RecvWebResponse);
            req.m_errDlgt = ErrorCallback;

            // リクエストをサーバアクセスに渡す
            ServerWebAccessMain.Request(req);
        }

        // レスポンス待ち
        while (m_Mode == EXEC_MODE.EM_SERVER_REQUEST)
        {
            // Both loops poll once per frame. Only RecvParseData, CoError and ErrorCallback move
            // m_Mode on, so Access ends only after one of them runs.
            yield return null;
        }

        // エラー
        while (m_Mode == EXEC_MODE.EM_ERROR)
        {
            yield return null;
        }

        // 操作不可アクションのロック解除
        if (m_CurrentInput != null)
        {
            m_CurrentInput.Unlock();
        }

        // インジゲーター表示停止
        IndicatorView.Stop();
    }

    /// <summary>
    /// サーバアクセスルーチン側レスポンス返送
    /// </summary>
    /// <param name="req"></param>
    /// <returns></returns>
    CIResponse RecvWebResponse(ServerWebRequest req)
    {
        // エラーテスト用
        if (m_ErrorTestRecv)
        {
            req.isDone = false;
            req.error = "ErrorTestRecv";
        }
        // Webエラー
        if (req.isDone != true || req.error != null)
        {
            // An unfinished request or one with a transport error becomes res_code 1 with that
            // error text, and CoError then runs without a dialog.
            m_CurrentRequest.res_code = 1;

            m_CurrentRequest.error = req.error;
            // エラー受付
            StartCoroutine(CoError(false));
            return m_CurrentRequest.GetCIResponse();
        }

        return RecvResponse(req.stReturn);
    }

    /// <summary>
    /// サーバ返送レスポンスパース
    /// </summary>
    /// <param name="strData">サーバ返送ステリング</param>
    /// <returns>レスポンス値</returns>
    CIResponse RecvResponse(string strData, bool webErrChk = true)
    {
        try
        {
            // エラーテスト用
            if (m_ErrorTestParse)
            {
                throw new System.Exception("ErrorTestParse");
            }
            ServerSimpleJSON parseOb = new ServerSimpleJSON(strData, true);
            Dictionary<string, object> res = parseOb.parse();

            // res_code
            int resCode = 0;
            // For example, a server reply with res_code 3 takes the else branch and stores 3 with
            // the prepared error_msg. On the dummy path resCode stays 0, so the success branch is
            // taken.
            if (webErrChk)
            {
                resCode = System.Convert.ToInt32(res["res_code"]);
            }

            if (resCode == 0)
            {
                // 正常終了
                m_CurrentRequest.Parse(res);
                return RecvParseData();
            }
            else
            {
                // Error応答
                string errorMessage = System.Convert.ToString(res["error_msg"]);
                m_CurrentRequest.error = ServerUtility.PrepareErrorMessage(errorMessage);
                m_CurrentRequest.res_code = resCode;

                // エラー受付
                StartCoroutine(CoError(false));
                return m_CurrentRequest.GetCIResponse();
            }
        }
        catch (System.Exception)
        {
            // パースエラー
            m_CurrentRequest.res_code = 1;
            // Any exception ends here, including a missing res_code or error_msg key, which makes
            // the dictionary indexer throw. The request then gets res_code 1 and the generic
            // unknown error message.
            m_CurrentRequest.error = ServerConst.GetUnknownErrorMessage();

            // エラー受付
            StartCoroutine(CoError(false));
            return m_CurrentRequest.GetCIResponse();
        }
    }


    /// <summary>
    /// サーバ通信結果データから結果解析する
    /// </summary>
    /// <returns>レスポンス値</returns>
    CIResponse RecvParseData()
    {
        // エラーテスト用
        if (m_ErrorTestResult)
        {
            // The test flag forces the failure branch. On success m_Mode returns to EM_NORMAL and
            // releases the first wait loop in Access. Otherwise CoError takes over.
            m_CurrentRequest.res_code = 1;
            m_CurrentRequest.error = "ErrorTestResult";
        }
        // 結果処理
        if (m_CurrentRequest.res_code == 0)
        {
            // 成功
            m_Mode = EXEC_MODE.EM_NORMAL;
        }
        else
        {
            // エラー受付
            StartCoroutine(CoError(false));
        }

        // 結果返却
        return m_CurrentRequest.GetCIResponse();
    }

    /// <summary>
    /// エラー対策
    /// </summary>
    /// <returns>コルーチン</returns>
    IEnumerator CoError(bool CreateErrorDialog)
    {
        // エラーハンドラ実行
        m_Mode = EXEC_MODE.EM_ERROR;
        // While m_Mode is EM_ERROR, Access stays in its second wait loop until this coroutine
        // finishes. The request's own error handler runs first.
        if (m_CurrentRequest.m_OnErrorHandler != null)
        {
            m_CurrentRequest.m_OnErrorHandler();
        }

        FadeManager.SetClear();

        // Forces the input lock off during error handling and keeps the returned count, which
        // RestoreLock uses at the end.
        int currentCount = 0;
        if (m_CurrentInput != null)
        {
            // 入力状態を解除
            currentCount = m_CurrentInput.UnlockForce();
        }

        if (CreateErrorDialog)
        {
            // エラーダイアログ
            ErrorDialog.Context ct;
            ct.fatal = false;
            ct.text = (m_CurrentRequest.error != null) ? m_CurrentRequest.error : string.Empty;
            ct.buttonType = (GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK);
            ErrorDialog.SetDialog(ct);
        }

        // Waits one frame before polling, then waits while the dialog status is DISPLAY. The
        // dialog is ended only if this coroutine opened it.
        yield return null;

        // エラー終了処理
        while (ErrorDialog.GetLastStatus() == ErrorDialog.EndStatus.DISPLAY)
        {
            yield return null;
        }

        if (CreateErrorDialog)
        {
            ErrorDialog.EndDialog();
        }

        if (null != m_CurrentInput)
        {
            // 入力状態を復元
            m_CurrentInput.RestoreLock(currentCount);
        }

        // エラー状態を解除
        m_Mode = EXEC_MODE.EM_NORMAL;
    }

    /// <summary>
    /// 通信失敗時のエラー処理
    /// </summary>
    /// <param name="type"></param>
    /// <param name="isFatal"></param>
    private void ErrorCallback(ServerConst.RESPONSE_TYPE type, bool isFatal)
    {
        // エラー状態を解除
        m_Mode = EXEC_MODE.EM_NORMAL;

        // 処理が続行された時に処理出来るようにフォロー
        m_CurrentRequest.res_code = (isFatal) ? -1 : 1;
        // Sets EM_NORMAL directly and shows no dialog, so Access finishes and unlocks. res_code
        // becomes -1 for a fatal failure and 1 for a non-fatal one, with the generic message.
        m_CurrentRequest.error = ServerConst.GetUnknownErrorMessage();
    }
}
