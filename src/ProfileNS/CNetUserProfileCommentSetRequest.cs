/*
 * Sends a new profile comment: Init stores the text, CreateRequest posts it as the comment field
 * to UserProfileCommentSet.do under the shared base URL and header, and Parse copies only res_code
 * into the response.
 */
using System.Collections.Generic;
using System;

namespace ProfileNS
{

	public class CNetUserProfileCommentSetRequest : Profile.INetAccessRequest
	{
		public class UserCommentChangeResponse : CIResponse
		{

			/// <summary>
			/// Starting at code 0 with an empty error keeps IsError false until Parse writes a
			/// code.
			/// </summary>
			public UserCommentChangeResponse():base()
			{
				this.res_code = 0;
				this.error = string.Empty;

			}
		}
		
		private string m_comment;
		protected UserCommentChangeResponse m_Response = new UserCommentChangeResponse ();

		public CNetUserProfileCommentSetRequest ():base(){}

		public UserCommentChangeResponse ResponseData
		{
			get
			{
				return m_Response;
			}
		}
		public void Init(string comment)
		{
			this.m_comment = comment;
		}
		public override CIResponse GetCIResponse()
		{
			return m_Response;
		}

		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			return callDelegate(true //terminator
								, dlgt, m_comment);
		}

		public override void Parse(Dictionary<string, object> dict)
		{
			string key;
			key = "res_code";
			// The res_code key must be present, since the indexer throws KeyNotFoundException
			// without it; every other key is ignored and error is left unchanged.
			m_Response.res_code = Convert.ToInt32(dict[key]);

		}
		public override string LoadResponseFile()
		{
			return null;
		}

		protected static string getURL(string filename)
		{
			string URL = ServerComWork.stBaseURL + filename;
			return URL;
		}
		protected static UnityEngine.WWWForm getForm(string newComment)
		{
			UnityEngine.WWWForm form = new UnityEngine.WWWForm();
			
			form.AddField("comment", newComment);
			return form;
		}

		// static setter methods
		public static ServerWebRequest callDelegate(	bool isTerminator,
														ServerWebRequest.ResponseDelegate dlgt,
														string newComment
													)
		{
			string URL = getURL("UserProfileCommentSet.do");
			UnityEngine.WWWForm form = getForm(newComment);
			ServerWebRequest request = new ServerWebRequest(
												URL,//url
												form,//form
												ServerComWork.hsHeader,//header
												dlgt,//callback
												ServerConst.RESPONSE_TYPE.SimRankingList,
												isTerminator,//terminator
												null,
												false);
		
			return request;
		}
	}	
}
