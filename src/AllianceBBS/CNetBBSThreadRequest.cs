/*
 * Requests one page of an alliance board thread. Init stores the thread id and page number, and
 * CreateRequest forwards them with the caller's delegate to SimAllianceBbsThread.callDelegate.
 * Parse fills the response object returned by both GetCIResponse and ResponseData.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


namespace AllianceBBS
{
	public class CNetBBSThreadRequest : Shop.INetAccessRequest
	{
		protected      int                        m_thread_id;
		protected      int                        m_page;
		protected      SimAllianceBbsThreadResponse m_Response    = new SimAllianceBbsThreadResponse();
		public         SimAllianceBbsThreadResponse ResponseData { get { return m_Response; } }
		
        //
        //  コール
        //
		public  override CIResponse GetCIResponse() { return m_Response; }
		
        //
        //  リクエスト
        //
        public  void Init( int thread_id, int page )
        {
            // Without Init, both values keep their default of 0 when CreateRequest runs.
            m_thread_id = thread_id;
            m_page      = page;
        }
        public  override ServerWebRequest CreateRequest( ServerWebRequest.ResponseDelegate dlgt )
        {
            return SimAllianceBbsThread.callDelegate( true, dlgt, m_thread_id, m_page );
        }
        public  override string LoadResponseFile()
        {
            // Returns text read from a copy of the AllianceBBSThread resource, dropping the
            // reference before UnloadUnusedAssets so this method does not keep the copy.
            var textAsset  = UnityEngine.Object.Instantiate( ResourceManager.Load( "AllianceBBSThread", typeof(TextAsset)) ) as TextAsset;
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
