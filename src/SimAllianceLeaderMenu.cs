/*
 * Posts an empty form to AllianceLeaderMenu.do and returns the request, tagged with the
 * SimAllianceLeaderMenu response type.
 */
using UnityEngine;

//------------------------------------------------------------------------------
/// <summary>
/// 盟主同盟管理　盟主譲渡メニュー
/// </summary>
//------------------------------------------------------------------------------
public class SimAllianceLeaderMenu
{
	public static ServerWebRequest callDelegate(
		bool isTerminator,
		ServerWebRequest.ResponseDelegate dlgt)
	{
		string url = ServerComWork.stBaseURL + "AllianceLeaderMenu.do";
		// リクエストデータ.
		WWWForm dat = new WWWForm();

		// リクエスト送信.
		ServerWebRequest swr = new ServerWebRequest(
			url,
			dat,
			ServerComWork.hsHeader,
			dlgt,
			ServerConst.RESPONSE_TYPE.SimAllianceLeaderMenu,
			isTerminator,
			null,		// ErrorDelegate.
			false);		// リトライ許可.

		return swr;
	}
}
