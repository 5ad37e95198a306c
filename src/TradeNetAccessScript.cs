/*
 * Builds the trade server request and parses its JSON reply. callDelegate pairs the Trade.do URL
 * with a form that always carries AppGlobal.fieldID; a TRADE request also carries the received
 * type and the three offered amounts. The response delegate later passes the reply text to
 * TradeParse, which fills in a TradeResponse.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TradeNetAccessScript : MonoBehaviour
{
	public class TradeResponse : CIResponse
	{
		public SIM_Trade m_data;

		public TradeResponse()
		{
			res_code = 0;
			error = string.Empty;
			m_data = new SIM_Trade();
		}
	}

	public enum ReqType
	{
		DEFAULT,
		TRADE,
		NUM
	}

	/// <summary>
	/// Holds the JSON key being read, so a parse failure message ends with that key. All calls
	/// share this one field.
	/// </summary>
	public static string parsekey = string.Empty;

	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, ReqType req_type, int resource_type, int stone, int wood, int iron)
	{
		string url = getURL(req_type);
		WWWForm form = getForm(req_type, resource_type, stone, wood, iron);
		ServerWebRequest result = new ServerWebRequest(url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimTrade, isTerminator, null, false);
		return result;
	}

	/// <summary>
	/// Both request types use the same endpoint; req_type changes only the form.
	/// </summary>
	protected static string getURL(ReqType req_type)
	{
		string result = ServerComWork.stBaseURL + "Trade.do";
		return result;
	}

	protected static WWWForm getForm(ReqType req_type, int resource_type, int stone, int wood, int iron)
	{
		WWWForm wWWForm = new WWWForm();
		wWWForm.AddField("field_id", Convert.ToString(AppGlobal.fieldID));
		switch (req_type)
		{
		case ReqType.DEFAULT:
			break;
		case ReqType.TRADE:
			wWWForm.AddField("type", Convert.ToString(resource_type));
			wWWForm.AddField("stone", Convert.ToString(stone));
			wWWForm.AddField("wood", Convert.ToString(wood));
			wWWForm.AddField("iron", Convert.ToString(iron));
			break;
		}
		return wWWForm;
	}

	public static void TradeParse(string jstr, TradeResponse resp)
	{
		try
		{
			ServerSimpleJSON serverSimpleJSON = new ServerSimpleJSON(jstr, true);
			Dictionary<string, object> dictionary = serverSimpleJSON.parse();
			// A non-zero result code leaves m_data as the empty SIM_Trade created by the
			// constructor.
			if (ServerUtility.CheckResultCode(dictionary, resp) != 0)
			{
				return;
			}
			resp.m_data = new SIM_Trade();
			parsekey = "trade_rate";
			resp.m_data.trade_rate = Convert.ToInt32(dictionary[parsekey]);
			parsekey = "resource";
			resp.m_data.resource = new SIM_ResourceData();
			Dictionary<string, object> d = dictionary[parsekey] as Dictionary<string, object>;
			ServerUtility.Parse_SIM_ResourceData(d, out resp.m_data.resource);
		}
		catch (Exception ex)
		{
			// For example, a reply without a "resource" entry gives the exception message followed
			// by ":resource".
			if (ex != null)
			{
				resp.error = ex.Message + ":" + parsekey;
			}
			else
			{
				resp.error = null;
			}
		}
	}
}
