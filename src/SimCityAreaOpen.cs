/// <summary>
/// Builds the TownAreaOpen request for one area and parses the JSON reply. On success, the reply
/// triggers City.Reload when reload_flag is nonzero; otherwise it passes any returned resource data
/// to the SimUI component. An error reply stores res_code and a prepared message, while an
/// exception stores only its message.
/// </summary>
public class SimCityAreaOpen
{
	public SimCityAreaOpen() {}

	static public ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int area)
	{
		string URL = ServerComWork.stBaseURL + "TownAreaOpen.do";

		UnityEngine.WWWForm form =  new UnityEngine.WWWForm();
		form.AddField("area",			area.ToString());

		var wr =  new ServerWebRequest(URL, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimCityAreaOpen, isTerminator);
		return wr;
	}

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
				else
				{
					// reload_flag is required on success, and a nonzero value takes precedence, so
					// resource is ignored whenever a reload happens.
					int reload_flag = System.Convert.ToInt32(dict["reload_flag"]);
					if (reload_flag != 0)
					{
						City.Reload();
					}
					else if (dict.ContainsKey("resource"))
					{
						// This instance is replaced through the out parameter, so only the parsed
						// object reaches SetResourceData.
						SIM_ResourceData resource_data = new SIM_ResourceData();
						var dict_sub = dict["resource"] as System.Collections.Generic.Dictionary<string, object>;
						ServerUtility.Parse_SIM_ResourceData(dict_sub, out resource_data);

						var simui_go = UnityEngine.GameObject.Find("SimUI");
						var simui = simui_go.GetComponent<SimUI>();
						simui.SetResourceData(resource_data);
					}
				}
			}
			catch (System.Exception e)
			{
				if (e != null)
					error = e.Message;
			}
		}
	}
}
