using UnityEngine;

public class SceneTest2 : MonoBehaviour {

	// Use this for initialization
	void Start ()
	{
	}

	// Update is called once per frame
	void Update ()
	{
	}

	void OnGUI()
	{
		// Each button loads a named test scene. "Two" reloads this same scene.
		if (GUI.Button(new Rect(100, 400, 150, 80), "One"))
		{
			SceneManager.LoadLevel("SceneTest1");
		}
		if (GUI.Button(new Rect(300, 400, 150, 80), "Two"))
		{
			SceneManager.LoadLevel("SceneTest2");
		}
		if (GUI.Button(new Rect(500, 400, 150, 80), "Three"))
		{
			SceneManager.LoadLevel("SceneTest3");
		}
	}
}
