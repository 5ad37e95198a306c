/*
 * Holds the shared menu buttons and routes them to scene changes, external links, the logout
 * confirmation and the "other" folder popup. Most scene buttons set any flags the next scene reads
 * in AppGlobal, then run WaitFadeOut. WaitFadeOut blocks input, runs the optional start and end
 * hooks (wired to City in Start) around a 0.2 s blackout, then loads the scene. Each confirmation
 * window or folder registers a back-key delegate on QuitManager's stack and must unregister and
 * pop it when it closes. City mode gates the calls: the "other" folder opens only in normal mode,
 * and fades are skipped while a server request is running.
 */
using UnityEngine;
using System.Collections;

public class UICommon : MonoBehaviour
{
	/// <summary>
	/// Label that shows the action-play count, written by SetActionCount; when it is null,
	/// SetActionCount does nothing.
	/// </summary>
	public SpriteText m_ActPlayFree = null;
	
	private City m_City = null;
	private FieldMapDetail m_FieldMapDetail = null;
	private WorldCameraControl m_WorldCameraControl = null;
	
	/// <summary>
	/// Set by SetActionCount so that Start does not overwrite a count that was set before Start
	/// ran.
	/// </summary>
	private bool m_SetActPlay = false;

	private System.Action m_WaitFadeOutStartAction = null;
	private System.Action m_WaitFadeOutEndAction = null;

	/// <summary>
	/// The logout confirmation window; TitleOK and TitleCancel destroy it.
	/// </summary>
	private GameObject m_WindowObj = null;
	/// <summary>
	/// Callback passed from the opener into the "other" folder instance, run once when that folder
	/// closes.
	/// </summary>
	private System.Action m_CallbackOtherFolderClose = null;
	/// <summary>
	/// True while this instance has a PushOtherFolderCloseButton back delegate registered, so that
	/// closing the folder or fading out unregisters it only once.
	/// </summary>
	private bool m_bUsingBackDelegate = false;
	
	public void SetWaitFadeOutStartAction( System.Action fos_act  ){
		m_WaitFadeOutStartAction = fos_act;
	}
	
	public void SetWaitFadeOutEndAction( System.Action foe_act  ){
		m_WaitFadeOutEndAction = foe_act;
	}

	/// <summary>
	/// With no City in the scene this counts as normal mode, so PushOtherButton still works outside
	/// the city.
	/// </summary>
	public bool CityModeNormal(){
		if( m_City == null ){
			return true;
		}
		
		return ( m_City.Mode == City.EXEC_MODE.EM_NORMAL );
	}

	public bool CityModeServerRequest(){
		if( m_City == null ){
			return false;
		}
		
		return ( m_City.Mode == City.EXEC_MODE.EM_SERVER_REQUEST );
	}
	
	void Start()
	{
		// The fade hooks are wired only when a City exists; elsewhere WaitFadeOut runs without
		// them.
		m_City = FindObjectOfType( typeof(City) ) as City;
		if( m_City ){
			SetWaitFadeOutStartAction( delegate() {
				m_City.StartReduceProcess();
			});
			SetWaitFadeOutEndAction( delegate() {
				m_City.FadeOutEndAction();
			});
		}
		
		m_FieldMapDetail = FindObjectOfType( typeof(FieldMapDetail) ) as FieldMapDetail;
		m_WorldCameraControl = FindObjectOfType( typeof(WorldCameraControl) ) as WorldCameraControl;

		// デフォルトのアクションポイント数を表示.
		if( !m_SetActPlay ){
			SetActionCount( AppGlobal.resource.actplay_free, AppGlobal.resource.actplay_cp );
		}
	}
	
	void OnDestroy() {
	}
    
	/// <summary>
	/// Writes "free" alone when cp is 0, or "free+cp" otherwise; for example free 3 and cp 2 gives
	/// "3+2".
	/// </summary>
	public void SetActionCount( int free, int cp )
	{
		if( m_ActPlayFree == null )return;
		
		m_ActPlayFree.Text = free.ToString();
		if( cp != 0 ){
			m_ActPlayFree.Text += ( "+" + cp.ToString() );
		}
		m_SetActPlay = true;
	}
	
	// 依頼遷移
	public void PushActionButton()
	{
		StartCoroutine( WaitFadeOut("DungeonSelect", true) );
	}
	
	// ステータス遷移
	public void PushStatusButton()
	{
		StartCoroutine( WaitFadeOut("StatusTop", true) );
	}
	
	// マップ遷移
	public void PushMapButton()
	{
		StartCoroutine( WaitFadeOut("Map", true) );
	}
	
	// 拠点遷移
	public void PushCityButton()
	{
		StartCoroutine( WaitFadeOut("City", true) );
	}
	
	// 部隊編成
	public void PushUnitButton()
	{
		StartCoroutine( WaitFadeOut("UnitEdit", true) );
	}
    
	// 同盟遷移
	public void PushAllianceButton()
	{
		StartCoroutine( WaitFadeOut("AllianceBoot", true) );
	}

	// 同盟管理遷移
	public void PushAllianceRequestButton()
	{
		// These AppGlobal flags are set before the fade so the AllianceBoot scene can read them
		// and go to the matching sub-screen.
		AppGlobal.SetAllianceManageJump( true );
		StartCoroutine( WaitFadeOut("AllianceBoot", true) );
	}

	// 部隊掲示板
	public void PushBoardButton()
	{
		AppGlobal.SetBBSTransition( AppGlobal.BBSTransition.AllianceBBS, true );
		AppGlobal.SetAllianceBBSJump( true );
		StartCoroutine( WaitFadeOut("AllianceBoot", true) );
	}

	// 部隊掲示板
	public void PushJoinBoardButton()
	{
		AppGlobal.SetBBSTransition( AppGlobal.BBSTransition.AllianceJoinBBS, true );
		AppGlobal.SetAllianceBBSJump( true );
		StartCoroutine( WaitFadeOut("AllianceBoot", true) );
	}

	// 世界掲示板
	public void PushWorldBoardButton()
	{
		AppGlobal.SetBBSTransition( AppGlobal.BBSTransition.WorldBBS, true );
		AppGlobal.SetAllianceBBSJump( true );
		StartCoroutine( WaitFadeOut("AllianceBoot", true) );
	}
	
	// 商店遷移
	public void PushShopButton()
	{
		StartCoroutine( WaitFadeOut("Shop", true) );
	}
	
	// プレゼント遷移
	public void PushPresentButton()
	{
		StartCoroutine( WaitFadeOut("Present", true) );
	}
	
	// ランキング遷移
	public void PushRankingButton()
	{
		StartCoroutine( WaitFadeOut("Ranking", true) );
	}
	
	// プロフィール遷移
	public void PushProfileButton()
	{
		StartCoroutine( WaitFadeOut("ProfileTop", true) );
	}
	
	// オークション遷移
	public void PushAuctionButton()
	{
		StartCoroutine( WaitFadeOut("AuctionTop", true) );
	}
	
	// ヘルプボタン.
	public void PushHelpButton()
	{
		BundleInfo.OpenURL( ServerComWork.stHelpURL );
	}
	
	public void PushInviteButton()
	{
		SceneTransitionScript.LoadLevel("InviteTest");   //　インビテーションをタップ
	}
	
	public void PushMyPageButton()
	{
		// Called without the indicator argument, WaitFadeOut uses the one-argument overload, which
		// passes false, so no indicator is shown.
		StartCoroutine( WaitFadeOut("MyPage", true) );//　遷移元や遷移先を変えるのでシーン遷移が必要。
	}

	public void PushChatButton()
	{
		StartCoroutine( WaitFadeOut("Chat") );//　チャット画面への遷移
	}

	public void PushNewsChatButton()
	{
		StartCoroutine( WaitFadeOut("Chat") );//　チャット画面への遷移
	}

	public void PushNewsArenaButton()
	{
		AppGlobal.SetArenaTransition( AppGlobal.ArenaTransition.Raid );	// アリーナ遷移時に襲撃モードへ
		StartCoroutine( WaitFadeOut("ArenaTop") );//　アリーナ画面への遷移
	}

	public void PushNewsDebArenaButton()
	{
		AppGlobal.SetArenaTransition( AppGlobal.ArenaTransition.DebrisRaid );	// アリーナ遷移時に復興者の痕跡攻略へ
		StartCoroutine( WaitFadeOut("ArenaTop") );//　アリーナ画面への遷移
	}
	
	public void PushMagnapediaButton()
	{
		BundleInfo.OpenURL( ServerComWork.stMagnaURL );   //　Webページを開く
	}
	
	public void PushArenaButton()
	{
		StartCoroutine( WaitFadeOut("ArenaTop") );//　アリーナ画面へ遷移.
	}

	public void StartWaitFadeOut( string name, bool indicator_start = true )
	{
		StartCoroutine( WaitFadeOut(name, indicator_start) );
	}

	// タイトルに戻る　Yes/No 選択用のウインドウを表示.
	public void PushTitleButton()
	{
		ReturnToTitle();
	}

	// Yes で　ログアウト実行
	void TitleOK()
	{
		// クリック判定をブロック.
		if( UIManager.instance ){
			UIManager.instance.LockInput();
		}

		// インジケーター.
		IndicatorView.Start();
		
		// 通信.
		ServerWebAccessMain.Wakeup();
		// On success Logout_ToTitle_dlgt fades to "title"; on error Logout_Error_dlgt only clears
		// the input block.
		var req = BasePlayerLogout.callDelegate( true, Logout_ToTitle_dlgt, Logout_Error_dlgt );
		ServerWebAccessMain.Request( req );
		
		// Back入力無効化.
		QuitManager.UnregisterBackDelegate( TitleCancel );
		QuitManager.PopBackDelegate();
		
		Destroy( m_WindowObj );
	}

	// No が選択されたときの挙動.
	void TitleCancel()
	{
		QuitManager.UnregisterBackDelegate( TitleCancel );
		QuitManager.PopBackDelegate();
		
		Destroy( m_WindowObj );
	}

	/// <summary>
	/// Builds the OK/Cancel window one unit lower in z than this object. Its buttons call TitleOK
	/// and TitleCancel by method name, so renaming either breaks the buttons without a compile
	/// error.
	/// </summary>
	void ReturnToTitle(){
		m_WindowObj = Instantiate( ResourceManager.Load("Window/GenericWindow") ) as GameObject;
		SceneManager.AppendSceneRoot( m_WindowObj );
		
		m_WindowObj.transform.position = new Vector3( 0.0f, 0.0f, (transform.position.z-1.0f) );
		
		GenericWindow gw = m_WindowObj.GetComponent<GenericWindow>();
		gw.m_ButtonType = GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK_CANCEL;
		gw.m_IsBgPlate = true;
		gw.m_IsCloseButton = false;
		gw.SetText( MLTable.GetString( 285 ) );
		
		UIButton okUIButton = gw.m_OkButton.GetComponent<UIButton>();
		okUIButton.scriptWithMethodToInvoke = this;
		okUIButton.methodToInvoke = "TitleOK";
		
		UIButton cancelUIButton = gw.m_CancelButton.GetComponent<UIButton>();
		cancelUIButton.scriptWithMethodToInvoke = this;
		cancelUIButton.methodToInvoke = "TitleCancel";

		// The back key acts as Cancel for as long as the window is open.
		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate( this.TitleCancel );
	}
	
	// ログアウトして　タイトルに戻る.
	CIResponse Logout_ToTitle_dlgt( ServerWebRequest req )
	{
		// Returns an empty response object after starting the fade; the fade uses no indicator.
		BasePlayerLogout.Response basePlayerLogoutResponse = new BasePlayerLogout.Response();

		StartCoroutine( WaitFadeOut( "title" ) );
		
		return basePlayerLogoutResponse;
	}

	// logout 通信のエラー時の動きを指定するデリゲート関数.
	void Logout_Error_dlgt( ServerConst.RESPONSE_TYPE type, bool isFatal )
	{
		// クリック判定禁止を解除.
		if( UIManager.instance ){
			UIManager.instance.blockInput = false;
		}
	}
	
	public void PushNewsButton()
	{
		BundleInfo.OpenURL( ServerComWork.stNewsURL );
	}
	
	public void PushEMailAddressButton()
	{
		StartCoroutine( ReturnToEMailAddress() );
	}
	
	/// <summary>
	/// Shows the confirmation dialog, then checks ErrorDialog's last status once per frame. OK
	/// sends a logout that leads to the AccountChange scene, with no error handler; CANCEL ends the
	/// check; any other status waits one more frame.
	/// </summary>
	System.Collections.IEnumerator ReturnToEMailAddress()
	{
		// メールアドレス本登録するとゲームリセットされるよ、みたいなエラーダイアログ表示.
		ErrorDialog.Context ct;
		ct.fatal = false;
		ct.text = MLTable.GetString( 323 );
		ct.buttonType = GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK_CANCEL;
		ErrorDialog.SetDialog( ct );
		
		while( true )
		{
			switch( ErrorDialog.GetLastStatus() )
			{
			case ErrorDialog.EndStatus.OK :
			{
				// ログアウト処理（本登録画面へ遷移）
				ServerWebAccessMain.Wakeup();
				var req = BasePlayerLogout.callDelegate( true, Logout_ToAcountChange_dlgt, null );
				ServerWebAccessMain.Request( req );
				
				yield break;
			}
			case ErrorDialog.EndStatus.CANCEL :
				yield break;
			}
			
			yield return null;
		}
	}
	
	// ログアウトして　メールアドレス本登録画面へ遷移.
	CIResponse Logout_ToAcountChange_dlgt( ServerWebRequest req )
	{
		BasePlayerLogout.Response basePlayerLogoutResponse = new BasePlayerLogout.Response();
		
		StartCoroutine( WaitFadeOut( "AccountChange" ) );
		
		return basePlayerLogoutResponse;
	}

	// 警告ボタン
	public void PushWarningButton()
	{
		// Tab index read by the UnitTaskView scene; 3 selects the raid warning list, and 0 and 1
		// are used below for sortie and return.
		AppGlobal.UnitTaskViewFirstTabID = 3;	// レイド警告リストの位置.
		StartCoroutine( WaitFadeOut("UnitTaskView", true) );
	}

	// 戦歴ボタン
	public void PushReportButton()
	{
		StartCoroutine( WaitFadeOut("Report", true) );
	}

	// メールへ遷移するボタン
	public void PushMailButton()
	{
		StartCoroutine( WaitFadeOut("Mail", true) );
	}

	// サポートボタンをタップした.
	public void PushSupportButton()
	{
		// Nothing happens when the scene has no SupportButtonScript. The three callbacks enter
		// external-transfer mode when the support view opens, leave it and reload when the view
		// closes with an updated list, and jump to a profile when scout is tapped.
		SupportButtonScript indicator = FindObjectOfType( typeof(SupportButtonScript) ) as SupportButtonScript;
		if( indicator != null ){
			// サポートメニュー遷移挙動.
			System.Action send_hideProc = delegate()
			{
				StartExternalTransfer();
			};
			System.Action<bool> recv_hideProc = delegate(bool listUpdate)
			{
				EndExternalTransfer();
				// 更新したか.
				if( listUpdate ){
					// シーン再読み込み.
					Reload();
				}
			};
			
			indicator.TapButton( send_hideProc, recv_hideProc, PushSupportUserButton );
		}
	}

	// サポート画面内のスカウトボタンをタップした.
	void PushSupportUserButton( int user_id )
	{
		AppGlobal.SetUserIDForProfile( user_id );
		PushProfileButton();
	}

	// 遺跡一覧に遷移.
	public void PushRuinButton()
	{
		StartCoroutine( WaitFadeOut("Ruin", true) );
	}

	// 遺跡一覧に遷移.
	public void PushRuinAllianceButton()
	{
		PushRuinButton();
	}

	public void PushInformationWindowButton()
	{
	}

	// 建設ボタン.
	public void PushBuildButton()
	{
		// City takes precedence; FieldMapDetail is used only when no City was found.
		if( m_City ){
			m_City.ChangeSelectFacilityMode();
		}else
		if( m_FieldMapDetail ){
			m_FieldMapDetail.ChangeSelectFacilityMode();	// ※移動可能領土なら建築削除できる.
		}
	}
	
	/// <summary>
	/// Called on a newly created "other" folder instance so that its close button and the back key
	/// both reach PushOtherFolderCloseButton.
	/// </summary>
	public void InitWindow( System.Action action_func )
	{
		m_CallbackOtherFolderClose = action_func;

		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate( this.PushOtherFolderCloseButton );
		
		m_bUsingBackDelegate = true;
	}
	
	// その他ボタン.
	public void PushOtherButton()
	{
		if( !CityModeNormal() ){
			return;
		}
		
		// The folder prefab carries its own UICommon. The opener's pending close callback moves to
		// that instance and is cleared here so it runs only once.
		GameObject tmp = Instantiate( ResourceManager.Load("SIM/UI/OtherFolder") ) as GameObject;
		SceneManager.AppendSceneRoot( tmp );
		
		UICommon component = tmp.GetComponent<UICommon>();
		component.InitWindow( m_CallbackOtherFolderClose );
		m_CallbackOtherFolderClose = null;
		
		if( m_City ){
			// Leaving normal mode makes later PushOtherButton calls return early until the folder
			// closes.
			m_City.Mode = City.EXEC_MODE.EM_MENU;
		}
	}

	// その他画面を閉じたときに行う処理（「閉じる」ボタン処理と、Back入力に対する処理）
	public void PushOtherFolderCloseButton()
	{
		if( m_bUsingBackDelegate ){
			m_bUsingBackDelegate = false;

			QuitManager.UnregisterBackDelegate( this.PushOtherFolderCloseButton );
			QuitManager.PopBackDelegate();
		}
		
		Destroy( this.gameObject );

		if( m_City ){
			m_City.Mode = City.EXEC_MODE.EM_NORMAL;
		}
		
		if( m_CallbackOtherFolderClose != null ){
			m_CallbackOtherFolderClose();
			m_CallbackOtherFolderClose = null;
		}
	}

	// レイド出撃画面へ.
	public void PushUnitTaskViewSortieButton()
	{
		AppGlobal.UnitTaskViewFirstTabID = 0;	// レイド出撃リストの位置.
		StartCoroutine( WaitFadeOut("UnitTaskView", true) );
	}

	// レイド帰還画面へ.
	public void PushUnitTaskViewReturnButton()
	{
		AppGlobal.UnitTaskViewFirstTabID = 1;	// レイド帰還リストの位置.
		StartCoroutine( WaitFadeOut("UnitTaskView", true) );
	}
	
	// 司令官スカウト.
	public void PushCommanderEmployButton()
	{
		AppGlobal.EmployMode = AppGlobal.EMPLOY_MODE.COMMANDER_EMPLOY;
		StartCoroutine( WaitFadeOut("CommanderEmployment", true) );
	}
		
	// 上級士官スカウト.
	public void PushExecutiveEmployButton()
	{
		AppGlobal.EmployMode = AppGlobal.EMPLOY_MODE.EXECUTIVE_EMPLOY;
		StartCoroutine( WaitFadeOut("CommanderEmployment", true) );
	}
	
	/// <summary>
	/// Same as the two-argument form with indicator_start false.
	/// </summary>
	public System.Collections.IEnumerator WaitFadeOut( string next_scene )
	{
		return WaitFadeOut( next_scene, false );
	}
	
	public System.Collections.IEnumerator WaitFadeOut( string next_scene, bool indicator_start )
	{
		// A fade that starts during a server request ends at once, and the scene does not change.
		if( CityModeServerRequest() ){
			yield break;
		}
		
		// Clears any back delegate left by an open folder before the scene changes.
		if( m_bUsingBackDelegate ){
			m_bUsingBackDelegate = false;
			
			QuitManager.UnregisterBackDelegate( this.PushOtherFolderCloseButton );
			QuitManager.PopBackDelegate();
		}
		
		// 遷移先のシーンのデータをプリフェッチキューに詰め込む.
		CNetworkPrefetch.instance.Prefetch( next_scene );
		
		UIManager ui_mng =FindObjectOfType( typeof(UIManager) ) as UIManager;
		if( ui_mng != null ){
			ui_mng.blockInput = true;
		}
		
		if( m_WaitFadeOutStartAction != null ){
			m_WaitFadeOutStartAction();
		}

		// The 0.2 s blackout matches the wait below, so the indicator, the end hook and the scene
		// load all happen after the screen is black.
		FadeManager.BlackOut(0.2f);
		
		yield return new WaitForSeconds(0.2f);

		
		if( indicator_start ){
			IndicatorView.Start();
		}
		
		if( m_WaitFadeOutEndAction != null ){
			m_WaitFadeOutEndAction();
		}
		
		SceneTransitionScript.LoadLevel(next_scene);
	}

	public void StartExternalTransfer()
	{
		// City mode is changed only when no WorldCameraControl was found.
		if( m_WorldCameraControl ){
		}else
		if( m_City ){
			City.SetExternalTransferMode();	// 外部遷移前に外部遷移モードに設定する.
		}
	}
	
	public void EndExternalTransfer()
	{
		if( m_WorldCameraControl ){
		}else
		if( m_City ){
			City.SetNormalMode();	// 外部遷移から戻ったら通常モードに戻す.
		}
		
		// 好感度演出のためのバグ回避用.
		SimUI simui = FindObjectOfType( typeof(SimUI) ) as SimUI;
		if( simui ){
			// Passes 1.0, true and -1.5 (written as -0.5-1.0) to the SimUI found in the scene, if
			// there is one.
			simui.SetInvalidInputSecond( 1.0f, true, (-0.5f-1.0f) );
		}
	}
	
	/// <summary>
	/// The world map reloads its fields; otherwise City reloads, if a City is present.
	/// </summary>
	public void Reload()
	{
		if( m_WorldCameraControl ){
			m_WorldCameraControl.ReloadFields();
		}else
		if( m_City ){
			City.Reload();
		}
	}
	
	// 各UIButton（クリック対象）に決定SEをセット.
	public void SetButtonDecideSE()
	{
		// When the sound instance is missing, au stays null and every button's click sound is
		// cleared. Inactive child buttons are not included.
		var audioSource = SEManager.GetSEInstance( "SE_00_SELECT" );
		var au = (AudioSource)null;
		if( audioSource ){
			au = audioSource.GetComponent<AudioSource>();
		}
		foreach( var button in GetComponentsInChildren<UIButton>() ){
			button.soundOnClick = au;
		}
	}
	
	// チュートリアル矢印の対象(MenuWindowButtonのボタン番号).
	public static class ARROW_TARGET
	{
		/// <summary>
		/// Tutorial arrow target for the "other scene" menu entry; its value is the city button's
		/// number.
		/// </summary>
		public const byte MENU_OTHER_SCENE_BUTTON = MenuWindowButton.BUTTON_CITY;
	}

	// チュートリアル矢印を表示/非表示にする.
	public void SetTutorialArrow( byte button )
	{
		MenuWindowButton indicator = FindObjectOfType( typeof(MenuWindowButton) ) as MenuWindowButton;
		if( indicator != null ){
			indicator.SetTutorialArrow( button );
		}
	}
}
