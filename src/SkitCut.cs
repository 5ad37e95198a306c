/*
 * Holds a cut's actions in two independent layers, message and action, and runs them side by side,
 * each in its own order. Setup must run before Execute to bind every action to the stage and
 * rewind the per-layer counters. Execute is then polled. In each layer it runs actions until one
 * reports unfinished, and stores that index so the next call resumes there.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SkitCut
{
	public enum Layer
	{
		Message,
		Action,
		Num
	}
	/// <summary>
	/// One action list per layer, indexed by the Layer value; Num only sizes the arrays.
	/// </summary>
	private List<SkitAction>[]			m_ActionListArray = new List<SkitAction>[(int)Layer.Num];
	private int[]						m_ExecuteCountArray = new int[(int)Layer.Num];

	public SkitCut ()
	{
		for (int i = 0; i < (int)Layer.Num; ++i)
		{
			m_ActionListArray[i] = new List<SkitAction> ();
		}
	}

	public void AddMessage (int actor1Id, int actor2Id, int messageId, float messageSpeed)
	{
		m_ActionListArray [(int)Layer.Message].Add (new SkitActionMessage (actor1Id, actor2Id, messageSpeed, messageId));
	}

	public void AddMessageWait (float time)
	{
		m_ActionListArray [(int)Layer.Message].Add (new SkitActionWait (time));
	}

	public void AddActorActive (int actorId, bool actorActive)
	{
		m_ActionListArray[(int)Layer.Action].Add (new SkitActionActive (actorId, actorActive));
	}

	public void AddActorPose (int actorId, int actorPose)
	{
		m_ActionListArray[(int)Layer.Action].Add (new SkitActionPose (actorId, actorPose));
	}

	public void AddActorMove (int actorId, int fromPosition, int toPosition)
	{
		m_ActionListArray [(int)Layer.Action].Add (new SkitActionMove (actorId, fromPosition, toPosition));
	}

	public void AddShake (int swing, float time)
	{
		m_ActionListArray [(int)Layer.Action].Add (new SkitActionShake (swing, time));
	}

	public void AddFlash (uint color, float beforeTime, float afterTime)
	{
		m_ActionListArray [(int)Layer.Action].Add (new SkitActionFlash (color, beforeTime, afterTime));
	}

	public void AddItem (int itemId, int position)
	{
		m_ActionListArray [(int)Layer.Action].Add (new SkitActionItem (itemId, position));
	}

	public void AddWait (float time)
	{
		m_ActionListArray [(int)Layer.Action].Add (new SkitActionWait (time));
	}

	public void Setup (SkitStageScript stage)
	{
		foreach (List<SkitAction> list in m_ActionListArray)
		{
			list.ForEach ((action) => { action.Setup (stage); });
		}
		// Resetting the counters lets the same cut be set up and played again from its first
		// actions.
		for (int i = 0; i < (int)Layer.Num; ++i)
		{
			m_ExecuteCountArray[i] = 0;
		}
	}

	/// <summary>
	/// Every layer advances on each call, even when another layer is blocked. For example, with
	/// message [wait, message] and action [move], the first call leaves both blocked and returns
	/// false. Once the wait reports done, the message is tried in that same call.
	/// </summary>
	public bool Execute ()
	{
		bool isOk = true;
		for (int num = 0; num < (int)Layer.Num; ++num)
		{
			List<SkitAction> list = m_ActionListArray[num];
			int count = m_ExecuteCountArray[num];
			while (count < list.Count)
			{
				// The blocked action is not passed over; it is executed again on the next call at
				// the same index.
				if (list [count].Execute () == false)
				{
					isOk = false;
					break;
				}
				++count;
			}
			m_ExecuteCountArray[num] = count;
		}
		return isOk;
	}
}
