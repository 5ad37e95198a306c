/*
 * Requests the quest list: an empty form goes to QuestList.do with the shared header and is tagged
 * RESPONSE_TYPE.SimQuestStarter.
 */
using WWWForm = UnityEngine.WWWForm;

public class SimQuestStarter
{
	static public ServerWebRequest CallDelegate(
		bool isTerminator, 	// ターミネートフラグ
		ServerWebRequest.ResponseDelegate dlgt
		)
	{
		string strServerUrl = ServerComWork.stBaseURL + "QuestList.do";

		WWWForm form = new WWWForm();
		
		return new ServerWebRequest(strServerUrl, form, ServerComWork.hsHeader,
			new ServerWebRequest.ResponseDelegate(dlgt), ServerConst.RESPONSE_TYPE.SimQuestStarter, isTerminator);
	}
}
