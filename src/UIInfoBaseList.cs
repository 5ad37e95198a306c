/*
 * Builds a scrolling list of the player's bases from SIM_OtherCityTask data. For the current base
 * it also adds a detail row with position, population, defense and monster counts. Each base name
 * is drawn into one shared text texture and placed by a UV row offset. Every LateUpdate highlights
 * the button of the base that was current when the list was built. Enabling the component rebuilds
 * the list from the stored tasks; disabling it drops the rendered text.
 */
using UnityEngine;

public class UIInfoBaseList : UIInfoRoot {
	
	public GameObject m_BaseListPrefab;
	public GameObject m_BaseListDetailPrefab;
	
	public SIM_OtherCityTask[] m_OtherTask;
	/// <summary>
	/// Bit j set means item j is skipped in LateUpdate; SetOtherTask resets it to 0.
	/// </summary>
	long m_OtherTaskHideFlag;
	
	public SystemFontRenderManager m_TextManagerObject;
	
	/// <summary>
	/// Indexed the same as m_OtherTask; both are set and cleared together so LateUpdate can use one
	/// loop length.
	/// </summary>
	UIInfoBaseListItemContainer[]	m_BaseListItem;
	/// <summary>
	/// Field id captured when the list is built; it is not refreshed if AppGlobal.fieldID changes
	/// later.
	/// </summary>
	int m_FieldIdFirst;
	
	GameObject m_Window;
	
	void Start() {
	}
	
		
	void Update() {
	}
	
	void LateUpdate()
	{
		if( m_OtherTask == null ){
			return;
		}
		
		if( m_BaseListItem == null ){
			return;
		}
		
		for (int j = 0; j < m_OtherTask.Length; j++) {
		
			if( (m_OtherTaskHideFlag&(1L<<j)) != 0 ){
				continue;
			}
			
			UIInfoBaseListItemContainer item = m_BaseListItem[j];
			int frame;
			// Frame 1 marks the base that was current at build time; every other base uses frame
			// 0.
			if( item.m_FieldId == m_FieldIdFirst ){
				frame = 1;
			} else {
				frame = 0;
			}
			item.m_BaseButton.SetCurFrame( frame );
		}
	}
	
	public void OnEnable() {
		// The 520x576 window frame is created once and reused on every later enable.
		if( m_Window == null ){
			m_Window = Instantiate(ResourceManager.Load("Window/Window04")) as GameObject;
			NinePartsWindow win = m_Window.GetComponent<NinePartsWindow>();
			win.m_WindowSize = new Vector2( 520.0f, 576.0f );

			m_Window.transform.parent = transform;
			m_Window.transform.localPosition = Vector3.zero;
		}
		
		if( m_OtherTask != null ){
			SetOtherTask( m_OtherTask );
		}
		
		if( m_OtherTask == null ) {
			
			return;
		}
		
		if( m_BaseListItem == null ) {
			
			return;
		}
	}
	
	void OnDisable() {
		m_TextManagerObject.DestroyTextArea();
	}
	
	void OnDestroy() {
		m_OtherTask = null;
		m_BaseListItem = null;
	}
	
	/// <summary>
	/// Clears both arrays so LateUpdate stops before the list is rebuilt.
	/// </summary>
	public void ClearTaskAll() {
		m_OtherTask = null;
		m_BaseListItem = null;
		m_ScrollList.ClearList(true);
	}
	
	/// <summary>
	/// A null argument rebuilds from the tasks already stored; nothing is built if none are stored.
	/// </summary>
	public void SetOtherTask(SIM_OtherCityTask[] other_task = null)
	{
		m_FieldIdFirst = AppGlobal.fieldID;
		m_OtherTaskHideFlag = 0;
		
		if( other_task != null ){
			m_OtherTask = other_task;
		}
		
		if( m_OtherTask == null ) {
			return;
		}
		
		m_ScrollList.ClearList(true);
		m_BaseListItem = new UIInfoBaseListItemContainer[ m_OtherTask.Length ];
		AddTitle( MLTable.GetString( (ushort)1248 ), 0.0f );
		m_TextManagerObject.ClearStringList();
		City city = (FindObjectOfType( typeof(City)) as City);
		int baseNum = 0;
		for (int i = 0; i < m_OtherTask.Length; i++) {
			
			bool setEnable = true;
			
			SIM_OtherCityTask sim = m_OtherTask[i];
			
			GameObject item = Instantiate( m_BaseListPrefab ) as GameObject;
			
			m_BaseListItem[i] = item.GetComponent<UIInfoBaseListItemContainer>();
			UIInfoBaseListItemContainer container = m_BaseListItem[i];
			container.m_FieldId = sim.field_id;
			container.m_SetEnable = setEnable;
			container.m_BaseNameObject.m_Text = sim.name;
			// Each name gets its own 25-unit row in the shared text texture; the third base
			// (baseNum 2) sits at y 50.
			container.m_BaseNameObject.m_UV.y = baseNum*25f;
			m_TextManagerObject.AddText(container.m_BaseNameObject);
			container.m_BuildIcon.transform.localScale = (sim.build_task == 0) ? Vector3.zero : Vector3.one;
			container.m_CreateIcon.transform.localScale = (sim.create_task == 0) ? Vector3.zero : Vector3.one;
			// The attack icon shows if either the sortie count or the return count is nonzero.
			container.m_AttackIcon.transform.localScale = ((sim.sortie_task == 0)&&(sim.return_task == 0)) ? Vector3.zero : Vector3.one;

			m_ScrollList.AddItem(item);
			
			// 現在の拠点と一致したら.
			if( city != null && container.m_FieldId == m_FieldIdFirst ){
				
				GameObject bdItem = Instantiate( m_BaseListDetailPrefab ) as GameObject;
				UIInfoBaseListDetailItemContainer cont = bdItem.GetComponent<UIInfoBaseListDetailItemContainer>();
				
				cont.m_BasePosition.Text = "(" + ServerUtility.MapFieldId2Lx(m_FieldIdFirst).ToString() + "," + ServerUtility.MapFieldId2Ly(m_FieldIdFirst).ToString() + ")";
				cont.m_Population.Text = AppGlobal.resource.population.ToString("n0");
				cont.m_Defense.Text = string.Format( "{0:n0}/{1:n0}", city.TownData.hp_now, city.TownData.hp_max );
				cont.m_MonsterValue.Text = string.Format( "{0:n0}/{1:n0}", city.TownData.headcount_now, city.TownData.monster_max );
				
				m_ScrollList.AddItem(bdItem);
			}
			
			AddLineSpace(24f);
			baseNum++;
			
		}
		// Renders all names added above in one pass; it must follow the loop.
		m_TextManagerObject.RenderString();
		m_LineHeight = 16;
		
	}
}
