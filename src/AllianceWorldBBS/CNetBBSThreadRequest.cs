/*
 * Request for one page of a world-board thread. Init sets the thread id and page, CreateRequest
 * sends both, and Parse fills the response object exposed by ResponseData and GetCIResponse. Both
 * inputs default to 0 until Init runs.
 */
using UnityEngine;
using System.Collections.Generic;

namespace AllianceWorldBBS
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
	protected SimAllianceWorldBbsThreadResponse	m_Response = new SimAllianceWorldBbsThreadResponse();

	public CNetBBSThreadRequest() : base() {}

	public SimAllianceWorldBbsThreadResponse ResponseData { get {return m_Response;} }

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
		return SimAllianceWorldBbsThread.callDelegate(true, dlgt, m_thread_id, m_page);
	}

	/// <summary>
	/// Reads text from an instantiated copy of the bundled thread asset; clearing the reference
	/// first leaves that copy free for the unused-asset unload.
	/// </summary>
	public override string LoadResponseFile()
	{
		TextAsset dataText = Object.Instantiate(ResourceManager.Load("AllianceWorldBBSThread", typeof(TextAsset))) as TextAsset;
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
