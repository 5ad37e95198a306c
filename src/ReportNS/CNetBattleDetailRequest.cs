/*
 * Requests the detail of one battle report and keeps the parsed reply. Init stores the report id,
 * list type and report type. CreateRequest picks the endpoint from the report type, Parse fills
 * m_Response, and GetCIResponse and ResponseData both return that same object. LoadResponseFile
 * reads a bundled response text instead.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ReportNS
{
	public class CNetBattleDetailRequest : Shop.INetAccessRequest
	{
		protected int m_ReportID = 0;
		protected int m_ListType = 0;
		protected int m_Type = 0;
		protected SimReportBattleDetailResponse m_Response = new SimReportBattleDetailResponse();
		public SimReportBattleDetailResponse ResponseData
		{
			get{ return m_Response;}
		}
		public void Init(int reportid, int list_type, int type)
		{
			m_ReportID = reportid;
			m_ListType = list_type;
			m_Type = type;
		}
		public override CIResponse GetCIResponse()
		{
			return m_Response;
		}
		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			// The type ranges match the row families in ReportListItemScript.Set: 4 to 11 except 8
			// are arena, 19 to 23 raid, 14 to 18 debris raid and 8 exam. Any other type, such as 1
			// or 2, takes the plain battle detail.
			switch( m_Type )
			{
			case 4 :
			case 5 :
			case 6 :
			case 7 :
			case 9 :
			case 10 :
			case 11 :
				return SimArenaReportBattleDetail.callDelegate(true, dlgt, m_ReportID, m_ListType, m_Type);/* ｱﾘｰﾅ報告ﾘｽﾄ */
			case 19 :
			case 20 :
			case 21 :
			case 22 :
			case 23 :
				return SimArenaRaidReportBattleDetail.callDelegate(true, dlgt, m_ReportID, m_ListType, m_Type);/* 討伐ﾘｽﾄ */
			case 14 :
			case 15 :
			case 16 :
			case 17 :
			case 18 :
				return SimArenaDebrisRaidReportBattleDetail.callDelegate(true, dlgt, m_ReportID, m_ListType, m_Type);/* 討伐(瓦礫)ﾘｽﾄ */
			case  8 :
				return SimArenaExamReportBattleDetail.callDelegate(true, dlgt, m_ReportID, m_ListType, m_Type);/* 試験場(が戦)/ﾏｷﾞﾅﾘﾌﾟｯﾄ 討伐ﾘｽﾄ */
			default :
				return SimReportBattleDetail.callDelegate(true, dlgt, m_ReportID, m_ListType, m_Type);
			}
		}
		public override string LoadResponseFile()
		{
			// The asset is instantiated and its text copied before the reference is dropped and
			// unused assets are unloaded.
			TextAsset textasset = Object.Instantiate(ResourceManager.Load("lormenia_response/ReportBattleDetail", typeof(TextAsset))) as TextAsset;
			string responsebuf = textasset.text;
			textasset = null;
			Resources.UnloadUnusedAssets();
			return responsebuf;
		}
		public override void Parse(Dictionary<string, object> dict)
		{
			m_Response.Parse(dict);
		}
	}
}
