/*
 * Starts a purchase for one entitlement by sending its id in the query string of a request with an
 * empty form.
 */
using UnityEngine;
using System.Runtime.Serialization.Json;

public class SimCpStartPurchase
{

    public class Response : CIResponse
    {
        public SIM_CpProductList data;
        public Response()
        {
            data = new SIM_CpProductList();
        }
    }

    protected static string getURL(string id)
    {
        string url_path = "/andrpod/iap/StartPurchase.do";
        // id is appended without escaping, so it must already be URL-safe.
        string url = ServerComWork.stPrefixAuthURL + ServerComWork.stSimFqdn + "/socialsv/" + url_path + "?entitlement_id=" + id;
        return url;
    }
    protected static WWWForm getForm()
    {
        WWWForm dat = new WWWForm();
        return dat;
    }

    public static ServerWebRequest callDelegate(string id, bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate edlgt)
    {

        string url = getURL(id);
        // Logs the full request URL, including the entitlement id, to the Unity console.
        Debug.Log("request url:" + url);
        WWWForm form = getForm();

        // Shares the SimCpProductListApple response type.
        ServerWebRequest swre = new ServerWebRequest(url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimCpProductListApple, isTerminator, edlgt);

        return swre;
    }
}
