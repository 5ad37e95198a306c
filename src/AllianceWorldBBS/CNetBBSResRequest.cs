/*
 * Request for posting a reply to a world-board thread. Init stores the thread id and body,
 * CreateRequest hands both to the server call, and Parse writes into the response object behind
 * ResponseData and GetCIResponse. The writing screen keeps one instance and re-runs Init for each
 * post.
 */
using UnityEngine;
using System.Collections.Generic;

namespace AllianceWorldBBS
{
public class CNetBBSResRequest : Shop.INetAccessRequest
{
	//--------------------------------
	// Input
	//--------------------------------
	protected int						m_thread_id;
	protected string					m_body;

	//--------------------------------
	// Output
	//--------------------------------
	protected SimAllianceWorldBbsResResponse	m_Response = new SimAllianceWorldBbsResResponse();

	public CNetBBSResRequest() : base() {}

	public SimAllianceWorldBbsResResponse ResponseData { get {return m_Response;} }

	public override CIResponse GetCIResponse()
	{
		return m_Response;
	}

	public void Init(
		int thread_id,
		string body
	)
	{
		m_thread_id = thread_id;
		m_body = body;
	}

	public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
	{
		return SimAllianceWorldBbsRes.callDelegate(true, dlgt, m_thread_id, m_body);
	}

	/// <summary>
	/// Bundled reply response text; the reference to the asset copy is dropped before the unload.
	/// </summary>
	public override string LoadResponseFile()
	{
		TextAsset dataText = Object.Instantiate(ResourceManager.Load("AllianceWorldBBSRes", typeof(TextAsset))) as TextAsset;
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
