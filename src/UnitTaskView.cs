/*
 * Runs the unit task screen: it requests the task lists from the server, fills four tab labels
 * with their counts, and shows the selected tab's tasks in a scroll list drawn through one shared
 * system-font render manager. Update keeps the step machine: LOAD idles until the response
 * delegate builds the list and sets IDLE or sets ERROR; IDLE refetches when m_ReloadFlag is set or
 * the server reload time reaches zero; ERROR waits for the error dialog's OK, then refetches. Tab
 * taps rebuild the list from the response already held.
 */
using UnityEngine;

public	class	UnitTaskView	:	MonoBehaviour	{
#region CONST
	/// <summary>
	/// Height limit for the shared text; SetList stops adding rows once the accumulated height
	/// reaches it.
	/// </summary>
	public	const	int SYSTEM_FONT_RENDER_SIZE	= 1024;
	

#endregion
#region SERIALIZED
	public	Camera					m_CameraObject	= null;
	public	GameObject				m_ButtonMenuObject	= null;

	public	UIRadioBtn				m_SortieButtonObject = null;
	public	UIRadioBtn				m_ReturnButtonObject = null;
	public	UIRadioBtn				m_ReinforcementButtonObject = null;
	public	UIRadioBtn				m_EnemyButtonObject = null;

	public	SystemFontRenderManager	m_SystemFontManagerObject = null;
	public	GameObject				m_BehaviorListItemPrefab = null;
	public	UIScrollList			m_ScrollList = null;
	public	ArrowSliderScript			m_ArrowSlider = null;

	public	bool					m_ReloadFlag = false;
#endregion
#region MEMBER
	public	enum	SCENE_STEP	: byte {
		START,
		LOAD,
		IDLE,
		END,
		ERROR,
		ERROR_LOAD,
	}

	private	SimUnitTaskView.Response	m_Response = null;
	private	SCENE_STEP				m_Step = SCENE_STEP.START;

	private	enum	TAB_KIND	: byte {
		SORTIE		= 0,
		RETURN,
		REINFORCEMENT,
		ENEMY,

		MAX
	};

	private	TAB_KIND				m_SelectTab = TAB_KIND.SORTIE;

	private	UIRadioBtn[]			m_UpperTabs = null;
	
	private	bool					m_BlackIn = false;

#endregion
#region PROPERTY
	public	SCENE_STEP	UnitTaskViewStep	{
		set	{
			m_Step = value;
		}
	}
#endregion
#region FUNCTION
	
	private	void Awake()
	{
		IndicatorView.Start();
		m_Step = SCENE_STEP.START;
		// The order matches TAB_KIND, so a tab index cast from TAB_KIND picks its button.
		m_UpperTabs = new UIRadioBtn[] { 
			m_SortieButtonObject, 
			m_ReturnButtonObject, 
			m_ReinforcementButtonObject,
			m_EnemyButtonObject
		};

		var seGo = SEManager.GetSEInstance("SE_00_SELECT");
		AudioSource se = null;
		if (seGo) {
			se = seGo.GetComponent<AudioSource>();
		}

		foreach ( var uit in m_UpperTabs ) {
			uit.soundToPlay = se;
		}
		var bottomMenu = GameObject.Find("Bottom Menu");
		if(bottomMenu) {
			bottomMenu.GetComponent<UICommon>().SetButtonDecideSE();
		}
		FadeManager.SetBlack();
	}
	
	private	void Start()
	{
		m_CameraObject.orthographicSize = AppGlobal.GetStandardOrthographicSize();
		Vector3	ButtonMenuPos	= m_ButtonMenuObject.transform.position;
		// Places the button menu at y = -orthographicSize, the lower edge of the view when the
		// camera sits at y 0.
		ButtonMenuPos.y = -m_CameraObject.orthographicSize;
		m_ButtonMenuObject.transform.position = ButtonMenuPos;

		GetTaskFromServer();
	}
	
	private void	GetTaskFromServer()
	{
		IndicatorView.Start();
		m_Step = SCENE_STEP.LOAD;
		
		ServerWebAccessMain.Wakeup();
		ServerWebRequest	webRequest	= SimUnitTaskView.callDelegate( true, UnitTaskView_dlgt );
		ServerWebAccessMain.Request( webRequest );
		
		// Clearing the flag here keeps IDLE from requesting again as soon as this response
		// arrives.
		m_ReloadFlag = false;
	}
	
	private CIResponse	UnitTaskView_dlgt( ServerWebRequest req )
	{
		m_Response	= new SimUnitTaskView.Response();
		m_Response.Parse( req.stReturn );

		// Only res_code 0 builds the list; any other code clears the fade and moves to ERROR.
		if ( (m_Response as SimUnitTaskView.Response).res_code == 0 ) {
			ServerWebAccessMain.ReloadTime = m_Response.m_UnitTask.reload_time;

			StartCoroutine( SetServerData() );
		} else {
			FadeManager.SetClear();
			m_Step = UnitTaskView.SCENE_STEP.ERROR;
		}
		IndicatorView.Stop();
		return m_Response;
	}
	
	private	System.Collections.IEnumerator	SetServerData()
	{
		// Counts are appended only when non-zero, so 3 sortie tasks show the label followed by (3)
		// and none shows the bare label.
		m_SortieButtonObject.Text			= MLTable.GetString(  859) + AddValueString( m_Response.m_UnitTask.sortie_array.Length );
		m_ReturnButtonObject.Text			= MLTable.GetString(  860) + AddValueString( m_Response.m_UnitTask.return_array.Length );
		m_ReinforcementButtonObject.Text	= MLTable.GetString(  913) + AddValueString( m_Response.m_UnitTask.reinforcement_array.Length );
		m_EnemyButtonObject.Text			= MLTable.GetString(  914) + AddValueString( m_Response.m_UnitTask.enemy_array.Length );

		// A first tab requested elsewhere through AppGlobal is used once and reset to -1, and its
		// radio button is switched on to match.
		if ( AppGlobal.UnitTaskViewFirstTabID != -1 ) {
			m_SelectTab							= (TAB_KIND)AppGlobal.UnitTaskViewFirstTabID;
			AppGlobal.UnitTaskViewFirstTabID	= -1;
			m_UpperTabs[(int)m_SelectTab].Value = true;
		}

		switch ( m_SelectTab ) {
			case TAB_KIND.SORTIE:
				SetList( m_Response.m_UnitTask.sortie_array );
				break;

			case TAB_KIND.RETURN:
				SetList( m_Response.m_UnitTask.return_array );
				break;

			case TAB_KIND.REINFORCEMENT:
				SetList( m_Response.m_UnitTask.reinforcement_array );
				break;

			case TAB_KIND.ENEMY:
				SetList( m_Response.m_UnitTask.enemy_array );
				break;
		}
		
		// The fade-in runs only on the first load; later reloads rebuild the list without fading.
		if ( !m_BlackIn ) {
			FadeManager.BlackIn();
			m_BlackIn	= true;
		}
		
		m_Step = SCENE_STEP.IDLE;
		yield break;
	}
	
	private	string	AddValueString( int val )
	{
		return val > 0 ? "(" + val.ToString() + ")" : "";
	}
	
	private void	Update()
	{
		switch ( m_Step ) {
			case SCENE_STEP.START:
			case SCENE_STEP.LOAD:

				break;
			
			case SCENE_STEP.IDLE:
				if ( m_ReloadFlag || ServerWebAccessMain.ReloadTime <= 0 ) {
					GetTaskFromServer();
				}
				break;
			
			case SCENE_STEP.END:
				break;

			case SCENE_STEP.ERROR:
                if (ErrorDialog.GetLastStatus() == ErrorDialog.EndStatus.OK) {
					m_Step = SCENE_STEP.ERROR_LOAD;
				}
				break;
				
			case SCENE_STEP.ERROR_LOAD:
				GetTaskFromServer();
				break;

            default:
                break;
		}
	}
	
	private	void	SetList(SIM_UnitTaskView.Task[] tasklist)
	{
		m_ScrollList.ClearList( true );
		float uv_height = 0f;
		m_SystemFontManagerObject.ClearStringList();
		// Rows are 24 high, so 42 rows reach 1008; the 43rd reaches 1032, is destroyed instead of
		// added, and ends the list.
		foreach ( SIM_UnitTaskView.Task task in tasklist ) {
			GameObject ui = Instantiate( m_BehaviorListItemPrefab ) as GameObject;
			UnitTaskListItemContainer detailItem = ui.GetComponent<UnitTaskListItemContainer>();
			
			uv_height = detailItem.Set( m_SystemFontManagerObject, uv_height, task );
			
			if ( uv_height >= SYSTEM_FONT_RENDER_SIZE ) {
				Destroy( ui );
				break;
			}
			
			m_ScrollList.AddItem( ui );
		}

		// All rows' texts are rendered in one pass after the loop, then the slider is fitted to
		// the new list.
		m_SystemFontManagerObject.RenderString();
		m_ArrowSlider.AdjustSlider();
	}
	
	private	void	PushSortieTab()
	{
		// Tapping the active tab does nothing, so the list is not rebuilt.
		if ( m_SelectTab == TAB_KIND.SORTIE ) {
			return;
		}

		m_SelectTab = TAB_KIND.SORTIE;
		
		SetList( m_Response.m_UnitTask.sortie_array );
	}

	private	void	PushReturnTab()
	{
		if ( m_SelectTab == TAB_KIND.RETURN ) {
			return;
		}

		m_SelectTab = TAB_KIND.RETURN;

		SetList( m_Response.m_UnitTask.return_array );
	}
	
	private	void	PushReinforcementTab()
	{
		if ( m_SelectTab == TAB_KIND.REINFORCEMENT ) {
			return;
		}

		m_SelectTab = TAB_KIND.REINFORCEMENT;
		
		SetList( m_Response.m_UnitTask.reinforcement_array );
	}
	
	private	void	PushEnemyTab()
	{
		if ( m_SelectTab == TAB_KIND.ENEMY ) {
			return;
		}

		m_SelectTab = TAB_KIND.ENEMY;

		SetList( m_Response.m_UnitTask.enemy_array );
	}
#endregion
}
