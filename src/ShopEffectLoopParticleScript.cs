/*
 * Lets a looping effect be stopped and then removed. Start caches every ParticleSystem under this
 * object and StopEmission stops them all. If suiside was passed as true, Update destroys the
 * object once none is still alive.
 */
using System;
using UnityEngine;

[AddComponentMenu("")]
public class ShopEffectLoopParticleScript : MonoBehaviour
{
	private ParticleSystem[] m_ParticleSystems;

	private bool m_bSuiSide;

	private void Start()
	{
		this.m_bSuiSide = false;
		this.m_ParticleSystems = base.GetComponentsInChildren<ParticleSystem>();
	}

	/// <summary>
	/// Does nothing before Start has cached the systems. Stop(true) also stops child systems, and
	/// particles already emitted play out.
	/// </summary>
	public void StopEmission(bool suiside)
	{
		if (this.m_ParticleSystems == null)
		{
			return;
		}
		for (int i = 0; i < this.m_ParticleSystems.Length; i++)
		{
			ParticleSystem particleSystem = this.m_ParticleSystems[i];
			particleSystem.Stop(true);
		}
		this.m_bSuiSide = suiside;
	}

	public bool IsAlive()
	{
		if (this.m_ParticleSystems == null)
		{
			return false;
		}
		for (int i = 0; i < this.m_ParticleSystems.Length; i++)
		{
			ParticleSystem particleSystem = this.m_ParticleSystems[i];
			if (particleSystem.IsAlive())
			{
				return true;
			}
		}
		return false;
	}

	private void Update()
	{
		if (this.m_ParticleSystems == null)
		{
			return;
		}
		if (this.m_bSuiSide)
		{
			if (!this.IsAlive())
			{
				UnityEngine.Object.Destroy(base.gameObject);
			}
		}
	}
}
