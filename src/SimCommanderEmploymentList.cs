// SimCommanderEmploymentList.cs
using System.Collections.Generic;
using UnityEngine;

//  コマンダー雇用　コマンダー　リスト
public class SimCommanderEmploymentList
{

    /// <summary>
    /// Builds the request for the hireable-commander list; the form carries no fields.
    /// </summary>
    public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt)
    {
        string url = ServerComWork.stBaseURL + "CommanderEmploymentList.do";
        WWWForm form = new WWWForm();
        
        ServerWebRequest swre = new ServerWebRequest(url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimCommanderEmploymentList, isTerminator, null, false);

        return swre;
    }
}


/// <summary>
/// One hireable commander. Unlike SIM_CommanderEmploy, it carries flag_id instead of price and the
/// two warning flags; flag_id is the same name that SimCommanderEmploymentExec.callDelegate posts.
/// </summary>
public class SIM_CommanderEmployment
{
    public SIM_Commander commander;
    public int n_id;
    public int level;
    public int flag_id;
}


public class SIM_CommanderEmploymentList
{
    public SIM_CommanderEmployment[] commanders;
    public int remain_num;
    public string confirm_msg;
}


public class SimCommanderEmploymentListResponse : CIResponse
{
    public SIM_CommanderEmploymentList data;

    public SimCommanderEmploymentListResponse()
    {
        res_code = 0;
        error = string.Empty;
    }

    /// <summary>
    /// Fills one entry: commander details come via ServerUtility.Parse_SIM_Commander, then n_id,
    /// level and flag_id each default to 0 when missing.
    /// </summary>
    public void Parse(Dictionary<string, object> dict, out SIM_CommanderEmployment commander)
    {
        commander = new SIM_CommanderEmployment();
        ServerUtility.Parse_SIM_Commander(dict, out commander.commander);
        commander.n_id = dict.ContainsKey("n_id") ? System.Convert.ToInt32(dict["n_id"]) : 0;
        commander.level = dict.ContainsKey("level") ? System.Convert.ToInt32(dict["level"]) : 0;
        commander.flag_id = dict.ContainsKey("flag_id") ? System.Convert.ToInt32(dict["flag_id"]) : 0;
    }

    /// <summary>
    /// Replaces data on every call. remain_num, confirm_msg and commanders are required keys, and a
    /// missing one throws.
    /// </summary>
    public void Parse(Dictionary<string, object> dict)
    {
        data = new SIM_CommanderEmploymentList();

        data.remain_num = System.Convert.ToInt32(dict["remain_num"]);
        // Convert.ToString turns a null confirm_msg into an empty string rather than null.
        data.confirm_msg = System.Convert.ToString(dict["confirm_msg"]);

        // The array matches the list's length and order, and each element must be a dictionary;
        // for example, three entries fill commanders[0] to commanders[2].
        List<object> commanders = dict["commanders"] as List<object>;
        int list_num = commanders.Count;
        data.commanders = new SIM_CommanderEmployment[list_num];
        for (int i = 0; i < list_num; i++)
        {
            Dictionary<string, object> commander_dict = commanders[i] as Dictionary<string, object>;
            Parse(commander_dict, out data.commanders[i]);
        }
    }
}
