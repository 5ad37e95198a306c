/*
 * Sends a join-release request for a pair of alliance ids. Init stores the alliance id and the
 * joined alliance id, and CreateRequest forwards them in that order, with the caller's delegate,
 * to SimAllianceJoinBbs_BbsJoinRelease.callDelegate. Parse fills the response object shared by
 * GetCIResponse and ResponseData.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


namespace AllianceJoinBBS_BbsJoinRelease
{
	public class CNetBBSJoinReleaseRequest : Shop.INetAccessRequest
	{
		protected      int                        m_alliance_id;
		protected	   int						  m_join_alliance_id;
		protected      SimAllianceJoinBbs_BbsJoinReleaseResponse m_Response    = new SimAllianceJoinBbs_BbsJoinReleaseResponse();
		public         SimAllianceJoinBbs_BbsJoinReleaseResponse ResponseData { get { return m_Response; } }
		
        //
        //  コール
        //
		public  override CIResponse GetCIResponse() { return m_Response; }
		
        //
        //  リクエスト
        //
        public  void Init( int alliance_id , int join_alliance_id )
        {
            // Both ids stay 0 unless Init runs before CreateRequest.
            m_alliance_id = alliance_id;
			m_join_alliance_id = join_alliance_id;
        }
        public  override ServerWebRequest CreateRequest( ServerWebRequest.ResponseDelegate dlgt )
        {
            return SimAllianceJoinBbs_BbsJoinRelease.callDelegate( true, dlgt, m_alliance_id , m_join_alliance_id );
        }
        public  override string LoadResponseFile()
        {
            // Reads the text of a copy of the AllianceBBSJoinReleaseThread resource, then drops
            // the reference before UnloadUnusedAssets so the copy is not kept alive by this
            // method.
            var textAsset  = UnityEngine.Object.Instantiate( ResourceManager.Load( "AllianceBBSJoinReleaseThread", typeof(TextAsset)) ) as TextAsset;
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
