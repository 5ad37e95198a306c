/*
 * Wraps the SimAllianceLeaveReq call with a state value set through Init. Parse fills m_Response,
 * which both ResponseData and GetCIResponse return. LoadResponseFile returns the text of the
 * AllianceLeaveReq TextAsset.
 */
using UnityEngine;
using System.Collections.Generic;

namespace AllianceNS
{
	/// <summary>
	/// アライアンスからの脱退申請
	/// </summary>
	public class CNetLeaveReqRequest : Shop.INetAccessRequest
	{
		//
		protected int m_state = -1;

		//
		protected SimAllianceLeaveReqResponse m_Response = new SimAllianceLeaveReqResponse();
		public SimAllianceLeaveReqResponse ResponseData { get { return m_Response; } }
		public override CIResponse GetCIResponse() { return m_Response; }

		/// <summary>
		/// This Init has no default argument, and m_state stays -1 until it is called.
		/// </summary>
		public void Init(int state)
		{
			m_state = state;
		}

		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			// The last argument is always string.Empty; only the state varies between calls.
			return SimAllianceLeaveReq.callDelegate(
				 true
				,dlgt
				,m_state
				,string.Empty
			);
		}
		public override string LoadResponseFile()
		{
			TextAsset work_text = Object.Instantiate(ResourceManager.Load("AllianceLeaveReq", typeof(TextAsset))) as TextAsset;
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
