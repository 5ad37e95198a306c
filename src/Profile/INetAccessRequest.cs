/*
 * Base for one server call: a subclass owns a CIResponse, builds its ServerWebRequest in
 * CreateRequest and fills that response in Parse. The properties here only forward to that
 * response.
 */
using System.Collections.Generic;

namespace Profile
{
	public abstract class INetAccessRequest
	{
		public bool m_forceDummyAccess;

		public abstract CIResponse GetCIResponse();

		public abstract ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt);

		public abstract string LoadResponseFile();

		public abstract void Parse(Dictionary<string, object> dict);

		protected INetAccessRequest()
		{
		}

		/// <summary>
		/// A nonzero code is an error and a negative one is also fatal, so -1 makes both true and 3
		/// only IsError.
		/// </summary>
		public bool IsError()
		{
			return res_code != 0;
		}

		public bool IsFatal()
		{
			return res_code < 0;
		}

		public void Clear()
		{
			res_code = 0;
		}

		public int res_code
		{
			get
			{
				return GetCIResponse().res_code;
			}
			set
			{
				GetCIResponse().res_code = value;
			}
		}

		public string error
		{
			get
			{
				return GetCIResponse().error;
			}
			set
			{
				GetCIResponse().error = value;
			}
		}

		public ServerConst.RESPONSE_TYPE type
		{
			get
			{
				return GetCIResponse().type;
			}
			set
			{
				GetCIResponse().type = value;
			}
		}

		public virtual bool ForceDumyAccess()
		{
			return m_forceDummyAccess;
		}
	}
}
