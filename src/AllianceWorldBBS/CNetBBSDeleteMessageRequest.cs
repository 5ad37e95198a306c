/*
 * Request for deleting a world-board message. Init records the message id, CreateRequest builds
 * the server call with it, and Parse stores the reply in the response object that both
 * ResponseData and GetCIResponse return. LoadResponseFile gives response text from a bundled text
 * asset.
 */
using UnityEngine;
using System.Collections.Generic;

namespace AllianceWorldBBS
{
public class CNetBBSDeleteMessageRequest : Shop.INetAccessRequest
{
	//--------------------------------
	// Input
	//--------------------------------
	protected int						m_msg_id;

	//--------------------------------
	// Output
	//--------------------------------
	protected SimAllianceWorldBbsDeleteMessageResponse	m_Response = new SimAllianceWorldBbsDeleteMessageResponse();

	public CNetBBSDeleteMessageRequest() : base() {}

	public SimAllianceWorldBbsDeleteMessageResponse ResponseData { get {return m_Response;} }

	public override CIResponse GetCIResponse()
	{
		return m_Response;
	}

	public void Init(int msg_id)
	{
		m_msg_id = msg_id;
	}


	public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
	{
		return SimAllianceWorldBbsDeleteMessage.callDelegate(true, dlgt, m_msg_id);
	}

	/// <summary>
	/// The instantiated copy is needed only for its text, so its reference is dropped before unused
	/// assets are unloaded.
	/// </summary>
	public override string LoadResponseFile()
	{
		TextAsset dataText = Object.Instantiate(ResourceManager.Load("AllianceWorldBbsDeleteMessage", typeof(TextAsset))) as TextAsset;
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
