/*
 * Builds a new GameObject holding cloned icons for an item's rarity and its category. Weapon and
 * armor icons are chosen by job, and orbs use a single icon.
 */
using UnityEngine;

[AddComponentMenu("Scripts/ActUI/ItemCategoryIcon")]
public class ActUIItemCategoryIcon : MonoBehaviour {

	public CommonObjectGroup	scriptGroupWeapon;
	public CommonObjectGroup	scriptGroupArmor;
	public CommonObjectGroup	scriptGroupOrb;
	public CommonObjectGroup	scriptGroupRarity;
	
	// 指定のレアリティ、カテゴリ、職のアイコンを複製
	public GameObject MakeCopyObject(ActUIDefaultItem.GameDefItemCategory _enum_category, int _num_job_id, ActUIDefaultItem.GameDefItemRarity _enum_rarity){
		// The caller owns the new parent object, which is created under no parent.
		GameObject	object_set = new GameObject("ItemCategoryIcon");
		GameObject	clone_work;
		
		// レアリティ
		if(_enum_rarity != ActUIDefaultItem.GameDefItemRarity.NONE){
			// The rarity enum value indexes the rarity group directly; NONE adds no rarity icon.
			clone_work = scriptGroupRarity.GetCloneObject((int)_enum_rarity);
			clone_work.transform.parent = object_set.transform;
			clone_work.transform.localPosition = scriptGroupRarity.transform.localPosition;
		}
		
		// レアリティ以外
		clone_work = null;
		if(_enum_category == ActUIDefaultItem.GameDefItemCategory.Weapon){
			// Job IDs start at 1, so job 1 uses clone index 0.
			clone_work = scriptGroupWeapon.GetCloneObject(_num_job_id-1);
		}
		else if(_enum_category == ActUIDefaultItem.GameDefItemCategory.Armor){
			clone_work = scriptGroupArmor.GetCloneObject(_num_job_id-1);
		}
		else if(_enum_category == ActUIDefaultItem.GameDefItemCategory.Orb){
			clone_work = scriptGroupOrb.GetCloneObject(0);
		}
		
		if(clone_work != null){
			clone_work.transform.parent = object_set.transform;
			// Weapon, armor and orb icons all take the orb group's local position.
			clone_work.transform.localPosition = scriptGroupOrb.transform.localPosition;
		}
		
		return object_set;
	}
}
