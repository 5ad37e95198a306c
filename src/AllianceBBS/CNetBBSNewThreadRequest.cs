/*
 * Opens a new alliance board thread. Init stores a subject and a body, and CreateRequest passes
 * both, with the caller's delegate, to SimAllianceBbsNewThread.callDelegate. Parse fills the
 * response object that GetCIResponse and ResponseData both expose.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


namespace AllianceBBS
{
	public class CNetBBSNewThreadRequest : Shop.INetAccessRequest
	{
		protected      string             m_subject;
		protected      string             m_body;
		protected      SimAllianceBbsNewThreadResponse m_Response    = new SimAllianceBbsNewThreadResponse();
		public         SimAllianceBbsNewThreadResponse ResponseData { get { return m_Response; } }
		
        //
        //  コール
        //
		public  override CIResponse GetCIResponse() { return m_Response; }
		
        //
        //  リクエスト
        //
        public  void Init( string subject, string body )
        {
            // Both strings stay null until Init runs, and CreateRequest forwards whatever is
            // stored at that moment.
            m_subject = subject;
            m_body    = body;
        }
        public  override ServerWebRequest CreateRequest( ServerWebRequest.ResponseDelegate dlgt )
        {
            return SimAllianceBbsNewThread.callDelegate( true, dlgt, m_subject, m_body );
        }
        public  override string LoadResponseFile()
        {
            // Reads the text of an instantiated copy of the AllianceBbsNewThread resource, then
            // releases the reference before UnloadUnusedAssets so this method keeps nothing alive.
            var textAsset  = UnityEngine.Object.Instantiate( ResourceManager.Load( "AllianceBbsNewThread", typeof(TextAsset)) ) as TextAsset;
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
