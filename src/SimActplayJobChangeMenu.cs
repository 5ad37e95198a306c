/////////////////////////////////////////////////////////////////////////////////////////////////////////////
// アクションクラスチェンジ一覧
using System.Collections.Generic;
using System;
using UnityEngine;


public class SimActplayJobChangeMenu 
{
	/// <summary>
	/// The form carries no fields; only the endpoint and the response type identify the call.
	/// </summary>
	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt)
	{
		string url = ServerComWork.stBaseURL + "ActplayJobChangeMenu.do";
		
		WWWForm wwwForm = new WWWForm();

		ServerWebRequest ret = new ServerWebRequest(url, wwwForm, ServerComWork.hsHeader,
													dlgt, ServerConst.RESPONSE_TYPE.SimActplayJobChangeMenu, isTerminator);
		
		return ret;
	}
}


public class SIM_ActplayJobChangeMenu
{
	public class Jobs{
		public	int	id;		// ジョブＩＤ
		public	int	level;		// ジョブレベル
	};
	public	Jobs[]	jobs;	// ジョブリスト
}

public class SimActplayJobChangeMenuResponse : CIResponse
{
	public SIM_ActplayJobChangeMenu data;
	public SimActplayJobChangeMenuResponse()
	{
		this.res_code = 0;
		this.error = string.Empty;
	}
	/// <summary>
	/// Builds one Jobs entry from the "job_id" and "level" keys of a list element.
	/// </summary>
	public void Parse(Dictionary<string, object> dict, out SIM_ActplayJobChangeMenu.Jobs jobs)
	{
		jobs = new SIM_ActplayJobChangeMenu.Jobs();
		jobs.id = System.Convert.ToInt32(dict["job_id"]);
		jobs.level = System.Convert.ToInt32(dict["level"]);
	}
	public void Parse(Dictionary<string, object> dict)
	{
		data = new SIM_ActplayJobChangeMenu();

		// ジョブリスト
		List<object> job_list;
		// "job_list" is required here, unlike the optional lists in the item replies, so a missing
		// key throws.
		job_list = (List<System.Object>) dict["job_list"];
		int jobs_count = (int) job_list.Count;
		data.jobs = new SIM_ActplayJobChangeMenu.Jobs[jobs_count];
		for(int ii=0; ii < jobs_count; ii++){
			Dictionary<string, object> hash;
			hash = (Dictionary<string, object>) job_list[ii];
			// This object is discarded, because the out overload below assigns its own new Jobs to
			// the same slot.
			data.jobs[ii] = new SIM_ActplayJobChangeMenu.Jobs();
			// Overload resolution picks the Jobs Parse by the type of the out argument.
			Parse(hash, out data.jobs[ii]);
		}
	}
}
