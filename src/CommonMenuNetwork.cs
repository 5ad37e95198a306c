/*
 * Base component that builds server requests, sends them and interprets the replies.
 * SendServerMessage has the subclass fill a WWWForm through SetServerMessage, prefixes the request
 * name with MakeURL, then wakes ServerWebAccessMain and queues a ServerWebRequest whose callback
 * is ResponseSendServerMessage. That callback parses the body as JSON. On a success code it hands
 * the dictionary to GetServerMessage; any other result code goes to GetServerMessageError.
 * Subclasses supply the three abstract handlers and may override the error codes, URL building and
 * JSON parsing.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using System;

[AddComponentMenu("Scripts/CommonMenu/Network")]
public abstract class CommonMenuNetwork : MonoBehaviour
{
	//! サーバーに送るメッセージセットアップ
	public abstract void SetServerMessage(string _request_url, WWWForm _request_form, int _supplement_flag);
	//! サーバーから受け取ったときの結果処理
	public abstract void GetServerMessage(string _request_url, Dictionary<string, object> _json_dictionary);
	//! サーバーから受け取ったときにエラーだったとき
	public abstract void GetServerMessageError(string _request_url, int _error_code);

	public virtual void CreateDummyGetMessage(string _request_url, Dictionary<string, object> _json_dictionary, WWWForm _request_form)
	{
	}

	//! サーバーから受け取ったときに結果そのものが空のときのエラーコード
	public virtual int GetServerMessageBreakErrorCode(string _request_url)
	{
		return 1;
	}
	//! サーバーから受け取ったときに結果の処理に失敗したときのエラーコード
	public virtual int GetServerMessageExceptionErrorCode(string _request_url)
	{
		return 1;
	}

	//! チェック用
	public bool IsValidNetwork()
	{
		// True when building a URL from an empty name gives a non-empty string; with the default
		// MakeURL this means stBaseURL is not empty.
		return (MakeURL(string.Empty).Equals(string.Empty) == false);
	}

	public virtual string MakeURL(string _url_name)
	{
		return ServerComWork.stBaseURL + _url_name;
	}

	//! メッセージ送信
	public ServerWebRequest SendServerMessage(string _request_url, ServerConst.RESPONSE_TYPE _response_type, int _supplement_flag = 0)
	{
		WWWForm max_form = new WWWForm();
		// The form is filled before the URL is built and the request is created, so the subclass's
		// fields are part of the posted form.
		this.SetServerMessage(_request_url, max_form, _supplement_flag);

		string max_send_url = this.MakeURL(_request_url);

		ServerWebAccessMain.Wakeup();
		ServerWebRequest max_send_request = new ServerWebRequest(
			max_send_url, max_form, ServerComWork.hsHeader,
			this.ResponseSendServerMessage, _response_type,
			true, null, false);

		ServerWebAccessMain.Request(max_send_request);

		return max_send_request;
	}

	//! メッセージ送信
	public ServerWebRequest SendServerMessage(ServerWebRequest request)
	{
		ServerWebAccessMain.Wakeup();
		ServerWebAccessMain.Request(request);

		return request;
	}

	//! レスポンス
	protected CIResponse ResponseSendServerMessage(ServerWebRequest _request)
	{
		// Only the text after the last "/" reaches the handlers, e.g. ".../api/login" gives
		// "login"; a URL without "/" is passed whole, because LastIndexOf returns -1 and +1 makes
		// 0.
		string max_request_url = _request.stURL.Substring(_request.stURL.LastIndexOf("/") + 1);

		CIResponse max_ci_response = new CIResponse();
		if(_request.isDone && (_request.error == null))
		{
			string max_response_key = "unknown";
			try
			{
				if((_request.stReturn != null) && 0 < _request.stReturn.Length)
				{
					Dictionary<string, object> max_json_dictionary = GetJSON(max_request_url, _request.stReturn);

					max_response_key = "res_code";
					// A reply without "res_code" makes the indexer throw; the catch below turns
					// that into the exception error code.
					int num_error_id = Convert.ToInt32(max_json_dictionary[max_response_key]);
					if(num_error_id != (int)ServerConst.ERROR_CODE.SUCCESS)
					{
						max_ci_response.res_code = num_error_id;

						max_response_key = "error_msg";
						if(max_json_dictionary.ContainsKey(max_response_key))
						{
							//! error_msgがあった場合
							string max_error_msg = Convert.ToString(max_json_dictionary[max_response_key]);
							// When the server sends error_msg, its own result code is kept.
							max_ci_response.error = ServerUtility.PrepareErrorMessage(max_error_msg);
						}
						else
						{
							// Without error_msg, the server code appears only in the text and
							// res_code becomes the break code, e.g. server code 5 gives "...(5)"
							// and res_code 1 by default.
							max_ci_response.error = string.Format("{0}({1})", MLTable.GetString((ushort)TextData.Server.ER_RESPONSE), max_ci_response.res_code);
							max_ci_response.res_code = this.GetServerMessageBreakErrorCode(max_request_url);
						}
					}
					else
					{
						// Only successful replies reach the subclass handler; an exception thrown
						// inside it is also caught below and reported with the exception error
						// code.
						this.GetServerMessage(max_request_url, max_json_dictionary);
					}
				}
				else
				{
					//! 食い込めなかった
					max_ci_response.error = string.Format("{0}(Top)", MLTable.GetString((ushort)TextData.Server.ER_RESPONSE));
					// An empty or null body is reported with the "(Top)" marker and the break
					// error code.
					max_ci_response.res_code = this.GetServerMessageBreakErrorCode(max_request_url);
				}
			}
			catch(Exception max_exception)
			{
				if(max_exception != null)
				{
					max_ci_response.error = ServerUtility.TraceStackErrorMessage(max_exception);
					max_ci_response.res_code = this.GetServerMessageExceptionErrorCode(max_request_url);
				}
				else
				{
					max_ci_response.error = null;
				}
			}
		}
		else
		{
			max_ci_response.error = _request.error;
		}

		if(max_ci_response.res_code != (int)ServerConst.ERROR_CODE.SUCCESS)
		{
			// Runs after the response is fully built, for every result code other than success,
			// whichever branch set it.
			this.GetServerMessageError(max_request_url, max_ci_response.res_code);
		}

		return max_ci_response;
	}

	/// <summary>
	/// Overridable so a subclass can parse the reply body in its own way; the default uses
	/// ServerSimpleJSON.
	/// </summary>
	protected virtual Dictionary<string, object> GetJSON(string _request_url, string _string_return)
	{
		ServerSimpleJSON max_json = new ServerSimpleJSON(_string_return, true);
		return max_json.parse();
	}
};
