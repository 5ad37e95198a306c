/*
 * A one-shot countdown component that calls a stored delegate with a stored GameObject once its
 * time reaches zero.
 */
using UnityEngine;

public class UnitEditCounterScript : MonoBehaviour
{
	float m_Counter = 0f;
	System.Action<GameObject> m_CountZeroDelegate;
	GameObject m_GameObject;

	void FixedUpdate()
	{
		if (m_Counter > 0f)
		{
			// When read inside FixedUpdate, Time.deltaTime gives the fixed timestep.
			m_Counter -= Time.deltaTime;
			if (m_Counter <= 0f)
			{
				m_Counter = 0f;
				if (m_CountZeroDelegate != null)
				{
					m_CountZeroDelegate(m_GameObject);
				}
			}
		}
	}

	//指定したカウント数秒以降（1/60なら1秒）に、デリゲートを呼び出す。
	public void StartCountDown(int count, System.Action<GameObject> countZeroDelegate, GameObject gameObject)
	{
		// The count is in 1/60-second steps, so a count of 30 becomes 0.5 seconds.
		m_Counter = count / 60f;
		m_CountZeroDelegate = countZeroDelegate;
		m_GameObject = gameObject;
	}

	//呼び出しをキャンセル。
	public bool CancelCountDown()
	{
		// Returns true only while a countdown is running. The delegate stays stored but cannot
		// fire, because FixedUpdate acts only while the counter is positive.
		if (m_Counter != 0f)
		{
			m_Counter = 0f;
			return true;
		}
		return false;
	}

	//countが0かどうか
	public bool IsCountEnd()
	{
		return (m_Counter <= 0f);
	}
}
