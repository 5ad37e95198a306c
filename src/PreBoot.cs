using UnityEngine;

public class PreBoot : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
		// Goes straight on to the bootstrap scene on the first frame.
		Application.LoadLevel( "bootstrap" );
	}
} 
