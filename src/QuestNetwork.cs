/*
 * Shared helpers for quest server calls. Initalize sends a request and starts the busy indicator.
 * ResponseDelegate parses the reply, runs the success action only for res_code 0, otherwise
 * collects the server's error message, and stops the indicator.
 */
using System.Collections.Generic;
using UnityEngine;

public class QuestNetwork {
	/// <summary>
	/// 通信開始
	/// </summary>
	/// <param name="requestDelegate">リクエスト作成のデリゲート</param>
	public static void Initalize(System.Func<ServerWebRequest> requestDelegate) {
		// A null delegate sends nothing and starts no indicator.
		if (requestDelegate != null) {
			ServerWebAccessMain.Wakeup();
			ServerWebAccessMain.Request(requestDelegate());
			IndicatorView.Start();
		}
	}

	/// <summary>
	/// レスポンスデリゲート
	/// </summary>
	/// <param name="request">リクエスト生成データ</param>
	/// <param name="action">処理成功した時の処理</param>
	public static CIResponse ResponseDelegate(ServerWebRequest request, System.Action<Dictionary<string, object>> action) {
		CIResponse ret = new CIResponse();
		// Any exception during parsing, including a missing res_code key, is logged and its
		// message returned as the error instead of propagating.
		try {
			ServerSimpleJSON json = new ServerSimpleJSON(request.stReturn, true);
			Dictionary<string, object> dictionary = json.parse();
			int resCode = System.Convert.ToInt32(dictionary["res_code"]);
			if(resCode == 0) {
				if(action != null) {
					action(dictionary);
				}
			}
			else {
				if(dictionary.ContainsKey("error_msg")) {
					string _errors = System.Convert.ToString(dictionary["error_msg"]);
					ret.error = ServerUtility.PrepareErrorMessage(_errors);
				}
			}
			ret.res_code = resCode;
		}
		catch(System.Exception e) {
			Debug.LogWarning("Exception=" + e);
			if (e != null) {
				ret.error = e.Message;
			}
			else {
				ret.error = null;
			}
		}
		finally {
			// Runs on success, error and exception alike, pairing with the indicator start in
			// Initalize.
			IndicatorView.Stop();
		}
		return ret;
	}
}
