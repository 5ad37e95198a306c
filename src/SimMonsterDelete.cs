/*
 * Builds a MonsterDelete.do post holding only monster_id and returns it tagged
 * RESPONSE_TYPE.SimMonsterDelete, with no error delegate.
 */
using WWWForm = UnityEngine.WWWForm;

public class SimMonsterDelete
{
	static public ServerWebRequest callDelegate( 
		bool isTerminator, 	// ターミネートフラグ
		ServerWebRequest.ResponseDelegate dlgt,
		int monster_id )
	{
		string strServerUrl = ServerComWork.stBaseURL + "MonsterDelete.do";
		
		WWWForm form = new WWWForm();
		
		form.AddField("monster_id", monster_id);

		ServerWebRequest req = new ServerWebRequest(
			strServerUrl, form, ServerComWork.hsHeader, dlgt,
			ServerConst.RESPONSE_TYPE.SimMonsterDelete,
			isTerminator);
		
		return req;
	}
	
}
