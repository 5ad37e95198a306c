/*
 * Sends a delete for one alliance board thread. Init stores the thread id, and CreateRequest hands
 * it with the caller's delegate to SimAllianceBbsDeleteThread.callDelegate. Parse writes into the
 * single response object that GetCIResponse and ResponseData share.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


namespace AllianceBBS
{
	public class CNetBBSDeleteThreadRequest : Shop.INetAccessRequest
	{
		protected      int                m_thread_id;
		protected      SimAllianceBbsDeleteThreadResponse m_Response    = new SimAllianceBbsDeleteThreadResponse();
		public         SimAllianceBbsDeleteThreadResponse ResponseData { get { return m_Response; } }
		
        //
        //  コール
        //
		public  override CIResponse GetCIResponse() { return m_Response; }
		
        //
        //  リクエスト
        //
        public  void Init( int thread_id )
        {
            // Init must run before CreateRequest; otherwise the default 0 goes out as the thread
            // id.
            m_thread_id = thread_id;
        }
        public  override ServerWebRequest CreateRequest( ServerWebRequest.ResponseDelegate dlgt )
        {
            return SimAllianceBbsDeleteThread.callDelegate( true, dlgt, m_thread_id );
        }
        public  override string LoadResponseFile()
        {
            // Returns the text of a copy of the AllianceBbsDeleteThread resource, clearing the
            // local reference before UnloadUnusedAssets so the copy is not kept alive here.
            var textAsset  = UnityEngine.Object.Instantiate( ResourceManager.Load( "AllianceBbsDeleteThread", typeof(TextAsset)) ) as TextAsset;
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
