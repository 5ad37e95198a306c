/*
 * Static helpers for the status screens. They split item and skill ids into their decimal digit
 * fields, such as category, job, rarity and number. From those fields they work out string-table
 * ids for names and descriptions. They also build level, equip-level, experience and skill text
 * with colour tags, and show or hide a one-digit number sprite by moving it between the GUI layer
 * and layer 0.
 */
using UnityEngine;

public class StatusUtil
{
	static readonly ushort[] m_uItemWeponSwords  = { 2846,2847,2848,2849,2850,2851,2852,2853,2854,2855,2986,2987,2988,2989,2990 };
	static readonly ushort[] m_uItemWeponAxws    = { 2856,2857,2858,2859,2860,2861,2862,2863,2864,2865,2991,2992,2993,2994,2995 };
	static readonly ushort[] m_uItemWeponRods    = { 2866,2867,2868,2869,2870,2871,2872,2873,2874,2875,2996,2997,2998,2999,3000 };
	static readonly ushort[] m_uItemWeponStaffs  = { 2876,2877,2878,2879,2880,2881,2882,2883,2884,2885,3001,3002,3003,3004,3005 };
	static readonly ushort[] m_uItemWeponBlades  = { 2886,2887,2888,2889,2890,2891,2892,2893,2894,2895,3006,3007,3008,3009,3010 };
	static readonly ushort[] m_uItemGurdLArmors  = { 2896,2897,2898,2899,2900,2901,2902,2903,2904,2905,2906,2907,3011,3012,3013,3014,3015 };
	static readonly ushort[] m_uItemGurdHArmors  = { 2908,2909,2910,2911,2912,2913,2914,2915,2916,2917,2918,2919,3016,3017,3018,3019,3020 };
	static readonly ushort[] m_uItemGurdRobes    = { 2920,2921,2922,2923,2924,2925,2926,2927,2928,2929,2930,2931,3021,3022,3023,3024,3025 };
	static readonly ushort[] m_uItemGurdCloaks   = { 2932,2933,2934,2935,2936,2937,2938,2939,2940,2941,2942,2943,3026,3027,3028,3029,3030 };
	static readonly ushort[] m_uItemGurdSinobis  = { 2944,2945,2946,2947,2948,2949,2950,2951,2952,2953,2954,2955,3031,3032,3033,3034,3035 };
	static readonly ushort[] m_uItemJewelPerfects= { 2976,3036,3037,2979,3038,2981,3039,2983,3040,3050,3051,3052,3053,3054,3055 };
	static readonly ushort[] m_uItemQuest        = { 3041,3042,3043,3044,3045,3046,3047,3048,3049 };


	//-------------------------------------------------------------------------------------------------------------
	//アイテムIDからアイテムカテゴリ取得
	public static int GetItemID2CategoryNo(int item_id){ return (item_id / 100000) % 10; }//100000 の単位
	public static int GetItemID2CategoryID(int item_id){ return GetItemID2CategoryNo(item_id); }

	//アイテムIDから装備できるジョブを取得
	public static int GetItemID2JobNo(int item_id){ return (item_id / 10000) % 10; }//10000の単位
	/// <summary>
	/// Job ids are the digit plus one, so a job digit of 0 gives job id 1.
	/// </summary>
	public static int GetItemID2JobID(int item_id){ return GetItemID2JobNo(item_id) + 1; }

	//ジュエリーIDからNoを取得
	public static int GetItemID2JwlNo(int item_id){ return (item_id / 10000) % 10; }//10000の単位

	//アイテムIDからレアリティを取得
	public static int GetItemID2RarityID(int item_id){ return (item_id % 10) - 1; }

	//アイテムIDからアイテム番号を取得
	public static int GetItemID2No(int item_id){ return (item_id / 100) % 100; }


	//-------------------------------------------------------------------------------------------------------------
	//アイテム名取得
	public static string GetItemName(int item_id)
	{
		return "差し替え予定";
	}

	//アイテム説明文章取得
	public static string GetItemDescription(int item_id)
	{
		string result = "";

		ushort cnvStrId=(ushort)0;
		int categoryNum = GetItemID2CategoryID(item_id);
		int No = GetItemID2No(item_id);
		// Only category 3 (base 3056) and category 9 (base 3071) pick a string, offset by the item
		// number; categories 7 and 8 and all others leave the id at 0 and return "". Example: item
		// number 5 in category 3 looks up 3061.
		switch( categoryNum ){

		case 3://装備
			cnvStrId = (ushort)(3056 + No);
			break;

		case 7://宝玉
			break;
		case 8://アイテム
			break;
		case 9://クエスト
			cnvStrId = (ushort)(3071 + No);
			break;
		}
		if( cnvStrId > 0 ) result = MLTable.GetString(cnvStrId);

		return result;
	}


	//-------------------------------------------------------------------------------------------------------------
	//スキルIDからスキルを装備できるジョブを取得
	public static int GetSkillID2JobNo(int skill_id) { return (skill_id/100)%10; }
	public static int GetSkillID2JobID(int skill_id) { return GetSkillID2JobNo(skill_id)+1; }

	//スキルIDからスキル番号を取得
	public static int GetSkillID2No(int skill_id) { return (skill_id%100)-1; }


	//スキル名取得
	public static string GetSkillSetName(int id, int type)
	{
		string result = "";
		switch (type)
		{
		case 1:
		default: result = GetSkillName(id); break;
		case 2: result = GetItemName(id); break;
		}
		return result;
	}
	public static string GetSkillName(int skill_id)
	{
		string result = "";
		ushort cnvStrId=0;
		// Example: skill 312 has job digit (312/100)%10 = 3, so job id 4, and number (312%100)-1 =
		// 11, so it looks up 2589+11 = 2600; job ids outside 1–5 return "".
		int No = GetSkillID2No(skill_id);
		int jobId = GetSkillID2JobID(skill_id);
		switch( jobId )
		{
			case 1://剣
				cnvStrId = (ushort)(2530 + No);
				break;
			case 2://斧
				cnvStrId = (ushort)(2549 + No);
				break;
			case 3://杖
				cnvStrId = (ushort)(2568 + No);
				break;
			case 4://法玉
				cnvStrId = (ushort)(2589 + No);
				break;
			case 5://刃
				cnvStrId = (ushort)(2607 + No);
				break;
		}
		if( cnvStrId > 0 ) result = MLTable.GetString(cnvStrId);
		return result;
	}

	//スキル説明文章取得
	public static string GetSkillDescription(int skill_id)
	{
		string result = "";
		ushort cnvStrId=(ushort)0;
		int jobId = GetSkillID2JobID(skill_id);
		int No = GetSkillID2No(skill_id);
		// Same job and number split as GetSkillName, with a separate base per job.
		switch( jobId )
		{
			case 1://剣
				cnvStrId = (ushort)(2625 + No);
				break;
			case 2://斧
				cnvStrId = (ushort)(2644 + No);
				break;
			case 3://杖
				cnvStrId = (ushort)(2663 + No);
				break;
			case 4://法玉
				cnvStrId = (ushort)(2684 + No);
				break;
			case 5://刃
				cnvStrId = (ushort)(2702 + No);
				break;
		}
		if( cnvStrId > 0 ) result = MLTable.GetString(cnvStrId);
		return result;
	}

	//エフェクト説明文章取得
	public static string GetEffectDescription(int effect_id)
	{
		string result = "";
		ushort cnvStrId=(ushort)0;
		// Effect ids count from 1, so effect 1 maps to 2277.
		cnvStrId=(ushort)(2277 + effect_id - 1);
		if( cnvStrId > 0 ) result = MLTable.GetString(cnvStrId);
		return result;
	}


	//-------------------------------------------------------------------------------------------
	//スキルセット枠内付加価値用数字セット
	public static void SetSkillSetNumber(PackedSprite spriteNumber, int num)
	{
		// The sprite is always hidden first; only values 0 through 9 are shown again, at local
		// position (26, -24), with the pattern index set to the value.
		if( spriteNumber==null ) return;	//スプライト情報なかったら終わる

		//off
		SetDisp(spriteNumber.gameObject, false);

		if( num>9 || num<0 ) return;//空で設定して終わり

		//on
		SetDisp(spriteNumber.gameObject, true, 26.0f, -24.0f);

		SpriteUtility.SetPattern(spriteNumber, num);//num参照して設定
	}
	//表示フラグ
	public static void SetDisp(GameObject go, bool isShow, float x=0, float y=0)
	{
		Vector3 vec = new Vector3(x, y, 0);
		if( isShow ) {go.transform.localPosition = vec; go.layer = LayerMask.NameToLayer("GUI");}	//スキルで使っているのでGUIレイヤ持っていく。この変更で通知はこない、人力でレイヤーさわる必要がある。
		else go.layer = 0;	//描かない
	}

	public static string MakeItemLevelString(global::SIM_ItemList itemList)
	{
		return MakeItemLevelString(itemList.level, itemList.max_level);
	}
	public static string MakeItemLevelString(int iLevel, int iMaxLevel)
	{
		// Below the maximum this appends " level/max", e.g. " 3/10"; at or above it, the
		// colour-tagged maximum string is appended instead.
		string sLevel = MLTable.GetString(2258);
		if(iLevel<iMaxLevel)
		{
			sLevel += string.Format(" {0}/{1}", iLevel, iMaxLevel);
		}
		else
		{
			sLevel += string.Format(" [#FF3F3FFF]{0}", MLTable.GetString(2768));//最大値
		}
		return sLevel;
	}

	public static string MakeItemEquipLevelString(global::SIM_ItemList itemList, bool bEquipDisp)
	{
		string sLevel = MLTable.GetString(2257);
		
		// For items with is_set nonzero, the equip level follows the label and gets a colour tag
		// when the player's current level is below it. Otherwise the grey-tagged text is appended
		// to the label when bEquipDisp is true, or replaces the label when it is false.
		if ( itemList.is_set != 0)
		{
			if( ActUIGlobal.GetInstance().Level < itemList.equip_level )
			{
				sLevel += "[#FF3F3FFF]";
			}
			sLevel += string.Format(" {0}", itemList.equip_level);
		}
		else
		{
			string sDisable = string.Format("[#7F7F7FFF]{0}", MLTable.GetString(2766));
			if( bEquipDisp )
			{
				//装備外アイテム
				sLevel += sDisable;
			}
			else
			{
				sLevel = sDisable;
			}
		}
		return sLevel;
	}

	public static string MakeItemExpString(global::SIM_ItemList itemList)
	{
		string sLevel = MLTable.GetString(2468);
		
		// Shows " exp/next_exp" until level reaches max_level, then the colour-tagged maximum
		// string.
		if(itemList.level < itemList.max_level)
		{
			sLevel += string.Format(" {0}/{1}", itemList.exp.ToString(), itemList.next_exp.ToString());
		}
		else
		{
			sLevel += string.Format(" [#FF3F3FFF]{0}", MLTable.GetString(2768));//最大値
		}
		return sLevel;
	}

	public static string MakeSkillLevelString(global::SIM_ActplaySkillSetMenu.SkillList skill)
	{
		string sLevel = MLTable.GetString(2247);
		
		// Skills with bEquiPossible false show only the other string; otherwise levels below 10
		// are appended as a number and level 10 or more show the maximum string.
		if (skill.bEquiPossible)
		{
			// 習得可能
			if(skill.skill_level < 10)
			{
				sLevel += skill.skill_level.ToString();
			}
			else
			{
				sLevel += string.Format(" [#FF3F3FFF]{0}", MLTable.GetString(2768));//最大値
			}
		}
		else
		{
			// 習得不可
			sLevel = MLTable.GetString(2769);
		}
		return sLevel;
	}

	public static string MakeSkillMaturityString(global::SIM_ActplaySkillSetMenu.SkillList skill)
	{
		int iAll = skill.skill_exp;
		int iFrom = skill.skill_from_exp;
		int iTo = skill.skill_to_exp;
		// Progress is measured within the current level band. Example: skill_exp 150 with a band
		// from 100 to 200 shows " 50/100".
		int iCurrent = iAll - iFrom;	//間でみりゃいい
		int iShortage = iTo - iFrom;
		string sLevel = MLTable.GetString(2248);
		if(skill.skill_level < 10)
		{
			sLevel += string.Format(" {0}/{1}", iCurrent.ToString(), iShortage.ToString());
		}
		else
		{
			sLevel += string.Format(" [#FF3F3FFF]{0}", MLTable.GetString(2768));//最大値
		}
		return sLevel;
	}
}
