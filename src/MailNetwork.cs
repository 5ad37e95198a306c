/*
 * Sends mail server requests and handles their JSON replies through a singleton set in Awake, so
 * Awake must run before any static member is used. In network mode Initalize sends the request
 * through ServerWebAccessMain. Otherwise it queues a timer that, after m_WaitTime seconds, fills
 * the request's reply from a TextAsset and calls the request's response delegate. Initalize also
 * starts the indicator and locks UI input, and ResponseDelegate releases both in its finally
 * block.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MailNetwork : MonoBehaviour
{
	private class Updater
	{
		/// <summary>
		/// Seconds accumulated since this timer started advancing.
		/// </summary>
		private float m_Counter;

		private float m_WaitTime;

		private Action m_CountZeroAction;

		public Updater(float waitTime, Action countZeroAction)
		{
			m_WaitTime = waitTime;
			m_CountZeroAction = countZeroAction;
		}

		public bool Update()
		{
			// Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so this adds up fixed
			// steps in seconds.
			m_Counter += Time.deltaTime;
			if (m_Counter >= m_WaitTime)
			{
				// Returning true tells FixedUpdate to drop this timer, so its action runs once.
				m_CountZeroAction();
				return true;
			}
			return false;
		}
	}

	private static MailNetwork s_Instance = null;

	public bool m_DebugConnect;

	public bool m_NetworkMode = true;

	public float m_WaitTime = 1f;

	private bool m_Connected;

	private bool m_UpdateFlag;

	private List<Updater> m_UpdaterList;

	private void Awake()
	{
		s_Instance = this;
		m_NetworkMode = true;
		m_DebugConnect = false;
		if (!m_NetworkMode)
		{
			m_DebugConnect = false;
		}
	}

	private IEnumerator Start()
	{
		if (m_DebugConnect)
		{
			GameObject connectGameObject = GameObject.Find("DebugConnect");
			if (connectGameObject != null)
			{
				DebugConnect debugConnect = connectGameObject.GetComponent<DebugConnect>();
				if (debugConnect != null)
				{
					yield return StartCoroutine(debugConnect.GetAsync());
				}
			}
		}
		// m_Connected is set only after any debug connection has finished, which releases
		// WaitDebugConnectCoroutine.
		m_Connected = m_NetworkMode;
		yield return null;
	}

	private void FixedUpdate()
	{
		if (!m_NetworkMode && m_UpdateFlag && m_UpdaterList.Count > 0)
		{
			// Only the head of the queue advances, so timers run one after another. With
			// m_WaitTime 1, three queued requests are answered at about 1, 2 and 3 seconds.
			bool flag = m_UpdaterList[0].Update();
			if (flag)
			{
				m_UpdaterList.RemoveAt(0);
				if (m_UpdaterList.Count == 0)
				{
					m_UpdateFlag = false;
				}
			}
		}
	}

	private void startCounter(Action countZeroAction)
	{
		m_UpdateFlag = true;
		if (m_UpdaterList == null)
		{
			m_UpdaterList = new List<Updater>();
		}
		Updater item = new Updater(m_WaitTime, countZeroAction);
		m_UpdaterList.Add(item);
	}

	public static IEnumerator WaitDebugConnectCoroutine()
	{
		if (s_Instance.m_DebugConnect)
		{
			// Waits one frame at a time until Start has set m_Connected.
			while (!s_Instance.m_Connected)
			{
				yield return null;
			}
		}
		yield return null;
	}

	public static void Initalize(Func<ServerWebRequest> requestDelegate, string filename)
	{
		if (s_Instance.m_NetworkMode)
		{
			ServerWebAccessMain.Wakeup();
			ServerWebAccessMain.Request(requestDelegate());
		}
		else
		{
			Action countZeroAction = delegate
			{
				ServerWebRequest serverWebRequest = requestDelegate();
				// The TextAsset's text goes into stReturn, where ResponseDelegate reads the reply,
				// and then the request's own response delegate runs.
				TextAsset textAsset = UnityEngine.Object.Instantiate(ResourceManager.Load(filename, typeof(TextAsset))) as TextAsset;
				serverWebRequest.stReturn = textAsset.text;
				serverWebRequest.m_respDlgt(serverWebRequest);
			};
			s_Instance.startCounter(countZeroAction);
		}
		IndicatorView.Start();
		if (UIManager.Exists())
		{
			UIManager.instance.LockInput();
		}
	}

	public static CIResponse ResponseDelegate(ServerWebRequest request, Action<Dictionary<string, object>> successAction)
	{
		return ResponseDelegate(request, successAction, null);
	}

	public static CIResponse ResponseDelegate(ServerWebRequest request, Action<Dictionary<string, object>> successAction, Action<Dictionary<string, object>> failureAction)
	{
		CIResponse cIResponse = new CIResponse();
		try
		{
			Dictionary<string, object> dictionary = new ServerSimpleJSON(request.stReturn, true).parse();
			// A missing res_code key or an unparsable reply throws and is caught below, which
			// returns a response with only its error set.
			int num = Convert.ToInt32(dictionary["res_code"]);
			// Zero means success. Any other code runs failureAction and then copies error_msg into
			// the response if the key is present.
			if (num == 0)
			{
				if (successAction != null)
				{
					successAction(dictionary);
				}
			}
			else
			{
				if (failureAction != null)
				{
					failureAction(dictionary);
				}
				if (dictionary.ContainsKey("error_msg"))
				{
					string detailedErrorMessage = Convert.ToString(dictionary["error_msg"]);
					cIResponse.error = ServerUtility.PrepareErrorMessage(detailedErrorMessage);
				}
			}
			cIResponse.res_code = num;
			return cIResponse;
		}
		catch (Exception ex)
		{
			Debug.LogWarning("Exception=" + ex);
			if (ex != null)
			{
				cIResponse.error = ex.Message;
			}
			else
			{
				cIResponse.error = null;
			}
			return cIResponse;
		}
		finally
		{
			// Runs after both returns, so the indicator and input lock from Initalize are released
			// even when parsing throws.
			IndicatorView.Stop();
			if (UIManager.Exists())
			{
				UIManager.instance.UnlockInput();
			}
		}
	}
}
