/*
 * Request for alliance data. Init sets the alliance id, CreateRequest picks the form of the server
 * call from it, and Parse fills the response whose data the boot step stores in
 * AllianceContextScript. The prefetch helpers also create instances and call Parse on them
 * directly.
 */
using UnityEngine;
using System.Collections.Generic;

namespace AllianceNS
{
public class CNetAllianceRequest : Shop.INetAccessRequest
{
	//--------------------------------
	// Input
	//--------------------------------
	protected int						m_alliance_id = -1;

	//--------------------------------
	// Output
	//--------------------------------
	protected SimAllianceResponse		m_Response = new SimAllianceResponse();

	public CNetAllianceRequest() : base() { }

	public SimAllianceResponse ResponseData { get { return m_Response; } }

	public override CIResponse GetCIResponse()
	{
		return m_Response;
	}

	public void Init(int alliance_id)
	{
		m_alliance_id = alliance_id;
	}

	public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
	{
		// A negative id, including the default -1 when Init was never called, uses the id-less
		// call; 0 and above pass the id.
		if(m_alliance_id < 0) {
			return SimAlliance.callDelegate(true, dlgt);
		}
		else {
			return SimAlliance.callDelegate(true, dlgt, m_alliance_id);
		}
	}

	public override string LoadResponseFile()
	{
		TextAsset text = Object.Instantiate(ResourceManager.Load("Alliance", typeof(TextAsset))) as TextAsset;
		string data = text.text;
		text = null;
		Resources.UnloadUnusedAssets();
		return data;
	}

	public override void Parse(Dictionary<string, object> dict)
	{
		m_Response.Parse(dict);
	}
}
}
