/*
 * Performs the base player login. getURL and getForm build the request, and call or callDelegate
 * wrap it in a ServerWebRequest whose reply goes to a named method on a MonoBehaviour or to
 * delegates. close then turns the finished request into a BasePlayerLoginResponse. On success
 * Parse copies login timing and counters into the response, then loads master data and flags into
 * the static state of AppGlobal and AppSocial, so a successful login changes global state beyond
 * the returned object.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class BasePlayerLogin
{
    protected static string getURL()
    {
        // Unlike the requests built on stBaseURL, this URL is assembled from the auth prefix and
        // the sim host name, so it depends on stSimFqdn having been set before the call.
        string url = ServerComWork.stPrefixAuthURL + ServerComWork.stSimFqdn + "/socialsv/Login.do";
        return url;
    }

    protected static WWWForm getForm()
    {
        WWWForm form = new WWWForm();
        form.AddField("user_id", ServerComWork.userID.ToString());
        form.AddField("language", (int)ServerComWork.UserPrefs.GetLanguage());
		form.AddField("device_type", ServerComWork.UserPrefs.GetDeviceType());
		string token = ServerComWork.UserPrefs.GetUUID();
		// The uuid field is sent only when the stored UUID is non-empty; otherwise the form
		// carries just user_id, language and device_type.
		if (token == string.Empty) {

		} else {
			form.AddField("uuid", token);
		}
		return form;
    }

    public static ServerWebRequest call(bool isTerminator, MonoBehaviour cb_script, string ivk_mthd)
    {
        string url = getURL();
        WWWForm form = getForm();

        ServerWebRequest sw_req = new ServerWebRequest(url, form, ServerComWork.hsHeader,
                                                     cb_script, ivk_mthd, ServerConst.RESPONSE_TYPE.BasePlayerLogin,
                                                     isTerminator: isTerminator);
        return sw_req;
    }

    public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate edlgt)
    {
        string url = getURL();

        WWWForm form = getForm();
     
        ServerWebRequest sw_req = new ServerWebRequest(url, form, ServerComWork.hsHeader,
                                                     dlgt, ServerConst.RESPONSE_TYPE.BasePlayerLogin,
                                                     isTerminator: isTerminator, edlgt: edlgt);
        return sw_req;
    }

    /// <summary>
    /// A missing key or failed conversion throws and is caught below, so fields and globals
    /// assigned before the failing step stay updated while later ones are skipped.
    /// </summary>
    public static void Parse(string jstr, BasePlayerLoginResponse resp)
    {
        string cur_prs_key = string.Empty;
        try
        {
            ServerSimpleJSON decoder = new ServerSimpleJSON(jstr, true);
            Dictionary<string, object> dic = decoder.parse();

            cur_prs_key = "res_code";
            var res_code = System.Convert.ToInt32(dic[cur_prs_key]);
            resp.res_code = res_code;
            // A non-zero res_code ends parsing after storing the prepared error text, leaving
            // m_loginInfo and all globals untouched.
            if (res_code != 0) {
                cur_prs_key = "error_msg";
                string error_msg = System.Convert.ToString(dic[cur_prs_key]);
                resp.error = ServerUtility.PrepareErrorMessage(error_msg);
                return;
            }

            // dp_base
            cur_prs_key = "dp_base";
            resp.m_loginInfo.dp_base = Convert.ToInt32(dic[cur_prs_key]);
            // dp_friend
            cur_prs_key = "dp_friend";
            resp.m_loginInfo.dp_friend = Convert.ToInt32(dic[cur_prs_key]);
            // dp_ghost
            cur_prs_key = "dp_ghost";
            resp.m_loginInfo.dp_ghost = Convert.ToInt32(dic[cur_prs_key]);
			// start_seq
			cur_prs_key = "start_seq";
			resp.m_loginInfo.start_seq = Convert.ToInt32(dic[cur_prs_key]);
            // game_tm_sec
            cur_prs_key = "game_tm_sec";
            resp.m_loginInfo.game_tm_sec = Convert.ToInt64(dic[cur_prs_key]);
            // real_tm_msec
            cur_prs_key = "real_tm_msec";
            resp.m_loginInfo.real_tm_msec = Convert.ToInt64(dic[cur_prs_key]);
            // daily_login_num
            cur_prs_key = "daily_login_num";
            resp.m_loginInfo.daily_login_num = Convert.ToInt32(dic[cur_prs_key]);

            // Each call receives the whole decoded dictionary; they run only after the login info
            // above parsed without throwing.
            AppGlobal.ParseShopItemPrice(dic);
            AppGlobal.ParseMonsterDataBase(dic);
            AppGlobal.ParseCommanderDataBase(dic);
            AppGlobal.ParseOfficerDataBase(dic);
            AppGlobal.ParseMonsterSkillDataBase(dic);
            AppGlobal.ParseCommanderCommandDataBase(dic);
            AppGlobal.ParseOfficerEffectDataBase(dic);
            AppGlobal.ParseNationDataBase(dic);
            AppGlobal.ParseCityTileLevelDataBase(dic);
            AppGlobal.ParseCityTileTypeDataBase(dic);
            AppGlobal.ParseCityLeaveGetItem(dic);
            AppGlobal.ParseCityArea(dic);
			AppGlobal.ParseSpecialTicket(dic);
			AppGlobal.ParseTreasureData(dic);
			AppSocial.ParseAwards(dic);

            // field_material
            cur_prs_key = "field_material";
            // field_material is a list of rows, each a positional list read as [typeID, wood,
            // stone, iron]; e.g. [3, 10, 5, 0] gives typeID 3 with 10 wood, 5 stone and no iron.
            List<object> field_material_list = dic[cur_prs_key] as List<object>;

            SIM_FieldMaterial material = new SIM_FieldMaterial();
            material.array = new SIM_FieldMaterial.Item[field_material_list.Count];
            for (int i = 0; i < field_material_list.Count; ++i)
            {
                material.array[i] = new SIM_FieldMaterial.Item();
                SIM_FieldMaterial.Item it = material.array[i];
                List<object> obj_list = field_material_list[i] as List<object>;
                it.typeID = System.Convert.ToInt32(obj_list[0]);
                it.wood   = System.Convert.ToInt32(obj_list[1]);
                it.stone  = System.Convert.ToInt32(obj_list[2]);
                it.iron   = System.Convert.ToInt32(obj_list[3]);
            }
            AppGlobal.SetFieldMaterial(material);

			cur_prs_key = "act_err_msg";
			List<System.Object> act_err_msg = dic[cur_prs_key] as List<System.Object>;
			// The message table is replaced, not merged: its length is the number of act_err_msg
			// entries, each an object with id and msg.
			AppGlobal.m_act_err_msg = new AppGlobal.ActErrMsg[act_err_msg.Count];
			if (AppGlobal.m_act_err_msg != null)
			{
				for (int i = 0; i < act_err_msg.Count; i++)
				{
					Dictionary<string, System.Object> obj = act_err_msg[i] as Dictionary<string, System.Object>;
					AppGlobal.m_act_err_msg[i] = new AppGlobal.ActErrMsg();
					AppGlobal.m_act_err_msg[i].id = Convert.ToInt32(obj["id"]);
					AppGlobal.m_act_err_msg[i].msg = Convert.ToString(obj["msg"]);
				}
			}

			AppGlobal.m_is_arena_open = Convert.ToInt32(dic["is_arena_open"]);
			AppGlobal.m_preparation_mode = Convert.ToInt32(dic["preparation_mode"]);
			AppGlobal.IsEpiloguePlay = Convert.ToInt32(dic["is_epilogue"]);

			AppGlobal.m_is_sadako = Convert.ToInt32(dic["is_sadako"]);
			AppGlobal.m_is_report_filter = Convert.ToInt32(dic["is_report_filter"]);

        }
        catch (Exception e)
        {
            Debug.LogWarning("Exception=" + e);
            // Only the exception message is kept in resp.error; res_code keeps whatever value was
            // set before the throw.
            resp.error = e != null ? e.Message : null;
            return;
        }
    }

    public static BasePlayerLoginResponse close(ServerWebRequest req)
    {
        BasePlayerLoginResponse resp = new BasePlayerLoginResponse();

        // Parse runs only for a completed request without a transport error; otherwise the
        // request's error is copied and res_code stays 0 from the constructor.
        if (req.isDone && req.error == null) {

            Parse(req.stReturn, resp);

        } else {
            resp.error = req.error;
        }

        return resp;
    }
}
