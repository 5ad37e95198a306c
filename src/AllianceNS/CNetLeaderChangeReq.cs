/*
 * Wraps the SimAllianceLeaderChangeReq call for one member. The target comes from the
 * Init(user_id) it inherits, and CreateRequest sends m_user_id. Parse fills m_Response, which both
 * ResponseData and GetCIResponse return. LoadResponseFile returns the AllianceLeaderChangeReq
 * TextAsset text.
 */
using UnityEngine;
using System.Collections.Generic;

namespace AllianceNS
{
	/// <summary>
	/// 盟主交代
	/// </summary>
	public class CNetLeaderChangeReq : CNetMemberExeRequest
	{
		//
		protected SimAllianceLeaderChangeReqResponse m_Response = new SimAllianceLeaderChangeReqResponse();
		public SimAllianceLeaderChangeReqResponse ResponseData { get { return m_Response; } }
		public override CIResponse GetCIResponse() { return m_Response; }

		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			// m_user_id has no initializer, so it is 0 until Init sets it.
			return SimAllianceLeaderChangeReq.callDelegate(
				 true
				,dlgt
				,m_user_id
			);
		}
		public override string LoadResponseFile()
		{
			TextAsset work_text = Object.Instantiate(ResourceManager.Load("AllianceLeaderChangeReq", typeof(TextAsset))) as TextAsset;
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
