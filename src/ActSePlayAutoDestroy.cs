using UnityEngine;

public class ActSePlayAutoDestroy : MonoBehaviour {

	public GameObject	m_instance;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Once playback stops, the watched object is destroyed, but this component stays on its
		// own object.
		if(( m_instance != null ) && ( m_instance.audio != null )) {
			if( m_instance.audio.isPlaying == false ) {
				Destroy( m_instance );
			}
		}
	}
}
