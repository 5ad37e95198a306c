/*
 * Builds the nation list request for AllianceNationList.do. The region is sent as a form field
 * only when it is zero or above.
 */
using UnityEngine;

/// <summary>
/// 国一覧取得処理.
/// </summary>
public class SimAllianceNationList {

	#region delegate用関数
	/**
	* 国一覧取得コールバック登録.
	*/
	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int region)
	{
		string url = ServerComWork.stBaseURL + "AllianceNationList.do";
		WWWForm urlParams = new WWWForm();
		if (region >= 0)
		{
			urlParams.AddField("region", region);
		}
		ServerWebRequest swr = new ServerWebRequest(url, urlParams, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimAllianceNationList, isTerminator);
		return swr;
	}
	#endregion
}
