/*
 * Four static prefetch holders, each with the same contract. Call starts a request with a
 * caller-supplied response delegate and takes its parameters from ProfileContextScript's static
 * fields. Parse builds a fresh request object from the parsed dictionary and stores it in
 * s_Result. Error stores an object carrying only a res_code and the generic unknown-error message.
 * Each class has a single static s_Result slot, so every Parse or Error replaces the previous
 * result. Reset sets the slot back to null.
 */
using UnityEngine;
using System.Collections.Generic;

public static class CProfileTopPrefetch
{
	/// <summary>
	/// Holds the latest parse or error result until Reset or the next Parse or Error replaces it.
	/// </summary>
	public static ProfileNS.CNetUserProfileRequest	s_Result = null;

	/// 解放するだけ.
	public static void Reset()
	{
		s_Result = null;
	}

	/// 通信実行（受け入れてもらうだけ）.
	public static ServerWebRequest Call( ServerWebRequest.ResponseDelegate RecvWebResponseRoot )
	{
		// ユーザーIDを取得する.
		AppGlobal.RecvUserIDForProfile(ref ProfileContextScript.s_UserID);
		if( ProfileContextScript.s_UserID == -1 )
		{
			// 保持していないので、取って格納する.
			AppGlobal.SetUserIDForProfile(ServerComWork.userID);
			// After storing ServerComWork.userID, the ID is re-read, so s_UserID always comes from
			// AppGlobal's copy.
			AppGlobal.RecvUserIDForProfile(ref ProfileContextScript.s_UserID);
		}
		return ProfileNS.CNetUserProfileRequest.callDelegate( true, RecvWebResponseRoot, ProfileContextScript.s_UserID );
	}

	/// パース（解析した結果をストアするだけ）.
	public static CIResponse Parse( Dictionary<string, object> dict )
	{
		// A new object is made on every Parse rather than reusing s_Result, so a reference taken
		// from an earlier result is not changed.
		s_Result = new ProfileNS.CNetUserProfileRequest();

		s_Result.Parse( dict );

		return s_Result.GetCIResponse();
	}

	/// エラー通知（エラー発生を通知するだけ）.
	public static void Error(ServerConst.RESPONSE_TYPE type, bool isFatal)
	{
		s_Result = new ProfileNS.CNetUserProfileRequest();
		// Fatal errors give -1 and non-fatal errors give 1, so callers can tell them apart from
		// success, which is 0.
		s_Result.res_code = ( isFatal ) ? -1 : 1;
		s_Result.error = ServerConst.GetUnknownErrorMessage();		// TEXT:不明なエラーが発生しました。
	}
}

//-------------------------------------------------------------------------------------------
// 履歴冊子取得.
//-------------------------------------------------------------------------------------------
public static class CProfileHistoryPrefetch
{
	public static ProfileNS.CNetHistoryBookDetailRequest	s_Result = null;

	/// 解放するだけ.
	public static void Reset()
	{
		s_Result = null;
	}

	/// 通信実行（受け入れてもらうだけ）.
	public static ServerWebRequest Call( ServerWebRequest.ResponseDelegate RecvWebResponseRoot )
	{
		// Uses the world and season IDs from ProfileContextScript, so these must be set before
		// Call.
		return SimHistoryBookDetail.callDelegate( true, RecvWebResponseRoot, ProfileContextScript.s_WorldID, ProfileContextScript.s_SeasonID );
	}

	/// パース（解析した結果をストアするだけ）.
	public static CIResponse Parse( Dictionary<string, object> dict )
	{
		s_Result = new ProfileNS.CNetHistoryBookDetailRequest();

		s_Result.Parse( dict );

		return s_Result.GetCIResponse();
	}

	/// エラー通知（エラー発生を通知するだけ）.
	public static void Error(ServerConst.RESPONSE_TYPE type, bool isFatal)
	{
		s_Result = new ProfileNS.CNetHistoryBookDetailRequest();

		s_Result.res_code = ( isFatal ) ? -1 : 1;
		s_Result.error    = ServerConst.GetUnknownErrorMessage();		// TEXT:不明なエラーが発生しました。
	}
}

//-------------------------------------------------------------------------------------------
// ユーザ装備Item.
//-------------------------------------------------------------------------------------------
public static class CProfileItemPrefetch
{
	public static ProfileNS.CNetUserProfileItemRequest	s_Result = null;

	/// 解放するだけ.
	public static void Reset()
	{
		s_Result = null;
	}

	/// 通信実行（受け入れてもらうだけ）.
	public static ServerWebRequest Call( ServerWebRequest.ResponseDelegate RecvWebResponseRoot )
	{
		// showFlag is 0 when the viewed profile is the player's own and 1 for another user.
		int showFlag = 0;
		if(ProfileContextScript.IsShowMyProfile())
		{
			showFlag = 0;
		}
		else
		{
			showFlag = 1;
		}

		return SimUserProfileItem.callDelegate( true, RecvWebResponseRoot, ProfileContextScript.s_UserID , showFlag);
	}

	/// パース（解析した結果をストアするだけ）.
	public static CIResponse Parse( Dictionary<string, object> dict )
	{
		s_Result = new ProfileNS.CNetUserProfileItemRequest();

		s_Result.Parse( dict );

		return s_Result.GetCIResponse();
	}

	/// エラー通知（エラー発生を通知するだけ）.
	public static void Error(ServerConst.RESPONSE_TYPE type, bool isFatal)
	{
		s_Result = new ProfileNS.CNetUserProfileItemRequest();
		s_Result.res_code = ( isFatal ) ? -1 : 1;
		s_Result.error = ServerConst.GetUnknownErrorMessage();		// TEXT:不明なエラーが発生しました。
	}
}

//-------------------------------------------------------------------------------------------
// ユーザ領土.
//-------------------------------------------------------------------------------------------
public static class CProfileTerritoryPrefetch
{
	public static ProfileNS.CNetUserProfileTerritoryRequest	s_Result = null;

	/// 解放するだけ.
	public static void Reset()
	{
		s_Result = null;
	}

	/// 通信実行（受け入れてもらうだけ）.
	public static ServerWebRequest Call( ServerWebRequest.ResponseDelegate RecvWebResponseRoot )
	{
		//show_count = -1で全件取得
		return ProfileNS.CNetUserProfileTerritoryRequest.callDelegate( true, RecvWebResponseRoot, ProfileContextScript.s_UserID, -1);
	}

	/// パース（解析した結果をストアするだけ）.
	public static CIResponse Parse( Dictionary<string, object> dict )
	{
		// Same pattern as the other holders: a fresh request object is filled from the dictionary
		// and stored.
		s_Result = new ProfileNS.CNetUserProfileTerritoryRequest();

		s_Result.Parse( dict );

		return s_Result.GetCIResponse();
	}

	/// エラー通知（エラー発生を通知するだけ）.
	public static void Error(ServerConst.RESPONSE_TYPE type, bool isFatal)
	{
		s_Result = new ProfileNS.CNetUserProfileTerritoryRequest();
		s_Result.res_code = ( isFatal ) ? -1 : 1;
		s_Result.error = ServerConst.GetUnknownErrorMessage();		// TEXT:不明なエラーが発生しました。
	}
}
