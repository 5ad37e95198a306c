#define ENABLE_DEBUG_MONITOR_SETTING
#if ENABLE_DEBUG_MONITOR_SETTING
using UnityEngine;

public class DebugMonitorSettingScript : MonoBehaviour {

	private GameObject m_cMonitor;
	private GameObject m_cConsole;

	void OnGUI()
	{
		Vector2 basePos = new Vector2(50, 40);

		//WindowBox
		GUI.Box(new Rect(basePos.x, basePos.y, Screen.width-400, Screen.height-200), "Debug Menu");

		basePos += new Vector2(10, 50);

		//DebugMonitor
		bool flag;
		flag = GUI.Toggle(new Rect(basePos.x, basePos.y + 20, 150, 40), m_cMonitor != null, "Debug Monitor");
		basePos += new Vector2(0, 50);
		if (flag)
		{
			if (m_cMonitor == null)
			{
				m_cMonitor = DebugMonitorScript.Factory();
				PlayerPrefs.SetInt(DebugMonitorScript.m_Title, 1);
			}
		}
		else
		{
			if (m_cMonitor)
			{
				Destroy(m_cMonitor);
				m_cMonitor = null;
				PlayerPrefs.SetInt(DebugMonitorScript.m_Title, 0);
			}
		}

		//DebugConsole
		flag = GUI.Toggle(new Rect(basePos.x, basePos.y + 20, 150, 40), m_cConsole != null, "Debug Console");
		if (flag)
		{
			if (m_cConsole == null)
			{
				m_cConsole = DebugConsoleScript.Factory();
				PlayerPrefs.SetInt(DebugConsoleScript.m_Title, 1);
			}
		}
		else
		{
			if (m_cConsole)
			{
				Destroy(m_cConsole);
				m_cConsole = null;
				PlayerPrefs.SetInt(DebugConsoleScript.m_Title, 0);
			}
		}

		basePos += new Vector2(300, 100);
		if(GUI.Button(new Rect(basePos.x, basePos.y, 80, 40), "EXIT"))
		{
			SceneTransitionScript.LoadLevel("DebugPortal");
		}
		basePos += new Vector2(0, 40);
	}
	
	void Start()
	{
		m_cMonitor = GameObject.Find(DebugMonitorScript.m_Title);
		m_cConsole = GameObject.Find(DebugConsoleScript.m_Title);
	}

	void Update()
	{
	}
}
#endif //ENABLE_DEBUG_MONITOR_SETTING
