/*
 * Wraps the SimAllianceInviteReqDeny call for the id passed to Init. CreateRequest sends m_id, and
 * Parse fills m_Response, which ResponseData and GetCIResponse both return. LoadResponseFile
 * returns the text of the AllianceInviteReqDeny TextAsset.
 */
using UnityEngine;
using System.Collections.Generic;

namespace AllianceNS
{
	/// <summary>
	/// アライアンス招待に対する拒否
	/// </summary>
	public class CNetInviteReqDeny : Shop.INetAccessRequest
	{
		//
		protected int m_id = -1;

		//
		protected SimAllianceInviteReqDenyResponse m_Response = new SimAllianceInviteReqDenyResponse();
		public SimAllianceInviteReqDenyResponse ResponseData { get { return m_Response; } }
		public override CIResponse GetCIResponse() { return m_Response; }

		/// <summary>
		/// Without an argument, or before any Init, the id sent is -1.
		/// </summary>
		public void Init(int id = -1)
		{
			m_id = id;
		}

		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			return SimAllianceInviteReqDeny.callDelegate(
				 true
				,dlgt
				,m_id
			);
		}
		public override string LoadResponseFile()
		{
			// The text comes from a copy of the asset; afterwards the reference is dropped and
			// unused assets are unloaded.
			TextAsset work_text = Object.Instantiate(ResourceManager.Load("AllianceInviteReqDeny", typeof(TextAsset))) as TextAsset;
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
