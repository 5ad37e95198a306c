/*
 * Builds a request for product details, passing the ids in the query string with an empty form.
 */
using UnityEngine;
using System.Runtime.Serialization.Json;

public class SimCpGetProductListDetailAndroid
{

    public class Response : CIResponse
    {
        public SIM_CpProductList data;
        public Response()
        {
            data = new SIM_CpProductList();
        }
    }

    /// <summary>
    /// ids is concatenated as given with no escaping, so it must already be valid inside a URL.
    /// </summary>
    protected static string getURL(string ids)
    {
        string url = ServerComWork.stPrefixAuthURL + ServerComWork.stSimFqdn + "/socialsv//andrpod/iap/GetItemDetailTStore.do?entitlement_ids="+ids;
        return url;
    }
    protected static WWWForm getForm()
    {
        WWWForm dat = new WWWForm();
        return dat;
    }

    public static ServerWebRequest callDelegate(string ids, bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate edlgt)
    {
        string url = getURL(ids);
        WWWForm form = getForm();

        // The request is tagged with the SimCpProductListApple response type, the same one the
        // product list call uses.
        ServerWebRequest swre = new ServerWebRequest(url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimCpProductListApple, isTerminator, edlgt);

        return swre;
    }
}
