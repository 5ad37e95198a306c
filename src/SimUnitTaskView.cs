/*
 * Requests the unit task overview from UnitTaskView.do with an empty form and parses the reply
 * into a SIM_UnitTaskView. Parse reads reload_time and then four task lists through ParseList in a
 * fixed order, and afterwards overwrites the type of every enemy task. Exceptions are caught and
 * recorded in error, with res_code left at 0.
 */
using System;
using System.Collections.Generic; // Dictionary<>

using UnityEngine;

/// <summary>
/// 部隊配置状況.
/// </summary>
public class SimUnitTaskView {

	#region パブリック経由のみでアクセス可能
	/// <summary>
	/// UnitTaskView デリゲート呼び出し.
	/// </summary>
	/// <returns>リクエスト発行クラス</returns>
	public static ServerWebRequest callDelegate(
		bool isTerminator,
		ServerWebRequest.ResponseDelegate dlgt
	)
	{
		string			protocol		= ServerComWork.stBaseURL + "UnitTaskView.do";
		// No fields are posted; the request carries only the shared header.
		WWWForm			postData		= new WWWForm();

		ServerWebRequest	requestor	= new ServerWebRequest(
			protocol,
			postData,
			ServerComWork.hsHeader,
			dlgt,
			ServerConst.RESPONSE_TYPE.SimUnitTaskView,
			isTerminator,
			null, false
		);


		return requestor;
	}
	#endregion

	#region 子要素
	/// <summary>
	/// レスポンス
	/// </summary>
	public class Response : CIResponse
	{
		/// <summary>
		/// 部隊配置
		/// </summary>
		public SIM_UnitTaskView	m_UnitTask;

		public Response() : base()
		{
			res_code	= 0;
			error		= string.Empty;
			m_UnitTask	= new SIM_UnitTaskView();
		}

		/// <summary>
		/// パース.
		/// </summary>
		public void Parse(string jstr)
		{
			try
			{
				ServerSimpleJSON json = new ServerSimpleJSON(jstr, true);
				Dictionary<string, object> response = json.parse();
				int responseCode = Convert.ToInt32(response["res_code"]);
				if (responseCode != 0)
				{
					this.res_code = responseCode;
					this.error = ServerUtility.PrepareErrorMessage(Convert.ToString(response["error_msg"]));
				}
				else
				{
					m_UnitTask.reload_time =		Convert.ToInt64(response["reload_time"]);

					// The lists are read in this order; if one throws, the lists after it are not
					// assigned by this call.
					ParseList(response, out m_UnitTask.sortie_array, "sortie_array");
					ParseList(response, out m_UnitTask.return_array, "return_array");
					ParseList(response, out m_UnitTask.reinforcement_array, "reinforcement_array");
					ParseList(response, out m_UnitTask.enemy_array, "enemy_array");

					// Every enemy_array entry gets type 3 whatever the server sent in its own type
					// field.
					foreach (var enemy_task in m_UnitTask.enemy_array) {
						enemy_task.type = 3;
					}
				}
			}
			catch (Exception e)
			{
				this.error		= e.Message;
			}
		}

		/// <summary>
		/// 配置状況を取得
		/// </summary>
		/// <param name="dict"></param>
		/// <param name="array"></param>
		/// <param name="jsonName"></param>
		private void ParseList(Dictionary<string, object> dict, out SIM_UnitTaskView.Task[] array, string jsonName)
		{
			// A missing key throws KeyNotFoundException. A key that is present but not a list
			// makes list null, so Count throws. Parse catches both.
			List<object> list = dict[jsonName] as List<object>;
			// Assigning the out parameter writes straight through to the m_UnitTask field passed
			// in, so that field is already replaced even if a later entry fails to convert.
			array = new SIM_UnitTaskView.Task[list.Count];

			for(int i = 0; i < list.Count; i++)
			{
				Dictionary<string, object> obj = list[i] as Dictionary<string, object>;
				// Non-object entries are skipped, leaving a null slot so indices still match the
				// JSON list; code that walks the array must allow for nulls.
				if (obj == null)
				{
					continue;
				}

				array[i] = new SIM_UnitTaskView.Task();
				array[i].id				= Convert.ToInt64(obj["id"]);
				array[i].unit_idx		= Convert.ToInt32(obj["unit_idx"]);
				array[i].type			= Convert.ToInt32(obj["type"]);
				array[i].commander_name	= Convert.ToString(obj["commander_name"]);
				array[i].from_id		= Convert.ToInt32(obj["from_id"]);
				array[i].from_name		= Convert.ToString(obj["from_name"]);
				array[i].from_x			= Convert.ToInt32(obj["from_x"]);
				array[i].from_y			= Convert.ToInt32(obj["from_y"]);
				array[i].to_id			= Convert.ToInt32(obj["to_id"]);
				array[i].to_name		= Convert.ToString(obj["to_name"]);
				array[i].to_x			= Convert.ToInt32(obj["to_x"]);
				array[i].to_y			= Convert.ToInt32(obj["to_y"]);
				array[i].time			= Convert.ToInt64(obj["time"]);
			}
		}
	}
	#endregion
}
