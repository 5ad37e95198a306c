/*
 * Wraps the SimAllianceJoinReqAccept call. Init stores an alliance id, CreateRequest sends it, and
 * Parse fills m_Response, which both ResponseData and GetCIResponse return. LoadResponseFile
 * returns the text of the AllianceJoinReqAccept TextAsset.
 */
using UnityEngine;
using System.Collections.Generic;

namespace AllianceNS
{
	/// <summary>
	/// アライアンス加入要求を承认する
	/// </summary>
	public class CNetJoinReqAccept : Shop.INetAccessRequest
	{
		//
		protected int m_alliance_id = -1;

		//
		protected SimAllianceJoinReqAcceptResponse m_Response = new SimAllianceJoinReqAcceptResponse();
		public SimAllianceJoinReqAcceptResponse ResponseData { get { return m_Response; } }
		public override CIResponse GetCIResponse() { return m_Response; }

		/// <summary>
		/// Omitting the argument, or skipping Init, leaves -1 as the id sent.
		/// </summary>
		public void Init(int alliance_id = -1)
		{
			m_alliance_id = alliance_id;
		}

		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			return SimAllianceJoinReqAccept.callDelegate(
				 true
				,dlgt
				,m_alliance_id
			);
		}
		public override string LoadResponseFile()
		{
			// The text is taken from a copy of the asset; then the reference is cleared and unused
			// assets are unloaded.
			TextAsset work_text = Object.Instantiate(ResourceManager.Load("AllianceJoinReqAccept", typeof(TextAsset))) as TextAsset;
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
