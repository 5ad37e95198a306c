// Stand-in for the EZ GUI plugin: a slider with a value from 0 to 1. Dragging its knob changes the
// value and reports it; setting Value from code does not report.
using UnityEngine;

public class UISlider : ControlBase
{
	public Vector2 knobSize;
	public float stopKnobFromEdge;
	public float defaultValue;

	[SerializeField]
	protected float m_value;
	protected UIScrollKnob m_knob;

	public float Value
	{
		get { return m_value; }
		set { m_value = Mathf.Clamp01(value); }
	}

	public override void Start()
	{
		base.Start();
		Value = defaultValue;
	}

	public UIScrollKnob GetKnob()
	{
		if (m_knob == null)
			m_knob = GetComponentInChildren<UIScrollKnob>();
		return m_knob;
	}

	/// <summary>
	/// Moves the value by how far the pointer is dragged along the slider's width.
	/// </summary>
	public override void OnInput(ref POINTER_INFO ptr)
	{
		if (controlIsEnabled && ptr.evt == POINTER_INFO.INPUT_EVENT.DRAG)
		{
			float length = width - stopKnobFromEdge * 2;
			if (length > 0)
			{
				Value = m_value + (ptr.ray.origin.x - ptr.prevRay.origin.x) / length;
				ValueChanged();
			}
		}
		base.OnInput(ref ptr);
	}

	protected override void Clicked()
	{
	}
}
