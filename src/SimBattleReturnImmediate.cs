/// <summary>
/// Builds the BattleReturnImmediate request for one id and parses the reply string, recording only
/// the error state: a nonzero res_code is stored with its prepared message, and a success reply
/// changes nothing.
/// </summary>
public class SimBattleReturnImmediate
{
	public SimBattleReturnImmediate() {}

	public class Response : CIResponse
	{
		public Response()
		{
			res_code = 0;
			error = string.Empty;
		}

		public void	Parse(string jstr)
		{
			try
			{
				var ssjson = new ServerSimpleJSON(jstr, true);
				System.Collections.Generic.Dictionary<string, object> dict = ssjson.parse();

				int res_code_tmp = System.Convert.ToInt32(dict["res_code"]);
				if (res_code_tmp != 0)
				{
					res_code = res_code_tmp;
					error = ServerUtility.PrepareErrorMessage(System.Convert.ToString(dict["error_msg"]));
				}
			}
			catch (System.Exception e)
			{
				// A parse failure sets error but leaves res_code at 0.
				if (e != null)
					error = e.Message;
			}
		}
	}

	static public ServerWebRequest callDelegate(
		bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, long id)
	{
		string URL = ServerComWork.stBaseURL + "BattleReturnImmediate.do";

		UnityEngine.WWWForm form =  new UnityEngine.WWWForm();
		// WWWForm has no long overload of AddField, so the id is converted to a string first.
		form.AddField("id",				id.ToString());

		var wr =  new ServerWebRequest(URL, form, ServerComWork.hsHeader, dlgt,
			ServerConst.RESPONSE_TYPE.SimUnitTaskView, isTerminator);
		return wr;
	}
}
