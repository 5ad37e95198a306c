/*
 * Scene launcher whose Start leaves the mode at Select. In that mode it draws three buttons spaced
 * 70 pixels apart, and each one loads a scene; the DungeonSelect button first starts profiler
 * instance 0 under this script's name. In Login mode OnGUI draws nothing.
 */
using UnityEngine;
using System.Collections;

public class ActUIDungeonSelectlauncherScript : MonoBehaviour
{
	private enum EMode
	{
		Login,
		Select,
	};

	private EMode m_eMode;	//画面モード

	IEnumerator Start ()
	{
		m_eMode = EMode.Login;
		m_eMode = EMode.Select;

		yield break;
	}

	void OnGUISelectMode()
	{
		float ypos = 100.0f;
		if (GUI.Button(new Rect(50.0f, ypos, 300.0f, 40.0f), "StatusTop"))
		{
			SceneManager.LoadLevel("StatusTop");
		}

		ypos += 70.0f;
		if (GUI.Button(new Rect(50.0f, ypos, 300.0f, 40.0f), "DungeonSelect"))
		{
			ProfilerScript.GetInstance(0).Start("ActUIDungeonSelectlauncherScript");		
			SceneManager.LoadLevel("DungeonSelect");
		}

		ypos += 70.0f;
		if (GUI.Button(new Rect(50.0f, ypos, 300.0f, 40.0f), "DungeonResult"))
		{
			SceneManager.LoadLevel("ActionResult");
		}
	}

	void OnGUI()
	{
		switch (m_eMode)
		{
		case EMode.Login:
			break;
		case EMode.Select:
			OnGUISelectMode();
			break;
		}
	}

	void Update ()
	{
	}
}
