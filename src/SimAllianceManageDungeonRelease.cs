/*
 * Posts one dungeon_id to AllianceManageDungeonRelease.do. Parse ignores the reply and returns
 * true, so only the inherited res_code and error fields carry an outcome.
 */
using System.Collections.Generic;
using UnityEngine;

//------------------------------------------------------------------------------
/// <summary>
/// 盟主同盟管理　伏兵操作
/// </summary>
//------------------------------------------------------------------------------
public class SimAllianceManageDungeonRelease
{
	/// <summary>
	/// dungeon_id is the only form field and is sent unchecked.
	/// </summary>
	public static ServerWebRequest callDelegate(
		bool isTerminator,
		ServerWebRequest.ResponseDelegate dlgt,
		int dungeon_id)
	{
		string url = ServerComWork.stBaseURL + "AllianceManageDungeonRelease.do";
		// リクエストデータ.
		WWWForm dat = new WWWForm();
		dat.AddField("dungeon_id", dungeon_id);

		// リクエスト送信.
		ServerWebRequest swr = new ServerWebRequest(
			url,
			dat,
			ServerComWork.hsHeader,
			dlgt,
			ServerConst.RESPONSE_TYPE.SimAllianceManageDungeonRelease,
			isTerminator,
			null,		// ErrorDelegate.
			false);		// リトライ許可.

		return swr;
	}
}

//------------------------------------------------------------------------------
/// <summary>
/// 盟主同盟管理　伏兵操作
/// </summary>
//------------------------------------------------------------------------------
public class SimAllianceManageDungeonReleaseResponse : CIResponse
{
	public SimAllianceManageDungeonReleaseResponse()
	{
		res_code = 0;
		error = string.Empty;
	}
	//--------------------------------------------------------------------------
	/// <summary>
	/// パース
	/// </summary>
	//--------------------------------------------------------------------------
	public bool Parse(Dictionary<string, object> dict)
	{
		// Always returns true, because dict is not read.
		return true;
	}
}
