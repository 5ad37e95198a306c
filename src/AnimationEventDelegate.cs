/*
 * Exposes three public methods that each invoke their matching assignable Action, doing nothing
 * when no callback is assigned.
 */
using System;
using UnityEngine;

[AddComponentMenu("")]
public class AnimationEventDelegate : MonoBehaviour
{
	public Action m_Act1;

	public Action m_Act2;

	public Action m_Act3;

	public void Action_1()
	{
		if (m_Act1 != null)
		{
			m_Act1();
		}
	}

	public void Action_2()
	{
		if (m_Act2 != null)
		{
			m_Act2();
		}
	}

	public void Action_3()
	{
		if (m_Act3 != null)
		{
			m_Act3();
		}
	}
}
