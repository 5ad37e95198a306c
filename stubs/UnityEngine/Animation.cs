// Stand-in for the Unity engine: Animation, keeps its clips and which one plays, advanced by time; moves nothing.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> m_States = new List<AnimationState>();

		public AnimationClip clip { get; set; }
		public bool playAutomatically { get; set; } = true;
		public WrapMode wrapMode { get; set; }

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
				foreach( AnimationState s in m_States ) if( s.enabled && IsRunning( s ) ) return true;
				return false;
			}
		}

		// A state plays until its clip's length has run, unless it loops.
		static bool IsRunning( AnimationState s )
		{
			WrapMode mode = s.wrapMode;
			if( mode == WrapMode.Loop || mode == WrapMode.PingPong || mode == WrapMode.ClampForever ) return true;
			return s.time < s.length;
		}

		public bool IsPlaying( string name )
		{
			AnimationState s = this[name];
			return s != null && s.enabled && IsRunning( s );
		}

		public void AddClip( AnimationClip clip, string newName )
		{
			AnimationState s = this[newName];
			if( s != null ) m_States.Remove( s );
			s = new AnimationState( newName, clip );
			s.wrapMode = clip != null && clip.wrapMode != WrapMode.Default ? clip.wrapMode : wrapMode;
			m_States.Add( s );
		}

		public AnimationClip GetClip( string name )
		{
			AnimationState s = this[name];
			return s != null ? s.clip : null;
		}

		public int GetClipCount() { return m_States.Count; }

		public bool Play() { return clip != null && Play( clip.name ); }
		public bool Play( PlayMode mode ) { return Play(); }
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
			EngineHost.AnimationPlaying( this );
			return true;
		}

		public void CrossFade( string animation ) { Play( animation ); }
		public void CrossFade( string animation, float fadeLength ) { Play( animation ); }
		public void CrossFade( string animation, float fadeLength, PlayMode mode ) { Play( animation, mode ); }

		public void Stop()
		{
			foreach( AnimationState s in m_States ) { s.enabled = false; s.time = 0f; }
		}

		public void Stop( string name )
		{
			AnimationState s = this[name];
			if( s != null ) { s.enabled = false; s.time = 0f; }
		}

		public void Sample() { }

		public IEnumerator GetEnumerator() { return new List<AnimationState>( m_States ).GetEnumerator(); }

		// Advances the playing states by a frame's time (called by the player loop).
		internal void Advance( float deltaTime )
		{
			foreach( AnimationState s in m_States )
			{
				if( s.enabled ) s.time += deltaTime * s.speed;
			}
		}

		internal override void CopyStateTo( Component clone )
		{
			base.CopyStateTo( clone );
			Animation a = (Animation)clone;
			a.clip = clip; a.playAutomatically = playAutomatically; a.wrapMode = wrapMode;
			foreach( AnimationState s in m_States )
			{
				a.AddClip( s.clip, s.name );
				AnimationState c = a[s.name];
				c.wrapMode = s.wrapMode; c.speed = s.speed; c.layer = s.layer; c.blendMode = s.blendMode;
			}
		}
	}
}
