/*
 * Requests one page of join-management data for an alliance. Init stores the alliance id and the
 * page, and CreateRequest passes them with the caller's delegate to
 * SimAllianceJoinBbs_BbsJoinManage.callDelegate. Parse fills the response object that
 * GetCIResponse and ResponseData share.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


namespace AllianceBBSJoinManage
{
	public class CNetBBSJoinManageRequest : Shop.INetAccessRequest
	{
		protected      int                        m_alliance_id;
		protected	   int						  m_page;
		protected      SimAllianceJoinBbs_BbsJoinManageResponse m_Response    = new SimAllianceJoinBbs_BbsJoinManageResponse();
		public         SimAllianceJoinBbs_BbsJoinManageResponse ResponseData { get { return m_Response; } }
		
        //
        //  コール
        //
		public  override CIResponse GetCIResponse() { return m_Response; }
		
        //
        //  リクエスト
        //
        public  void Init( int alliance_id , int page )
        {
            // Init must precede CreateRequest; otherwise the alliance id and page are both sent as
            // 0.
            m_alliance_id = alliance_id;
			m_page		  = page;
        }
        public  override ServerWebRequest CreateRequest( ServerWebRequest.ResponseDelegate dlgt )
        {
            return SimAllianceJoinBbs_BbsJoinManage.callDelegate( true, dlgt, m_alliance_id , m_page );
        }
        public  override string LoadResponseFile()
        {
            // Reads text from a copy of the AllianceBBSJoinManageThread resource, then clears the
            // reference before UnloadUnusedAssets so the copy is not held here.
            var textAsset  = UnityEngine.Object.Instantiate( ResourceManager.Load( "AllianceBBSJoinManageThread", typeof(TextAsset)) ) as TextAsset;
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
