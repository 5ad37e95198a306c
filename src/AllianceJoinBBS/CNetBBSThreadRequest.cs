/*
 * Request for one page of a join-board thread. Init sets the thread id and page number,
 * CreateRequest passes both to the server call, and Parse writes the result into the response
 * object that ResponseData and GetCIResponse expose. Both inputs stay 0 until Init runs.
 */
using UnityEngine;
using System.Collections.Generic;

namespace AllianceJoinBBS
{
public class CNetBBSThreadRequest : Shop.INetAccessRequest
{
	//--------------------------------
	// Input
	//--------------------------------
	protected int						m_thread_id;
	protected int						m_page;

	//--------------------------------
	// Output
	//--------------------------------
	protected SimAllianceJoinBbsThreadResponse	m_Response = new SimAllianceJoinBbsThreadResponse();

	public CNetBBSThreadRequest() : base() {}

	public SimAllianceJoinBbsThreadResponse ResponseData { get {return m_Response;} }

	public override CIResponse GetCIResponse()
	{
		return m_Response;
	}

	public void Init(
		int thread_id,
		int page
	)
	{
		m_thread_id = thread_id;
		m_page = page;
	}

	public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
	{
		return SimAllianceJoinBbsThread.callDelegate(true, dlgt, m_thread_id, m_page);
	}

	/// <summary>
	/// Bundled thread response text comes from an instantiated copy of the asset, which is left
	/// unreferenced before unused assets are unloaded.
	/// </summary>
	public override string LoadResponseFile()
	{
		TextAsset dataText = Object.Instantiate(ResourceManager.Load("AllianceJoinBBSThread", typeof(TextAsset))) as TextAsset;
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
