/*
 * Request for reporting one world-board message. Init takes the thread id and message id,
 * CreateRequest sends both, and Parse fills the response object returned by ResponseData and
 * GetCIResponse. No bundled response asset is read.
 */
using System.Collections.Generic;

namespace AllianceWorldBBS
{
public class CNetBBSReportRequest : Shop.INetAccessRequest
{
	//--------------------------------
	// Input
	//--------------------------------
	protected int						m_thread_id;
	protected int						m_message_id;

	//--------------------------------
	// Output
	//--------------------------------
	protected SimAllianceWorldBbsReportResponse	m_Response = new SimAllianceWorldBbsReportResponse();

	public CNetBBSReportRequest() : base() {}

	public SimAllianceWorldBbsReportResponse ResponseData { get {return m_Response;} }

	public override CIResponse GetCIResponse()
	{
		return m_Response;
	}

	public void Init(
		int thread_id,
		int message_id
	)
	{
		m_thread_id = thread_id;
		m_message_id = message_id;
	}

	public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
	{
		return SimAllianceWorldBbsReport.callDelegate(true, dlgt, m_thread_id, m_message_id);
	}

	/// <summary>
	/// Always empty, because this request reads no text asset.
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
