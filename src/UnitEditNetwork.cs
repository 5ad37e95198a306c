/*
 * Starts unit edit web requests and interprets their JSON replies. Initalize creates and submits a
 * request only when the web layer wakes, and shows the busy indicator once the request is
 * accepted. ResponseDelegate parses the reply, chooses the success or failure callback by
 * res_code, turns errors into a CIResponse, and always hides the indicator in its finally block.
 */
using System;
using System.Collections.Generic;

public class UnitEditNetwork
{
    /// <summary>
    /// The delegate is only invoked after Wakeup returns true, so no request object is built
    /// otherwise. The indicator is shown only when Request accepts the request.
    /// </summary>
    public static void Initalize(System.Func<ServerWebRequest> requestDelegate)
    {
        if (requestDelegate != null)
        {
            // ウェブ有効確認
            if (ServerWebAccessMain.Wakeup() == true)
            {
                // リクエストを代入
                if (ServerWebAccessMain.Request(requestDelegate()) == true)
                {
                    // 通信中画面表示
                    UnitEditApplicationScript.StartIndicatorView();
                }
            }
        }
    }

    /// <summary>
    /// Webリクエストレスポンス
    /// </summary>
    /// <param name="request">Webリクエスト</param>
    /// <param name="successAction">成功したとき呼ばれるデリゲート</param>
    /// <param name="failureAction">失敗したとき呼ばれるデリゲート</param>
    /// <returns></returns>
    public static CIResponse ResponseDelegate(ServerWebRequest request, System.Action<Dictionary<string, object>> successAction, System.Action<Dictionary<string, object>> failureAction)
    {
        CIResponse ret = new CIResponse();
        // This flag stays true unless the whole try block completes. StopIndicatorView therefore
        // receives true after any exception and false after a normal parse, whatever the server's
        // result code.
        bool bIsResult = true;
        try
        {
            ServerSimpleJSON jsonData = new ServerSimpleJSON(request.stReturn, true);
            // A reply without a res_code key throws here and is reported as -1 by the catch block.
            Dictionary<string, object> data = jsonData.parse();

            // 成功か失敗かの結果コードを取得
            int result_code = Convert.ToInt32(data["res_code"]);
            
            // 成功
            if (result_code == 0)
            {
                if (successAction != null)
                {
                    // An exception thrown inside successAction or failureAction is caught below as
                    // well, and the result code becomes -1.
                    successAction(data);
                }
            }
            // 失敗
            else
            {
                if (failureAction != null)
                {
                    failureAction(data);
                }
                // The failure callback runs before the error message is prepared, so it sees the
                // raw data rather than ret.error.
                if (data.ContainsKey("error_msg") == true)
                {
                    string error_msg = Convert.ToString(data["error_msg"]);
                    ret.error = ServerUtility.PrepareErrorMessage(error_msg);
                }
            }

            // The server's code is copied as is; -1 is produced only by the local catch block.
            ret.res_code = result_code;

            bIsResult = false;
        }
        catch (System.Exception e)
        {
            UnityEngine.Debug.LogWarning("Exception=" + e);
            ret.res_code = -1;
            if (e != null)
            {
                ret.error = e.Message;
            }
            else
            {
                ret.error = null;
            }
        }
        finally
        {
            // 通信中画面非表示
            UnitEditApplicationScript.StopIndicatorView(bIsResult);
        }

        return ret;
    }
}
