/*
 * Requests one page of an alliance's dungeon list from AllianceManageDungeon.do and parses it into
 * SIM_AllianceManageDungeon. The top-level Parse reads the release flag and paging, then two
 * arrays: dungeons, each built by the Dungeon overload, and levels, each built by the Level
 * overload. The type of the out argument decides which overload runs. Totals are read last, and
 * my_dungeon_total defaults to 0 when absent.
 */
using System.Collections.Generic;
using UnityEngine;

public class SIM_AllianceManageDungeon
{
	public class Dungeon
	{
		public int field_id;				// 城ID.
		public int dungeon_id;				// 伏兵ID.
		public string name;					// 城名.
		public int level;					// 城LV.
		public int lx;						// 城LX.
		public int ly;						// 城LY.
	}

	public class Level
	{
		public int level;					// 伏兵レベル.(1～).
		public int group_num;				// 地域伏兵数.
		public int my_num;					// 同盟伏兵数.
	}

	public int release_enable;				// 解除可能フラグ. 0:不可, 1:可能.
	public int page;						// 現在ページ番号.
	public int page_max;					// ページ最大.
	public Dungeon[] dungeons;				// 伏兵一覧.
	public Level[] levels;					// 伏兵レベル一覧.
	public int dungeon_total;				// 同盟支配領地伏兵総数.
	public int my_dungeon_total;			// 同盟伏兵総数.
}

//------------------------------------------------------------------------------
/// <summary>
/// 盟主同盟管理　伏兵一覧
/// </summary>
//------------------------------------------------------------------------------
public class SimAllianceManageDungeon
{
	public static ServerWebRequest callDelegate(
		bool isTerminator,
		ServerWebRequest.ResponseDelegate dlgt,
		int alliance_id,
		int page)
	{
		string url = ServerComWork.stBaseURL + "AllianceManageDungeon.do";
		// リクエストデータ.
		WWWForm dat = new WWWForm();
		// Unlike SimAllianceManage, 0 is sent here; only a negative alliance_id omits the field.
		// For example, -1 sends page alone.
		if (alliance_id >= 0)
		{
			dat.AddField("alliance_id", alliance_id);
		}
		// page is always sent, without a range check.
		dat.AddField("page", page);

		// リクエスト送信.
		ServerWebRequest swr = new ServerWebRequest(
			url,
			dat,
			ServerComWork.hsHeader,
			dlgt,
			ServerConst.RESPONSE_TYPE.SimAllianceManageDungeon,
			isTerminator,
			null,		// ErrorDelegate.
			false);		// リトライ許可.

		return swr;
	}
}

//------------------------------------------------------------------------------
/// <summary>
/// 盟主同盟管理　伏兵一覧
/// </summary>
//------------------------------------------------------------------------------
public class SimAllianceManageDungeonResponse : CIResponse
{
	public SIM_AllianceManageDungeon data;

	public SimAllianceManageDungeonResponse()
	{
		res_code = 0;
		error = string.Empty;
	}
	//--------------------------------------------------------------------------
	/// <summary>
	/// パース
	/// </summary>
	//--------------------------------------------------------------------------
	public void Parse(Dictionary<string, object> dict, out SIM_AllianceManageDungeon.Dungeon sub)
	{
		// This overload is picked at compile time because the out argument is a Dungeon; the next
		// one handles Level.
		sub				= new SIM_AllianceManageDungeon.Dungeon();

		sub.field_id	= System.Convert.ToInt32(dict["field_id"]);
		sub.dungeon_id	= System.Convert.ToInt32(dict["dungeon_id"]);
		sub.name		= System.Convert.ToString(dict["name"]);
		sub.level		= System.Convert.ToInt32(dict["level"]);
		sub.lx			= System.Convert.ToInt32(dict["lx"]);
		sub.ly			= System.Convert.ToInt32(dict["ly"]);
	}
	//--------------------------------------------------------------------------
	/// <summary>
	/// パース
	/// </summary>
	//--------------------------------------------------------------------------
	public void Parse(Dictionary<string, object> dict, out SIM_AllianceManageDungeon.Level sub)
	{
		// All three Level keys are required, and a missing one throws KeyNotFoundException.
		sub					= new SIM_AllianceManageDungeon.Level();

		sub.level			= System.Convert.ToInt32(dict["level"]);
		sub.group_num		= System.Convert.ToInt32(dict["group_num"]);
		sub.my_num			= System.Convert.ToInt32(dict["my_num"]);
	}
	//--------------------------------------------------------------------------
	/// <summary>
	/// パース
	/// </summary>
	//--------------------------------------------------------------------------
	public void Parse(Dictionary<string, object> dict)
	{
		data				= new SIM_AllianceManageDungeon();

		data.release_enable	= System.Convert.ToInt32(dict["release_enable"]);
		data.page			= System.Convert.ToInt32(dict["page"]);
		data.page_max		= System.Convert.ToInt32(dict["page_max"]);
		// Both dungeons and levels are required. A missing key throws, and a non-list value makes
		// the array null so Count throws. An empty list gives a zero-length array.
		List<object> array	= dict["dungeons"] as List<object>;
		int itemCount		= array.Count;
		data.dungeons		= new SIM_AllianceManageDungeon.Dungeon[itemCount];
		for (int i = 0; i < itemCount; ++i)
		{
			Dictionary<string, object> dict2	= array[i] as Dictionary<string, object>;
			Parse(dict2, out data.dungeons[i]);
		}
		// Parsed after dungeons, so a failure here leaves dungeons filled but levels null.
		List<object> array2	= dict["levels"] as List<object>;
		int itemCount2		= array2.Count;
		data.levels			= new SIM_AllianceManageDungeon.Level[itemCount2];
		for (int i = 0; i < itemCount2; ++i)
		{
			Dictionary<string, object> dict2	= array2[i] as Dictionary<string, object>;
			Parse(dict2, out data.levels[i]);
		}
		// dungeon_total is required and read only after both arrays. A missing key still throws
		// even when the arrays parsed.
		data.dungeon_total				= System.Convert.ToInt32(dict["dungeon_total"]);
		data.my_dungeon_total			= dict.ContainsKey("my_dungeon_total") ? System.Convert.ToInt32(dict["my_dungeon_total"]) : 0;

	}
}
