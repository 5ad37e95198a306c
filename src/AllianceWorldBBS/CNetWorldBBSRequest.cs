/*
 * Request for the world board's main data. It takes no inputs, so CreateRequest builds the server
 * call from the delegate alone and no Init step exists. Parse fills the response object that
 * ResponseData and GetCIResponse return, and LoadResponseFile reads a bundled text asset.
 */
using UnityEngine;
using System.Collections.Generic;

namespace AllianceWorldBBS
{
public class CNetWorldBBSRequest : Shop.INetAccessRequest
{
	//--------------------------------
	// Output
	//--------------------------------
	protected SimAllianceWorldBbsResponse	m_Response = new SimAllianceWorldBbsResponse();

	public CNetWorldBBSRequest() : base() {}

	public SimAllianceWorldBbsResponse ResponseData { get {return m_Response;} }

	public override CIResponse GetCIResponse()
	{
		return m_Response;
	}

	public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
	{
		return SimAllianceWorldBbs.callDelegate(true, dlgt);
	}

	public override string LoadResponseFile()
	{
		TextAsset dataText = Object.Instantiate(ResourceManager.Load("AllianceWorldBbs", typeof(TextAsset))) as TextAsset;
		string data = dataText.text;
		dataText = null;
		Resources.UnloadUnusedAssets();
		return data;
	}

	public override void Parse(Dictionary<string, object> dict)
	{
		m_Response.Parse(dict);
	}
}
}
