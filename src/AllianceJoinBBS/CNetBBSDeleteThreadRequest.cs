/*
 * Request for deleting a join-board thread. Init stores the thread id, CreateRequest builds the
 * server call from it, and Parse fills the response object that both GetCIResponse and
 * ResponseData return. LoadResponseFile supplies response text from a bundled text asset.
 */
using UnityEngine;
using System.Collections.Generic;

namespace AllianceJoinBBS
{
public class CNetBBSDeleteThreadRequest : Shop.INetAccessRequest
{
	//--------------------------------
	// Input
	//--------------------------------
	protected int						m_thread_id;

	//--------------------------------
	// Output
	//--------------------------------
	protected SimAllianceJoinBbsDeleteThreadResponse	m_Response = new SimAllianceJoinBbsDeleteThreadResponse();

	public CNetBBSDeleteThreadRequest() : base() {}

	public SimAllianceJoinBbsDeleteThreadResponse ResponseData { get {return m_Response;} }

	public override CIResponse GetCIResponse()
	{
		return m_Response;
	}

	public void Init(int thread_id)
	{
		m_thread_id = thread_id;
	}


	public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
	{
		return SimAllianceJoinBbsDeleteThread.callDelegate(true, dlgt, m_thread_id);
	}

	/// <summary>
	/// Reads the text from a copy of the asset, then drops the reference to that copy before unused
	/// assets are unloaded, so the copy is not held.
	/// </summary>
	public override string LoadResponseFile()
	{
		TextAsset dataText = Object.Instantiate(ResourceManager.Load("AllianceJoinBbsDeleteThread", typeof(TextAsset))) as TextAsset;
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
