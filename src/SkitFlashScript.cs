/*
 * Fades a sprite's colour linearly from its current colour to a target over a set time, then calls
 * an optional callback. Fade starts the fade, and FixedUpdate advances it using Time.deltaTime.
 */
using System;
using UnityEngine;

public class SkitFlashScript : MonoBehaviour
{
	private enum State
	{
		NONE,
		FADE
	}
	public PackedSprite		m_Sprite;

	private State	m_State = State.NONE;
	private float	m_Time = 0.0f;
	private float	m_TimeGoal = 1.0f;
	private Color	m_CurrentColor = Color.clear;
	private Color	m_NextColor = Color.clear;
	private Action	m_Action;

	private void FixedUpdate ()
	{
		switch (m_State)
		{
		case State.FADE:
			{
				m_Time += Time.deltaTime;
				// For example, with a time of 0.5 and 0.25 seconds elapsed, the ratio is 0.5, so
				// each channel sits halfway.
				float ratio = m_Time / m_TimeGoal;
				// When the ratio reaches 1, the colour snaps exactly to the target and the state
				// returns to NONE before the callback runs.
				if (ratio >= 1.0f)
				{
					m_Sprite.Color = m_NextColor;
					m_State = State.NONE;
					if (m_Action != null)
					{
						m_Action ();
					}
				}
				else
				{
					Color color = new Color ();
					color.r = m_CurrentColor.r + (ratio * (m_NextColor.r - m_CurrentColor.r));
					color.g = m_CurrentColor.g + (ratio * (m_NextColor.g - m_CurrentColor.g));
					color.b = m_CurrentColor.b + (ratio * (m_NextColor.b - m_CurrentColor.b));
					color.a = m_CurrentColor.a + (ratio * (m_NextColor.a - m_CurrentColor.a));
					m_Sprite.Color = color;
				}
			}
			break;

		default:
			break;
		}
	}

	public void Fade (Color color, float time, Action action)
	{
		m_State = State.FADE;
		m_Time = 0.0f;
		m_TimeGoal = time;
		// The fade starts from the sprite's present colour, so a Fade during a running one
		// continues from the in-between colour and replaces the earlier callback.
		m_CurrentColor = m_Sprite.Color;
		m_NextColor = color;
		m_Action = action;
	}
}
