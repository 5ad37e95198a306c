/*
 * Wraps two server calls, equipping an item into a slot and fetching the equip menu for a slot,
 * behind the shared Status.INetAccessRequest interface. The caller sets the send parameters with
 * Init. CreateRequest passes them to the matching callDelegate. Parse fills the response object,
 * which ResponseData and GetCIResponse expose. LoadResponseFile reads a canned reply from a
 * TextAsset resource of the same name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace StatusNS
{
	//	サーバーとやり取りするためのクラス
	public class CNetActplayItemEquipSetRequest : Status.INetAccessRequest
	{
		//送信するパラメータ
		protected int			m_slot;
		protected int			m_uniq_id;

		//結果が代入される
		protected SimActplayItemEquipSetResponse m_Response = new SimActplayItemEquipSetResponse();
		/// <summary>
		/// Created with the request and filled in place by Parse, so the returned reference stays
		/// the same across calls.
		/// </summary>
		public SimActplayItemEquipSetResponse ResponseData{ get { return m_Response; }}


		/// <summary>
		/// Must run before CreateRequest, which reads both values.
		/// </summary>
		public void Init(int slot, int uniq_id)
		{
			m_slot = slot;
			m_uniq_id = uniq_id;
		}
		
		public override CIResponse GetCIResponse()
		{
			return m_Response;
		}
		
		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			return SimActplayItemEquipSet.callDelegate( true, dlgt, m_slot, m_uniq_id);
		}
		
		public override void Parse(Dictionary<string, object> dict)
		{
			m_Response.Parse(dict);
		}
		
		public override string LoadResponseFile()
		{
			// Reads the text from an instantiated copy of the loaded asset, then drops the
			// reference and asks Unity to unload unused assets.
			TextAsset txt = UnityEngine.Object.Instantiate(ResourceManager.Load("ActplayItemEquipSet", typeof(TextAsset))) as TextAsset;
			string res = txt.text;
			txt = null; Resources.UnloadUnusedAssets();
			return res;
		}
	}
}

namespace StatusNS
{
	//	サーバーとやり取りするためのクラス
	public class CNetActplayItemEquipMenuRequest : Status.INetAccessRequest
	{
		//送信するパラメータ
		protected int			m_slot;
		
		//結果が代入される
		protected SimActplayItemEquipMenuResponse m_Response = new SimActplayItemEquipMenuResponse();
		public SimActplayItemEquipMenuResponse ResponseData{ get { return m_Response; }}
		
		
		/// <summary>
		/// Must run before CreateRequest so the slot is sent.
		/// </summary>
		public void Init(int slot)
		{
			m_slot = slot;
		}
		
		public override CIResponse GetCIResponse()
		{
			return m_Response;
		}
		
		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			return SimActplayItemEquipMenu.callDelegate( true, dlgt, m_slot);
		}
		
		public override void Parse(Dictionary<string, object> dict)
		{
			m_Response.Parse(dict);
		}
		
		public override string LoadResponseFile()
		{
			// Same pattern as the equip-set request, using the "ActplayItemEquipMenu" resource.
			TextAsset txt = UnityEngine.Object.Instantiate(ResourceManager.Load("ActplayItemEquipMenu", typeof(TextAsset))) as TextAsset;
			string res = txt.text;
			txt = null; Resources.UnloadUnusedAssets();
			return res;
		}
	}
}
