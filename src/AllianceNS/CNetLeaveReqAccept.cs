/*
 * Wraps the SimAllianceLeaveReqAccept call. Init stores an alliance id, CreateRequest sends it,
 * and Parse fills m_Response, which both ResponseData and GetCIResponse return. LoadResponseFile
 * returns the text of the AllianceLeaveReqAccept TextAsset.
 */
using UnityEngine;
using System.Collections.Generic;

namespace AllianceNS
{
	/// <summary>
	/// アライアンスからの脱退申請を承认する
	/// </summary>
	public class CNetLeaveReqAccept : Shop.INetAccessRequest
	{
		//
		protected int m_alliance_id = -1;

		//
		protected SimAllianceLeaveReqAcceptResponse m_Response = new SimAllianceLeaveReqAcceptResponse();
		public SimAllianceLeaveReqAcceptResponse ResponseData { get { return m_Response; } }
		public override CIResponse GetCIResponse() { return m_Response; }

		/// <summary>
		/// Without an argument, or without calling Init at all, -1 is sent.
		/// </summary>
		public void Init(int alliance_id = -1)
		{
			m_alliance_id = alliance_id;
		}

		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			return SimAllianceLeaveReqAccept.callDelegate(
				 true
				,dlgt
				,m_alliance_id
			);
		}
		public override string LoadResponseFile()
		{
			// The text is kept from a copy of the asset; the reference is cleared and then unused
			// assets are unloaded.
			TextAsset work_text = Object.Instantiate(ResourceManager.Load("AllianceLeaveReqAccept", typeof(TextAsset))) as TextAsset;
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
