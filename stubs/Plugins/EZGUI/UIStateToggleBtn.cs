// Stand-in for the EZ GUI plugin: a button that steps through its states when clicked, then calls
// its delegates and methodToInvoke.
using UnityEngine;

public class UIStateToggleBtn : ControlBase
{
	public AudioSource soundToPlay;

	[SerializeField]
	protected int m_curToggleState;

	/// <summary>
	/// The current toggle state.
	/// </summary>
	public int StateNum
	{
		get { return m_curToggleState; }
	}

	/// <summary>
	/// The number of toggle states: the named ones, and at least two.
	/// </summary>
	protected int StateCount
	{
		get { return Mathf.Max(2, stateNames.Length); }
	}

	public void SetToggleState(int index)
	{
		m_curToggleState = Mathf.Clamp(index, 0, StateCount - 1);
		SetState(m_curToggleState);
	}

	public void SetToggleState(string stateName)
	{
		int index = GetStateIndex(stateName);
		if (index >= 0)
			SetToggleState(index);
	}

	public int ToggleState()
	{
		SetToggleState((m_curToggleState + 1) % StateCount);
		return m_curToggleState;
	}

	protected override void Clicked()
	{
		ToggleState();
		if (soundToPlay != null)
			soundToPlay.Play();
		base.Clicked();
	}
}
