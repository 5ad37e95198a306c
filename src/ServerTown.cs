using UnityEngine;
using System;
using System.Collections.Generic;

public class SimFortressRemove
{
	/// <summary>
	/// Builds the request and returns it to the caller. Nothing here sends it. The caller's
	/// delegate and the isTerminator flag are passed to ServerWebRequest unchanged.
	/// </summary>
	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int field_id)
	{
		string url = ServerComWork.stBaseURL + "FortressRemove.do";
		WWWForm form = new WWWForm();

		// field_id is posted as its decimal string, for example 42 becomes "42". The endpoint
		// receives no other fields.
		form.AddField("field_id", field_id.ToString());

		ServerWebRequest req = new ServerWebRequest(url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimFortressBuild, isTerminator);

		return req;
	}

	public class Response : CIResponse
	{

		public Response()
		{
			this.res_code = 0;
			this.error = string.Empty;
		}

		/// <summary>
		/// A res_code of 0 means success, and only then is "tm" read into m_Time. Any non-zero code
		/// is stored together with error_msg run through PrepareErrorMessage, and m_Time keeps its
		/// default of 0.
		/// </summary>
		public void Parse(string jstr)
		{
			try
			{
				ServerSimpleJSON oJson = new ServerSimpleJSON(jstr);
				Dictionary<string, object> dict = oJson.parse();

				int num = Convert.ToInt32(dict["res_code"]);
				if (num != 0)
				{
					this.res_code = num;
					this.error = ServerUtility.PrepareErrorMessage(Convert.ToString(dict["error_msg"]));
				}
				else
				{
					this.m_Time = Convert.ToInt64(dict["tm"]);
				}
			}
			catch (Exception ex)
			{
				// This catch handles malformed JSON, a missing key such as "res_code" or "tm", and
				// a value Convert cannot turn into a number. All of these surface only as error
				// text. res_code stays 0 unless the non-zero code was already stored before the
				// failure.
				if (ex != null)
				{
					this.error = ex.Message;
				}
				else
				{
					this.error = null;
				}
			}
		}

		/// <summary>
		/// Holds the reply's "tm" value as a 64-bit integer. It is written only when res_code is 0.
		/// </summary>
		public long m_Time;
	}
}

/// <summary>
/// Works like SimFortressRemove but posts to FortressRemoveCancel.do. Its Response reads nothing
/// beyond res_code and error_msg.
/// </summary>
public class SimFortressRemoveCancel
{
	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int field_id)
	{
		string url = ServerComWork.stBaseURL + "FortressRemoveCancel.do";
		WWWForm form = new WWWForm();

		form.AddField("field_id", field_id.ToString());

		ServerWebRequest req = new ServerWebRequest(url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimFortressBuild, isTerminator);

		return req;
	}

	public class Response : CIResponse
	{

		public Response()
		{
			this.res_code = 0;
			this.error = string.Empty;
		}

		/// <summary>
		/// Success leaves res_code at 0 and error at string.Empty, as the constructor set them. A
		/// failure changes at least one of the two.
		/// </summary>
		public void Parse(string jstr)
		{
			try
			{
				ServerSimpleJSON oJson = new ServerSimpleJSON(jstr);
				Dictionary<string, object> dict = oJson.parse();

				int num = Convert.ToInt32(dict["res_code"]);
				if (num != 0)
				{
					this.res_code = num;
					this.error = ServerUtility.PrepareErrorMessage(Convert.ToString(dict["error_msg"]));
				}
			}
			catch (Exception ex)
			{
				if (ex != null)
				{
					this.error = ex.Message;
				}
				else
				{
					this.error = null;
				}
			}
		}
	}
}

public class SimGotoCity
{
	/// <summary>
	/// This variant reports back through a MonoBehaviour and a method name instead of a delegate.
	/// It always posts field_id to Town.do, whatever the tutorial flag says. The trailing false is
	/// passed to ServerWebRequest as given.
	/// </summary>
	public static ServerWebRequest call(bool isTerminator, MonoBehaviour cb_script, string ivk_mthd, int field_id)
	{
		string url = ServerComWork.stBaseURL + "Town.do";
		WWWForm form = new WWWForm();

		form.AddField("field_id", field_id.ToString());

		ServerWebRequest req = new ServerWebRequest(url, form, ServerComWork.hsHeader, cb_script, ivk_mthd, ServerConst.RESPONSE_TYPE.SimGotoCity, isTerminator, false);

		return req;
	}

	/// <summary>
	/// Chooses the endpoint from the global AppGlobal.m_is_tutrial_king_mode flag as it stands when
	/// this is called. SimGotoCityResponse.Parse reads the same flag when the reply arrives.
	/// </summary>
	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int field_id)
	{
		string url = ServerComWork.stBaseURL;
		WWWForm form = new WWWForm();

		if (AppGlobal.m_is_tutrial_king_mode)
		{
			url += "OpeningTown.do";
			form.AddField("world_id", ServerComWork.UserPrefs.GetWorldID().ToString());
			form.AddField("kc_id", ServerComWork.UserPrefs.GetKCID());
			form.AddField("password", ServerComWork.UserPrefs.GetPassword());
			form.AddField("language", ((int)ServerComWork.UserPrefs.GetLanguage()).ToString());
		}
		else
		{
			url += "Town.do";
			form.AddField("field_id", field_id.ToString());
		}

		ServerWebRequest req = new ServerWebRequest(url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimGotoCity, isTerminator);

		return req;
	}

	/// <summary>
	/// Turns a finished request into a response object. The body is parsed only when isDone is true
	/// and error is null. Otherwise req.error is copied over as-is, and m_gotoCityData stays as the
	/// constructor built it.
	/// </summary>
	public static SimGotoCityResponse close(ServerWebRequest req)
	{
		SimGotoCityResponse res = new SimGotoCityResponse();

		if (req.isDone && req.error == null)
		{
			res.Parse(req.stReturn);
		}
		else
		{
			res.error = req.error;
		}

		return res;
	}

}

public class SimGotoCityResponse : CIResponse
{


	public SimGotoCityResponse()
	{
		this.res_code = 0;
		this.error = string.Empty;
		// m_gotoCityData is created here so that Parse can write straight into it. It is therefore
		// non-null even when the request failed or parsing stopped early.
		this.m_gotoCityData = new SIM_GotoCityData();
	}

	public void Parse(string jstr)
	{
		// Required keys are read by direct indexing, so a missing one throws KeyNotFoundException
		// into the catch below. Fields filled before that point stay set, which means a failed
		// parse can leave m_gotoCityData partly filled.
		try
		{
			ServerSimpleJSON oJson = new ServerSimpleJSON(jstr);
			Dictionary<string, object> dict = oJson.parse();

			var result = Convert.ToInt32(dict["res_code"]);
			if (result != 0)
			{
				string err = Convert.ToString(dict["error_msg"]);
				this.error = ServerUtility.PrepareErrorMessage(err);
				this.res_code = result;
			}
			else
			{
				// In tutorial mode the tile type database and city area are read from this same
				// dictionary into AppGlobal before any town field is read. A later failure does
				// not undo them.
				if (AppGlobal.m_is_tutrial_king_mode)
				{
					AppGlobal.ParseCityTileTypeDataBase(dict);
					AppGlobal.ParseCityArea(dict);
				}

				this.m_gotoCityData.server_tm = Convert.ToInt64(dict["server_tm"]);
				this.m_gotoCityData.reload_time = Convert.ToInt64(dict["reload_time"]);
				this.m_gotoCityData.field_id = Convert.ToInt32(dict["field_id"]);
				this.m_gotoCityData.field_name = Convert.ToString(dict["field_name"]);
				this.m_gotoCityData.field_type = Convert.ToInt32(dict["field_type"]);
				this.m_gotoCityData.lev = Convert.ToInt32(dict["lev"]);
				this.m_gotoCityData.vari = Convert.ToInt32(dict["vari"]);
				this.m_gotoCityData.castle_tile_level = Convert.ToInt32(dict["castle_tile_level"]);
				this.m_gotoCityData.university_tile_level = Convert.ToInt32(dict["university_tile_level"]);
				this.m_gotoCityData.hp_now = Convert.ToInt32(dict["hp_now"]);
				this.m_gotoCityData.hp_max = Convert.ToInt32(dict["hp_max"]);
				this.m_gotoCityData.headcount_now = Convert.ToInt32(dict["headcount_now"]);
				this.m_gotoCityData.monster_max = Convert.ToInt32(dict["monster_max"]);
				// Convert.ToByte throws OverflowException for any bound outside 0 to 255. That
				// ends the parse through the catch.
				this.m_gotoCityData.valid_size.town_x0 = Convert.ToByte(dict["town_x0"]);
				this.m_gotoCityData.valid_size.town_x1 = Convert.ToByte(dict["town_x1"]);
				this.m_gotoCityData.valid_size.town_y0 = Convert.ToByte(dict["town_y0"]);
				this.m_gotoCityData.valid_size.town_y1 = Convert.ToByte(dict["town_y1"]);
				this.m_gotoCityData.build_sametime = Convert.ToInt32(dict["build_sametime"]);
				this.m_gotoCityData.build_reserve_free = Convert.ToInt32(dict["build_reserve_free"]);
				this.m_gotoCityData.build_reserve_cp = Convert.ToInt32(dict["build_reserve_cp"]);

				// tutorial_val is read only when tutorial_mode is present, but it is then
				// required. If tutorial_mode is there without tutorial_val, the parse throws.
				if (dict.ContainsKey("tutorial_mode"))
				{
					this.m_gotoCityData.tutorial_mode = Convert.ToInt32(dict["tutorial_mode"]);
					this.m_gotoCityData.tutorial_val = Convert.ToInt32(dict["tutorial_val"]);
				}

				if (dict.ContainsKey("final_area_flag"))
				{
					this.m_gotoCityData.final_area_flag = Convert.ToInt32(dict["final_area_flag"]);
				}

				// The nested sections reach the ServerUtility helpers through "as". A value of
				// another JSON type arrives as null rather than throwing here, so its handling
				// depends on the helper.
				Dictionary<string, object> dict_quest = dict["quest"] as Dictionary<string, object>;
				ServerUtility.Parse_SIM_QuestData(dict_quest, out m_gotoCityData.quest);

				Dictionary<string, object> dict_support = dict["support"] as Dictionary<string, object>;
				ServerUtility.Parse_SIM_SupportData(dict_support, out m_gotoCityData.support);

				Dictionary<string, object> dict_skit = dict["skit"] as Dictionary<string, object>;
				ServerUtility.Parse_SIM_SkitData(dict_skit, out m_gotoCityData.skit);

				Dictionary<string, object> dict_resource = dict["resource"] as Dictionary<string, object>;
				ServerUtility.Parse_SIM_ResourceData(dict_resource, out m_gotoCityData.res);

				List<object> lst_tiles = dict["tiles"] as List<object>;
				ServerUtility.Parse_SIM_TilesData(lst_tiles, out m_gotoCityData.tiles);

				// The road data is taken from the top-level dictionary, not from a nested section.
				ServerUtility.Parse_SIM_CityRoad(dict, out m_gotoCityData.road);

				// Each tile_type_count entry is a positional array of id, count and count_max. For
				// example, [12, 3, 5] gives id 12, count 3, count_max 5. An empty list gives an
				// empty array, and an entry with fewer than three items throws.
				List<object> lst_tile_type_count = dict["tile_type_count"] as List<object>;
				m_gotoCityData.tile_type_count = new TileTypeCount[lst_tile_type_count.Count];

				for (int i = 0; i < lst_tile_type_count.Count; i++)
				{
					List<object> dict_tile_count_element = lst_tile_type_count[i] as List<object>;

					m_gotoCityData.tile_type_count[i] = new TileTypeCount();
					TileTypeCount td = m_gotoCityData.tile_type_count[i];

					td.id = Convert.ToInt32(dict_tile_count_element[0]);
					td.count = Convert.ToInt32(dict_tile_count_element[1]);
					td.count_max = Convert.ToInt32(dict_tile_count_element[2]);
				}

				var data = dict["workers_house_touch_boost"] as List<object>;
				ServerUtility.Parse_WorkersHouseBoost(data, out m_gotoCityData.workers_house_boost);

				var support_build_bonus = dict["support_build_bonus"] as List<object>;
				// Produces one float per list entry, in server order. For example, [0.1, 0.25]
				// gives a two-element array.
				m_gotoCityData.support_build_bonus = new float[support_build_bonus.Count];
				for (int i = 0; i < support_build_bonus.Count; i++)
				{
					m_gotoCityData.support_build_bonus[i] = Convert.ToSingle(support_build_bonus[i]);
				}

				var support_crystal_bonus = dict["support_crystal_bonus"] as List<object>;
				m_gotoCityData.support_crystal_bonus = new SupportCrystalBonus[support_crystal_bonus.Count];
				for (int i = 0; i < support_crystal_bonus.Count; i++)
				{
					var data_bonus = support_crystal_bonus[i] as Dictionary<string, object>;
					// The server's "effect_value" key is stored in the percentage field. "tile_id"
					// and "effect_value" are both required in every entry.
					m_gotoCityData.support_crystal_bonus[i].tile_id = Convert.ToInt32(data_bonus["tile_id"]);
					m_gotoCityData.support_crystal_bonus[i].percentage = Convert.ToSingle(data_bonus["effect_value"]);
				}

				var areas_data = dict["areas"] as List<object>;
				// Exactly 35 entries are read. A shorter list throws ArgumentOutOfRangeException,
				// extra entries are ignored, and each value must fit in a byte.
				byte[] cityAreaList = new byte[35];
				for (byte i = 0; i < 35; ++i)
				{
					cityAreaList[i] = Convert.ToByte(areas_data[i]);
				}
				// CityAreaEx.SetOpen is a static call, so parsing changes state outside this
				// response. It runs before the task lists, so the areas stay applied even if a
				// later key fails.
				CityAreaEx.SetOpen(cityAreaList);

				// The six task lists below are all required keys. Each is passed to its
				// ServerUtility parser after an "as" cast to List.
				var task_build = dict["task_build"] as List<object>;
				ServerUtility.Parse_SIM_TaskBuildData(task_build, out m_gotoCityData.task_build);

				var task_destroy = dict["task_destroy"] as List<object>;
				ServerUtility.Parse_SIM_TaskDestroyData(task_destroy, out m_gotoCityData.task_destroy);

				var task_create = dict["task_create"] as List<object>;
				ServerUtility.Parse_SIM_TaskCreateData(task_create, out m_gotoCityData.task_create);

				var task_sortie = dict["task_sortie"] as List<object>;
				ServerUtility.Parse_SIM_TaskSortieData(task_sortie, out m_gotoCityData.task_sortie);

				var task_return = dict["task_return"] as List<object>;
				ServerUtility.Parse_SIM_TaskReturnData(task_return, out m_gotoCityData.task_return);

				var task_other_city = dict["other_town_task"] as List<object>;
				ServerUtility.Parse_SIM_OtherCityTask(task_other_city, out m_gotoCityData.other_town_task);

				if (dict.ContainsKey("news"))
				{
					var news_data = dict["news"] as Dictionary<string, object>;
					// News is parsed only when the key exists and holds a non-empty object.
					// Otherwise m_gotoCityData.news keeps its earlier value.
					if (news_data != null && news_data.Count > 0)
					{
						ServerUtility.Parse_SIM_News(news_data, out m_gotoCityData.news);

					}
				}

				if (dict.ContainsKey("popup_message_list"))
				{
					var popup_messages = dict["popup_message_list"] as List<object>;
					// An empty list leaves popup_message_list unassigned. Every entry must carry
					// msg1, msg2 and msg3.
					if (popup_messages.Count > 0)
					{
						m_gotoCityData.popup_message_list = new SIM_PopupMessageList[popup_messages.Count];

						for (int i = 0; i < popup_messages.Count; i++)
						{
							Dictionary<string, object> element = popup_messages[i] as Dictionary<string, object>;

							m_gotoCityData.popup_message_list[i] = new SIM_PopupMessageList();

							m_gotoCityData.popup_message_list[i].msg1 = Convert.ToString(element["msg1"]);
							m_gotoCityData.popup_message_list[i].msg2 = Convert.ToString(element["msg2"]);
							m_gotoCityData.popup_message_list[i].msg3 = Convert.ToString(element["msg3"]);

							// At most one attachment is parsed per message. If both "monster" and
							// "commander" are present, only the monster is read.
							if (element.ContainsKey("monster"))
							{
								ServerUtility.Parse_SIM_Monster(element["monster"] as Dictionary<string, object>, out m_gotoCityData.popup_message_list[i].monster);
							}
							else if (element.ContainsKey("commander"))
							{
								ServerUtility.Parse_SIM_Commander(element["commander"] as Dictionary<string, object>, out m_gotoCityData.popup_message_list[i].commander);
							}
						}
					}
				}

				if (dict.ContainsKey("recommend_alliance"))
				{
					var recommendAlliances = dict["recommend_alliance"] as List<object>;
					// Each recommended alliance entry must carry all eight keys. Any missing one
					// aborts the rest of the town parse through the catch.
					if (recommendAlliances.Count > 0)
					{
						m_gotoCityData.recommend_alliance = new SIM_RecommendAlliance[recommendAlliances.Count];
						for (int i = 0; i < recommendAlliances.Count; ++i)
						{
							Dictionary<string, object> recommendAlliance = recommendAlliances[i] as Dictionary<string, object>;
							m_gotoCityData.recommend_alliance[i] = new SIM_RecommendAlliance();
							m_gotoCityData.recommend_alliance[i].job_id = Convert.ToInt32(recommendAlliance["job_id"]);
							m_gotoCityData.recommend_alliance[i].alliance_name = Convert.ToString(recommendAlliance["alliance_name"]);
							m_gotoCityData.recommend_alliance[i].alliance_id = Convert.ToInt32(recommendAlliance["alliance_id"]);
							m_gotoCityData.recommend_alliance[i].level = Convert.ToInt32(recommendAlliance["level"]);
							m_gotoCityData.recommend_alliance[i].user_name = Convert.ToString(recommendAlliance["user_name"]);
							m_gotoCityData.recommend_alliance[i].member = Convert.ToInt32(recommendAlliance["member"]);
							m_gotoCityData.recommend_alliance[i].language = Convert.ToInt32(recommendAlliance["language"]);
							m_gotoCityData.recommend_alliance[i].comment = Convert.ToString(recommendAlliance["comment"]);
						}
					}
				}

				if (dict.ContainsKey("invite_alliance"))
				{
					var invitationAlliances = dict["invite_alliance"] as List<object>;
					// Every invitation entry requires all seven keys. lx and ly are read as plain
					// integers.
					if (invitationAlliances.Count > 0)
					{
						m_gotoCityData.invite_alliance = new SIM_InvitationAlliance[invitationAlliances.Count];
						for (int i = 0; i < invitationAlliances.Count; ++i)
						{
							Dictionary<string, object> invitationAlliance = invitationAlliances[i] as Dictionary<string, object>;
							m_gotoCityData.invite_alliance[i] = new SIM_InvitationAlliance();
							m_gotoCityData.invite_alliance[i].alliance_id = Convert.ToInt32(invitationAlliance["alliance_id"]);
							m_gotoCityData.invite_alliance[i].user_name = Convert.ToString(invitationAlliance["user_name"]);
							m_gotoCityData.invite_alliance[i].job_id = Convert.ToInt32(invitationAlliance["job_id"]);
							m_gotoCityData.invite_alliance[i].language = Convert.ToInt32(invitationAlliance["language"]);
							m_gotoCityData.invite_alliance[i].rank = Convert.ToInt32(invitationAlliance["rank"]);
							m_gotoCityData.invite_alliance[i].lx = Convert.ToInt32(invitationAlliance["lx"]);
							m_gotoCityData.invite_alliance[i].ly = Convert.ToInt32(invitationAlliance["ly"]);
						}
					}
				}

				if (dict.ContainsKey("feed"))
				{
					var feeds = dict["feed"] as List<object>;
					if(feeds.Count > 0)
					{
						// time and uniq_id are read as 64-bit integers, and detail is read as a
						// string. All three keys are required in every entry.
						m_gotoCityData.feed = new SIM_Feed[feeds.Count];
						for (int i = 0; i < feeds.Count; ++i)
						{
							Dictionary<string, object> feed = feeds[i] as Dictionary<string, object>;
							m_gotoCityData.feed[i] = new SIM_Feed();
							m_gotoCityData.feed[i].time = Convert.ToInt64(feed["time"]);
							m_gotoCityData.feed[i].uniq_id = Convert.ToInt64(feed["uniq_id"]);
							m_gotoCityData.feed[i].detail = Convert.ToString(feed["detail"]);
						}
					}
				}
				
				// "nakamap" is a required key, and it is parsed into the shared AppGlobal.Nakamap,
				// not into m_gotoCityData. This is another global side effect of parsing.
				var nakamap = dict["nakamap"] as Dictionary<string, object>;
				ServerUtility.Parse_SIM_Nakamap(nakamap, AppGlobal.Nakamap);

				// 司令官雇用文言
				if (dict.ContainsKey("commander_employment"))
				{
					this.m_gotoCityData.commander_employment = Convert.ToString(dict["commander_employment"]);
				}

				// 補佐官メッセージ
				if (dict.ContainsKey("officer_message"))
				{
					// The message object is assigned before "msg" is read. If "msg" or "officer"
					// is missing, an empty message object is left behind. An empty officer list
					// leaves the officer array unset.
					this.m_gotoCityData.officer_message = new SIM_OfficerMessage();
					var officer_message = dict["officer_message"] as Dictionary<string, object>;
					this.m_gotoCityData.officer_message.msg = Convert.ToString(officer_message["msg"]);

					var officers = officer_message["officer"] as List<object>;
					if (officers.Count > 0)
					{
						this.m_gotoCityData.officer_message.officer = new SIM_OfficerMessage.Officer[officers.Count];
						for (int i = 0; i < officers.Count; ++i)
						{
							var officer = officers[i] as Dictionary<string, object>;
							this.m_gotoCityData.officer_message.officer[i] = new SIM_OfficerMessage.Officer();
							this.m_gotoCityData.officer_message.officer[i].id = Convert.ToInt32(officer["id"]);
							this.m_gotoCityData.officer_message.officer[i].name = Convert.ToString(officer["name"]);
						}
					}
				}
			}
		}
		catch (Exception ex)
		{
			// The exception message becomes the error. When the failure happens while reading a
			// successful reply, res_code is still 0, so the failure shows only through error.
			if (ex != null)
			{
				this.error = ex.Message;
			}
			else
			{
				this.error = string.Empty;
			}
		}
	}

	/// <summary>
	/// Holds the town state built by Parse. On a failed parse it may be only partly filled, and it
	/// is never null.
	/// </summary>
	public SIM_GotoCityData m_gotoCityData;
}

public class SimHistoryBookDetail
{
	/// <summary>
	/// Both ids go through WWWForm's integer AddField overload. The reply is routed under the
	/// SimHistoryBookDetail response type.
	/// </summary>
	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int world_id, int season_id)
	{
		string url = ServerComWork.stBaseURL + "HistoryBookDetail.do";
		WWWForm form = new WWWForm();

		form.AddField("world_id", world_id);
		form.AddField("season_id", season_id);

		ServerWebRequest req = new ServerWebRequest(url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimHistoryBookDetail, isTerminator);

		return req;
	}
}

/// <summary>
/// Plain data filled by SimHistoryBookDetailResponse.Parse. The next and prev id pairs are -1 when
/// the reply leaves them out.
/// </summary>
public class SIM_HistoryBookDetail
{
	public class HistoryBook
	{
		/// <summary>
		/// The same Result shape is used for the personal, attack and defense entries. Each is a
		/// rank plus a 64-bit score.
		/// </summary>
		public class Result
		{
			public int rank;
			public long score;
		}

		public class Alliance
		{
			public string name;
			public int alliance_role;
			public int rank;
			public long score;
		}

		public class Job
		{
			public int level;
			public int job_id;
		}

		public string		name;
		public string		world;
		public string		season;
		public int			world_id;
		public int			season_id;
		public Result		personal;
		public Result		attack;
		public Result		defense;
		public Alliance		alliance;
		public int			base_num;
		public int			population;
		public string		text;
		public Job[]		jobs;
	}

	public int			next_world_id;
	public int			next_season_id;
	public int			prev_world_id;
	public int			prev_season_id;
	public HistoryBook	history_book;
}

public class SimHistoryBookDetailResponse : CIResponse
{
	/// <summary>
	/// These private Parse overloads share one name, and the compiler picks one by the type of the
	/// out parameter. Every key they read is required, and a null dictionary throws
	/// NullReferenceException.
	/// </summary>
	private void Parse(Dictionary<string, object> dict, out SIM_HistoryBookDetail.HistoryBook.Result ret)
	{
		ret = new SIM_HistoryBookDetail.HistoryBook.Result();
		ret.rank = Convert.ToInt32(dict["rank"]);
		ret.score = Convert.ToInt64(dict["score"]);
	}
	private void Parse(Dictionary<string, object> dict, out SIM_HistoryBookDetail.HistoryBook.Alliance alliance)
	{
		alliance = new SIM_HistoryBookDetail.HistoryBook.Alliance();
		alliance.name = Convert.ToString(dict["name"]);
		alliance.alliance_role = Convert.ToInt32(dict["alliance_role"]);
		alliance.rank = Convert.ToInt32(dict["rank"]);
		alliance.score = Convert.ToInt64(dict["score"]);
	}

	public SimHistoryBookDetailResponse()
	{
		this.res_code = 0;
		this.error = string.Empty;
	}

	private void Parse(Dictionary<string, object> dict, out SIM_HistoryBookDetail.HistoryBook.Job job)
	{
		job = new SIM_HistoryBookDetail.HistoryBook.Job();
		job.job_id = Convert.ToInt32(dict["job_id"]);
		job.level = Convert.ToInt32(dict["level"]);
	}

	/// <summary>
	/// world_id and season_id default to 0 when missing, and all other keys are required. A
	/// missing, wrongly typed or empty "jobs" list leaves book.jobs null, not an empty array.
	/// </summary>
	private void Parse(Dictionary<string, object> dict, out SIM_HistoryBookDetail.HistoryBook book)
	{
		book = new SIM_HistoryBookDetail.HistoryBook();
		book.name = Convert.ToString(dict["name"]);
		book.world = Convert.ToString(dict["world"]);
		book.season = Convert.ToString(dict["season"]);
		book.world_id     = dict.ContainsKey("world_id")  ? Convert.ToInt32(dict["world_id"])  : 0;
		book.season_id    = dict.ContainsKey("season_id") ? Convert.ToInt32(dict["season_id"]) : 0;
		Parse(dict["personal"] as Dictionary<string, object>, out book.personal);
		Parse(dict["attack"] as Dictionary<string, object>, out book.attack);
		Parse(dict["defense"] as Dictionary<string, object>, out book.defense);
		Parse(dict["alliance"] as Dictionary<string, object>, out book.alliance);
		book.base_num       = Convert.ToInt32(dict["base_num"]);
		book.population     = Convert.ToInt32(dict["population"]);
		book.text           = Convert.ToString(dict["text"]);
		var jobs = dict["jobs"] as List<object>;
		if (jobs != null && jobs.Count > 0)
		{
			book.jobs = new SIM_HistoryBookDetail.HistoryBook.Job[jobs.Count];
			for (int i = 0; i < jobs.Count; ++i)
			{
				// Each element is cast with "as", so a non-object entry reaches the Job overload
				// as null and throws there.
				Parse(jobs[i] as Dictionary<string, object>, out book.jobs[i]);
			}
		}
	}

	/// <summary>
	/// Unlike the other responses, this takes an already-decoded dictionary and neither checks
	/// res_code nor catches exceptions. A missing "history_book" or any missing required key throws
	/// to the caller.
	/// </summary>
	public void Parse(Dictionary<string, object> dict)
	{
		this.data = new SIM_HistoryBookDetail();
		// Each absent id becomes -1. For example, a reply without "next_world_id" gives
		// next_world_id = -1 while the other three may still be set.
		this.data.next_world_id    = dict.ContainsKey("next_world_id")    ? Convert.ToInt32(dict["next_world_id"])    : -1;
		this.data.next_season_id   = dict.ContainsKey("next_season_id")   ? Convert.ToInt32(dict["next_season_id"])   : -1;
		this.data.prev_world_id    = dict.ContainsKey("prev_world_id")    ? Convert.ToInt32(dict["prev_world_id"])    : -1;
		this.data.prev_season_id   = dict.ContainsKey("prev_season_id")   ? Convert.ToInt32(dict["prev_season_id"])   : -1;
		Parse(dict["history_book"] as Dictionary<string, object>, out this.data.history_book);
	}

	public SIM_HistoryBookDetail data;
}

/// <summary>
/// Same shape as SimFortressRemove but posts to LandRemove.do. Its Response reads "tm" into m_Time
/// only on success.
/// </summary>
public class SimLandRemove
{
	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int field_id)
	{
		string url = ServerComWork.stBaseURL + "LandRemove.do";
		WWWForm form = new WWWForm();

		form.AddField("field_id", field_id.ToString());

		ServerWebRequest req = new ServerWebRequest(url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimFortressBuild, isTerminator);

		return req;
	}

	public class Response : CIResponse
	{

		public Response()
		{
			this.res_code = 0;
			this.error = string.Empty;
		}

		/// <summary>
		/// A res_code of 0 reads "tm", and any other code stores the code and the prepared
		/// error_msg. A missing key or a bad value becomes error text through the catch.
		/// </summary>
		public void Parse(string jstr)
		{
			try
			{
				ServerSimpleJSON oJson = new ServerSimpleJSON(jstr);
				Dictionary<string, object> dict = oJson.parse();

				int num = Convert.ToInt32(dict["res_code"]);
				if (num != 0)
				{
					this.res_code = num;
					this.error = ServerUtility.PrepareErrorMessage(Convert.ToString(dict["error_msg"]));
				}
				else
				{
					this.m_Time = Convert.ToInt64(dict["tm"]);
				}
			}
			catch (Exception ex)
			{
				if (ex != null)
				{
					this.error = ex.Message;
				}
				else
				{
					this.error = null;
				}
			}
		}

		public long m_Time;
	}
}

/// <summary>
/// Same shape as SimFortressRemoveCancel but posts to LandRemoveCancel.do. Its Response reads only
/// res_code and error_msg.
/// </summary>
public class SimLandRemoveCancel
{
	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int field_id)
	{
		string url = ServerComWork.stBaseURL + "LandRemoveCancel.do";
		WWWForm form = new WWWForm();

		form.AddField("field_id", field_id.ToString());

		ServerWebRequest req = new ServerWebRequest(url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimFortressBuild, isTerminator);

		return req;
	}

	public class Response : CIResponse
	{

		public Response()
		{
			this.res_code = 0;
			this.error = string.Empty;
		}

		public void Parse(string jstr)
		{
			try
			{
				ServerSimpleJSON oJson = new ServerSimpleJSON(jstr);
				Dictionary<string, object> dict = oJson.parse();

				int num = Convert.ToInt32(dict["res_code"]);
				if (num != 0)
				{
					this.res_code = num;
					this.error = ServerUtility.PrepareErrorMessage(Convert.ToString(dict["error_msg"]));
				}
			}
			catch (Exception ex)
			{
				if (ex != null)
				{
					this.error = ex.Message;
				}
				else
				{
					this.error = null;
				}
			}
		}
	}
}

/// <summary>
/// Groups four mailbox request builders. Each passes both a success delegate and an error delegate
/// to ServerWebRequest. None of them parses a reply here, since parsing is left to whatever handles
/// the SimMailStarter response type.
/// </summary>
public class SimMailStarter
{
	public class MailAddressBook
	{
		public static ServerWebRequest CallDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate edlgt)
		{
			string url = ServerComWork.stBaseURL + "MailAddressBook.do";
			WWWForm form = new WWWForm();

			// The form is posted with no fields. The request carries only the shared header and
			// the endpoint.
			return new ServerWebRequest(url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimMailStarter, isTerminator, edlgt);
		}
	}

	public class MailInBox
	{
		public static ServerWebRequest CallDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate edlgt)
		{
			string url = ServerComWork.stBaseURL + "MailInBox.do";
			WWWForm form = new WWWForm();
			// The inbox and auction box use the same MailInBox.do endpoint and differ only in this
			// flag. Here it is 0, and MailAuctionBox sends 1.
			form.AddField("auction", 0);

			return new ServerWebRequest(url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimMailStarter, isTerminator, edlgt);
		}
	}

	public class MailAuctionBox
	{
		public static ServerWebRequest CallDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate edlgt)
		{
			string url = ServerComWork.stBaseURL + "MailInBox.do";
			WWWForm form = new WWWForm();
			form.AddField("auction", 1);

			return new ServerWebRequest(url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimMailStarter, isTerminator, edlgt);
		}
	}

	public class MailSentBox
	{
		public static ServerWebRequest CallDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate edlgt)
		{
			// The sent box, like the address book, posts an empty form with the shared header.
			string url = ServerComWork.stBaseURL + "MailSentBox.do";
			WWWForm form = new WWWForm();

			return new ServerWebRequest(url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimMailStarter, isTerminator, edlgt);
		}
	}
}
