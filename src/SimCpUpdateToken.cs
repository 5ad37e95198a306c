/*
 * Sends a token to the server as the argument of an update_token command in the query string, with
 * an empty form.
 */
using UnityEngine;
using System.Runtime.Serialization.Json;

public class SimCpUpdateToken
{

    public class Response : CIResponse
    {
        public SIM_CpBuyApple data;
        public Response()
        {
            data = new SIM_CpBuyApple();
        }
    }

    protected static string getURL(string token)
    {
        // token is concatenated unescaped, so characters such as & or + would alter the query;
        // callers must pass URL-safe text.
        string url = ServerComWork.stPrefixAuthURL + ServerComWork.stSimFqdn + "/socialsv//andrpod/iap/Get360OAuthInfo.do?command=update_token&token=" +token;
        return url;
    }
    protected static WWWForm getForm()
    {
        WWWForm dat = new WWWForm();
        return dat;
    }

    public static ServerWebRequest callDelegate(string token, bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate edlgt)
    {
        string url = getURL(token);
        WWWForm form = getForm();

        // Tagged with the SimCpProductListApple response type.
        ServerWebRequest swre = new ServerWebRequest(url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimCpProductListApple, isTerminator, edlgt);

        return swre;
    }
}
