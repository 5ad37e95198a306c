// Stand-in for the Unity engine: Animation, a component that plays animation clips. No clips are written
// (engine assets are not here), so it holds only the states AddClip gives and nothing plays.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> m_States = new List<AnimationState>();

		public AnimationClip clip { get; set; }

		public AnimationState this[string name]
		{
			get
			{
				foreach( AnimationState s in m_States ) if( s.name == name ) return s;
				return null;
			}
		}

		public bool isPlaying
		{
			get
			{
				foreach( AnimationState s in m_States ) if( s.enabled ) return true;
				return false;
			}
		}

		public bool Play() { return clip != null && Play( clip.name ); }
		public bool Play( string animation ) { return Play( animation, PlayMode.StopSameLayer ); }
		public bool Play( string animation, PlayMode mode )
		{
			AnimationState s = this[animation];
			if( s == null ) return false;
			foreach( AnimationState o in m_States )
			{
				if( o != s && ( mode == PlayMode.StopAll || o.layer == s.layer ) ) o.enabled = false;
			}
			s.enabled = true;
			s.time = 0f;
			return true;
		}

		public void Stop()
		{
			foreach( AnimationState s in m_States ) { s.enabled = false; s.time = 0f; }
		}

		public void Sample() { }

		public void AddClip( AnimationClip clip, string newName ) { m_States.Add( new AnimationState( newName, clip ) ); }

		public IEnumerator GetEnumerator() { return new List<AnimationState>( m_States ).GetEnumerator(); }

		internal override void CopyStateTo( Component clone )
		{
			base.CopyStateTo( clone );
			Animation a = (Animation)clone;
			a.clip = clip;
		}
	}
}
