using UnityEngine;
using System;

public class UnitSelectWindow : MonoBehaviour 
{

	/// <summary>
	/// Holds a fixed 10 by 10 grid of town slots and unit slots, all allocated up front so that
	/// SetStatus can fill them by index. A town slot whose field_id is 0 is empty, and a unit slot
	/// whose deck_idx is -1 is empty.
	/// </summary>
	protected class UnitData
	{

		public Town[] towns;


		public UnitData()
		{
			this.towns = new Town[10];
			for (int i=0;i<10; i++) {
				this.towns[i] = new Town ();
				this.towns[i].units = new Unit[10];
				for (int j=0;j<10; j++) {
					this.towns[i].units[j] = new Unit ();
				}
			}
		}



		public class Town
		{
			public int field_id;
			public string name = string.Empty;
			public int numUnits;
			public Unit[] units;
		}

		public class Unit
		{
			/// <summary>
			/// A deck_idx of -1 marks an unused slot, and makeUnitList and IsUnitExist skip such
			/// slots. The field_id is compared against m_toFieldId in addUnitList.
			/// </summary>
			public int deck_idx = -1;
			public int commander_id;
			public bool sortie_enable;
			public int disable_reason;
			public int field_id = -1;
		}
	}

	private const int NUM_TOWNS = 10;
	private const int NUM_UNITS = 10;

	private const int CANVAS_W = 512;
	private const int CANVAS_H = 128;

	public ShopUIScrollList m_scrollListBase;
	public UIScrollList m_scrollListUnit;
	public GameObject m_baseListItemPrefab;
	public GameObject m_baseListItemPrefab2;
	public GameObject m_unitListItemPrefab;
	public GameObject m_unitListItemPrefab2;
	public UIButton m_okButton;
	public UIButton m_cancelButton;
	public UIButton m_cfmButton;
	public ArrowSliderScript m_BaseSlider;
	public ArrowSliderScript m_UnitSlider;
	/// <summary>
	/// This is the list position of the town that was asked for. A value of -1 means
	/// changeSelectedItem and tapSelectedItem fall back to the list's nearest item.
	/// </summary>
	public int m_base_selected=-1;
	/// <summary>
	/// This is the list position that tapSelectedItem last highlighted, kept so that
	/// freeSelectedItem can clear that highlight when the selection moves.
	/// </summary>
	public int m_auto_selected=-1;
	public SharedSystemFontScript m_sysFont;
	public GameObject m_sysFontSprite;
	public GameObject m_ttrlUnitArrow;
	public GameObject m_ttrlOkArrow;
	public GameObject m_window;

	protected UnitData m_unitData;
	protected UnitData.Town m_selectedTown;
	/// <summary>
	/// A value of -1 means no unit is chosen. Update reads this every frame to enable or disable
	/// the OK button.
	/// </summary>
	protected int m_selectedDeckIndex=-1;
	/// <summary>
	/// Any unit stationed at this field is forced to be disabled in addUnitList.
	/// </summary>
	protected int m_toFieldId=-1;
	protected TextDataUnit m_textUnit;

	protected bool m_isShow = false;
	protected bool m_isTutorial = false;




	/// <summary>
	/// Clears the unit choice so the OK button starts disabled. The lists themselves are built by
	/// SetStatus, not here.
	/// </summary>
	public void Show()
	{
		this.gameObject.SetActive(true);
		m_window.SetActive(true);
		m_selectedDeckIndex = -1;
		m_isShow = true;

	}

	/// <summary>
	/// ClearList(true) destroys the instantiated rows before the window is deactivated and unused
	/// assets are unloaded.
	/// </summary>
	public void Hide()
	{
		m_scrollListBase.ClearList(true);
		m_scrollListUnit.ClearList (true);
		this.gameObject.SetActive(false);
		Resources.UnloadUnusedAssets();
		m_isShow = false;

	}

	public bool IsShow()
	{
		return m_isShow;
	}

	/// <summary>
	/// Rebuilds all data, the town list and the first unit list, then sets up the tutorial arrows
	/// and the font sprite.
	/// </summary>
	public void SetStatus(SIM_MonsterViewMini.Unit[] src, SIM_OtherCityTask[] towntask, int to_id = -1, bool isTutorial = false)
	{
		this.m_unitData = new UnitData();

   		m_toFieldId = to_id;
		// Town slots fill in order, so a town that matches a sortie always comes before the first
		// empty slot. For example, sorties at fields 5, 7 and 5 give towns[0] with field 5 and two
		// units, and towns[1] with field 7 and one unit. A sortie at an eleventh distinct field is
		// dropped.
		for (int i=0;i<src.Length; i++) {
			var sortie = src[i];
			for (int j=0;j<NUM_TOWNS; j++) {
				var town = this.m_unitData.towns[j];
				if(town.field_id == 0){ 
					town.field_id = sortie.field_id;
					for(int k=0; k<towntask.Length; k++){
						var task = towntask[k];
						if(task.field_id == town.field_id){
							town.name  = task.name;
							break;
						}
					}
					// When no task matches the field, the name is built from the field's map
					// coordinates instead.
					if(town.name == string.Empty){
						int lx = ServerUtility.MapFieldId2Lx(town.field_id);
						int ly = ServerUtility.MapFieldId2Ly(town.field_id);
						town.name  = "Town(" + lx + "," + ly + ")";
					}
					town.units[town.numUnits].deck_idx = sortie.deck_idx;
					town.units[town.numUnits].commander_id = sortie.commander_id;
					// A sortie_code of 0 means the unit can sortie. The raw code is kept so that
					// addUnitList can pick a message for it.
					town.units[town.numUnits].sortie_enable = (sortie.sortie_code == 0);
					town.units[town.numUnits].disable_reason = sortie.sortie_code;
					town.units[town.numUnits].field_id = sortie.field_id;
					++town.numUnits;
					break;
				}else if(town.field_id == sortie.field_id){
					// A town that already has NUM_UNITS units drops any further sorties for it.
					if(town.numUnits >= NUM_UNITS)
						break;
					town.units[town.numUnits].deck_idx = sortie.deck_idx;
					town.units[town.numUnits].commander_id = sortie.commander_id;
					town.units[town.numUnits].sortie_enable = (sortie.sortie_code == 0);
					town.units[town.numUnits].disable_reason = sortie.sortie_code;
					town.units[town.numUnits].field_id = sortie.field_id;
					++town.numUnits;
					break;
				}
			}
		}

		int numTowns = 0;
		int selectedId = -1;
		int areaId = AppGlobal.fieldID;
		// Only filled slots that hold a unit are listed. The list position numTowns and the slot
		// index i are both passed to the row. selectedId ends up as the list position of the town
		// at AppGlobal.fieldID, if one exists.
		for (int i=0;i<NUM_TOWNS; i++) {
			var town = this.m_unitData.towns[i];
			if (town.field_id > 0 && IsUnitExist (i)) {
				if(town.field_id == areaId)
					selectedId = numTowns;
				addBaseList(town, numTowns, i);
				++numTowns;
			}
		}

		if (selectedId <= -1) {
			m_scrollListBase.ScrollToItem(1, 0f, EZAnimation.EASING_TYPE.NONE);
		} else {
			m_scrollListBase.ScrollToItem(selectedId, 0f, EZAnimation.EASING_TYPE.NONE);
		}

		m_BaseSlider.AdjustSlider();
		// Selection and the unit list are set up only when at least one town was filled.
		if (m_unitData.towns [0].field_id > 0) {
			changeSelectedItem_cb (selectedId > 0 && selectedId < numTowns ? selectedId : 0);
			tapSelectedItem ();
		}

		m_isTutorial = isTutorial;
		m_ttrlUnitArrow.SetActive(m_isTutorial);
		m_ttrlOkArrow.SetActive(false);

		// Points the font sprite at the system font material and sizes its UVs to the same canvas
		// created in Awake.
		MeshRenderer mr = m_sysFontSprite.GetComponent<MeshRenderer>();
		m_sysFont.ChangeMaterial(mr, true);

		SimpleSprite ss = m_sysFontSprite.GetComponent<SimpleSprite>();
		m_sysFont.ChangeSpriteSizeUVs(ss, CANVAS_W, CANVAS_H);
	}

	
	
	/// <summary>
	/// Returns true whenever a town is selected, even if no unit is chosen, in which case deckIndex
	/// is -1.
	/// </summary>
	public bool GetSelectedUnit(ref int deckIndex , ref int fieldId ,ref string fieldName){
		if (null != m_selectedTown) {
			deckIndex = m_selectedDeckIndex;
			fieldId = m_selectedTown.field_id;
			fieldName = m_selectedTown.name;
			return true;
		}
		return false;
	}

	public bool GetSelectedUnitDeckIndex(ref int deckIndex ,ref int fieldId){
		if (null != m_selectedTown) {
			deckIndex = m_selectedDeckIndex;
			fieldId = m_selectedTown.field_id;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Makes the OK, cancel and confirm buttons invoke their handlers on the given manager.
	/// </summary>
	public void SetupInstance(MonoBehaviour manager){
		setButtonInvoke (m_okButton, manager);
		setButtonInvoke (m_cancelButton, manager);
		setButtonInvoke (m_cfmButton, manager);

	}


	protected void setButtonInvoke(UIButton btn, MonoBehaviour manager){
		btn.scriptWithMethodToInvoke = manager;
	}

	protected void addBaseList(UnitData.Town twn, int lstIdx, int twnIdx){
		GameObject obj = UnityEngine.Object.Instantiate(m_baseListItemPrefab2) as GameObject;
		UnitSelectBaseListItem item2 = obj.GetComponentInChildren<UnitSelectBaseListItem>();
		item2.SetStatus (twn.name, lstIdx, twnIdx);
		m_scrollListBase.AddItem(obj);

	}

	
	/// <summary>
	/// Builds one unit row. The row is disabled when the unit cannot sortie or sits at m_toFieldId.
	/// In the second case disable_reason is overwritten with 101910 on the shared unit object, so
	/// the change persists when the list is rebuilt.
	/// </summary>
	protected void addUnitList(int index , UnitData.Unit unt){
		GameObject obj = UnityEngine.Object.Instantiate(m_unitListItemPrefab2) as GameObject;
		UnitSelectUnitListItem item2 = obj.GetComponentInChildren<UnitSelectUnitListItem>();
		Color fontColor = Color.white;
		Color fontColor2 = new Color(0.4392157f, 0.4392157f, 0.4392157f);
		item2.ScrollList = m_scrollListUnit;
		bool isDisable = false;
		if (unt.field_id == m_toFieldId) {
			unt.disable_reason = 101910;
		}
		if (!unt.sortie_enable || unt.disable_reason == 101910) {
			UIListItemContainer listItemContainer = obj.GetComponent<UIListItemContainer>();
			listItemContainer.controlIsEnabled = false;
			if(unt.disable_reason != 0){
				string st = MLTable.GetString((ushort)3472);
				// Codes 1 through 9 and 101910 each have their own string, and any other nonzero
				// code uses the default string.
				switch(unt.disable_reason){
				case 1:
					st = MLTable.GetString((ushort)3463);
					break;
				case 2:
					st = MLTable.GetString((ushort)3464);
					break;
				case 3:
					st = MLTable.GetString((ushort)3465);
					break;
				case 4:
					st = MLTable.GetString((ushort)3466);
					break;
				case 5:
					st = MLTable.GetString((ushort)3467);
					break;
				case 6:
					st = MLTable.GetString((ushort)3468);
					break;
				case 7:
					st = MLTable.GetString((ushort)3469);
					break;
				case 8:
					st = MLTable.GetString((ushort)3470);
					break;
				case 9:
					st = MLTable.GetString((ushort)3471);
					break;
				case 101910:
					st = MLTable.GetString((ushort)3476);
					break;
				default:
					st = MLTable.GetString((ushort)3472);
					break;
				}
				GameObject gbText = listItemContainer.transform.FindChild("UnitSelectListItemUnit").FindChild("NGText").gameObject;
				if(gbText != null){
					SpriteText sp = gbText.GetComponent<SpriteText>();
					sp.color = UnityEngine.Color.red;
					sp.text = st;
				}
			}
			fontColor = fontColor2;
			isDisable = true;
		}
		item2.SetStatus (unt.deck_idx + 1 , index, unt.commander_id , unt.deck_idx , fontColor);

		// For a disabled row, the delegate, the toggle handler and the collider are all removed so
		// that taps on it do nothing. Enabled rows start untoggled and report taps to
		// selectedDelegate.
		if(isDisable){
			item2.SetDisable();
			item2.SelectedDelegate = null;
			item2.m_toggle.scriptWithMethodToInvoke = null;
			item2.m_toggle.methodToInvoke = string.Empty;
			item2.m_toggle.collider.enabled = false;
		}else{
			item2.SetToggle(false);
			item2.SelectedDelegate = new Action<UnitSelectUnitListItem>(selectedDelegate);
		}
		m_scrollListUnit.AddItem(obj);
	}

	
	/// <summary>
	/// Replaces the unit rows with the units of one town slot. A negative index clears the selected
	/// town, which makes GetSelectedUnit return false.
	/// </summary>
	protected void makeUnitList(int twnIdx){
		m_scrollListUnit.ClearList (true);
		if (twnIdx < 0) {
			m_selectedTown = null;
			return;
		}

		m_selectedTown = this.m_unitData.towns[twnIdx];
		int numUnits = 0;
		for (int i=0; i<NUM_UNITS; i++) {
			var unit = m_selectedTown.units[i];
			if(unit.deck_idx >= 0){
				addUnitList (numUnits, unit);
				++numUnits;
			}
		}
		m_UnitSlider.AdjustSlider ();

	}
	
	/// <summary>
	/// Returns true if the town slot has at least one used unit slot. A negative index returns
	/// false.
	/// </summary>
	protected bool IsUnitExist(int twnIdx){
		if (twnIdx < 0) {
				return false;
		}

		for (int i=0; i<NUM_UNITS; i++) {
			if(this.m_unitData.towns[twnIdx].units[i].deck_idx >= 0) return true;
		}
		return false;
	}

	/// <summary>
	/// The order of calls matters: first record the request, then clear the previous highlight
	/// (which compares against the new index), then highlight the new item, then rebuild the unit
	/// list.
	/// </summary>
	public void changeSelectedItem_cb(int selected=-1){
		m_base_selected = selected;
		freeSelectedItem ();
		tapSelectedItem ();
		changeSelectedItem ();
	}

	/// <summary>
	/// Uses the requested list position if it exists; otherwise it resets the request to -1 and
	/// does nothing. Any earlier unit choice is dropped before the rebuild.
	/// </summary>
	private void changeSelectedItem()
	{
		IUIObject item = m_scrollListBase.GetNearestItem();
		if(m_base_selected > -1){
			item = m_scrollListBase.GetItem(m_base_selected);
			if(item == null){
				m_base_selected = -1;
			}
		}
		if(item == null) 
			return;
		
		GameObject obj = item.transform.FindChild("UnitSelectListItemBase").gameObject;
		if(obj == null)
			return;
		var listItem = obj.gameObject.GetComponentInChildren<UnitSelectBaseListItem>();
		m_selectedDeckIndex = -1;
		if (listItem != null) {
			makeUnitList (listItem.GetContentsNumber());
		}
	}
	
	public void tapSelectedItem()
	{
		// Resolves the item the same way as changeSelectedItem. When m_base_selected is -1,
		// m_auto_selected stays -1, so freeSelectedItem has nothing to clear later.
		IUIObject item = m_scrollListBase.GetNearestItem();
		if(m_base_selected > -1){
			item = m_scrollListBase.GetItem(m_base_selected);
			if(item == null){
				m_base_selected = -1;
			}
		}
		UIListItem uii = item.gameObject.GetComponentInChildren<UIListItem> ();
		if (uii != null) {
			uii.selected = true;
			m_auto_selected = m_base_selected;
		}
	}

	public void freeSelectedItem()
	{
		// Returns early when nothing was highlighted or when the same item is being selected
		// again. For an inactive item, the search also covers inactive children.
		if (m_auto_selected < 0 || m_auto_selected == m_base_selected)
			return;
		var item = m_scrollListBase.GetItem (m_auto_selected);
		if (item != null) {
			UIListItem uii = item.gameObject.GetComponentInChildren<UIListItem> ();
			if(uii != null){
				uii.selected = false;
			}else if(!item.gameObject.activeSelf){
				UIListItem[] uiis = item.gameObject.GetComponentsInChildren<UIListItem> (true);
				if(uiis != null){
					for(int i=0;i<uiis.Length; ++ i){
						uiis[i].selected = false;
					}
				}
			}
		}
		m_auto_selected = -1;
	}



	

	/// <summary>
	/// The given position is ignored, so the description string is always drawn at the canvas
	/// origin, aligned left-top at size 20.
	/// </summary>
	private void drawDlgt_DESCRIPTION ( SimpleSpriteSystemFont sf , Vector2 pos )
	{
		pos.x = (float)0;
		pos.y = (float)0;
		sf.AddText ( pos , MLTable.GetString((ushort)1841) , Color.white, FontRenderTexture.EAlign.ALIGN_LEFT_TOP, 20f);
	}
	
	private Vector2 nextPosDlgt ()
	{
		return Vector2.zero;
	}

	/// <summary>
	/// Stores the row's contents number as the chosen deck index and toggles that row on. It then
	/// toggles off every other row whose number differs, reading the first UnitSelectUnitListItem
	/// under each row.
	/// </summary>
	void selectedDelegate(UnitSelectUnitListItem item){
		if (item != null) {
			m_selectedDeckIndex = item.GetContentsNumber();
			
			item.SetToggle(true);
			for (int i=0; i<m_scrollListUnit.Count; i++) {
				var unit = m_scrollListUnit.GetItem(i);
				var selItm = unit.gameObject.GetComponentsInChildren<UnitSelectUnitListItem>(true);
				UnitSelectUnitListItem listitem = selItm[0];
				if (listitem != null) {
					if(listitem.GetContentsNumber() == m_selectedDeckIndex){
						continue;
					}
					listitem.SetToggle(false);
				}
			}
		} else {
			m_selectedDeckIndex = -1;
		}
	}
	
	
	/// <summary>
	/// Creates the 512 by 128 font canvas and registers the description text before Start draws it.
	/// OK starts disabled until a unit is chosen.
	/// </summary>
	private void Awake()
	{
		m_textUnit = new TextDataUnit(0, this.drawDlgt_DESCRIPTION, nextPosDlgt );
		m_sysFont.Create(CANVAS_W, CANVAS_H);
		m_sysFont.AddTextDataUnit(m_textUnit);
		m_okButton.controlIsEnabled = false;
	}

	
	public void Start()
	{
		m_sysFont.Start();
		m_sysFont.DrawText();
	}

	
	/// <summary>
	/// Keeps the OK button in step with m_selectedDeckIndex. In the tutorial, once OK becomes
	/// enabled, the arrow moves from the unit list to the OK button.
	/// </summary>
	private void Update()
	{
		switch(m_okButton.controlState){
		case UIButton.CONTROL_STATE.NORMAL:
			if (m_selectedDeckIndex < 0) {
				m_okButton.SetControlState(UIButton.CONTROL_STATE.DISABLED);
			}
			break;
		case UIButton.CONTROL_STATE.DISABLED:
			if (m_selectedDeckIndex >= 0) {
				m_okButton.SetControlState(UIButton.CONTROL_STATE.NORMAL);
				if(m_isTutorial){
					m_ttrlUnitArrow.SetActive(false);
					m_ttrlOkArrow.SetActive(true);
				}
			}
			break;
		}

	}
	

}
