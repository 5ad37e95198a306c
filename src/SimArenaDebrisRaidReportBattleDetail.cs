/*
 * Builds the debris raid arena report detail request: report_id goes as id together with list_type
 * and type to DebrisArenaReportBattleDetail.do under the shared header. The four-argument
 * constructor is used, so no error delegate is passed.
 */
using WWWForm = UnityEngine.WWWForm;

public class SimArenaDebrisRaidReportBattleDetail
{
	static public ServerWebRequest callDelegate( 
		bool isTerminator, 	// ターミネートフラグ
		ServerWebRequest.ResponseDelegate dlgt,
		int report_id, int list_type, int type )
	{
		string strServerUrl = ServerComWork.stBaseURL + "DebrisArenaReportBattleDetail.do";
		
		WWWForm form = new WWWForm();
		form.AddField("id", report_id);
		form.AddField("list_type", list_type);
		form.AddField("type", type);

		ServerWebRequest req = new ServerWebRequest(
			strServerUrl, form, ServerComWork.hsHeader, dlgt,
			ServerConst.RESPONSE_TYPE.SimArenaDebrisRaidReportBattleDetail,
			isTerminator);
		
		return req;
	}
}
