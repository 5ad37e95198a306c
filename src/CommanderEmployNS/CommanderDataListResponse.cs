/*
 * Request objects for the commander and executive employ screens, each pairing a server call with
 * the response object that parses its reply. CreateRequest builds the web request, and Parse
 * forwards the reply dictionary into the response created with the object. GetCIResponse and
 * ResponseData both return that same response, so parsed values are read back through it.
 * LoadResponseFile supplies canned reply text from resources for the commander list and add
 * requests and an empty string for the others. CNetCommonRequest holds the shared plumbing for the
 * executive requests, whose subclasses override only CreateRequest.
 */
using System;
using System.Collections.Generic;


namespace CommanderEmployNS
{
	public class CNetCommanderListRequest : Shop.INetAccessRequest
	{
		/// <summary>
		/// Created once per request object and filled in place by Parse, so parsing twice into one
		/// object overwrites the earlier result.
		/// </summary>
		protected SimCommanderEmployListResponse m_Response = new SimCommanderEmployListResponse();

		public CNetCommanderListRequest()
		{
		}

		public SimCommanderEmployListResponse ResponseData
		{
			get { return m_Response; }
		}

		public override CIResponse GetCIResponse()
		{
			return m_Response;
		}

		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			return SimCommanderEmployList.callDelegate(true,dlgt);
		}

		public override string LoadResponseFile()
		{
			// Loads the text asset, copies it with Instantiate and reads its text; the reference
			// is cleared before UnloadUnusedAssets so that the copy counts as unused.
			UnityEngine.Object obj = (UnityEngine.Object)ResourceManager.Load("lormenia_response/CommanderAddMenu",typeof(UnityEngine.TextAsset));
			UnityEngine.TextAsset asset1 = UnityEngine.Object.Instantiate(obj) as UnityEngine.TextAsset;
			string s1 = asset1.text;
			asset1 = null;
			UnityEngine.Resources.UnloadUnusedAssets();
			return s1;
		}

		public override void Parse(Dictionary<string,object> dict)
		{
			m_Response.Parse(dict);
		}
	}

	public class CNetCommanderAddRequest : Shop.INetAccessRequest
	{
		protected int m_CommanderID;
		protected int m_NameID;
		protected SimCommanderEmployAddResponse m_Response = new SimCommanderEmployAddResponse();

		public CNetCommanderAddRequest()
		{
		}

		public SimCommanderEmployAddResponse ResponseData
		{
			get { return m_Response; }
		}

		public override CIResponse GetCIResponse()
		{
			return m_Response;
		}

		/// <summary>
		/// Must be called before CreateRequest; otherwise both ids are sent as 0.
		/// </summary>
		public void Init(int c_id,int n_id)
		{
			m_CommanderID = c_id;
			m_NameID = n_id;
		}

		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			return SimCommanderEmployAdd.callDelegate(true,dlgt,m_CommanderID,m_NameID);
		}

		public override string LoadResponseFile()
		{
			UnityEngine.Object obj = (UnityEngine.Object)ResourceManager.Load("lormenia_response/CommanderAddExec",typeof(UnityEngine.TextAsset));
			UnityEngine.TextAsset asset1 = UnityEngine.Object.Instantiate(obj) as UnityEngine.TextAsset;
			string s1 = asset1.text;
			asset1 = null;
			UnityEngine.Resources.UnloadUnusedAssets();
			return s1;
		}

		public override void Parse(Dictionary<string,object> dict)
		{
			m_Response.Parse(dict);
		}
	}

	public class CNetCommanderEmploymentListRequest : Shop.INetAccessRequest
	{
		protected SimCommanderEmploymentListResponse m_Response = new SimCommanderEmploymentListResponse();

		public CNetCommanderEmploymentListRequest()
		{
		}

		public SimCommanderEmploymentListResponse ResponseData
		{
			get { return m_Response; }
		}

		public override CIResponse GetCIResponse()
		{
			return m_Response;
		}

		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			return SimCommanderEmploymentList.callDelegate(true,dlgt);
		}

		public override string LoadResponseFile()
		{
			// No canned reply exists for this request, so an empty string is returned.
			return string.Empty;
		}

		public override void Parse(Dictionary<string,object> dict)
		{
			m_Response.Parse(dict);
		}
	}

	public class CNetCommanderEmploymentExecRequest : Shop.INetAccessRequest
	{
		protected int m_flag_id;
		protected SimCommanderEmploymentExecResponse m_Response = new SimCommanderEmploymentExecResponse();

		public CNetCommanderEmploymentExecRequest()
		{
		}

		public SimCommanderEmploymentExecResponse ResponseData
		{
			get { return m_Response; }
		}

		public override CIResponse GetCIResponse()
		{
			return m_Response;
		}

		/// <summary>
		/// Must be called before CreateRequest; otherwise flag id 0 is sent.
		/// </summary>
		public void Init(int flag_id)
		{
			m_flag_id = flag_id;
		}

		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			return SimCommanderEmploymentExec.callDelegate(true,dlgt,m_flag_id);
		}

		public override string LoadResponseFile()
		{
			return string.Empty;
		}

		public override void Parse(Dictionary<string,object> dict)
		{
			m_Response.Parse(dict);
		}
	}

	/// <summary>
	/// The response type needs a parameterless constructor because the field below creates it with
	/// new().
	/// </summary>
	public class CNetCommonRequest<USE_SIM_CLASS> : Shop.INetAccessRequest where USE_SIM_CLASS : CIResponseEX, new()
	{
		protected USE_SIM_CLASS m_Response = new USE_SIM_CLASS();

		public CNetCommonRequest()
		{
		}

		public USE_SIM_CLASS ResponseData
		{
			get { return m_Response; }
		}

		public override CIResponse GetCIResponse()
		{
			return m_Response;
		}

		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			// The shared version builds no web request and returns null; each executive subclass
			// overrides it.
			return null;
		}

		public override string LoadResponseFile()
		{
			return string.Empty;
		}

		public override void Parse(Dictionary<string,object> _dic)
		{
			m_Response.Parse(_dic);
		}
	}

	public class CNetExecutiveListRequest : CNetCommonRequest<SimExecutiveEmployListResponse>
	{
		public CNetExecutiveListRequest()
		{
		}

		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			return SimExecutiveEmployListResponse.callDelegate(true,dlgt);
		}
	}

	public class CNetExecutiveEmployRequest : CNetCommonRequest<SimExecutiveEmployResponse>
	{
		/// <summary>
		/// Public fields that the caller sets before CreateRequest; they are passed to the server
		/// call in this order.
		/// </summary>
		public int numExecutiveID;
		public int numExecutiveNameID;
		public int numBaseID;
		public int numSlotID;

		public CNetExecutiveEmployRequest()
		{
		}

		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			return SimExecutiveEmployResponse.callDelegate(true,dlgt,numExecutiveID,numExecutiveNameID,numBaseID,numSlotID);
		}
	}

	public class CNetExecutiveDismissRequest : CNetCommonRequest<SimExecutiveDismissResponse>
	{
		/// <summary>
		/// Set by the caller before CreateRequest; both default to 0.
		/// </summary>
		public int numExecutiveID;
		public int numExecutiveNameID;

		public CNetExecutiveDismissRequest()
		{
		}

		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			return SimExecutiveDismissResponse.callDelegate(true,dlgt,numExecutiveID,numExecutiveNameID);
		}
	}
}
