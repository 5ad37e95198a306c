/*
 * Requests the product list and reads the reply's cp and product ids into a Response. callDelegate
 * posts an empty form. Parse checks the result code first, then fills data, and records any
 * failure in resp.error.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Runtime.Serialization.Json;

/*
 *  Sim Cp Product List Apple API access implementation
 *  Request URL http://??/socialsv/CpProductListApple.do
 *  Request Method POST
 *  Request Header Content-Type : application/json; charset=utf-8
 *  Request Data NONE 
 *  Response Data 
		[ { "res_code":0, "data":{"cp":101, "product_list":[{"product_id":<String>}, ... {"product_id":<String>} ] } }
		[ { "res_code":1, "error_msg":"error string" } ]
 */
public class SimCpProductListApple
{

    public class Response : CIResponse
    {
        public SIM_CpProductList data;
        public Response()
        {
            data = new SIM_CpProductList();
        }
    }

    protected static string getURL()
    {
        string url = ServerComWork.stPrefixAuthURL + ServerComWork.stSimFqdn + "/socialsv/CpProductListApple.do";
        return url;
    }
    protected static WWWForm getForm()
    {
        WWWForm dat = new WWWForm();
        return dat;
    }

    public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate edlgt)
    {
        string url = getURL();
        WWWForm form = getForm();

        ServerWebRequest swre = new ServerWebRequest(url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimCpProductListApple, isTerminator, edlgt);

        return swre;
    }

    public static void Parse(string jstr, SimCpProductListApple.Response resp)
    {
        try
        {
            ServerSimpleJSON j = new ServerSimpleJSON(jstr);
            Dictionary<string, object> dict = j.parse();
            if (ServerUtility.CheckResultCode(dict, resp) != 0)
                return;

            // cp and product_list are required; a missing key throws and lands in the catch below.
            resp.data.cp = System.Convert.ToInt32(dict["cp"]);

            // product_list must be a list of dictionaries, each holding product_id. products keeps
            // their order, so two entries give a two-element array.
            List<object> a = dict["product_list"] as List<object>;
            int n = a.Count;
            resp.data.products = new string[n];
            // If an entry fails midway, cp is already set and products is only partly filled when
            // the error is recorded.
            for (int i = 0; i < n; ++i)
            {
                Dictionary<string, object> d = a[i] as Dictionary<string, object>;
                resp.data.products[i] = System.Convert.ToString(d["product_id"]);
            }
        }
        catch (Exception e)
        {
            // The exception message becomes resp.error; res_code is not changed here.
            if (e != null)
                resp.error = e.Message;
            else
                resp.error = null;
        }
    }
}
