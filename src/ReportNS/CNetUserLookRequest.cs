/*
 * Holds the parameters of one user report look request and passes them to
 * SimReportUserReportLook.callDelegate when a server request is built. It parses the answer into
 * one SimReportLookResponse, which ResponseData and GetCIResponse both return. Call Init before
 * CreateRequest; otherwise the report id and type stay 0 and the page stays 1. LoadResponseFile
 * supplies canned response text from a resource in place of the server.
 */
using System;
using System.Collections.Generic;

namespace ReportNS
{
	//------------------------------------------------------------------------------------
	public class CNetUserLookRequest : Shop.INetAccessRequest
{
		protected	int						m_report_id;
		protected	int						m_type;
		/// <summary>
		/// Created with the request, so each Parse fills this same object and callers read it
		/// through either accessor.
		/// </summary>
		protected SimReportLookResponse m_Response = new SimReportLookResponse();
		protected	int						m_page = 1;

		//--------------------------------------------------------------------------------
		public CNetUserLookRequest()
		{
		}

		/**************************************************************************************/
		/// [I/F]CIRequest
		/**************************************************************************************/
		public SimReportLookResponse	ResponseData	{ get { return m_Response; } }
		public override CIResponse GetCIResponse() { return m_Response; }

		/// <summary>
		/// Only stores the values; nothing is sent until CreateRequest runs.
		/// </summary>
		public void Init( int report_id, int type, int page )
		{
			m_report_id = report_id;
			m_type = type;
			m_page = page;
		}

		//--------------------------------------------------------------------
		// サーバへリクエストを行う
		public override ServerWebRequest CreateRequest( ServerWebRequest.ResponseDelegate dlgt )
		{
			return( SimReportUserReportLook.callDelegate( true, dlgt, m_report_id, m_type, m_page ) );
		}
	
		//--------------------------------------------------------------------
		// ダミー応答ファイルの内容を返す
		public override string LoadResponseFile()
		{
			// Instantiates the text asset and reads its text, then drops the reference so
			// UnloadUnusedAssets can release what is no longer referenced.
			UnityEngine.TextAsset res = UnityEngine.Object.Instantiate( ResourceManager.Load( "lormenia_response/UserReportLook", typeof( UnityEngine.TextAsset ) ) ) as UnityEngine.TextAsset;
			string str = res.text;
			res = null;
			UnityEngine.Resources.UnloadUnusedAssets();
			return str;
		}

		//--------------------------------------------------------------------
		// 応答のCIJsonを解釈する
		public override void Parse( Dictionary<string,object> dict )
		{
			m_Response.Parse( dict );
		}
	}
}
