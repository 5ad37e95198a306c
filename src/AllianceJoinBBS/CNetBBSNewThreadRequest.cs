/*
 * Request for starting a join-board thread. Init stores the subject and body, and CreateRequest
 * passes them in that order to the server call. Parse writes into the single response object
 * exposed by both ResponseData and GetCIResponse. Init must run before CreateRequest, or both
 * inputs are null.
 */
using UnityEngine;
using System.Collections.Generic;

namespace AllianceJoinBBS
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
	protected SimAllianceJoinBbsNewThreadResponse	m_Response = new SimAllianceJoinBbsNewThreadResponse();

	public CNetBBSNewThreadRequest() : base() {}

	public SimAllianceJoinBbsNewThreadResponse ResponseData { get {return m_Response;} }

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
		return SimAllianceJoinBbsNewThread.callDelegate(true, dlgt, m_subject, m_body);
	}

	/// <summary>
	/// Bundled response text is read from an instantiated copy of the asset, which is released
	/// before unused assets are unloaded.
	/// </summary>
	public override string LoadResponseFile()
	{
		TextAsset dataText = Object.Instantiate(ResourceManager.Load("AllianceJoinBbsNewThread", typeof(TextAsset))) as TextAsset;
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
