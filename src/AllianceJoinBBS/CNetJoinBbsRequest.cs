/*
 * Fetches the join board with no parameters, passing only the caller's delegate to
 * SimAllianceJoinBbs.callDelegate. Parse fills the response object that
 * AllianceJoinBBS_TopBBSScript reads through ResponseData for the threads array and is_leader.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace AllianceJoinBBS
{
	public class CNetJoinBBSRequest : Shop.INetAccessRequest
	{
		protected      SimAllianceJoinBbsResponse m_Response    = new SimAllianceJoinBbsResponse();
		public         SimAllianceJoinBbsResponse ResponseData { get { return m_Response; } }
		
        //
        //  コール
        //
		public  override CIResponse GetCIResponse() { return m_Response; }
		
        //
        //  リクエスト
        //
        public  override ServerWebRequest CreateRequest( ServerWebRequest.ResponseDelegate dlgt )
        {
            return SimAllianceJoinBbs.callDelegate( true, dlgt );
        }
        public  override string LoadResponseFile()
        {
            // Text comes from a copy of the AllianceJoinBbs resource; the local reference is
            // cleared before UnloadUnusedAssets.
            var textAsset  = UnityEngine.Object.Instantiate( ResourceManager.Load( "AllianceJoinBbs", typeof(TextAsset)) ) as TextAsset;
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
