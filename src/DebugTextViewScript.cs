/*
 * Finds or creates a persistent GameObject named DebugTextView and shows its Text in a scrollable
 * label along the right edge of the screen. The panel is at most 480 pixels wide and always leaves
 * 100 pixels on the left.
 */
using UnityEngine;

public class DebugTextViewScript : MonoBehaviour {
	public static readonly string m_Title = "DebugTextView";
	
	public static DebugTextViewScript GetInstance()
	{
		GameObject go = GameObject.Find(m_Title);
		if (go == null)
		{
			go = new GameObject(m_Title);
			go.AddComponent("DebugTextViewScript");
		}
		return go.GetComponent<DebugTextViewScript>();
	}
	
	private Vector2 m_vScrollPos;
	private string m_cLog;
	public string Text
	{
		get { return m_cLog;}
		set { m_cLog = value;}
	}	
	
	void OnGUI()
	{
		float width = Mathf.Min(480, Screen.width - 100);
		// On an 800 by 600 screen, the panel is 480 wide, starts at x 320 and is 560 tall, with 20
		// pixels above and below.
		Rect rect = new Rect(Screen.width - width, 20, width, Screen.height - 40);


		GUILayout.BeginArea(rect);

		m_vScrollPos = GUILayout.BeginScrollView(m_vScrollPos,
			GUILayout.Width(width), GUILayout.Height(Screen.height - 40));

		GUILayout.Label(m_cLog);
		GUILayout.EndScrollView();
		GUILayout.EndArea();
	}
	
	void Start()
	{
		DontDestroyOnLoad(gameObject);
	}
	
	void OnDestroy()
	{
	}
}
