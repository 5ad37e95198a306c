/*
 * Wraps the SimAllianceInviteReqAccept call for the id passed to Init. CreateRequest sends m_id,
 * and Parse fills m_Response, which ResponseData and GetCIResponse both return. LoadResponseFile
 * returns the text of the AllianceInviteReqAccept TextAsset.
 */
using UnityEngine;
using System.Collections.Generic;

namespace AllianceNS
{
	/// <summary>
	/// アライアンス招待を受ける(加入)
	/// </summary>
	public class CNetInviteReqAccept : Shop.INetAccessRequest
	{
		//
		protected int m_id = -1;

		//
		protected SimAllianceInviteReqAcceptResponse m_Response = new SimAllianceInviteReqAcceptResponse();
		public SimAllianceInviteReqAcceptResponse ResponseData { get { return m_Response; } }
		public override CIResponse GetCIResponse() { return m_Response; }

		/// <summary>
		/// The default and the initial value are both -1, so a request built before Init sends -1.
		/// </summary>
		public void Init(int id = -1)
		{
			m_id = id;
		}

		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			return SimAllianceInviteReqAccept.callDelegate(
				 true
				,dlgt
				,m_id
			);
		}
		public override string LoadResponseFile()
		{
			// The asset is copied and its text kept; the reference is cleared before unused assets
			// are unloaded.
			TextAsset work_text = Object.Instantiate(ResourceManager.Load("AllianceInviteReqAccept", typeof(TextAsset))) as TextAsset;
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
