/*
 * Holds the parameters for one page of a report list and the parsed list reply. Init stores type,
 * page and optional name and coordinate filters. Mode, set by the caller, decides which endpoint
 * CreateRequest calls and which bundled response file LoadResponseFile reads. Parse fills
 * m_Response, which both GetCIResponse and ResponseData return.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ReportNS
{
	public class CNetUserListRequest : Shop.INetAccessRequest
	{
		private MODE m_Mode;
		public MODE Mode
		{
			get {return m_Mode;}
			set {m_Mode = value;}
		}
		/// <summary>
		/// These values differ from CReportPrefetch's private mode enum (here TRIAL is 4 and
		/// DEBRIS_RAID is 5), so that class converts them by name.
		/// </summary>
		public enum MODE
		{
			NORMAL = 0,
			ALLIANCE = 1,
			DUEL = 2,
			RAID = 3,
			TRIAL = 4,
			DEBRIS_RAID = 5,
		}
		// 一覧の種類 (type)
		public const int NORMAL = 0;
		public const int ALLIANCE = 1;
		public const int ATTACK = 2;
		public const int DEFENSE = 3;
		public const int NORMAL_OTHERS = 24;
		public const int ARENA_DUEL = 5;
		public const int DUEL = 6;
		public const int RAID = ReportContextScript.TYPE.RAID;
		public const int DEBRIS_RAID = 14;
		public const int TRIAL = ReportContextScript.TYPE.TRIAL;
		// 名前・座標検索フィルタの種類
		public const int TYPE_NONE = 0;
		/// <summary>
		/// Filter kinds for name and coordinate searches; 0 is TYPE_NONE, which is also the Init
		/// default.
		/// </summary>
		public const int TYPE_ATTACK = 1;
		public const int TYPE_DIFENCE = 2;
		public const int TYPE_BOTH = 3;
		protected int m_type;
		protected int m_filter_name_type;
		protected string m_filter_name;
		protected int m_filter_coord_type;
		protected int m_filter_coord_x;
		protected int m_filter_coord_y;
		protected SimReportListResponse m_Response = new SimReportListResponse();
		public SimReportListResponse ResponseData
		{
			get {return m_Response;}
		}
		public override CIResponse GetCIResponse()
		{
			return m_Response;
		}
        /// <summary>
        /// Starts at 1, so a request built without Init asks for the first page.
        /// </summary>
        protected int m_page = 1;
		public void Init(int type, int page, int filter_name_type = 0, string filter_name = "", int filter_coord_type = 0, int filter_coord_x = 0, int filter_coord_y = 0)
		{
			m_type = type;
			m_page = page;
			m_filter_name_type = filter_name_type;
			m_filter_name = filter_name;
			m_filter_coord_type = filter_coord_type;
			m_filter_coord_x = filter_coord_x;
			m_filter_coord_y = filter_coord_y;
		}
		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			switch( Mode )
			{
				case MODE.NORMAL:
				default:
					// Only the normal and alliance lists send the filters; the arena, raid, debris
					// raid and trial lists send only type and page.
					return SimReportUserReportList.callDelegate(true, dlgt, m_type, m_page, m_filter_name_type, m_filter_name, m_filter_coord_type, m_filter_coord_x, m_filter_coord_y );
				case MODE.ALLIANCE:
					return SimReportAllianceReportList.callDelegate(true, dlgt, m_type, m_page, m_filter_name_type, m_filter_name, m_filter_coord_type, m_filter_coord_x, m_filter_coord_y );
				case MODE.DUEL:
					return SimReportArenaReportList.callDelegate(true, dlgt, m_type, m_page );
				case MODE.RAID:
					return SimReportRaidReportList.callDelegate(true, dlgt, m_type, m_page );
				case MODE.DEBRIS_RAID:
					return SimReportDebrisRaidReportList.callDelegate(true, dlgt, m_type, m_page );
				case MODE.TRIAL:
					return SimReportExamReportList.callDelegate(true, dlgt, m_type, m_page );
			}
		}

		public override string LoadResponseFile()
		{
			string filename = string.Empty;
			switch( Mode )
			{
				case MODE.NORMAL:
				default:
					filename = "lormenia_response/UserReportList";
					break;
				case MODE.ALLIANCE:
					filename = "lormenia_response/AllianceReportList";
					break;
				case MODE.DUEL:
				case MODE.RAID:
				case MODE.TRIAL:
				case MODE.DEBRIS_RAID:
					// These modes have no bundled response, so null is returned and no asset is
					// loaded.
					return null;
			}
			if( filename.Length <= 0 )
			{
				return null;
			}
			// The loaded asset is instantiated and its text copied, then the local reference is
			// dropped before unused assets are unloaded.
			TextAsset textasset = Object.Instantiate(ResourceManager.Load(filename, typeof(TextAsset))) as TextAsset;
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
