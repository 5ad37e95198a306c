/*
 * Loads up to three sound-effect AudioSources by name when the component wakes, keeps them
 * stopped, and destroys their objects along with this component. The public play and stop methods
 * act on one slot each and do nothing when that slot's sound did not load.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AnimationEventSE : MonoBehaviour
{
	protected AudioSource m_Sound_1;

	protected AudioSource m_Sound_2;

	protected AudioSource m_Sound_3;

	public string m_SEName_1;

	public string m_SEName_2;

	public string m_SEName_3;

	private static string path = "SE/AudioSources/";

	/// <summary>
	/// Returns null for a null or empty name, or when SEManager yields no object, so Awake leaves
	/// that slot null and its play and stop calls do nothing.
	/// </summary>
	private AudioSource SELoad(string sename)
	{
		if (sename == null || sename.Length <= 0)
		{
			return null;
		}
		GameObject gameObject = SEManager.LoadSeInstantiate(path + sename);
		if (gameObject == null)
		{
			return null;
		}
		AudioSource component = gameObject.GetComponent<AudioSource>();
		if (component != null)
		{
			// Turning off play-on-awake and stopping keeps the sound silent until a play method
			// asks for it.
			component.playOnAwake = false;
			component.Stop();
		}
		return component;
	}

	private void Awake()
	{
		m_Sound_1 = SELoad(m_SEName_1);
		m_Sound_2 = SELoad(m_SEName_2);
		m_Sound_3 = SELoad(m_SEName_3);
	}

	private void SEDestroy(ref AudioSource se)
	{
		if (!(se == null))
		{
			Object.Destroy(se.gameObject);
			se = null;
		}
	}

	/// <summary>
	/// The loaded objects are separate instances, so they are destroyed here to avoid leaving them
	/// behind.
	/// </summary>
	private void OnDestroy()
	{
		SEDestroy(ref m_Sound_1);
		SEDestroy(ref m_Sound_2);
		SEDestroy(ref m_Sound_3);
	}

	public void SEPlay_1()
	{
		if (!(m_Sound_1 == null))
		{
			m_Sound_1.Play();
		}
	}

	public void SEStop_1()
	{
		if (!(m_Sound_1 == null))
		{
			m_Sound_1.Stop();
		}
	}

	public void SEPlay_2()
	{
		if (!(m_Sound_2 == null))
		{
			m_Sound_2.Play();
		}
	}

	public void SEStop_2()
	{
		if (!(m_Sound_2 == null))
		{
			m_Sound_2.Stop();
		}
	}

	public void SEPlay_3()
	{
		if (!(m_Sound_3 == null))
		{
			m_Sound_3.Play();
		}
	}

	public void SEStop_3()
	{
		if (!(m_Sound_3 == null))
		{
			m_Sound_3.Stop();
		}
	}
}
