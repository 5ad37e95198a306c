/*
 * Builds the list of cuts from parsed commands. Each message starts a new cut, and every other
 * command is appended to the current cut. Times arrive in tenths of a second (the _m10 suffix) and
 * are scaled by 0.1, so 15 becomes 1.5 seconds.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkitContext
{
	private SkitCut						m_CurrentCut;
	private List<SkitCut>				m_CutList = new List<SkitCut>();

	public SkitContext ()
	{

	}

	public List<SkitCut> CutList
	{
		get { return m_CutList; }
	}

	public void AddMessage (int actor1Id, int actor2Id, int messageWaitTime_m10, int messageSpeed_m10, int messageId)
	{
		m_CurrentCut = new SkitCut ();
		m_CutList.Add (m_CurrentCut);
		// A zero or negative wait adds no wait action, so the message starts at once; a value of
		// 20 puts a 2.0-second wait ahead of the message on the message layer.
		if (messageWaitTime_m10 > 0)
		{
			m_CurrentCut.AddMessageWait (messageWaitTime_m10 * 0.1f);
		}
		m_CurrentCut.AddMessage (actor1Id, actor2Id, messageId, messageSpeed_m10 * 0.1f);
	}

	public void AddActive (int actorId, int actorActive)
	{
		addCutCheckNull ();
		// The flag is inverted: an actorActive of 0 becomes true, and any other value becomes
		// false.
		m_CurrentCut.AddActorActive (actorId, actorActive == 0);
	}

	public void AddPose (int actorId, int actorPose)
	{
		addCutCheckNull ();
		m_CurrentCut.AddActorPose (actorId, actorPose);
	}

	public void AddMove (int actorId, int fromPosition, int toPosition)
	{
		addCutCheckNull ();
		m_CurrentCut.AddActorMove (actorId, fromPosition, toPosition);
	}

	public void AddShake (int swing, int time_m10)
	{
		addCutCheckNull ();
		m_CurrentCut.AddShake (swing, time_m10 * 0.1f);
	}

	public void AddFlash (uint color, int beforeTime_m10, int afterTime_m10)
	{
		addCutCheckNull ();
		m_CurrentCut.AddFlash (color, beforeTime_m10 * 0.1f, afterTime_m10 * 0.1f);
	}

	public void AddItem (int itemId, int position)
	{
		addCutCheckNull ();
		m_CurrentCut.AddItem (itemId, position);
	}

	public void AddWait (int time_m10)
	{
		addCutCheckNull ();
		m_CurrentCut.AddWait (time_m10 * 0.1f);
	}

	/// <summary>
	/// Keeps m_CurrentCut non-null for the add methods, so commands that come before any message
	/// share one implicit first cut.
	/// </summary>
	private void addCutCheckNull ()
	{
		if (m_CurrentCut == null)
		{
			m_CurrentCut = new SkitCut ();
			m_CutList.Add (m_CurrentCut);
		}
	}
}
