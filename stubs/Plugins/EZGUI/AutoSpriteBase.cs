// Stand-in for the EZ GUI plugin: a sprite with animations made of frames. It keeps which animation and frame are shown; nothing is drawn.
using UnityEngine;

public class AutoSpriteBase : SpriteBase
{
	public string[] stateNames = new string[0];

	protected int m_curAnim;
	protected string m_curAnimName;
	protected int m_curFrame;
	protected bool m_animating;

	public void PlayAnim(int index)
	{
		PlayAnim(index, 0);
	}

	public void PlayAnim(int index, int frame)
	{
		m_curAnim = index;
		m_curAnimName = null;
		m_curFrame = frame;
		m_animating = true;
	}

	public void PlayAnim(string name)
	{
		PlayAnim(name, 0);
	}

	public void PlayAnim(string name, int frame)
	{
		m_curAnimName = name;
		m_curFrame = frame;
		m_animating = true;
	}

	/// <summary>
	/// The index of the named state, or -1.
	/// </summary>
	public int GetStateIndex(string stateName)
	{
		return System.Array.IndexOf(stateNames, stateName);
	}

	public void PauseAnim()
	{
		m_animating = false;
	}

	public void StepAnim(float time)
	{
	}

	public void SetCurFrame(int index)
	{
		m_curFrame = index;
	}
}
