/*
 * Sends the march order for a unit and reads back the reload_time the server returns. callDelegate
 * passes type, the source and target field ids and the unit index through getForm as decimal
 * strings. Parse fills the m_data object that SimFieldBattleMarchResponse creates in its
 * constructor.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Runtime.Serialization.Json;

/*
 *  Sim Field Battle March API access implementation
 *  Request URL http://??/socialsv/BattleMarch.do
 *  Request Method POST
 *  Request Header Content-Type : application/json; charset=utf-8
 *  Request Data 
	type                行動タイプ (0 : 通常攻撃 1: 城攻撃 2: 応援 3:斥候)
	from_field_id       行動を開始するフィールドID
	unit_idx            行動に使用する部隊番号
	to_field_id         攻撃対象地点番号(-1 or 0:一件取得 1:複数件取得) 
 *  Response Data 
		[ { "res_code":0, "data":{"reload_time":<int>} } ]
		[ { "res_code":1, "error_msg":"error string" } ]
 */

public class SimFieldBattleMarch
{

    /// <summary>
    /// Records the key being read so an exception message can name it. It is static, so it is
    /// shared across calls.
    /// </summary>
    public static string parsekey = string.Empty;

    protected static string getURL()
    {
        string url_path = "BattleMarch.do";

        string url = ServerComWork.stBaseURL + url_path;
        return url;
    }

    /// <summary>
    /// Takes to_field_id before unit_idx, the same order as callDelegate, though the form lists
    /// unit_idx first. Swapping these two int arguments would compile without complaint.
    /// </summary>
    protected static WWWForm getForm(int type, int from_field_id, int to_field_id, int unit_idx)
    {
        WWWForm dat = new WWWForm();

        dat.AddField("type", type.ToString());
        dat.AddField("from_field_id", from_field_id.ToString());
        dat.AddField("unit_idx", unit_idx.ToString());
        dat.AddField("to_field_id", to_field_id.ToString());

        return dat;
    }

    public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int type, int from_field_id, int to_field_id, int unit_idx)
    {
        string url = getURL();
        WWWForm form = getForm(type, from_field_id, to_field_id, unit_idx);

        ServerWebRequest swre = new ServerWebRequest(url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimFieldBattleMarch, isTerminator);

        return swre;
    }

    public static void Parse(string jstr, SimFieldBattleMarchResponse resp)
    {
        try
        {
            ServerSimpleJSON j = new ServerSimpleJSON(jstr);
            Dictionary<string, object> dict = j.parse();
            // A non-zero result from CheckResultCode stops parsing and leaves m_data.reload_time
            // unchanged.
            if (ServerUtility.CheckResultCode(dict, resp) != 0)
                return;

            parsekey = "reload_time";
            resp.m_data.reload_time = System.Convert.ToInt32(dict[parsekey]);
        }
        catch (Exception e)
        {
            // The message gets a colon and the key appended; for example, it ends in
            // ":reload_time" when that key is missing.
            if (e != null)
                resp.error = e.Message + ":" + parsekey;
            else
                resp.error = null;
        }
    }
}

/// <summary>
/// Starts at res_code 0 and an empty error, with m_data ready for Parse to write into.
/// </summary>
public class SimFieldBattleMarchResponse : CIResponse
{
    public SIM_FieldBattleMarch m_data;
    public SimFieldBattleMarchResponse()
    {
        res_code = 0;
        error = string.Empty;
        m_data = new SIM_FieldBattleMarch();
    }
}
