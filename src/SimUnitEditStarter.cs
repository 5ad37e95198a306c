/*
 * Builds one POST to MonsterView.do carrying a target field id and two flags, and returns it as a
 * ServerWebRequest with the SimUnitEditStarter response type.
 */
using UnityEngine;

public class SimUnitEditStarter
{
	#region パブリック経由のみでアクセス可能

	#region MonsterView
	public static ServerWebRequest CallDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate edlgt, int toFieldId, bool reinforcement, bool small = false)
	{
		string       protocol       = ServerComWork.stBaseURL + "MonsterView.do";
		WWWForm      postData       = new WWWForm();

		postData.AddField("to_field_id",  toFieldId);
		// Booleans travel as 1 or 0. small defaults to false, so callers that omit it still post
		// small=0.
		postData.AddField("reinforcement", reinforcement ? 1 : 0);

		postData.AddField("small", small ? 1 : 0);

		var          requestor      = new ServerWebRequest(
			protocol,
			postData,
			ServerComWork.hsHeader,
			dlgt,
			ServerConst.RESPONSE_TYPE.SimUnitEditStarter,
			isTerminator,
			edlgt, false
		);
        
        return	requestor;
	}
	#endregion

	#endregion
}
