/*
 * Applies a play speed and a uniform scale to an effect hierarchy. Start gathers every Animation
 * and ParticleSystem under the object, then applies the inspector values through SetPlaySpeed and
 * SetScale. Each frame, Update hides the renderer of each animated object whose material alpha has
 * reached zero and shows it otherwise.
 */
using UnityEngine;

public class EffectParam : MonoBehaviour
{
	public float EFFECT_SCALE = 1f;

	public float EFFECT_SPEED = 1f;

	private Animation[] m_anim;

	private ParticleSystem[] m_ps;

	private void Start()
	{
		// Both arrays are filled here, and SetPlaySpeed and SetScale iterate them, so those
		// setters need Start to have run first.
		this.m_anim = base.gameObject.GetComponentsInChildren<Animation>();
		this.m_ps = base.gameObject.GetComponentsInChildren<ParticleSystem>();
		this.SetPlaySpeed(this.EFFECT_SPEED);
		this.SetScale(new Vector3(this.EFFECT_SCALE, this.EFFECT_SCALE, this.EFFECT_SCALE));
	}

	private void Update()
	{
		if (this.m_anim != null)
		{
			foreach (Animation animation in this.m_anim)
			{
				if (animation != null)
				{
					if (animation.GetComponent<Renderer>() != null)
					{
						if (animation.GetComponent<Renderer>().material.color.a <= 0f)
						{
							animation.GetComponent<Renderer>().enabled = false;
						}
						else
						{
							animation.GetComponent<Renderer>().enabled = true;
						}
					}
				}
			}
		}
	}

	public void SetPlaySpeed(float speed)
	{
		foreach (Animation animation in this.m_anim)
		{
			foreach (AnimationState animationState in animation)
			{
				// Sets the speed of every clip state on each Animation, not just the one playing.
				animationState.speed = speed;
			}
		}
		foreach (ParticleSystem particleSystem in this.m_ps)
		{
			particleSystem.playbackSpeed = speed;
		}
	}

	public void SetScale(Vector3 scale)
	{
		base.gameObject.transform.localScale = scale;
		// The vector length is divided by its uniform length, so a uniform scale of 1 gives 1.
		float num = scale.magnitude / Mathf.Sqrt(3f);
		foreach (ParticleSystem particleSystem in this.m_ps)
		{
			// The particle values are multiplied, not replaced, so calls stack: calling SetScale
			// twice with 2 gives four times the start size while localScale stays 2. A non-uniform
			// (1,1,4) gives a factor of sqrt(18)/sqrt(3), about 2.45.
			particleSystem.startSize *= num;
			particleSystem.startSpeed *= num;
			particleSystem.gravityModifier *= num;
		}
	}
}
