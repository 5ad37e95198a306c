/*
 * Holds one request for the join list of a board thread. Init stores the thread id, CreateRequest
 * builds the server call with it, and Parse fills the response returned by ResponseData and
 * GetCIResponse. LoadResponseFile returns the text of a bundled response resource.
 */
using System;
using System.Collections.Generic;//Listを使用する
using UnityEngine;

// 掲示板 掲示板招待承諾リスト取得情報 request
namespace AllianceBBSSharingList {
	public class CNetAllianceBBSSharingListRequest : Shop.INetAccessRequest
	{
		protected int                           m_thread_id = 0;                                    //掲示板ID
		/// <summary>
		/// A single response object for each request instance, refilled by each Parse.
		/// </summary>
		protected SimAllianceJoinBbs_BbsJoinListResponse    m_Response	= new SimAllianceJoinBbs_BbsJoinListResponse();

		public SimAllianceJoinBbs_BbsJoinListResponse ResponseData
		{
			get { return m_Response; }
		}

		public override CIResponse GetCIResponse()
		{
			return m_Response;
		}

        public void Init( int thread_id )
		{
            m_thread_id = thread_id;
		}

        public override ServerWebRequest CreateRequest( ServerWebRequest.ResponseDelegate dlgt )
		{
			return SimAllianceJoinBbs_BbsJoinList.callDelegate( true, dlgt, m_thread_id );
		}

		public override string LoadResponseFile()
		{
			// The asset is instantiated and its text copied before unused assets are unloaded.
			TextAsset obj = UnityEngine.Object.Instantiate( ResourceManager.Load("lormenia_response/BbsJoinList", typeof(TextAsset)) ) as TextAsset;
			string ret = obj.text;
			obj = null;
			Resources.UnloadUnusedAssets();
			return ret;
		}

		public override void Parse( Dictionary<string,object>dict )
		{
			m_Response.Parse( dict );
		}
	};
} // namespace AllianceBBSSharingList
