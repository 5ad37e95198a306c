/*
 * Finds the shared object tagged GlobalScript, or creates it from a prefab, and keeps only one
 * loader alive. Awake counts every GlobalLoader in the scene; when there is more than one, this
 * copy destroys itself and sets m_selfKill. Otherwise it fetches the global object with creation
 * enabled. Every Awake creates the indicator view, but only a loader that did not destroy itself
 * destroys the view in OnDestroy.
 */
using UnityEngine;

/**
 * グローバル領域のロード.
 */
public class GlobalLoader : MonoBehaviour {

	//==============================
	// スタティック.
	//==============================
	/**
	 * globalObject取得.
	 */
	public static GameObject GetGlobalScript(){
		// Passes false, so this only looks the object up and returns null when nothing carries the
		// tag.
		return getGlobalScript( false );
	}

	//==============================
	// メンバ変数.
	//==============================
	protected bool m_selfKill = false;
	protected GameObject m_globalScript = null;

	//==============================
	// メンバ関数.
	//==============================
	/**
	 * ロード.
	 */
	private void setup( GameObject obj ){
	}

	/**
	 *  globalObject取得.
	 */
	protected static GameObject getGlobalScript( bool isCreate ){
		GameObject gscript = GameObject.FindWithTag( "GlobalScript" );

		// いない！
		if( gscript == null && isCreate == true ){
			// つくる！
			GameObject basescript = Resources.Load( "System/Prefab/GlobalScript", typeof(GameObject) ) as GameObject;
			// Debug children are stripped only from a freshly created object; an object found by
			// tag is returned as it is.
			gscript = Object.Instantiate( basescript ) as GameObject;

			string[] removeArray = {
				"_FPS",
				"DebugNet",
				"DebugPrintCamera",
			};

			// 不要なオブジェクトを解放.
			foreach( Transform child in gscript.transform ){
				if( child != null ){
					foreach( string removeName in removeArray ){
						if( child.gameObject.name == removeName ){
							// Destroy takes effect at the end of the frame, so removing a child
							// here does not disturb the running transform enumeration.
							Object.Destroy( child.gameObject );
							break;
						}
					}
				}
			}
		}

		return gscript;
	}

	//==============================
	// MonoBehaviour
	//==============================
	/**
	 * 初期化
	 */
	private void Awake(){
		GlobalLoader[] gs = FindObjectsOfType( typeof(GlobalLoader) ) as GlobalLoader[];
		if( gs.Length > 1 ){
			m_selfKill = true;
			Object.Destroy( gameObject );
		}else{
			m_globalScript = getGlobalScript( true );
			setup( m_globalScript );
		}

		// 吹き出しロード.
		IndicatorView.Create();
	}

	/**
	 * 破棄確認.
	 */
	private void OnDestroy(){
		//================================================================================
		// 自殺した場合は共用の処理を破棄してはいけない.
		if( m_selfKill == true ){
			return;
		}
		//================================================================================

		// 吹き出しデストロイ.
		IndicatorView.Destroy();
	}
}
