/*
 * Requests one battle report detail: report_id is posted as id with list_type and type to
 * ReportBattleDetail.do, tagged RESPONSE_TYPE.SimReportBattleDetail, without an error delegate.
 */
using WWWForm = UnityEngine.WWWForm;

public class SimReportBattleDetail
{
	static public ServerWebRequest callDelegate( 
		bool isTerminator, 	// ターミネートフラグ
		ServerWebRequest.ResponseDelegate dlgt,
		int report_id, int list_type, int type )
	{
		string strServerUrl = ServerComWork.stBaseURL + "ReportBattleDetail.do";
		
		WWWForm form = new WWWForm();
		form.AddField("id", report_id);
		form.AddField("list_type", list_type);
		form.AddField("type", type);

		ServerWebRequest req = new ServerWebRequest(
			strServerUrl, form, ServerComWork.hsHeader, dlgt,
			ServerConst.RESPONSE_TYPE.SimReportBattleDetail,
			isTerminator);
		
		return req;
	}
}
