/*
 * Shows one item row in the equipment strengthening lists, filled from a SIM_ItemList record by
 * UpdateInfo. The row remembers the item's server unique id and reports it through delegates set
 * with SetDelegate: material check toggles go to DelegateSetMaterialCheck, and taps on the detail
 * button go to DelegateUpdateDetail. Equipped items cannot be picked as material, and
 * UpdatePowerupTarget swaps the check for the strengthening mark.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Status/EquipStrength/ItemListObject")]
public class EquipItemListObject : MonoBehaviour
{
	public ActUIItemCategoryIcon iconItemCategory;	//!< アイテムカテゴリ
	public UIStateToggleBtn	buttonCheck;			//!< 素材選択
	public UIButton	buttonAll;						//!< 詳細表示ボタン

	//!< SpriteTextによって不自然になるので一回SystemTextを通してRTを継承する
	public SystemText_Active2Script textName;		//!< なまえ
	public SpriteText textLevel;					//!< リベルアップ度
	public SpriteText textEquipLevel;				//!< 装備レベル
	public GameObject iconStrengthSet;				//!< 強化対象印
	public GameObject iconEquip;					//!< 装備中印
	public GameObject iconItemCategoryTop;			//!< カテゴリアイコンの生成先
	
	//!< 参照情報群
	protected int numUniqueID;						//!< サーバー識別用ID
	protected bool isValidSelectMaterial = false;	//!< 選択可能かどうか
	protected bool isValidControl = false;			//!< 動けるかどうか
	
	protected DelegateSetMaterialCheck delegateSetMaterialCheck = null;		//!< 素材選択時動作
	protected DelegateUpdateDetail delegateUpdateDetail = null;				//!< 詳細表示時動作

//========================================================================
	//!< ==============================================================
	public void SetValidAllTap(bool _is_valid)
	{
		// The flag is exposed through IsValidControl; the detail button colour shows it as white
		// when enabled and gray when disabled.
		isValidControl = _is_valid;
		if(_is_valid == true)
		{
			buttonAll.Color = CommonMenuTextColor.GetColor(CommonMenuTextColor.FONT_COLOR.WHITE);
		}
		else
		{
			buttonAll.Color = CommonMenuTextColor.GetColor(CommonMenuTextColor.FONT_COLOR.GRAY);
		}
	}

	//!< ==============================================================
	public void UpdateNameColor(CommonMenuTextColor.FONT_COLOR _enum_color)
	{
		//!< フォント色を設定
		CommonMenuTextColor script_font_color = textName.GetComponent<CommonMenuTextColor>();
		script_font_color.enumFontColor = _enum_color;
		// The colour enum is set first, and then HackTextColor applies it to the name text.
		script_font_color.HackTextColor();
	}

	//!< ==============================================================
	public void SetDelegate(DelegateSetMaterialCheck _delegate_set_material_check, DelegateUpdateDetail _delegate_update_detail)
	{
		delegateSetMaterialCheck = _delegate_set_material_check;
		delegateUpdateDetail = _delegate_update_detail;
	}

	//!< ==============================================================
	//!< 強化する側の強化画面での更新
	public void UpdateInfo(int _num_job_level, SIM_ItemList _item_info)
	{
		// Passes true when the job level is below the item's equip level. For example, job level
		// 20 with equip level 30 gives true, and 30 with 30 gives false.
		UpdateInfo(_item_info, _num_job_level < _item_info.equip_level);
	}

	//!< ==============================================================
	//!< 素材選択側の強化画面での更新
	public void UpdateInfo(SIM_ItemList _item_info)
	{
		// On the material side the level flag is always true.
		UpdateInfo(_item_info, true);
	}
	
	//!< ==============================================================
	//!< 共通物
	public void UpdateInfo(SIM_ItemList _item_info, bool _is_valid_level)
	{
		//!< 見れるようにしておく
		isValidControl = true;

		//!< サーバー連携用
		numUniqueID = _item_info.uniq_id;

		//!< アイテム名
		textName.Text = _item_info.item_name;
		//!< アイテムレベル
		//!< 最大値でなければ
		if(_item_info.level < _item_info.max_level)
		{
			// Items below their max level show both level and max; at or above max, the
			// argument-free string is used.
			textLevel.Text = ActUIDetailItem.CreateString_ItemLevel(_item_info.level, _item_info.max_level);
		}
		else
		{
			textLevel.Text = ActUIDetailItem.CreateString_ItemLevel();
		}


		//!< 装備アイテムレベル
		if(_item_info.is_valid_equip == true)
		{
			// The equip level text is built only for equippable items; for other items the
			// argument-free string is used.
			textEquipLevel.Text = ActUIDetailItem.CreateString_EquipItemLevel(_item_info.equip_level, _is_valid_level);
		}
		else
		{
			textEquipLevel.Text = ActUIDetailItem.CreateString_EquipItemLevel();
		}

		//!< 素材状態
		int state_num = 0;
		if(_item_info.is_material == true)
		{
			// Toggle states are looked up by their names "ON" and "OFF" rather than by fixed
			// indices.
			state_num = buttonCheck.GetStateIndex("ON");
		}
		else
		{
			state_num = buttonCheck.GetStateIndex("OFF");
		}
		buttonCheck.SetState(state_num);
		// Equipped items are not offered as material, so their check toggle is hidden.
		// UpdatePowerupTarget restores visibility from this flag.
		isValidSelectMaterial = !_item_info.is_equipment;
		buttonCheck.gameObject.SetActive(isValidSelectMaterial);


		//!< 一切関係の無い奴
		iconStrengthSet.SetActive(false);
		iconEquip.SetActive(_item_info.is_equipment);


		ActUIDefaultItem.GameDefItemCategory _equip_pos	= (ActUIDefaultItem.GameDefItemCategory)_item_info.category_id;
		ActUIDefaultItem.GameDefItemRarity   _rarity = (ActUIDefaultItem.GameDefItemRarity)_item_info.rarity;
		// The stored category and rarity integers are cast to their enums before the icon copy is
		// made. The copy is placed under iconItemCategoryTop at its origin.
		GameObject _icon = iconItemCategory.MakeCopyObject(_equip_pos, _item_info.job_id, _rarity);
		_icon.transform.parent = iconItemCategoryTop.transform;
		_icon.transform.localPosition = Vector3.zero;


	}


	//!< ==============================================================
	void UpdateMaterialCheck()
	{
		int state_index = buttonCheck.GetStateIndex("ON");
		// The check counts as selected when the toggle's current state index equals that of the
		// "ON" state.
		delegateSetMaterialCheck(numUniqueID, buttonCheck.StateNum == state_index);
	}

	//!< ==============================================================
	public void UpdatePowerupTarget(bool _is_target)
	{
		if(_is_target == true)
		{
			buttonCheck.gameObject.SetActive(false);
			iconStrengthSet.SetActive(true);
		}
		else
		{
			// Leaving the target state shows the check only if the item can be material, that is,
			// if it is not equipped.
			buttonCheck.gameObject.SetActive(isValidSelectMaterial);
			iconStrengthSet.SetActive(false);
		}
	}


	//!< ==============================================================
	public int GetUniqueID()
	{
		return numUniqueID;
	}

	//!< ==============================================================
	public bool IsValidControl()
	{
		return isValidControl;
	}


	//!< ==============================================================
	void TapAll()
	{
		delegateUpdateDetail(numUniqueID);
	}




	//!< ==============================================================
	public delegate void DelegateSetMaterialCheck(int _unique_id, bool _is_select);
	public delegate void DelegateUpdateDetail(int _unique_id);

}
