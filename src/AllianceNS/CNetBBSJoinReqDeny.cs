/*
 * Wraps the SimAllianceBBSJoinReqDeny call. Init stores an alliance id, CreateRequest passes it to
 * callDelegate, and Parse fills m_Response, which both ResponseData and GetCIResponse return.
 * LoadResponseFile returns the text of the AllianceBBSJoinReqDeny TextAsset.
 */
using UnityEngine;
using System.Collections.Generic;

namespace AllianceNS
{
	/// <summary>
	/// アライアンス掲示板に対する加入申請を拒否する
	/// </summary>
	public class CNetBBSJoinReqDeny : Shop.INetAccessRequest
	{
		//
		protected int m_alliance_id = -1;

		//
		protected SimAllianceBBSJoinReqDenyResponse m_Response = new SimAllianceBBSJoinReqDenyResponse();
		public SimAllianceBBSJoinReqDenyResponse ResponseData { get { return m_Response; } }
		public override CIResponse GetCIResponse() { return m_Response; }

		/// <summary>
		/// If Init is never called or gets no argument, -1 is sent.
		/// </summary>
		public void Init(int alliance_id = -1)
		{
			m_alliance_id = alliance_id;
		}

		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			return SimAllianceBBSJoinReqDeny.callDelegate(
				 true
				,dlgt
				,m_alliance_id
			);
		}
		public override string LoadResponseFile()
		{
			// The text is read from a copy of the asset, then the reference is dropped and unused
			// assets are unloaded.
			TextAsset work_text = Object.Instantiate(ResourceManager.Load("AllianceBBSJoinReqDeny", typeof(TextAsset))) as TextAsset;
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
