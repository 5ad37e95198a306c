#define ENABLE_DEBUG_MONITOR
#if ENABLE_DEBUG_MONITOR
using UnityEngine;

public class DebugMonitorScript : MonoBehaviour
{
	public static readonly string m_Title = "DebugMonitor";

	protected Rect m_rect1;
	protected Rect m_rect2;

	protected Rect m_boxRect;
	protected Rect m_heapInfoRect;

	protected string m_heapInfo;
	private uint m_uHeapMax;
	private GUIStyle m_cStyle;
	private GUIStyleState m_NormalStyleState;
	private GUIStyleState m_WarrningStyleState;

	void OnGUI()
	{
		if(GUI.Button(m_rect1, "DebugPortal"))
		{
			SceneManager.LoadLevel("DebugEmpty");
		}
		else if(GUI.Button(m_rect2, "Unity.Objects"))
		{
			UnityObjectFlush();
		}

		m_heapInfo = "Heap=";
		uint heap = PerformanceChecker.ProfilerUsedHeapSize();
		if (heap > m_uHeapMax)
			m_uHeapMax = heap;
		m_heapInfo += PerformanceChecker.ChangeMemory(heap);
		m_heapInfo += "/";		
		m_heapInfo += PerformanceChecker.ChangeMemory(m_uHeapMax);
		
		GUI.Box(m_boxRect, string.Empty);
	
		//128MB越えてたら注意の赤に変更する。
		m_cStyle.normal = (m_uHeapMax < 134217728) ? m_NormalStyleState : m_WarrningStyleState;
		GUI.Label(m_heapInfoRect, m_heapInfo, m_cStyle);
	}

	void Start()
	{
		DontDestroyOnLoad(gameObject);

		transform.position = Vector3.zero;

		m_rect1 = new Rect(0, 0, 100, 40);
		m_rect2 = new Rect(0 + 100, 0, 100, 40);
		m_boxRect = new Rect(0 + 200, 0, 300, 30);
		m_heapInfoRect = new Rect(0+6 + 200, 0+6, 300, 30);

		m_cStyle = new GUIStyle();
		m_NormalStyleState = new GUIStyleState();
		m_WarrningStyleState = new GUIStyleState();
		m_NormalStyleState.textColor = Color.white;
		m_WarrningStyleState.textColor = Color.red;
	}
	
	void Update()
	{
	}

	public static GameObject Factory()
	{
		GameObject go = GameObject.Find(m_Title);
		if (go == null)
		{
			go = new GameObject(m_Title);
			go.AddComponent("DebugMonitorScript");
		}
		return go;
	}

	public static void UnityObjectFlush()
	{
	}
}
#endif //ENABLE_DEBUG_MONITOR
