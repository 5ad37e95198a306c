/*
 * Builds server requests for the present list and for getting, confirming or deleting presents,
 * singly or in groups. Each request class stores its parameters through Init, passes them to the
 * matching callDelegate in CreateRequest, and parses the reply into a response object created with
 * the instance, which GetCIResponse and ResponseData both return. CPresentPrefetch issues a list
 * request ahead of time and keeps the parsed result in the shared static s_Result for a later
 * reader; Reset clears it.
 */
using UnityEngine;
using System.Collections.Generic;

////////////////////////////////////////////////////////////
//外部からアクセスする
public static class CPresentPrefetch
{
	/// <summary>
	/// Holds the last prefetched list result, or null after Reset; Parse and Error each replace it
	/// with a new request object.
	/// </summary>
	public static PresentNS.CNetPresentListRequest s_Result = null;
	
	public static void Reset()
	{
		s_Result = null;
	}
	
	public static ServerWebRequest Call(ServerWebRequest.ResponseDelegate RecvWebResponseRoot)
	{
		// The fixed arguments, in the order CNetPresentListRequest passes them, are page 0, sort
		// key 0, sort type 1, filter key -1 and filter rarity -1.
		return SimPresentList.callDelegate (true, RecvWebResponseRoot
		                                    , 0
		                                    , 0
		                                    , 1
		                                    , -1
		                                    , -1);
	}
	
	public static CIResponse Parse(Dictionary<string, object> dict)
	{
		// Each Parse builds a new request object, so an s_Result read earlier is left as it was.
		s_Result = new PresentNS.CNetPresentListRequest();
		s_Result.Parse(dict);
		
		return s_Result.GetCIResponse();
	}
	
	public static void Error(ServerConst.RESPONSE_TYPE type, bool isFatal)
	{
		s_Result = new PresentNS.CNetPresentListRequest();
		
		// Records a failure without a server reply: res_code is -1 for a fatal error and 1
		// otherwise, and the message comes from ServerConst.
		s_Result.res_code = isFatal ? -1 : 1;
		s_Result.error = ServerConst.GetUnknownErrorMessage();
	}
}

namespace PresentNS
{
	//==============================================================================
	// プレゼント削除(モンスターの受け取り拒否)リクエスト
	//==============================================================================
	public class CNetPresentDeleteRequest : Shop.INetAccessRequest
	{
		/// <summary>
		/// Ids of every present to delete in one call; null until Init.
		/// </summary>
		protected int[]					m_present_id = null;
		
		protected SimPresentDeleteResponse	m_Response = new SimPresentDeleteResponse();
		
		public SimPresentDeleteResponse ResponseData{ get{ return m_Response; } }
		
		public void Init(int[] id)
		{
			m_present_id = id;
		}
		
		/// <summary>
		/// Returns the same object as ResponseData, so after Parse both show the same parsed reply.
		/// </summary>
		public override CIResponse GetCIResponse()
		{
			return m_Response;
		}
		
		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			return SimPresentDelete.callDelegate(true, dlgt, m_present_id);
		}
		
		public override string LoadResponseFile()
		{
			// Returns an empty string here, as do the multi-get and multi-get-confirm requests,
			// while the single get, confirm and list requests read a bundled text asset.
			return string.Empty;
		}
		
		public override void Parse(Dictionary<string, object> dict)
		{
			m_Response.Parse(dict);
		}
	}
	
	//==============================================================================
	// プレゼント取得リクエスト
	//==============================================================================
	public class CNetPresentGetRequest : Shop.INetAccessRequest
	{
		protected int					m_present_id;
		protected int					m_type;
		
		protected SimPresentGetResponse	m_Response = new SimPresentGetResponse();
		
		public SimPresentGetResponse ResponseData{ get{ return m_Response; } }
		
		/// <summary>
		/// Init takes the type before the id, and CreateRequest passes them in that same order.
		/// </summary>
		public void Init(int type, int id)
		{
			m_type = type;
			m_present_id	= id;
		}
		
		public override CIResponse GetCIResponse()
		{
			return m_Response;
		}
		
		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			return SimPresentGet.callDelegate(true, dlgt, m_type, m_present_id);
		}
		
		public override string LoadResponseFile()
		{
			// Loads the "PresentGet" text asset, reads the text from an instantiated copy, drops
			// the reference and calls Resources.UnloadUnusedAssets so assets no longer referenced
			// can be freed before the string is returned.
			TextAsset asset = Object.Instantiate (ResourceManager.Load ("PresentGet", typeof(TextAsset))) as TextAsset;
			
			string str = asset.text;
			
			asset = null;
			
			Resources.UnloadUnusedAssets ();
			
			return str;
		}
		
		public override void Parse(Dictionary<string, object> dict)
		{
			m_Response.Parse(dict);
		}
	}
	
	//==============================================================================
	// プレゼント取得確認リクエスト
	//==============================================================================
	public class CNetPresentGetConfirmRequest : Shop.INetAccessRequest
	{
		protected int					m_present_id;
		protected int					m_type;
		
		protected SimPresentGetConfirmResponse m_Response = new SimPresentGetConfirmResponse();
		
		public SimPresentGetConfirmResponse ResponseData{ get{ return m_Response; } }

		public void Init(int type, int id)
		{
			m_type = type;
			m_present_id	= id;
		}
		
		public override CIResponse GetCIResponse()
		{
			return m_Response;
		}
		
		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			return SimPresentGetConfirm.callDelegate(true, dlgt, m_type, m_present_id);
		}
		
		public override string LoadResponseFile()
		{
			// Same steps as the single get request, but with the "PresentGetConfirm_full" asset.
			TextAsset asset = Object.Instantiate (ResourceManager.Load ("PresentGetConfirm_full", typeof(TextAsset))) as TextAsset;
			
			string str = asset.text;
			
			asset = null;
			
			Resources.UnloadUnusedAssets ();
			
			return str;
			
		}
		
		public override void Parse(Dictionary<string, object> dict)
		{
			m_Response.Parse(dict);
		}
	}
	
	//==============================================================================
	// プレゼント一覧リクエスト
	//==============================================================================
	public class CNetPresentListRequest : Shop.INetAccessRequest
	{
		/// <summary>
		/// Stays -1 until Init sets a page.
		/// </summary>
		protected int					m_page = -1;
		protected int					m_sort_key;
		protected int					m_sort_type;
		protected int					m_filter_key;
		protected int					m_filter_rarity;
		
		protected SimPresentListResponse	m_Response = new SimPresentListResponse();
		
		public SimPresentListResponse ResponseData{ get{ return m_Response; } }
		
		public override CIResponse GetCIResponse()
		{
			return m_Response;
		}
		
		public void Init(int page, int sort_key, int sort_type, int filter_key, int filter_rarity
		                 )
		{
			m_page = page;
			m_sort_key = sort_key;
			m_sort_type = sort_type;
			m_filter_key = filter_key;
			m_filter_rarity = filter_rarity;
		}
		
		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			// Arguments go in the same order Init took them: page, sort key, sort type, filter
			// key, filter rarity.
			return SimPresentList.callDelegate(true, dlgt, m_page, m_sort_key, m_sort_type, m_filter_key, m_filter_rarity);
		}
		
		public override string LoadResponseFile()
		{
			// Same asset-loading steps as the get request, using the "PresentList" asset.
			TextAsset asset = Object.Instantiate (ResourceManager.Load ("PresentList", typeof(TextAsset))) as TextAsset;
			
			string str = asset.text;
			
			asset = null;
			
			Resources.UnloadUnusedAssets ();
			
			return str;
		}
		
		public override void Parse(Dictionary<string, object> dict)
		{
			m_Response.Parse(dict);
		}
	}
	
	//==============================================================================
	// プレゼント複数取得リクエスト
	//==============================================================================
	public class CNetPresentMultiGetRequest : Shop.INetAccessRequest
	{
		/// <summary>
		/// Ids of all presents taken in one call, plus the type sent with them; they stay null and
		/// 0 until Init.
		/// </summary>
		protected int[]					m_present_id = null;
		protected int					m_type = 0;
		
		protected SimPresentMultiGetResponse	m_Response = new SimPresentMultiGetResponse();
		
		public SimPresentMultiGetResponse ResponseData{ get{ return m_Response; } }
		
		public void Init(int type, int[] id)
		{
			m_type = type;
			m_present_id = id;
		}
		
		public override CIResponse GetCIResponse()
		{
			return m_Response;
		}
		
		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			return SimPresentMultiGet.callDelegate(true, dlgt, m_type, m_present_id);
		}
		
		public override string LoadResponseFile()
		{
			return string.Empty;
		}
		
		public override void Parse(Dictionary<string, object> dict)
		{
			m_Response.Parse(dict);
		}
	}
	
	//==============================================================================
	// プレゼント複数取得確認リクエスト
	//==============================================================================
	public class CNetPresentMultiGetConfirmRequest : Shop.INetAccessRequest
	{
		/// <summary>
		/// Same fields as the multi-get request, sent to the multi-get-confirm call instead.
		/// </summary>
		protected int[]					m_present_id = null;
		protected int					m_type = 0;
		
		protected SimPresentMultiGetConfirmResponse m_Response = new SimPresentMultiGetConfirmResponse();
		
		public SimPresentMultiGetConfirmResponse ResponseData{ get{ return m_Response; } }
		
		public void Init(int type, int[] id)
		{
			m_type = type;
			m_present_id = id;
		}
		
		public override CIResponse GetCIResponse()
		{
			return m_Response;
		}
		
		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			return SimPresentMultiGetConfirm.callDelegate(true, dlgt, m_type, m_present_id);
		}

		public override string LoadResponseFile()
		{
			return string.Empty;
		}
		
		public override void Parse(Dictionary<string, object> dict)
		{
			m_Response.Parse(dict);
		}
	}
}
