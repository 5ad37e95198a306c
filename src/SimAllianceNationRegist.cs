/*
 * Builds the nation registration request for AllianceNationRegist.do. The nation is sent as a form
 * field only when it is zero or above.
 */
using UnityEngine;

/// <summary>
/// 国登録処理.
/// </summary>
public class SimAllianceNationRegist
{	
	#region delegate用関数
	/**
	* 国登録コールバック登録.
	*/
	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int nation)
	{
		string url = ServerComWork.stBaseURL + "AllianceNationRegist.do";
		WWWForm urlParams = new WWWForm();
		if (nation >= 0)
		{
			urlParams.AddField("nation", nation);
		}
		ServerWebRequest swr = new ServerWebRequest(url, urlParams, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimAllianceNationRegist, isTerminator);
		return swr;
	}
	#endregion
}
