using UnityEngine;

/// <summary>
/// Holds only a button reference set in the inspector.
/// </summary>
public class UIQuest : MonoBehaviour {
	
	public UIButton m_Button;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
