/*
 * Wraps each shop and monster-deletion server call in an INetAccessRequest subclass that the
 * shared access code drives. Each class creates its response object once, with the request itself.
 * CreateRequest passes the class's parameters to the matching callDelegate. Parse fills that
 * response from the decoded dictionary, and GetCIResponse and ResponseData hand back the same
 * instance afterwards. Parameters come from an id property or an Init method and must be set
 * before the access starts, because CreateRequest reads them at that point. Most classes also
 * override LoadResponseFile to return text from a bundled TextAsset; the two box-list classes do
 * not.
 */
namespace  Shop
{
	using System;
	using UnityEngine;
	using System.Collections.Generic;

	/////////////////////////////////////////////////////////////////////////////////
	/// CNetBoxListRequest
	public class CNetBoxListRequest : INetAccessRequest
	{
		/// <summary>
		/// The response is allocated once per request object, so repeated accesses through the same
		/// instance parse into, and hand back, this same object.
		/// </summary>
		protected SimShopPackGachaBoxListResponse m_Response = new SimShopPackGachaBoxListResponse();

		// 引数
		public int id { get; set; }

		/// <summary>
		/// Typed view of m_Response for callers once the access has finished; GetCIResponse returns
		/// the same object through the base type.
		/// </summary>
		public SimShopPackGachaBoxListResponse ResponseData
		{
			get { return m_Response; }
		}
	
		
		/// implement for INetAccessRequest
		
		// Response data from server
		public override CIResponse GetCIResponse()
		{
			// The access code reads the parsed result through this base-typed reference.
			return m_Response;
		}
		
		// Create web request
		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			
			// The id property is read at this moment, so it must be assigned before the access
			// starts; dlgt is passed on as the reply callback.
			return SimShopPackGachaBoxList.callDelegate(true, dlgt, id);
		}

		// Dictionaryから読み取る
		public override void Parse(Dictionary<string, object> dict)
		{
			// Parsing is left entirely to the response type; this class adds no checks of its own.
			m_Response.Parse(dict);
		}
	}

	/////////////////////////////////////////////////////////////////////////////////
	/// CNetBoxUpdateListRequest
	public class CNetBoxUpdateListRequest : INetAccessRequest
	{
		/// <summary>
		/// Same shape as CNetBoxListRequest but for the box update list call and its own response
		/// type.
		/// </summary>
		protected SimShopPackGachaBoxUpdateListResponse m_Response = new SimShopPackGachaBoxUpdateListResponse();

		// 引数
		public int id { get; set; }

		/// <summary>
		/// Same object that GetCIResponse returns.
		/// </summary>
		public SimShopPackGachaBoxUpdateListResponse ResponseData
		{
			get { return m_Response; }
		}
		/// implement for INetAccessRequest
		
		// Response data from server
		public override CIResponse GetCIResponse()
		{
			return m_Response;
		}
		
		// Create web request
		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			// Sends whatever id holds now, so set it beforehand.
			return SimShopPackGachaBoxUpdateList.callDelegate(true, dlgt, id);
		}

		// Dictionaryから読み取る
		public override void Parse(Dictionary<string, object> dict)
		{
			// The dictionary goes straight to the response object.
			m_Response.Parse(dict);
		}
	}

	/////////////////////////////////////////////////////////////////////////////////
	/// CNetPackCollectionRequest
	public class CNetPackCollectionRequest : INetAccessRequest
	{
		/// <summary>
		/// This request takes no parameters, so one instance can be sent again without any setup.
		/// </summary>
		protected SimShopPackCollectionResponse m_Response = new SimShopPackCollectionResponse();
		
		public SimShopPackCollectionResponse ResponseData
		{
			get { return m_Response; }
		}

		/// implement for INetAccessRequest
		
		// Response data from server
		public override CIResponse GetCIResponse()
		{
			return m_Response;
		}
		
		// Create web request
		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			// Only the callback is passed, since there is nothing to parameterise.
			return SimShopPackCollection.callDelegate(true, dlgt);
		}

		// ローカルファイルロード処理
		public override string LoadResponseFile()
		{
			// Object.Instantiate clones the loaded TextAsset and the text is read from the clone;
			// the resource must exist at this path as a TextAsset, or the cast leaves obj null.
			UnityEngine.TextAsset obj = UnityEngine.Object.Instantiate( ResourceManager.Load( @"lormenia_response/PackCollection", typeof(UnityEngine.TextAsset) ) ) as UnityEngine.TextAsset;
			string ret = obj.text;
			obj = null;	// 一応
			// Dropping the local reference before UnloadUnusedAssets lets Unity reclaim assets
			// that nothing else references; the returned string does not depend on them.
			Resources.UnloadUnusedAssets();		// 一応
			return ret;
		}

		// Dictionaryから読み取る
		public override void Parse(Dictionary<string, object> dict)
		{
			m_Response.Parse(dict);
		}
	}

	/////////////////////////////////////////////////////////////////////////////////
	/// CNetDeleteRequest
	public class CNetDeleteRequest : INetAccessRequest
	{
		/// <summary>
		/// Unique id of the monster to delete; it stays 0 until Init is called.
		/// </summary>
		protected int	m_UniqueID = 0;
		protected SimMonsterDeleteResponse m_Response = new SimMonsterDeleteResponse();
		
		public SimMonsterDeleteResponse ResponseData
		{
			get { return m_Response; }
		}

		/// <summary>
		/// Call before each access, because CreateRequest reads m_UniqueID when the request is
		/// built.
		/// </summary>
		public void Init(int u_id)
		{
			m_UniqueID = u_id;
		}

		/// implement for INetAccessRequest
		
		// Response data from server
		public override CIResponse GetCIResponse()
		{
			return m_Response;
		}
		
		// Create web request
		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			// Sends the id most recently stored by Init.
			return SimMonsterDelete.callDelegate(true, dlgt, m_UniqueID);
		}

		// ローカルファイルロード処理
		public override string LoadResponseFile()
		{
			// Same local-load pattern as the other classes, pointing at the deletion reply.
			UnityEngine.TextAsset obj = UnityEngine.Object.Instantiate( ResourceManager.Load( @"lormenia_response/MonsterDelete", typeof(UnityEngine.TextAsset) ) ) as UnityEngine.TextAsset;
			string ret = obj.text;
			obj = null;	// 一応
			Resources.UnloadUnusedAssets();		// 一応
			return ret;
		}

		// Dictionaryから読み取る
		public override void Parse(Dictionary<string, object> dict)
		{
			m_Response.Parse(dict);
		}
	}

	/////////////////////////////////////////////////////////////////////////////////
	/// CNetPackExecRequest
	public class CNetPackExecRequest : INetAccessRequest
	{
		/// <summary>
		/// Both values are set by Init and keep them between accesses until Init runs again.
		/// </summary>
		protected int m_ID = 0;
		protected int m_Index = 0;
		protected SimShopPackGachaExecResponse m_Response = new SimShopPackGachaExecResponse();
		
		public SimShopPackGachaExecResponse ResponseData
		{
			get { return m_Response; }
		}

		/// <summary>
		/// Must run before the access starts, since CreateRequest reads both fields.
		/// </summary>
		public void Init(int id, int index)
		{
			m_ID = id;
			m_Index = index;
		}

		/// implement for INetAccessRequest
		
		// Response data from server
		public override CIResponse GetCIResponse()
		{
			return m_Response;
		}
		
		// Create web request
		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			// Arguments go in the order m_ID, then m_Index, as Init stored them.
			return SimShopPackGachaExec.callDelegate(true, dlgt, m_ID, m_Index);
		}

		// ローカルファイルロード処理
		public override string LoadResponseFile()
		{
			// Loads one fixed reply file whatever m_ID and m_Index hold.
			UnityEngine.TextAsset obj = UnityEngine.Object.Instantiate( ResourceManager.Load( @"lormenia_response/GachaExec_Cristal_1", typeof(UnityEngine.TextAsset) ) ) as UnityEngine.TextAsset;
			string ret = obj.text;
			obj = null;	// 一応
			Resources.UnloadUnusedAssets();		// 一応
			return ret;
		}

		// Dictionaryから読み取る
		public override void Parse(Dictionary<string, object> dict)
		{
			m_Response.Parse(dict);
		}
	}

	/////////////////////////////////////////////////////////////////////////////////
	/// CNetPackHistoryRequest
	public class CNetPackHistoryRequest : INetAccessRequest
	{
		/// <summary>
		/// No parameters; the instance can be reused as it is.
		/// </summary>
		protected SimShopPackHistoryResponse m_Response = new SimShopPackHistoryResponse();
		
		public SimShopPackHistoryResponse ResponseData
		{
			get { return m_Response; }
		}

		/// implement for INetAccessRequest
		
		// Response data from server
		public override CIResponse GetCIResponse()
		{
			return m_Response;
		}
		
		// Create web request
		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			// Only the callback is passed.
			return SimShopPackHistory.callDelegate(true, dlgt);
		}

		// ローカルファイルロード処理
		public override string LoadResponseFile()
		{
			// Returns the bundled reply text for the history call.
			UnityEngine.TextAsset obj = UnityEngine.Object.Instantiate( ResourceManager.Load( @"lormenia_response/PackHistory", typeof(UnityEngine.TextAsset) ) ) as UnityEngine.TextAsset;
			string ret = obj.text;
			obj = null;	// 一応
			Resources.UnloadUnusedAssets();		// 一応
			return ret;
		}

		// Dictionaryから読み取る
		public override void Parse(Dictionary<string, object> dict)
		{
			m_Response.Parse(dict);
		}
	}

	/////////////////////////////////////////////////////////////////////////////////
	/// CNetPackLineupRequest
	public class CNetPackLineupRequest : INetAccessRequest
	{
		/// <summary>
		/// Stays 0 until Init sets it.
		/// </summary>
		protected int m_PackID;
		protected SimShopPackGachaListResponse m_Response = new SimShopPackGachaListResponse();
		
		public SimShopPackGachaListResponse ResponseData
		{
			get { return m_Response; }
		}

		/// <summary>
		/// Call before the access starts, because the pack id is read in CreateRequest.
		/// </summary>
		public void Init(int packid)
		{
			m_PackID = packid;
		}

		/// implement for INetAccessRequest
		
		// Response data from server
		public override CIResponse GetCIResponse()
		{
			return m_Response;
		}
		
		// Create web request
		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			// Copies the field to a local first; the value sent is whatever Init last stored.
			int id = m_PackID;
			return SimShopPackGachaList.callDelegate(true, dlgt, id);
		}

		// ローカルファイルロード処理
		public override string LoadResponseFile()
		{
			// Loads the same bundled reply whatever pack id was set.
			UnityEngine.TextAsset obj = UnityEngine.Object.Instantiate( ResourceManager.Load( @"lormenia_response/GachaList", typeof(UnityEngine.TextAsset) ) ) as UnityEngine.TextAsset;
			string ret = obj.text;
			obj = null;	// 一応
			Resources.UnloadUnusedAssets();		// 一応
			return ret;
		}

		// Dictionaryから読み取る
		public override void Parse(Dictionary<string, object> dict)
		{
			m_Response.Parse(dict);
		}
	}

	/////////////////////////////////////////////////////////////////////////////////
	/// CNetPacksRequest
	public class CNetPacksRequest : INetAccessRequest
	{
		/// <summary>
		/// No parameters, so nothing needs to be set before sending.
		/// </summary>
		protected SimShopPackGachaResponse m_Response = new SimShopPackGachaResponse();
		
		public SimShopPackGachaResponse ResponseData
		{
			get { return m_Response; }
		}

		/// implement for INetAccessRequest
		
		// Response data from server
		public override CIResponse GetCIResponse()
		{
			return m_Response;
		}
		
		// Create web request
		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			// Only the callback is passed.
			return SimShopPackGacha.callDelegate(true, dlgt);
		}

		// ローカルファイルロード処理
		public override string LoadResponseFile()
		{
			// Returns the bundled reply text for the pack list call.
			UnityEngine.TextAsset obj = UnityEngine.Object.Instantiate( ResourceManager.Load( @"lormenia_response/Gacha", typeof(UnityEngine.TextAsset) ) ) as UnityEngine.TextAsset;
			string ret = obj.text;
			obj = null;	// 一応
			Resources.UnloadUnusedAssets();		// 一応
			return ret;
		}

		// Dictionaryから読み取る
		public override void Parse(Dictionary<string, object> dict)
		{
			m_Response.Parse(dict);
		}
	}

}   // Shop
