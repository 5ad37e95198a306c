/*
 * Sends a delete for one alliance board message. Init stores the id, and CreateRequest passes it
 * with the caller's delegate to SimAllianceBbsDeleteMessage.callDelegate. Parse fills the one
 * response object that GetCIResponse and ResponseData both return.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


namespace AllianceBBS
{
	public class CNetBBSDeleteMessageRequest : Shop.INetAccessRequest
	{
		protected      int                m_msg_id;
		protected      SimAllianceBbsDeleteMessageResponse m_Response    = new SimAllianceBbsDeleteMessageResponse();
		public         SimAllianceBbsDeleteMessageResponse ResponseData { get { return m_Response; } }
		
        //
        //  コール
        //
		public  override CIResponse GetCIResponse() { return m_Response; }
		
        //
        //  リクエスト
        //
        public  void Init( int msg_id )
        {
            // Call Init before CreateRequest, or the field's default of 0 is sent as the message
            // id.
            m_msg_id = msg_id;
        }
        public  override ServerWebRequest CreateRequest( ServerWebRequest.ResponseDelegate dlgt )
        {
            return SimAllianceBbsDeleteMessage.callDelegate( true, dlgt, m_msg_id );
        }
        public  override string LoadResponseFile()
        {
            // Reads the text from an instantiated copy of the AllianceBbsDeleteMessage resource,
            // then drops that reference before UnloadUnusedAssets so this method no longer holds
            // the copy.
            var textAsset  = UnityEngine.Object.Instantiate( ResourceManager.Load( "AllianceBbsDeleteMessage", typeof(TextAsset)) ) as TextAsset;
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
