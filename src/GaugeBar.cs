/*
 * Scales the object along x by current value over Maximum. Now_[0] holds the value and Now_[1] the
 * last value drawn, so Update rescales only when they differ. Awake records the full-size scale.
 */
using UnityEngine;

public class GaugeBar : MonoBehaviour
{
	public float Maximum;

	private float[] Now_ = new float[2];

	private Vector3 MaximumScale_;

	private void Awake()
	{
		this.Now_[0] = this.Maximum;
		this.Now_[1] = this.Maximum;
		this.MaximumScale_ = base.transform.localScale;
	}

	private void Update()
	{
		if (this.Now_[0] != this.Now_[1])
		{
			Vector3 vector = this.MaximumScale_;
			if (this.Maximum != 0f)
			{
				// With Maximum 100 and a value of 25, x becomes a quarter of the recorded scale. A
				// Maximum of 0 leaves the full scale.
				vector.x *= this.Now_[0] / this.Maximum;
			}
			base.transform.localScale = vector;
			this.Now_[1] = this.Now_[0];
		}
	}

	public void SetMaximum(float max)
	{
		this.Maximum = max;
		this.Now_[0] = max;
	}

	public void Set(float now)
	{
		// Keeps the value within 0 to Maximum.
		if (now < 0f)
		{
			this.Now_[0] = 0f;
		}
		else if (now > this.Maximum)
		{
			this.Now_[0] = this.Maximum;
		}
		else
		{
			this.Now_[0] = now;
		}
	}

	public float Get()
	{
		return this.Now_[0];
	}

	public void AddDamage(float damage)
	{
		// Damage of 30 on a value of 20 asks for -10 and stores 0. Negative damage heals, up to
		// Maximum.
		this.Set(this.Now_[0] - damage);
	}
}
