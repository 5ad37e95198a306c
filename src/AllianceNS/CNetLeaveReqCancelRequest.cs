/*
 * Wraps the parameterless SimAllianceLeaveReqCancel call; there is no Init, and CreateRequest
 * passes only the flag and the delegate. Parse fills m_Response, which ResponseData and
 * GetCIResponse both return.
 */
using UnityEngine;
using System.Collections.Generic;

namespace AllianceNS
{
	/// <summary>
	/// アライアンスからの脱退申請取下
	/// </summary>
	public class CNetLeaveReqCancelRequest : Shop.INetAccessRequest
	{
		//
		protected SimAllianceLeaveReqCancelResponse m_Response = new SimAllianceLeaveReqCancelResponse();
		public SimAllianceLeaveReqCancelResponse ResponseData { get { return m_Response; } }
		public override CIResponse GetCIResponse() { return m_Response; }

		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			return SimAllianceLeaveReqCancel.callDelegate(
				 true
				,dlgt
			);
		}
		public override string LoadResponseFile()
		{
			// This class loads the resource named "Alliance", not one named after the call.
			TextAsset work_text = Object.Instantiate(ResourceManager.Load("Alliance", typeof(TextAsset))) as TextAsset;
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
