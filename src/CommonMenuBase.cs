/*
 * Base class for menu scenes. Start blacks the screen and locks input, then waits for the global
 * loader, runs the subclass CoStart, and waits until the subclass sets isStarted. After that it
 * fades in over 0.2 seconds, unlocks input and calls OnBeginMainLoop. CoExitScene reverses this:
 * it prefetches, locks, fades out and loads the next scene, whose name is later passed to
 * OnDestoryCommonMenuBase. Static helpers cover button state and text lines; instance methods
 * cover telop messages, the tutorial arrow and error reporting.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu("Scripts/CommonMenu/Base")]
public abstract class CommonMenuBase : CommonMenuNetwork
{
	public enum ERROR_LEVEL
	{
		WARNNING,
		FATAL_MENU,
		FATAL_APPLICATION,
	}

	public UIManager	managerUI;
	public GameObject	prefabTelop;
	public GameObject	prefabTutorialArrow;

	/// <summary>
	/// Set by subclasses when CoStart's setup is done; CoLocalStart polls it every frame, and the
	/// screen stays black and locked until then.
	/// </summary>
	protected bool		isStarted;
	/// <summary>
	/// Makes lock and unlock act only on a state change, so repeated calls neither stack the
	/// indicator nor leave input locked twice.
	/// </summary>
	protected bool		isLoadingLocked;
	protected string	stringNextSceneName;

	protected GameObject	objectTelop;

	// Loading Display
	public bool IsLoadingLocked()
	{
		return isLoadingLocked;
	}

	public void LoadingLock()
	{
		if( !isLoadingLocked ) {
			IndicatorView.Start();
			managerUI.LockInput();

			isLoadingLocked = true;
		}
	}

	public void LoadingUnlock()
	{
		if( isLoadingLocked ) {
			IndicatorView.Stop();
			managerUI.UnlockInput();

			isLoadingLocked = false;
		}
	}

	// abstract method.
	public abstract IEnumerator CoStart();

	// Use this for initialization
	private void Start()
	{
		isLoadingLocked = false;
		isStarted = false;

		DispTutorialArrow( false );

		FadeManager.SetBlack();
		LoadingLock();

		StartCoroutine( CoLocalStart() );

	}

	private IEnumerator CoLocalStart()
	{
		stringNextSceneName = string.Empty;
		
		while(GlobalLoader.GetGlobalScript() == null) {
			yield return null;
		}

		StartCoroutine( CoStart() );

		// 各画面で設定したisStartedのflagが立つか待つ
		while(!isStarted) {
			yield return null;
		}

		FadeManager.BlackIn( 0.2f );
		yield return new WaitForSeconds(0.2f);
		LoadingUnlock();

		OnBeginMainLoop();

		yield return null;
	}

	public virtual void OnDestoryCommonMenuBase( string _next_scene_name )
	{
	}

	private void OnDestroy()
	{
		if(objectTelop != null) {
			objectTelop = null;
		}

		OnDestoryCommonMenuBase( stringNextSceneName );
	}


	// Exit Scene
	public IEnumerator CoExitScene( string _next_scene_name, bool _is_scene_start, bool _is_invalid_low_memory = false )
	{
		CNetworkPrefetch.instance.Prefetch( _next_scene_name );

		stringNextSceneName = _next_scene_name;
		LoadingLock();

		// With _is_scene_start the fade is skipped and loading begins at once. Otherwise a
		// fade-out starts unless one is already running, and the coroutine waits for the BLACK
		// state.
		if( !_is_scene_start ) {
			if(FadeManager.GetState() != FadeManager.State.BLACK_OUT) {
				FadeManager.BlackOut( 0.2f );
			}

			while( FadeManager.GetState() != FadeManager.State.BLACK ) {
				yield return null;
			}
		}

		// _is_invalid_low_memory chooses SceneManager.LoadLevel instead of
		// SceneTransitionScript.LoadLevel.
		if( _is_invalid_low_memory ) {
			SceneManager.LoadLevel( _next_scene_name );
		}
		else {
			SceneTransitionScript.LoadLevel( _next_scene_name );
		}

		yield return null;
	}

	/// <summary>
	/// Sends PushOtherButton only when no object named "OtherFolder(Clone)" exists yet.
	/// </summary>
	private void TapMenu()
	{
		GameObject gObj = GameObject.Find("OtherFolder(Clone)");
		if( gObj == null ) {
			UICommon uiCommon = GetComponent<UICommon>();
			if( uiCommon != null ) {
				uiCommon.SendMessage( "PushOtherButton" );
			}
		}
	}

	/// <summary>
	/// Sets label alpha to 0.5 for a disabled button and 1.0 for an enabled one; a
	/// SystemText_Active2Script label takes precedence over a SpriteText label.
	/// </summary>
	public static void ChangeValidButton( UIButton _button_target, bool _is_valid )
	{
		_button_target.controlIsEnabled = _is_valid;

		float	alpha_mask = 0.5f;
		if( _is_valid ) {
			alpha_mask = 1.0f;
		}

		SystemText_Active2Script	system_text = _button_target.gameObject.GetComponentInChildren<SystemText_Active2Script>();
		if(system_text != null) {
			system_text.m_Color = new Color( system_text.m_Color.r, system_text.m_Color.g, system_text.m_Color.b, alpha_mask );
		}
		else {
			SpriteText	sprite_text = _button_target.gameObject.GetComponentInChildren<SpriteText>();
			if(sprite_text != null) {
				sprite_text.Color = new Color( sprite_text.color.r, sprite_text.color.g, sprite_text.color.b, alpha_mask );
			}
		}
	}

	/// <summary>
	/// Fills the labels line by line. Lines beyond the label count are dropped and leftover labels
	/// are emptied; for example, "A\nB" into three labels gives "A", "B" and "".
	/// </summary>
	public static void SetStringLines(ref List<SystemText_Active2Script> _list_text, string _string_input)
	{
		string[]	str_arr = _string_input.Split(new char[]{'\n'});

		int idx = 0;
		for(; idx < str_arr.Length && idx < _list_text.Count; ++idx) {
			_list_text[idx].Text = str_arr[idx];
		}
		for(; idx < _list_text.Count; ++idx) {
			_list_text[idx].Text = string.Empty;
		}
	}

	public static void SetActiveScale(GameObject _game_object, bool _is_active)
	{
		if( _is_active ) {
			_game_object.transform.localScale = Vector3.one;
		}
		else {
			_game_object.transform.localScale = Vector3.zero;
		}
	}

	public void AddTelopWebText( string _telop_text )
	{
		AddTelopText( HTMLUtility.ProcessNewLine(_telop_text) );
	}

	public void AddTelopText( string _telop_text )
	{
		// The telop is created lazily on the first message.
		if( objectTelop == null ) {
			//Telop初期化
			if(prefabTelop != null) {
				objectTelop = (Instantiate( prefabTelop ) as GameObject);
				objectTelop.SetActive( true );
			}
		}

		if( objectTelop != null ) {

			InformationBarScript script = objectTelop.GetComponent<InformationBarScript>();
			if( script != null ) {

				// Shows the message for 0.1 seconds per character, clamped to 1.5–5. For example,
				// 10 characters give 1.5, 30 give 3 and 80 give 5.
				float	view_sec = (float)_telop_text.Length * 0.1f;
				if( view_sec < 1.5f ) {
					view_sec = 1.5f;
				}
				else if( view_sec > 5.0f ) {
					view_sec = 5.0f;
				}
				script.PushMessage( _telop_text, view_sec );

			}
			else {
				// Without InformationBarScript the reference is dropped, so the next call
				// instantiates the telop prefab again.
				objectTelop = null;
			}
		}
	}

	// Tutorial用
	public void DispTutorialArrow(bool _is_disp)
	{
		if( prefabTutorialArrow != null ) {
			prefabTutorialArrow.SetActive( _is_disp );
		}
	}
	/// <summary>
	/// Moves the arrow to the parent's position, 0.5 lower on z, and shows it; unlike the bool
	/// overload, it requires prefabTutorialArrow to be set.
	/// </summary>
	public void DispTutorialArrow(GameObject _object_parent)
	{
		Vector3	position = _object_parent.transform.position;
		position.z -= 0.5f;
		prefabTutorialArrow.transform.position = position;

		prefabTutorialArrow.SetActive( true );
	}


	/// <summary>
	/// A WARNNING goes to the telop. Both fatal levels open an OK error dialog, marked fatal only
	/// for FATAL_APPLICATION, and a coroutine waits for that dialog to close.
	/// </summary>
	public void CallErrorMessage(string _error_message, ERROR_LEVEL _enum_error_level)
	{
		if(_enum_error_level == ERROR_LEVEL.WARNNING) {
			// 警告表示
			AddTelopWebText( _error_message );
		}
		else {
			// エラー表示
			ErrorDialog.Context	context;
			context.fatal 		= _enum_error_level == ERROR_LEVEL.FATAL_APPLICATION;
			context.text		= ServerUtility.PrepareErrorMessage(_error_message);
			context.buttonType	= GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK;
			
			ErrorDialog.SetDialog(context);

			StartCoroutine( CoCheckFatalErrorDialog(context.fatal) );
		}
	}

	private IEnumerator CoCheckFatalErrorDialog(bool _is_fatal_error_application)
	{
		// Polls every frame until the dialog reports OK, then tells ExitFatalError whether the
		// error was application-level.
		while(ErrorDialog.GetLastStatus() != ErrorDialog.EndStatus.OK) {
			yield return null;
		}

		// メニューを終了する
		ExitFatalError( _is_fatal_error_application );

		yield return null;
	}

	/// <summary>
	/// オーバーライド用 エラーダイアログが閉じられたときに呼ばれる
	/// </summary>
	public virtual void ExitFatalError(bool _is_fatal_error_application)
	{
	}

	/// <summary>
	/// Hook called once, after the fade-in finishes and input is unlocked.
	/// </summary>
	public virtual void OnBeginMainLoop()
	{
	}
}
