/*
 * Shows the facility build menu. On start it sorts the available tile types into per-category
 * lists, then fills a two-column scroll list for the chosen category and marks each entry as
 * buildable or not. It attaches itself under a City object if one exists, and otherwise under
 * FieldMapDetail; that choice decides how Build, PushFacility and Close behave. Item buttons call
 * back into Build or PushFacility with the tile name. While alive it holds one back-key delegate
 * on QuitManager, which is registered once and released on close, build or destroy.
 */
using UnityEngine;
using System.Collections;

public class CityBuild : MonoBehaviour {
	/// <summary>
	/// These values are used only as indices into m_CategoryTabObject.
	/// </summary>
	private enum TAB_CATEGORY : byte {
		PRODUCTION,
		MILITARY,
		SYMBOL,
		STORAGE,
	};
	// 施設カテゴリ
	private const int CATEGORY_FIELD = 4;
	private const int CATEGORY_PRODUCTION = 5;
	private const int CATEGORY_MILITARY = 6;
	private const int CATEGORY_SYMBOL = 7;
	
	private Vector3 m_FirstPosition;
	public UIScrollList m_ScrollList;
	public ArrowSliderScript m_ArrowSliderObject;
	public SystemFontRenderManager m_TextManager;
	public GameObject m_ListLineItem;
	public GameObject m_ListItem;
	public UIRadioBtn[] m_CategoryTabObject;
	
	private City m_City;
	private FieldMapDetail m_FieldMapDetail;
	private ArrayList[] m_TileList;
	/// <summary>
	/// Starts at 0, which matches none of the category constants, so the first SetBuildList call
	/// always rebuilds the list.
	/// </summary>
	private int m_DispCategory;
	private GameObject m_TutorialArrow;
	
	// Back key
	protected bool m_RegisterdBackKey = false;
	
	//////////////////////////////////////////////////
	// Back key
	
	private void RegisterBackKeyDlgt()
	{
		// The flag makes register and unregister idempotent, so Close, Build and OnDestroy can all
		// reach the unregister path without popping QuitManager's stack twice.
		if(m_RegisterdBackKey)
			return;
		
		m_RegisterdBackKey = true;
		
		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate(Close);
	}
	
	protected void UnregisterBackKeyDlgt()
	{
		if(!m_RegisterdBackKey)
			return;
		
		m_RegisterdBackKey = false;
		
		// Undoes RegisterBackKeyDlgt in reverse order: it removes Close first, then pops the
		// pushed delegate.
		QuitManager.UnregisterBackDelegate(Close);
		QuitManager.PopBackDelegate();
	}
	
	private void OnDestroy()
	{
		UnregisterBackKeyDlgt();
	}

	// Use this for initialization
	private void Start () {
		RegisterBackKeyDlgt();
		
		SceneManager.AppendSceneRoot(gameObject);
		
		// 施設リストの作成
		m_TileList = new ArrayList[AppDef.TILE_CATEGORY_MAX];
		for(int i=0;i<AppDef.TILE_CATEGORY_MAX;i++){
			m_TileList[i] = new ArrayList();	
		}
		// Types with disp_order 0 are left out. Non-field types are also dropped when CityFacility
		// returns no count for them.
		CityTileDataBase.Type[] type_array = AppGlobal.GetCityTileType();
		foreach(CityTileDataBase.Type type in type_array){
			if(0 == type.disp_order){
				continue;
			}
			if(type.category != CATEGORY_FIELD){
				TileTypeCount type_count = CityFacility.GetTileTypeCount(type.id);
				if(null == type_count){
					continue;
				}
			}
			bool insert = false;
			// Insertion sort by disp_order: the new type goes before the first entry with a
			// strictly larger value, so equal values keep their arrival order. For example, with
			// orders [1,3], a 2 is inserted at index 1 to give [1,2,3], and another 3 is appended
			// after the existing 3. type.category must be below AppDef.TILE_CATEGORY_MAX.
			for(int i=0;i<m_TileList[type.category].Count;i++){
				CityTileDataBase.Type list_type = m_TileList[type.category][i] as CityTileDataBase.Type;
				if(list_type.disp_order > type.disp_order){
					m_TileList[type.category].Insert(i,type);
					insert = true;
					break;
				}
			}
			if(false == insert){
				m_TileList[type.category].Add(type);
			}
		}

		// カテゴリ切り替え時のサウンド取得
		GameObject soundObject = SEManager.GetSEInstance("SE_00_SELECT");
		// If the sound instance is missing, every tab gets a null sound.
		AudioSource sound = null;
		if(soundObject) sound = soundObject.GetComponent<AudioSource>();
		foreach(UIRadioBtn btn in m_CategoryTabObject){
			btn.soundToPlay = sound;
		}
		
		// A City object takes priority; the menu attaches to FieldMapDetail only when there is no
		// City. With neither, both references stay null and Build does nothing.
		GameObject select = GameObject.Find("City");
		if(select){
			m_City = select.GetComponentInChildren<City>();
			transform.parent = m_City.transform;
	
			if(1 == m_City.TutorialMode){
				m_TutorialArrow = Object.Instantiate(ResourceManager.Load("SIM/UI/TutorialArrow")) as GameObject;
				SceneManager.AppendSceneRoot(m_TutorialArrow);
			}
		}
		else{
			select = GameObject.Find("FieldMapDetail");
			if(select){
				m_FieldMapDetail = select.GetComponentInChildren<FieldMapDetail>();
				transform.parent = m_FieldMapDetail.transform;
			}
		}
		if("FieldMapDetail" == SceneManager.GetCurrentSceneName()){
			// フィールドマップ詳細
			for(int i=1;i<m_CategoryTabObject.Length;i++){
				Destroy(m_CategoryTabObject[i].gameObject);
			}
			m_CategoryTabObject[0].scriptWithMethodToInvoke = null;
			m_CategoryTabObject[0].Text = "BUTTON_LAND_DEVELOPMENT";
			
			SetBuildList(CATEGORY_FIELD);
		}
		else{
			if((byte)City.FIELD_MAP_TYPE.EVENT == City.FieldmapType){
				// イベントフィールドマップ
				SetBuildList(CATEGORY_PRODUCTION);
			}
			else{
				// Selects the military tab so the tab state agrees with the list shown.
				m_CategoryTabObject[(int)TAB_CATEGORY.MILITARY].Value = true;
				SetBuildList(CATEGORY_MILITARY);
			}
		}
		// Captured after reparenting, so that ResetPosition restores this local position after
		// Build or PushFacility has moved the menu away.
		m_FirstPosition = transform.localPosition;
		
		// ボタン操作のロックを解除する
		SimUI simUI = FindObjectOfType(typeof(SimUI)) as SimUI;
		if(simUI){
			// Sets the input-invalid time of all SimUI buttons to 0.1 seconds, so button input
			// resumes shortly after the menu opens.
			const float set_buf_sec = 0.1f;
			simUI.SetInvalidInputSecondAll(set_buf_sec);
		}
		
		// ポップアップが開いていると城を動かせないので、強制的に閉じる
		SimIndicator.Stop();
	}
	
	// 施設カテゴリの値を渡す
	public void SetBuildList(int category){
		// Repeated taps on the active tab do nothing. Otherwise the list, the item objects and the
		// text atlas are rebuilt from scratch.
		if(category == m_DispCategory){
			return;
		}
		m_DispCategory = category;
		m_ScrollList.ClearList(true);
		CityTileDataBase.Type[] list_array = m_TileList[category].ToArray(typeof(CityTileDataBase.Type)) as CityTileDataBase.Type[];
		GameObject[] itemArray = new GameObject[list_array.Length];
		m_TextManager.ClearStringList();
		
		// Hidden first, and shown again below only if an entry or the military tab qualifies.
		if(null != m_TutorialArrow){
			m_TutorialArrow.SetActive(false);
		}
		
		// 城の状態判定
		City.BUILD_STATUS status = City.BUILD_STATUS.OK;
		// Outside a City the status stays OK, so CP icons stay hidden and only the checks below
		// decide the button state.
		bool is_disp = false;
		if(m_City){
			status = m_City.GetBuildStatus();
			is_disp = status != City.BUILD_STATUS.OK;
		}
		
		Vector2 textPosition = Vector2.zero;
		for(int i=0;i<itemArray.Length;i++){
			GameObject item = Instantiate( m_ListItem,
				Vector3.zero, Quaternion.identity) as GameObject;
			CityBuildItem buildItem = item.GetComponent<CityBuildItem>();
			
			CityTileDataBase.Type type = list_array[i];
			
			// 文字要素の管理群に登録する
			// 現在の書き込み位置が、アトラスの境界を超していたら、右側に切り替える
			// 右側でも足りない時は、境界チェックを外して、とりあえず表示してみる
			buildItem.m_TextUV.m_Text = type.name;
			// Names are packed in columns. y advances by font size plus margin, and a new column
			// starts when the next name would reach the area height. For example, with font 20,
			// margin 2 and height 64, names get y 0 and 22; the third sees 44+22=66 >= 64 and
			// moves to the next column at y 0. Once x reaches the area width, a name is not added
			// to the text manager.
			if( (textPosition.y + buildItem.m_TextUV.m_FontSize + AppDef.SYSTEM_CHARACTER_MARGIN) >= m_TextManager.m_TextAreaSize.y){
				textPosition.x += AppDef.SYSTEM_CHARACTER_TEX_SIZE;
				textPosition.y = 0;
			}
			if(textPosition.x < m_TextManager.m_TextAreaSize.x){
				buildItem.m_TextUV.m_UV = textPosition;
				textPosition.y += (buildItem.m_TextUV.m_FontSize + AppDef.SYSTEM_CHARACTER_MARGIN);
				m_TextManager.AddText(buildItem.m_TextUV);
			}

			// 画像その他
			buildItem.SetPicture(type.icon);
			bool build_enable = true;
			// Field entries take their limit from the fortress build counts of the field map
			// detail response, indexed by the tile's fortress type.
			if(CATEGORY_FIELD == category){
				// 城以外の施設数制限は無視して描画する
				int fortress_type = AppGlobal.GetFortressTypeFromTileId(type.id);
				build_enable = buildItem.SetBuildCount(m_FieldMapDetail.FieldMapDetailResponse.m_Detail.fortress_build[fortress_type]);
			}
			else{
				// The checks run in the order count limit, castle level, resources, and each runs
				// only if the previous one passed.
				build_enable = buildItem.SetBuildCount(
					CityFacility.GetTileTypeCount(type.id)
				);
				if(build_enable)
				{
					build_enable = City.IsBuild(type.id);
					if(!build_enable){
						// 城レベルが足りない
						buildItem.m_BuildButton.Text = "BUTTON_CASTLE_LV_SHORTAGE";
						// Clears the count label so that only the level-shortage text shows.
						buildItem.SetBuildCount(null);
					}
				}
				
				if(build_enable){
					build_enable = AppGlobal.IsBuildEnoughResources(type.id);	// 建てれるか判定する
				}
				
				// Only a tutorial target that is not yet built gets the arrow, so a finished step
				// shows no arrow.
				if((null != m_TutorialArrow)
				&& (m_City.TutorialValue == type.id)
				&& (m_City.GetComponent<CityFacility>().GetData(type.id) == null)){
					// チュートリアルの矢印位置設定とあわせて、建造物の既存チェックも行う
					m_TutorialArrow.transform.parent = buildItem.m_BuildButton.transform;
					m_TutorialArrow.transform.localPosition = new Vector3(0,AppDef.TUTORIAL_ARROW_POSY_TILE,AppDef.TUTORIAL_ARROW_POSZ);
					m_TutorialArrow.SetActive(true);
				}
			}
			// The fortress never shows the CP icon and is never disabled by this branch, whatever
			// the city status.
			if( type.id == CityTileDataBase.FORTRESS ){
				// 砦は特別扱い
				buildItem.DisplayCpIcon( false );
			}
			else{
				buildItem.DisplayCpIcon( is_disp );
				if(!build_enable || (City.BUILD_STATUS.OK != status)){
					buildItem.SetBuildButtonInvalid();
				}
			}
			// size_w counts from 1 while sprite patterns count from 0, so a tile of width 2 shows
			// pattern 1.
			buildItem.SetSize(type.size_w - 1);
			
			itemArray[i] = item;
		}
		m_TextManager.RenderString();

		// スクロールリストに詰める
		int settingCount = 0;
		// Two items per row, rounded up. For example, 5 items give 3 rows, and the last row fills
		// only ItemL because the loop stops once all items are placed.
		for(int i=0;i<(list_array.Length+1)/2;i++){
			GameObject listItem = Instantiate(m_ListLineItem,
				Vector3.zero, Quaternion.identity) as GameObject;
			Transform[] t_array = listItem.GetComponentsInChildren<Transform>();
			for(int j=0;j<t_array.Length;j++){
				Transform t = t_array[j];
				switch(t.name){
				case "ItemL":
				case "ItemR":
					itemArray[settingCount].transform.parent = t;
					settingCount++;
					break;
				}
				if(settingCount >= list_array.Length){
					break;
				}
			}
			m_ScrollList.AddItem(listItem);
			listItem.transform.localPosition = new Vector3(0,listItem.transform.localPosition.y,0);
		}
		// Reset after all parenting so that each item sits at the origin of its slot.
		for(int i=0;i<itemArray.Length;i++){
			itemArray[i].transform.localPosition = Vector3.zero;
		}
		m_ArrowSliderObject.AdjustSlider();
		
		// Fallback for when no entry in this category got the arrow: it points at the military tab
		// while the training center step is still open.
		if(	(null != m_TutorialArrow) && 
			(!m_TutorialArrow.activeSelf) && 
			(m_City.TutorialValue == CityTileDataBase.TRAINING_CENTER) && 
			(m_City.GetComponent<CityFacility>().GetData(CityTileDataBase.TRAINING_CENTER) == null) ){
			m_TutorialArrow.transform.parent = m_CategoryTabObject[(int)TAB_CATEGORY.MILITARY].transform;
			m_TutorialArrow.transform.localPosition = new Vector3(0,AppDef.TUTORIAL_ARROW_POSY_TAB,AppDef.TUTORIAL_ARROW_POSZ);
			m_TutorialArrow.SetActive(true);
		}
	}
	
	public void Build(string str)
	{
		// Inside a City the menu hands off to facility placement mode and is destroyed.
		// Unregistering first removes Close from the back key before the object goes.
		if(m_City){
			UnregisterBackKeyDlgt();
			
			CityTileDataBase.Type type_array = AppGlobal.GetCityTileType(str);
			m_City.GetComponent<City>().ChangePutFacilityMode(type_array);
			Destroy(gameObject);
		}
		else if(m_FieldMapDetail){
			// On the field map the menu is kept alive but moved far off-screen; ResetPosition
			// brings it back.
			m_FieldMapDetail.ConfirmBuild(str);
			transform.position = new Vector3(0.0f,10000.0f,0.0f);
		}
	}
	
	public void PushFacility(string str)
	{
		// ボタン操作を無効にする
		SimUI simUI = FindObjectOfType(typeof(SimUI)) as SimUI;
		if(simUI){
			simUI.SetInvalidInputSecondAll(AppDef.MIN_INFINITE);
		}
		GameObject detail = Instantiate(ResourceManager.Load("SIM/City/Prefabs/FacilityDetail")) as GameObject;
		// The detail window is parented the same way as this menu; under a City it also becomes
		// the City's sub-mode window.
		if(null != m_City){
			m_City.SetSubMode(City.EXEC_SUB_MODE.ESM_FACILITY_DETAIL_WINDOW,detail);
			detail.transform.parent = m_City.transform;
		}
		else if(null != m_FieldMapDetail){
			detail.transform.parent = m_FieldMapDetail.transform;
		}
		else{
			SceneManager.AppendSceneRoot(detail);
		}
		detail.GetComponent<CityFacilityDetail>().SetNewBuildTile(str);
		// The menu is moved off-screen instead of being destroyed; ResetPosition restores it.
		transform.position = new Vector3(0.0f,10000.0f,0.0f);
	}

	public void Close()
	{
		UnregisterBackKeyDlgt();
		
		if(m_City){
			// Leaving the menu without building returns the City to normal mode.
			m_City.Mode = City.EXEC_MODE.EM_NORMAL;	// 建設モードを解除
		}
		Destroy(gameObject);
	}
	
	public void PushProductButton(){
		SetBuildList(CATEGORY_PRODUCTION);
	}
	
	public void PushMilitaryButton(){
		SetBuildList(CATEGORY_MILITARY);
	}
	
	public void PushSymbolButton(){
		SetBuildList(CATEGORY_SYMBOL);
	}

	public void PushStorageButton(){
	}
	
	public void ResetPosition(){
		transform.localPosition = m_FirstPosition;
	}
}
