/*
 * Requests an arena battle report detail: report_id is renamed to id on the wire, sent with
 * list_type and type to ArenaReportBattleDetail.do, without an error delegate.
 */
using WWWForm = UnityEngine.WWWForm;

public class SimArenaReportBattleDetail
{
	static public ServerWebRequest callDelegate( 
		bool isTerminator, 	// ターミネートフラグ
		ServerWebRequest.ResponseDelegate dlgt,
		int report_id, int list_type, int type )
	{
		string strServerUrl = ServerComWork.stBaseURL + "ArenaReportBattleDetail.do";
		
		WWWForm form = new WWWForm();
		form.AddField("id", report_id);
		form.AddField("list_type", list_type);
		form.AddField("type", type);

		ServerWebRequest req = new ServerWebRequest(
			strServerUrl, form, ServerComWork.hsHeader, dlgt,
			ServerConst.RESPONSE_TYPE.SimArenaReportBattleDetail,
			isTerminator);
		
		return req;
	}
}
