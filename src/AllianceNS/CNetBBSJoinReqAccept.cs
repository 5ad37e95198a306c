/*
 * Wraps the SimAllianceBBSJoinReqAccept call. Init stores an alliance id, CreateRequest sends it,
 * and Parse fills m_Response, which both ResponseData and GetCIResponse return. LoadResponseFile
 * returns the text of the bundled AllianceBBSJoinReqAccept TextAsset.
 */
using UnityEngine;
using System.Collections.Generic;

namespace AllianceNS
{
	/// <summary>
	/// アライアンス掲示板の加入申請を承认する
	/// </summary>
	public class CNetBBSJoinReqAccept : Shop.INetAccessRequest
	{
		//
		protected int m_alliance_id = -1;

		//
		protected SimAllianceBBSJoinReqAcceptResponse m_Response = new SimAllianceBBSJoinReqAcceptResponse();
		public SimAllianceBBSJoinReqAcceptResponse ResponseData { get { return m_Response; } }
		public override CIResponse GetCIResponse() { return m_Response; }

		/// <summary>
		/// Calling Init without an argument, or never calling it, sends -1.
		/// </summary>
		public void Init(int alliance_id = -1)
		{
			m_alliance_id = alliance_id;
		}

		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			return SimAllianceBBSJoinReqAccept.callDelegate(
				 true
				,dlgt
				,m_alliance_id
			);
		}
		public override string LoadResponseFile()
		{
			// The asset is copied, its text kept and the reference cleared before
			// Resources.UnloadUnusedAssets is called.
			TextAsset work_text = Object.Instantiate(ResourceManager.Load("AllianceBBSJoinReqAccept", typeof(TextAsset))) as TextAsset;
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
