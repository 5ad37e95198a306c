/*
 * Displays the item chosen as the strengthening target: name, category icon, level text,
 * experience text and two gauges. gaugeExpNow shows the current experience. gaugeExpAdd previews
 * the experience after material points are added, capped at the next-level value. RegisterItem
 * clears any earlier item, fills everything in and shows objectTop. UnregisterItem destroys the
 * icon and hides objectTop. GetUniqueID returns -1 while nothing is shown.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Status/EquipStrength/TargetObject")]
public class EquipStrengthTargetObject : MonoBehaviour {
	public GameObject objectTop;
	public ActUIItemCategoryIcon iconItemCategory;
	public SystemText_Active2Script textName;
	public SpriteText textLevel;
	public SpriteText textMaterialPoint;
	public GameObject iconItemCategoryTop;

	// gauge
	public CommonGauge gaugeExpAdd;
	public CommonGauge gaugeExpNow;

	// Instance
	protected int numUniqueID;

	#region private
	protected int numMaterialPointNow;
	protected int numMaterialPointMax;
	#endregion
	#region monobehaviour
	#endregion

	#region public
	public void RegisterItem(SIM_ItemList _item_info)
	{
		// The earlier icon is removed first, so icons never stack under the icon anchor.
		UnregisterItem();

		numUniqueID = _item_info.uniq_id;
		textName.Text = _item_info.item_name;

		ActUIDefaultItem.GameDefItemCategory ctg_id = (ActUIDefaultItem.GameDefItemCategory)_item_info.category_id;
		ActUIDefaultItem.GameDefItemRarity rarity = (ActUIDefaultItem.GameDefItemRarity)_item_info.rarity;
		GameObject obj_icon = iconItemCategory.MakeCopyObject(ctg_id,_item_info.job_id,rarity);
		obj_icon.transform.parent = iconItemCategoryTop.transform;
		obj_icon.transform.localPosition = Vector3.zero;

		numMaterialPointNow = _item_info.exp;
		numMaterialPointMax = _item_info.next_exp;

		// Below maximum level, the level and experience strings take the values. At or above
		// maximum, the no-argument versions are used.
		if (_item_info.level < _item_info.max_level)
		{
			textLevel.Text = ActUIDetailItem.CreateString_ItemLevel(_item_info.level, _item_info.max_level);
			textMaterialPoint.Text = ActUIDetailItem.CreateString_ItemExp(numMaterialPointNow,numMaterialPointMax);
		}
		else
		{
			textLevel.Text = ActUIDetailItem.CreateString_ItemLevel();
			textMaterialPoint.Text = ActUIDetailItem.CreateString_ItemExp();
		}

		gaugeExpNow.SetValue(numMaterialPointNow,numMaterialPointMax);

		// Adding zero makes the preview gauge start out equal to the current experience.
		UpdateMaterialPoint(0);

		objectTop.SetActive(true);
	}

	public void UpdateMaterialPoint(int _num_add_material_point)
	{
		int add_point = numMaterialPointNow + _num_add_material_point;
		// The preview is capped at the next-level value. For example, 80 current plus 50 added
		// with a maximum of 100 shows 100.
		if (add_point >= numMaterialPointMax)
		{
			add_point = numMaterialPointMax;
		}

		gaugeExpAdd.SetValue(add_point,numMaterialPointMax);
	}

	public void UpdateNameColor(CommonMenuTextColor.FONT_COLOR _enum_color)
	{
		CommonMenuTextColor textScript = textName.GetComponent<CommonMenuTextColor>();
		textScript.enumFontColor = _enum_color;
		textScript.HackTextColor();
	}

	public void UnregisterItem()
	{
		// Children are walked from the end, because detaching one shifts the indices of those
		// after it.
		for (int i=iconItemCategoryTop.transform.childCount-1; i>=0; i--)
		{
			GameObject obj = iconItemCategoryTop.transform.GetChild(i).gameObject;
			obj.transform.parent = null;
			Destroy(obj);
		}

		objectTop.SetActive(false);
	}

	public int GetUniqueID()
	{
		// activeInHierarchy also returns false when a parent is inactive, so the ID is reported
		// only while the display is actually visible.
		if (objectTop.activeInHierarchy)
		{
			return numUniqueID;
		}
		return -1;
	}
	#endregion
}
