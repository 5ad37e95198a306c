// Stand-in for the Unity engine: ParticleSystem, keeps its settings and whether it plays; emits nothing.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		bool m_Playing;

		public bool enableEmission { get; set; } = true;
		public float startSpeed { get; set; }
		public float startSize { get; set; }
		public float startLifetime { get; set; } = 5f;
		public float startRotation { get; set; }
		public float playbackSpeed { get; set; } = 1f;
		public float gravityModifier { get; set; }
		public bool isPlaying { get { return m_Playing; } }

		public void Play() { m_Playing = true; }
		public void Stop() { m_Playing = false; }
		public void Stop( bool withChildren ) { m_Playing = false; }
		public void Clear() { }
		/// <summary>
		/// IsAlive is always false in this stub, even after Play, where Unity reports true while
		/// the system plays or still holds particles.
		/// </summary>
		public bool IsAlive() { return false; }

		internal override void CopyStateTo( Component clone )
		{
			ParticleSystem p = (ParticleSystem)clone;
			p.enableEmission = enableEmission; p.startSpeed = startSpeed; p.startSize = startSize; p.startLifetime = startLifetime; p.startRotation = startRotation;
			p.playbackSpeed = playbackSpeed; p.gravityModifier = gravityModifier;
		}
	}
}
