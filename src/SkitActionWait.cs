/*
 * Action that starts a stage timer; ExecuteImpl reports done only after the timer callback has set
 * m_WaitEnd.
 */
using UnityEngine;

public class SkitActionWait : SkitAction
{
	private float m_Time;
	private bool m_WaitEnd;

	public SkitActionWait (float time)
	{
		m_Time = time;
	}

	protected override void ExecuteFirst ()
	{
		m_WaitEnd = false;
		Stage.PushWaitTimer (m_Time, () => { m_WaitEnd = true; });
	}

	protected override bool ExecuteImpl ()
	{
		return m_WaitEnd;
	}
}
