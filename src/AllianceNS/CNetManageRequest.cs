/*
 * Wraps the SimAllianceManage call for the alliance id set by Init. CreateRequest sends that id,
 * and Parse fills m_Response, which ResponseData and GetCIResponse both return. LoadResponseFile
 * returns the AllianceManage TextAsset text.
 */
using UnityEngine;
using System.Collections.Generic;

namespace AllianceNS
{
	/// <summary>
	/// アライアンス管理情報取得
	/// </summary>
	public class CNetManageRequest : Shop.INetAccessRequest
	{
		//
		protected SimAllianceManageResponse m_Response = new SimAllianceManageResponse();
		/// <summary>
		/// Stays -1 until Init is called, since Init has no default argument.
		/// </summary>
		protected int m_alliance_id = -1;

		public SimAllianceManageResponse ResponseData { get { return m_Response; } }
		public override CIResponse GetCIResponse() { return m_Response; }

		public void Init(int alliance_id)
		{
			m_alliance_id = alliance_id;
		}

		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			return SimAllianceManage.callDelegate(
				 true
				,dlgt
				,m_alliance_id
			);
		}
		public override string LoadResponseFile()
		{
			TextAsset work_text = Object.Instantiate(ResourceManager.Load("AllianceManage", typeof(TextAsset))) as TextAsset;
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
