/*
 * Runs at most one queued action per frame, spreading work across frames; null entries are
 * dequeued and skipped.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CardLoadQueueScript : MonoBehaviour
{
	public Queue<System.Action>	m_Queue = new Queue<System.Action>();
	
	void Update()
	{
		if(m_Queue.Count > 0)
		{
			var action = m_Queue.Dequeue();
			if(action != null)
			{
				action();
			}
		}
	}
}
