#define ENABLE_DEBUG_CONSOLE
#if ENABLE_DEBUG_CONSOLE
using UnityEngine;

public class DebugConsoleScript : MonoBehaviour {
	public static readonly string m_Title = "DebugConsole";

	public static GameObject Factory()
	{
		GameObject go = GameObject.Find(m_Title);
		if (go == null)
		{
			go = new GameObject(m_Title);
			go.AddComponent("DebugConsoleScript");
		}
		return go;
	}

	private Vector2 m_vScrollPos;
	private string m_cLog;
	private byte[] m_cLogBuf;

	void OnGUI()
	{
		float width = Mathf.Min(480, Screen.width - 100);
		Rect rect = new Rect(Screen.width - width, 0, width, Screen.height - 0);
		GUI.Box(rect, string.Empty);
		
		int height = 2 * 480;
		m_vScrollPos = GUI.BeginScrollView(rect, m_vScrollPos,
			new Rect(0, 0, rect.width - 16, height));

		GUI.Label(new Rect(0, -m_vScrollPos.y, rect.width - 26, height), m_cLog);
		GUI.EndScrollView();
	}

	void Start()
	{
		DontDestroyOnLoad(gameObject);
		m_cLogBuf = new byte[4096];
	}
	
	void Update()
	{
		NetActMng.GetLogString(m_cLogBuf, m_cLogBuf.Length);
		m_cLog = System.Text.Encoding.UTF8.GetString(m_cLogBuf);
	}
	
	void OnDestroy()
	{
		m_cLogBuf = null;
	}
}
#endif //ENABLE_DEBUG_CONSOLE
