/*
 * Sets up the right-side menu for each scene and tracks its info tabs. Start shows the tabs and
 * buttons that suit the FieldMapDetail, Map or City scene. PushTab records the first selected tab
 * and ties the back key to it, and PushTimeButton keeps the City sub mode in step with whether a
 * panel is open. SetJumpMode closes the tabs and may flip the minimap switch, and DoneJumpMode
 * flips it back when told to.
 */
using UnityEngine;

/// <summary>
/// 右メニュー
/// </summary>
public class UIMenuR : MonoBehaviour
{
    /// <summary>
    /// The values index UIMenuR_FieldMapDetail.m_Button. DETAIL and BUILD share value 1, so both
    /// name the same button.
    /// </summary>
    public enum FIELD_MAP_DETAIL_BUTTON : byte
    {
		SORTIE = 0,
		DETAIL = 1,
		BUILD = 1,
		OPERATE = 2,
		DESTROY = 3,
        RETURN = 4,
        MAX,
    }

	public UIPanelManager	m_PanelManager;
	public UIPanelTab m_BaseListTab;
	public UIInfoBaseListProxy m_BaseListScript;
	public UIPanelTab m_TimeFacilityTab;
	public UIInfoTimeFacility m_TimeFacilityScript;
	public UIPanelTab m_TimeMonsterTab;
	public UIInfoTimeMonster m_TimeMonsterScript;
    public UIPanelTab m_MovePointTab;

	public UIButton m_BuildButton;
    public UIButton m_MoveModeButton;

	public UIButton	m_PowerButton;
	public UIStateToggleBtn	m_MiniMapSw;

	private GameObject m_FieldMapDetailObject	= null;

	public GameObject FieldMapDetailObject {
		get {
			return m_FieldMapDetailObject;
		}
	}

	private void Start ()
	{
		if( SceneManager.GetCurrentSceneName() == "FieldMapDetail" ) {
			m_FieldMapDetailObject = Instantiate( ResourceManager.Load("SIM/UI/MenuR_FieldMapDetail") ) as GameObject;
			// The position is read before parenting and written back after, so the prefab keeps
			// its own local offset under this transform.
			Vector3 pos = m_FieldMapDetailObject.transform.localPosition;

			m_FieldMapDetailObject.transform.parent = transform;
			m_FieldMapDetailObject.transform.localPosition = pos;

		} else if( SceneManager.GetCurrentSceneName() == "Map" ) {
			m_BaseListTab.Hide(false);
			m_MovePointTab.Hide(false);
			m_TimeMonsterTab.Hide(false);
			m_MiniMapSw.Hide(false);

			m_PowerButton.Hide(false);
			m_PowerButton.Hide(true);

			// The switch goes to state 1 when the saved simple-map setting is 0, and to 0
			// otherwise. PushMinimapButton requests the simple map when the state is 0.
			m_MiniMapSw.SetToggleState( (ServerComWork.UserPrefs.GetDispSimpleMap() == 0) ? 1 : 0 );
			m_MiniMapSw.soundToPlay = SEManager.GetSEInstance("SE_00_SELECT").GetComponent<AudioSource>();

		} else {	// City
			m_BaseListTab.Hide(false);
			m_TimeFacilityTab.Hide(false);
			m_TimeMonsterTab.Hide(false);
			m_BuildButton.Hide(false);
			m_MoveModeButton.Hide(false);
		}
	}

	private void Update ()
	{
		if( m_PanelManager.CurrentPanel != null ) {
			// Marks SimUI as controlled on every frame that a panel is open.
			SimUI.SetControlled( true );
		}
	}

	/// <summary>
	/// This flag guards registration, so OnBack is added to QuitManager at most once and removed
	/// only if it was added.
	/// </summary>
	protected  bool		m_RegisterdBackKey = false;
	protected UIPanelTab m_ActiveTab;

	private  void  RegisterBackKeyDlgt() {
		if( m_RegisterdBackKey ) return;
		m_RegisterdBackKey = true;
		QuitManager.RegisterBackDelegate( OnBack );
	}

	protected  void  UnregisterBackKeyDlgt() {
		if( !m_RegisterdBackKey ) return;
		m_RegisterdBackKey = false;
		QuitManager.UnregisterBackDelegate( OnBack );
	}

	public void PushTab()
	{
		m_ActiveTab = null;
		// Checks the tabs in a fixed order and keeps the first one that is selected.
		if( m_BaseListTab.Value ) {
			m_ActiveTab = m_BaseListTab;
		} else if( m_TimeFacilityTab.Value ) {
			m_ActiveTab = m_TimeFacilityTab;
		} else if( m_TimeMonsterTab.Value ) {
			m_ActiveTab = m_TimeMonsterTab;
		} else if( m_MovePointTab.Value ) {
			m_ActiveTab = m_MovePointTab;
		}

		if( m_ActiveTab != null ) {
			RegisterBackKeyDlgt();
		}
		else {
			UnregisterBackKeyDlgt();
		}


		City city = (City)FindObjectOfType( typeof(City) );
		// When no panel is open and the City is still in the info-time sub mode, the City returns
		// to normal.
		if(city && m_PanelManager.CurrentPanel == null && city.SubMode == City.EXEC_SUB_MODE.ESM_INFO_TIME) {
			city.SetSubMode( City.EXEC_SUB_MODE.ESM_NORMAL );
		}
	}

	private  void  OnBack()
	{
		// A back press deselects the tab it was registered for and then unregisters, so each
		// opened tab handles only one press.
		if( m_ActiveTab != null ) {
			m_ActiveTab.Value = false;
			m_ActiveTab = null;
		}

		UnregisterBackKeyDlgt();
	}

	private  void  OnDestroy()
	{
		// Ensures QuitManager no longer holds OnBack once this menu is destroyed.
		UnregisterBackKeyDlgt();
	}

	public void PushTimeButton()
	{
		PushTab();

		City city = (City)FindObjectOfType( typeof(City) );
		if(city) {
			// No open panel means normal mode. An open panel puts the City in the info-time sub
			// mode.
			if(m_PanelManager.CurrentPanel == null) {
				city.SetSubMode( City.EXEC_SUB_MODE.ESM_NORMAL );
			} else {
				city.SetSubMode( City.EXEC_SUB_MODE.ESM_INFO_TIME );
			}
		}
	}

	public void DismissPanels()
	{
		if(m_BaseListTab.Value) {
			m_BaseListTab.Value = false;
		}
		if(m_TimeFacilityTab.Value) {
			m_TimeFacilityTab.Value = false;
		}
		if(m_TimeMonsterTab.Value) {
			m_TimeMonsterTab.Value = false;
		}
		if(m_MovePointTab.Value) {
			m_MovePointTab.Value = false;
		}
	}

	public void PushBackButton()
	{
		// Requires an object named FieldMapDetail. The null check below covers only a missing
		// component on it.
		FieldMapDetail field_map_detail = GameObject.Find("FieldMapDetail").GetComponentInChildren<FieldMapDetail>();

		// マップ画面に戻る
		if( field_map_detail != null ) {
			field_map_detail.ReturnMap();
		}
	}

	public void PushOperateButton()
	{
		FieldMapDetail field_map_detail = GameObject.Find("FieldMapDetail").GetComponentInChildren<FieldMapDetail>();

		// 駐留部隊編成
		if( field_map_detail != null ) {
			field_map_detail.GotoCity();
		}
	}

	public void PushMinimapButton()
	{
	    GameObject obj = GameObject.Find( "WorldControl" );
	    WorldCameraControl cmr = obj.GetComponent<WorldCameraControl>();
		// State 0 requests the simple map and state 1 the full one.
		cmr.RequestSimpleMap( m_MiniMapSw.StateNum == 0 );
	}

	/// <summary>
	/// Closes every open tab. If the minimap switch is at 1, it flips the switch, applies the
	/// change and returns true for the caller to pass to DoneJumpMode.
	/// </summary>
	public bool SetJumpMode()
	{
		if(m_BaseListTab != null && m_BaseListTab.Value) {
			m_BaseListTab.Value = false;
		}
		if(m_TimeFacilityTab != null && m_TimeFacilityTab.Value) {
			m_TimeFacilityTab.Value = false;
		}
		if(m_TimeMonsterTab != null && m_TimeMonsterTab.Value) {
			m_TimeMonsterTab.Value = false;
		}
		if(m_MovePointTab != null && m_MovePointTab.Value) {
			m_MovePointTab.Value = false;
		}

		if(m_MiniMapSw != null && m_MiniMapSw.StateNum == 1) {
			m_MiniMapSw.ToggleState();
			PushMinimapButton();
			return true;
		}
		return false;
	}

	public void DoneJumpMode(bool restore)
	{
		// Only a true restore flips the switch again and reapplies it, undoing what SetJumpMode
		// changed.
		if(! restore) { return; }

		if(m_MiniMapSw != null) {
			m_MiniMapSw.ToggleState();
			PushMinimapButton();
		}
	}

}
