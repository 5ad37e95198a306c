// SimCommanderEmploymentExec.cs
using System.Collections.Generic;
using UnityEngine;

//  コマンダー雇用の実行
//  command_idは必要ない、flag_idで市の場所を特定できるので
//  必要なパラメータは　flag_id
public class SimCommanderEmploymentExec
{

    /// <summary>
    /// Builds the request that hires a commander, posting only flag_id to
    /// CommanderEmploymentExec.do. The request is tagged with the SimCommanderEmploymentExec
    /// response type.
    /// </summary>
    public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int flag_id)
    {
        string url = ServerComWork.stBaseURL + "CommanderEmploymentExec.do";
        WWWForm form = new WWWForm();
        form.AddField("flag_id", flag_id);

        ServerWebRequest swre = new ServerWebRequest(url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimCommanderEmploymentExec, isTerminator, null, false);

        return swre;
    }
}


public class SimCommanderEmploymentExecResponse : CIResponse
{
    public SimCommanderEmploymentExecResponse()
    {
        res_code = 0;
        error = string.Empty;
    }

    /// <summary>
    /// Reads nothing from the reply, so res_code and error keep the constructor's 0 and empty
    /// string.
    /// </summary>
    public void Parse(Dictionary<string, object> dict)
    {
    }
}
