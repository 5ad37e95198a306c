/*
 * Request for translating a world-board message. Init takes the thread id, the message id and the
 * from and to language numbers, and CreateRequest forwards all four in that order. Parse fills the
 * response object that both ResponseData and GetCIResponse return.
 */
using System.Collections.Generic;

namespace AllianceWorldBBS
{
public class CNetBBSTranslateRequest : Shop.INetAccessRequest
{
	//--------------------------------
	// Input
	//--------------------------------
	protected int						m_thread_id;
	protected int						m_message_id;
	protected int						m_lang_from;
	protected int						m_lang_to;

	//--------------------------------
	// Output
	//--------------------------------
	protected SimAllianceWorldBbsTranslateResponse	m_Response = new SimAllianceWorldBbsTranslateResponse();

	public CNetBBSTranslateRequest() : base() {}

	public SimAllianceWorldBbsTranslateResponse ResponseData { get {return m_Response;} }

	public override CIResponse GetCIResponse()
	{
		return m_Response;
	}

	public void Init(
		int thread_id,
		int message_id,
		int lang_from,
		int lang_to
	)
	{
		m_thread_id = thread_id;
		m_message_id = message_id;
		m_lang_from = lang_from;
		m_lang_to = lang_to;
	}

	public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
	{
		return SimAllianceWorldBbsTranslate.callDelegate(true, dlgt, m_thread_id, m_message_id, m_lang_from, m_lang_to);
	}

	/// <summary>
	/// Unlike most world-board requests, this one reads no bundled response asset, so the result is
	/// always empty.
	/// </summary>
	public override string LoadResponseFile()
	{
		return string.Empty;
	}

	public override void Parse(Dictionary<string, object> dict)
	{
		m_Response.Parse(dict);
	}
}
}
