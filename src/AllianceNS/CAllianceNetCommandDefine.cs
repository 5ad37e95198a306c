/*
 * Defines more request classes, each building its web request from fields set beforehand and
 * parsing into one response object that it owns. LoadResponseFile returns the text of a TextAsset
 * resource named after each call. CNetMemberBanishExec and CNetSubleaderSet derive from
 * CNetMemberExeRequest and send its inherited m_user_id. CNetMemberBanishMenu and
 * CNetSubleaderMenu derive from CNetMemberMenuRequest and expose their parsed data through
 * GetMenuData.
 */
using UnityEngine;

namespace AllianceNS
{
	public class CNetManageSlaveRequest : Shop.INetAccessRequest
	{	
		protected SimAllianceManageSlaveResponse m_Response = new SimAllianceManageSlaveResponse();

		public CNetManageSlaveRequest () { }
		
		public SimAllianceManageSlaveResponse ResponseData    	{ get { return m_Response; } }
		public override CIResponse GetCIResponse () { return m_Response; }
						
		////////////////////////////////////////////////
		protected int m_alliance_id = -1;
		/// <summary>
		/// Page to request; it is 1 until Init sets it and is sent after the alliance id.
		/// </summary>
		protected int m_Page = 1;
		/// <summary>
		/// Resets the id to -1, so a reused request does not keep an id set by an earlier
		/// two-argument Init.
		/// </summary>
		public void Init (int page)     { m_alliance_id = -1; m_Page = page; }
		public void Init (int allianceid, int page)     { m_alliance_id = allianceid; m_Page = page; }
		////////////////////////////////////////////////
		
		public override ServerWebRequest CreateRequest (ServerWebRequest.ResponseDelegate dlgt)
        { return SimAllianceManageSlave.callDelegate (true, dlgt,	m_alliance_id,
																					m_Page
																			); }

		//------------------------------------------------------
		public override string LoadResponseFile ()
		{
			// The text is read into a string before unused assets are unloaded, so the returned
			// value stays valid.
			TextAsset txt = (TextAsset)UnityEngine.Object.Instantiate(ResourceManager.Load("AllianceManageSlave", typeof(TextAsset)));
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
	/// <summary>
	/// Sends the inherited m_user_id as its only parameter, so that field must hold the target
	/// before CreateRequest runs.
	/// </summary>
	public class CNetMemberBanishExec : CNetMemberExeRequest
	{	
		protected SimAllianceMemberBanishExecResponse m_Response = new SimAllianceMemberBanishExecResponse();
		public CNetMemberBanishExec () { }
		
		public SimAllianceMemberBanishExecResponse ResponseData    	{ get { return m_Response; } }
		public override CIResponse GetCIResponse () { return m_Response; }
						
		////////////////////////////////////////////////
		public override ServerWebRequest CreateRequest (ServerWebRequest.ResponseDelegate dlgt)
        { return SimAllianceMemberBanishExec.callDelegate (true, dlgt,	m_user_id
																			); }

		//------------------------------------------------------
		public override string LoadResponseFile ()
		{
			TextAsset txt = (TextAsset)UnityEngine.Object.Instantiate(ResourceManager.Load("AllianceMemberBanishExec", typeof(TextAsset)));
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
	public class CNetMemberBanishMenu : CNetMemberMenuRequest
	{	
		protected SimAllianceMemberBanishMenuResponse m_Response = new SimAllianceMemberBanishMenuResponse();

		public CNetMemberBanishMenu () { }

		/// <summary>
		/// Lets code that holds a CNetMemberMenuRequest read the parsed menu without knowing which
		/// menu call was made; it reflects the last Parse.
		/// </summary>
		public override SIM_AllianceMemberMenu GetMenuData() { return m_Response.data; }
		
		public SimAllianceMemberBanishMenuResponse ResponseData    	{ get { return m_Response; } }
		public override CIResponse GetCIResponse () { return m_Response; }
						
		////////////////////////////////////////////////
		public override ServerWebRequest CreateRequest (ServerWebRequest.ResponseDelegate dlgt)
        { return SimAllianceMemberBanishMenu.callDelegate (true, dlgt
																			); }

		//------------------------------------------------------
		public override string LoadResponseFile ()
		{
			TextAsset txt = (TextAsset)UnityEngine.Object.Instantiate(ResourceManager.Load("AllianceMemberBanishMenu", typeof(TextAsset)));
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
	public class CNetRecruit : Shop.INetAccessRequest
	{	
		protected SimAllianceRecruitResponse m_Response = new SimAllianceRecruitResponse();
		public CNetRecruit () { }
		
		public SimAllianceRecruitResponse ResponseData    	{ get { return m_Response; } }
		public override CIResponse GetCIResponse () { return m_Response; }
						
		////////////////////////////////////////////////
		protected int m_flag;
		/// <summary>
		/// m_flag is sent as the call's only parameter and is 0 until this runs.
		/// </summary>
		public void Init (int flg) { m_flag = flg; }
		////////////////////////////////////////////////
		
		public override ServerWebRequest CreateRequest (ServerWebRequest.ResponseDelegate dlgt)
        { return SimAllianceRecruit.callDelegate (true, dlgt,	m_flag
																			); }

		//------------------------------------------------------
		public override string LoadResponseFile ()
		{
			TextAsset txt = (TextAsset)UnityEngine.Object.Instantiate(ResourceManager.Load("AllianceRecruit", typeof(TextAsset)));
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
	/// <summary>
	/// Unlike the other CNetMemberExeRequest types shown, CreateRequest here passes no user id,
	/// only the true flag and the delegate.
	/// </summary>
	public class CNetSubleaderClear : CNetMemberExeRequest
	{	
		protected SimAllianceSubleaderClearResponse m_Response = new SimAllianceSubleaderClearResponse();
		public CNetSubleaderClear () { }
		
		public SimAllianceSubleaderClearResponse ResponseData    	{ get { return m_Response; } }
		public override CIResponse GetCIResponse () { return m_Response; }
						
		////////////////////////////////////////////////
		public override ServerWebRequest CreateRequest (ServerWebRequest.ResponseDelegate dlgt)
        { return SimAllianceSubleaderClear.callDelegate (true, dlgt		); }

		//------------------------------------------------------
		public override string LoadResponseFile ()
		{
			TextAsset txt = (TextAsset)UnityEngine.Object.Instantiate(ResourceManager.Load("AllianceSubleaderClear", typeof(TextAsset)));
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
	public class CNetSubleaderMenu : CNetMemberMenuRequest
	{	
		protected SimAllianceSubleaderMenuResponse m_Response = new SimAllianceSubleaderMenuResponse();

		public CNetSubleaderMenu () { }

		/// <summary>
		/// Same GetMenuData contract as CNetMemberBanishMenu, returning this response's data.
		/// </summary>
		public override SIM_AllianceMemberMenu GetMenuData() { return m_Response.data; }
		
		public SimAllianceSubleaderMenuResponse ResponseData    	{ get { return m_Response; } }
		public override CIResponse GetCIResponse () { return m_Response; }
						
		////////////////////////////////////////////////
		public override ServerWebRequest CreateRequest (ServerWebRequest.ResponseDelegate dlgt)
        { return SimAllianceSubleaderMenu.callDelegate (true, dlgt
																			); }

		//------------------------------------------------------
		public override string LoadResponseFile ()
		{
			TextAsset txt = (TextAsset)UnityEngine.Object.Instantiate(ResourceManager.Load("AllianceSubleaderMenu", typeof(TextAsset)));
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
	/// <summary>
	/// Sends m_user_id as its only parameter, in the same way as CNetMemberBanishExec.
	/// </summary>
	public class CNetSubleaderSet : CNetMemberExeRequest
	{	
		protected SimAllianceSubleaderSetResponse m_Response = new SimAllianceSubleaderSetResponse();
		public CNetSubleaderSet () { }
		
		public SimAllianceSubleaderSetResponse ResponseData    	{ get { return m_Response; } }
		public override CIResponse GetCIResponse () { return m_Response; }
						
		////////////////////////////////////////////////
		public override ServerWebRequest CreateRequest (ServerWebRequest.ResponseDelegate dlgt)
        { return SimAllianceSubleaderSet.callDelegate (true, dlgt,	m_user_id
																			); }

		//------------------------------------------------------
		public override string LoadResponseFile ()
		{
			TextAsset txt = (TextAsset)UnityEngine.Object.Instantiate(ResourceManager.Load("AllianceSubleaderSet", typeof(TextAsset)));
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
}
