/*
 * Request for creating a world-board thread. Init records the subject and then the body,
 * CreateRequest sends them in that order, and Parse writes the reply into the response object that
 * ResponseData and GetCIResponse share. If Init is skipped, both strings are null when the call is
 * built.
 */
using UnityEngine;
using System.Collections.Generic;

namespace AllianceWorldBBS
{
public class CNetBBSNewThreadRequest : Shop.INetAccessRequest
{
	//--------------------------------
	// Input
	//--------------------------------
	protected string					m_subject;
	protected string					m_body;

	//--------------------------------
	// Output
	//--------------------------------
	protected SimAllianceWorldBbsNewThreadResponse	m_Response = new SimAllianceWorldBbsNewThreadResponse();

	public CNetBBSNewThreadRequest() : base() {}

	public SimAllianceWorldBbsNewThreadResponse ResponseData { get {return m_Response;} }

	public override CIResponse GetCIResponse()
	{
		return m_Response;
	}

	public void Init(
		string subject,
		string body
	)
	{
		m_subject = subject;
		m_body = body;
	}

	public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
	{
		return SimAllianceWorldBbsNewThread.callDelegate(true, dlgt, m_subject, m_body);
	}

	/// <summary>
	/// Response text is read from a copy of the bundled asset, which is released ahead of the
	/// unused-asset unload that follows.
	/// </summary>
	public override string LoadResponseFile()
	{
		TextAsset dataText = Object.Instantiate(ResourceManager.Load("AllianceWorldBbsNewThread", typeof(TextAsset))) as TextAsset;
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
