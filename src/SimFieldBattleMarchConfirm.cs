/*
 * Sends a march confirmation request and reads back server time, unit index, distance, march time
 * and a stamina warning. It posts the same four fields as SimFieldBattleMarch, so one set of
 * arguments can feed both calls. Parse reads each field into the m_data object that
 * SimFieldBattleMarchConfirmResponse creates, tracking the current key in parsekey for error
 * messages.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Runtime.Serialization.Json;

/*
 *  Sim Field Battle March Confirm(進軍コマンド) API access implementation
 *  Request URL http://??/socialsv/BattleMarchConfirm.do
 *  Request Method POST
 *  Request Header Content-Type : application/json; charset=utf-8
 *  Request Data 
	type                行動タイプ (0 : 通常攻撃 1: 城攻撃 2: 応援)
	from_field_id       行動を開始するフィールドID
	unit_idx            行動に使用する部隊番号
	to_field_id         攻撃対象地点番号(-1 or 0:一件取得 1:複数件取得) 
 *  Response Data 
		[ { "res_code":0, "data":{"server_tm":<long>, "unit_idx":<int>, "distance_m100":<int>, "march_tm":<long>, "stamina_warn_msg":"string" } } ]
		[ { "res_code":1, "error_msg":"error string" } ]
        返却値
	server_tm           サーバ時刻
	unit_idx            行軍選択していた部隊番号
	distance_m100       距離
	march_tm            所要時間
	stamina_warn_msg    スタミナ注意文言
 */

public class SimFieldBattleMarchConfirm
{

    /// <summary>
    /// Static and shared; Parse sets it before every lookup.
    /// </summary>
    public static string parsekey = string.Empty;

    protected static string getURL()
    {
        string url_path = "BattleMarchConfirm.do";

        string url = ServerComWork.stBaseURL + url_path;
        return url;
    }

    protected static WWWForm getForm(int type, int from_field_id, int to_field_id, int unit_idx)
    {
        WWWForm dat = new WWWForm();

        dat.AddField("type", type.ToString());
        dat.AddField("from_field_id", from_field_id.ToString());
        dat.AddField("unit_idx", unit_idx.ToString());
        dat.AddField("to_field_id", to_field_id.ToString());

        return dat;
    }

    /// <summary>
    /// Argument order is type, from_field_id, to_field_id, unit_idx, matching getForm.
    /// </summary>
    public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int type, int from_field_id, int to_field_id, int unit_idx)
    {
        string url = getURL();
        WWWForm form = getForm(type, from_field_id, to_field_id, unit_idx);

        ServerWebRequest swre = new ServerWebRequest(url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimFieldBattleMarchConfirm, isTerminator);

        return swre;
    }

    public static void Parse(string jstr, SimFieldBattleMarchConfirmResponse resp)
    {
        try
        {
            ServerSimpleJSON j = new ServerSimpleJSON(jstr);
            Dictionary<string, object> dict = j.parse();
            // A non-zero result from CheckResultCode returns early, leaving m_data at its
            // defaults.
            if (ServerUtility.CheckResultCode(dict, resp) != 0)
                return;

            // server_tm and march_tm are read as 64-bit values, the other numbers as 32-bit.
            parsekey = "server_tm";
            resp.m_data.server_tm = System.Convert.ToInt64(dict[parsekey]);

            // Keys are read in this order, so when one fails the fields before it are already set.
            // A missing distance_m100, for example, leaves server_tm and unit_idx filled.
            parsekey = "unit_idx";
            resp.m_data.unit_idx = System.Convert.ToInt32(dict[parsekey]);

            parsekey = "distance_m100";
            resp.m_data.distance_m100 = System.Convert.ToInt32(dict[parsekey]);

            parsekey = "march_tm";
            resp.m_data.march_tm = System.Convert.ToInt64(dict[parsekey]);

            // Convert.ToString turns a null stamina_warn_msg into an empty string.
            parsekey = "stamina_warn_msg";
            resp.m_data.stamina_warn_msg = System.Convert.ToString(dict[parsekey]);
        }
        catch (Exception e)
        {
            // The error names the failing key after a colon; for example, it ends in ":march_tm".
            if (e != null)
                resp.error = e.Message + ":" + parsekey;
            else
                resp.error = null;
        }
    }
}

public class SimFieldBattleMarchConfirmResponse : CIResponse
{
    public SIM_FieldBattleMarchConfirm m_data;
    public SimFieldBattleMarchConfirmResponse()
    {
        res_code = 0;
        error = string.Empty;
        m_data = new SIM_FieldBattleMarchConfirm();
    }
}
