/*
 * Reuses the user report lookup request but sends it to the alliance lookup endpoint with the
 * inherited report id, type and page; its local response file is the user lookup one.
 */
using UnityEngine;

namespace ReportNS
{
	public class CNetAllianceLookRequest : CNetUserLookRequest
	{
		override public ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			return SimReportAllianceReportLook.callDelegate(true, dlgt, m_report_id, m_type, m_page);
		}
		public override string LoadResponseFile()
		{
			TextAsset textasset = Object.Instantiate(ResourceManager.Load("lormenia_response/UserReportLook", typeof(TextAsset))) as TextAsset;
			string responsebuf = textasset.text;
			textasset = null;
			Resources.UnloadUnusedAssets();
			return responsebuf;
		}
	}
}
