/*
 * Builds attack requests for raid, debris raid and exam arena targets, and parses their replies
 * into a single battle report. The three request builders differ only in endpoint and response
 * type. Each posts the target's uniq_id and cp_flag. The four response classes parse in the same
 * way, handing the report dictionary to the static SimReportListResponse.Parse.
 */
using UnityEngine;
using System.Collections.Generic;

public class SimArenaRaidBattle{

	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, long uniq_id, int cp_flag){
		string url = ServerComWork.stBaseURL + "RaidArenaBattle.do";
		WWWForm headerParams = new WWWForm ();
		
		// WWWForm.AddField takes an int or a string, so the 64-bit id is posted as its decimal
		// text; an int cast could drop its high bits.
		headerParams.AddField("uniq_id",uniq_id.ToString());
		// cp_flag is posted unchanged as an int.
		headerParams.AddField("cp_flag",cp_flag);
		
		ServerWebRequest webRequest = new ServerWebRequest(url,headerParams,ServerComWork.hsHeader,dlgt,ServerConst.RESPONSE_TYPE.SimArenaRaidBattle,isTerminator);
		return webRequest;
	}
}


public class SimArenaDebrisRaidBattle{

	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, long uniq_id, int cp_flag){
		string url = ServerComWork.stBaseURL + "DebrisArenaBattle.do";
		WWWForm headerParams = new WWWForm ();
		
		headerParams.AddField("uniq_id",uniq_id.ToString());
		headerParams.AddField("cp_flag",cp_flag);
		
		ServerWebRequest webRequest = new ServerWebRequest(url,headerParams,ServerComWork.hsHeader,dlgt,ServerConst.RESPONSE_TYPE.SimArenaDebrisRaidBattle,isTerminator);
		return webRequest;
	}
}


public class SimArenaExamBattle{

	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, long uniq_id, int cp_flag){
		string url = ServerComWork.stBaseURL + "ExamArenaBattle.do";
		WWWForm headerParams = new WWWForm ();
		
		headerParams.AddField("uniq_id",uniq_id.ToString());
		headerParams.AddField("cp_flag",cp_flag);
		
		ServerWebRequest webRequest = new ServerWebRequest(url,headerParams,ServerComWork.hsHeader,dlgt,ServerConst.RESPONSE_TYPE.SimArenaExamBattle,isTerminator);
		return webRequest;
	}
}


/// <summary>
/// Shared result type for all four battle responses; report stays null when the reply has no report
/// key.
/// </summary>
public class SIM_ArenaBattle{

	public SIM_ReportList.SIM_Report report;
}

public class SimArenaBattleResponse : CIResponse
{
	public SIM_ArenaBattle data;

	public SimArenaBattleResponse(){
		res_code = 0;
		error = string.Empty;
	}

	public void Parse(Dictionary<string,System.Object> dict)
	{
		data = new SIM_ArenaBattle ();
		// A report value that is not a dictionary reaches SimReportListResponse.Parse as null.
		if (dict.ContainsKey ("report")) {Dictionary<string,System.Object> report = dict["report"] as Dictionary<string,System.Object>;
			SimReportListResponse.Parse(report,out data.report);}
	}
}


/// <summary>
/// Parses exactly like SimArenaBattleResponse; only the class differs.
/// </summary>
public class SimArenaRaidBattleResponse : CIResponse
{
	public SIM_ArenaBattle data;

	public SimArenaRaidBattleResponse(){
		res_code = 0;
		error = string.Empty;
	}

	public void Parse(Dictionary<string,System.Object> dict)
	{
		data = new SIM_ArenaBattle ();
		if (dict.ContainsKey ("report")) {Dictionary<string,System.Object> report = dict["report"] as Dictionary<string,System.Object>;
			SimReportListResponse.Parse(report,out data.report);}
	}
}

public class SimArenaDebrisRaidBattleResponse : CIResponse
{
	public SIM_ArenaBattle data;
	
	public SimArenaDebrisRaidBattleResponse(){
		res_code = 0;
		error = string.Empty;
	}
	
	public void Parse(Dictionary<string,System.Object> dict)
	{
		data = new SIM_ArenaBattle ();
		if (dict.ContainsKey ("report")) {Dictionary<string,System.Object> report = dict["report"] as Dictionary<string,System.Object>;
			SimReportListResponse.Parse(report,out data.report);}
	}
}

public class SimArenaExamBattleResponse : CIResponse
{
	public SIM_ArenaBattle data;
	
	public SimArenaExamBattleResponse(){
		res_code = 0;
		error = string.Empty;
	}
	
	public void Parse(Dictionary<string,System.Object> dict)
	{
		data = new SIM_ArenaBattle ();
		if (dict.ContainsKey ("report")) {Dictionary<string,System.Object> report = dict["report"] as Dictionary<string,System.Object>;
			SimReportListResponse.Parse(report,out data.report);}
	}
}
