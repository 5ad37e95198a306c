/*
 * Records which equipment slot this button stands for in AppGlobal.equipSlotNum, then locks input,
 * fades to black over 0.2 seconds and loads the StatusItemEquip scene.
 */
using System.Collections;
using UnityEngine;

public class EquipButtonManagerScript : MonoBehaviour
{
	public int				m_EquipSlotNum;
	public UIManager		m_uiManager;

	void TapItemEquip()
	{
		AppGlobal.equipSlotNum = m_EquipSlotNum;
		StartCoroutine( WaitFadeOut("StatusItemEquip") );
	}

	private IEnumerator WaitFadeOut( string next_scene )
	{
		if( m_uiManager ) {
			m_uiManager.LockInput();
		}
		FadeManager.BlackOut( 0.2f );
		yield return new WaitForSeconds( 0.2f );
		SceneTransitionScript.LoadLevel( next_scene );
	}
}
