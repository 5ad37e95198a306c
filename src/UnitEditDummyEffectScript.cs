/*
 * Grows a slider sprite's x scale from 0 to 1 over three seconds in FixedUpdate, then runs the
 * optional action given to Setup and destroys its own GameObject.
 */
using System;
using UnityEngine;

public class UnitEditDummyEffectScript : MonoBehaviour
{
	public GameObject m_SliderSprite;
	private Action m_Action;
	private float m_Time = 0.0f;
	private const float timeLimit = 3.0f;

	private void Start()
	{
		m_SliderSprite.transform.localScale = new Vector3(0.0f, 1.0f, 1.0f);
	}

	private void FixedUpdate()
	{
		if (m_Time < timeLimit) {
			// Clamping lands the last step exactly on timeLimit, so percent reaches 1.
			m_Time = Mathf.Clamp(m_Time + Time.deltaTime, 0.0f, timeLimit);
			float percent = m_Time / timeLimit;
			m_SliderSprite.transform.localScale = new Vector3(percent, 1.0f, 1.0f);
			if (percent >= 1.0f) {
				if (m_Action != null) {
					m_Action();
				}
				Destroy(gameObject);
			}
		}
	}

	public void Setup(Action action)
	{
		m_Action = action;
	}
}
