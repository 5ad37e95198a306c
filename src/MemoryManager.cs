/*
 * Records that a memory warning arrived, through static calls on the most recently awoken
 * instance. _onMemoryWarning sets the flag and IsReceiveMemoryWarning reads it. ResetMemoryWarning
 * clears it, so callers poll the flag and then reset it.
 */
using UnityEngine;

/**
 *	メモリ管理
 */
public class MemoryManager : MonoBehaviour {
	//=============================================================================.
	// スタティック.
	//=============================================================================.

	public static MemoryManager m_instance = null;

	/**
	 * 警告フラグをリセット.
	 */
	public static void ResetMemoryWarning(){
		// Goes through m_instance, so both static calls need an awake MemoryManager; once
		// OnDestroy sets it to null, they throw NullReferenceException.
		m_instance.m_isMemoryWarning = false;
	}

	/**
	 * 警告が来たか.
	 */
	public static bool IsReceiveMemoryWarning(){
		return m_instance.m_isMemoryWarning;
	}

	//=============================================================================.
	// メンバ変数.
	//=============================================================================.
	protected bool m_isMemoryWarning = false;


	//=============================================================================.
	// メンバ関数.
	//=============================================================================.

	//=============================================================================.
	// MonoBehaviour.
	//=============================================================================.

	/**
	 * 初期化.
	 */
	void Awake(){
		m_instance = this;
		m_isMemoryWarning = false;
	}

	/**
	 * 破棄時.
	 */
	void OnDestroy(){
		m_instance = null;
	}

	/**
	 * メモリ警告.
	 */
	protected void _onMemoryWarning(){
		m_isMemoryWarning = true;
	}
}
