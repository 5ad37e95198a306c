/*
 * Wraps an alliance rename as a request for the shop net-access layer. Init stores the new name,
 * CreateRequest passes it to SimAllianceNameChange.callDelegate, and Parse fills the single
 * response object that ResponseData and GetCIResponse return. LoadResponseFile returns the text of
 * the "AllianceNameChange" asset.
 */
using UnityEngine;
using System.Collections.Generic;
namespace AllianceNS {
		public class CNetNameChangeRequest : Shop.INetAccessRequest {
			protected string m_name;
			protected SimAllianceNameChangeResponse		m_Response=new SimAllianceNameChangeResponse();
			
			public CNetNameChangeRequest(){
			}
			public SimAllianceNameChangeResponse ResponseData{
				get{
					return m_Response;
				}
			}
			public override CIResponse GetCIResponse(){
				return m_Response;
			}
			public void Init(string name){
				m_name=name;
			}
			public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt){
				return SimAllianceNameChange.callDelegate(true,dlgt,m_name);
			}
			public override string LoadResponseFile()
			{
				TextAsset text = Object.Instantiate(ResourceManager.Load("AllianceNameChange",typeof(TextAsset))) as TextAsset;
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
