// Stand-in for the Unity engine: MonoBehaviour, the base of the game's scripts (coroutines, Invoke, print).
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		// Life state the player loop keeps for each script.
		internal bool m_Awoken;
		internal bool m_Started;
		internal bool m_OnEnableSent;

		public Coroutine StartCoroutine( IEnumerator routine ) { return EngineHost.StartCoroutine( this, routine, null ); }
		public Coroutine StartCoroutine( string methodName ) { return StartCoroutine( methodName, null ); }
		public Coroutine StartCoroutine( string methodName, object value )
		{
			IEnumerator routine = EngineHost.CallMethod( this, methodName, value, true ) as IEnumerator;
			if( routine == null ) return null;
			return EngineHost.StartCoroutine( this, routine, methodName );
		}

		public void StopCoroutine( string methodName ) { EngineHost.StopCoroutines( this, methodName, null ); }

		public void Invoke( string methodName, float time ) { EngineHost.ScheduleInvoke( this, methodName, time ); }

		public static void print( object message ) { System.Console.WriteLine( message ); }
	}
}
