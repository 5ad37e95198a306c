/*
 * Requests the join list for one board thread from BbsJoinList.do and parses the reply into
 * SIM_AllianceJoinBbs_BbsJoinList. The outer Parse reads the join_list array and hands each
 * element to the overload that builds one Join_List entry, keeping the server's order. Each entry
 * holds only an alliance name and a create_tm.
 */
using System.Collections.Generic;
using UnityEngine;

public class SIM_AllianceJoinBbs_BbsJoinList
{
	public class Join_List
	{
		public string alliance_name;
		/// <summary>
		/// Read with Convert.ToInt64, so a value beyond int range still fits.
		/// </summary>
		public long create_tm;
	}
	public Join_List[] join_lists;
}

//------------------------------------------------------------------------------
/// <summary>
/// 同盟BBS　加入出来る同盟一覧
/// </summary>
//------------------------------------------------------------------------------
public class SimAllianceJoinBbs_BbsJoinList
{
	/// <summary>
	/// Builds a form with thread_id as its only field and pairs it with dlgt and this endpoint's
	/// response type.
	/// </summary>
	public static ServerWebRequest callDelegate(
		bool isTerminator,
		ServerWebRequest.ResponseDelegate dlgt,
		int thread_id)
	{
		string url = ServerComWork.stBaseURL + "BbsJoinList.do";
		// リクエストデータ.
		WWWForm dat = new WWWForm();
		dat.AddField("thread_id", thread_id);

		// リクエスト送信.
		ServerWebRequest swr = new ServerWebRequest(
			url,
			dat,
			ServerComWork.hsHeader,
			dlgt,
			ServerConst.RESPONSE_TYPE.SimAllianceJoinBbs_BbsJoinList,
			isTerminator,
			null,		// ErrorDelegate.
			false);		// リトライ許可.

		return swr;
	}
}

//------------------------------------------------------------------------------
/// <summary>
/// 同盟BBS　加入出来る同盟一覧
/// </summary>
//------------------------------------------------------------------------------
public class SimAllianceJoinBbs_BbsJoinListResponse : CIResponse
{
	public SIM_AllianceJoinBbs_BbsJoinList data;

	public SimAllianceJoinBbs_BbsJoinListResponse()
	{
		res_code = 0;
		error = string.Empty;
	}
	//--------------------------------------------------------------------------
	/// <summary>
	/// パース
	/// </summary>
	//--------------------------------------------------------------------------
	public void Parse(Dictionary<string, object> dict, out SIM_AllianceJoinBbs_BbsJoinList.Join_List join_list)
	{
		// The out target is assigned first, so if a later key lookup throws, the caller's array
		// slot already holds this partly filled entry.
		join_list	= new SIM_AllianceJoinBbs_BbsJoinList.Join_List();

		join_list.alliance_name	= System.Convert.ToString(dict["alliance_name"]);
		join_list.create_tm	= System.Convert.ToInt64(dict["create_tm"]);
	}
	//--------------------------------------------------------------------------
	/// <summary>
	/// パース
	/// </summary>
	//--------------------------------------------------------------------------
	public void Parse(Dictionary<string, object> dict)
	{
		data		= new SIM_AllianceJoinBbs_BbsJoinList();
		// The as cast yields null when join_list is not a list, and Count then throws. An empty
		// list gives a zero-length array rather than null.
		List<object> array			= dict["join_list"] as List<object>;
		int itemCount				= array.Count;
		data.join_lists				= new SIM_AllianceJoinBbs_BbsJoinList.Join_List[itemCount];
		for (int i = 0; i < itemCount; ++i)
		{
			Dictionary<string, object> dict2	= array[i] as Dictionary<string, object>;
			// Using out on the array element writes the new entry straight into slot i. For
			// example, a reply with two entries fills join_lists[0] and then join_lists[1].
			Parse(dict2, out data.join_lists[i]);
		}
	}
}
