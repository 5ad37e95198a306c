/*
 * Requests one page of an alliance's join entries from BbsJoinManage.do and parses the reply into
 * SIM_AllianceJoinBbs_BbsJoinManage. The outer Parse reads the page number and page count, then
 * walks the join_list array and fills one Join_List per element through the per-entry overload.
 * Each entry carries ids, a level, a name, a field id with lx/ly coordinates and a member count,
 * all read as int except the name.
 */
using System.Collections.Generic;
using UnityEngine;

public class SIM_AllianceJoinBbs_BbsJoinManage
{
	public class Join_List
	{
		public int idx;
		public int alliance_id;
		public int level;
		public string name;
		public int field_id;
		public int lx;
		public int ly;
		public int member_num;
	}
	public int page_current;
	public int page_max;
	public Join_List[] join_lists;
}

//------------------------------------------------------------------------------
/// <summary>
/// 同盟BBS　加入状態の管理一覧
/// </summary>
//------------------------------------------------------------------------------
public class SimAllianceJoinBbs_BbsJoinManage
{
	/// <summary>
	/// Both alliance_id and page are always sent as given, with no range check.
	/// </summary>
	public static ServerWebRequest callDelegate(
		bool isTerminator,
		ServerWebRequest.ResponseDelegate dlgt,
		int alliance_id,
		int page)
	{
		string url = ServerComWork.stBaseURL + "BbsJoinManage.do";
		// リクエストデータ.
		WWWForm dat = new WWWForm();
		dat.AddField("alliance_id", alliance_id);
		dat.AddField("page", page);

		// リクエスト送信.
		ServerWebRequest swr = new ServerWebRequest(
			url,
			dat,
			ServerComWork.hsHeader,
			dlgt,
			ServerConst.RESPONSE_TYPE.SimAllianceJoinBbs_BbsJoinManage,
			isTerminator,
			null,		// ErrorDelegate.
			false);		// リトライ許可.

		return swr;
	}
}

//------------------------------------------------------------------------------
/// <summary>
/// 同盟BBS　加入状態の管理一覧
/// </summary>
//------------------------------------------------------------------------------
public class SimAllianceJoinBbs_BbsJoinManageResponse : CIResponse
{
	public SIM_AllianceJoinBbs_BbsJoinManage data;

	public SimAllianceJoinBbs_BbsJoinManageResponse()
	{
		res_code = 0;
		error = string.Empty;
	}
	//--------------------------------------------------------------------------
	/// <summary>
	/// パース
	/// </summary>
	//--------------------------------------------------------------------------
	public void Parse(Dictionary<string, object> dict, out SIM_AllianceJoinBbs_BbsJoinManage.Join_List join_list)
	{
		join_list	= new SIM_AllianceJoinBbs_BbsJoinManage.Join_List();

		// Every key is read through the indexer, so a missing field throws KeyNotFoundException.
		// Convert.ToInt32 accepts numbers or numeric strings and throws OverflowException past int
		// range.
		join_list.idx	= System.Convert.ToInt32(dict["idx"]);
		join_list.alliance_id	= System.Convert.ToInt32(dict["alliance_id"]);
		join_list.level	= System.Convert.ToInt32(dict["level"]);
		join_list.name	= System.Convert.ToString(dict["name"]);
		join_list.field_id	= System.Convert.ToInt32(dict["field_id"]);
		join_list.lx	= System.Convert.ToInt32(dict["lx"]);
		join_list.ly	= System.Convert.ToInt32(dict["ly"]);
		join_list.member_num	= System.Convert.ToInt32(dict["member_num"]);
	}
	//--------------------------------------------------------------------------
	/// <summary>
	/// パース
	/// </summary>
	//--------------------------------------------------------------------------
	public void Parse(Dictionary<string, object> dict)
	{
		data		= new SIM_AllianceJoinBbs_BbsJoinManage();

		// The reply key is page, although the field is named page_current.
		data.page_current	= System.Convert.ToInt32(dict["page"]);
		data.page_max	= System.Convert.ToInt32(dict["page_max"]);
		// An empty join_list yields a zero-length array. A missing or non-list value throws before
		// join_lists is set, leaving the page fields already filled.
		List<object> array			= dict["join_list"] as List<object>;
		int itemCount				= array.Count;
		data.join_lists				= new SIM_AllianceJoinBbs_BbsJoinManage.Join_List[itemCount];
		for (int i = 0; i < itemCount; ++i)
		{
			Dictionary<string, object> dict2	= array[i] as Dictionary<string, object>;
			Parse(dict2, out data.join_lists[i]);
		}
	}
}
