/*
 * Wraps the SimAllianceManageSlaveRelease call. Init stores the target alliance id, CreateRequest
 * sends it, and Parse fills m_Response, which ResponseData and GetCIResponse both return. The
 * slave panel calls Init with the row's alliance_id before running Access.
 */
using UnityEngine;
using System.Collections.Generic;

namespace AllianceNS
{
	/// <summary>
	/// アライアンス奴隷契約解放
	/// </summary>
	public class CNetManageSlaveReleaseRequest : Shop.INetAccessRequest
	{
		protected SimAllianceManageSlaveReleaseResponse m_Response = new SimAllianceManageSlaveReleaseResponse();
		/// <summary>
		/// Stays -1 until Init is called.
		/// </summary>
		protected int m_allianceid = -1;

		public SimAllianceManageSlaveReleaseResponse ResponseData { get { return m_Response; } }
		public override CIResponse GetCIResponse() { return m_Response; }

		public void Init(int allianceid)
		{
			m_allianceid = allianceid;
		}

		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			return SimAllianceManageSlaveRelease.callDelegate(
				true,
				dlgt,
				m_allianceid
			);
		}

		public override string LoadResponseFile()
		{
			// The text is read from a copy of the asset, then unused assets are unloaded.
			TextAsset work_text = Object.Instantiate(ResourceManager.Load("AllianceManageSlaveRelease", typeof(TextAsset))) as TextAsset;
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
