/*
 * Builds the scrolling panel that lists monster creation, sortie and return tasks, each with a
 * live countdown. Outside code assigns the static task arrays. OnEnable then lays out the rows
 * through SetCityTask or SetMapTask. Those methods size each text array to match its task array
 * before the Add methods store one SpriteText per row at the same index. Update rewrites each
 * stored text every frame from the task's tm. The Clear methods null the arrays and empty the
 * scroll list, so nothing refreshes until the next layout.
 */
using UnityEngine;

/// <summary>
/// モンスター生成/出撃/帰投待ち時間 UI
/// </summary>
public class UIInfoTimeMonster : UIInfoRoot
{
	public GameObject m_MonsterPrefab;
	public GameObject m_SallyButtonPrefab;
	public GameObject m_ReturnButtonPrefab;
	public GameObject m_SallyNumberTextPrefab;
	public GameObject m_Sally;
	public GameObject m_Return;
	public ArrowSliderScript m_ArrowSliderObject;
	public GameObject m_TimeTab;

	public SystemFontRenderManager	m_TextManagerObject;
	/// <summary>
	/// Vertical offset handed to each monster name rendered through m_TextManagerObject. Each
	/// layout resets it to 0, and each name raises it by 25.
	/// </summary>
	private float	m_OffsetRenderV = 0.0f;

	private SimUI m_SimUI = null;
	private GameObject	m_Window = null;

	/// <summary>
	/// These are static, so the task lists, their time texts and the counters are shared by every
	/// instance and outlive any single one.
	/// </summary>
	public static SIM_CityTaskCreate[]	m_TaskCreate = null;
	public static SIM_CityTaskSortie[]	m_TaskSortie = null;
	public static SIM_CityTaskReturn[]	m_TaskReturn = null;

	public static SpriteText[] m_TaskCreateTimeText = null;
	public static SpriteText[] m_TaskSortieTimeText = null;
	public static SpriteText[] m_TaskReturnTimeText = null;

	/// <summary>
	/// Map-screen figures for the waiting lines. m_TaskSortieCount and m_TaskSortieUnit fill the
	/// dispatch line, and m_TaskReturnUnit fills the return line. A zero count or zero return unit
	/// hides its line.
	/// </summary>
	public static int m_TaskSortieCount = 0;
	public static int m_TaskSortieUnit = 0;
	public static int m_TaskReturnUnit = 0;

	private void Awake()
	{
		// Clears every task list and the scroll list when the component loads.
		ClearTaskAll();
	}

	private void Start()
	{
		// The SimUI component's Common is set as the handler target of the sortie and return
		// header buttons.
		m_SimUI = GameObject.Find("SimUI").GetComponent<SimUI>();
	}

	/// <summary>
	/// Redraws every remaining time each frame, skipping a list whose text array is null. A text
	/// array shorter than its task array would fail here.
	/// </summary>
	private void Update()
	{
		if( m_TaskCreate != null && m_TaskCreateTimeText != null ) {
			for( int i = 0; i < m_TaskCreate.Length; i++ ) {
				m_TaskCreateTimeText[i].Text = ServerWebAccessMain.GetStringFromSecond( ServerWebAccessMain.GetSecondsRemaining( m_TaskCreate[i].tm ) );
			}
		}
		if( m_TaskSortie != null && m_TaskSortieTimeText != null ) {
			for( int i = 0; i < m_TaskSortie.Length; i++ ) {
				m_TaskSortieTimeText[i].Text = ServerWebAccessMain.GetStringFromSecond( ServerWebAccessMain.GetSecondsRemaining( m_TaskSortie[i].tm ) );
			}
		}
		if( m_TaskReturn != null && m_TaskReturnTimeText != null ) {
			for( int i = 0; i < m_TaskReturn.Length; i++ ) {
				m_TaskReturnTimeText[i].Text = ServerWebAccessMain.GetStringFromSecond( ServerWebAccessMain.GetSecondsRemaining( m_TaskReturn[i].tm ) );
			}
		}
	}

	public void OnEnable()
	{
		// Unity calls OnEnable before Start on first activation, so m_SimUI is still null then and
		// the layout is skipped. Later enables find it set.
		if( m_SimUI == null ) {
			return;
		}
		// Removes the rows of any earlier layout. The window frame created below is kept across
		// enables.
		m_ScrollList.ClearList(true);
		if( m_Window == null ) {
			// The frame is created once and reused, sized 520x576 around the list.
			m_Window = Instantiate( ResourceManager.Load( "Window/Window04" ) ) as GameObject;
			m_Window.GetComponent<NinePartsWindow>().m_WindowSize = new Vector2( 520.0f, 576.0f );
			m_Window.transform.parent = gameObject.transform;
			m_Window.transform.localPosition = Vector3.zero;
		}
		// Only the City scene lists monster creation. Other scenes show sorties and returns with
		// the waiting counts.
		if( SceneManager.GetCurrentSceneName() == "City" ) {
			// 都市のとき
			SetCityTask();
		} else {
			// マップ画面
			SetMapTask();
		}
	}

	private void OnDisable()
	{
		m_TextManagerObject.DestroyTextArea();
	}

	public void SetCityTask()
	{
		m_OffsetRenderV = 0;
		m_TextManagerObject.ClearStringList();
		// Each text array takes its task array's length so the Add methods can store row i's time
		// text at index i. A null task array leaves its text array as it was.
		if( m_TaskCreate != null ) m_TaskCreateTimeText = new SpriteText[m_TaskCreate.Length];
		if( m_TaskSortie != null ) m_TaskSortieTimeText = new SpriteText[m_TaskSortie.Length];
		if( m_TaskReturn != null ) m_TaskReturnTimeText = new SpriteText[m_TaskReturn.Length];

		AddCreateMonsterData( m_TaskCreate );
		AddSortieAndReturnData( m_TaskSortie, m_TaskReturn );
		// Adds 32 of trailing space below the last row.
		AddLineSpace( 32 );
		// When every list is empty, the time tab is hidden. If it was selected it is also
		// deselected, so its panel does not stay open on an empty list.
		if( ( m_TaskCreate != null && m_TaskCreate.Length != 0 )
			|| ( m_TaskSortie != null && m_TaskSortie.Length != 0 )
			|| ( m_TaskReturn != null && m_TaskReturn.Length != 0 ) )
		{
			m_TimeTab.SetActive( true );
		} else {
			m_TimeTab.SetActive( false );
			UIPanelTab tab_object = m_TimeTab.GetComponent<UIPanelTab>();
			if (tab_object.Value) {
				tab_object.Value = false;
			}
		}
		// Renders all names queued through AddText during this layout.
		m_TextManagerObject.RenderString();
	}

	public void SetMapTask()
	{
		m_OffsetRenderV = 0;
		m_TextManagerObject.ClearStringList();
		if( m_TaskSortie != null ) m_TaskSortieTimeText = new SpriteText[m_TaskSortie.Length];
		if( m_TaskReturn != null ) m_TaskReturnTimeText = new SpriteText[m_TaskReturn.Length];
		// Unlike the City call, this passes the stored counts, so the waiting-number lines can
		// appear.
		AddSortieAndReturnData( m_TaskSortie, m_TaskReturn, m_TaskSortieCount, m_TaskSortieUnit, m_TaskReturnUnit );
		AddLineSpace( 32 );
		if( ( m_TaskSortie != null && m_TaskSortie.Length != 0 )
			|| ( m_TaskReturn != null && m_TaskReturn.Length != 0 ) )
		{
			m_TimeTab.SetActive( true );
		} else {
			m_TimeTab.SetActive( false );
			UIPanelTab tab_object = m_TimeTab.GetComponent<UIPanelTab>();
			if (tab_object.Value) {
				tab_object.Value = false;
			}
		}
		m_TextManagerObject.RenderString();
	}

	/// <summary>
	/// Keeps the sortie and return tasks but drops every text array. Update then refreshes nothing
	/// until SetCityTask or SetMapTask reallocates them.
	/// </summary>
	public void ClearTaskCreate() {
		m_TaskCreate = null;
		m_TaskCreateTimeText = null;
		m_TaskSortieTimeText = null;
		m_TaskReturnTimeText = null;
		m_ScrollList.ClearList(true);
		m_TaskSortieCount = 0;
		m_TaskSortieUnit = 0;
	}

	/// <summary>
	/// Works like ClearTaskCreate, but drops the sortie and return tasks and keeps the creation
	/// tasks.
	/// </summary>
	public void ClearTaskMarch() {
		m_TaskSortie = null;
		m_TaskReturn = null;
		m_TaskCreateTimeText = null;
		m_TaskSortieTimeText = null;
		m_TaskReturnTimeText = null;
		m_ScrollList.ClearList(true);
		m_TaskSortieCount = 0;
		m_TaskSortieUnit = 0;
	}

	public void ClearTaskAll() {
		m_TaskCreate = null;
		m_TaskSortie = null;
		m_TaskReturn = null;
		m_TaskCreateTimeText = null;
		m_TaskSortieTimeText = null;
		m_TaskReturnTimeText = null;
		m_ScrollList.ClearList(true);
		m_TaskSortieCount = 0;
		m_TaskSortieUnit = 0;
	}

	public void AddCreateMonsterData(SIM_CityTaskCreate[] task_create)
	{
		// A null or empty list adds nothing, not even the title.
		if(task_create == null || task_create.Length == 0) return;

		AddTitle(MLTable.GetString(ML.TITLE_MON_GEN), 0.0f);

		SIM_CityTaskCreate tc;
		for( int i = 0; i < task_create.Length; i++) {
			tc = task_create[i];
			GameObject obj = Instantiate(m_MonsterPrefab) as GameObject;
			MonsterDataBase.Monster monster = AppGlobal.GetMonster(tc.mons_id);
			string name = AppGlobal.GetMonsterAwakeName(monster.name, tc.mons_awake_level, tc.mons_edition_type);
			// Fills the prefab's children by name. A child with any other name keeps what the
			// prefab gave it.
			foreach(Transform child in obj.transform) {
				switch(child.gameObject.name) {
					case "Count":
						// The count shows in parentheses: num 3 gives "(3)".
						child.gameObject.GetComponent<SpriteText>().Text = string.Format("({0})", tc.num);
						break;
					case "Time":
						// Stored so Update can keep this countdown current. It relies on
						// SetCityTask having sized m_TaskCreateTimeText to the list.
						m_TaskCreateTimeText[i] = child.gameObject.GetComponent<SpriteText>();
						m_TaskCreateTimeText[i].Text = ServerWebAccessMain.GetStringFromSecond(ServerWebAccessMain.GetSecondsRemaining(tc.tm));
						break;
					case "Name":
						SimpleSpriteSystemFontUV namerender = child.gameObject.GetComponent<SimpleSpriteSystemFontUV>();
						// Each name gets its own offset, so the first three names sit at 0, 25 and
						// 50.
						namerender.Set(name, m_OffsetRenderV);
						m_OffsetRenderV += 25.0f;
						m_TextManagerObject.AddText(namerender);
						break;
				}
			}
			// ボタン配置
			m_ScrollList.AddItem(obj);
			AddLineSpace(4.0f);
		}

		// Sets the inherited line height to 16 once the rows are added.
		m_LineHeight = 16;
	}

	public void AddSortieAndReturnData(SIM_CityTaskSortie[] task_sortie, SIM_CityTaskReturn[] task_return, int sortie_count = 0, int sortie_unit = 0, int return_unit = 0)
	{
		bool has_sortie = ( task_sortie != null && task_sortie.Length != 0 );
		bool has_return = ( task_return != null && task_return.Length != 0 );
		if( !has_sortie && !has_return ) {
			return;
		}

		AddTitle(MLTable.GetString(ML.TITLE_DEPARTURE), 0.0f);
		AddLineSpace(8.0f);

		if( has_sortie ) {
			GameObject cancelButton = Instantiate(m_SallyButtonPrefab) as GameObject;
			// The header button's handler is looked up on SimUI's Common.
			cancelButton.GetComponentInChildren<UIButton>().scriptWithMethodToInvoke = m_SimUI.Common;
			m_ScrollList.AddItem(cancelButton);

			SIM_CityTaskSortie ts;
			for( int i = 0; i < task_sortie.Length; i++) {
				ts = task_sortie[i];
				GameObject obj = Instantiate(m_Sally) as GameObject;
				UIInfoTimeSortieListItemContainer item = obj.GetComponent<UIInfoTimeSortieListItemContainer>();
				// Type 0 marks a sortie row, and return rows pass 1, so the row container can tell
				// them apart when it opens the task detail.
				item.SetParameter( ts.from_field_id, ts.unit_idx, 0, ts.id );

				// Units display 1-based: unit_idx 0 fills [UNIT_01] with "1".
				item.spriteText.Text = MLTable.GetString(ML.MENU_TIME_UNIT_NAME_ID).Replace(
					"[UNIT_01]", (ts.unit_idx + 1).ToString());

				foreach(Transform child in obj.transform) {
					switch(child.gameObject.name) {
						case "Position":
							child.gameObject.GetComponent<SpriteText>().Text = string.Format("({0},{1})", ts.x, ts.y);
							break;
						case "Time":
							m_TaskSortieTimeText[i] = child.gameObject.GetComponent<SpriteText>();
							m_TaskSortieTimeText[i].Text = ServerWebAccessMain.GetStringFromSecond(ServerWebAccessMain.GetSecondsRemaining(ts.tm));
							break;
						case "CancelButton":
							// A cancel value of 0 disables this row's cancel button. Any other
							// value leaves the button as the prefab set it.
							if( ts.cancel == 0 ) {
								child.gameObject.GetComponent<UIButton>().SetControlState(UIButton.CONTROL_STATE.DISABLED);
							}
							break;
					}
				}
				m_ScrollList.AddItem(obj);
			}

			// The City layout passes the default 0, so this line appears only from SetMapTask with
			// a nonzero count. For example, count 2 and unit 5 put 2 into [VALUE_01] and 5 into
			// [VALUE_02].
			if( sortie_count != 0 ) {
				// 数字を追加
				AddLineSpace(16);
				GameObject obj = Instantiate(m_SallyNumberTextPrefab) as GameObject;
				string param = MLTable.GetString( ML.TIME_WAITING_NUM_DISPATCH );
				param = param.Replace( "[VALUE_01]", sortie_count.ToString() );
				param = param.Replace( "[VALUE_02]", sortie_unit.ToString() );
				obj.GetComponent<UIListItemContainer>().Text = param;
				m_ScrollList.AddItem( obj );
			}
		}

		if( has_return ) {
			// The spacer separates the return block from a sortie block above. Without sorties,
			// the return header follows the title's space directly.
			if( has_sortie ) {
				AddLineSpace(16);
			}
			GameObject reliseButton = Instantiate(m_ReturnButtonPrefab) as GameObject;
			reliseButton.GetComponentInChildren<UIButton>().scriptWithMethodToInvoke = m_SimUI.Common;
			m_ScrollList.AddItem(reliseButton);

			SIM_CityTaskReturn tr;
			for( int i = 0; i < task_return.Length; i++) {
				tr = task_return[i];
				GameObject obj = Instantiate(m_Return) as GameObject;
				UIInfoTimeSortieListItemContainer item = obj.GetComponent<UIInfoTimeSortieListItemContainer>();
				item.SetParameter( tr.from_field_id, tr.unit_idx, 1, tr.id );

				item.spriteText.Text = MLTable.GetString(ML.MENU_TIME_UNIT_NAME_ID).Replace(
					"[UNIT_01]", (tr.unit_idx + 1).ToString());

				foreach(Transform child in obj.transform) {
					switch(child.gameObject.name) {
						case "Position":
							child.gameObject.GetComponent<SpriteText>().Text = string.Format("({0},{1})", tr.x, tr.y);
							break;
						case "Time":
							m_TaskReturnTimeText[i] = child.gameObject.GetComponent<SpriteText>();
							m_TaskReturnTimeText[i].Text = ServerWebAccessMain.GetStringFromSecond(ServerWebAccessMain.GetSecondsRemaining(tr.tm));
							break;
					}
				}
				m_ScrollList.AddItem(obj);
			}

			// Shown only for a nonzero return unit, which fills [VALUE_01].
			if( return_unit != 0 ) {
				// 数字を追加
				AddLineSpace(16);
				GameObject obj = Instantiate(m_SallyNumberTextPrefab) as GameObject;
				string param = MLTable.GetString( ML.TIME_WAITING_NUM_RETURN );
				param = param.Replace( "[VALUE_01]", return_unit.ToString() );
				obj.GetComponent<UIListItemContainer>().Text = param;
				m_ScrollList.AddItem( obj );
			}
		}

		m_LineHeight = 16;
	}
}
