/*
 * Prepares all animation-log property holders once. It runs each holder's Setup coroutine to
 * completion before starting the next, in a fixed order from captions to other props. The
 * read-only properties return the holders assigned to the public fields.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu("")]
public class AnimLogPropertiesScript:MonoBehaviour
{
	private bool	m_bInited;

	public AnimLogPropertiesCaptionScript	m_Captions;
	public AnimLogPropertiesSkillScript		m_Skills;
	public AnimLogPropertiesHitEffectScript	m_HitEffects;
	public AnimLogPropertiesBulletScript	m_Bullets;
	public AnimLogProperitesSEScript		m_Sounds;
	public AnimLogPropertiesOtherScript		m_Other;

	public AnimLogPropertiesCaptionScript Captions
	{
		get { return m_Captions; }
	}
	public AnimLogPropertiesSkillScript Skills
	{
		get { return m_Skills; }
	}
	public AnimLogPropertiesHitEffectScript HitEffects
	{
		get { return m_HitEffects; }
	}
	public AnimLogPropertiesBulletScript Bullets
	{
		get { return m_Bullets; }
	}
	public AnimLogProperitesSEScript Sounds
	{
		get { return m_Sounds; }
	}
	public AnimLogPropertiesOtherScript Other
	{
		get { return m_Other; }
	}

	public IEnumerator Setup()
	{
		// The flag is set before the first yield, so a second call made while loading is still
		// running ends at once instead of loading again.
		if( m_bInited ) { yield break; }
		m_bInited = true;

		// Each yield waits for that holder's coroutine to finish, so a holder can rely on the ones
		// before it being loaded.
		yield return StartCoroutine( m_Captions.Setup() );
		yield return StartCoroutine( m_Skills.Setup() );
		yield return StartCoroutine( m_HitEffects.Setup() );
		yield return StartCoroutine( m_Bullets.Setup() );
		yield return StartCoroutine( m_Sounds.Setup() );
		yield return StartCoroutine( m_Other.Setup() );
	}
}
