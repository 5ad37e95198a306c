/*
 * Fetches one page of the alliance fortress list. CreateRequest posts the page set by Init, and
 * Parse fills the one Response that both ResponseData and GetCIResponse return.
 */
using System.Collections.Generic;

namespace AllianceNS
{
	/// <summary>
	/// アライアンス砦一覧. Page 1 is requested until Init is called.
	/// </summary>
	public class CNetManageFortreesRequest : Shop.INetAccessRequest
	{
		public class Response : CIResponse
		{
			public SIM_AllianceManageFortress data;

			public Response()
			{
				res_code = 0;
				error = string.Empty;
			}

			public void Parse(Dictionary<string, object> dict)
			{
				// Built anew on each parse, so a later reply replaces the earlier page instead of
				// adding to it.
				data			= new SIM_AllianceManageFortress();
				data.page		= System.Convert.ToInt32(dict["page"]);
				data.page_max	= System.Convert.ToInt32(dict["page_max"]);
				// A missing key throws KeyNotFoundException. A value that is not a List<object>
				// leaves array null, and reading Count then throws. An empty list gives a
				// zero-length array.
				List<object> array	= dict["fortresses"] as List<object>;
				data.fortresses		= new SIM_AllianceManageFortress.Fortress[array.Count];
				for (int i = 0; i < array.Count; ++i)
				{
					Dictionary<string, object> dict2	= array[i] as Dictionary<string, object>;
					data.fortresses[i]	= new SIM_AllianceManageFortress.Fortress();
					// Only fortress_id is copied from each entry; no other field of the entry is
					// read.
					data.fortresses[i].fortress_id	= System.Convert.ToInt32(dict2["fortress_id"]);
				}
			}
		}

		protected Response m_Response = new Response();
		protected int m_Page = 1;

		public Response ResponseData { get { return m_Response; } }
		public override CIResponse GetCIResponse() { return m_Response; }

		public void Init(int page)
		{
			m_Page = page;
		}

		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			UnityEngine.WWWForm form = new UnityEngine.WWWForm();
			// After Init(3) the form carries page=3.
			form.AddField("page", m_Page);
			return new ServerWebRequest(
				ServerComWork.stBaseURL + "AllianceManageFortress.do",
				form,
				ServerComWork.hsHeader,
				dlgt,
				ServerConst.RESPONSE_TYPE.SimAllianceManage,
				true,
				null,
				false);
		}

		public override string LoadResponseFile()
		{
			return null;
		}

		public override void Parse(Dictionary<string, object> dict)
		{
			m_Response.Parse(dict);
		}
	}
}
