/*
 * Submits a store purchase receipt to the server and reads back the resulting cp value. Both
 * request builders share getForm, which posts transaction_id and the base64-encoded receipt. The
 * pool variant reuses that form, adds kc_id and password, and targets a different endpoint and
 * response type. Parse fills a Response whose data object is created up front, and it reports
 * failures through the error field instead of throwing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Runtime.Serialization.Json;

/*
 *  Sim Cp Buy Apple API access implementation
 *  Request URL http://??/socialsv/CpBuyApple.do
 *  Request Method POST
 *  Request Header Content-Type : application/json; charset=utf-8
 *  Request Data transaction_id, receipt-data
 *  Response Data 
		[ { "res_code":0, "data":{"cp":<int>} } ]
		[ { "res_code":1, "error_msg":"error string" } ]
 */
public class SimCpBuyApple
{

    /// <summary>
    /// data is created in the constructor so Parse can assign cp without a null check.
    /// </summary>
    public class Response : CIResponse
    {
        public SIM_CpBuyApple data;
        public Response()
        {
            data = new SIM_CpBuyApple();
        }
    }

    protected static string getURL()
    {
        string url = ServerComWork.stPrefixAuthURL + ServerComWork.stSimFqdn + "/socialsv/CpBuyApple.do";
        return url;
    }

    protected static string getURLPool()
    {
        string url = ServerComWork.stPrefixAuthURL + ServerComWork.stSimFqdn + "/socialsv/common/CpPoolAddApple.do";
        return url;
    }

    protected static WWWForm getForm(string tid, byte[] rdata)
    {
        WWWForm dat = new WWWForm();
        dat.AddField("transaction_id", tid);
        // Receipt bytes are sent as base64 text, where every 3 bytes become 4 characters; a
        // 100-byte receipt becomes 136 characters.
        string enc_rdata = System.Convert.ToBase64String(rdata);
        dat.AddField("receipt-data", enc_rdata);
        return dat;
    }

    protected static WWWForm getFormPool(string tid, byte[] rdata, string kcid, string pwd)
    {
        WWWForm dat = getForm(tid, rdata);
        dat.AddField("kc_id", kcid);
        dat.AddField("password", pwd);
        return dat;
    }

    public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate edlgt, string tid, byte[] rdata)
    {
        string url = getURL();
        WWWForm form = getForm(tid, rdata);

        ServerWebRequest swre = new ServerWebRequest(url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimCpBuyApple, isTerminator, edlgt);

        return swre;
    }

    /// <summary>
    /// Same as callDelegate, but posts to the pool endpoint with kc_id and password added and uses
    /// the SimCpPoolAddApple response type.
    /// </summary>
    public static ServerWebRequest callDelegatePool(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate edlgt, string tid, byte[] rdata, string kcid, string pwd)
    {
        string url = getURLPool();
        WWWForm form = getFormPool(tid, rdata, kcid, pwd);

        ServerWebRequest swre = new ServerWebRequest(url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimCpPoolAddApple, isTerminator, edlgt);

        return swre;
    }

    public static void Parse(string jstr, SimCpBuyApple.Response resp)
    {
        try
        {
            ServerSimpleJSON j = new ServerSimpleJSON(jstr);
            Dictionary<string, object> dict = j.parse();
            // A non-zero result from ServerUtility.CheckResultCode ends parsing early, leaving
            // data.cp at its default.
            if (ServerUtility.CheckResultCode(dict, resp) != 0)
                return;

            object o;
            // cp is optional; when the key is absent the existing value stays.
            if (dict.TryGetValue("cp", out o))
            {
                int cp = System.Convert.ToInt32(o);
                resp.data.cp = cp;
            }
        }
        catch (Exception e)
        {
            // Any parse or conversion exception is caught and its message stored in resp.error.
            if (e != null)
                resp.error = e.Message;
            else
                resp.error = null;
        }
    }
}
