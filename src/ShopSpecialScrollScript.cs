/*
 * On a change of the centred entry, hides the left arrow at the first entry and the right arrow at
 * the last, then forwards to the app script. It returns early when there is no list or no entry.
 */
using UnityEngine;
using System;

[AddComponentMenu("")]
public class ShopSpecialScrollScript : MonoBehaviour {
	public ShopSpecialAppScript m_AppScript;
	public ShopUIScrollList m_List;

	public UIButton m_LeftButton;
	public UIButton m_RightButton;

	void OnChangeCenter() {
		// もしかしたら空情報かもしれない
		if( m_List == null ) {
			return;
		}

		IUIListObject obj = m_List.GetNearestItem();
		// もしかしたら空情報かもしれない
		if( obj == null ) {
			return;
		}

		if( obj.Index <= 0 ) {
			m_LeftButton.gameObject.SetActive(false);
		} else {
			m_LeftButton.gameObject.SetActive(true);
		}

		if( obj.Index >= m_List.Count - 1 ) {
			m_RightButton.gameObject.SetActive(false);
		} else {
			m_RightButton.gameObject.SetActive(true);
		}

		m_AppScript.OnChangeCenter();
	}
}
