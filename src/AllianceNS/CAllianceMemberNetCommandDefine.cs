/*
 * Defines one request class per server call, all built the same way. A caller sets the call's
 * parameters with Init, and CreateRequest passes those fields, after a leading true and the
 * response delegate, to the matching callDelegate. Parse fills the single response object that
 * both ResponseData and GetCIResponse return. LoadResponseFile returns the text of a TextAsset
 * resource named after the call. AllianceMemberAppScript uses CNetMemberRequest this way, reading
 * ResponseData.data once the access has finished.
 */
using UnityEngine;

namespace AllianceNS
{
	public class CNetMemberRequest : Shop.INetAccessRequest
	{	
		/// <summary>
		/// Stays -1 until Init is called; CreateRequest sends whatever value is here.
		/// </summary>
		protected int m_alliance_id = -1;
		/// <summary>
		/// Created once per request object, so every Parse fills this same instance.
		/// </summary>
		protected SimAllianceMemberResponse m_Response = new SimAllianceMemberResponse();
		public CNetMemberRequest () { }
		
		public SimAllianceMemberResponse ResponseData    	{ get { return m_Response; } }
		public override CIResponse GetCIResponse () { return m_Response; }
						
		////////////////////////////////////////////////
		public void Init (int alliance_id)     { m_alliance_id = alliance_id; }
		////////////////////////////////////////////////
		
		public override ServerWebRequest CreateRequest (ServerWebRequest.ResponseDelegate dlgt)
        { return SimAllianceMember.callDelegate (true, dlgt,	m_alliance_id
																			); }

		//------------------------------------------------------
		public override string LoadResponseFile ()
		{
			// Instantiate returns a copy of the loaded TextAsset; its text is read into a string
			// before Resources.UnloadUnusedAssets runs, so the returned value does not depend on
			// the asset staying loaded.
			TextAsset txt = (TextAsset)UnityEngine.Object.Instantiate(ResourceManager.Load("AllianceMember", typeof(TextAsset)));
			string rsp = txt.text;
			txt = null;
			Resources.UnloadUnusedAssets();
			return rsp;
        }
        //------------------------------------------------------
        public override void Parse (System.Collections.Generic.Dictionary<string, object> dict)
		{
			// All parsing is done by the response object, which keeps the result for ResponseData.
			m_Response.Parse(dict);
		}
	}
	///////////////
	public class CNetBBSJoinReqCancelRequest : Shop.INetAccessRequest
	{	
		/// <summary>
		/// Has no initializer, so it is 0 rather than -1 until Init is called.
		/// </summary>
		private int m_alliance_id;
		protected SimAllianceBBSJoinReqCancelResponse m_Response = new SimAllianceBBSJoinReqCancelResponse();
		public CNetBBSJoinReqCancelRequest () { }
		/// <summary>
		/// Sets only the id; the true flag and the delegate are added in CreateRequest.
		/// </summary>
		public void Init (int alliance_id)     { m_alliance_id = alliance_id; }
		
		public SimAllianceBBSJoinReqCancelResponse ResponseData    	{ get { return m_Response; } }
		public override CIResponse GetCIResponse () { return m_Response; }
						
		////////////////////////////////////////////////
		public override ServerWebRequest CreateRequest (ServerWebRequest.ResponseDelegate dlgt)
        { return SimAllianceBBSJoinReqCancel.callDelegate (true, dlgt,	m_alliance_id                                                 		); }

		//------------------------------------------------------
		public override string LoadResponseFile ()
		{
			// Same loading steps as the other requests in this namespace, with only the resource
			// name differing.
			TextAsset txt = (TextAsset)UnityEngine.Object.Instantiate(ResourceManager.Load("AllianceBBSJoinReqCancel", typeof(TextAsset)));
			string rsp = txt.text;
			txt = null;
			Resources.UnloadUnusedAssets();
			return rsp;
        }
        //------------------------------------------------------
        public override void Parse (System.Collections.Generic.Dictionary<string, object> dict)
		{
			// Fills the response that both ResponseData and GetCIResponse return.
			m_Response.Parse(dict);
		}
	}
	////////////////////
	public class CNetBBSJoinReqRequest : Shop.INetAccessRequest
	{	
		/// <summary>
		/// Sent after the alliance id and stays null until Init sets it.
		/// </summary>
		protected string m_comment;
		/// <summary>
		/// Stays -1 until Init is called.
		/// </summary>
		protected int m_alliance_id = -1;
		protected SimAllianceBBSJoinReqResponse m_Response = new SimAllianceBBSJoinReqResponse();
		public CNetBBSJoinReqRequest () { }
		
		public SimAllianceBBSJoinReqResponse ResponseData    	{ get { return m_Response; } }
		public override CIResponse GetCIResponse () { return m_Response; }
						
		////////////////////////////////////////////////
		public void Init (int alliance_id, string comment)     { m_alliance_id = alliance_id; m_comment = comment; }
		////////////////////////////////////////////////
		
		public override ServerWebRequest CreateRequest (ServerWebRequest.ResponseDelegate dlgt)
        { return SimAllianceBBSJoinReq.callDelegate (true, dlgt,	m_alliance_id,
																					m_comment
																			); }

		//------------------------------------------------------
		public override string LoadResponseFile ()
		{
			// The returned string is all that remains once the local asset reference is cleared
			// and unused assets are unloaded.
			TextAsset txt = (TextAsset)UnityEngine.Object.Instantiate(ResourceManager.Load("AllianceBBSJoinReq", typeof(TextAsset)));
			string rsp = txt.text;
			txt = null;
			Resources.UnloadUnusedAssets();
			return rsp;
        }
        //------------------------------------------------------
        public override void Parse (System.Collections.Generic.Dictionary<string, object> dict)
		{
			m_Response.Parse(dict);
		}
	}
	////////////////
	public class CNetInviteReqCancelRequest : Shop.INetAccessRequest
	{	
		protected SimAllianceInviteReqCancelResponse m_Response = new SimAllianceInviteReqCancelResponse();
		/// <summary>
		/// Stays -1 until Init; CreateRequest passes it as the call's only parameter.
		/// </summary>
		private int m_alliance_id = -1;
		public CNetInviteReqCancelRequest () { }
		
		public SimAllianceInviteReqCancelResponse ResponseData    	{ get { return m_Response; } }
		public override CIResponse GetCIResponse () { return m_Response; }
						
		////////////////////////////////////////////////
		public void Init (int alliance_id)     { m_alliance_id = alliance_id; }
		////////////////////////////////////////////////
		
		public override ServerWebRequest CreateRequest (ServerWebRequest.ResponseDelegate dlgt)
        { return SimAllianceInviteReqCancel.callDelegate (true, dlgt,	m_alliance_id                                                 		); }

		//------------------------------------------------------
		public override string LoadResponseFile ()
		{
			// Loads the response text from the resource named for this call.
			TextAsset txt = (TextAsset)UnityEngine.Object.Instantiate(ResourceManager.Load("AllianceInviteReqCancel", typeof(TextAsset)));
			string rsp = txt.text;
			txt = null;
			Resources.UnloadUnusedAssets();
			return rsp;
        }
        //------------------------------------------------------
        public override void Parse (System.Collections.Generic.Dictionary<string, object> dict)
		{
			m_Response.Parse(dict);
		}
	}
	//////////////////
	public class CNetInviteReqRequest : Shop.INetAccessRequest
	{	
		protected string m_comment;
		protected int m_alliance_id = -1;
		/// <summary>
		/// Stays -1 until Init; it is sent between the alliance id and the comment, in the same
		/// order that Init takes them.
		/// </summary>
		protected int m_state = -1;
		protected SimAllianceInviteReqResponse m_Response = new SimAllianceInviteReqResponse();
		public CNetInviteReqRequest () { }
		
		public SimAllianceInviteReqResponse ResponseData    	{ get { return m_Response; } }
		public override CIResponse GetCIResponse () { return m_Response; }
						
		////////////////////////////////////////////////
		public void Init (int alliance_id, int state, string comment) { m_alliance_id = alliance_id; m_state = state; m_comment = comment; }
		////////////////////////////////////////////////
		
		public override ServerWebRequest CreateRequest (ServerWebRequest.ResponseDelegate dlgt)
        { return SimAllianceInviteReq.callDelegate (true, dlgt,	m_alliance_id,
																					m_state,
																					m_comment
																			); }

		//------------------------------------------------------
		public override string LoadResponseFile ()
		{
			// Loads the response text from the resource named for this call.
			TextAsset txt = (TextAsset)UnityEngine.Object.Instantiate(ResourceManager.Load("AllianceInviteReq", typeof(TextAsset)));
			string rsp = txt.text;
			txt = null;
			Resources.UnloadUnusedAssets();
			return rsp;
        }
        //------------------------------------------------------
        public override void Parse (System.Collections.Generic.Dictionary<string, object> dict)
		{
			m_Response.Parse(dict);
		}
	}
	////////////////
	public class CNetJoinReqCancelRequest : Shop.INetAccessRequest
	{	
		/// <summary>
		/// This request has no parameters and no Init, so the call carries only the true flag and
		/// the delegate.
		/// </summary>
		protected SimAllianceJoinReqCancelResponse m_Response = new SimAllianceJoinReqCancelResponse();
		public CNetJoinReqCancelRequest () { }
		
		public SimAllianceJoinReqCancelResponse ResponseData    	{ get { return m_Response; } }
		public override CIResponse GetCIResponse () { return m_Response; }
						
		////////////////////////////////////////////////
		public override ServerWebRequest CreateRequest (ServerWebRequest.ResponseDelegate dlgt)
        { return SimAllianceJoinReqCancel.callDelegate (true, dlgt		); }

		//------------------------------------------------------
		public override string LoadResponseFile ()
		{
			// Loads the response text from the resource named for this call.
			TextAsset txt = (TextAsset)UnityEngine.Object.Instantiate(ResourceManager.Load("AllianceJoinReqCancel", typeof(TextAsset)));
			string rsp = txt.text;
			txt = null;
			Resources.UnloadUnusedAssets();
			return rsp;
        }
        //------------------------------------------------------
        public override void Parse (System.Collections.Generic.Dictionary<string, object> dict)
		{
			m_Response.Parse(dict);
		}
	}
	//////////////////
	public class CNetJoinReqRequest : Shop.INetAccessRequest
	{	
		protected string m_comment;
		protected int m_alliance_id = -1;
		/// <summary>
		/// Same three parameters, defaults and order as CNetInviteReqRequest, sent through
		/// SimAllianceJoinReq instead.
		/// </summary>
		protected int m_state = -1;
		protected SimAllianceJoinReqResponse m_Response = new SimAllianceJoinReqResponse();
		public CNetJoinReqRequest () { }
		
		public SimAllianceJoinReqResponse ResponseData    	{ get { return m_Response; } }
		public override CIResponse GetCIResponse () { return m_Response; }
						
		////////////////////////////////////////////////
		public void Init (int alliance_id, int state, string comment) { m_alliance_id = alliance_id; m_state = state; m_comment = comment; }
		////////////////////////////////////////////////
		
		public override ServerWebRequest CreateRequest (ServerWebRequest.ResponseDelegate dlgt)
        { return SimAllianceJoinReq.callDelegate (true, dlgt,	m_alliance_id,
																					m_state,
																					m_comment
																			); }

		//------------------------------------------------------
		public override string LoadResponseFile ()
		{
			// Loads the response text from the resource named for this call.
			TextAsset txt = (TextAsset)UnityEngine.Object.Instantiate(ResourceManager.Load("AllianceJoinReq", typeof(TextAsset)));
			string rsp = txt.text;
			txt = null;
			Resources.UnloadUnusedAssets();
			return rsp;
        }
        //------------------------------------------------------
        public override void Parse (System.Collections.Generic.Dictionary<string, object> dict)
		{
			m_Response.Parse(dict);
		}
	}

}
