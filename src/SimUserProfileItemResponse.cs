/*
 * Builds a SIM_UserProfileItem in data from a decoded key/value response. The one-argument Parse
 * reads user_id and item_total, walks the "item" list, reads award_max, then walks the "awards"
 * list. It hands each element dictionary to the out overload whose parameter type matches, and
 * that overload builds a fresh record and copies its fields. The constructor starts res_code at
 * ALL_GREEN and error as empty, and each call to Parse replaces any earlier data.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class SimUserProfileItemResponse : CIResponse 
{
	/// SIMMatching＿ユーザ所持アイテムデータ
	public SIM_UserProfileItem data;
	
	public SimUserProfileItemResponse() : base()
	{
		res_code = (int)RESULT_ERROR.ALL_GREEN;
		error = string.Empty;
	}
	
	/// <summary>
	/// The out parameter type picks the overload. Every listed key must exist, or the Dictionary
	/// indexer throws KeyNotFoundException. Convert.ToInt32 accepts a boxed long 5 or a string "5"
	/// alike and gives 5.
	/// </summary>
	public void Parse(System.Collections.Generic.Dictionary<string,object> dict, out SIM_UserProfileItem.Item item) 
	{
		item = new SIM_UserProfileItem.Item();
		item.id = System.Convert.ToInt32(dict["id"]); //< アイテムID
		item.idx = System.Convert.ToInt32(dict["idx"]); //< アイテム枝番
		item.name = System.Convert.ToString(dict["name"]); //< アイテム名
		item.comment = System.Convert.ToString(dict["comment"]); //< アイテムの説明
		item.num = System.Convert.ToInt32(dict["num"]); //< アイテムの所持数
	}
	
	public void Parse(System.Collections.Generic.Dictionary<string,object> dict, out SIM_Award awards) 
	{
		awards = new SIM_Award();
		awards.id = System.Convert.ToInt32(dict["id"]); //< ランキング報酬マスタID
		awards.name = System.Convert.ToString(dict["name"]); //< マスターデータの名称
		awards.msg_now_1 = System.Convert.ToString(dict["msg_now_1"]); //< 現在のランキング報酬カテゴリのメッセージ１
		awards.msg_now_2 = System.Convert.ToString(dict["msg_now_2"]); //< 現在のランキング報酬カテゴリのメッセージ２
		awards.grade = System.Convert.ToInt32(dict["grade"]); //< 現在の対象ユーザーの戦績がどのグレードに該当するか
		awards.msg_next_1 = System.Convert.ToString(dict["msg_next_1"]); //< 次回のランキング報酬カテゴリのメッセージ１
		awards.msg_next_2 = System.Convert.ToString(dict["msg_next_2"]); //< 次回のランキング報酬カテゴリのメッセージ２
		awards.world = System.Convert.ToInt32(dict["world"]); //< 現在のワールドID
		awards.season = System.Convert.ToInt32(dict["season"]); //< 現在のシーズンID
		awards.week = System.Convert.ToInt32(dict["week"]); //< 現在の週ID
		awards.idx = System.Convert.ToInt32(dict["idx"]); //< 現在のユーザー戦績が１進むごとに、１増加する番号（ただし、最大値は99）
		awards.type = System.Convert.ToInt32(dict["type"]); //< ランキング報酬プレゼントタイプ

	}	
	
	/// <summary>
	/// Reads the keys in order, so the first missing key aborts the parse and leaves data partly
	/// filled.
	/// </summary>
	public void Parse(System.Collections.Generic.Dictionary<string,object> dict) 
	{		
		data = new SIM_UserProfileItem();
		data.user_id = System.Convert.ToInt32(dict["user_id"]); //< ユーザID
    	data.item_total = System.Convert.ToInt32(dict["item_total"]); //< ユーザ所持アイテムの合計数
		// "item" must be a List<object> of Dictionary<string,object>. The array is sized to the
		// list count, so an empty list gives a zero-length array.
		List<object> item = dict["item"] as List<object>;
		int item_num = item.Count;
		data.item = new SIM_UserProfileItem.Item[item_num];
		for (int j = 0; j < item_num; j++)
		{
			Dictionary<string,object> itemDict = item[j] as Dictionary<string,object>;
			data.item[j] = new SIM_UserProfileItem.Item();
        	Parse(itemDict, out data.item[j]);
		}
    	// award_max comes from its own key and is not checked against the length of the awards
    	// list.
    	data.award_max = System.Convert.ToInt32(dict["award_max"]); //< 報酬リストと数
		// Reuses the item variable and item_num for the awards list.
		item = dict["awards"] as List<object>;
		item_num = item.Count;
		data.awards = new SIM_Award[item_num];
		for (int j = 0; j < item_num; j++)
		{
			Dictionary<string,object> awardsDict = item[j] as Dictionary<string,object>;
			data.awards[j] = new SIM_Award();
        	Parse(awardsDict, out data.awards[j]);
		}
	}
}
