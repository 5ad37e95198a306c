/*
 * Drives the detail screen of one field. It loads the field from the server, builds the island
 * ground, facilities and roads, and then sets up the side buttons and a countdown for any fortress
 * build, fortress removal or land removal in progress. Each server action follows one pattern: a
 * handler sends a request and sets m_NetAccess. Its _dlgt callback then parses the reply and, on
 * success, sets the timer and calls Reload; on failure it switches to EM_ERROR. Update stays
 * disabled until the first load or a reload finishes, then counts the timer down and reloads the
 * scene when it expires.
 */
using UnityEngine;
using System.Collections;

public class FieldMapDetail : MonoBehaviour {

	/// <summary>
	/// EM_RELOAD makes the load callback refresh only the buttons; EM_OUT makes Update return at
	/// once after the scene switch has started.
	/// </summary>
	public enum EXEC_MODE : byte {
		EM_RELOAD,
		EM_NORMAL,
		EM_OUT,
		EM_ERROR,
		EM_MAX
	} ;

	public CityCamera					m_Camera;
	public CityCameraCollision			m_CameraCollision;
	public GameObject					m_RuinsEffectPrefab;

	private FieldMapDetail.EXEC_MODE	m_Mode = FieldMapDetail.EXEC_MODE.EM_NORMAL;
	private CityArea					m_Area;

	private SimUI						m_SimUI;

	private SimFieldMapDetail.Response	m_FieldMapDetailResponse;

	/// <summary>
	/// True from sending a request until its callback runs; CheckTap ignores taps meanwhile.
	/// </summary>
	private bool						m_NetAccess;
	private bool						m_NetAccessError;
	
	private AsyncOperation				m_AsyncOperationSimUI;

	/// <summary>
	/// The field shown and sent with every request, taken from the jump id when positive, else from
	/// AppGlobal.fieldID.
	/// </summary>
	private int							m_DisplayFieldId;
	/// <summary>
	/// The fortress type chosen in ConfirmBuild and sent by PushBuildFortOk.
	/// </summary>
	private int							m_BuildFortressType;
	
	private long						m_Time;

	public static int[]					RUINS_POSITION = new int[]{ 12, 12 };
	public static float					RUINS_HINT_HEIGHT_FROM_GROUND = 0.35f;
	private bool						m_RuinsExist;
	private int[]						m_RuinsPosition;
	private GameObject					m_RuinsEffect;

	private GenericWindow				m_TimerWindow;
	/// <summary>
	/// Server time at which the running action ends; 0 means no countdown, so Update skips the
	/// timer block.
	/// </summary>
	private long						m_CompletionTime = (long)0;
	/// <summary>
	/// Countdown label found beside the timer window in SetTimerWIndow and rewritten by Update
	/// every frame.
	/// </summary>
	private SpriteText					m_TimerSprite;
	private static Vector2				TIMER_TEXT_UV = new Vector2( 256.0f, 0.0f );
	private static Vector3				TIMER_TEXT_POSITION = new Vector3( 0.0f, 56.0f, -0.2f );

	/// <summary>
	/// Latest parsed field detail, replaced on every load and reload.
	/// </summary>
	public SimFieldMapDetail.Response FieldMapDetailResponse{
		get{
			return m_FieldMapDetailResponse;
		}
	}
	/// <summary>
	/// Facility of the last fortress-category tile added in SetServerData, or null; its level feeds
	/// the facility detail view.
	/// </summary>
	private CityFacility.Data		m_FortressData;

	private void Awake(){
		// Indicator and black screen start before any data exists; the first load undoes both at
		// the end of SetServerData.
		SimIndicator.Start();

		FadeManager.SetBlack();

		m_Mode = FieldMapDetail.EXEC_MODE.EM_NORMAL;

		m_Area = GetComponent<CityArea>();
	}

	private void Start () {

		// Update stays off until field data and UI are built, so it never reads m_SimUI or the
		// timer label before they exist.
		enabled = false;

		m_DisplayFieldId = AppGlobal.fieldMapDetailJumpID;
		if(m_DisplayFieldId <= 0){
			m_DisplayFieldId = (int)AppGlobal.fieldID;
		}
		// The shared UI scene loads alongside this one; SetServerData waits on this operation
		// before looking up SimUI.
		m_AsyncOperationSimUI = Application.LoadLevelAdditiveAsync( "UICommon" );

		Load();
	}

	//ﾘﾛｰﾄﾞ.
	private void Reload(){
		SimIndicator.Start();
		
		enabled = false;
		
		// EM_RELOAD tells FieldMapDetail_dlgt to refresh only the buttons, since the map is
		// already built.
		m_Mode = FieldMapDetail.EXEC_MODE.EM_RELOAD;
		Load();
	}

	private void Load(){
		ServerWebAccessMain.Wakeup();

		// The reply is handled by FieldMapDetail_dlgt, which also clears m_NetAccess.
		ServerWebRequest req = SimFieldMapDetail.callDelegate( true, FieldMapDetail_dlgt, m_DisplayFieldId );
		ServerWebAccessMain.Request( req );

		m_NetAccess = true;
		m_NetAccessError = false;
	}

	private CIResponse FieldMapDetail_dlgt( ServerWebRequest req ) {

		m_FieldMapDetailResponse = new	SimFieldMapDetail.Response();
		m_FieldMapDetailResponse.Parse(req.stReturn);

		if (m_FieldMapDetailResponse.res_code == 0) {
			// A reload restores only the buttons, indicator and Update; the first load builds the
			// whole map in the SetServerData coroutine.
			if (m_Mode == FieldMapDetail.EXEC_MODE.EM_RELOAD) {
				SetButtons();

				SimIndicator.Stop();

				enabled = true;

				m_Mode = FieldMapDetail.EXEC_MODE.EM_NORMAL;
			}
			else{
				StartCoroutine( SetServerData() );
			}
		} else {
			// On failure the screen is uncovered and the mode set to EM_ERROR; Update stays
			// disabled, as Start or Reload left it.
			FadeManager.SetClear();

			m_Mode = FieldMapDetail.EXEC_MODE.EM_ERROR;
			m_NetAccessError = true;
		}

		m_NetAccess = false;

		return m_FieldMapDetailResponse;
	}

	private void Update () {
		// Only EM_OUT ends the frame early; EM_NORMAL, EM_ERROR and EM_RELOAD all go on to the
		// timer and tap checks.
		switch( m_Mode ) {
		case FieldMapDetail.EXEC_MODE.EM_NORMAL:	break;
		case FieldMapDetail.EXEC_MODE.EM_ERROR:		break;
		case FieldMapDetail.EXEC_MODE.EM_OUT:		return ;
		}

		//工事ﾀｲﾏｰ.
		if(m_CompletionTime > (long)0){
			// Once the server clock reaches the end time, the label shows zero and the scene fades
			// out into a fresh FieldMapDetail. The field id is stored first so Start reopens the
			// same field, and EM_OUT then halts further updates.
			if(ServerWebAccessMain.CurrentTime >= m_CompletionTime){
				m_CompletionTime = (long)0;
				
				m_TimerSprite.Text = ServerWebAccessMain.GetStringFromSecond((long)0);

				AppGlobal.fieldMapDetailJumpID = m_DisplayFieldId;
				StartCoroutine( m_SimUI.m_Menu[1].GetComponent<UICommon>().WaitFadeOut( "FieldMapDetail" ) );

				m_Mode = FieldMapDetail.EXEC_MODE.EM_OUT;
			}
			else{
				// Otherwise the remaining seconds are formatted and shown each frame.
				long time = ServerWebAccessMain.GetSecondsRemaining(m_CompletionTime);
				m_TimerSprite.Text = ServerWebAccessMain.GetStringFromSecond( time );
			}
		}

		CheckTap();
	}
	
	private IEnumerator SetServerData() {
		
		SIM_FieldMapDetail detail = m_FieldMapDetailResponse.m_Detail;

		// Only field type 2 marks the area valid, and only that type gets the material
		// initialisation further down.
		CityAreaEx.IsValid =  detail.type == 2 ? true : false;

		//島となる地面ﾃﾞｰﾀを生成する
		StartCoroutine(m_Area.LoadGroundAndSetting(detail.type,detail.valid_size,detail.lev,detail.vari));

		// Ground loading runs in its own coroutine while this one waits for the UI scene. It then
		// waits one more frame so the scene's objects exist before Find.
		yield return m_AsyncOperationSimUI;

		//UIが生成されるのを待つ.
        yield return null;
        m_SimUI = GameObject.Find("SimUI").GetComponent<SimUI>();
		// Waits until the top menu has built its timer window, which SetTimer and SetTimerWIndow
		// rely on.
		while(!m_SimUI.m_Menu[0].GetComponent<UIMenuU>().CreatedTimerWindow()){yield return null;}
		
		// Only the first active action gets a timer, checked in the order fortress build, fortress
		// removal, land removal; with none the window is hidden.
		if( detail.is_now_fortress_build != 0 ) {
			m_CompletionTime = detail.fortress_build_tm;
			
			SetTimer( TIMER_TYPE.BUILD_FORTRESS, detail.sub_type );
		}
		else if( detail.is_now_fortress_destroy != 0 ) {
			m_CompletionTime = detail.fortress_destroy_tm;

			SetTimer( TIMER_TYPE.REMOVE_FORTRESS, detail.sub_type );
		}
		else if( detail.is_now_land_remove != 0 ) {
			m_CompletionTime = detail.land_remove_tm;

			SetTimer( TIMER_TYPE.REMOVE_LAND, 0 );
		}
		else {
			SetTimerWIndow( TIMER_TYPE.NONE, false );
		}
		
		TouchManager.SetRayCamera( m_SimUI.m_Camera );
		
		//基礎地面ﾃﾞｰﾀができあがるのを待つ
		while(!m_Area.IsLoaded){yield return null;}

		//施設ﾃﾞｰﾀを生成する
		m_FortressData = null;
		// Facilities need the finished ground, hence the wait above. Each wall tile with id 5000,
		// 5010 or 5020 also loads its matching castle wall, and other wall ids load none.
		for (int i = 0; i < detail.tiles.Length; i++){
			SIM_CityTileData city_tile = detail.tiles[i];

			CityTileDataBase.Type tile_type = AppGlobal.GetCityTileType( city_tile.tile );

			if( tile_type.category == (int)CityTileDataBase.CATEGORY_TYPE.WALL ) {
				switch( city_tile.tile ) {
				case 5000 :
					m_Area.LoadCastleWall( CityArea.WALL_TYPE.WT_ODOKUMUSAA );
					break;
				case 5010:
					m_Area.LoadCastleWall( CityArea.WALL_TYPE.WT_GARAN );
					break;
				case 5020 :
					m_Area.LoadCastleWall( CityArea.WALL_TYPE.WT_TUERUGI );
					break;
				}
			}

			// m_FortressData ends as the last fortress-category facility that was both added and
			// found again, or null.
			if (m_Area.AddFacility(city_tile.x, city_tile.y, city_tile.tile, city_tile.lev, false)) {
				CityFacility.Data facility = m_Area.GetFacility(city_tile.x, city_tile.y);
				if (facility != null) {
					if (tile_type.category == (int)CityTileDataBase.CATEGORY_TYPE.FORTRESS) {
						m_FortressData = facility;
					}
				}
			}
		}
		
		//道路
		for (int z = 0; z < 64; z++) {
			for (int x = 0; x < 64; x++) {

				// Each roads[z] row is a 64-bit mask whose most significant bit is x = 0, so a row
				// of 0x8000000000000001 adds tile 10000 at level 1 at x = 0 and x = 63; roads must
				// hold at least 64 rows.
				if ((detail.road.roads[z] & ((ulong)0x8000000000000000 >> x)) == 0) {
					continue;
				}

				m_Area.AddFacility(x, z, 10000, 1, false );
			}
		}
		
		if( detail.type == 2 ) {
			//全体ﾏﾃﾘｱﾙﾃｸｽﾁｬ初期化
			m_Area.Ground.InitializeGroundMaterialAll();
			
			//施設のﾏﾃﾘｱﾙ初期化
			GetComponent<CityFacility>().InitializeMaterialAll();
		}
		
		//領土情報
		UIInfoTerritory territory = m_SimUI.m_Menu[2].GetComponent<UIMenuL>().m_TerritoryInfoObject;
		// The territory panel is optional; without it only the map and buttons are set.
		if (territory != null) {
			territory.Set(detail);
		}

		SetButtons();

		// The fade-in and indicator stop undo what Awake started, and Update begins only after
		// them.
		FadeManager.BlackIn( 0.2f );

		SimIndicator.Stop();
		
		enabled = true;
	}

	//ボタンの状態をセットする
	private void SetButtons(){
		SIM_FieldMapDetail detail = m_FieldMapDetailResponse.m_Detail;

		//自軍砦あるか.
		bool isFortress = false;
		// isFortress becomes true if any tile in the detail is fortress category, wherever it lies
		// in the array.
		for (int i = 0; i < detail.tiles.Length; i++) {
			CityTileDataBase.Type tile_type = AppGlobal.GetCityTileType( detail.tiles[i].tile );
			if (tile_type.category == (int)CityTileDataBase.CATEGORY_TYPE.FORTRESS) {
				isFortress = true;
			}
		}

		UIButton[]	button = null;
		GameObject mapObj = m_SimUI.m_Menu[3].GetComponent<UIMenuR>().FieldMapDetailObject;
		if (mapObj != null) {
			button = mapObj.GetComponent<UIMenuR_FieldMapDetail>().m_Button;
		}
		
		// All five buttons are restored to full scale first, because hiding is done by scale zero;
		// on a reload a button hidden earlier can then reappear.
		if( button != null) {
			for (int i = 0; i < 5; i++) {
				button[i].transform.localScale = Vector3.one;
			}

			UIButton btn;
			
			// 出陣ボタン
			btn = button[0];
			// The sortie button gets its state but is then deactivated regardless of it.
			if (detail.is_sortie == 0 && detail.is_maneuver == 0) {
				btn.SetControlState(UIButton.CONTROL_STATE.DISABLED);
			} else {
				btn.SetControlState(UIButton.CONTROL_STATE.NORMAL);
			}
			btn.gameObject.SetActive( false );
			
			// 建設ボタン
			btn = button[1];
			// methodToInvoke names a method of this class as a string, so a renamed handler is not
			// caught at compile time.
			btn.scriptWithMethodToInvoke = this;
			if (detail.is_fortress_build != 0) {
				//砦を作る
				btn.Text = "BUTTON_BUILD";
				btn.methodToInvoke = "ChangeSelectFacilityMode";
				
			} else {
				// The detail button shows only when the land has nonzero max HP and a fortress
				// exists, is being built or is being removed; otherwise it is hidden.
				if( detail.land_info.hp_max != 0 && 
				    ( isFortress || detail.is_now_fortress_build != 0 || detail.is_now_fortress_destroy != 0 ) ) {
					btn.Text = "BUTTON_BASE_DETAIL";
					btn.methodToInvoke = "PushFacilityDetailButton";
				}
				else{
					btn.transform.localScale = Vector3.zero;
				}
			}
			
			// 収集データボタン
			if (detail.is_town_operate == 0) {
				button[2].transform.localScale = Vector3.zero;
			}
			
			// 廃止ボタン
			btn = button[3];
			btn.scriptWithMethodToInvoke = this;
			// Fortress removal takes precedence over land abandonment; with neither allowed the
			// button is hidden.
			if (detail.is_fortress_destroy != 0) {
				btn.Text = "BUTTON_BASEDESTROY";
				btn.methodToInvoke = "PushRemoveFortressButton";
			} else if (detail.is_land_remove != 0) {
				btn.Text = "BUTTON_LANDABANDON";
				btn.methodToInvoke = "PushRemoveLandButton";
			} else {
				button[3].transform.localScale = Vector3.zero;
			}
		}
	}

	//ﾀｲﾏｰ表示
	private void SetTimer( TIMER_TYPE timer_type, int sub_type ){
		// The window is shown and its cancel button wired before the label is drawn.
		SetTimerWIndow( timer_type );

		string str;

		// default shares the fortress branch, so any other timer type also looks up a fortress
		// name from sub_type.
		switch (timer_type) {
		case TIMER_TYPE.BUILD_FORTRESS:
		case TIMER_TYPE.REMOVE_FORTRESS:
		default:
		{
			int tileId = AppGlobal.GetTileIdFromFortressType( sub_type );
			// An unknown fortress type leaves the window shown without drawing a new label.
			if( tileId == 0 ) {
				return ;
			}

			CityTileDataBase.Type type = AppGlobal.GetCityTileType( tileId );
			// The build message is used only for BUILD_FORTRESS and the removal message for every
			// other type reaching here; [BASE_01] becomes the fortress name.
			ushort mlId = ( timer_type == TIMER_TYPE.BUILD_FORTRESS ) ? ML_TABLE.ML_UI_17124_00146 : ML_TABLE.ML_UI_17125_00147;

			str = MLTable.GetString( (ushort)mlId ).Replace( "[BASE_01]", type.name );
		}
			break;
		case TIMER_TYPE.REMOVE_LAND:
			str = MLTable.GetString((ushort)ML_TABLE.ML_UI_17125_00148);
			break;
		}

		// The label is redrawn into the window's system font sprite, centred at the top, then
		// moved to TIMER_TEXT_POSITION and shown.
		SimpleSpriteSystemFont font = m_TimerWindow.m_SystemFontSprite;
		font.InitializeTextSettings();
		font.BeginDraw();
		font.AddText( TIMER_TEXT_UV, str, AppDef.COLOR_WHITE, FontRenderTexture.EAlign.ALIGN_CENTER_TOP );
		font.EndDraw();
		
		font.transform.localPosition = TIMER_TEXT_POSITION;
		font.gameObject.SetActive(true);
	}
	
	private void SetTimerWIndow( TIMER_TYPE timer_type, bool display = true ){
		// display false hides the window; a null return leaves the cancel button and label unset.
		m_TimerWindow = m_SimUI.m_Menu[0].GetComponent<UIMenuU>().SetTimerWindow( display );
		
		if (m_TimerWindow == null) {
			return;
		}

		UIButton btn = m_TimerWindow.m_CancelButton.GetComponent<UIButton>();
		btn.scriptWithMethodToInvoke = this;

		// NONE assigns no handler, so the button keeps whatever name it had before.
		switch (timer_type) {
		case TIMER_TYPE.BUILD_FORTRESS:		btn.methodToInvoke = "PushBuildCancelButton";			break;
		case TIMER_TYPE.REMOVE_FORTRESS:	btn.methodToInvoke = "PushRemoveFortressCancelButton";	break;
		case TIMER_TYPE.REMOVE_LAND:		btn.methodToInvoke = "PushRemoveLandCancelButton";		break;
		}

		m_TimerSprite = m_TimerWindow.transform.parent.FindChild ("TimeLeft").GetComponent<SpriteText>();
	}
	
	//画面がﾀｯﾌﾟされたかに応じて処理をする.
	private void CheckTap() {
		// Taps are ignored while a request is pending; a single tap is then converted to a map
		// position, and taps off the map stop here.
		if (m_NetAccess) {
			return ;
		}

		if (!TouchManager.IsSingleTap()) {
			return ;
		}

		Vector3 posTapScreen = TouchManager.GetTapPosition();
		
		Vector3 posTapMap;

		bool isTapped = m_Area.GetPositionFromScreen( posTapScreen, out posTapMap );

		if( !isTapped ) {
			return ;
		}
	}

	public void Attack() {
	}
	
	public void ReturnMap(){
		// The field id is stored before the button press so the map opens on this field.
		AppGlobal.fieldJumpID = m_DisplayFieldId;
		m_SimUI.m_Menu[1].GetComponent<UICommon>().PushMapButton();
	}

	public void GotoCity(){
		// Sets the city to open to this field before switching.
		AppGlobal.fieldID = m_DisplayFieldId;
		m_SimUI.m_Menu[1].GetComponent<UICommon>().PushCityButton();
	}

	//建設メッセージを返す
	public void ChangeSelectFacilityMode() {
		m_SimUI.SetInvalidInputSecondAll(-1.0f, false);

		SimIndicator.Start();

		// The build scene loads on top of this one; PushBuildFortOk and PushBuildFortCancel later
		// reach its CityBuild as a child of this object.
		Application.LoadLevelAdditiveAsync( "CityBuild" );
	}
	
	//砦建設確認して外部呼び出しボタンの登録
	public void ConfirmBuild( string str ){

		// str is resolved to a tile type. FORTRESS_01 maps directly to its fortress type and has
		// its own message, while any other tile goes through GetFortressTypeFromTileId. The result
		// stays in m_BuildFortressType until PushBuildFortOk sends it.
		CityTileDataBase.Type type = AppGlobal.GetCityTileType(str);

		m_BuildFortressType = (int)FORTRESS_TYPE.NONE;
		
		string strMessage;

		if (type.id == (int)AppDef.Tile.FORTRESS_01) {
			strMessage = MLTable.GetString((ushort)ML_TABLE.ML_UI_17122_00143).Replace( "[BASE_01]", type.name );
			m_BuildFortressType = (int)FORTRESS_TYPE.FORTRESS_01;
		} else {
			strMessage = MLTable.GetString((ushort)ML_TABLE.ML_UI_17124_00145).Replace( "[BASE_01]", type.name );
			m_BuildFortressType = AppGlobal.GetFortressTypeFromTileId(type.id);
		}
		//確認ﾒｯｾｰｼﾞ
		m_SimUI.m_SimWindow.Open( strMessage, GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK_CANCEL, false );
		//前のｻﾌﾞﾒﾆｭｰに戻るボタンがあるとき
		m_SimUI.m_SimWindow.SetOkButtonMethodToInvoke(this, "PushBuildFortOk");
		m_SimUI.m_SimWindow.SetCancelButtonMethodToInvoke(this, "PushBuildFortCancel");
	}

	//砦が建設可能か確認OKボタンが押された
	public void PushBuildFortOk() {
		// Sends the build request, then closes the dialog, any open facility detail and the
		// CityBuild view, which is looked up among this object's children.
		ServerWebAccessMain.Wakeup();
		
		ServerWebRequest req = SimFortressBuild.callDelegate( true, FortressBuild_dlgt, m_DisplayFieldId, m_BuildFortressType );
		
		ServerWebAccessMain.Request( req );
		
		m_NetAccess = true;
		m_NetAccessError = false;
		
		//ﾒｯｾｰｼﾞﾎﾞｯｸｽを消す
		m_SimUI.m_SimWindow.Close();
		
		//詳細画面を消す
		CityFacilityDetail detail = base.GetComponentInChildren<CityFacilityDetail>();
		if( detail != null ){
			detail.Close();
		}
		//建設確認ﾒｯｾｰｼﾞを消す
		base.GetComponentInChildren<CityBuild>().Close();
	}

	// コールバック.
	private CIResponse FortressBuild_dlgt( ServerWebRequest req ) {

		SimFortressBuild.Response res = new	SimFortressBuild.Response();
		
		res.Parse( req.stReturn );
		
		// On success the end time from the reply starts the countdown and the build timer is
		// drawn. Reload then refetches the field so the buttons reflect the new state, with Update
		// off until that reply.
		if( res.res_code == 0 ) {

			m_CompletionTime = res.m_Time;

			SetTimer( TIMER_TYPE.BUILD_FORTRESS, m_BuildFortressType );

			Reload ();

		}
		else {
			// Failure is handled as in the load callback: screen uncovered, EM_ERROR set.
			FadeManager.SetClear();
			
			m_Mode = FieldMapDetail.EXEC_MODE.EM_ERROR;
			m_NetAccessError = true;
		}
		
		m_NetAccess = false;
		
		return res;
	}
	
	//砦が建設可能か確認Cancelボタンが押された
	public void PushBuildFortCancel() {
		//ﾒｯｾｰｼﾞﾎﾞｯｸｽを消す
		m_SimUI.m_SimWindow.Close();
		
		
		//施設詳細画面が表示されていなければﾓｰﾄﾞをﾀｯﾁに
		if(base.GetComponentInChildren<CityFacilityDetail>() == null) {
			// When no facility detail is open, the CityBuild view is put back to its start
			// position.
			base.GetComponentInChildren<CityBuild>().ResetPosition();
		}
	}

	//施設詳細画面を表示する
	public void PushFacilityDetailButton() {
		m_SimUI.SetInvalidInputSecondAll(-1.0f, false);
		
		int tileId = AppGlobal.GetTileIdFromFortressType( m_FieldMapDetailResponse.m_Detail.sub_type );

		// The detail view is parented to this object so PushBuildFortOk can find and close it. It
		// shows the fortress tile for the current sub_type at m_FortressData's level, or level 0
		// without one.
		GameObject prefab = (GameObject)GameObject.Instantiate( ResourceManager.Load("SIM/City/Prefabs/FacilityDetail") );
		prefab.transform.parent = transform;
		
		CityFacilityDetail detail = prefab.GetComponent<CityFacilityDetail>();
		
		detail.SetDisplayTile( tileId, (m_FortressData != null) ? m_FortressData.m_Level : 0 );
	}
	
	//砦撤去確認して外部呼び出しボタンの登録
	private void PushRemoveFortressButton(){
		int tileId = AppGlobal.GetTileIdFromFortressType( m_FieldMapDetailResponse.m_Detail.sub_type );
		CityTileDataBase.Type type = AppGlobal.GetCityTileType( tileId );
		CityTileDataBase.Level level = AppGlobal.GetCityTileLevel( tileId, 1 );

		string strMessage = MLTable.GetString((ushort)ML_TABLE.ML_UI_17113_00078);
		strMessage = strMessage.Replace("[BASE_01]",type.name);
		// The level-1 time is divided twice by 60 with integer division, so 5400 shows 1 and 7200
		// shows 2.
		strMessage = strMessage.Replace("[VALUE_01]",(level.time / 60 / 60).ToString());
		//確認ﾒｯｾｰｼﾞ
		m_SimUI.m_SimWindow.Open( strMessage, GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK_CANCEL, false );
		//前のｻﾌﾞﾒﾆｭｰに戻るボタンがあるとき
		m_SimUI.m_SimWindow.SetOkButtonMethodToInvoke(this, "PushRemoveFortOk");
		m_SimUI.m_SimWindow.SetCancelButtonMethodToInvoke(this, "PushRemoveFortCancel");
	}
	
	//砦が撤去可能か確認OKボタンが押された
	public void PushRemoveFortOk() {
		ServerWebAccessMain.Wakeup();

		// Removal needs only the field id; FortressRemove_dlgt handles the reply.
		ServerWebRequest req = SimFortressRemove.callDelegate( true, FortressRemove_dlgt, m_DisplayFieldId );

		ServerWebAccessMain.Request( req );
		
		m_NetAccess = true;
		m_NetAccessError = false;
		
		//ﾒｯｾｰｼﾞﾎﾞｯｸｽを消す
		m_SimUI.m_SimWindow.Close();
	}

	// コールバック.
	private CIResponse FortressRemove_dlgt( ServerWebRequest req ) {
		
		SimFortressRemove.Response res = new	SimFortressRemove.Response();
		
		res.Parse( req.stReturn );
		
		if( res.res_code == 0 ) {

			// Same flow as the build callback, with the removal timer named after the current
			// fortress sub_type.
			m_CompletionTime = res.m_Time;

			SetTimer( TIMER_TYPE.REMOVE_FORTRESS, m_FieldMapDetailResponse.m_Detail.sub_type );
			
			Reload ();

		}
		else {
			FadeManager.SetClear();

			m_Mode = FieldMapDetail.EXEC_MODE.EM_ERROR;
			m_NetAccessError = true;
		}
		
		m_NetAccess = false;
		
		return res;
	}

	//砦が撤去するか確認Cancelボタンが押された
	public void PushRemoveFortCancel() {
		//ﾒｯｾｰｼﾞﾎﾞｯｸｽを消す
		m_SimUI.m_SimWindow.Close();
	}

	//土地撤去確認して外部呼び出しボタンの登録
	private void PushRemoveLandButton(){
		string strMessage = MLTable.GetString((ushort)ML_TABLE.ML_UI_17114_00079);
		strMessage = strMessage.Replace("[VALUE_01]","1");
		strMessage = strMessage.Replace("[VALUE_02]",4.ToString());
		//確認ﾒｯｾｰｼﾞ
		m_SimUI.m_SimWindow.Open( strMessage, GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK_CANCEL, false );
		//前のｻﾌﾞﾒﾆｭｰに戻るボタンがあるとき
		m_SimUI.m_SimWindow.SetOkButtonMethodToInvoke(this, "PushRemoveLandOk");
		m_SimUI.m_SimWindow.SetCancelButtonMethodToInvoke(this, "PushRemoveLandCancel");
	}
	
	//土地が撤去可能か確認OKボタンが押された
	public void PushRemoveLandOk() {
		ServerWebAccessMain.Wakeup();
		
		// LandRemove_dlgt handles the reply and starts the land-removal timer on success.
		ServerWebRequest req = SimLandRemove.callDelegate( true, LandRemove_dlgt, m_DisplayFieldId );

		ServerWebAccessMain.Request( req );

		m_NetAccess = true;
		m_NetAccessError = false;
		
		//ﾒｯｾｰｼﾞﾎﾞｯｸｽを消す
		m_SimUI.m_SimWindow.Close();
	}
	
	// コールバック.
	private CIResponse LandRemove_dlgt( ServerWebRequest req ) {
		
		SimLandRemove.Response res = new	SimLandRemove.Response();
		
		res.Parse( req.stReturn );
		
		if( res.res_code == 0 ) {
			
			// The land timer has no fortress name, so sub_type 0 is passed.
			m_CompletionTime = res.m_Time;
			
			SetTimer( TIMER_TYPE.REMOVE_LAND, 0 );
			
			Reload ();
			
		}
		else {
			FadeManager.SetClear();
			
			m_Mode = FieldMapDetail.EXEC_MODE.EM_ERROR;
			m_NetAccessError = true;
		}
		
		m_NetAccess = false;
		
		return res;
	}
	//土地が撤去するか確認Cancelボタンが押された
	public void PushRemoveLandCancel() {
		//ﾒｯｾｰｼﾞﾎﾞｯｸｽを消す
		m_SimUI.m_SimWindow.Close();
	}

	//遺跡調査成果OKボタンが押された
	public void PushRuinsCheckOk() {
		m_SimUI.m_SimWindow.Close();
	}

	//遺跡調査
	private CIResponse RuinsCheck_dlgt( ServerWebRequest req ) {
		
		SimRuinsCheck.Response res = new SimRuinsCheck.Response();
		res.Parse(req.stReturn);
		
		if (res.res_code == 0) {

			// On success the ruins flag is cleared and any hint effect destroyed before the result
			// is shown; <BR> in the prize text becomes a newline.
			m_RuinsExist = false;

			if( m_RuinsEffect != null ) {
				Destroy( m_RuinsEffect );
				m_RuinsEffect = null;
			}

			string strMessage = res.m_Response.prize_str.Replace( "<BR>", "\n" );

			//入手.
			if( res.m_Response.ruins_lev == (int)SimRuinsCheck.Response.RUINS_LEV.NONE ) {
				// Resources are refreshed only when ruins_lev is NONE.
				m_SimUI.SetResourceData( res.m_Response.resource );
			}

			m_SimUI.m_SimWindow.Open( strMessage, GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK );
			m_SimUI.m_SimWindow.SetOkButtonMethodToInvoke(this, "PushRuinsCheckOk");
		}
		else {
			FadeManager.SetClear();
			
			m_Mode = FieldMapDetail.EXEC_MODE.EM_ERROR;
			m_NetAccessError = true;
		}
		
		m_NetAccess = false;
		
		return res;
	}

	//ﾀｲﾏｰ表示のｷｬﾝｾﾙﾎﾞﾀﾝを押したとき
	private void PushBuildCancelButton(){
		// Ignored unless the timer window is showing. The end time is zeroed first so Update stops
		// counting, then the window is hidden and the cancel request sent.
		if( ! m_TimerWindow.gameObject.activeInHierarchy ) {
			return ;
		}
		
		m_CompletionTime = (long)0;
		
		SetTimerWIndow( TIMER_TYPE.BUILD_FORTRESS, false );
		
		ServerWebAccessMain.Wakeup();
		
		ServerWebRequest req = SimFortressBuildCancel.callDelegate( true, FortressBuildCancel_dlgt, m_DisplayFieldId );
		
		ServerWebAccessMain.Request( req );
		
		m_NetAccess = true;
		m_NetAccessError = false;
	}
	
	private CIResponse FortressBuildCancel_dlgt( ServerWebRequest req ) {
		
		SimFortressBuildCancel.Response res = new SimFortressBuildCancel.Response();
		res.Parse( req.stReturn );
		
		if (res.res_code == 0) {
			// A successful cancel reloads the field so the buttons match the new server state.
			Reload ();
		}
		else {
			FadeManager.SetClear();

			m_Mode = FieldMapDetail.EXEC_MODE.EM_ERROR;
			m_NetAccessError = true;
		}
		
		m_NetAccess = false;
		
		return res;
	}
	
	private void PushRemoveFortressCancelButton(){
		// Same flow as PushBuildCancelButton, for a fortress removal.
		if( ! m_TimerWindow.gameObject.activeInHierarchy ) {
			return ;
		}
		
		m_CompletionTime = (long)0;
		
		SetTimerWIndow( TIMER_TYPE.REMOVE_FORTRESS, false );
		
		ServerWebAccessMain.Wakeup();
		
		ServerWebRequest req = SimFortressRemoveCancel.callDelegate( true, FortressRemoveCancel_dlgt, m_DisplayFieldId );
		
		ServerWebAccessMain.Request( req );
		
		m_NetAccess = true;
		m_NetAccessError = false;
	}
	
	private CIResponse FortressRemoveCancel_dlgt( ServerWebRequest req ) {
		
		SimFortressRemoveCancel.Response res = new SimFortressRemoveCancel.Response();
		res.Parse( req.stReturn );
		
		if (res.res_code == 0) {
			Reload ();
		}
		else {
			FadeManager.SetClear();

			m_Mode = FieldMapDetail.EXEC_MODE.EM_ERROR;
			m_NetAccessError = true;
		}
		
		m_NetAccess = false;
		
		return res;
	}
	
	private void PushRemoveLandCancelButton(){
		// Same flow as PushBuildCancelButton, for a land removal.
		if( ! m_TimerWindow.gameObject.activeInHierarchy ) {
			return ;
		}
		
		m_CompletionTime = (long)0;
		
		SetTimerWIndow( TIMER_TYPE.REMOVE_LAND, false );
		
		ServerWebAccessMain.Wakeup();
		
		ServerWebRequest req = SimLandRemoveCancel.callDelegate( true, LandRemoveCancel_dlgt, m_DisplayFieldId );
		
		ServerWebAccessMain.Request( req );
		
		m_NetAccess = true;
		m_NetAccessError = false;
	}
	
	private CIResponse LandRemoveCancel_dlgt( ServerWebRequest req ) {
		
		SimLandRemoveCancel.Response res = new SimLandRemoveCancel.Response();
		res.Parse( req.stReturn );
		
		if (res.res_code == 0) {
			Reload ();
		}
		else {
			FadeManager.SetClear();
			
			m_Mode = FieldMapDetail.EXEC_MODE.EM_ERROR;
			m_NetAccessError = true;
		}
		
		m_NetAccess = false;
		
		return res;
	}
		
	/// <summary>
	/// Selects the cancel handler in SetTimerWIndow and the label in SetTimer; NONE is passed only
	/// when hiding the window.
	/// </summary>
	private enum TIMER_TYPE : byte {
		NONE,
		BUILD_FORTRESS,
		REMOVE_FORTRESS,
		REMOVE_LAND
	}
}
