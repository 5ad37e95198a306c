/*
 * A debug launch menu drawn with immediate-mode GUI, where each of four buttons sets AppGlobal
 * play flags and loads a scene. Start creates the debug monitor only if the PlayerPrefs int stored
 * under DebugMonitorScript.m_Title is non-zero; GetInt returns 0 when that key is missing.
 */
using UnityEngine;

public class TgsDebugBootControl : MonoBehaviour
{

	//----------------------------------------------------------------
	void Start()
	{
		if(PlayerPrefs.GetInt(DebugMonitorScript.m_Title) != 0){
			DebugMonitorScript.Factory();
		}

	}
	
	//----------------------------------------------------------------
	void Update()
	{

	}

	//----------------------------------------------------------------
	void OnGUI()
	{
		// Layout starts at (100, 80): two 200 by 200 buttons 300 apart, then a second row at y 380
		// with two 120 by 100 buttons 200 apart.
		Vector2 pos = new Vector2(100, 40);
		pos += new Vector2(0, 40);

		if(GUI.Button(new Rect(pos.x,pos.y,200,200), "Multi Play")){
			AppGlobal.m_TgsPlayFlag = AppGlobal.TGS_PLAY_FLAG.MULTI;
			SceneManager.LoadLevel ("logo");
		}
		if(GUI.Button(new Rect(pos.x + 300,pos.y,200,200), "Single Play")){
			AppGlobal.m_TgsPlayFlag = AppGlobal.TGS_PLAY_FLAG.SINGLE;
			SceneManager.LoadLevel ("logo");
		}
		pos += new Vector2(0, 300);
		if(GUI.Button(new Rect(pos.x,pos.y,120,100), "bootstrap")){
			AppGlobal.m_TgsPlayFlag = AppGlobal.TGS_PLAY_FLAG.DEBUG_PORTAL;
			AppGlobal.m_kcid_entry_in = AppGlobal.KCID_ENTRY_IN.TITLE_NEW;
			SceneManager.LoadLevel ("bootstrap");
		}
		if(GUI.Button(new Rect(pos.x + 200,pos.y,120,100), "KCIDEntry")){
			AppGlobal.m_TgsPlayFlag = AppGlobal.TGS_PLAY_FLAG.NORMAL;
			AppGlobal.m_kcid_entry_in = AppGlobal.KCID_ENTRY_IN.TITLE_NEW;
			SceneManager.LoadLevel ("KCIDEntry");
		}
	}

}
