/*
 * Wraps an alliance donation of wood, stone and iron as a request for the shop net-access layer.
 * Init stores the three amounts and CreateRequest passes them to SimAllianceDonate.callDelegate.
 * Parse fills the single response object that both ResponseData and GetCIResponse return.
 * LoadResponseFile instead reads the text of the "AllianceDonate" asset.
 */
using UnityEngine;
using System.Collections.Generic;
namespace AllianceNS {
		public class CNetDonateRequest : Shop.INetAccessRequest {
			protected int m_wood;
			protected int m_stone;
			protected int m_iron;
			/// <summary>
			/// Created with the request, so every Parse writes into this same object.
			/// </summary>
			protected SimAllianceDonateResponse		m_Response=new SimAllianceDonateResponse();
			
			public CNetDonateRequest(){
			}
			public SimAllianceDonateResponse ResponseData{
				get{
					return m_Response;
				}
			}
			public override CIResponse GetCIResponse(){
				return m_Response;
			}
			public void Init(int wood, int stone, int iron){
				m_wood=wood;
				m_stone=stone;
				m_iron=iron;
			}
			public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt){
				return SimAllianceDonate.callDelegate(true,dlgt,m_wood,m_stone,m_iron);
			}
			public override string LoadResponseFile()
			{
				TextAsset text = Object.Instantiate(ResourceManager.Load("AllianceDonate",typeof(TextAsset))) as TextAsset;
				string ret = text.text;
				text=null;
				Resources.UnloadUnusedAssets();
				return ret;
			}
			public override void Parse(Dictionary<string,object> dict){
				m_Response.Parse (dict);
			}
		}
}
