/*
 * Turns off multi-touch input while this component lives and restores the earlier setting on
 * destroy.
 */
using UnityEngine;

public class SingleTouchScript : MonoBehaviour {
	private bool m_prevMultiTouchEnabled;
	void Awake(){
		m_prevMultiTouchEnabled = Input.multiTouchEnabled;
		Input.multiTouchEnabled = false;
	}
	void OnDestroy(){
		Input.multiTouchEnabled = m_prevMultiTouchEnabled;
	}
}
