/*
 * Sends a thread id and a body text to SimAllianceBbsRes.callDelegate, together with the caller's
 * delegate. Init must set both values first. Parse fills the response object that is shared by
 * GetCIResponse and ResponseData.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


namespace AllianceBBS
{
	public class CNetBBSResRequest : Shop.INetAccessRequest
	{
		protected      int                m_thread_id;
		protected      string             m_body;
		protected      SimAllianceBbsResResponse  m_Response    = new SimAllianceBbsResResponse();
		public         SimAllianceBbsResResponse  ResponseData { get { return m_Response; } }
		
        //
        //  コール
        //
		public  override CIResponse GetCIResponse() { return m_Response; }
		
        //
        //  リクエスト
        //
        public  void Init( int thread_id, string body )
        {
            // Until Init runs, CreateRequest would send thread id 0 and a null body.
            m_thread_id = thread_id;
            m_body      = body;
        }
        public  override ServerWebRequest CreateRequest( ServerWebRequest.ResponseDelegate dlgt )
        {
            return SimAllianceBbsRes.callDelegate( true, dlgt, m_thread_id, m_body );
        }
        public  override string LoadResponseFile()
        {
            // The resource name is AllianceBBSRes; its copied text is returned after the local
            // reference is cleared and UnloadUnusedAssets runs.
            var textAsset  = UnityEngine.Object.Instantiate( ResourceManager.Load( "AllianceBBSRes", typeof(TextAsset)) ) as TextAsset;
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
