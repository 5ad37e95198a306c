// Stand-in for the Unity engine: AudioSource, keeps its clip and settings and whether it plays; sounds nothing.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		bool m_Playing;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool playOnAwake { get; set; } = true;
		public bool isPlaying { get { return m_Playing && clip != null; } }

		public void Play() { m_Playing = true; }
		public void Play( ulong delay ) { m_Playing = true; }
		public void Stop() { m_Playing = false; }
		public void Pause() { m_Playing = false; }
		public void PlayOneShot( AudioClip clip ) { }

		internal override void CopyStateTo( Component clone )
		{
			base.CopyStateTo( clone );
			AudioSource a = (AudioSource)clone;
			a.clip = clip; a.volume = volume; a.playOnAwake = playOnAwake;
		}
	}
}
