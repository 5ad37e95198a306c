/*
 * Removes its GameObject once its effects finish. Start samples and plays every child Animation.
 * Update starts ExecuteExit each time the running time passes the next check mark. ExecuteExit
 * destroys the object when no child animation or particle system is still playing.
 */
using UnityEngine;
using System.Collections;

public class AutoDestroyAnimationStopScript : MonoBehaviour
{
	private float m_fTime = 0.0f;
	private float m_fNextTime = 0.0f;
		
	private Animation[]	m_cAnimations = null;
	private ParticleSystem[] m_cParticleSystems	= null;

	//*******************************************
	//初期化処理
	//*******************************************
	void Start ()
	{
		m_cAnimations = GetComponentsInChildren<Animation> ();
		m_cParticleSystems = GetComponentsInChildren<ParticleSystem> ();

		foreach( Animation animation in m_cAnimations ){
			animation.Sample();
			animation.Play();
		}
	}

	//------------------------
	// Update is called once per frame
	//------------------------
	void Update ()
	{
		m_fTime += Time.deltaTime;
		
		if( m_fNextTime < m_fTime )
		{
			// The mark advances by one, so the check runs about once per second, with the first
			// check on the first frame.
			m_fNextTime ++;
			StartCoroutine( ExecuteExit() );
		}
	}
	
	IEnumerator ExecuteExit ()
	{
		if( m_cAnimations != null ){
			bool playflag = true;
			
			foreach( Animation animation in m_cAnimations ){
				if( animation.isPlaying == true ){
					playflag = false;
					break;
				}
			}

			foreach( ParticleSystem particle in m_cParticleSystems ){
				if( particle.isPlaying == true ){
					playflag = false;
					break;
				}
			}
			
			if( playflag == true ){
				Destroy( gameObject );
			}
		}
		else if( m_fTime >= 5.0f ){
			Destroy( gameObject );
		}

		yield return null; 
	}

}
