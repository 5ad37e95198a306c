/*
 * Each frame, reports this object's world position to BGMManager.SetListeningPosition.
 */
using UnityEngine;

public class AudioListenerTracker : MonoBehaviour
{
	public AudioListenerTracker() {}
	
	void Update()
	{
		BGMManager.SetListeningPosition( transform.position );
	}
}
