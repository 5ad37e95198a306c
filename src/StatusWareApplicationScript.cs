/*
 * Shows owned items by category (weapon, armor, orb) and lets the player mark items for sale. It
 * also shows the tapped item in a detail pane and sends the sale to the server. Each tab tap goes
 * through TapItemListTab, which requests ActplayInventory.do; GetServerMessage merges the response
 * into that category's dictionary, rebuilds the scroll list and refreshes the summary. The three
 * dictionaries outlive tab switches, so marks made on one tab still count in the total and are all
 * sent in ActplayItemSell.do. After a sale all three are cleared and the current tab is requested
 * again.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;

[AddComponentMenu("Scripts/Status/Warehouse/Application")]
public class StatusWareApplicationScript : CommonMenuBase
{
	// inspector components
	public ShopUIScrollList scriptListItem = null;         // スクロールリスト
	public ShopUIScrollList scriptItemDetail = null;       // スクロールリスト
	public ArrowSliderScript scriptListItemBar = null;     // スクロールバー
	public ArrowSliderScript scriptItemDetailBar = null;   // スクロールバー
	public EquipSellCheckDialog dialogSellCheck = null;    // 確認モーダル

	/// <summary>
	/// Display-only toggle: CoStart turns its input off and fixes it to the "ON" state.
	/// </summary>
	public UIStateToggleBtn scriptMaterialCountIcon = null;
	public UIButton buttonSell = null;                     // 売却ボタン

	public SpriteText textMaterialCount = null;            // 売却予定アイテム数
	public SpriteText textListItemCount = null;            // 現在の数/保持数

	/// <summary>
	/// Template instantiated once per list row; GetComponentInChildren must find an
	/// EquipItemListObject on it.
	/// </summary>
	public GameObject objectListItemObject = null;
	/// <summary>
	/// Detail pane added to scriptItemDetail when the chosen id is found in any of the three
	/// dictionaries.
	/// </summary>
	public GameObject objectItemDetailStatus = null;
	/// <summary>
	/// Placeholder added to scriptItemDetail when no item is chosen or the id is not cached.
	/// </summary>
	public GameObject objectItemDetailInfo = null;

	/// <summary>
	/// Category of the tab last tapped; it picks the dictionary GetItemListActiveCategory returns
	/// and is sent as the inventory request's category.
	/// </summary>
	protected ActUIDefaultItem.GameDefItemCategory enumCategoryID;
	/// <summary>
	/// Items keyed by uniq_id, one dictionary per category; entries keep their is_material mark
	/// until a sale clears all three.
	/// </summary>
	protected Dictionary<int, SIM_ItemList> dicItemListWeapon = null;
	protected Dictionary<int, SIM_ItemList> dicItemListArmor = null;
	protected Dictionary<int, SIM_ItemList> dicItemListOrb = null;
	/// <summary>
	/// Unique id shown in the detail pane; 0 means the placeholder, and the -1 set by CoStart makes
	/// the first UpdateItemDetail(0) differ so the placeholder gets added.
	/// </summary>
	protected int numLookDetailUniqueID = 0;
	/// <summary>
	/// item_num and item_max from the last matching inventory response, shown as "num/max".
	/// </summary>
	protected int numListLength = 0;
	protected int numTotalLength = 0;

	/// <summary>
	/// Summed sale value of all marked items, rebuilt by UpdateBriefingView and passed to the sell
	/// dialog.
	/// </summary>
	protected int numGetPoint = 0;
	/// <summary>
	/// Raised when any marked item has exp above zero.
	/// </summary>
	protected bool isMaterialContainedStrength = false;
	/// <summary>
	/// Raised when any marked item has rarity 2 or higher.
	/// </summary>
	protected bool isMaterialContainedRare = false;

	// ActplayInventory.do
	protected void DummyCreateJSON_ActplayInventory( ActUIDefaultItem.GameDefItemCategory _enum_category, ref Dictionary<string, object> _dummy_json)
	{
	}
	
	// メインCoroutine
	public override IEnumerator CoStart()
	{
		BGMManager.Play( BGMManager.RequestID.BGM_100 );
		numLookDetailUniqueID = -1;
		numListLength = 0;
		numTotalLength = 0;

		scriptMaterialCountIcon.controlIsEnabled = false;
		scriptMaterialCountIcon.SetState(scriptMaterialCountIcon.GetStateIndex("ON"));

		// Fresh dictionaries drop any earlier marks before the first request.
		dicItemListWeapon = new Dictionary<int, SIM_ItemList>();
		dicItemListArmor = new Dictionary<int, SIM_ItemList>();
		dicItemListOrb = new Dictionary<int, SIM_ItemList>();

		scriptListItem.ClearList(true);
		scriptListItemBar.AdjustSlider();

		// Loads the weapon tab; while isStarted is false, TapItemListTab skips the indicator and
		// input lock.
		TapItemListTab(ActUIDefaultItem.GameDefItemCategory.Weapon);

		yield return null;
	}

	public override void OnDestoryCommonMenuBase(string _next_scene_name)
	{
	}

	public override void SetServerMessage( string _request_url, WWWForm _request_form, int _supplement_flag)
	{
		if (_request_url == "ActplayInventory.do")
		{
			// The inventory request carries only the active category, as an int.
			_request_form.AddField("category", (int)enumCategoryID);
		}
		else if (_request_url == "ActplayItemSell.do")
		{
			// 売却アイテムのユニークIDをリクエストフォームにパック
			foreach(KeyValuePair<int, SIM_ItemList> kvp in dicItemListWeapon)
			{
				if (kvp.Value.is_material == true)
				{
					_request_form.AddField("uniq_id", kvp.Value.uniq_id);
				}
			}

			// Armor and then orbs are packed the same way, so marks on tabs that are not visible
			// are sold too.
			foreach(KeyValuePair<int, SIM_ItemList> kvp in dicItemListArmor)
			{
				if (kvp.Value.is_material == true)
				{
					_request_form.AddField("uniq_id", kvp.Value.uniq_id);
				}
			}

			foreach(KeyValuePair<int, SIM_ItemList> kvp in dicItemListOrb)
			{
				if (kvp.Value.is_material == true)
				{
					_request_form.AddField("uniq_id", kvp.Value.uniq_id);
				}
			}
		}
	}

	public override void GetServerMessage( string _request_url, Dictionary<string, object> _json_dictionary)
	{
		if (_request_url == "ActplayInventory.do")
		{
			// Category echoed by the server; a response for a tab already left skips the list
			// update but still runs the indicator handling below.
			ActUIDefaultItem.GameDefItemCategory enumResponseCategoryID = (ActUIDefaultItem.GameDefItemCategory)Convert.ToInt32(_json_dictionary["category"]);

			if ( enumCategoryID == enumResponseCategoryID)
			{
				Dictionary<int, SIM_ItemList> dicItemList = GetItemListActiveCategory();

				// Counts are taken as the server reports them, not from the dictionary size.
				numListLength = Convert.ToInt32(_json_dictionary["item_num"]);
				numTotalLength = Convert.ToInt32(_json_dictionary["item_max"]);

				List<object> list = _json_dictionary["item_list"] as List<object>;
				for (int i = 0; i < list.Count; i++)
				{
					Dictionary<string, object> dicResponseItem = list[i] as Dictionary<string, object>;
					int unique_id = Convert.ToInt32(dicResponseItem["uniq_id"]);

					// Entries already cached are kept as they are, so a reloaded tab keeps its
					// marks and the response does not overwrite them.
					if (dicItemList.ContainsKey(unique_id) == false)
					{
						SIM_ItemList init_param;
						ServerUtility.Parse_SIM_ItemList(dicResponseItem, out init_param);
						dicItemList.Add(unique_id, init_param);
					}
				}

				// The list is rebuilt from the whole dictionary, one instantiated row per cached
				// item.
				scriptListItem.ClearList(true);

				if (dicItemList.Count > 0)
				{
					foreach(KeyValuePair<int, SIM_ItemList> kvp in dicItemList)
					{
						GameObject itemObject = Instantiate(objectListItemObject) as GameObject;
						EquipItemListObject equipItemListObject = itemObject.GetComponentInChildren<EquipItemListObject>();
						// Rows report check changes through SetMaterialCheck and taps through
						// UpdateItemDetail.
						equipItemListObject.SetDelegate(SetMaterialCheck, UpdateItemDetail);
						equipItemListObject.UpdateInfo(kvp.Value);

						scriptListItem.AddItem(itemObject);
					}
				}
				scriptListItemBar.AdjustSlider();
				UpdateBriefingView();
			}

			// The first response, requested from CoStart, started no indicator or lock, so only
			// later responses stop and unlock them.
			if (isStarted)
			{
				IndicatorView.Stop();
				managerUI.UnlockInput();
			}
			isStarted = true;
		}
		else if (_request_url == "ActplayItemSell.do")
		{
			// After a sale every cached item and mark is discarded and the active tab is requested
			// again, which rebuilds the list and the count.
			dicItemListWeapon.Clear();
			dicItemListArmor.Clear();
			dicItemListOrb.Clear();

			TapItemListTab(enumCategoryID);
		}
	}

	public override void GetServerMessageError( string _request_url, int _error_code)
	{
		// Any request failure leaves for StatusTop.
		StartCoroutine (CoExitScene ("StatusTop", true , true)); 
	}

	// 戻る
	void TapBack()
	{
		StartCoroutine ( CoExitScene ( "StatusTop" , false , true ) ); 
	}

	// 武器
	void TapWeapon()
	{
		TapItemListTab(ActUIDefaultItem.GameDefItemCategory.Weapon);
	}

	// 防具
	void TapProtect()
	{
		TapItemListTab(ActUIDefaultItem.GameDefItemCategory.Armor);
	}

	// 装飾品
	void TapJewelly()
	{
		TapItemListTab(ActUIDefaultItem.GameDefItemCategory.Orb);
	}

	// タブ切り替え共通処理
	void TapItemListTab(ActUIDefaultItem.GameDefItemCategory _enum_item_category_id)
	{
		// Indicator and input lock are released in GetServerMessage when the inventory response
		// arrives.
		if (isStarted) {
			IndicatorView.Start();
			managerUI.LockInput();
		}

		// Resets the detail pane to the placeholder unless it already shows it.
		UpdateItemDetail (0);
		// Set before the request, because SetServerMessage and the response check both read it.
		enumCategoryID = _enum_item_category_id;

		if (IsValidNetwork() == true)
		{
			SendServerMessage("ActplayInventory.do", ServerConst.RESPONSE_TYPE.SimActplayInventory, 0);
		}
		else
		{
			//ダミー側に
			Dictionary<string, object> dic = new Dictionary<string, object>();
			DummyCreateJSON_ActplayInventory(enumCategoryID , ref dic );
			GetServerMessage("ActplayInventory.do", dic);
		}
	}

	/// <summary>
	/// Maps enumCategoryID to its dictionary; any category other than Weapon or Armor falls through
	/// to the orb dictionary.
	/// </summary>
	Dictionary<int, SIM_ItemList> GetItemListActiveCategory()
	{
		if (enumCategoryID == ActUIDefaultItem.GameDefItemCategory.Weapon)
		{
			return dicItemListWeapon;
		}
		else if (enumCategoryID == ActUIDefaultItem.GameDefItemCategory.Armor)
		{
			return dicItemListArmor;
		}
		else
		{
			return dicItemListOrb;
		}
	}

	/// <summary>
	/// Counts marked items in one dictionary. It also adds their sale values to numGetPoint and
	/// raises the rare and strength flags, so callers must reset those first, as UpdateBriefingView
	/// does. Example: marked items with sale 100 and 50 and rarity 1 and 3 return 2, add 150 and
	/// set the rare flag.
	/// </summary>
	int GetMaterialCount(Dictionary<int, SIM_ItemList> _target_list)
	{
		int cnt = 0;

		if (_target_list.Count > 0) {
			foreach(KeyValuePair<int, SIM_ItemList> kvp in _target_list)
			{
				if (kvp.Value.is_material)
				{
					++cnt;
					numGetPoint += kvp.Value.sale;

					if (kvp.Value.rarity >= 2)
					{
						isMaterialContainedRare = true;
					}
					if (kvp.Value.exp > 0)
					{
						isMaterialContainedStrength = true;
					}
				}
			}
		}
		return cnt;
	}

	/// <summary>
	/// Called by list rows; only the active tab's dictionary is searched, an unknown id is ignored,
	/// and the summary is refreshed either way.
	/// </summary>
	public void SetMaterialCheck(int _unique_id, bool _is_select)
	{
		Dictionary<int, SIM_ItemList> dicItemList =GetItemListActiveCategory();

		if (dicItemList.ContainsKey(_unique_id) == true)
		{
			dicItemList[_unique_id].is_material = _is_select;
		}
		UpdateBriefingView();
	}

	/// <summary>
	/// Recomputes the summary over all three categories, so the count and sell button reflect marks
	/// on every tab, not just the visible one.
	/// </summary>
	void UpdateBriefingView()
	{
		numGetPoint = 0;
		isMaterialContainedStrength = false;
		isMaterialContainedRare = false;

		int cnt = 0;
		cnt += GetMaterialCount(dicItemListWeapon);
		cnt += GetMaterialCount(dicItemListArmor);
		cnt += GetMaterialCount(dicItemListOrb);

		textMaterialCount.Text = cnt.ToString();
		// Sell is enabled only when at least one item is marked.
		ChangeValidButton(buttonSell, (cnt > 0) ? true : false);
		textListItemCount.Text = numListLength.ToString() + "/" + numTotalLength.ToString();
	}

	/// <summary>
	/// Shows one item's details and highlights its row; repeated calls with the same id do nothing.
	/// The previous row goes back to blue and the new one turns yellow. An id of 0, or one found in
	/// no dictionary, shows the placeholder instead.
	/// </summary>
	public void UpdateItemDetail(int _unique_id)
	{
		if (numLookDetailUniqueID != _unique_id)
		{
			// Only positive ids are items; 0 and -1 mean no row is highlighted.
			if (numLookDetailUniqueID > 0)
			{
				EquipItemListObject equipItemListOld = GetItemListObject(numLookDetailUniqueID);
				if (equipItemListOld != null)
				{
					equipItemListOld.UpdateNameColor(CommonMenuTextColor.FONT_COLOR.BLUE);
				}
				numLookDetailUniqueID = 0;
			}

			EquipItemListObject equipItemListNew = GetItemListObject(_unique_id);
			if (equipItemListNew != null)
			{
				equipItemListNew.UpdateNameColor(CommonMenuTextColor.FONT_COLOR.YELLOW);
			}

			scriptItemDetail.ClearList(false);

			Dictionary<int, SIM_ItemList> dicItemList = null;
			// The id is looked up in every category, because the pane can show any cached item.
			if (_unique_id > 0) {
				if (dicItemListWeapon.ContainsKey(_unique_id) == true) {
					dicItemList = dicItemListWeapon;
				} else if (dicItemListArmor.ContainsKey(_unique_id) == true) {
					dicItemList = dicItemListArmor;
				} else if (dicItemListOrb.ContainsKey(_unique_id) == true) {
					dicItemList = dicItemListOrb;
				}

				if (dicItemList != null) {
					ActUIDetailItem actUIDetailItem = objectItemDetailStatus.GetComponent<ActUIDetailItem>();
					SIM_ItemList data = dicItemList [_unique_id];

					actUIDetailItem.UpdateView (data.item_id, data.item_name, false);
					actUIDetailItem.UpdateView (dicItemList [_unique_id]);

					scriptItemDetail.AddItem (objectItemDetailStatus);
				}
			}

			if (dicItemList == null)
			{
				scriptItemDetail.AddItem(objectItemDetailInfo);
			}

			scriptItemDetail.RepositionItems();
			scriptItemDetailBar.AdjustSlider();

			numLookDetailUniqueID = _unique_id;
		}
	}

	/// <summary>
	/// Walks list rows from last to first and checks each row's direct children. Returns the
	/// EquipItemListObject whose id matches, or null when that row is not in the current list, as
	/// after a tab switch.
	/// </summary>
	EquipItemListObject GetItemListObject(int _unique_id)
	{
		for (int cnt = scriptListItem.Count - 1; cnt >= 0; --cnt)
		{
			GameObject objItem = scriptListItem.GetItem(cnt).gameObject;

			for (int deep = objItem.transform.childCount - 1; deep >= 0; --deep)
			{
				GameObject child = objItem.transform.GetChild(deep).gameObject;
				EquipItemListObject listItem = child.GetComponent<EquipItemListObject>();

				if (listItem != null && _unique_id == listItem.GetUniqueID())
				{
					return listItem;
				}
			}
		}
		return null;
	}

	void TapTrySell()
	{
		// The count is read back from the label UpdateBriefingView set, so the dialog gets the
		// same total shown on screen.
		int target_cnt = Convert.ToInt32(textMaterialCount.Text);
		dialogSellCheck.OpenDialog(target_cnt, numGetPoint, isMaterialContainedStrength, isMaterialContainedRare);
	}

	/// <summary>
	/// Sends the sale; SetServerMessage fills the form with every marked uniq_id, and the response
	/// path clears the caches and reloads the tab.
	/// </summary>
	public void TapExecuteSell()
	{
		if (IsValidNetwork() == true)
		{
			SendServerMessage("ActplayItemSell.do", ServerConst.RESPONSE_TYPE.SimActplayInventory, 0);
		}
		else
		{
			// Without a network, an empty response still runs the post-sale reset.
			Dictionary<string, object> dic = new Dictionary<string, object>();
			GetServerMessage("ActplayItemSell.do", dic);
		}
	}
}
