/*
 * Loads the City scene through SceneTransitionScript when returnToCity is invoked.
 */
using UnityEngine;

public class ReturnToCity : MonoBehaviour {
    public UIButton m_exitButton;
	// Use this for initialization
	void Start () {
	
	}
	
    public void returnToCity(){
    	SceneTransitionScript.LoadLevel("City");
    }
}
