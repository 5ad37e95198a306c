/*
 * Fetches one page of the alliance part list. Init picks the page, CreateRequest sends it, and
 * Parse writes into the single Response that ResponseData and GetCIResponse share.
 */
using System.Collections.Generic;

namespace AllianceNS
{
	/// <summary>
	/// アライアンス城パーツ一覧. Page 1 is requested until Init is called.
	/// </summary>
	public class CNetManagePartRequest : Shop.INetAccessRequest
	{
		public class Response : CIResponse
		{
			public SIM_AllianceManagePart data;

			public Response()
			{
				res_code = 0;
				error = string.Empty;
			}

			public void Parse(Dictionary<string, object> dict)
			{
				// A fresh data object on every parse, so a second reply overwrites the first page.
				data			= new SIM_AllianceManagePart();
				data.page		= System.Convert.ToInt32(dict["page"]);
				data.page_max	= System.Convert.ToInt32(dict["page_max"]);
				// An absent key throws KeyNotFoundException. A non-list value makes array null, so
				// Count throws. An empty list yields a zero-length parts array.
				List<object> array	= dict["parts"] as List<object>;
				data.parts		= new SIM_AllianceManagePart.Part[array.Count];
				for (int i = 0; i < array.Count; ++i)
				{
					Dictionary<string, object> dict2	= array[i] as Dictionary<string, object>;
					data.parts[i]	= new SIM_AllianceManagePart.Part();
					// part_id is the only field taken from each entry.
					data.parts[i].part_id	= System.Convert.ToInt32(dict2["part_id"]);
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
			// For example, Init(2) makes the posted form carry page=2.
			form.AddField("page", m_Page);
			return new ServerWebRequest(
				ServerComWork.stBaseURL + "AllianceManagePart.do",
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
