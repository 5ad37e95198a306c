/*
 * Wraps the parameterless SimAllianceLeaderMenu call. Parse fills m_Response, which ResponseData
 * and GetCIResponse return. GetMenuData hands out m_Response.data, so code holding a
 * CNetMemberMenuRequest can read the member menu.
 */
using UnityEngine;
using System.Collections.Generic;

namespace AllianceNS
{
	/// <summary>
	/// アライアンスのメンバー情報取得
	/// </summary>
	public class CNetLeaderMenu : CNetMemberMenuRequest
	{
		//
		protected SimAllianceLeaderMenuResponse m_Response = new SimAllianceLeaderMenuResponse();
		public SimAllianceLeaderMenuResponse ResponseData { get { return m_Response; } }
		public override CIResponse GetCIResponse() { return m_Response; }

		public override SIM_AllianceMemberMenu GetMenuData()
		{
			// Returns whatever data the last Parse stored in the response object.
			return m_Response.data;
		}

		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			return SimAllianceLeaderMenu.callDelegate(
				 true
				,dlgt
			);
		}
		public override string LoadResponseFile()
		{
			// The text is read from a copy of the asset before unused assets are unloaded.
			TextAsset work_text = Object.Instantiate(ResourceManager.Load("AllianceLeaderMenu", typeof(TextAsset))) as TextAsset;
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
