/*
 * Fetches one user's profile: Init stores the user id, CreateRequest posts it as the id field to
 * UserProfile.do, and Parse turns the decoded reply dictionary into a fresh SIM_UserProfile on the
 * response. The static Parse walks the top-level keys, and the parseField overloads fill the
 * nested award, job level, support and history records. Every key except res_code is optional, so
 * a missing field keeps whatever a new SIM_UserProfile holds.
 */
using System.Collections.Generic;
using System;

namespace ProfileNS
{

	public class CNetUserProfileRequest : Profile.INetAccessRequest
	{
		public class ProfileTopResponse : CIResponse
		{
			public SIM_UserProfile m_data;

			public ProfileTopResponse():base()
			{
				// The response starts with code 0, an empty error and an empty profile, so m_data
				// is non-null before Parse runs.
				this.res_code = 0;
				this.error = string.Empty;
				m_data = new SIM_UserProfile();
				
			}
		}

		private int m_user_id;
		protected ProfileTopResponse m_Response = new ProfileTopResponse();

		public CNetUserProfileRequest():base(){}

		public ProfileTopResponse ResponseData
		{
			get
			{
				return m_Response;
			}
		}

		public void Init(int userID)
		{
			this.m_user_id = userID;
		}

		public override CIResponse GetCIResponse()
		{
			return m_Response;
		}

		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			// Uses the id stored by Init; without Init the int default 0 is sent.
			return callDelegate(true, //terminator
								dlgt,
								m_user_id);
		}

		public override void Parse(Dictionary<string, object> dict)
		{
			// Fills the same m_Response on each call; the static overload swaps in a new profile
			// object.
			Parse(dict, m_Response);
		}
		
		public override string LoadResponseFile()
		{
			return null;
		}

		// static getter methods
		public static ServerWebRequest callDelegate(
			bool isTerminator,
			ServerWebRequest.ResponseDelegate dlgt,
			int userID)
		{
			// Static, so callers can build this request for any user id without an instance; the
			// form carries the id as a single integer field.
			string URL = getURL();
			UnityEngine.WWWForm form = getForm(userID);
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

		protected static string getURL()
		{
			string URL = ServerComWork.stBaseURL + "UserProfile.do";

			return URL;
		}
		
		protected static UnityEngine.WWWForm getForm(int userID)
		{
			UnityEngine.WWWForm form = new UnityEngine.WWWForm();

			form.AddField("id", userID);

			return form;
		}

		public static void Parse(
			Dictionary<string, object> dict,
			ProfileTopResponse resp)
		{
			// A new profile object is made on each call, so nothing from an earlier reply carries
			// over into the next one.
			resp.m_data = new SIM_UserProfile();

			// res_code
			string key;
			key = "res_code";
			// Unlike the other keys, res_code is read without a ContainsKey check, so a reply
			// without it throws KeyNotFoundException. Convert accepts the boxed integer, floating
			// or numeric string values a decoder may give.
			resp.m_data.res_code = Convert.ToInt32(dict[key]);

			// user_id
			key = "user_id";
			if (dict.ContainsKey(key))
			{
				resp.m_data.user_id = Convert.ToInt32(dict[key]);
			}
			
			// user_name
			key = "user_name";
			if (dict.ContainsKey(key))
			{
				resp.m_data.user_name = Convert.ToString(dict[key]);
			}
			// alliance_id
			key = "alliance_id";
			if (dict.ContainsKey(key))
			{
				resp.m_data.alliance_id = Convert.ToInt32(dict[key]);
			}
			
			// alliance_name
			key = "alliance_name";
			if (dict.ContainsKey(key))
			{
				resp.m_data.alliance_name = Convert.ToString(dict[key]);
			}
			
			// alliance_role
			key = "alliance_role";
			if (dict.ContainsKey(key))
			{
				resp.m_data.alliance_role = Convert.ToInt32(dict[key]);
			}
			
			// rank
			key = "rank";
			if (dict.ContainsKey(key))
			{
				resp.m_data.rank = Convert.ToInt32(dict[key]);
			}
			
			// score_total
			key = "score_total";
			if (dict.ContainsKey(key))
			{
				// The scores are read as 64-bit values, unlike the other counters here.
				resp.m_data.score_total = Convert.ToInt64(dict[key]);
			}
			
			// score_attack
			key = "score_attack";
			if (dict.ContainsKey(key))
			{
				resp.m_data.score_attack = Convert.ToInt64(dict[key]);
			}
			
			// score_defense
			key = "score_defense";
			if (dict.ContainsKey(key))
			{
				resp.m_data.score_defense = Convert.ToInt64(dict[key]);
			}
			
			// score_defeat
			key = "score_defeat";
			if (dict.ContainsKey(key))
			{
				resp.m_data.score_defeat = Convert.ToInt64(dict[key]);
			}
			
			// job_id
			key = "job_id";
			if (dict.ContainsKey(key))
			{
				resp.m_data.job_id = Convert.ToInt32(dict[key]);
			}
			
			// level
			key = "level";
			if (dict.ContainsKey(key))
			{
				resp.m_data.level = Convert.ToInt32(dict[key]);
			}
			
			// town
			key = "town";
			if (dict.ContainsKey(key))
			{
				resp.m_data.town = Convert.ToInt32(dict[key]);
			}
			
			// population
			key = "population";
			if (dict.ContainsKey(key))
			{
				resp.m_data.population = Convert.ToInt32(dict[key]);
			}

			// block_num
			key = "block_num";
			if (dict.ContainsKey(key))
			{
				resp.m_data.block_num = Convert.ToInt32(dict[key]);
			}

			// is_block_set_button
			key = "is_block_set_button";
			if (dict.ContainsKey(key))
			{
				// The three button flags are kept as the integers received, not turned into bools.
				resp.m_data.is_block_set_button = Convert.ToInt32(dict[key]);
			}

			// is_block_reset_button
			key = "is_block_reset_button";
			if (dict.ContainsKey(key))
			{
				resp.m_data.is_block_reset_button = Convert.ToInt32(dict[key]);
			}

			// is_block_list_button
			key = "is_block_list_button";
			if (dict.ContainsKey(key))
			{
				resp.m_data.is_block_list_button = Convert.ToInt32(dict[key]);
			}

			// comment
			key = "comment";
			if (dict.ContainsKey(key))
			{
				resp.m_data.comment = Convert.ToString(dict[key]);
				// The received text holds literal backslash-r-backslash-n sequences; each becomes
				// a real carriage return and line feed, so the six characters a, \, r, \, n, b
				// become the four characters a, CR, LF, b.
				resp.m_data.comment = resp.m_data.comment.Replace("\\r\\n", "\r\n");
			}
			
			// award
			key = "awards";
			if (dict.ContainsKey(key))
			{
				// The array is sized to the list, with one new SIM_Award per entry in reply order.
				List<object> awards = dict[key] as List<object>;
				
				int count = awards.Count;
				resp.m_data.awards = new SIM_Award[count];
				for(int i = 0; i < count; i ++)
				{		
					Dictionary<string, object> item = awards[i] as Dictionary<string, object>;

					resp.m_data.awards[i] = new SIM_Award();
					parseField(item, resp.m_data.awards[i]);
				}
			}

			// jobLevel
			resp.m_data.jobLevel = new SIM_UserProfile.SIM_JobLevel[5];
			// jobLevel always gets five slots, even when the job key is missing or not a list; a
			// null entry leaves its slot null and the next entry keeps its own index, so [null,
			// {...}] fills only slot 1.
			key = "job";
			if (dict.ContainsKey(key))
			{

				List<object> joblevels = dict[key] as List<object>;
				if (joblevels != null)
				{
					int count = joblevels.Count;
					for (int i = 0; i < count; i++)
					{

						if (joblevels[i] == null)
						{
							// データがないことも許す
							continue;
						}

						// An entry that is not a dictionary becomes null here, and parseField then
						// returns early, leaving a SIM_JobLevel with default fields in that slot.
						Dictionary<string, object> item = joblevels[i] as Dictionary<string, object>;

						resp.m_data.jobLevel[i] = new SIM_UserProfile.SIM_JobLevel();
						parseField(item, resp.m_data.jobLevel[i]);
					}
				}
			}

			// support
			key = "support";
			// support is always replaced; a value that is not a dictionary arrives as null and
			// parseField sets all three counts to 0, while a missing key leaves the fields as a
			// new SIM_Support holds them.
			resp.m_data.support = new SIM_UserProfile.SIM_Support();
			if (dict.ContainsKey(key))
			{
				Dictionary<string, object> item = dict[key] as Dictionary<string, object>;
				parseField(item, resp.m_data.support);
			}

			// castle_lx
			key = "castle_lx";
			if (dict.ContainsKey(key))
			{
				resp.m_data.castle_lx = Convert.ToInt32(dict[key]);
			}
			
			// castle_ly
			key = "castle_ly";
			if (dict.ContainsKey(key))
			{
				resp.m_data.castle_ly = Convert.ToInt32(dict[key]);
			}
			
			// castle_field_id
			key = "castle_field_id";
			if (dict.ContainsKey(key))
			{
				resp.m_data.castle_field_id = Convert.ToInt32(dict[key]);
			}

			// language
			key = "language";
			if (dict.ContainsKey(key))
			{
				resp.m_data.language = Convert.ToInt32(dict[key]);
			}

			// town_visible
			key = "town_visible";
			if (dict.ContainsKey(key))
			{
				resp.m_data.town_visible = Convert.ToInt32(dict[key]);
			}
			
			// history_books
			key = "history_books";
			if (dict.ContainsKey(key))
			{

				List<object> history_books = dict[key] as List<object>;
				if (history_books != null)
				{
					int count = history_books.Count;
					// Unlike jobLevel, this array is sized to the list, and null entries stay null
					// in it.
					resp.m_data.history_books = new SIM_UserProfile.SIM_History[count];
					for (int i = 0; i < count; i++)
					{

						if (history_books[i] == null)
						{
							// データがないことも許す
							continue;
						}

						// A non-dictionary entry yields a record with zero ids and empty names.
						Dictionary<string, object> item = history_books[i] as Dictionary<string, object>;

						resp.m_data.history_books[i] = new SIM_UserProfile.SIM_History();
						parseField(item, resp.m_data.history_books[i]);
					}
				}
			}

			// nation
			key = "nation";
			if (dict.ContainsKey(key))
			{
				resp.m_data.nation = System.Convert.ToInt32(dict[key]);
			}

			// resource
			key = "resource";
			if (dict.ContainsKey(key))
			{
				// A value that is not a dictionary reaches Parse_SIM_ResourceData as null.
				var data = dict[key] as Dictionary<string, object>;
				ServerUtility.Parse_SIM_ResourceData(data, out resp.m_data.resource);
			}

		}

		/// <summary>
		/// Each award field is copied only when its key is present; src itself is used without a
		/// null check, so each award entry has to be a dictionary.
		/// </summary>
		protected static void parseField(
				Dictionary<string, object> src,
				SIM_Award dst)
		{
			string key;
			
			key = "id";
			if (src.ContainsKey(key))
			{
				dst.id = Convert.ToInt32(src[key]);
			}
			
			key = "name";
			if (src.ContainsKey(key))
			{
				dst.name = Convert.ToString(src[key]);
			}
			
			key = "msg_now_1";
			if (src.ContainsKey(key))
			{
				dst.msg_now_1 = Convert.ToString(src[key]);
			}
			
			key = "msg_now_2";
			if (src.ContainsKey(key))
			{
				dst.msg_now_2 = Convert.ToString(src[key]);
			}

			key = "grade";
			if (src.ContainsKey(key))
			{
				dst.grade = Convert.ToInt32(src[key]);
			}

			key = "msg_next_1";
			if (src.ContainsKey(key))
			{
				dst.msg_next_1 = Convert.ToString(src[key]);
			}
			
			key = "msg_next_2";
			if (src.ContainsKey(key))
			{
				dst.msg_next_2 = Convert.ToString(src[key]);
			}
			
			key = "world";
			if (src.ContainsKey(key))
			{
				dst.world = Convert.ToInt32(src[key]);
			}
			
			key = "season";
			if (src.ContainsKey(key))
			{
				dst.season = Convert.ToInt32(src[key]);
			}
			
			key = "week";
			if (src.ContainsKey(key))
			{
				dst.week = Convert.ToInt32(src[key]);
			}
			
			key = "idx";
			if (src.ContainsKey(key))
			{
				dst.idx = Convert.ToInt32(src[key]);
			}
			
			key = "type";
			if (src.ContainsKey(key))
			{
				dst.type = Convert.ToInt32(src[key]);
			}
		}

		protected static void parseField(
				Dictionary<string, object> src,
				SIM_UserProfile.SIM_JobLevel dst)
		{
			// A null source returns at once and keeps the record's defaults, which is how a
			// non-dictionary job entry ends up.
			if (src == null)
			{
				return;
			}
			string key;
			
			key = "job_id";
			if (src.ContainsKey(key))
			{
				dst.job_id = Convert.ToInt32(src[key]);
			}
			
			key = "level";
			if (src.ContainsKey(key))
			{
				dst.level = Convert.ToInt32(src[key]);
			}
		}

		protected static void parseField(
			Dictionary<string, object> src,
			SIM_UserProfile.SIM_Support dst)
		{
			// A null source zeroes all three counts rather than keeping the record's initial
			// values.
			if (src == null)
			{
				dst.production = 0;
				dst.military = 0;
				dst.build = 0;
				return;
			}
			string key;

			key = "production";
			if (src.ContainsKey(key))
			{
				dst.production = Convert.ToInt32(src[key]);
			}

			key = "military";
			if (src.ContainsKey(key))
			{
				dst.military = Convert.ToInt32(src[key]);
			}

			key = "build";
			if (src.ContainsKey(key))
			{
				dst.build = Convert.ToInt32(src[key]);
			}
		}

		protected static void parseField(
			Dictionary<string, object> src,
			SIM_UserProfile.SIM_History dst)
		{

			// A null source gives zero ids and empty names, so the strings are never left null on
			// this path.
			if (src == null)
			{
				dst.world_id = 0;
				dst.season_id = 0;
				dst.world = string.Empty;
				dst.season = string.Empty;
				return;
			}
			string key;

			key = "world_id";
			if (src.ContainsKey(key))
			{
				dst.world_id = Convert.ToInt32(src[key]);
			}
				
			key = "season_id";
			if (src.ContainsKey(key))
			{
				dst.season_id = Convert.ToInt32(src[key]);
			}

			key = "world";
			if (src.ContainsKey(key))
			{
				dst.world = Convert.ToString(src[key]);
			}

			key = "season";
			if (src.ContainsKey(key))
			{
				dst.season = Convert.ToString(src[key]);
			}
		}

	}	
}
