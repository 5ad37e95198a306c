/*
 * Keeps its game object and every direct child alive across scene loads by marking each one with
 * DontDestroyOnLoad in Awake.
 */
using UnityEngine;

/**
 * 引き継ぎ用のスクリプト.
 */
public class KeepGlobalObject : MonoBehaviour {
	//=============================================================================.
	// MonoBehaviour.
	//=============================================================================.

	/**
	 * 初期化.
	 */
	void Awake(){
		DontDestroyOnLoad( transform.gameObject );

		int i = 0;
		foreach( Transform child in transform ){
			DontDestroyOnLoad( child.gameObject );
			++i;
		}
	}
}
