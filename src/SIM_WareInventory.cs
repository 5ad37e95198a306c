/*
 * Lists stored items and consumed materials; each stored item derives three element summaries from
 * its fire, wind, water and thunder fields.
 */
using UnityEngine;
using System.Collections.Generic;

// 倉庫情報
public class SIM_WareInventory
{	
	public List<SIM_ItemList> item_list;
	public List<SIM_ConsumeItemList> consume_item_list;
}

// 鍛錬リストデータシム
public class SIM_ItemList
{
	public string item_name;
	public bool is_valid_equip;
	public bool is_equipment;	// 装備品かどうか
    public bool is_material;    // マテリアルかどうか
	public int category_id;
	public int level;
	public int equip_level;
	public int max_level;
	public int item_level;
	public int is_over_level;
	public int job_id;
	public int item_id;
	public int uniq_id;
	public int rarity;
	public int hp_up;
	public int sp_up;
	public int atc;
	public int spd;
	public int df;
	public int mdf;
	public int crt;
	public int fire;
	public int wind;
	public int water;
	public int thunder;
	public int exp;
	public int next_exp;
	public int equip_flg;
	public int is_set;
	public int sp_item_id;
	public int sp_user_item_count;
	public int sp_item_count;
	public int synthesis_exp;
	public int sale;
	public int tolerance_poison;
	public int tolerance_freeze;				// 凍結耐性
	public int tolerance_paralysis;
	public int tolerance_burn;
	public int tolerance_curse;
	public int tolerance_sleep;
	public int tolerance_swoon;
	public int tolerance_kb;
	public int tolerance_giddiness;
	public int tolerance_flinches;

	public int p1_id_str;		//該当プリフィクスの効果ID
	public int p1_num;			//該当プリフィクスの倍率(10分率)
	public int p2_id_str;
	public int p2_num;
	public int p3_id_str;
	public int p3_num;
	public int p4_id_str;
	public int p4_num;
	public int p5_id_str;
	public int p5_num;

	/// <summary>
	/// The strongest single element value, by the same max-of-four rule as SIM_UserData.element.
	/// </summary>
	public int element {
		get {
			return Mathf.Max( Mathf.Max(fire,wind), Mathf.Max(water,thunder) );
		}
	}
	// 装備品の属性が持つ属性全て
	public ulong uniqElement {
		// Packs the four values into 12-bit slots: fire in bits 0-11, wind 12-23, water 24-35 and
		// thunder 36-47. For example, fire 5 and water 2 gives 5 + (2 << 24) = 33554437. Each
		// value fits its slot only when it lies from 0 to 4095.
		get {
			return ((ulong)fire + ((ulong)wind << 12) + ((ulong)water << 24) + ((ulong)thunder << 36));
		}
	}

	// 装備品がそもそも属性を持つか
	public int kindElement {
		// Bit flags for the nonzero elements: fire 1, wind 2, water 4, thunder 8. For example,
		// fire and thunder set gives 9, and no element gives 0.
		get {
			return (fire != 0 ? 1 : 0) + (wind != 0 ? 2 : 0) + (water != 0 ? 4 : 0) + (thunder != 0 ? 8 : 0);
		}
	}
}


// 鍛錬消費リストデータシム
public class SIM_ConsumeItemList
{
	/// <summary>
	/// The count paired with consume_id below.
	/// </summary>
	public int consume_num;
	public int consume_id;		// 消費素材のマスターid
}
