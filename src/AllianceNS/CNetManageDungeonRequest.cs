/*
 * Requests one page of dungeon data for an alliance. Init sets the alliance id and the page, and
 * CreateRequest sends both in that order. Parse fills m_Response, which both ResponseData and
 * GetCIResponse return. LoadResponseFile returns the AllianceManageDungeon TextAsset text.
 */
using UnityEngine;
using System.Collections.Generic;

namespace AllianceNS
{
	/// <summary>
	/// アライアンス異民族情報
	/// </summary>
	public class CNetManageDungeonRequest : Shop.INetAccessRequest
	{
		protected SimAllianceManageDungeonResponse m_Response = new SimAllianceManageDungeonResponse();
		/// <summary>
		/// The page starts at 1 and the alliance id at -1 until an Init overload changes them.
		/// </summary>
		protected int m_Page = 1;
		protected int m_AllianceID = -1;

		public SimAllianceManageDungeonResponse ResponseData { get { return m_Response; } }
		public override CIResponse GetCIResponse() { return m_Response; }

		public void Init(int page)
		{
			// The page-only overload resets the alliance id to -1, so no id from an earlier
			// two-argument call carries over.
			m_AllianceID = -1;
			m_Page = page;
		}

		public void Init(int allianceID, int page)
		{
			m_AllianceID = allianceID;
			m_Page = page;
		}

		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			return SimAllianceManageDungeon.callDelegate(
				true,
				dlgt,
				m_AllianceID,
				m_Page
			);
		}

		public override string LoadResponseFile()
		{
			TextAsset work_text = Object.Instantiate(ResourceManager.Load("AllianceManageDungeon", typeof(TextAsset))) as TextAsset;
			string ret = work_text.text;
			work_text = null;
			Resources.UnloadUnusedAssets();

			return ret;
		}

		public override void Parse(Dictionary<string, object> dict)
		{
			m_Response.Parse(dict);
		}

	}


}
