/*
 * Base for one server request: res_code, error and type read and write straight through the
 * CIResponse that the subclass returns, so that object holds all result state. A nonzero res_code
 * means failure, and Clear resets it to 0. Subclasses build the web request, supply a canned
 * response text for simulated access, and parse the decoded dictionary.
 */
using System.Collections.Generic;

namespace Auction {
	public abstract class INetAccessRequest {
		public bool IsError() {
			return res_code != 0;
		}
		
		public void Clear() {
			res_code = 0;
		}

		public int res_code {
			get {
				return GetCIResponse().res_code;
			}
			set {
				GetCIResponse().res_code = value;
			}
		}

		public string error {
			get {
				return GetCIResponse().error;
			}
			set {
				GetCIResponse().error = value;
			}
		}
		
		public ServerConst.RESPONSE_TYPE type {
			get {
				return GetCIResponse().type;
			}
			set {
				GetCIResponse().type = value;
			}
		}

		public virtual bool ForceDumyAccess() {
			return false;
		}
		public abstract CIResponse GetCIResponse();	
		public abstract ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt);
		public abstract string LoadResponseFile();
		public abstract void Parse(System.Collections.Generic.Dictionary<string, object> dict);
	}
}
