/*
 * Builds and runs a modal picker where the player first chooses a town and then one of that town's
 * units. SetStatus copies up to ten towns, and up to ten units per town, from the database into a
 * fixed-size UnitData table. It then fills the town scroll list, preselects a town, builds that
 * town's unit list, and creates the framing window whose close button calls CloseWindow. Choosing
 * a town goes through changeSelectedItem_cb, which rebuilds the unit list. Tapping a unit goes
 * through selectedDelegate, which passes the town list position and the unit's deck index to the
 * OK callback and destroys the window. SetStatus pushes a back-button delegate that CloseWindow or
 * tapButtonTownUnit later unregisters and pops, so SetStatus must run before either of them.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

// ********************************************************************************************
//! 出撃ユニット選択ウィンドウ
// ********************************************************************************************
public class UnitEditTownUnitSelectWindow : MonoBehaviour
{
	/// <summary>
	/// Fixed capacities of the UnitData table: SetStatus drops towns beyond the first ten and units
	/// beyond the first ten of a town.
	/// </summary>
	const int NUM_TOWNS = 10;
	const int NUM_UNITS = 10;

	/// <summary>
	/// Pixel size of the system-font canvas that Awake creates and that SetStatus fits the
	/// description sprite's UVs to.
	/// </summary>
	const int CANVAS_W = 512;
	const int CANVAS_H = 128;

	//拠点リスト
	public ShopUIScrollList m_scrollListBase = null;
	//ユニットリスト
	public UIScrollList m_scrollListUnit = null;

	//拠点項目構築用
	[SerializeField] public GameObject m_baseListItemPrefab;
	//ユニット項目構築用
	[SerializeField] public GameObject m_unitListItemPrefab;

	//選択画面スライドバー
	public ArrowSliderScript m_BaseSlider = null;
	public ArrowSliderScript m_UnitSlider = null;

	public SharedSystemFontScript m_sysFont = null;
	public GameObject m_sysFontSprite = null;

	public GameObject m_window = null;
	protected UnitData m_unitData = null;
	protected UnitData.Town m_selectedTown = null;
	protected TextDataUnit m_textUnit;

	//選択アイテム
	public int m_base_selected = -1;
	/// <summary>
	/// Town list position whose UIListItem tapSelectedItem last marked as selected;
	/// freeSelectedItem clears that mark when a different position is chosen.
	/// </summary>
	public int m_auto_selected = -1;
	/// <summary>
	/// Deck index of the tapped unit, read from the item's GetContentsNumber, not its list
	/// position; reset to -1 on Show and whenever the town changes.
	/// </summary>
	protected int m_selectedUnitIndex = -1;

	/// <summary>
	/// Destination field id; addUnitList gives units whose field id equals this MLTable string 3476
	/// as their sortie error.
	/// </summary>
	protected int m_toFieldId = -1;

	protected bool m_isShow = false;

	/// <summary>
	/// Receives the town list position and the unit deck index; only tapButtonTownUnit calls it,
	/// and only when both values are non-negative.
	/// </summary>
	System.Action<int, int> m_OkAction;
	System.Action m_CancelAction;

	public void Show()
	{
		gameObject.SetActive(true);
		m_window.SetActive(true);
		m_selectedUnitIndex = -1;
		m_isShow = true;
	}
	public void Hide()
	{
		m_window.SetActive(false);
		m_scrollListBase.ClearList(true);
		m_scrollListUnit.ClearList(true);
		gameObject.SetActive(false);
		Resources.UnloadUnusedAssets();	// レイドから操作した時の不具合対応
		m_isShow = false;
	}
	public bool IsShow()
	{
		return m_isShow;
	}

	/// <summary>
	/// Populates the window after Show. When default_select_field_id is -1 or lower,
	/// AppGlobal.fieldID chooses the initially selected town instead.
	/// </summary>
	public void SetStatus(UnitEditDataBaseScript database, System.Action<int, int> okAction, System.Action cancelAction, int default_select_field_id = -1, int to_id = 0)
	{
		int numTowns, units;
		// A fresh table is allocated on each call, so nothing from an earlier call carries over.
		m_unitData = new UnitEditTownUnitSelectWindow.UnitData();

		m_toFieldId = to_id;

		// Pushes a back-button layer with CloseWindow on it; CloseWindow or tapButtonTownUnit
		// undoes both steps.
		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate(CloseWindow);

		//native data
		m_OkAction = okAction;
		m_CancelAction = cancelAction;
		
		//拠点数確保
		List<UnitEditFieldData> fList = database.GetFieldDataList();
		// Clamps the town count to the table size, e.g. 14 fields give 10 towns and 3 fields give
		// 3.
		numTowns = (NUM_TOWNS < fList.Count) ? NUM_TOWNS : fList.Count;

		//ユニット数確保
		units = NUM_UNITS;

		for (int i = 0; i < numTowns; i++)
		{
			m_unitData.towns[i].field_id = fList[i].GetFieldId();
			//拠点名取得
			m_unitData.towns[i].name = fList[i].GetFieldName();

			UnitData.Town wk_town = m_unitData.towns[i];
			// Towns with a non-positive field id stay in the table but are skipped here and by the
			// list-building loop below.
			if (wk_town.field_id > 0)
			{
				//拠点名取得( modoki )
				wk_town.name = fList[i].GetFieldName();
				// Without a stored name, the town is named from its map coordinates, e.g. a field
				// id mapping to (12, 5) gives "Town(12,5)".
				if (wk_town.name == string.Empty)
				{
					int lx = ServerUtility.MapFieldId2Lx(wk_town.field_id);
					int ly = ServerUtility.MapFieldId2Ly(wk_town.field_id);
					wk_town.name = "Town(" + lx + "," + ly + ")";
				}

				//ユニットリストカタログ生成
				List<UnitEditUnitData> uList = database.GetUnitList(wk_town.field_id);

				//ユニット数取得
				units = (uList.Count < NUM_UNITS) ? uList.Count : NUM_UNITS;

				//ユニットリスト生成
				for (int j = 0; j < units; j++)
				{
					// Only units whose own field id matches the town are copied. They are packed
					// from slot 0 upward, with numUnits as the write index, so the remaining slots
					// keep deck_idx -1 and makeUnitList skips them.
					if (uList[j].GetFieldId() == wk_town.field_id)
					{
						// Keeps the write index inside the ten-element units array.
						if (wk_town.numUnits < 0 || wk_town.numUnits >= NUM_UNITS)
						{
							continue;
						}
						wk_town.units[wk_town.numUnits].deck_idx = uList[j].GetUnitIndex();
						wk_town.units[wk_town.numUnits].field_id = uList[j].GetFieldId();
						wk_town.units[wk_town.numUnits].sortie_error = uList[j].GetSortieError();

						UnitEditCommanderData cmd = uList[j].GetCommanderData();
						// A unit with no commander data, or no sim commander, keeps commander_id
						// 0, which addUnitList shows greyed out.
						if (cmd != null)
						{
							SIM_Commander temp = cmd.GetSimCommander();
							if (temp != null)
							{
								wk_town.units[wk_town.numUnits].commander_id = temp.c_id;
							}
						}

						++wk_town.numUnits;
					}
				}
			}
		}

		//拠点リスト叩込み
		int shown_index = 0;
		int selected_index = -1;

		int current_field_id = default_select_field_id > -1 ? default_select_field_id : AppGlobal.fieldID;

		// shown_index counts only towns with a positive field id, so list positions can differ
		// from table indices. For example, if table index 1 is skipped, table index 2 appears at
		// list position 1; addBaseList receives both numbers.
		for (int i = 0; i < numTowns; i++)
		{
			UnitData.Town wk_town = m_unitData.towns[i];
			if (wk_town.field_id > 0)
			{
				if (wk_town.field_id == current_field_id)
				{
					selected_index = shown_index;
				}
				addBaseList(wk_town, shown_index, i);
				shown_index++;
			}
		}

		if (selected_index <= -1)
		{
			// 地図画面で選んだ拠点と違うことを一瞬だけ表示してしまうことを防止
			m_scrollListBase.ScrollToItem(1, 0.0f, EZAnimation.EASING_TYPE.Default);
		}
		else
		{
			m_scrollListBase.ScrollToItem(selected_index, 0.0f, EZAnimation.EASING_TYPE.Default);
		}
		//スライドバー調整
		m_BaseSlider.AdjustSlider();

		//ユニットリスト生成:先頭の拠点
		if (m_unitData.towns[0].field_id > 0)
		{
			// selected_index is used only when it lies between 1 and the shown count; otherwise
			// position 0 is chosen, which also covers a match at position 0.
			changeSelectedItem_cb((selected_index > 0) && (selected_index < shown_index) ? selected_index : 0);
			tapSelectedItem();
		}

		// システムフォントフォーマット変更
		MeshRenderer mesh = m_sysFontSprite.GetComponent<MeshRenderer>();
		// Switches the description sprite to the system-font material and fits its UVs to the
		// 512x128 canvas that Awake created.
		m_sysFont.ChangeMaterial(mesh, true);
		SimpleSprite ss = m_sysFontSprite.GetComponent<SimpleSprite>();
		m_sysFont.ChangeSpriteSizeUVs(ss, CANVAS_W, CANVAS_H);

		instantiateBaseWindow(this.transform);
	}
	/// <summary>
	/// Instantiates the shared window prefab under this object, shifted 0.5 along its own z axis,
	/// sized 920x480 with a background plate and no built-in buttons. Its CloseButton is wired to
	/// CloseWindow by method name.
	/// </summary>
	private void instantiateBaseWindow(Transform parentTransform)
	{
		// ベースウィンドウの配置
		UnityEngine.Object obj = ResourceManager.Load("Window/GenericWindow");
		GameObject window_obj = GameObject.Instantiate(obj) as GameObject;
		window_obj.transform.parent = parentTransform;
		window_obj.transform.position = parentTransform.position;
		window_obj.transform.Translate(0f, 0f, 0.5f);

		GenericWindow gw = window_obj.GetComponent<GenericWindow>();
		gw.m_WindowSize = new Vector2(920.0f, 480.0f);
		gw.m_IsBgPlate = true;
		gw.m_ButtonType = GenericWindow.WINDOW_BUTTON_TYPE.WBT_NONE;
		gw.m_Text = string.Empty;

		// ボタン 生成と登録
		{
			UIButton button = window_obj.transform.FindChild("CloseButton").GetComponent<UIButton>();
			button.scriptWithMethodToInvoke = this;
			button.methodToInvoke = "CloseWindow";
		}
	}

	
	/// <summary>
	/// Returns false and leaves the refs untouched until a town is chosen; deckIndex can still be
	/// -1 if a town is chosen but no unit has been tapped.
	/// </summary>
	public bool GetSelectedUnit(ref int deckIndex, ref int fieldId, ref string fieldName)
	{
		if (m_selectedTown != null)
		{
			deckIndex = m_selectedUnitIndex;
			fieldId = m_selectedTown.field_id;
			fieldName = m_selectedTown.name;

			return true;
		}
		return false;
	}

	public bool GetSelectedUnitDeckIndex(ref int deckIndex, ref int fieldId)
	{
		if (m_selectedTown != null)
		{
			deckIndex = m_selectedUnitIndex;
			fieldId = m_selectedTown.field_id;
			return true;
		}
		return false;
	}

	protected void setButtonInvoke(UIButton btn, MonoBehaviour manager)
    {
		btn.scriptWithMethodToInvoke = manager;
	}
	
	/// <summary>
	/// lstIdx is the position in the scroll list and twnIdx the UnitData table index;
	/// changeSelectedItem later passes the item's GetContentsNumber to makeUnitList as a table
	/// index.
	/// </summary>
	protected void addBaseList(UnitData.Town twn, int lstIdx, int twnIdx)
	{
		GameObject item = GameObject.Instantiate(m_baseListItemPrefab) as GameObject;

		UnitEditTownUnitBaseListItem lstItem = item.GetComponentInChildren<UnitEditTownUnitBaseListItem>();
		lstItem.SetStatus(twn.name, lstIdx, twnIdx);

		m_scrollListBase.AddItem(item);
		return;
	}
	
	/// <summary>
	/// Each unit item is numbered deck_idx+1 for display (deck 0 shows as 1) and carries deck_idx
	/// as its contents number, which selectedDelegate reads back.
	/// </summary>
	protected void addUnitList(int index, UnitData.Unit unt)
	{
		GameObject item = GameObject.Instantiate(m_unitListItemPrefab) as GameObject;
		
		UnitEditTownUnitUnitListItem lstItem = item.GetComponentInChildren<UnitEditTownUnitUnitListItem>();

		Color col = Color.white;
		Color disCol = new Color(0.4392157f,0.4392157f,0.4392157f);

		lstItem.ScrollList = m_scrollListUnit;

		bool isDisable = false;

		// Unit is a class, so this overwrite persists in the shared table entry, not just in this
		// item.
		if (unt.field_id == m_toFieldId)
		{
			unt.sortie_error = MLTable.GetString((ushort)3476);
		}

		UIListItemContainer uilc = item.GetComponent<UIListItemContainer>();
		uilc.controlIsEnabled = true;

		string errorText = unt.sortie_error;

		var ngText = uilc.transform.FindChild("UnitSelectListItemUnit").FindChild("NGText").gameObject;
		if (ngText != null)
		{
			var spriteText = ngText.GetComponent<SpriteText>();

			// An empty error shows MLTable string 3474 in white; any other error text shows in
			// red.
			if (errorText == string.Empty)
			{
				spriteText.color = Color.white;
				spriteText.text = MLTable.GetString((ushort)3474);
			}
			else
			{
				spriteText.color = Color.red;
				spriteText.text = errorText;
			}
		}

		if(unt.commander_id <= 0) // ユニット「空」
		{
			// The grey is about 44 percent of white in each channel.
			col = disCol;
		}

		lstItem.SetStatus(unt.deck_idx+1, index, unt.commander_id, unt.deck_idx, col);

		if (isDisable)
		{
			lstItem.SetDisable();
			lstItem.SelectedDelegate = null;

			lstItem.m_toggle.scriptWithMethodToInvoke = null;
			lstItem.m_toggle.methodToInvoke = string.Empty;
			lstItem.m_toggle.collider.enabled = false;
		}
		else
		{
			lstItem.SetToggle(false);
			lstItem.SelectedDelegate = selectedDelegate;
		}

		m_scrollListUnit.AddItem(item);
		return;
	}
	
	/// <summary>
	/// Clears and rebuilds the unit list for one table index; a negative index also clears
	/// m_selectedTown, so GetSelectedUnit returns false. Only slots with deck_idx &gt;= 0 are
	/// listed, numbered consecutively by lstIdx.
	/// </summary>
	protected void makeUnitList(int twnIdx)
	{
		//ユニットリスト削除
		m_scrollListUnit.ClearList(true);

		//拠点未選択状態
		if (twnIdx < 0)
		{
			m_selectedTown = null;
			return;
		}
		
		//選択拠点取得
		m_selectedTown = m_unitData.towns[twnIdx];
		
		//ユニットリスト
		int lstIdx = 0;
		for(var index = 0; index < NUM_UNITS; ++index)
		{
			var unit = m_selectedTown.units[index];

			//確保済み
			if (unit.deck_idx >= 0)
			{
				addUnitList(lstIdx, unit);
				++lstIdx;
			}
		}

		//スライドバー調整
		m_UnitSlider.AdjustSlider();
	}
	
	/// <summary>
	/// True if any slot of the town holds a deck index; always false for a negative index.
	/// </summary>
	protected bool IsUnitExist(int twnIdx)
	{
		if(twnIdx < 0) return false;

		for(int j = 0; j < NUM_UNITS; j++)
		{
            if (m_unitData.towns[twnIdx].units[j].deck_idx >= 0)
			{
				return true;
			}
		}
		return false;
	}

	

	/// <summary>
	/// The order matters. m_base_selected is set first so that freeSelectedItem can un-highlight
	/// the previous item, and it returns early when that item is at the same position.
	/// tapSelectedItem then highlights the new item, and changeSelectedItem rebuilds the unit list.
	/// With -1, both lookups fall back to the item nearest the scroll position.
	/// </summary>
	public void changeSelectedItem_cb( int selected = -1 )
	{
		m_base_selected = selected;
		freeSelectedItem();
		tapSelectedItem();
		changeSelectedItem();
	}
	
	private void changeSelectedItem()
	{
		UnitEditTownUnitBaseListItem lstItem = null;
		IUIObject nearest_item = m_scrollListBase.GetNearestItem();
		// A non-negative position overrides the nearest item; if no item exists there, the
		// position resets to -1 and the method returns without rebuilding.
		if (m_base_selected > -1)
		{
			nearest_item = m_scrollListBase.GetItem(m_base_selected);

			if (nearest_item == null)
			{
				m_base_selected = -1;
			}
		}
		if (nearest_item == null)
		{
			return;
		}

		GameObject obj = nearest_item.transform.FindChild("UnitSelectListItemBase").gameObject;

		if (obj == null)
		{
			return;
		}
		lstItem = obj.gameObject.GetComponentInChildren<UnitEditTownUnitBaseListItem>();

		// Any earlier unit choice is dropped because the unit list is about to be rebuilt.
		m_selectedUnitIndex = -1;

		if(lstItem != null)
		{
			makeUnitList(lstItem.GetContentsNumber());
		}
			
	}

	/// <summary>
	/// Highlights the chosen town item, or the nearest one, and records its position in
	/// m_auto_selected. When m_base_selected is -1, m_auto_selected is set to -1 even though the
	/// nearest item was highlighted.
	/// </summary>
	public void tapSelectedItem()
	{
		IUIObject nearest_item = m_scrollListBase.GetNearestItem();
		if (m_base_selected > -1)
		{
			nearest_item = m_scrollListBase.GetItem(m_base_selected);

			if (nearest_item == null)
			{
				m_base_selected = -1;
			}
		}

		if (nearest_item != null)
		{
			UIListItem item = nearest_item.gameObject.GetComponentInChildren<UIListItem>();
			if (item != null)
			{
				item.selected = true;

				m_auto_selected = m_base_selected;
			}
		}
	}
	
	/// <summary>
	/// Otherwise clears selected on the previously highlighted item; if no active UIListItem is
	/// found and the object is inactive, inactive children are searched as well.
	/// </summary>
	public void freeSelectedItem()
	{
		if (m_auto_selected < 0 || m_auto_selected == m_base_selected)
		{
			return;
		}

		IUIObject item_object = m_scrollListBase.GetItem(m_auto_selected);
		if (item_object != null)
		{
			UIListItem item = item_object.gameObject.GetComponentInChildren<UIListItem>();
			if (item != null)
			{
				item.selected = false;
			}
			else if (item_object.gameObject.activeSelf == false)
			{
				var items = item_object.gameObject.GetComponentsInChildren<UIListItem>(true);
				if (items != null)
				{
					for (int i = 0; i < items.Length; ++i)
					{
						items[i].selected = false;
					}
				}
			}
		}
		m_auto_selected = -1;
	}

	
	void drawDlgt_DESCRIPTION( SimpleSpriteSystemFont sf, Vector2 pos )
	{
		// The incoming position is overwritten, so the description always draws at the canvas's
		// top-left.
		pos.x = 0f;
		pos.y = 0f;
		sf.AddText( pos, MLTable.GetString((ushort)1841), Color.white, FontRenderTexture.EAlign.ALIGN_LEFT_TOP, 20.0f );
	}
	
	Vector2 nextPosDlgt()
	{
		return Vector2.zero;
	}

	/// <summary>
	/// Records the tapped item's deck index and toggles it on. Every other item is toggled off by
	/// comparing contents numbers, then the town position and deck index go to tapButtonTownUnit,
	/// which ends the window.
	/// </summary>
	void selectedDelegate(UnitEditTownUnitUnitListItem item)
	{
		if (item != null)
		{
			m_selectedUnitIndex = item.GetContentsNumber();

			item.SetToggle(true);

			for (int i = 0; i < m_scrollListUnit.Count; ++i)
			{
				IUIObject uobj = m_scrollListUnit.GetItem(i);
				UnitEditTownUnitUnitListItem[] item_array = uobj.gameObject.GetComponentsInChildren<UnitEditTownUnitUnitListItem>(true);
				UnitEditTownUnitUnitListItem temp = item_array[0];
				if (temp != null)
				{
					if (temp.GetContentsNumber() == m_selectedUnitIndex)
					{
						continue;
					}

					temp.SetToggle(false);
				}
			}

			tapButtonTownUnit(m_base_selected, m_selectedUnitIndex);
		}
		else
		{
			m_selectedUnitIndex = -1;
		}
	}

	void Awake()
    {
		// Registers the description text on the 512x128 canvas here so that Start can render it.
		m_textUnit = new TextDataUnit(0, drawDlgt_DESCRIPTION, nextPosDlgt);
		m_sysFont.Create(CANVAS_W, CANVAS_H);
		m_sysFont.AddTextDataUnit(m_textUnit);
	}

	public void Start()
	{
		m_sysFont.Start();
		m_sysFont.DrawText();
	}

	void Update()
	{
	}

	// --------------------------------------------------------
	// ウインドウ　クローズ
	//
	public void CloseWindow()
	{
		// 戻るボタンを押した時のデリゲートを解除
		QuitManager.UnregisterBackDelegate(CloseWindow);
		QuitManager.PopBackDelegate();

		// The cancel callback runs before the window object is destroyed.
		if (m_CancelAction != null)
		{
			m_CancelAction();
		}

		destroyWindow();
	}

	private void destroyWindow()
	{
        // ギミック削除
        GameObject.Destroy(gameObject);
    }

    /// <summary>
    /// Does the same back-button cleanup as CloseWindow but calls the OK callback instead of the
    /// cancel one, and only when both indices are non-negative. The window is destroyed either way.
    /// </summary>
    private void tapButtonTownUnit(int index, int unit)
    {
		QuitManager.UnregisterBackDelegate(CloseWindow);
		QuitManager.PopBackDelegate();

		if (m_OkAction != null && index > -1 && unit > -1)
		{
			m_OkAction(index, unit);
		}

		destroyWindow();
	}

	//拠点ユニットリスト
	protected class UnitData
	{
		/// <summary>
		/// The defaults mark an empty slot: makeUnitList and IsUnitExist treat deck_idx -1 as
		/// unused, and commander_id 0 is shown as an empty unit.
		/// </summary>
		public class Unit
		{
			public int field_id = -1;
			public int deck_idx = -1;
			public string sortie_error = string.Empty;
			public int commander_id;

			public Unit()
			{
			}
		}

		public class Town
		{
			/// <summary>
			/// field_id 0 marks an unused town slot; numUnits is both the count of packed unit
			/// slots and the next write position in SetStatus.
			/// </summary>
			public int field_id = 0;
			public string name = string.Empty;
			public int numUnits = 0;
			public Unit[] units;

			public Town()
			{
			}
		}

		public Town[] towns;

		/// <summary>
		/// Preallocates every town and unit object so that SetStatus can write fields directly.
		/// </summary>
		public UnitData()
		{
			this.towns = new Town[NUM_TOWNS];
			for (var i = 0; i < NUM_TOWNS; ++i)
			{
				this.towns[i] = new Town();
				this.towns[i].units = new Unit[NUM_UNITS];
				for (var j = 0; j < NUM_UNITS; ++j)
				{
					this.towns[i].units[j] = new Unit();
				}
			}
		}
	}
}
