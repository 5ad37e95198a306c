/*
 * Scales this object's AudioSource volume by the user's master and SE settings. Awake records the
 * source's own volume as the base, and Start applies factor 1. SetVolume multiplies base × master
 * × SE × factor; for example, 0.8 × 0.5 × 1 × 1 = 0.4.
 */
using UnityEngine;

[AddComponentMenu( "Scripts/CommonMenu/AudioControl" )]
public class CommonMenuAudioControl : MonoBehaviour
{
	protected float	numVolueOriginal;

	private void Awake()
	{
		AudioSource audio_source = this.GetComponent<AudioSource>();
		if(audio_source != null) {
			numVolueOriginal = audio_source.volume;
		}
		else {
			numVolueOriginal = 0;
		}
	}

	private void Start()
	{
		SetVolume( 1.0f );
	}

	public void SetVolume(float num_volume)
	{
		AudioSource audio_source = this.GetComponent<AudioSource>();
		if(audio_source != null) {

			float	volume_master = ServerComWork.UserPrefs.GetVolumeMaster();
			float	volume_se = ServerComWork.UserPrefs.GetVolumeSE();

			audio_source.volume = numVolueOriginal * volume_master * volume_se * num_volume;
		}
	}
}
