/// <summary>
/// Builds the BattleMarchCancel request for one march id and parses the JSON reply itself. On a
/// nonzero res_code, the code and a prepared error message are stored. On success, the reload time
/// is updated, the march tasks of the time-monster menu are cleared, the static sortie and return
/// task lists are rebuilt from the reply, and OnEnable is called. Any exception is caught and only
/// its message is kept, so res_code stays 0 and any updates made before the failure remain.
/// </summary>
public class SimBattleMarchCancel
{
	public SimBattleMarchCancel() {}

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
					long reload_time = System.Convert.ToInt64(dict["reload_time"]);
					ServerWebAccessMain.ReloadTime = reload_time;

					// SimUI is looked up by name on each success; if it is absent, the resulting
					// exception is caught below and reported through error.
					var simui_go = UnityEngine.GameObject.Find("SimUI");
					var simui = simui_go.GetComponent<SimUI>();
					var uimenur = simui.m_Menu[3].GetComponent<UIMenuR>();
					// Marches are cleared before the lists are reparsed, and OnEnable is called
					// only after both static lists have been reassigned.
					uimenur.m_TimeMonsterScript.ClearTaskMarch();

					var lst_task_sortie = dict["task_sortie"] as System.Collections.Generic.List<object>;
					ServerUtility.Parse_SIM_TaskSortieData(lst_task_sortie, out UIInfoTimeMonster.m_TaskSortie);
					var lst_task_return = dict["task_return"] as System.Collections.Generic.List<object>;
					ServerUtility.Parse_SIM_TaskReturnData(lst_task_return, out UIInfoTimeMonster.m_TaskReturn);
					uimenur.m_TimeMonsterScript.OnEnable();
				}
			}
			catch (System.Exception e)
			{
				if (e != null)
					error = e.Message;
			}
		}
	}

	static public ServerWebRequest callDelegate(
		bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, long id)
	{
		string URL = ServerComWork.stBaseURL + "BattleMarchCancel.do";

		UnityEngine.WWWForm form =  new UnityEngine.WWWForm();
		form.AddField("id",				id.ToString());

		var wr =  new ServerWebRequest(URL, form, ServerComWork.hsHeader, dlgt,
			ServerConst.RESPONSE_TYPE.SimUnitTaskView, isTerminator);
		return wr;
	}
}
