/*
 * Handles shared footer taps for a profile screen, where each tap forwards a named message to the
 * UICommon component on the same object. Input is locked first for the city, map and unit buttons.
 * WaitFadeOut starts a prefetch for the next scene, fades to black over 0.2 seconds and then loads
 * it.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class ProfileTerritoryBaseScript : MonoBehaviour
{
	
	public UIManager		m_uiManager = null;
	
	protected	GameObject		m_OuterUI;
	
	
	private void TapMenu()
	{
		// Does nothing while m_OuterUI is set.
		if(m_OuterUI!=null){	return;	}
		UICommon		common = GetComponent<UICommon>();
		if(common)	{	common.SendMessage("PushOtherButton");	}
		m_OuterUI	= UnityEngine.Object.FindObjectOfType(typeof(GenericWindow)) as GameObject;
		if(m_OuterUI==null){	return;	}
	}
	
	private void TapCity()
	{
		UICommon common = GetComponent<UICommon>();
		if(common)
		{
			if(m_uiManager)
			{
				m_uiManager.LockInput();
			}
			common.SendMessage("PushCityButton");
		}
	}
	
	private void TapMap()
	{
		UICommon common = GetComponent<UICommon>();
		if(common)
		{
			if(m_uiManager)
			{
				m_uiManager.LockInput();
			}
			common.SendMessage("PushMapButton");
		}
	}

	private void TapUnit()
	{
		UICommon common = GetComponent<UICommon>();
		if(common)
		{
			if(m_uiManager)
			{
				m_uiManager.LockInput();
			}
			common.SendMessage("PushUnitButton");
		}
	}

	IEnumerator WaitFadeOut(string next_scene)
	{
		CNetworkPrefetch.instance.Prefetch(next_scene);

		if(m_uiManager)
		{
			m_uiManager.LockInput();
		}
		FadeManager.BlackOut(0.2f);
		yield return(new WaitForSeconds(0.2f));
		SceneTransitionScript.LoadLevel(next_scene);
	}
	
}
