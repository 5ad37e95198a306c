/*
 * Coroutine that yields each frame until the inherited m_state reaches State.CONNECTED; the four
 * floats hold a button's position and size.
 */
using UnityEngine;
using System.Collections;

public class DebugConnect : LoginSequencer
{
	public float m_buttonX = 700.0f;
	public float m_buttonY = 80.0f;
	public float m_buttonW = 80.0f;
	public float m_buttonH = 60.0f;
	
	public System.Collections.IEnumerator GetAsync()
	{
		while(m_state!=State.CONNECTED)
		{
			yield return null;
		}
	}
}
