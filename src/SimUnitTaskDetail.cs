/*
 * Requests the detail of one unit task and turns the JSON reply into a SIM_UnitTaskDetail.
 * callDelegate posts field_id, unit_idx and type to UnitTaskDetail.do with no error delegate.
 * Response.Parse takes a reply text and either records the server's error code and message, or
 * copies the scalar fields, the commander object and the monsters list into m_UnitTask. Failures
 * inside parsing are caught and reported through error.
 */
using System;
using System.Collections.Generic; // Dictionary<>

using UnityEngine;

/// <summary>
/// 部隊配置詳細.
/// </summary>
public class SimUnitTaskDetail {

	#region パブリック経由のみでアクセス可能
	/// <summary>
	/// UnitTaskDetail デリゲート呼び出し.
	/// </summary>
	/// <returns>リクエスト発行クラス</returns>
	public static ServerWebRequest callDelegate(
		bool isTerminator,
		ServerWebRequest.ResponseDelegate dlgt,
		int field_id,
		int unit_idx,
		int type
	)
	{
		string protocol       	= ServerComWork.stBaseURL + "UnitTaskDetail.do";
		WWWForm				postData	= new WWWForm();
		// Values are posted as decimal strings via ToString, which yields the same form text as
		// the int overload used by the other request classes.
		postData.AddField("field_id", field_id.ToString() );
		postData.AddField("unit_idx", unit_idx.ToString() );
		postData.AddField("type", type.ToString() );

		// The response type is SimUnitTaskView, the same value the task list request uses, and the
		// error delegate is null.
		ServerWebRequest requestor = new ServerWebRequest(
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
		/// 部隊配置詳細.
		/// </summary>
		public SIM_UnitTaskDetail	m_UnitTask;

		/// <summary>
		/// Starts with res_code 0, an empty error and an empty detail object, so a Response that is
		/// never parsed, or whose reply reports an error, still has a non-null m_UnitTask.
		/// </summary>
		public Response() : base()
		{
			res_code	= 0;
			error		= string.Empty;
			m_UnitTask	= new SIM_UnitTaskDetail();
		}

		/// <summary>
		/// パース.
		/// </summary>
		public void Parse(string jstr)
		{
			try
			{
				ServerSimpleJSON json	= new ServerSimpleJSON(jstr, true);
				Dictionary<string, object>	response = json.parse();
				// A non-zero code means failure: m_UnitTask keeps its constructor defaults and
				// only res_code and error are set.
				int responseCode		= Convert.ToInt32(response["res_code"]);
				if (responseCode != 0)
				{
					this.res_code	= responseCode;
					this.error		= ServerUtility.PrepareErrorMessage( Convert.ToString(response["error_msg"]) );
				}
				else
				{
					this.m_UnitTask.type =				Convert.ToInt32(response["type"]);
					this.m_UnitTask.id =				Convert.ToInt64(response["id"]);
					this.m_UnitTask.unit_idx =			Convert.ToInt32(response["unit_idx"]);
					// The as-cast yields null if commander is not a JSON object; the indexing
					// below then throws and control ends in the catch.
					Dictionary<string, object> commander =	response["commander"] as Dictionary<string, object>;
					this.m_UnitTask.commander = new SIM_UnitTaskDetail.Commander();
					this.m_UnitTask.commander.id =		Convert.ToInt32(commander["id"]);
					this.m_UnitTask.commander.lv =		Convert.ToInt32(commander["lv"]);
					this.m_UnitTask.commander.name =	Convert.ToString(commander["name"]);
					List<object > monsters =	response["monsters"] as List<object>;
					// The array is sized from the JSON list, so an empty list gives a zero-length
					// array, not null.
					this.m_UnitTask.monsters = new SIM_UnitTaskDetail.Monster[monsters.Count];

					for (int i = 0; i < (int)monsters.Count; i++)
					{
						Dictionary<string, object> monster = monsters[i] as Dictionary<string, object>;
						this.m_UnitTask.monsters[i] = new SIM_UnitTaskDetail.Monster();
						this.m_UnitTask.monsters[i].id =			Convert.ToInt32(monster["id"]);
						this.m_UnitTask.monsters[i].hc =			Convert.ToInt32(monster["hc"]);
						this.m_UnitTask.monsters[i].lv =			Convert.ToInt32(monster["lv"]);
						this.m_UnitTask.monsters[i].pm =			Convert.ToInt32(monster["pm"]);
					}
					this.m_UnitTask.from_id =				Convert.ToInt32(response["from_id"]);
					this.m_UnitTask.from_name =				Convert.ToString(response["from_name"]);
					this.m_UnitTask.from_x =				Convert.ToInt32(response["from_x"]);
					this.m_UnitTask.from_y =				Convert.ToInt32(response["from_y"]);
					this.m_UnitTask.to_id =					Convert.ToInt32(response["to_id"]);
					this.m_UnitTask.to_name =				Convert.ToString(response["to_name"]);
					this.m_UnitTask.to_x =					Convert.ToInt32(response["to_x"]);
					this.m_UnitTask.to_y =					Convert.ToInt32(response["to_y"]);
					this.m_UnitTask.tm =					Convert.ToInt64(response["tm"]);
					this.m_UnitTask.is_button =				Convert.ToInt32(response["is_button"]);
					this.m_UnitTask.player_id =				Convert.ToInt32(response["player_id"]);
					this.m_UnitTask.player_name =			Convert.ToString(response["player_name"]);
					this.m_UnitTask.alliance_id =			Convert.ToInt32(response["alliance_id"]);
					this.m_UnitTask.alliance_name =			Convert.ToString(response["alliance_name"]);
					
				}
			}
			catch (Exception e)
			{
				// Any missing key or failed conversion lands here. error gets the exception
				// message while res_code stays 0, and fields assigned before the failure keep
				// their values, so success means both res_code is 0 and error is empty.
				this.error		= e.Message;
			}
		}
	}
	#endregion
}
