// Stand-in for the iTween library: Hash builds an argument table from name/value pairs, and ScaleTo
// puts an iTween component on the target that tweens its local scale over the player loop
// ("x", "y", "z", "time", "delay", "easeType"; easeInOutQuart, else linear), then removes itself.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	Vector3 m_from;
	Vector3 m_to;
	float m_time;
	float m_delay;
	string m_easeType;
	float m_elapsed;
	bool m_started;

	public static Hashtable Hash( params object[] args )
	{
		Hashtable hash = new Hashtable( args.Length / 2 );
		for( int i = 0; i + 1 < args.Length; i += 2 ) {
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}

	public static void ScaleTo( GameObject target, Hashtable args )
	{
		iTween tween = target.AddComponent<iTween>();
		Vector3 scale = target.transform.localScale;
		tween.m_to = new Vector3( GetFloat( args, "x", scale.x ), GetFloat( args, "y", scale.y ), GetFloat( args, "z", scale.z ) );
		tween.m_time = GetFloat( args, "time", 1f );
		tween.m_delay = GetFloat( args, "delay", 0f );
		tween.m_easeType = args.ContainsKey( "easeType" ) ? (string)args["easeType"] : null;
	}

	static float GetFloat( Hashtable args, string name, float defaultValue )
	{
		return args.ContainsKey( name ) ? Convert.ToSingle( args[name] ) : defaultValue;
	}

	void Update()
	{
		m_elapsed += Time.deltaTime;
		if( m_elapsed < m_delay ) return;
		if( !m_started ) {
			m_started = true;
			m_from = transform.localScale;
		}
		float t = m_time > 0f ? Mathf.Clamp01( ( m_elapsed - m_delay ) / m_time ) : 1f;
		float e = t;
		if( m_easeType == "easeInOutQuart" ) {
			e = t < 0.5f ? 8f * t * t * t * t : 1f - 8f * ( 1f - t ) * ( 1f - t ) * ( 1f - t ) * ( 1f - t );
		}
		transform.localScale = m_from + ( m_to - m_from ) * e;
		if( t >= 1f ) Destroy( this );
	}
}
