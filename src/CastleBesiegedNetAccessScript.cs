/*
 * Builds the request for the castle besieged endpoint and turns its JSON reply into a
 * CastleBesiegedResponse. Callers get a ServerWebRequest from callDelegate, which pairs the URL
 * from getURL with form fields that getForm picks by request type, and registers the given
 * delegate under the SimCastleBesieged response type. CastleBesiegedParse then fills the response.
 * While it reads, it records in the static parsekey which field it is on, so a failure can name
 * that field.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CastleBesiegedNetAccessScript : MonoBehaviour
{
	public class CastleBesiegedResponse : CIResponse
	{
		public SIM_CastleBesieged m_data;

		/// <summary>
		/// Starts with a zero result code, an empty error and a fresh data object, so m_data holds
		/// an empty object even when parsing stops early.
		/// </summary>
		public CastleBesiegedResponse()
		{
			res_code = (0);
			error = (string.Empty);
			m_data = (new SIM_CastleBesieged());
		}
	}

	public enum ReqType
	{
		DEFAULT = 0,
		BESIEGED_EMERGENCY = 1,
		BESIEGED_MODE = 2,
		BESIEGED_MODE_TIME = 3,

		NUM
	};

	public static string parsekey = (string.Empty);

	public static ServerWebRequest callDelegate
	(
		bool isTerminator,
		ServerWebRequest.ResponseDelegate dlgt,
		ReqType req_type,
		int start_flag,
		int auto_flag,
		int hour,
		int minute
	)
	{
		string url = (getURL(req_type));
		WWWForm form = (getForm(req_type, start_flag, auto_flag, hour, minute));

		ServerWebRequest server_request = (new ServerWebRequest(
			url,
			form,
			ServerComWork.hsHeader,
			dlgt,
			ServerConst.RESPONSE_TYPE.SimCastleBesieged,
			isTerminator,
			null,
			false));

		return server_request;
	}

	// ローカルで利用するメソッド
	protected static string getURL(ReqType req_type)
	{
		string url = (ServerComWork.stBaseURL + "CastleBesieged.do");
		return url;
	}

	// ローカルで利用するメソッド
	protected static WWWForm getForm(
		ReqType req_type,
		int start_flag,
		int auto_flag,
		int hour,
		int minute)
	{
		WWWForm form = new WWWForm();

		// DEFAULT, and any value not listed here such as NUM, sends an empty form.
		// BESIEGED_MODE_TIME sends auto_flag plus the time, so 1, 21 and 30 become the fields "1",
		// "21" and "30".
		switch (req_type)
		{
			case ReqType.DEFAULT:
				break;
			case ReqType.BESIEGED_EMERGENCY:
				form.AddField("start_flag", Convert.ToString(start_flag));
				break;
			case ReqType.BESIEGED_MODE:
				form.AddField("auto_flag", Convert.ToString(auto_flag));
				break;
			case ReqType.BESIEGED_MODE_TIME:
				form.AddField("auto_flag", Convert.ToString(auto_flag));
				form.AddField("hour", Convert.ToString(hour));
				form.AddField("minute", Convert.ToString(minute));
				break;
		}

		return form;
	}

	public static void CastleBesiegedParse(string jstr, CastleBesiegedResponse resp)
	{
		try
		{
			ServerSimpleJSON parser = (new ServerSimpleJSON(jstr, true));
			Dictionary<string, object> dic = (parser.parse());

			// A non-zero result ends parsing here and leaves m_data as it was before the call.
			if (ServerUtility.CheckResultCode(dic, resp) != (0))
				return;

			resp.m_data = (new SIM_CastleBesieged());

			// parsekey is set before each read so that, if a key is missing or its value won't
			// convert, the catch can append the failing key. For example, a missing "hour" gives
			// the exception message followed by ":hour".
			parsekey = "is_enable_auto";
			resp.m_data.is_enable_auto = (Convert.ToInt32(dic[parsekey]));

			parsekey = "besieged_status";
			resp.m_data.besieged_status = (Convert.ToInt32(dic[parsekey]));

			parsekey = "hour";
			resp.m_data.hour = (Convert.ToInt32(dic[parsekey]));

			parsekey = "minute";
			resp.m_data.minute = (Convert.ToInt32(dic[parsekey]));

			parsekey = "besieged_start";
			resp.m_data.besieged_start = (Convert.ToInt64(dic[parsekey]));

			parsekey = "besieged_start_tm";
			resp.m_data.besieged_start_tm = (Convert.ToInt64(dic[parsekey]));

			parsekey = "besieged_end";
			resp.m_data.besieged_end = (Convert.ToInt64(dic[parsekey]));

			parsekey = "besieged_end_tm";
			resp.m_data.besieged_end_tm = (Convert.ToInt64(dic[parsekey]));

			parsekey = "cooltime_end";
			resp.m_data.cooltime_end = (Convert.ToInt64(dic[parsekey]));

			parsekey = "cooltime_end_tm";
			resp.m_data.cooltime_end_tm = (Convert.ToInt64(dic[parsekey]));

			parsekey = "cooltime_end_auto";
			resp.m_data.cooltime_end_auto = (Convert.ToInt64(dic[parsekey]));

			parsekey = "cooltime_end_auto_tm";
			resp.m_data.cooltime_end_auto_tm = (Convert.ToInt64(dic[parsekey]));

		}
		catch (Exception e)
		{
			if (e != null)
				resp.error = e.Message + ":" + parsekey;
			else
				resp.error = null;
		}
	}
}
