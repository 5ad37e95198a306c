/*
 * Runs the equipment strengthening screen. It loads the inventory for one category (weapon, armor
 * or orb) at a time, either from the server or, when offline, from a locally built dictionary. It
 * lists the items, and the player picks one target and any number of materials, which it sends as
 * a combine request. Three dictionaries keyed by uniq_id cache the categories, and each inventory
 * reply rebuilds only the active one, so material flags in the other two survive a tab switch.
 * Selection lives in the is_material flag of the shared SIM_ItemList objects, which both the
 * request form and UpdateBriefingView read. A combine reply opens the result dialog, patches the
 * cached entry and asks for the active tab again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("Scripts/Status/EquipStrength/Application")]
public class StatusEquipStrengthApplicartionScript : CommonMenuBase
{
	public ShopUIScrollList scriptListItem;
	public ShopUIScrollList scriptItemDetail;
	public ArrowSliderScript scriptListItemBar;
	public ArrowSliderScript scriptItemDetailBar;
	public EquipStrengthCheckDialog dialogStrengthCheck;
	public EquipStrengthResultDialog dialogStrengthResult;
	public EquipStrengthTargetObject scriptTargetItemObject;
	public UIStateToggleBtn scriptMaterialCountIcon;
	public UIButton buttonPowerup;
	public SpriteText textMaterialCount;		// 素材装備数
	public SpriteText textListItemCount;		// アイテム所持数
	public SpriteText textBriefingSentence;		// トップ下の出力文章
	public GameObject objectDragObjectTop;
	public GameObject objectDragObjectBase;
	public GameObject objectListItemObject;
	public GameObject objectItemDetailStatus;
	public GameObject objectItemDetailInfo;

	/// <summary>
	/// Selects which of the three dictionaries GetItemListActiveCategory returns, and is sent as
	/// "category" with each inventory request.
	/// </summary>
	protected ActUIDefaultItem.GameDefItemCategory enumCategoryID;
	/// <summary>
	/// Per-category caches keyed by uniq_id; the values are shared objects whose is_material flag
	/// records the player's material selection.
	/// </summary>
	protected Dictionary<int, SIM_ItemList> dicItemListWeapon;
	protected Dictionary<int, SIM_ItemList> dicItemListArmor;
	protected Dictionary<int, SIM_ItemList> dicItemListOrb;
	/// <summary>
	/// Uniq_id whose details are shown and whose name is highlighted; 0 means none, and the
	/// starting value of -1 makes the first UpdateItemDetail(0) run in full.
	/// </summary>
	protected int		numLookDetailUniqueID;
	protected int		numJobLevel;
	protected int		numListLength;
	protected int		numTotalLength;
	/// <summary>
	/// Server blacksmith_rate scaled by 0.01, e.g. 150 becomes 1.5f; it is only passed on to the
	/// confirmation dialog.
	/// </summary>
	protected float		numStrengthRate;
	/// <summary>
	/// Summed synthesis_exp of every checked material across all three categories; rebuilt from
	/// zero by each UpdateBriefingView.
	/// </summary>
	protected int		numMaterialPoint;
	protected bool		isMaterialContainedStrength;
	protected bool		isMaterialContainedRare;

	protected void DummyCreateJSON_ActplayInventory(ActUIDefaultItem.GameDefItemCategory _enum_category, ref Dictionary<string, object> _dummy_json)
	{
	}
	protected void DummyCreateJSON_ActplayItemCombineMenu(ref Dictionary<string, object> _dummy_json)
	{
	}



	// アプリケーションフレームワークで呼ばれる初期化関数
	public override IEnumerator CoStart()
	{
		BGMManager.Play(BGMManager.RequestID.BGM_100);

		// 各種情報初期化
		numLookDetailUniqueID = -1;
		// Cached once, so every list row and drag copy is drawn against the level the player had
		// when the screen opened.
		numJobLevel = ActUIGlobal.GetInstance().Level;
		numListLength = 0;
		numTotalLength = 0;
		numStrengthRate = 0;
		scriptTargetItemObject.UnregisterItem();
		scriptMaterialCountIcon.controlIsEnabled = false;
		scriptMaterialCountIcon.SetState(scriptMaterialCountIcon.GetStateIndex("ON"));

		dicItemListWeapon = new Dictionary<int, SIM_ItemList>();
		dicItemListArmor = new Dictionary<int, SIM_ItemList>();
		dicItemListOrb = new Dictionary<int, SIM_ItemList>();

		// The list is cleared before the first reply arrives so rows from an earlier visit are not
		// shown while the request is pending.
		scriptListItem.ClearList(true);
		scriptListItemBar.AdjustSlider();

		if(IsValidNetwork() == false)
		{
			ActUIGlobal.GetInstance().SvrJobNo = 4;
		}
		// Runs while isStarted is still false, so this first request neither starts the indicator
		// nor locks input, and the first reply only sets isStarted.
		TapItemListTab(ActUIDefaultItem.GameDefItemCategory.Weapon);
		yield return null;
	}


	// アプリケーションフレームワークで呼ばれる終了時関数
	public override void OnDestoryCommonMenuBase(string _next_scene_name)
	{

	}

	//////////////////////////
	// [ useScript overwrite DataRequestBase : for Server ] 
	//////////////////////////
	public override void SetServerMessage(string _request_url, WWWForm _request_form, int _supplement_flag)
	{
		if(_request_url == "ActplayInventory.do")
		{
			// The category travels with the request and comes back in the reply, which lets
			// GetServerMessage drop replies for a tab the player has already left.
			_request_form.AddField("category", (int)enumCategoryID);
		}
		else
		if(_request_url == "ActplayItemCombineMenu.do")
		{
			// Every checked material from all three categories is added under the same "uniq_id"
			// field name, so the form carries one repeated field per material.
			_request_form.AddField("base_uniq_id", scriptTargetItemObject.GetUniqueID());
			foreach(KeyValuePair<int, SIM_ItemList> iter in dicItemListWeapon)
			{
				if(iter.Value.is_material == true)
				{
					_request_form.AddField("uniq_id", iter.Value.uniq_id);
				}
			}
			foreach(KeyValuePair<int, SIM_ItemList> iter in dicItemListArmor)
			{
				if(iter.Value.is_material == true)
				{
					_request_form.AddField("uniq_id", iter.Value.uniq_id);
				}
			}
			foreach(KeyValuePair<int, SIM_ItemList> iter in dicItemListOrb)
			{
				if(iter.Value.is_material == true)
				{
					_request_form.AddField("uniq_id", iter.Value.uniq_id);
				}
			}
		}
	}

	public override void GetServerMessage(string _request_url, Dictionary<string, object> _json_dictionary)
	{
		if(_request_url == "ActplayInventory.do")
		{
			// The reply's own category is compared with the current tab; a slow reply for an
			// earlier tab updates nothing but still unlocks input below.
			ActUIDefaultItem.GameDefItemCategory	category_id = (ActUIDefaultItem.GameDefItemCategory)Convert.ToInt32(_json_dictionary["category"]);
			// 通信タイミングブレが発生しているので、カテゴリの再チェック
			if(enumCategoryID == category_id)
			{
				Dictionary<int, SIM_ItemList> dicList = GetItemListActiveCategory();
				// Only the active category is cleared; if a uniq_id appears twice in item_list,
				// the first entry is kept and later copies are skipped.
				dicList.Clear();

				// 各種情報更新
				numListLength = Convert.ToInt32(_json_dictionary["item_num"]);
				numTotalLength = Convert.ToInt32(_json_dictionary["item_max"]);
				numStrengthRate = Convert.ToInt32(_json_dictionary["blacksmith_rate"]) * 0.01f;

				// リストの更新
				List<object> item_list = _json_dictionary["item_list"] as List<object>;
				for(int i=0; i<item_list.Count; ++i)
				{
					Dictionary<string, object> item_object = item_list[i] as Dictionary<string, object>;
					int uniq_id = Convert.ToInt32(item_object["uniq_id"]);
					// 振り分け
					if(dicList.ContainsKey(uniq_id) == false)
					{
						SIM_ItemList itemList;
						ServerUtility.Parse_SIM_ItemList(item_object, out itemList);
						dicList.Add(uniq_id, itemList);
					}
				}

				// 表示更新
				scriptListItem.ClearList(true);
				if(dicList.Count > 0)
				{
					foreach(KeyValuePair<int, SIM_ItemList> iter in dicList)
					{
						GameObject objRoot = GameObject.Instantiate(objectListItemObject) as GameObject;
						EquipItemListObject script = objRoot.GetComponentInChildren<EquipItemListObject>();
						// Each row calls back into SetMaterialCheck when checked or unchecked and
						// into UpdateItemDetail when it is inspected.
						script.SetDelegate(SetMaterialCheck, UpdateItemDetail);
						script.UpdateInfo(numJobLevel, iter.Value);
						scriptListItem.AddItem(objRoot);
					}
				}
				scriptListItemBar.AdjustSlider();

				// 強化対象のセットされている場合は更新
				if(scriptTargetItemObject.GetUniqueID() > 0)
				{
					EquipItemListObject objectTarget = GetItemListObject(scriptTargetItemObject.GetUniqueID());
					if(objectTarget != null)
					{
						objectTarget.UpdatePowerupTarget(true);
						objectTarget.SetValidAllTap(false);
					}
				}
				UpdateBriefingView();
			}
			// The first reply (from CoStart) skips the unlock because nothing was locked; every
			// later reply balances the lock taken in TapItemListTab.
			if(isStarted)
			{
				IndicatorView.Stop();
				managerUI.UnlockInput();
			}
			isStarted = true;
		}
		else
		if(_request_url == "ActplayItemCombineMenu.do")
		{
			// 前後の情報取得
			SIM_ItemList item_before, item_after;
			{
				// Both the pre- and post-strengthening states are parsed so the result dialog can
				// compare them.
				Dictionary<string, object> item_object = _json_dictionary["item_before"] as Dictionary<string, object>;
				ServerUtility.Parse_SIM_ItemList(item_object, out item_before);
			}
			{
				Dictionary<string, object> item_object = _json_dictionary["item_after"] as Dictionary<string, object>;
				ServerUtility.Parse_SIM_ItemList(item_object, out item_after);
			}
			// 会話画面でレスポンス返却した後、表示に反映するためオープン
			dialogStrengthResult.OpenDialog(item_before, item_after);
			// 強化対象の情報更新
			scriptTargetItemObject.RegisterItem(item_after);
			// リスト情報を直接上書き
			if(UpdateItemList(dicItemListWeapon, item_after) == false)
			{
				if(UpdateItemList(dicItemListArmor, item_after) == false)
				{
					UpdateItemList(dicItemListOrb, item_after);
				}
			}
			// リスト情報更新
			TapItemListTab(enumCategoryID);
		}
	}
	
	// 通信エラー発生時に呼ばれます
	public override void GetServerMessageError(string _request_url, int _error_code)
	{ 
		
	}
	//////////////////////////
	// [ useScript overwrite DataRequestBase : for Server ] 
	//////////////////////////

	private bool UpdateItemList(Dictionary<int, SIM_ItemList> _target_list, SIM_ItemList _target_info)
	{
		foreach(KeyValuePair<int, SIM_ItemList> iter in _target_list)
		{
			if(iter.Value.uniq_id == _target_info.uniq_id)
			{
				_target_list[iter.Key] = _target_info;
				// Returning straight after the write means the enumerator is never advanced after
				// the dictionary changes.
				return true;
			}
		}
		return false;
	}

	// 戻るタップ
	private void TapBack()
	{
		StartCoroutine(CoExitScene("StatusTop", false, true));
	}
	// 武器リストに切り替えタップ
	private void TapWeapon()
	{
		TapItemListTab(ActUIDefaultItem.GameDefItemCategory.Weapon);
	}
	// 防具リストに切り替えタップ
	private void TapProtect()
	{
		TapItemListTab(ActUIDefaultItem.GameDefItemCategory.Armor);
	}
	// 宝玉リストに切り替えタップ
	private void TapJewelly()
	{
		TapItemListTab(ActUIDefaultItem.GameDefItemCategory.Orb);
	}

	// 各項目の切り替えタップ
	private void TapItemListTab(ActUIDefaultItem.GameDefItemCategory _enum_item_category_id)
	{
		// 情報更新中は入力禁止
		if(isStarted)
		{
			IndicatorView.Start();
			managerUI.LockInput();
		}
		// 詳細表示切り替え
		UpdateItemDetail(0);
		enumCategoryID = _enum_item_category_id;

		if(IsValidNetwork())
		{
			// 指定アイテムリスト取得
			SendServerMessage("ActplayInventory.do", ServerConst.RESPONSE_TYPE.SimActplayInventory);
		}
		else
		{
			Dictionary<string, object>	dummy_json = new Dictionary<string, object>();
			DummyCreateJSON_ActplayInventory(enumCategoryID, ref dummy_json);

			// ダミー用情報の反映
			GetServerMessage("ActplayInventory.do", dummy_json);
		}
	}


	// 現在のカテゴリに対応したアイテムリスト取得
	private Dictionary<int, SIM_ItemList> GetItemListActiveCategory()
	{
		// 武器
		if(enumCategoryID == ActUIDefaultItem.GameDefItemCategory.Weapon)
		{
			return dicItemListWeapon;
		}
		// 防具
		if(enumCategoryID == ActUIDefaultItem.GameDefItemCategory.Armor)
		{
			return dicItemListArmor;
		}
		// 宝玉
		return dicItemListOrb;
	}

	// 素材装備数のアイテム所持数加算取得
	private int GetMaterialCount(Dictionary<int, SIM_ItemList> _target_list)
	{
		int num_count = 0;
		if(_target_list.Count > 0)
		{
			foreach(KeyValuePair<int, SIM_ItemList> iter in _target_list)
			{
				if(iter.Value.is_material == true)
				{
					num_count += 1;
					numMaterialPoint += iter.Value.synthesis_exp;
					if(iter.Value.rarity >= 2)
					{
						isMaterialContainedRare = true;
					}
					if(iter.Value.exp > 0)
					{
						isMaterialContainedStrength = true;
					}
				}
			}
		}
		return num_count;
	}

	// 素材アイテム選択／解除時
	public void SetMaterialCheck(int _unique_id, bool _is_select)
	{
		// Only the active category is searched, because the rows that call this are built from the
		// active category; an unknown id changes nothing but still refreshes the summary.
		Dictionary<int, SIM_ItemList> dicList = GetItemListActiveCategory();
		if(dicList.ContainsKey(_unique_id))
		{
			dicList[_unique_id].is_material = _is_select;
		}
		UpdateBriefingView();
	}
	// 素材アイテム選択解除（クリア用）
	public void ClearMaterialCheck(Dictionary<int, SIM_ItemList> _item_list)
	{
		if(_item_list.Count > 0)
		{
			foreach(KeyValuePair<int, SIM_ItemList> iter in _item_list)
			{
				iter.Value.is_material = false;
			}
		}
		UpdateBriefingView();
	}

	// 上部、表示テキスト類遷移処理
	private void UpdateBriefingView()
	{
		// The three accumulators are reset here because GetMaterialCount only adds to them.
		numMaterialPoint = 0;
		isMaterialContainedStrength = false;
		isMaterialContainedRare = false;
		int num_countW = GetMaterialCount(dicItemListWeapon);
		int num_countA = GetMaterialCount(dicItemListArmor);
		int num_countO = GetMaterialCount(dicItemListOrb);
		int num_count = num_countW + num_countA + num_countO;
		// render
		textMaterialCount.Text = num_count.ToString();
		if(scriptTargetItemObject.GetUniqueID() > 0)
		{
			scriptTargetItemObject.UpdateMaterialPoint(numMaterialPoint);
		}
		textListItemCount.Text = numListLength.ToString() + "/" + numTotalLength.ToString();
		// 文章
		if(scriptTargetItemObject.GetUniqueID() <= 0)
		{
			textBriefingSentence.Text = MLTable.GetString(2452);
			ChangeValidButton(buttonPowerup, false);
		}
		else
		if(textMaterialCount.text == "0")
		{
			textBriefingSentence.Text = MLTable.GetString(2772);
			ChangeValidButton(buttonPowerup, false);
		}
		else
		{
			string sBriefing = MLTable.GetString(2470) + "\n" + MLTable.GetString(2471) + MLTable.GetString(2472);
			// The "[PowerUP]" placeholder in the combined message is replaced with a separate
			// string-table entry.
			textBriefingSentence.Text = sBriefing.Replace("[PowerUP]", MLTable.GetString(2205));
			ChangeValidButton(buttonPowerup, true);
		}
	}

	// 各情報詳細アイテム副表示
	public void UpdateItemDetail(int _unique_id)
	{
		if(numLookDetailUniqueID != _unique_id)
		{
			// 前回情報をリセット
			if(numLookDetailUniqueID > 0)
			{
				EquipItemListObject objectTarget = GetItemListObject(numLookDetailUniqueID);
				if(objectTarget != null)
				{
					objectTarget.UpdateNameColor( CommonMenuTextColor.FONT_COLOR.BLUE );
				}
				if(scriptTargetItemObject.GetUniqueID() == numLookDetailUniqueID)
				{
					scriptTargetItemObject.UpdateNameColor( CommonMenuTextColor.FONT_COLOR.BLUE );
				}
				numLookDetailUniqueID = 0;
			}
			// 指定のユニークIDの注目
			{
				EquipItemListObject objectTarget = GetItemListObject(_unique_id);
				if(objectTarget != null)
				{
					objectTarget.UpdateNameColor( CommonMenuTextColor.FONT_COLOR.YELLOW );
				}
				if(scriptTargetItemObject.GetUniqueID() == _unique_id)
				{
					scriptTargetItemObject.UpdateNameColor( CommonMenuTextColor.FONT_COLOR.YELLOW );
				}

				scriptItemDetail.ClearList(false);
				
				Dictionary<int, SIM_ItemList> targetList = null;
				if(_unique_id > 0)
				{
					// データが存在するリストの確認
					if(dicItemListWeapon.ContainsKey(_unique_id)) targetList = dicItemListWeapon;
					else if(dicItemListArmor.ContainsKey(_unique_id)) targetList = dicItemListArmor;
					else if(dicItemListOrb.ContainsKey(_unique_id)) targetList = dicItemListOrb;
					if(targetList != null)
					{
						// 基礎情報の更新
						ActUIDetailItem script = objectItemDetailStatus.GetComponent<ActUIDetailItem>();
						SIM_ItemList info = targetList[_unique_id];
						script.UpdateView(info.item_id, info.item_name);
						// 装備情報の更新
						script.UpdateView(targetList[_unique_id]);
						scriptItemDetail.AddItem( objectItemDetailStatus );
					}
				}
				// 情報が存在しない場合、既定の文章を表示する
				if(targetList == null)
				{
					scriptItemDetail.AddItem( objectItemDetailInfo );
				}

				scriptItemDetail.RepositionItems();
				scriptItemDetailBar.AdjustSlider();
				// Updated last so the next call knows which highlight to undo.
				numLookDetailUniqueID = _unique_id;
			}
		}
	}

	// リスト選択アイテムのドラッグアイテム生成
	public GameObject CreateItemListDragObject(int _unique_id, Vector3 _pos_base)
	{
		Dictionary<int, SIM_ItemList> dicList = GetItemListActiveCategory();
		GameObject objectClone = GameObject.Instantiate(objectDragObjectBase) as GameObject;
		EquipItemListObject script = objectClone.GetComponent<EquipItemListObject>();
		
		objectClone.transform.position = new Vector3(_pos_base.x, _pos_base.y, objectDragObjectTop.transform.position.z);
		script.UpdateInfo(numJobLevel, dicList[_unique_id]);
		script.UpdateNameColor( CommonMenuTextColor.FONT_COLOR.YELLOW );
		return objectClone;
	}

	// 指定のユニークIDのアイテム情報取得
	private EquipItemListObject GetItemListObject(int _unique_id)
	{
		for(int i=scriptListItem.Count-1 ; i>=0 ; --i)
		{
			GameObject objectCell = scriptListItem.GetItem(i).gameObject;
			for(int j=objectCell.transform.childCount-1 ; j>=0 ; --j)
			{
				GameObject base_object = objectCell.transform.GetChild(j).gameObject;
				EquipItemListObject script = base_object.GetComponent<EquipItemListObject>();
				if(script != null)
				{
					if(_unique_id == script.GetUniqueID())
					{
						return script;
					}
				}
			}
		}
		return null;
	}

	// 強化対象を指定のアイテムに変更
	public void ChangePowerupTarget(int _unique_id)
	{
		Dictionary<int, SIM_ItemList> dicList = GetItemListActiveCategory();
		if(dicList.ContainsKey(_unique_id))
		{
			// 前情報の初期化
			if(scriptTargetItemObject.GetUniqueID() > 0)
			{
				EquipItemListObject target = GetItemListObject(scriptTargetItemObject.GetUniqueID());
				if(target != null)
				{
					target.UpdatePowerupTarget(false);
					target.SetValidAllTap(true);
				}
			}
			// 指定アイテムが素材にセットされていれば解除
			if(dicList[_unique_id].is_material == true)
			{
				dicList[_unique_id].is_material = false;
			}
			// 新しいアイテムのセット
			scriptTargetItemObject.RegisterItem(dicList[_unique_id]);
			scriptTargetItemObject.UpdateNameColor( CommonMenuTextColor.FONT_COLOR.YELLOW );
			EquipItemListObject newTarget = GetItemListObject(_unique_id);
			if(newTarget != null)
			{
				newTarget.UpdatePowerupTarget(true);
				newTarget.SetValidAllTap(false);
			}
		}
		UpdateBriefingView();
	}

	// 強化対象ボタンのタップ時
	private void TapTargetItemObject()
	{
		UpdateItemDetail( scriptTargetItemObject.GetUniqueID() );
	}

	// 強化実行前の確認メッセージタップ
	private void TapTryStrength()
	{
		// The material count is read back from the text that UpdateBriefingView last wrote, while
		// the points and flags come from the fields that same call filled in.
		int numMatCount = System.Convert.ToInt32(textMaterialCount.Text);
		dialogStrengthCheck.OpenDialog(numMatCount, numMaterialPoint, numStrengthRate, isMaterialContainedStrength, isMaterialContainedRare);
	}

	// 実行タップ
	public void TapExecuteStrength()
	{
		if(IsValidNetwork())
		{
			// 強化通信実行
			SendServerMessage("ActplayItemCombineMenu.do", ServerConst.RESPONSE_TYPE.SimActplayInventory);
		}
		else
		{
			Dictionary<string, object>	dummy_json = new Dictionary<string, object>();
			DummyCreateJSON_ActplayItemCombineMenu(ref dummy_json);

			// ダミー用情報の反映
			GetServerMessage("ActplayItemCombineMenu.do", dummy_json);
		}
		// 強化が終わった後は、チェックを全て外しておく。
		ClearMaterialCheck(dicItemListWeapon);
		ClearMaterialCheck(dicItemListArmor);
		ClearMaterialCheck(dicItemListOrb);
	}
}
