using UnityEngine;

public class AchievementTest : MonoBehaviour
{
	// Use this for initialization
	void Awake ()
	{
	}
	
	// Use this for initialization
	void Start ()
	{
	}
	
	void OnGUI ()
	{
		// View と Reset のボタン
		if (GUI.Button(new Rect(50,50,150,80), "View")) {
            Social.ShowAchievementsUI();
        }
		if(GUI.Button(new Rect(250, 50,150,80), "Reset")) {
			NativeService.ResetAchievements();
		}
		if(GUI.Button(new Rect(450, 50,150,80), "DebugPortal")) {
			SceneManager.LoadLevel("DebugPortal"); // debug モードへ
		}
    }
}
