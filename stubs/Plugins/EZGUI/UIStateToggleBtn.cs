// Stand-in for the EZ GUI plugin: a button that steps through its states when clicked, then calls
// its delegates and methodToInvoke.
using UnityEngine;

public class UIStateToggleBtn : ControlBase
{
	public AudioSource soundToPlay;
	public AudioSource soundOnClick;

	protected string[] m_stateNames = new string[0];
	protected int m_curToggleState;

	/// <summary>
	/// The number of toggle states: the named ones, and at least two.
	/// </summary>
	public int StateNum
	{
		get { return Mathf.Max(2, m_stateNames.Length); }
	}

	public int GetStateIndex()
	{
		return m_curToggleState;
	}

	public void SetToggleState(int index)
	{
		m_curToggleState = Mathf.Clamp(index, 0, StateNum - 1);
		SetState(m_curToggleState);
	}

	public void SetToggleState(string stateName)
	{
		int index = System.Array.IndexOf(m_stateNames, stateName);
		if (index >= 0)
			SetToggleState(index);
	}

	public int ToggleState()
	{
		SetToggleState((m_curToggleState + 1) % StateNum);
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
