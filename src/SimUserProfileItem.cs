/*
 * Builds the POST to UserProfileItem.do that sends a user id and a type, and returns a
 * ServerWebRequest with the SimUserProfileItem response type and no error delegate.
 */
using System.Collections.Generic; // Dictionary<>

using UnityEngine;

/// <summary>
/// ユーザー情報への道具所持状況Struct.
/// </summary>
public class SimUserProfileItem {

	#region パブリック経由のみでアクセス可能
	/// <summary>
	/// UserProfileItem デリゲート呼び出し.
	/// </summary>
	/// <returns>リクエスト発行クラス</returns>
	public static ServerWebRequest callDelegate(
		bool isTerminator,
		ServerWebRequest.ResponseDelegate dlgt,
		int user_id,
		int type
	)
	{
		string protocol					= ServerComWork.stBaseURL + "UserProfileItem.do";
		WWWForm poseData				= new WWWForm();
		// The user id travels under the key id, not user_id.
		poseData.AddField("id",			user_id);
		poseData.AddField("type",		type);

		ServerWebRequest requestor		= new ServerWebRequest(
			protocol,
			poseData,
			ServerComWork.hsHeader,
			dlgt,
			ServerConst.RESPONSE_TYPE.SimUserProfileItem,
			isTerminator,
			null, false
		);

		return	requestor;
	}
	#endregion

}
