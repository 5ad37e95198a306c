/*
 * Builds form-encoded server requests for battle reports, ruins rewards, job changes, feed sending
 * and pack draws, and turns decoded JSON dictionaries into SIM_ data objects. Each request helper
 * appends an endpoint name to ServerComWork.stBaseURL, fills a WWWForm and returns a
 * ServerWebRequest carrying the shared header, the caller's delegate, a RESPONSE_TYPE tag and
 * isTerminator. Response classes start from res_code 0 and an empty error, then a top-level Parse
 * creates a fresh container and hands each nested dictionary to an overloaded Parse that fills an
 * out parameter. Required keys are read through the indexer, while optional keys are checked with
 * ContainsKey and given a fixed default. SimRuinsCheck.Response and SimSendFeed.Response decode
 * the raw JSON string themselves and record the server's res_code and error.
 */
#define OVERWRITE_UNITY_DEBUG

using System;
using System.Collections.Generic;
using UnityEngine;

#region ----VaultScript----
/// <summary>
/// vs_report/report_detail.do
/// </summary>
public class SimReportBattleDetailResponse : CIResponse
{
	/// <summary>
	/// Points to a new object after each call to Parse(dict); nested slots the reply leaves out
	/// keep the values a new SIM_ReportBattleDetail starts with.
	/// </summary>
	public SIM_ReportBattleDetail	data;

	/// <summary>
	/// Starts in a success state with res_code 0 and an empty error, two fields inherited from
	/// CIResponse.
	/// </summary>
	public SimReportBattleDetailResponse()
	{
		res_code	= 0;
		error		= string.Empty;
	}
	
	/// <summary>
	/// Reads all nine keys through the indexer, so a missing key throws KeyNotFoundException and a
	/// non-numeric value makes Convert.ToInt32 throw. The out parameter always receives a brand-new
	/// object and replaces whatever the slot held before.
	/// </summary>
	void Parse( Dictionary<string, object> dict, out SIM_ReportBattleDetail.SIM_BattleMonster mns )
	{
		mns					= new SIM_ReportBattleDetail.SIM_BattleMonster();
		mns.id				= Convert.ToInt32(dict["id"]);
		mns.hc_before		= Convert.ToInt32(dict["hc_before"]);
		mns.hc_after		= Convert.ToInt32(dict["hc_after"]);
		mns.lev_before		= Convert.ToInt32(dict["lev_before"]);
		mns.lev_after		= Convert.ToInt32(dict["lev_after"]);
		mns.lev_awake		= Convert.ToInt32(dict["lev_awake"]);
		mns.posmask			= Convert.ToInt32(dict["posmask"]);
		mns.stamina			= Convert.ToInt32(dict["stamina"]);
		mns.edition_type	= Convert.ToInt32( dict["edition_type"] );

		// 未来的データが送られてくることが考えられるので
		// posmaskが0の場合は先頭のポジションに設定する
		if (mns.posmask == 0) {
			// For example, a posmask of 0 becomes 1, while any non-zero mask is kept exactly as
			// sent.
			mns.posmask = 1;
		}
	}

	/// <summary>
	/// All four keys are required. name goes through Convert.ToString, so a JSON null arrives as an
	/// empty string rather than null.
	/// </summary>
	void Parse( Dictionary<string, object> dict, out SIM_ReportBattleDetail.SIM_BattleCommander cmd )
	{
		cmd					= new SIM_ReportBattleDetail.SIM_BattleCommander();
		cmd.id				= Convert.ToInt32(dict["id"]);
		cmd.name			= Convert.ToString(dict["name"]);
		cmd.lev_before		= Convert.ToInt32(dict["lev_before"]);
		cmd.lev_after		= Convert.ToInt32(dict["lev_after"]);
	}
	
	/// <summary>
	/// Builds the whole battle detail in one pass: up to six d-slots and six a-slots, two
	/// commanders, the result text, the page and the neighbouring report links. Each nested value
	/// is cast with as, so a key whose value is not a dictionary passes null on, and the helper's
	/// first indexer read then throws NullReferenceException.
	/// </summary>
	public void Parse( Dictionary<string, object> dict )
	{
		data = new SIM_ReportBattleDetail();

		// Each slot is optional and is checked on its own. A reply with only mons_d0 and mons_a0
		// fills two slots and leaves the other ten at their defaults.
		if( dict.ContainsKey("mons_d0"))
		{
			var tmpDict = dict["mons_d0"] as Dictionary<string, object>;
			Parse(tmpDict, out data.mons_d0 );
		}
		if( dict.ContainsKey("mons_d1"))
		{
			var tmpDict = dict["mons_d1"] as Dictionary<string, object>;
			Parse(tmpDict, out data.mons_d1 );
		}
		if( dict.ContainsKey("mons_d2"))
		{
			var tmpDict = dict["mons_d2"] as Dictionary<string, object>;
			Parse(tmpDict, out data.mons_d2 );
		}
		if( dict.ContainsKey("mons_d3"))
		{
			var tmpDict = dict["mons_d3"] as Dictionary<string, object>;
			Parse(tmpDict, out data.mons_d3 );
		}
		if( dict.ContainsKey("mons_d4"))
		{
			var tmpDict = dict["mons_d4"] as Dictionary<string, object>;
			Parse(tmpDict, out data.mons_d4 );
		}
		if( dict.ContainsKey("mons_d5"))
		{
			var tmpDict = dict["mons_d5"] as Dictionary<string, object>;
			Parse(tmpDict, out data.mons_d5 );
		}
		
		// The a-slots follow the same pattern as the d-slots and are filled by the same monster
		// overload.
		if( dict.ContainsKey("mons_a0"))
		{
			var tmpDict = dict["mons_a0"] as Dictionary<string, object>;
			Parse(tmpDict, out data.mons_a0 );
		}
		if( dict.ContainsKey("mons_a1"))
		{
			var tmpDict = dict["mons_a1"] as Dictionary<string, object>;
			Parse(tmpDict, out data.mons_a1 );
		}
		if( dict.ContainsKey("mons_a2"))
		{
			var tmpDict = dict["mons_a2"] as Dictionary<string, object>;
			Parse(tmpDict, out data.mons_a2 );
		}
		if( dict.ContainsKey("mons_a3"))
		{
			var tmpDict = dict["mons_a3"] as Dictionary<string, object>;
			Parse(tmpDict, out data.mons_a3 );
		}
		if( dict.ContainsKey("mons_a4"))
		{
			var tmpDict = dict["mons_a4"] as Dictionary<string, object>;
			Parse(tmpDict, out data.mons_a4 );
		}
		if( dict.ContainsKey("mons_a5"))
		{
			var tmpDict = dict["mons_a5"] as Dictionary<string, object>;
			Parse(tmpDict, out data.mons_a5 );
		}

		// 指揮官
		if (dict.ContainsKey("comm_a"))
		{
			// Commanders are optional on both sides. Only comm_a or only comm_d may be present.
			var tmpDict = dict["comm_a"] as Dictionary<string, object>;
			Parse(tmpDict, out data.comm_a);
		}
		if (dict.ContainsKey("comm_d"))
		{
			var tmpDict = dict["comm_d"] as Dictionary<string, object>;
			Parse(tmpDict, out data.comm_d);
		}

		// 戦闘結果
		data.result			= Convert.ToString(dict["result"]);
		// battle_script is required, like result. If either is missing, the method throws before
		// page and the links are read, and data is left partly filled.
		data.battle_script	= Convert.ToString(dict["battle_script"]);

		// A reply without a page key is treated as page 1.
		if (dict.ContainsKey("page"))
		{
			data.page			= Convert.ToInt32(dict["page"]);
		}
		else
		{
			data.page			= 1;
		}

		// The SimReportListResponse.Parse overload that runs here is the one whose out type
		// matches the prev_report field. When the key is absent, the link keeps its default.
		if (dict.ContainsKey("prev_report"))
		{
			var tmpDict = dict["prev_report"] as Dictionary<string, object>;
			SimReportListResponse.Parse(tmpDict, out data.prev_report);	// 前のレポート(ポインタ)
		}

		if (dict.ContainsKey("next_report"))
		{
			var tmpDict = dict["next_report"] as Dictionary<string, object>;
			SimReportListResponse.Parse(tmpDict, out data.next_report);	// 次のレポート(ポインタ)
		}

		// When telop is absent, the field keeps its default value.
		if( dict.ContainsKey("telop"))
		{
			data.telop	= Convert.ToString(dict["telop"]);	// 必要あるか不明。とりあえずパース対象とする
		}
	}
}

/********************************************
 * 個人宛レポート一覧
 ********************************************/
public class SimReportUserReportList
{
	/// <summary>
	/// (VaultScript)vs_report/UserReportList.do
	/// 個人宛レポート一覧 リクエスト
	/// </summary>
	public static ServerWebRequest callDelegate( bool isTerminator, ServerWebRequest.ResponseDelegate dlgt,
												int type,													///< タイプ
												int page,													///< 返却ページ
												int filter_name_type,										///< 名前検索フィルタタイプ
												string filter_name,											///< 名前検索フィルタ名前
												int filter_coord_type,										///< 座標検索フィルタタイプ
												int filter_coord_x,											///< 座標検索フィルタX
												int filter_coord_y )										///< 座標検索フィルタY
	{
		// Sends all seven fields on every call, zeros included. It only builds and returns the
		// request object, tagged SimReportUserReportList, so the caller decides when to use it.
		string url					= ServerComWork.stBaseURL + "UserReportList.do";
		WWWForm form				= new WWWForm();
		form.AddField( "type", type );
		form.AddField( "page", page );
		form.AddField( "filter_name_type", filter_name_type );
		form.AddField( "filter_name", filter_name );
		form.AddField( "filter_coord_type", filter_coord_type );
		form.AddField( "filter_coord_x", filter_coord_x );
		form.AddField( "filter_coord_y", filter_coord_y );
		ServerWebRequest www		= new ServerWebRequest(url, form, ServerComWork.hsHeader, dlgt,
														ServerConst.RESPONSE_TYPE.SimReportUserReportList, isTerminator);
		return	www;
	}
}

/********************************************
 * 連合レポート一覧
 ********************************************/
public class SimReportAllianceReportList
{
	/// <summary>
	/// (VaultScript)vs_report/AllianceReportList.do
	/// 連合レポート一覧 リクエスト
	/// </summary>
	public static ServerWebRequest callDelegate( bool isTerminator, ServerWebRequest.ResponseDelegate dlgt,
												int type,											///< タイプ
												int page,											///< 返却ページ
												int filter_name_type,								///< 名前検索フィルタタイプ
												string filter_name,									///< 名前検索フィルタ名前
												int filter_coord_type,								///< 座標検索フィルタタイプ
												int filter_coord_x,									///< 座標検索フィルタX
												int filter_coord_y )								///< 座標検索フィルタY
	{
		// Sends exactly the same fields as the personal report list. Only the endpoint name and
		// the SimAllianceReportList tag differ.
		string url					= ServerComWork.stBaseURL + "AllianceReportList.do";
		WWWForm form				= new WWWForm();
		form.AddField( "type", type );
		form.AddField( "page", page );
		form.AddField( "filter_name_type", filter_name_type );
		form.AddField( "filter_name", filter_name );
		form.AddField( "filter_coord_type", filter_coord_type );
		form.AddField( "filter_coord_x", filter_coord_x );
		form.AddField( "filter_coord_y", filter_coord_y );
		ServerWebRequest www		= new ServerWebRequest(url, form, ServerComWork.hsHeader, dlgt,
														ServerConst.RESPONSE_TYPE.SimAllianceReportList, isTerminator);
		return	www;
	}
}

/********************************************
 * 拠点戦闘結果レポート一覧
 ********************************************/
public class SimReportArenaReportList
{
	/// <summary>
	/// (VaultScript)vs_report/ArenaReportList.do
	/// 拠点戦闘結果レポート一覧 リクエスト
	/// </summary>
	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt,
		int type,												///< タイプ
		int page)												///< 返却ページ
	{
		// Sends only type and, optionally, page, tagged SimArenaReportList.
		string url = ServerComWork.stBaseURL + "ArenaReportList.do";
		WWWForm form = new WWWForm();
		form.AddField("type", type);
		// A page of 0 or below leaves the page field out of the form entirely instead of sending
		// it. For example, page 0 posts only type, while page 2 posts type and page.
		if (page > 0) form.AddField("page", page);
		ServerWebRequest www = new ServerWebRequest(url, form, ServerComWork.hsHeader, dlgt,
			ServerConst.RESPONSE_TYPE.SimArenaReportList, isTerminator);
		return www;
	}
}

/********************************************
 * 拠点戦闘結果レポート一覧（拠点強襲）
 ********************************************/
public class SimReportRaidReportList
{
	/// <summary>
	/// (VaultScript)vs_report/RaidArenaReportList.do
	/// 拠点戦闘結果レポート一覧（拠点強襲） リクエスト
	/// </summary>
	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt,
		int type,												///< タイプ
		int page)												///< 返却ページ
	{
		// Same shape as the arena list, including leaving page out when it is 0 or below. It
		// differs only in the RaidArenaReportList.do endpoint and the SimArenaRaidReportList tag.
		string url = ServerComWork.stBaseURL + "RaidArenaReportList.do";
		WWWForm form = new WWWForm();
		form.AddField("type", type);
		if (page > 0) form.AddField("page", page);
		ServerWebRequest www = new ServerWebRequest(url, form, ServerComWork.hsHeader, dlgt,
			ServerConst.RESPONSE_TYPE.SimArenaRaidReportList, isTerminator);
		return www;
	}
}

/********************************************
 * 残骸戦闘結果レポート一覧
 ********************************************/
public class SimReportDebrisRaidReportList
{
	/// <summary>
	/// (VaultScript)vs_report/DebrisArenaReportList.do
	/// 残骸戦闘結果レポート一覧 リクエスト
	/// </summary>
	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt,
		int type,												///< タイプ
		int page)												///< 返却ページ
	{
		// Same shape as the arena list, using the DebrisArenaReportList.do endpoint and the
		// SimArenaDebrisRaidReportList tag.
		string url = ServerComWork.stBaseURL + "DebrisArenaReportList.do";
		WWWForm form = new WWWForm();
		form.AddField("type", type);
		if (page > 0) form.AddField("page", page);
		ServerWebRequest www = new ServerWebRequest(url, form, ServerComWork.hsHeader, dlgt,
			ServerConst.RESPONSE_TYPE.SimArenaDebrisRaidReportList, isTerminator);
		return www;
	}
}

/********************************************
 * 試験場戦闘結果レポート一覧
 ********************************************/
public class SimReportExamReportList
{
	/// <summary>
	/// (VaultScript)vs_report/ExamArenaReportList.do
	/// 試験場戦闘結果レポート一覧 リクエスト
	/// </summary>
	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt,
		int type,												///< タイプ
		int page)												///< 返却ページ
	{
		// Same shape as the arena list, using the ExamArenaReportList.do endpoint and the
		// SimArenaExamReportList tag.
		string url = ServerComWork.stBaseURL + "ExamArenaReportList.do";
		WWWForm form = new WWWForm();
		form.AddField("type", type);
		if (page > 0) form.AddField("page", page);
		ServerWebRequest www = new ServerWebRequest(url, form, ServerComWork.hsHeader, dlgt,
			ServerConst.RESPONSE_TYPE.SimArenaExamReportList, isTerminator);
		return www;
	}
}


/***
 * レポート情報
 * サーバからCIへのレスポンス
 ***/
public class SIM_ReportList
{
	/// <summary>
	/// report_num, page, page_max and type are required keys in SimReportListResponse.Parse.
	/// Missing any of them throws.
	/// </summary>
	public int						report_num;
	public int						page;
	public int						page_max;
	public int						type;
	/// <summary>
	/// Each unread counter falls back to 0 when its key is absent, so 0 also means the server did
	/// not send it.
	/// </summary>
	public int						no_read_num_all;
	public int						no_read_num_attack;
	public int						no_read_num_defense;
	public int						no_read_num_other;
	public int						no_read_num_duel;
	/// <summary>
	/// Defaults to 0 when absent, and so do tutorial_mode and tutorial_val below.
	/// </summary>
	public int						has_debris;			///< 残骸取得可能フラグ
	public int						tutorial_mode;		///< チュートリアルモード(0: 演習への誘導レポート取得時, 1: 演習報酬獲得時)
	public int						tutorial_val;		///< チュートリアル値(演習報酬の場合は値が入る)

	/// <summary>
	/// Has exactly one entry per element of the reply's reports list. An empty list gives a
	/// zero-length array, not null.
	/// </summary>
	public SIM_Report[]				reports;
	
	public class SIM_Report
	{
		/// <summary>
		/// レポートタイプ (type). 1:攻撃, 2:防衛
		/// </summary>
		public static class ReportType
		{
			public const int TYPE_ATTACK_WIN	= 1;
			public const int TYPE_DEFENSE_LOSE	= 2;
		}

		public int						report_id;
		public int						type;			///< レポートタイプ
		public int						open_flg;		///< 公開フラグ
		public int						protect_flg;	///< 保護フラグ
		public int						sub_type;
		/// <summary>
		/// Set to 0 when the reply has no timestamp key.
		/// </summary>
		public long						timestamp;		///< UnixTime

		/// <summary>
		/// Each of these stays null unless the report dictionary carries a battle or alliance key.
		/// A report can carry both, either, or neither.
		/// </summary>
		public SIM_Battle				battle;
		public SIM_Alliance				alliance;

		public class SIM_Battle
		{
			public int						battle_result;
			public int						battle_type;
			public int						battle_draw;
			public int						user_public;

			public string					caption;
			/// <summary>
			/// Filled from the JSON key "string", because string is a C# keyword. It is empty when
			/// that key is absent.
			/// </summary>
			public string					_string;

			public SIM_Player				attack;
			public SIM_Player				defense;
			
			public class SIM_Player
			{
				public int	user_id;
				public int	alliance_id;
				public int	lx;
				public int	ly;
				public int	leader;

				public string	user_name;
				public string	alliance_name;
				public string	field_name;
				public int		nation;
			};
		};

		public class SIM_Alliance
		{
			public int						user_id;
			public int						from_user_id;
			public string					from_user_name;
			public int						from_alliance_id;
			public string					from_alliance_name;
			public int						to_alliance_id;
			public string					to_alliance_name;
			public string					_string;
			public int						category;
			public int						cond_type;
			public string					cond_type_str;
			public int						support_tgt_id;
			public int						support_tgt_num;	///< 救援部隊数
			public float					effect_value;
			public string					send_user_name;		///< 返信先ユーザー名
			public string					caption;
		};
	};
}

/// <summary>
/// Parses report lists. Its static overloads are also used by SimReportBattleDetailResponse to read
/// the prev_report and next_report links.
/// </summary>
public class SimReportListResponse : CIResponse {
	public SIM_ReportList		data;
	
	public SimReportListResponse()
	{
		res_code	= 0;
		error		= string.Empty;
	}

	/// <summary>
	/// Always returns true, so the only way it fails is by throwing. Eight of its nine keys are
	/// required.
	/// </summary>
	public static bool Parse(Dictionary<string, object> dict, out SIM_ReportList.SIM_Report.SIM_Battle.SIM_Player player)
	{
		player						= new SIM_ReportList.SIM_Report.SIM_Battle.SIM_Player();
		player.user_id				= Convert.ToInt32(dict["user_id"]);
		player.alliance_id			= Convert.ToInt32(dict["alliance_id"]);
		player.lx				= Convert.ToInt32(dict["lx"]);
		player.ly				= Convert.ToInt32(dict["ly"]);
		player.leader				= Convert.ToInt32(dict["leader"]);
		player.user_name			= Convert.ToString(dict["user_name"]);
		player.field_name			= Convert.ToString(dict["field_name"]);
		// alliance_name is the one optional player key. A player with no alliance gets an empty
		// string.
		player.alliance_name		= dict.ContainsKey("alliance_name") ? Convert.ToString(dict["alliance_name"]) : string.Empty;
		player.nation				= Convert.ToInt32(dict["nation"]);

		return true;
	}
	/// <summary>
	/// attack and defense are required and must both be dictionaries. If either is missing,
	/// KeyNotFoundException is thrown; if either is of another type, the cast gives null and the
	/// player overload throws NullReferenceException.
	/// </summary>
	public static void Parse(Dictionary<string, object> dict, out SIM_ReportList.SIM_Report.SIM_Battle battle)
	{
		battle							= new SIM_ReportList.SIM_Report.SIM_Battle();
		battle.battle_result			= Convert.ToInt32(dict["battle_result"]);
		battle.battle_type				= Convert.ToInt32(dict["battle_type"]);
		// battle_draw, user_public, caption and string are optional. They fall back to 0 or the
		// empty string.
		battle.battle_draw				= dict.ContainsKey("battle_draw") ? Convert.ToInt32(dict["battle_draw"]) : 0;
		battle.user_public				= dict.ContainsKey("user_public") ? Convert.ToInt32(dict["user_public"]) : 0;
		battle.caption					= dict.ContainsKey("caption") ? Convert.ToString(dict["caption"]) : string.Empty;
		battle._string					= dict.ContainsKey("string") ? Convert.ToString(dict["string"]) : string.Empty;
		// ユーザー情報
		var							dictattack = dict["attack"] as Dictionary<string, object>;
		// Both sides go through the player overload, and the true it returns is ignored.
		Parse( dictattack, out battle.attack);
		var dictdefense = dict["defense"] as Dictionary<string, object>;
		Parse(dictdefense, out battle.defense);

	}

	/// <summary>
	/// Twelve keys are required here, and a missing one throws. string, support_tgt_num,
	/// send_user_name and caption are optional.
	/// </summary>
	public static void Parse(Dictionary<string, object> dict, out SIM_ReportList.SIM_Report.SIM_Alliance alliance)
	{
		alliance						= new SIM_ReportList.SIM_Report.SIM_Alliance();
		alliance.user_id				= Convert.ToInt32(dict["user_id"]);
		alliance.from_user_id			= Convert.ToInt32(dict["from_user_id"]);
		alliance.from_user_name			= Convert.ToString(dict["from_user_name"]);
		alliance.from_alliance_id		= Convert.ToInt32(dict["from_alliance_id"]);
		alliance.from_alliance_name		= Convert.ToString(dict["from_alliance_name"]);
		alliance.to_alliance_id			= Convert.ToInt32(dict["to_alliance_id"]);
		alliance.to_alliance_name		= Convert.ToString(dict["to_alliance_name"]);
		// As with SIM_Battle, the JSON key "string" fills the _string field.
		alliance._string				= dict.ContainsKey("string") ? Convert.ToString(dict["string"]) : string.Empty;
		alliance.category				= Convert.ToInt32(dict["category"]);
		alliance.cond_type				= Convert.ToInt32(dict["cond_type"]);
		alliance.cond_type_str			= Convert.ToString(dict["cond_type_str"]);
		alliance.support_tgt_id			= Convert.ToInt32(dict["support_tgt_id"]);
		// A reply without support_tgt_num is read as 0.
		alliance.support_tgt_num		= dict.ContainsKey("support_tgt_num") ? Convert.ToInt32(dict["support_tgt_num"]) : 0;
		alliance.effect_value			= Convert.ToSingle(dict["effect_value"]);
		alliance.send_user_name			= dict.ContainsKey("send_user_name") ? Convert.ToString(dict["send_user_name"]) : string.Empty;
		alliance.caption				= dict.ContainsKey("caption") ? Convert.ToString(dict["caption"]) : string.Empty;
	}
	/// <summary>
	/// report_id, type and sub_type are required. open_flg, protect_flg and timestamp default to 0.
	/// battle and alliance are parsed only when present, and independently of each other.
	/// </summary>
	public static void Parse(Dictionary<string, object> dict, out SIM_ReportList.SIM_Report report)
	{
		report							= new SIM_ReportList.SIM_Report();
		report.report_id				= Convert.ToInt32( dict["report_id"] );
		report.type						= Convert.ToInt32( dict["type"] );
		report.open_flg					= dict.ContainsKey("open_flg") ? Convert.ToInt32( dict["open_flg"] ) : 0;
		report.protect_flg				= dict.ContainsKey("protect_flg") ? Convert.ToInt32( dict["protect_flg"] ) : 0;
		report.sub_type					= Convert.ToInt32( dict["sub_type"] );;
		report.timestamp				= dict.ContainsKey("timestamp") ? Convert.ToInt64(dict["timestamp"]) : 0;

		// The cast uses as, so a battle value that is not a dictionary reaches the battle overload
		// as null and throws there.
		if( dict.ContainsKey("battle") )
		{
			var						batdict = dict["battle"] as Dictionary<string, object>;
			Parse( batdict, out report.battle );
		}

		// alliance
		if (dict.ContainsKey("alliance") )
		{
			// Works the same way as the battle branch, but for the alliance block.
			var alldict = dict["alliance"] as Dictionary<string, object>;
			Parse(alldict, out report.alliance);
		}

	}
	
	/// <summary>
	/// Reads the header counters, then converts every element of reports in order. The reports key
	/// is required, and its value must be a List&lt;object&gt;; otherwise the cast yields null and
	/// reading Count throws.
	/// </summary>
	public void Parse( Dictionary<string, object> dict ) 
	{
		data						= new SIM_ReportList();
		data.report_num				= Convert.ToInt32( dict["report_num"] );
		data.page					= Convert.ToInt32( dict["page"] );
		data.page_max				= Convert.ToInt32( dict["page_max"] );
		data.type					= Convert.ToInt32( dict["type"] );
		data.no_read_num_all		= dict.ContainsKey("no_read_num_all")		? Convert.ToInt32( dict["no_read_num_all"] ) : 0;
		data.no_read_num_attack		= dict.ContainsKey("no_read_num_attack")	? Convert.ToInt32( dict["no_read_num_attack"] ) : 0;
		data.no_read_num_defense	= dict.ContainsKey("no_read_num_defense")	? Convert.ToInt32( dict["no_read_num_defense"] ) : 0;
		data.no_read_num_other		= dict.ContainsKey("no_read_num_other")		? Convert.ToInt32( dict["no_read_num_other"] ) : 0;
		data.no_read_num_duel		= dict.ContainsKey("no_read_num_duel")		? Convert.ToInt32( dict["no_read_num_duel"] ) : 0;
		data.has_debris				= dict.ContainsKey("has_debris")			? Convert.ToInt32( dict["has_debris"] ) : 0;
		data.tutorial_mode			= dict.ContainsKey("tutorial_mode")			? Convert.ToInt32( dict["tutorial_mode"] ) : 0;
		data.tutorial_val			= dict.ContainsKey("tutorial_val")			? Convert.ToInt32( dict["tutorial_val"] ) : 0;

		// Example: a reports list of three dictionaries gives count 3, so three SIM_Report objects
		// are created at indexes 0, 1 and 2.
		var report_list = dict["reports"] as List<object>;
		int count = report_list.Count;

		// The array is sized first, and each slot is then filled through the out parameter, so no
		// slot is left null unless parsing throws partway.
		data.reports = new SIM_ReportList.SIM_Report[count];

		for (int i = 0; i < count; i++)
		{
			var dct = report_list[i] as Dictionary<string, object>;
			// Any list element that is not a dictionary becomes null here and makes the report
			// overload throw.
			Parse(dct, out data.reports[i]);
		}
	}
};

/********************************************
 * 個人宛レポート確認
 ********************************************/
public class SimReportUserReportLook
{
	/// <summary>
	/// (VaultScript)vs_report/UserReportLook.do
	/// 個人宛レポート確認 リクエスト
	/// </summary>
	public static ServerWebRequest callDelegate( bool isTerminator, ServerWebRequest.ResponseDelegate dlgt,
												int report_id ,										///< レポートID
												int type ,											///< タイプ
												int page )											///< 返却ページ
	{
		// Always sends report_id, type and page, even when page is 0. This differs from the arena
		// lists, which leave page out.
		string url					= ServerComWork.stBaseURL + "UserReportLook.do";
		WWWForm form				= new WWWForm();
		form.AddField( "report_id", report_id );
		form.AddField( "type", type );
		form.AddField( "page", page );
		ServerWebRequest www		= new ServerWebRequest(url, form, ServerComWork.hsHeader, dlgt,
														ServerConst.RESPONSE_TYPE.SimReportUserReportLook, isTerminator);
		return	www;
	}
}


/********************************************
 * 連合レポート確認
 ********************************************/
public class SimReportAllianceReportLook
{
	/// <summary>
	/// (VaultScript)vs_report/AllianceReportLook.do
	/// 連合レポート確認 リクエスト
	/// </summary>
	public static ServerWebRequest callDelegate( bool isTerminator, ServerWebRequest.ResponseDelegate dlgt,
												int report_id ,										///< レポートID
												int type ,											///< タイプ
												int page )											///< 返却ページ
	{
		// Sends the same three fields as the personal report look. Only the endpoint and the
		// SimReportAllianceReportLook tag differ.
		string url					= ServerComWork.stBaseURL + "AllianceReportLook.do";
		WWWForm form				= new WWWForm();
		form.AddField( "report_id", report_id );
		form.AddField( "type", type );
		form.AddField( "page", page );
		ServerWebRequest www		= new ServerWebRequest(url, form, ServerComWork.hsHeader, dlgt,
														ServerConst.RESPONSE_TYPE.SimReportAllianceReportLook, isTerminator);
		return	www;
	}
}

public class SimReportLookResponse : CIResponse {

	public SimReportLookResponse()
	{
		res_code	= 0;
		error		= string.Empty;
	}
	
	public bool Parse( Dictionary<string, object> dict )
	{
		return	true;
	}
}

/********************************************
 * 廃墟報酬確認
 ********************************************/
public class SimRuinsCheck
{
	/// <summary>
	/// (VaultScript)vs_report/RuinsCheck.do
	/// 廃墟報酬確認 リクエスト
	/// </summary>
	public static ServerWebRequest callDelegate( bool isTerminator, ServerWebRequest.ResponseDelegate dlgt )				///< レスポンスデリゲート
	{
		// Posts an empty form. Both overloads use the same endpoint and the SimRuinsCheck tag, so
		// they share one reply handler.
		string url					= ServerComWork.stBaseURL + "RuinsCheck.do";
		WWWForm form				= new WWWForm();
		ServerWebRequest www		= new ServerWebRequest(url, form, ServerComWork.hsHeader, dlgt,
														ServerConst.RESPONSE_TYPE.SimRuinsCheck, isTerminator);
		return	www;
	}
	/// <summary>
	/// Same request as callDelegate, but the form also carries field_id.
	/// </summary>
	public static ServerWebRequest callDelegateWithFieldId( bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int fieldId )				///< レスポンスデリゲート
	{
		string url					= ServerComWork.stBaseURL + "RuinsCheck.do";
		WWWForm form				= new WWWForm();
		form.AddField( "field_id", fieldId );
		ServerWebRequest www		= new ServerWebRequest(url, form, ServerComWork.hsHeader, dlgt,
														ServerConst.RESPONSE_TYPE.SimRuinsCheck, isTerminator);
		return	www;
	}

	public class Response : CIResponse
	{
		/// <summary>
		/// Created once with the response object. Parse fills it in place rather than replacing it,
		/// so values from an earlier Parse stay in any field a later call does not assign.
		/// </summary>
		public SIM_RuinsCheck		m_Response = new SIM_RuinsCheck();

		/// <summary>
		/// ruins_lev が無い返答は -1 (資源だけ入手)
		/// </summary>
		public enum RUINS_LEV
		{
			/// <summary>
			/// This is the value Parse stores in ruins_lev when the reply has no ruins_lev key.
			/// </summary>
			NONE = -1,
		}

		public Response() {}

		/// <summary>
		/// Decodes the raw JSON text itself instead of taking a dictionary. res_code is required. A
		/// non-zero code stores a prepared error message and leaves m_Response unchanged; a zero
		/// code fills the payload. Any exception is logged and turned into the error text.
		/// </summary>
		public void Parse( string jstr ) 
		{
			try
			{
				ServerSimpleJSON parser		= new ServerSimpleJSON( jstr, true );
				var dict					= parser.parse() as Dictionary<string, object>;

				// A missing res_code or a top level that is not an object throws here, and control
				// jumps to the catch block.
				int result					= Convert.ToInt32(dict["res_code"]);

				if( result != 0 )
				{
					error					= ServerUtility.PrepareErrorMessage( Convert.ToString(dict["error_msg"]) );
				}
				else
				{
					// Example: a success reply without ruins_lev stores -1 (RUINS_LEV.NONE), while
					// ruins_lev 3 stores 3.
					m_Response.ruins_lev		= dict.ContainsKey("ruins_lev") ? Convert.ToInt32(dict["ruins_lev"]) : -1;
					m_Response.prize_str		= Convert.ToString(dict["prize_str"]);
					// prize_str is required. Convert.ToString turns a JSON null into an empty
					// string, so the Length check cannot hit a null.
					if( m_Response.prize_str.Length != 0)
					{
						// resource is read only when prize_str has text, and in that case it is
						// required. With an empty prize_str, m_Response.resource keeps what it
						// held before.
						ServerUtility.Parse_SIM_ResourceData(dict["resource"] as Dictionary<string, object>, out m_Response.resource);
					}
					// A missing hint is stored as -1, the same sentinel that ruins_lev uses.
					m_Response.ruins_hint		= dict.ContainsKey("ruins_hint") ? Convert.ToInt32(dict["ruins_hint"]) : -1;
				}

				// This is assigned only after both branches complete. If an exception occurs,
				// res_code keeps its earlier value and only error changes.
				res_code = result;
			}
			catch (Exception e)
			{
				// Logs the full exception text as a warning before the message is copied into
				// error.
				Debug.LogWarning( "Exception=" + e );

				if( e != null )
					error	= e.Message;
				else
					error	= null;
			}
		}
	}
}

/********************************************
 * 進化先・転職先リスト
 ********************************************/
public class SimJobSelect
{
	/// <summary>
	/// (VaultScript)vs_actplay/JobSelect.do
	/// 進化先・転職先リスト リクエスト
	/// </summary>
	public static ServerWebRequest callDelegate( bool isTerminator, ServerWebRequest.ResponseDelegate dlgt,
												int job_id )									///< 種別ID(転職先リスト: 指定しない(=0), 進化先リストの場合: 進化させるジョブのID
	{
		// Always sends job_id. According to the parameter note, 0 requests the job-change list and
		// a job's ID requests that job's evolution list.
		string url					= ServerComWork.stBaseURL + "JobSelect.do";
		WWWForm form				= new WWWForm();
		form.AddField( "job_id", job_id );
		ServerWebRequest www		= new ServerWebRequest(url, form, ServerComWork.hsHeader, dlgt,
														ServerConst.RESPONSE_TYPE.SimJobSelect, isTerminator);
		return	www;
	}
}

/********************************************
 * 進化先・転職先決定
 ********************************************/
public class SimJobRebirth
{
	/// <summary>
	/// (VaultScript)vs_actplay/ActplayJobChangeExec.do
	/// 進化先・転職先決定 リクエスト
	/// </summary>
	public static ServerWebRequest callDelegate( bool isTerminator, ServerWebRequest.ResponseDelegate dlgt,
												int job_id )									///< 種別ID(転職先リスト: 指定しない(=0), 進化先リストの場合: 進化させるジョブのID
	{
		// Takes the same single job_id field as JobSelect, but posts it to ActplayJobChangeExec.do
		// with the SimJobRebirth tag.
		string url					= ServerComWork.stBaseURL + "ActplayJobChangeExec.do";
		WWWForm form				= new WWWForm();
		form.AddField( "job_id", job_id );
		ServerWebRequest www		= new ServerWebRequest(url, form, ServerComWork.hsHeader, dlgt,
														ServerConst.RESPONSE_TYPE.SimJobRebirth, isTerminator);
		return	www;
	}
}

public class SimJobSelectResponse : CIResponse {

	public SimJobSelectResponse()
	{
		res_code	= 0;
		error		= string.Empty;
	}
	
	public bool Parse( Dictionary<string, object> dict )
	{
		// Passes the whole reply dictionary to ActDef.SetTutrialParam under ACT_TUTRIAL_MODE.JOB.
		// This object stores nothing, and the method always returns true unless that call throws.
		ActDef.SetTutrialParam( ACT_TUTRIAL_MODE.JOB, dict );

		return	true;
	}
}

public class SimJobRebirthResponse : CIResponse {

	public SimJobRebirthResponse()
	{
		res_code	= 0;
		error		= string.Empty;
	}
	
	public bool Parse( Dictionary<string, object> dict )
	{
		return	true;
	}
}

/********************************************
 * 進化先・転職先リスト(リストのみ)
 ********************************************/
public class SimJobSelectList
{
	/// <summary>
	/// (VaultScript)vs_actplay/JobSelectList.do
	/// 進化先・転職先リスト(リストのみ) リクエスト
	/// </summary>
	public static ServerWebRequest callDelegate( bool isTerminator, ServerWebRequest.ResponseDelegate dlgt )
	{
		// Posts an empty form. The reply is handled under the SimJobSelectList tag.
		string url					= ServerComWork.stBaseURL + "JobSelectList.do";
		WWWForm form				= new WWWForm();
		ServerWebRequest www		= new ServerWebRequest(url, form, ServerComWork.hsHeader, dlgt,
														ServerConst.RESPONSE_TYPE.SimJobSelectList, isTerminator);
		return	www;
	}
}

/***
 * 進化先・転職先リスト(リストのみ)情報
 * サーバからCIへのレスポンス
 ***/
public class SIM_JobSelectListData
{
	public int	res_code;
	public int[] jobs;
}

public class SimJobSelectListResponse : CIResponse {

	public SIM_JobSelectListData	data;

	public SimJobSelectListResponse()
	{
		res_code	= 0;
		error		= string.Empty;
	}
	
	/// <summary>
	/// Makes a new SIM_JobSelectListData and fills only jobs. Its res_code field is not assigned
	/// here.
	/// </summary>
	public void Parse( Dictionary<string, object> dict )
	{
		data					= new SIM_JobSelectListData();
		var str					= string.Empty;
		str						= "jobs";
		// The jobs key is required and throws if it is missing. A value that is not a list becomes
		// null through the as cast.
		var job_id_list			= dict[str] as List<object>;
		// A null or empty list leaves data.jobs null rather than a zero-length array. A list [3,
		// 7] gives the array {3, 7}.
		if( job_id_list != null && job_id_list.Count > 0 )
		{
			data.jobs			= new int[job_id_list.Count];
			for( var i = 0; i < job_id_list.Count; i++ )
			{
				data.jobs[i]	= Convert.ToInt32( job_id_list[i] );
			}
		}
	}
}

/********************************************
 * 光の欠片を送る
 ********************************************/
public class SimSendFeed
{
	/// <summary>
	/// (VaultScript)vs_feed/SendFeed.do
	/// 光の欠片を送る リクエスト
	/// </summary>
	public static ServerWebRequest callDelegate( bool isTerminator, ServerWebRequest.ResponseDelegate dlgt ,
		long[] send_feed		= null ,											///< 送信先のfeed配列
		long[] delete_feed		= null )											///< 削除feed配列
	{
		// Both arrays are optional. When both are null or empty, the request goes out with an
		// empty form.
		string url					= ServerComWork.stBaseURL + "SendFeed.do";
		WWWForm form				= new WWWForm();
		
		// 送信先指定
		if( send_feed != null )
		{
			// Each ID is added as a separate form field named send, so three IDs post three send
			// fields under the same name, written as decimal strings.
			foreach( var f in send_feed)
			{
				form.AddField("send", f.ToString());
			}
		}

		// 削除feed指定
		if( delete_feed != null )
		{
			// Deleted IDs repeat the del field in the same way. Their order follows the array.
			foreach (var f in delete_feed)
			{
				form.AddField("del", f.ToString());
			}
		}

		// Tagged SimSendFeed. The reply is decoded by the nested Response class below.
		ServerWebRequest www		= new ServerWebRequest(url, form, ServerComWork.hsHeader, dlgt,
														ServerConst.RESPONSE_TYPE.SimSendFeed, isTerminator);
		return	www;
	}

	public class Response : CIResponse
	{
		public Response() 
		{
			res_code	= 0;
			error		= string.Empty;
		}

		/// <summary>
		/// Decodes the raw JSON string. Unlike the ruins parser, it touches res_code only when the
		/// code is non-zero, so a success reply leaves the constructor's 0 and empty error in
		/// place.
		/// </summary>
		public void Parse( string jstr ) 
		{
			try
			{
				ServerSimpleJSON parser		= new ServerSimpleJSON( jstr, true );
				var dict					= parser.parse() as Dictionary<string, object>;

				int result					= Convert.ToInt32(dict["res_code"]);

				if( result != 0 )
				{
					// The error message comes from the required error_msg key, passed through
					// ServerUtility.PrepareErrorMessage. If that key is missing, the catch block
					// records the exception message instead.
					res_code				= result;
					error					= ServerUtility.PrepareErrorMessage( Convert.ToString(dict["error_msg"]) );
				}
				else
				{
				}
			}
			catch (Exception e)
			{
				if( e != null )
					error	= e.Message;
				else
					error	= null;
			}
		}
	}
}

/********************************************
 * パック情報確認
 ********************************************/
public class SimShopPackCollection
{
	/// <summary>
	/// (VaultScript)vs_gacha/PackCollection.do
	/// パック情報確認 リクエスト
	/// </summary>
	public static ServerWebRequest callDelegate( bool isTerminator, ServerWebRequest.ResponseDelegate dlgt )		///< レスポンスデリゲート
	{
		string url					= ServerComWork.stBaseURL + "PackCollection.do";
		WWWForm form				= new WWWForm();
		ServerWebRequest www		= new ServerWebRequest(url, form, ServerComWork.hsHeader, dlgt,
														ServerConst.RESPONSE_TYPE.SimShopPackCollection, isTerminator);
		return	www;
	}
}

/***
 * パック情報データ
 * サーバからCIへのレスポンス
 ***/
public class SimShopPackCollectionResponse : CIResponse {

	public SIM_ShopPackGachaList	data;

	public SimShopPackCollectionResponse()
	{
		res_code	= 0;
		error		= string.Empty;
	}
	
	/// <summary>
	/// Converts the required monsters list in order. Each entry becomes a new SIM_GachaListMonster
	/// whose monster part is filled by ServerUtility.Parse_SIM_Monster.
	/// </summary>
	public void Parse( Dictionary<string, object> dict )
	{
		data				= new SIM_ShopPackGachaList();
		// A missing monsters key throws. A value that is not a list makes the cast return null,
		// and reading Count then throws.
		var mon_list		= dict["monsters"] as List<object>;
		int count			= mon_list.Count;
		data.monsters		= new SIM_ShopPackGachaList.SIM_GachaListMonster[count];
		for( int i = 0; i < count; i++ )
		{
			// Each wrapper is created before the out call, because the out call writes into that
			// element's monster field.
			data.monsters[i]	= new SIM_ShopPackGachaList.SIM_GachaListMonster();
			var dct				= mon_list[i] as Dictionary<string, object>;
			ServerUtility.Parse_SIM_Monster( dct, out data.monsters[i].monster );
			// obtained is required on each entry and is read from the same dictionary that
			// supplied the monster.
			data.monsters[i].obtained	= Convert.ToInt32(dct["obtained"]);
		}
	}
}

/********************************************
 * パック抽選
 ********************************************/
public class SimShopPackGacha
{
	/// <summary>
	/// (VaultScript)vs_gacha/Gacha.do
	/// パック抽選 リクエスト
	/// </summary>
	public static ServerWebRequest callDelegate( bool isTerminator, ServerWebRequest.ResponseDelegate dlgt )		///< レスポンスデリゲート
	{
		// Posts an empty form to Gacha.do, tagged SimShopPackGacha.
		string url					= ServerComWork.stBaseURL + "Gacha.do";
		WWWForm form				= new WWWForm();
		ServerWebRequest www		= new ServerWebRequest(url, form, ServerComWork.hsHeader, dlgt,
														ServerConst.RESPONSE_TYPE.SimShopPackGacha, isTerminator);
		return	www;
	}
}
#endregion
