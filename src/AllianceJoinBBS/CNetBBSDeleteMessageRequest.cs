/*
 * Sends a delete for one join-board message. Init stores the id, and CreateRequest gives it with
 * the caller's delegate to SimAllianceJoinBbsDeleteMessage.callDelegate. Parse writes into the
 * response object returned by both GetCIResponse and ResponseData.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


namespace AllianceJoinBBS
{
	public class CNetBBSDeleteMessageRequest : Shop.INetAccessRequest
	{
		protected      int                m_msg_id;
		protected      SimAllianceJoinBbsDeleteMessageResponse m_Response    = new SimAllianceJoinBbsDeleteMessageResponse();
		public         SimAllianceJoinBbsDeleteMessageResponse ResponseData { get { return m_Response; } }
		
        //
        //  コール
        //
		public  override CIResponse GetCIResponse() { return m_Response; }
		
        //
        //  リクエスト
        //
        public  void Init( int msg_id )
        {
            // If Init is skipped, CreateRequest sends the default message id 0.
            m_msg_id = msg_id;
        }
        public  override ServerWebRequest CreateRequest( ServerWebRequest.ResponseDelegate dlgt )
        {
            return SimAllianceJoinBbsDeleteMessage.callDelegate( true, dlgt, m_msg_id );
        }
        public  override string LoadResponseFile()
        {
            // Returns the text of a copy of the AllianceJoinBbsDeleteMessage resource, releasing
            // the reference before UnloadUnusedAssets so this method keeps nothing alive.
            var textAsset  = UnityEngine.Object.Instantiate( ResourceManager.Load( "AllianceJoinBbsDeleteMessage", typeof(TextAsset)) ) as TextAsset;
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
