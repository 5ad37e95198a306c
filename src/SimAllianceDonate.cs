/*
 * Builds the call that donates wood, stone and iron to the alliance through AllianceDonation.do
 * and reads the reply's resource data. SimAllianceDonateResponse.Parse returns false for a null
 * dictionary. Otherwise it takes the "resource" entry and hands it to
 * ServerUtility.Parse_SIM_ResourceData, which fills m_data.
 */
using UnityEngine;
using System.Collections.Generic;

public class SimAllianceDonate
{
    public SimAllianceDonate()
    {
     
    }

    /** コールバックとエラー時の中断可否を持つスレッドリクエスト作成 */
    public static ServerWebRequest
        callDelegate(
            bool                            isTerminator,
            ServerWebRequest.ResponseDelegate   dlgt,
            int wood,
            int stone,
            int iron
        )
    {
        string              url = ServerComWork.stBaseURL + "AllianceDonation.do";

        WWWForm             form = new WWWForm();
        // The three amounts are sent as separate fields, and a zero amount is still sent.
        form.AddField("wood", wood);
        form.AddField("stone", stone);
        form.AddField("iron", iron);

        ServerWebRequest    req = new ServerWebRequest(
                                        url,
                                        form,
                                        ServerComWork.hsHeader,
                                        dlgt,
                                        ServerConst.RESPONSE_TYPE.SimAllianceDonate,
                                        isTerminator
                                    );

        return              req;
    }
}

public class SimAllianceDonateResponse : CIResponse
{
    //----
    //---- データ受け取りデータ構造定義
    //----
    public  SimAllianceDonateResponse()
    {
        res_code    = 0;
        error       = string.Empty;
    }

    //----
    //---- dict>-->data
    //----
    /** WebAPIから来たレスポンスを解析 */
    public bool
    Parse(
         Dictionary<string, object>  dict
    )
    {
		if (dict == null) { return false; }
		// A missing "resource" key throws KeyNotFoundException; an entry of another type becomes
		// null before reaching Parse_SIM_ResourceData.
		Dictionary<string, object> resource_dict = dict["resource"] as Dictionary<string, object>;
		ServerUtility.Parse_SIM_ResourceData(resource_dict, out m_data);

        return                  true;
    }

	/// <summary>
	/// Stays null when Parse returns false on a null dictionary.
	/// </summary>
	public SIM_ResourceData m_data;

}
