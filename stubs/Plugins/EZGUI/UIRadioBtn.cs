// Stand-in for the EZ GUI plugin: a radio button. Setting it on sets off the others of its radio
// group under the same parent; a click sets it on and calls its delegates and methodToInvoke.
using UnityEngine;
using System.Collections.Generic;

public class UIRadioBtn : ControlBase
{
	public int radioGroup;
	public AudioSource soundToPlay;

	[SerializeField]
	protected bool m_value;

	public bool Value
	{
		get { return m_value; }
		set
		{
			m_value = value;
			ShowValue(value);
			if (value)
			{
				foreach (UIRadioBtn other in Siblings())
					if (other.m_value)
						other.Value = false;
			}
		}
	}

	protected virtual void ShowValue(bool value)
	{
		SetState(value ? 0 : 1);
	}

	protected List<UIRadioBtn> Siblings()
	{
		List<UIRadioBtn> list = new List<UIRadioBtn>();
		Transform parent = transform.parent;
		if (parent == null)
			return list;
		foreach (UIRadioBtn btn in parent.GetComponentsInChildren<UIRadioBtn>(true))
			if (btn != this && btn.radioGroup == radioGroup)
				list.Add(btn);
		return list;
	}

	protected override void Clicked()
	{
		if (m_value)
			return;
		if (soundToPlay != null)
			soundToPlay.Play();
		Value = true;
		ValueChanged();
	}
}
