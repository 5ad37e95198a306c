/*
 * Request for replying to a join-board thread. Init stores the thread id and reply body,
 * CreateRequest hands both to the server call, and Parse fills the response object returned by
 * ResponseData and GetCIResponse. The writing screen reuses one instance, so each Init overwrites
 * the previous reply.
 */
using UnityEngine;
using System.Collections.Generic;

namespace AllianceJoinBBS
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
	protected SimAllianceJoinBbsResResponse	m_Response = new SimAllianceJoinBbsResResponse();

	public CNetBBSResRequest() : base() {}

	public SimAllianceJoinBbsResResponse ResponseData { get {return m_Response;} }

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
		return SimAllianceJoinBbsRes.callDelegate(true, dlgt, m_thread_id, m_body);
	}

	/// <summary>
	/// Reads the bundled reply response text; the reference to the copy is cleared before the
	/// unload call.
	/// </summary>
	public override string LoadResponseFile()
	{
		TextAsset dataText = Object.Instantiate(ResourceManager.Load("AllianceJoinBBSRes", typeof(TextAsset))) as TextAsset;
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
