/*
 * Requests the alliance management menu from AllianceManage.do and parses it into
 * SIM_AllianceManage. The top-level Parse reads the alliance's flags, name, member count and
 * leader-change details, then fills up to four request lists, each only when its key is present.
 * Every list element goes through the per-request Parse overload, which also passes the two dialog
 * strings through HTMLUtility.ProcessNewLine. A list whose key is absent stays null, while a
 * present but empty list becomes a zero-length array.
 */
using System.Collections.Generic;
using UnityEngine;

public class SIM_AllianceManage
{
	public class Request
	{
		public int id;
		public string name;				// プレイヤー名.
		public int job_id;				// プレイヤー最小armyのPossible_job(職種).
		public int level;				// プレイヤーlord_lv
		public int limit;
		public string str_type;
		public string str_dialog;
		public string str_dialog_deny;
		public string comment;
		public int lx;
		public int ly;
		public int field_id;
		/// <summary>
		/// Left at its default of 0 when an entry carries no alliance_id key.
		/// </summary>
		public int alliance_id;			// bbs_join_listのみ.
	}
	public int is_leader;
	public string name;
	public int member_num;
	public string breakaway_msg;
	public int is_leader_change;
	public string leader_change_name;
	/// <summary>
	/// Read with Convert.ToInt32, so a reply value beyond int range throws OverflowException.
	/// </summary>
	public int leader_change_tm;
	public int recruit_flg;
	public int is_sub_leader;
	public int subleader_exist;
	/// <summary>
	/// These four arrays stay null unless the reply contains the matching key, so readers need a
	/// null check before looping.
	/// </summary>
	public Request[] join_req_list;
	public Request[] leave_req_list;
	public Request[] invite_req_list;
	public Request[] bbs_join_req_list;
	public int is_leave_req;
}

public class SimAllianceManage
{
	//--------------------------------------------------------------------------
	/// <summary>
	/// 同盟管理メニュー
	/// </summary>
	//--------------------------------------------------------------------------
	public static ServerWebRequest callDelegate(
		bool isTerminator,
		ServerWebRequest.ResponseDelegate dlgt,
		int alliance_id)
	{
		string url = ServerComWork.stBaseURL + "AllianceManage.do";
		// リクエストデータ.
		WWWForm dat = new WWWForm();
		if (alliance_id > 0)
		{
			dat.AddField("alliance_id", alliance_id);
		}

		// リクエスト送信.
		ServerWebRequest swr = new ServerWebRequest(
			url,
			dat,
			ServerComWork.hsHeader,
			dlgt,
			ServerConst.RESPONSE_TYPE.SimAllianceManage,
			isTerminator,
			null,		// ErrorDelegate.
			false);		// リトライ許可.

		return swr;
	}
}

//------------------------------------------------------------------------------
public class SimAllianceManageResponse : CIResponse
{
	public SIM_AllianceManage data;

	public SimAllianceManageResponse()
	{
		res_code = 0;
		error = string.Empty;
	}
	//--------------------------------------------------------------------------
	/// <summary>
	/// パース
	/// </summary>
	//--------------------------------------------------------------------------
	public void Parse(Dictionary<string, object> dict, out SIM_AllianceManage.Request req)
	{
		req = new SIM_AllianceManage.Request();

		req.id		= System.Convert.ToInt32(dict["id"]);
		req.name	= System.Convert.ToString(dict["name"]);
		req.job_id	= System.Convert.ToInt32(dict["job_id"]);
		req.level	= System.Convert.ToInt32(dict["level"]);
		req.limit	= System.Convert.ToInt32(dict["limit"]);
		req.str_type = System.Convert.ToString(dict["str_type"]);
		// Only the two dialog strings pass through HTMLUtility.ProcessNewLine. The other strings,
		// including comment, are stored as converted.
		req.str_dialog	= HTMLUtility.ProcessNewLine(System.Convert.ToString(dict["str_dialog"]));
		req.str_dialog_deny	= HTMLUtility.ProcessNewLine(System.Convert.ToString(dict["str_dialog_deny"]));
		req.comment	= System.Convert.ToString(dict["comment"]);
		req.lx	= System.Convert.ToInt32(dict["lx"]);
		req.ly	= System.Convert.ToInt32(dict["ly"]);
		req.field_id	= System.Convert.ToInt32(dict["field_id"]);

		// This key is optional per entry. When it is absent, the field keeps 0 instead of
		// throwing.
		if (dict.ContainsKey("alliance_id"))
		{
			req.alliance_id = System.Convert.ToInt32(dict["alliance_id"]);
		}
	}
	//--------------------------------------------------------------------------
	/// <summary>
	/// パース
	/// </summary>
	//--------------------------------------------------------------------------
	public void Parse(Dictionary<string, object> dict)
	{
		data = new SIM_AllianceManage();

		// These keys are required. Any one of them missing throws KeyNotFoundException before the
		// lists are read, leaving data partly filled.
		data.is_leader			= System.Convert.ToInt32(dict["is_leader"]);
		data.member_num			= System.Convert.ToInt32(dict["member_num"]);
		data.name				= System.Convert.ToString(dict["name"]);
		data.breakaway_msg		= System.Convert.ToString(dict["breakaway_msg"]);
		data.is_leader_change	= System.Convert.ToInt32(dict["is_leader_change"]);
		data.leader_change_name	= System.Convert.ToString(dict["leader_change_name"]);
		data.leader_change_tm	= System.Convert.ToInt32(dict["leader_change_tm"]);
		data.recruit_flg		= System.Convert.ToInt32(dict["recruit_flg"]);
		data.is_sub_leader		= System.Convert.ToInt32(dict["is_sub_leader"]);
		// subleader_exist and is_leave_req default to 0 when the reply omits them.
		data.subleader_exist		= dict.ContainsKey("subleader_exist") ? System.Convert.ToInt32(dict["subleader_exist"]) : 0;
		data.is_leave_req			= dict.ContainsKey("is_leave_req") ? System.Convert.ToInt32(dict["is_leave_req"]) : 0;

		// Each list is optional. For example, a reply with a two-entry join_req_list and no other
		// list keys gives join_req_list length 2 and leaves the other three arrays null.
		if (dict.ContainsKey("join_req_list"))
		{
			List<object> array = dict["join_req_list"] as List<object>;
			int itemCount = array.Count;
			data.join_req_list = new SIM_AllianceManage.Request[itemCount];
			for (int i = 0; i < itemCount; ++i)
			{
				Dictionary<string, object> dict2 = array[i] as Dictionary<string, object>;
				// Calls the per-request overload, which writes the new Request straight into slot
				// i through out.
				Parse(dict2, out data.join_req_list[i]);
			}
		}

		if (dict.ContainsKey("leave_req_list"))
		{
			List<object> array = dict["leave_req_list"] as List<object>;
			int itemCount = array.Count;
			data.leave_req_list = new SIM_AllianceManage.Request[itemCount];
			for (int i = 0; i < itemCount; ++i)
			{
				Dictionary<string, object> dict2 = array[i] as Dictionary<string, object>;
				Parse(dict2, out data.leave_req_list[i]);
			}
		}

		if (dict.ContainsKey("invite_req_list"))
		{
			List<object> array = dict["invite_req_list"] as List<object>;
			int itemCount = array.Count;
			data.invite_req_list = new SIM_AllianceManage.Request[itemCount];
			for (int i = 0; i < itemCount; ++i)
			{
				Dictionary<string, object> dict2 = array[i] as Dictionary<string, object>;
				Parse(dict2, out data.invite_req_list[i]);
			}
		}

		if (dict.ContainsKey("bbs_join_req_list"))
		{
			List<object> array = dict["bbs_join_req_list"] as List<object>;
			int itemCount = array.Count;
			data.bbs_join_req_list = new SIM_AllianceManage.Request[itemCount];
			for (int i = 0; i < itemCount; ++i)
			{
				Dictionary<string, object> dict2 = array[i] as Dictionary<string, object>;
				Parse(dict2, out data.bbs_join_req_list[i]);
			}
		}
	}
}
