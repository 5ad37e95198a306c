/*
 * Static helpers for the ruin server calls: the two callDelegate overloads build the list and
 * get-prize requests, and the parse methods turn their JSON replies into RuinsListResponse and
 * GetPrizeResponse objects. The string parsers read res_code first and copy the data fields only
 * when it is 0. Otherwise they store the server's error_msg. They catch every exception into
 * resp.error. Each ruin record is filled by RuinsParse, which both list parsers share.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class RuinNetAccessScript : MonoBehaviour
{
	///////////////////////////////////////////////////////////////
	// static method
	///////////////////////////////////////////////////////////////
	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int type, int page)
	{
		string url = ServerComWork.stBaseURL + "RuinsList.do";
		WWWForm wwwForm = new WWWForm();
		// Type and page are sent only when positive, so passing 0 leaves that field out of the
		// form.
		if (type > 0)
		{
			wwwForm.AddField("type", Convert.ToString(type));
		}
		if (page > 0)
		{
			wwwForm.AddField("page", Convert.ToString(page));
		}

		// The response type tag marks the reply as a ruins list; isTerminator and dlgt are passed
		// through unchanged.
		ServerWebRequest request = new ServerWebRequest(url, wwwForm, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimRuinsList, isTerminator, null, false);
		return request;
	}

	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, long ruins_id)
	{
		string url = ServerComWork.stBaseURL + "RuinsGetPrize.do";
		WWWForm wwwForm = new WWWForm();
		// A ruins_id of 0 or below sends the form with no ruins_id field.
		if (ruins_id > 0)
		{
			wwwForm.AddField("ruins_id", Convert.ToString(ruins_id));
		}

		ServerWebRequest request = new ServerWebRequest(url, wwwForm, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimRuinsGetPrize, isTerminator, null, false);
		return request;
	}

	public static void RuinsListParse(string jstr, RuinsListResponse resp)
	{
		try
		{
			ServerSimpleJSON j = new ServerSimpleJSON(jstr, true);
			Dictionary<string, object> dataList = j.parse();

			// A missing res_code key throws and lands in the catch, which leaves resp.res_code as
			// it was.
			int res_code = Convert.ToInt32(dataList["res_code"]);
			if (res_code == 0)
			{
				string tag = "type";
				resp.m_data.type = Convert.ToInt32(dataList[tag]);
				tag = "page";
				resp.m_data.page = Convert.ToInt32(dataList[tag]);
				tag = "page_max";
				resp.m_data.page_max = Convert.ToInt32(dataList[tag]);
				tag = "num_all";
				resp.m_data.num_all = Convert.ToInt32(dataList[tag]);
				tag = "num_user";
				resp.m_data.num_user = Convert.ToInt32(dataList[tag]);
				tag = "num_alliance";
				resp.m_data.num_alliance = Convert.ToInt32(dataList[tag]);

				tag = "ruins_list";
				// A missing ruins_list key throws from the indexer. A value that is not a list
				// makes recordList null, so Count throws. Either way the fields already copied
				// above stay set, and the catch records the message.
				List<object> recordList = dataList[tag] as List<object>;
				int len = recordList.Count;
				// The array is sized to the record count, so an empty list gives an empty array,
				// not null.
				resp.m_data.ruins = new SIM_RuinsList.Ruin[len];
				for (int i = 0; i < len; i++)
				{
					Dictionary<string, object> srcDict = recordList[i] as Dictionary<string, object>;
					resp.m_data.ruins[i] = new SIM_RuinsList.Ruin();
					RuinsParse(srcDict, resp.m_data.ruins[i]);
				}
			}
			else
			{
				if (dataList.ContainsKey("error_msg"))
				{
					string error_msg = Convert.ToString(dataList["error_msg"]);
					resp.error = ServerUtility.PrepareErrorMessage(error_msg);
				}
			}

			// Reached on both branches, so a nonzero code is stored whether or not error_msg was
			// present.
			resp.res_code = res_code;
		}
		catch (Exception e)
		{
			Debug.LogWarning("Exception=" + e);
			if (e != null)
			{
				resp.error = e.Message;
			}
			else
			{
				resp.error = null;
			}
		}
	}

	public static void RuinsListParse(Dictionary<string, object> dict, RuinsListResponse resp)
	{
		// Same mapping as the string overload but for an already parsed object, with no res_code
		// check and no try, so a missing key or a bad record throws to the caller.
		string tag = "type";
		resp.m_data.type = Convert.ToInt32(dict[tag]);
		tag = "page";
		resp.m_data.page = Convert.ToInt32(dict[tag]);
		tag = "page_max";
		resp.m_data.page_max = Convert.ToInt32(dict[tag]);
		tag = "num_all";
		resp.m_data.num_all = Convert.ToInt32(dict[tag]);
		tag = "num_user";
		resp.m_data.num_user = Convert.ToInt32(dict[tag]);
		tag = "num_alliance";
		resp.m_data.num_alliance = Convert.ToInt32(dict[tag]);

		tag = "ruins_list";
		List<object> recordList = dict[tag] as List<object>;
		int len = recordList.Count;
		resp.m_data.ruins = new SIM_RuinsList.Ruin[len];
		for (int i = 0; i < len; i++)
		{
			Dictionary<string, object> srcDict = recordList[i] as Dictionary<string, object>;
			resp.m_data.ruins[i] = new SIM_RuinsList.Ruin();
			RuinsParse(srcDict, resp.m_data.ruins[i]);
		}
	}

	public static void GetPrizeParse(string jstr, GetPrizeResponse resp)
	{
		try
		{
			ServerSimpleJSON j = new ServerSimpleJSON(jstr, true);
			Dictionary<string, object> dataList = j.parse();

			int res_code = Convert.ToInt32(dataList["res_code"]);
			if (res_code == 0)
			{
				string tag = "ruins_id";
				// Every key must exist when res_code is 0; the first missing one throws, and the
				// fields after it are not set.
				resp.m_data.ruins_id = Convert.ToInt32(dataList[tag]);
				tag = "user_id";
				resp.m_data.user_id = Convert.ToInt32(dataList[tag]);
				tag = "level";
				resp.m_data.level = Convert.ToInt32(dataList[tag]);
				tag = "name";
				resp.m_data.name = Convert.ToString(dataList[tag]);
				tag = "prize_str";
				// prize_str is kept as the raw string.
				resp.m_data.prize_str = Convert.ToString(dataList[tag]);
			}
			else
			{
				if (dataList.ContainsKey("error_msg"))
				{
					string error_msg = Convert.ToString(dataList["error_msg"]);
					resp.error = ServerUtility.PrepareErrorMessage(error_msg);
				}
			}

			resp.res_code = res_code;
		}
		catch (Exception e)
		{
			Debug.LogWarning("Exception=" + e);
			if (e != null)
			{
				resp.error = e.Message;
			}
			else
			{
				resp.error = null;
			}
		}
	}

	protected static void RuinsParse(Dictionary<string, object> src, SIM_RuinsList.Ruin dst)
	{
		// Every key is read with the indexer, so a record that lacks any of them throws
		// KeyNotFoundException. Convert.ToString turns a null value into an empty string, which is
		// the case the capture list item checks for field_name.
		string tag = "ruins_id";
		dst.ruins_id = Convert.ToInt64(src[tag]);
		tag = "user_id";
		dst.user_id = Convert.ToInt32(src[tag]);
		tag = "field_id";
		dst.field_id = Convert.ToInt32(src[tag]);
		tag = "field_lx";
		dst.field_lx = Convert.ToInt32(src[tag]);
		tag = "field_ly";
		dst.field_ly = Convert.ToInt32(src[tag]);
		tag = "field_type";
		dst.field_type = Convert.ToInt32(src[tag]);
		tag = "field_name";
		dst.field_name = Convert.ToString(src[tag]);
		tag = "name";
		dst.name = Convert.ToString(src[tag]);
		tag = "status";
		dst.status = Convert.ToInt32(src[tag]);
		tag = "discovery_tm";
		dst.discovery_tm = Convert.ToInt64(src[tag]);
		tag = "limit_tm";
		dst.limit_tm = Convert.ToInt64(src[tag]);
		tag = "hp";
		dst.hp = Convert.ToInt32(src[tag]);
		tag = "hp_max";
		dst.hp_max = Convert.ToInt32(src[tag]);
		tag = "alliance_flg";
		dst.alliance_flg = Convert.ToInt32(src[tag]);
		tag = "alliance_id";
		dst.alliance_id = Convert.ToInt32(src[tag]);
	}

	protected static void PrizeParse(Dictionary<string, object> src, SIM_RuinsGetPrize.Prize dst)
	{
		string tag = "type";
		dst.type = Convert.ToInt32(src[tag]);
		tag = "id";
		dst.id = Convert.ToInt32(src[tag]);
		tag = "num";
		dst.num = Convert.ToInt32(src[tag]);
	}

	///////////////////////////////////////////////////////////////
	// class definition
	///////////////////////////////////////////////////////////////
	public class RuinsListResponse : CIResponse
	{
		/// <summary>
		/// m_data is created up front so the parsers can write its fields directly.
		/// </summary>
		public SIM_RuinsList m_data = new SIM_RuinsList();
	}

	public class GetPrizeResponse : CIResponse
	{
		public SIM_RuinsGetPrize m_data = new SIM_RuinsGetPrize();
	}
}
