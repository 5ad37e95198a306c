/*
 * Handles the escape key each frame. A press runs the registered back callbacks, returns to an
 * earlier scene, or opens the native quit dialog. ChangeScene is meant to be called on every scene
 * change: it clears per-scene state, empties the scene history on top or ignored scenes, and
 * pushes the new name. Update tries the back delegate first, then the go-back-from-top flag, then
 * the quit dialog, then a plain scene pop. All static calls except IsExist and IsBackKeyDown
 * dereference m_instance, which Awake sets.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/**
 * 終了ダイアログ管理.
 */
public class QuitManager : MonoBehaviour {
	/**
	 * 状態.
	 */
	protected enum State {
		NORMAL,				// 通常.
		QUIT_DIALOG,		// 終了ダイアログ.
	}

	//================================================================================
	// スタティック
	//================================================================================
	/**
	 * インスタンス取得.
	 */
	protected static QuitManager m_instance = null;
	public static bool IsExist(){
		return (m_instance != null);
	}

	/**
	 * 戻るデリゲートをセット.
	 */
	public static void RegisterBackDelegate( System.Action dlgt ){
		// When a delegate already exists, removing before adding keeps a repeated registration
		// from running twice; the callback moves to the end of the invocation list.
		if( m_instance.m_backDelegate == null ){
			m_instance.m_backDelegate = dlgt;
		}else{
			m_instance.m_backDelegate -= dlgt;
			m_instance.m_backDelegate += dlgt;
		}
	}
	/**
	 * 戻るデリゲートをクリア.
	 */
	public static void UnregisterBackDelegate( System.Action dlgt ){
		if( m_instance.m_backDelegate != null ){
			m_instance.m_backDelegate -= dlgt;
		}
	}

	/**
	 * 戻るデリゲートをプッシュ.
	 */
	public static void PushBackDelegate(){
		if( m_instance.m_backDelegate != null ){
			// Saves the combined callback and clears it, so a nested screen can register its own
			// until PopBackDelegate restores it; nothing is pushed when no delegate is set.
			m_instance.m_backDelegateStack.Push( m_instance.m_backDelegate );
			m_instance.m_backDelegate = null;
		}
	}
	/**
	 * 戻るデリゲートをポップ.
	 */
	public static void PopBackDelegate(){
		// An empty stack leaves the current delegate unchanged.
		if( m_instance.m_backDelegateStack.Count > 0 ){
			m_instance.m_backDelegate = m_instance.m_backDelegateStack.Pop();
		}
	}

	/**
	 * トップシーン以外で戻るボタンを押したら戻るを有効にする.
	 */
	public static void EnableGoBackFromTop(){
		m_instance.m_goBackFromTop = true;
	}

	/**
	 * 終了ダイアログを表示しているか.
	 */
	public static bool IsDispQuitDialog(){
		return (m_instance.m_state == State.QUIT_DIALOG );
	}
	/**
	 * 終了ダイアログを強制終了させます.
	 */
	public static void ForceCancelQuitDialog(){
		ErrorDialog.CloseDialog();
		m_instance.m_state = State.NORMAL;
	}

	/**
	 * シーンスタックをプッシュ.
	 */
	public static void PushSceneStack( string sceneName ){
		m_instance.m_sceneStack.Push( sceneName );
	}

	/**
	 * シーンが切り替わったときの呼び出し.
	 */
	public static void ChangeScene( string nowScene ){
		// Per-scene delegates and flags are cleared first, so callbacks from the previous scene
		// never fire in the new one.
		m_instance.changeSceneClear();

		// トップシーンに移動したらスタックを空にする.
		if( m_instance.isTopScene( nowScene ) || m_instance.isIgnoreScene( nowScene ) ){
			// Example: after City and then a scene in neither table, the history is [City, that
			// scene]; moving to Shop then resets it to [Shop].
			m_instance.m_sceneStack.Clear();
		}

		// スタックにいれとく.
		PushSceneStack( nowScene );
	}

	/**
	 * 強制トップシーンリクエスト.
	 */
	public static void ForceTopSceneRequest(){
		m_instance.m_forceTopScene = true;
	}

	/**
	 * バックボタンを無効化するかのフラグを切り替える.
	 */
	public static void ForceDisableBackButton( bool f ){
		m_instance.m_forceDisableBackButton = f;
	}

	/**
	 * BackKey押下検知.
	 */
	public static bool IsDetectBack(){
		//================================================================================
		// エラダイ開いてない
		// サーバ通信してないとき.
		// てかシーン遷移中じゃないとき.
		if( IsBackKeyDown() &&
				ErrorDialog.IsOpen() == false &&
				m_instance.m_forceDisableBackButton == false &&
				ServerWebAccessMain.IsWaiting() == true &&
				SceneManager.IsLoading() == false &&
				FadeManager.IsFading() == false ){
			return true;
		}
		//================================================================================
		return false;
	}
	/// <summary>
	/// GetKeyDown is true only on the frame the key goes down, so holding escape triggers one back
	/// action.
	/// </summary>
	public static bool IsBackKeyDown(){
		// 戻るキー(escape)押下.
		return Input.GetKeyDown( "escape" );
	}

	//================================================================================
	// メンバ変数.
	//================================================================================
	protected State m_state;
	/// <summary>
	/// Combined callback for the current screen; when set, it takes priority over all scene
	/// navigation in Update.
	/// </summary>
	protected System.Action m_backDelegate = null;
	protected Stack<System.Action> m_backDelegateStack = null;

	/// <summary>
	/// Scene name history that goBackScene pops from.
	/// </summary>
	protected Stack<string> m_sceneStack = null;
	protected System.Collections.Generic.HashSet<string> m_topScene = null;
	protected System.Collections.Generic.HashSet<string> m_ignoreScene = null;
	/// <summary>
	/// Set by EnableGoBackFromTop; makes back pop the history even on a top scene instead of
	/// showing the quit dialog.
	/// </summary>
	protected bool m_goBackFromTop = false;
	protected bool m_forceTopScene = false;
	protected bool m_forceDisableBackButton = false;		// ぐるぐる表示中などバックボタンを押せないようにするときに使う.

	// 終了ダイアログを表示するトップシーンテーブル.
	protected readonly string[] m_topSceneName = {
		"logo",
		"title",
		"City",
		"Map",
		"UnitEdit",
		"AllianceTOP",
		"AllianceTOPOthers",
		"Shop",
		"Report",
		"Mail",
		"Ranking",
		"ProfileTop",
		"Present",
		"ArenaTop",
		"AuctionTop",
		"DungeonSelect",

		"OpeningStart",
		"OpeningMiddle",
		"OpeningEnd",
		"OpeningRing",

		"UserNameEntry",
		"HomeSelect",
		"JobDecide",
		"OpeningPack",
		"LoginBonus",

		"Ending",
		"Ending01",
		"Ending02",
		"Ending03",
		"AllianceRoll",
	};
	// 無視シーンテーブル.
	protected readonly string[] m_ignoreSceneName = {
		"bootstrap",
		"preboot",
		"StartupCheck",
		"LoadAsset",
		"IAPSetup",
		"NotificationSetup",

		"AllianceBoot",
		"AllianceReboot",
	};

	//================================================================================
	// メンバ関数.
	//================================================================================
	/**
	 * シーンが切り替わったら呼び出すクリア.
	 */
	protected void changeSceneClear(){
		m_goBackFromTop = false;
		m_backDelegate = null;
		// The delegate stack is emptied too, so pushes made in one scene never carry into the
		// next.
		m_backDelegateStack.Clear();
		m_forceTopScene = false;
		m_forceDisableBackButton = false;
	}

	/**
	 * 戻る.
	 */
	protected void goBackScene(){
		// With no history there is nowhere to return, so nothing is loaded and per-scene state is
		// kept.
		if( m_sceneStack.Count <= 0 ){
			return;
		}

		string backSceneName = m_sceneStack.Pop();
		SceneManager.LoadLevelBack( backSceneName );
		// Clears after the load request, dropping the callbacks and flags of the screen being
		// left.
		changeSceneClear();
	}

	/**
	 * ダイアログ表示.
	 */
	protected void dispQuitDialog(){
		NativeService.QuitApplicationDialogue();
	}

	/**
	 * トップシーンか確認.
	 */
	protected bool isTopScene( string sceneName ){
		return m_topScene.Contains( sceneName );
	}
	protected bool isIgnoreScene( string sceneName ){
		return m_ignoreScene.Contains( sceneName );
	}

	//================================================================================
	// MonoBehaviour
	//================================================================================
	/**
	 * 初期化.
	 */
	private void Awake(){
		m_instance = this;
		m_backDelegate = null;
		m_backDelegateStack = new Stack<System.Action>();

		m_sceneStack = new Stack<string>();

		// Hash sets give fast Contains for isTopScene and isIgnoreScene; matching is
		// case-sensitive, so "city" does not match "City".
		m_topScene = new System.Collections.Generic.HashSet<string>();
		foreach( string topSceneName in m_topSceneName ){
			m_topScene.Add( topSceneName );
		}

		m_ignoreScene = new System.Collections.Generic.HashSet<string>();
		foreach( string ignoreSceneName in m_ignoreSceneName ){
			m_ignoreScene.Add( ignoreSceneName );
		}

		m_goBackFromTop = false;
		m_forceTopScene = false;
		m_forceDisableBackButton = false;
	}

	/**
	 * 更新.
	 */
	private void Update(){
		switch( m_state ){
			// 通常.
			case State.NORMAL:
			{
				// 戻るキー押したかどうか.
				if( IsDetectBack() == true ){
					// On an ignored scene only a registered delegate can react to back; every
					// other branch requires isIgnore to be false.
					bool isIgnore = isIgnoreScene( SceneManager.GetCurrentSceneName() );

					// 戻るデリゲートが設定されてたらそれを押す.
					if( m_backDelegate != null && m_backDelegate.GetInvocationList().Length > 0 ){
						m_backDelegate();
					}
					// フラグたってたら戻る.
					else if( m_goBackFromTop == true && isIgnore == false ){
						goBackScene();
					}
					// トップかどうか判定.
					else if( isIgnore == false && ( isTopScene( SceneManager.GetCurrentSceneName() ) || m_forceTopScene == true || m_sceneStack.Count <= 0 ) ){
						dispQuitDialog();
					}
					else if( isIgnore == false ){
						// トップシーンではない場合戻る.
						goBackScene();
					}
				}
				break;
			}
			// ダイアログ表示中.
			case State.QUIT_DIALOG:
			{
				// 終了ダイアログチェック.
				ErrorDialog.EndStatus lastStatus = ErrorDialog.GetLastStatus();
				// Quits on OK and returns to NORMAL on CANCEL; any other status keeps the dialog
				// state, so it is checked again next frame.
				if( lastStatus == ErrorDialog.EndStatus.OK ){
					// はいを押した.
					Application.Quit();
				}else if( lastStatus == ErrorDialog.EndStatus.CANCEL ){
					// いいえを押した.
					m_state = State.NORMAL;
				}
				break;
			}
		}
	}

	/**
	 * 破棄.
	 */
	private void OnDestroy(){
		// Clears the static reference so IsExist reports false.
		m_instance = null;
	}
}
