/*
 * Lets a looping particle effect fade out instead of vanishing. StopEmission stops every cached
 * particle system, and when asked to, Update destroys the object once IsAlive finds no system
 * still alive. Before Start has cached the systems, StopEmission does nothing and IsAlive returns
 * false.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AnimLogEffectLoopParticleScript : MonoBehaviour
{
	private ParticleSystem[] m_ParticleSystems = null;
	private bool m_bSuiSide = false;
	
	//Use this for initialization
	private void Start()
	{
		m_bSuiSide = false;
		m_ParticleSystems = GetComponentsInChildren<ParticleSystem>();
	}
	
	/**
	 * シーン終了時に呼ばれます.
	 * 粉々エフェクトの自然消滅待ち.
	 */
	public void StopEmission( bool suiside )
	{
		if( m_ParticleSystems == null )
		{
			return;
		}
		
		for( int i=0; i<m_ParticleSystems.Length; i++ )
		{
			// Stop(true) also stops each system's child systems, and particles already emitted can
			// live out their lifetime, which is what IsAlive waits on.
			m_ParticleSystems[ i ].Stop( true );
		}
		
		m_bSuiSide = suiside;
	}
	
	/**
	 * 生存している間はtrue.
	 */
	public bool IsAlive()
	{
		if( m_ParticleSystems == null )
		{
			return false;
		}
		
		for( int i=0; i<m_ParticleSystems.Length; i++ )
		{
			if( m_ParticleSystems[ i ].IsAlive() )
			{
				//どれかが生き残ってればtrue.
				return true;
			}
		}
		
		return false;
	}
	
	// Update is called once per frame
	private void Update()
	{
		if( m_ParticleSystems == null )
		{
			return;
		}
		
		//粉々エフェクトの自然消滅待ち.
		if( m_bSuiSide && (IsAlive() == false) )
		{
			Object.Destroy( gameObject );
		}
	}
}
