/*
 * Request for deleting a world-board thread by id. Init stores the id, CreateRequest turns it into
 * the server call, and Parse writes into the one response object exposed through ResponseData and
 * GetCIResponse. A bundled text asset supplies response text through LoadResponseFile.
 */
using UnityEngine;
using System.Collections.Generic;

namespace AllianceWorldBBS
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
	protected SimAllianceWorldBbsDeleteThreadResponse	m_Response = new SimAllianceWorldBbsDeleteThreadResponse();

	public CNetBBSDeleteThreadRequest() : base() {}

	public SimAllianceWorldBbsDeleteThreadResponse ResponseData { get {return m_Response;} }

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
		return SimAllianceWorldBbsDeleteThread.callDelegate(true, dlgt, m_thread_id);
	}

	/// <summary>
	/// Only the text of the instantiated copy is kept; the copy is unreferenced before
	/// Resources.UnloadUnusedAssets runs.
	/// </summary>
	public override string LoadResponseFile()
	{
		TextAsset dataText = Object.Instantiate(ResourceManager.Load("AllianceWorldBbsDeleteThread", typeof(TextAsset))) as TextAsset;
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
