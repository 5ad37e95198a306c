// Stand-in for the EZ GUI plugin: a progress bar with a value from 0 to 1.
using UnityEngine;

public class UIProgressBar : ControlBase
{
	[SerializeField]
	protected float m_value;

	public float Value
	{
		get { return m_value; }
		set { m_value = Mathf.Clamp01(value); }
	}
}
