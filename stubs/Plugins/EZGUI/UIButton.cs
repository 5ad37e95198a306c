// Stand-in for the EZ GUI plugin: a push button. It keeps its control state and, when clicked,
// plays its click sound and calls its delegates and methodToInvoke.
using UnityEngine;

public class UIButton : ControlBase
{
	public enum CONTROL_STATE
	{
		NORMAL = 0,
		ACTIVE = 2,
		DISABLED = 3
	}

	public AudioSource soundOnClick;
	public bool autoResize;

	[SerializeField]
	protected CONTROL_STATE m_ctrlState = CONTROL_STATE.NORMAL;

	public CONTROL_STATE controlState
	{
		get { return m_ctrlState; }
	}

	public override bool controlIsEnabled
	{
		get { return m_controlIsEnabled; }
		set
		{
			m_controlIsEnabled = value;
			SetControlState(value ? CONTROL_STATE.NORMAL : CONTROL_STATE.DISABLED);
		}
	}

	public void SetControlState(CONTROL_STATE s, bool suppressTransition)
	{
		SetControlState(s);
	}

	public virtual void SetControlState(CONTROL_STATE s)
	{
		m_ctrlState = s;
		m_controlIsEnabled = s != CONTROL_STATE.DISABLED;
		SetState((int)s);
	}

	public override void OnInput(ref POINTER_INFO ptr)
	{
		if (!controlIsEnabled)
			return;
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
			SetControlState(CONTROL_STATE.ACTIVE);
		else if (ptr.evt != POINTER_INFO.INPUT_EVENT.DRAG && ptr.evt != POINTER_INFO.INPUT_EVENT.NO_CHANGE)
			SetControlState(CONTROL_STATE.NORMAL);
		base.OnInput(ref ptr);
	}

	protected override void Clicked()
	{
		if (soundOnClick != null)
			soundOnClick.Play();
		base.Clicked();
	}
}
