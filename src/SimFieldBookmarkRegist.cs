/*
 * Registers a bookmark by posting field_id, slot and name, then parses the bookmark list the
 * server returns into the response's m_data. Unlike SimFieldBookmarkDelete, it does not touch the
 * camera; the list stays on the response.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Runtime.Serialization.Json;

/*
 *  Sim Field Bookmark Regist API access implementation
 *  Request URL http://??/socialsv/FieldBookmarkRegist.do
 *  Request Method POST
 *  Request Header Content-Type : application/json; charset=utf-8
 *  Request Data field_id, slot, name
 *  Response Data 
		[ { "res_code":0, "data":{...} } ]
		[ { "res_code":1, "error_msg":"error string" } ]
 */

public class SimFieldBookmarkRegist
{

    public static string parsekey = string.Empty;

    protected static string getURL()
    {
        string url_path = "FieldBookmarkRegist.do";

        string url = ServerComWork.stBaseURL + url_path;
        return url;
    }

    /// <summary>
    /// field_id and slot are sent as decimal strings, and name is posted as given.
    /// </summary>
    protected static WWWForm getForm(int field_id, int slot, string name)
    {
        WWWForm dat = new WWWForm();

        dat.AddField("field_id", field_id.ToString());
        dat.AddField("slot", slot.ToString());
        dat.AddField("name", name);

        return dat;
    }

    public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int field_id, int slot, string name)
    {
        string url = getURL();
        WWWForm form = getForm(field_id, slot, name);

        ServerWebRequest swre = new ServerWebRequest(url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimFieldBookmarkRegist, isTerminator);

        return swre;
    }

    public static void Parse(string jstr, SimFieldBookmarkRegistResponse resp)
    {
        try
        {
            ServerSimpleJSON j = new ServerSimpleJSON(jstr);
            Dictionary<string, object> dict = j.parse();
            // A non-zero result from CheckResultCode returns before any bookmark is read, leaving
            // m_data.bookmarks as it was.
            if (ServerUtility.CheckResultCode(dict, resp) != 0)
                return;

            // Parse_SIM_Bookmarks reads from the whole reply dictionary and writes straight into
            // m_data.bookmarks, which exists because the response constructor created m_data.
            ServerUtility.Parse_SIM_Bookmarks(dict, out resp.m_data.bookmarks);
        }
        catch (Exception e)
        {
            // Any exception ends parsing and its message goes into resp.error; res_code is not
            // changed here.
            if (e != null)
                resp.error = e.Message + ":" + parsekey;
            else
                resp.error = null;
        }
    }
}

/// <summary>
/// Starts at res_code 0 and an empty error, with m_data created so Parse can write into it.
/// </summary>
public class SimFieldBookmarkRegistResponse : CIResponse
{
    public SIM_Field_BookmarkRegist m_data;
    public SimFieldBookmarkRegistResponse()
    {
        res_code = 0;
        error = string.Empty;
        m_data = new SIM_Field_BookmarkRegist();
    }
}
