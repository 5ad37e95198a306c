/*
 * Fades a PackedSprite in, holds it, fades it out, and then destroys the parent object, while
 * easing that parent toward a target height. Start makes the sprite fully transparent and enters
 * the fade-in state. Update advances one timer, TransitTime_, which each state resets to zero as
 * it hands over to the next. Alpha is worked out per state, then clamped and written back every
 * frame. IsPlay turns false once the exit fade has finished.
 */
using System;
using UnityEngine;

public class DamageAnimationScript : MonoBehaviour
{
	private enum SIGN_ANIMATION
	{
		SA_NONE,
		SA_START,
		SA_WAIT,
		SA_EXIT
	}

	private DamageAnimationScript.SIGN_ANIMATION SignStatus_;

	private PackedSprite Sprite_;

	private float TransitTime_;

	private float StartSecond = 0.1f;

	private float WaitSecond = 0.5f;

	private float ExitSecond = 0.1f;

	public float MoveDist = 50f;

	public float target_y;

	public GameObject m_parent_obj;

	public float move_wait;

	private void Start()
	{
		this.Sprite_ = base.GetComponent<PackedSprite>();
		this.Sprite_.SetColor(new Color(1f, 1f, 1f, 0f));
		this.TransitTime_ = 0f;
		// StartSecond and ExitSecond are divisors in the alpha ratios, so a zero duration falls
		// back to one second rather than dividing by zero.
		if (this.StartSecond == 0f)
		{
			this.StartSecond = 1f;
		}
		if (this.WaitSecond == 0f)
		{
			this.WaitSecond = 1f;
		}
		if (this.ExitSecond == 0f)
		{
			this.ExitSecond = 1f;
		}
		this.SignStatus_ = DamageAnimationScript.SIGN_ANIMATION.SA_START;
		base.GetComponent<Renderer>().enabled = true;
	}

	private void Update()
	{
		Color color = this.Sprite_.color;
		this.TransitTime_ += Time.deltaTime;
		if (this.m_parent_obj != null)
		{
			this.move_wait -= Time.deltaTime;
			// Once move_wait drops below zero, the parent covers 20% of the remaining gap each
			// frame. For example, from y 0 toward a target of 10 it goes 2, 3.6, 4.88 and so on,
			// nearing the target without ever landing on it.
			if (this.move_wait < 0f)
			{
				float y = this.m_parent_obj.transform.position.y + (this.target_y - this.m_parent_obj.transform.position.y) * 0.2f;
				this.m_parent_obj.transform.position = new Vector3(this.m_parent_obj.transform.position.x, y, this.m_parent_obj.transform.position.z);
			}
		}
		switch (this.SignStatus_)
		{
		case DamageAnimationScript.SIGN_ANIMATION.SA_START:
			// Linear fade-in: with StartSecond 0.1 and 0.05 s elapsed, alpha is 0.5. The frame
			// that crosses the end can give a value above 1, and the clamp below catches it.
			color.a = this.TransitTime_ / this.StartSecond;
			if (this.TransitTime_ >= this.StartSecond)
			{
				this.TransitTime_ = 0f;
				this.SignStatus_ = DamageAnimationScript.SIGN_ANIMATION.SA_WAIT;
			}
			break;
		case DamageAnimationScript.SIGN_ANIMATION.SA_WAIT:
			// Alpha is not set here, so the sprite keeps the alpha the fade-in left, which the
			// clamp held at 1.
			if (this.WaitSecond >= 0f)
			{
				if (this.TransitTime_ >= this.WaitSecond)
				{
					this.TransitTime_ = 0f;
					this.SignStatus_ = DamageAnimationScript.SIGN_ANIMATION.SA_EXIT;
				}
			}
			break;
		case DamageAnimationScript.SIGN_ANIMATION.SA_EXIT:
			// The timer is not reset on leaving this state, so later frames give negative alpha,
			// which the clamp holds at 0.
			color.a = 1f - this.TransitTime_ / this.ExitSecond;
			if (this.TransitTime_ >= this.ExitSecond)
			{
				this.SignStatus_ = DamageAnimationScript.SIGN_ANIMATION.SA_NONE;
			}
			break;
		case DamageAnimationScript.SIGN_ANIMATION.SA_NONE:
			// Runs on every frame spent in this state while the parent reference is still
			// non-null. Without a parent, the sprite simply stays invisible.
			if (this.m_parent_obj != null)
			{
				UnityEngine.Object.Destroy(this.m_parent_obj);
			}
			break;
		}
		color.a = Mathf.Clamp(color.a, 0f, 1f);
		this.Sprite_.SetColor(color);
	}

	public bool IsPlay()
	{
		return this.SignStatus_ != DamageAnimationScript.SIGN_ANIMATION.SA_NONE;
	}
}
