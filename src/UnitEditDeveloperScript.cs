/*
 * Runs a one-shot one-second timer: StartCounter resets it, FixedUpdate adds Time.deltaTime each
 * step, and once a second has passed it stops and invokes the stored callback.
 */
using System;
using UnityEngine;

public class UnitEditDeveloperScript : MonoBehaviour
{
	private float m_Counter;
	private bool m_UpdateFlag;
	private Action m_CountZeroDelegate;

	public void StartCounter(Action countZeroDelegate)
	{
		m_Counter = 0.0f;
		m_UpdateFlag = true;
		m_CountZeroDelegate = countZeroDelegate;
	}

	private void FixedUpdate()
	{
		if (m_UpdateFlag) {
			m_Counter += Time.deltaTime;
			if (m_Counter >= 1.0f) {
				m_UpdateFlag = false;
				m_CountZeroDelegate();
			}
		}
	}
}
