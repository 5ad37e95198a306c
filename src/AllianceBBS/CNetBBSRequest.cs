/*
 * Fetches the alliance board with no parameters. CreateRequest passes only the caller's delegate
 * to SimAllianceBbs.callDelegate, and Parse writes into the one response object that GetCIResponse
 * and ResponseData both return.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


namespace AllianceBBS
{
	public class CNetBBSRequest : Shop.INetAccessRequest
	{
		protected      SimAllianceBbsResponse m_Response    = new SimAllianceBbsResponse();
		public         SimAllianceBbsResponse ResponseData { get { return m_Response; } }
		
        //
        //  コール
        //
		public  override CIResponse GetCIResponse() { return m_Response; }
		
        //
        //  リクエスト
        //
        public  override ServerWebRequest CreateRequest( ServerWebRequest.ResponseDelegate dlgt )
        {
            return SimAllianceBbs.callDelegate( true, dlgt );
        }
        public  override string LoadResponseFile()
        {
            // Text comes from a copy of the AllianceBbs resource; the reference is dropped before
            // UnloadUnusedAssets so the copy is not held here.
            var textAsset  = UnityEngine.Object.Instantiate( ResourceManager.Load( "AllianceBbs", typeof(TextAsset)) ) as TextAsset;
            string response= textAsset.text;
            textAsset      = null;
            Resources.UnloadUnusedAssets();
            
            return response;
        }
        public  override void Parse( Dictionary<string,object> dict )
        {
            m_Response.Parse( dict );
        }
    }
}
