/*
 * Repeatedly respawns one instance of a prefab, loaded by name, as a child placed at this object's
 * origin. Each createClone destroys the previous instance first, so at most one exists at a time.
 */
using UnityEngine;
using System.Collections;

public class EffectCtrl : MonoBehaviour
{
	public string m_prefabName = string.Empty;
	public float m_startWaitSeconds = 0f;
	public float m_intervalSeconds = 0f;
	public bool m_randomStart = true;

	public GameObject m_masterObject = null;
	protected GameObject m_cloneObject = null;
	protected float m_intervalTime = 0f;
	protected bool m_started = false;

	void SetStartWaitSeconds( float sec )
	{
		m_startWaitSeconds = sec;
	}
		
	void SetIntervalSeconds( float sec )
	{
		m_intervalSeconds = sec;
	}
	
	void SetRandomStart( bool f )
	{
		m_randomStart = f;
	}
	
	void createClone() {
		destroyClone();
		if( m_masterObject == null ) {
			return;
		}
		m_cloneObject = Instantiate( m_masterObject ) as GameObject;
		m_cloneObject.transform.parent = transform;
		m_cloneObject.transform.position = Vector3.zero;
		m_cloneObject.transform.localPosition = Vector3.zero;
	}

	void destroyClone() {
		if( m_cloneObject != null ) {
			Destroy( m_cloneObject );
		}
		m_cloneObject = null;
	}

	void Awake ()
	{
		m_masterObject = ResourceManager.Load( m_prefabName, typeof(GameObject) ) as GameObject;
		if( m_randomStart ) {
			// With random start on, the wait becomes a random value between 1 and the configured
			// number of seconds.
			m_startWaitSeconds = Random.Range( 1f, m_startWaitSeconds );
		}
		m_started = false;
	}
	
	IEnumerator Start () {
		// Update runs during this wait and has already spawned clones; when the wait ends, the
		// countdown restarts from the full interval.
		yield return new WaitForSeconds(m_startWaitSeconds);
		m_intervalTime = m_intervalSeconds;
	}

	void Update ()
	{
		if( m_started == false ) {
			createClone();
			m_started = true;
		}
		
		m_intervalTime -= Time.deltaTime;
		if( m_intervalTime < 0f ) {
			// The instance is replaced every m_intervalSeconds; with an interval of zero the
			// countdown goes negative on each frame, so it is recreated every frame.
			createClone();
			m_intervalTime = m_intervalSeconds;
		}
	}

	void OnDestroy () {
		destroyClone();
	}

}
