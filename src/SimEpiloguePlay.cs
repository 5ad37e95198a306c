/*
 * Requests the epilogue data, optionally for a given season and world, and parses the returned
 * type, alliance name, leader names and member list into a Response. Parse records the key it is
 * reading in the static parsekey, so a failure message names the field that broke.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Runtime.Serialization.Json;


public class SimEpiloguePlay
{
    public class Response : CIResponse
    {
        public SIM_EpiloguePlay data;
        public Response()
        {
            data = new SIM_EpiloguePlay();
        }
    }

    /// <summary>
    /// Static and shared by every call; after a successful parse it still holds the last key read.
    /// </summary>
    public static string parsekey = string.Empty;

    protected static string getURL()
    {
        string url_path = "EpiloguePlay.do";

        string url = ServerComWork.stBaseURL + url_path;
        return url;
    }

    protected static WWWForm getForm(int season_id, int world_id)
    {
        WWWForm dat = new WWWForm();

        // Both fields are sent only when both ids are non-negative. Season 3 with world -1 sends
        // neither, giving an empty form.
        if (season_id >= 0 && world_id >= 0)
        {
            dat.AddField("season_id", season_id.ToString());
            dat.AddField("world_id", world_id.ToString());
        }

        return dat;
    }

    public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int season_id, int world_id)
    {
        string url = getURL();
        WWWForm form = getForm(season_id, world_id);

        ServerWebRequest swre = new ServerWebRequest(url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimEpiloguePlay, isTerminator);

        return swre;
    }

    public static void Parse(string jstr, SimEpiloguePlay.Response resp)
    {
        try
        {
            ServerSimpleJSON j = new ServerSimpleJSON(jstr);
            Dictionary<string, object> dict = j.parse();
            // A non-zero result from CheckResultCode returns before any field is read.
            if (ServerUtility.CheckResultCode(dict, resp) != 0)
                return;

            parsekey = "type";
            resp.data.type = System.Convert.ToInt32(dict[parsekey]);

            parsekey = "alliance_name";
            resp.data.alliance_name = System.Convert.ToString(dict[parsekey]);

            parsekey = "leader_name";
            resp.data.leader_name = System.Convert.ToString(dict[parsekey]);

            parsekey = "sub_leader_name";
            resp.data.sub_leader_name = System.Convert.ToString(dict[parsekey]);

            parsekey = "member_names";
            // member_names must be a list. Each element is converted to a string in order, and a
            // null element becomes an empty string.
            List<object> a = dict[parsekey] as List<object>;
            int n = a.Count;
            resp.data.member_names = new string[n];
            int i = 0;
            foreach (object d in a)
            {
                resp.data.member_names[i] = System.Convert.ToString(d);
                i++;
            }
        }
        catch (Exception e)
        {
            // The error reads as the exception message, then a colon, then the key; for example,
            // it ends in ":leader_name" when that key is missing.
            if (e != null)
                resp.error = e.Message + ":" + parsekey;
            else
                resp.error = null;
        }
    }
}
