/*
 * Shows a busy indicator through static state, so any caller can start or stop it. With auto_stop,
 * the instance's Update first waits for ServerWebAccessMain to report a connection, then stops the
 * indicator once that connection ends. Destroying the component resets all of the state.
 */
using UnityEngine;

public class SimIndicator : MonoBehaviour
{
	private static bool m_NetAccess;

	private static bool m_AutoStop;

	private static bool m_IsStarted;

	private void Start()
	{
	}

	private void Update()
	{
		if (!m_IsStarted)
		{
			return;
		}
		if (m_AutoStop)
		{
			if (!m_NetAccess)
			{
				m_NetAccess = ServerWebAccessMain.IsConnecting();
			}
			else if (!ServerWebAccessMain.IsConnecting())
			{
				Stop();
			}
		}
	}

	private void OnDestroy()
	{
		Initialize();
	}

	public static void Initialize()
	{
		m_IsStarted = false;
		m_NetAccess = false;
		m_AutoStop = false;
	}

	public static void Start(bool auto_stop = true)
	{
		if (!m_IsStarted)
		{
			IndicatorView.Start();
			m_IsStarted = true;
			m_NetAccess = false;
			m_AutoStop = auto_stop;
		}
	}

	public static void Stop()
	{
		if (m_IsStarted)
		{
			IndicatorView.Stop();
			Initialize();
		}
	}
}
