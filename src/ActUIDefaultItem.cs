/*
 * Packs an item's category, job, rarity and name index into one decimal ID, and reads each part
 * back out. Each part sits in its own decimal digits: category in the hundred-thousands, job minus
 * one (or orb rank) in the ten-thousands, name index in the hundreds and thousands, and rarity
 * plus one in the ones. Other ActUI scripts build and decode item IDs through these static
 * helpers.
 */
using UnityEngine;

[AddComponentMenu("Scripts/ActUI/DefaultItem")]
public class ActUIDefaultItem : MonoBehaviour {
	
	public enum GameDefItemCategory{
		NONE = -1,
		Weapon,
		Armor,
		Orb,
		Item,
		Dummy4,
		Dummy5,
		Dummy6,
		Dummy7,
		Dummy8,
		Quest,
	};
	
	public enum GameDefItemRarity{
		NONE = -1,
		C,
		UC,
		R,
		SR,
		LE,
	};
	
	public enum ORB_RANK{
		NORMAL = 0,
		PLUS,
		PLUS_PLUS,
		PERFECT,
	};
	
	public class ItemNameInfo{
		public ushort	num_text_id;
		public int		num_length;
		public ItemNameInfo(ushort _num_text_id, int _num_length){
			num_text_id = _num_text_id;
			num_length = _num_length;
		}
	}
	
	// リストに表示するアイテムのIDを作成
	public static int MakeItemID(
		int						_num_item_category,
		int						_num_job_id,
		int						_num_rarity,
		int						_num_name_index)
	{
		// Example: category 1, job 3, rarity 2 and name index 7 give 100000 + 20000 + 700 + 3 =
		// 120703; each part is cut by % so it cannot spill into its neighbour.
		int		work_id = 0;
		work_id = work_id + ((_num_item_category % 10)*100000);
		work_id = work_id + (((_num_job_id-1) % 10)*10000);
		work_id = work_id + ((_num_name_index % 100)*100);
		work_id = work_id + ((_num_rarity+1) % 10);
		return work_id;
	}
	
	// リストに表示するアイテムのIDを作成(オーブ)
	public static int MakeItemID(
		ORB_RANK					_enum_rank_id,
		int							_num_rarity,
		int							_num_name_index)
	{
		// Orbs are category 2; rank + 1 is passed as the job, so the job digit holds the rank
		// itself, which GetItemOrbRankID reads back.
		return MakeItemID(2, ((int)_enum_rank_id)+1, _num_rarity, _num_name_index);
	}
	
	// カテゴリIDを取得
	public static GameDefItemCategory GetItemCategoryID(int _num_item_id){
		int		work_id = _num_item_id / 100000 % 10;
		return (GameDefItemCategory)work_id;
	}
	
	// 職業IDを取得
	public static int GetItemActplyJobID(int _num_item_id){
		int		work_id = _num_item_id / 10000 % 10;
		return work_id + 1;
	}
	
	// オーブランクを取得(オーブ)
	public static ORB_RANK GetItemOrbRankID(int _num_item_id){
		int		work_id = _num_item_id / 10000 % 10;
		return (ORB_RANK)work_id;
	}
	
	// レアリティIDを取得
	public static GameDefItemRarity GetItemRarityID(int _num_item_id){
		int		work_id = _num_item_id % 10;
		// The ones digit stores rarity + 1, so a stored 0 decodes to NONE (-1), and a stored 3
		// decodes to R.
		return (GameDefItemRarity)(work_id-1);
	}
}
