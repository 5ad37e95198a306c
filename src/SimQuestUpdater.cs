/*
 * Groups three quest progress posts, each a nested class with a static CallDelegate that posts a
 * form to its own .do path under the shared header. All three tag the request
 * RESPONSE_TYPE.SimQuestUpdater, so their replies share one response type. None takes an error
 * delegate.
 */
using WWWForm = UnityEngine.WWWForm;

public class SimQuestUpdater
{
	// クエストを見た
	public class NewQuestLook
	{
		static public ServerWebRequest CallDelegate(
			bool isTerminator, 	// ターミネートフラグ
			ServerWebRequest.ResponseDelegate dlgt, 
			int[] questIds
			)
		{
			string strServerUrl = ServerComWork.stBaseURL + "NewQuestLook.do";
	
			WWWForm form = new WWWForm();
			// Each id becomes its own quest_id field, so {3, 7} sends quest_id=3 and quest_id=7;
			// an empty array sends an empty form.
			foreach(int questId in questIds){
				form.AddField("quest_id", questId);
			}
			
			return new ServerWebRequest(strServerUrl, form, ServerComWork.hsHeader,
				new ServerWebRequest.ResponseDelegate(dlgt), ServerConst.RESPONSE_TYPE.SimQuestUpdater, isTerminator);
		}
	}
	
	// クエストの報酬を受け取った
	public class QuestGetPrize
	{
		static public ServerWebRequest CallDelegate(
			bool isTerminator, 	// ターミネートフラグ
			ServerWebRequest.ResponseDelegate dlgt, 
			int questId
			)
		{
			string strServerUrl = ServerComWork.stBaseURL + "QuestGetPrize.do";
	
			WWWForm form = new WWWForm();
			// Only one quest_id is sent here, unlike NewQuestLook, which accepts many.
			form.AddField("quest_id", questId);
			
			return new ServerWebRequest(strServerUrl, form, ServerComWork.hsHeader,
				new ServerWebRequest.ResponseDelegate(dlgt), ServerConst.RESPONSE_TYPE.SimQuestUpdater, isTerminator);
		}
	}
	
	// 台本を見た
	public class NewSkitLook
	{
		static public ServerWebRequest CallDelegate(
			bool isTerminator, 	// ターミネートフラグ
			ServerWebRequest.ResponseDelegate dlgt, 
			int questId
			)
		{
			string strServerUrl = ServerComWork.stBaseURL + "NewSkitLook.do";
	
			WWWForm form = new WWWForm();
			form.AddField("quest_id", questId);
			
			return new ServerWebRequest(strServerUrl, form, ServerComWork.hsHeader,
				new ServerWebRequest.ResponseDelegate(dlgt), ServerConst.RESPONSE_TYPE.SimQuestUpdater, isTerminator);
		}
	}
}
