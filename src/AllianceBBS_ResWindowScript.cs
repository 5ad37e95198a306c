/*
 * Shows one full message in a window and lets the player open the poster, follow coordinate links,
 * translate the text or report it. One of three Init overloads stores the thread id and message
 * for the board kind and fills the labels immediately. Translation opens a language selector,
 * waits for the choice, then sends the translate request that matches the current
 * AppGlobal.GetBBSTransition value. Reporting always uses the world board ids and request. While
 * any overlay is open, m_WebText is hidden and is shown again once that flow ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("")]
public class AllianceBBS_ResWindowScript : AllianceWindowBaseScript
{
	public delegate void dlgtContentItem(SIM_AllianceBbsThread.Message data);

	public delegate void dlgtContentItem_join(SIM_AllianceJoinBbsThread.Message data);

	public delegate void dlgtContentItem_world(SIM_AllianceWorldBbsThread.Message data);

	public ShopNetAccessScript m_NetAccess;

	public SystemText_Active2Script m_PlayerName;

	public SpriteText m_Number;

	public SpriteText m_Days;

	public WebText m_WebText;

	[SerializeField]
	protected UIButton buttonTranslate;

	[SerializeField]
	protected UIButton buttonReport;

	[SerializeField]
	protected GenericWindow dialogCheck;

	[SerializeField]
	protected GenericWindow dialogResult;

	protected int m_ThreadID;

	protected int m_ThreadID_join;

	protected int m_ThreadID_world;

	protected SIM_AllianceBbsThread.Message m_SimData;

	protected SIM_AllianceJoinBbsThread.Message m_SimData_join;

	protected SIM_AllianceWorldBbsThread.Message m_SimData_world;

	public dlgtContentItem m_PlayerTapped;

	public dlgtContentItem_join m_PlayerTapped_join;

	public dlgtContentItem_world m_PlayerTapped_world;

	/// <summary>
	/// Receives the x and y of a coordinate link tapped in the message body.
	/// </summary>
	public Action<int, int> m_LocationTapped;

	/// <summary>
	/// Set while a translate flow is running, so repeated taps on translate do not start a second
	/// one.
	/// </summary>
	private bool m_bStart;

	protected AllianceBBS.CNetBBSTranslateRequest m_TranslateRequest = new AllianceBBS.CNetBBSTranslateRequest();

	protected AllianceJoinBBS.CNetBBSTranslateRequest m_TranslateRequest_join = new AllianceJoinBBS.CNetBBSTranslateRequest();

	protected AllianceWorldBBS.CNetBBSTranslateRequest m_TranslateRequest_world = new AllianceWorldBBS.CNetBBSTranslateRequest();

	protected AllianceWorldBBS.CNetBBSReportRequest m_ReportRequest_world = new AllianceWorldBBS.CNetBBSReportRequest();

	private string TransTimestamp(long time)
	{
		return BundleInfo.GetSystemDateTime0(time, BundleInfo.DateStyle.MEDIUM);
	}

	/// <summary>
	/// The alliance board and join board overloads also move the translate button to its local
	/// origin and hide the report button. The world overload leaves both buttons as the prefab
	/// placed them, so only world messages offer reporting.
	/// </summary>
	public void Init(int threadID, SIM_AllianceBbsThread.Message message, dlgtContentItem dlgtPlayerTap, Action<int, int> dlgeLocationTap)
	{
		m_ThreadID = threadID;
		m_SimData = message;
		m_PlayerTapped = dlgtPlayerTap;
		m_LocationTapped = dlgeLocationTap;
		m_PlayerName.Text = message.create_user_name;
		m_Number.Text = message.seq.ToString();
		m_Days.Text = TransTimestamp(message.create_tm);
		m_WebText.m_dlgtLocationLink = TapLocation;
		// The body is shown with coordinates turned into links, and those links call TapLocation.
		m_WebText.Text = MailMessageText.GenerateLinkOfCoordinates(message.body, "#FFFFFF");
		buttonTranslate.transform.localPosition = UnityEngine.Vector3.zero;
		buttonReport.gameObject.SetActive(false);
	}

	public void Init(int threadID, SIM_AllianceJoinBbsThread.Message message, dlgtContentItem_join dlgtPlayerTap, Action<int, int> dlgeLocationTap)
	{
		m_ThreadID_join = threadID;
		m_SimData_join = message;
		m_PlayerTapped_join = dlgtPlayerTap;
		m_LocationTapped = dlgeLocationTap;
		m_PlayerName.Text = message.create_user_name;
		m_Number.Text = message.seq.ToString();
		m_Days.Text = TransTimestamp(message.create_tm);
		m_WebText.m_dlgtLocationLink = TapLocation;
		m_WebText.Text = MailMessageText.GenerateLinkOfCoordinates(message.body, "#FFFFFF");
		buttonTranslate.transform.localPosition = UnityEngine.Vector3.zero;
		buttonReport.gameObject.SetActive(false);
	}

	public void Init(int threadID, SIM_AllianceWorldBbsThread.Message message, dlgtContentItem_world dlgtPlayerTap, Action<int, int> dlgeLocationTap)
	{
		m_ThreadID_world = threadID;
		m_SimData_world = message;
		m_PlayerTapped_world = dlgtPlayerTap;
		m_LocationTapped = dlgeLocationTap;
		m_PlayerName.Text = message.create_user_name;
		m_Number.Text = message.seq.ToString();
		m_Days.Text = TransTimestamp(message.create_tm);
		m_WebText.m_dlgtLocationLink = TapLocation;
		m_WebText.Text = MailMessageText.GenerateLinkOfCoordinates(message.body, "#FFFFFF");
	}

	/// <summary>
	/// Fades the body out before calling the player callback for the current board kind; a missing
	/// callback leaves the body faded.
	/// </summary>
	public void TapPlayer()
	{
		m_WebText.FadeOut(0.2f);
		AppGlobal.BBSTransition bBSTransition = AppGlobal.GetBBSTransition(false);
		if (bBSTransition == AppGlobal.BBSTransition.AllianceJoinBBS)
		{
			if (m_PlayerTapped_join != null)
			{
				m_PlayerTapped_join(m_SimData_join);
			}
		}
		else if (bBSTransition == AppGlobal.BBSTransition.WorldBBS)
		{
			if (m_PlayerTapped_world != null)
			{
				m_PlayerTapped_world(m_SimData_world);
			}
		}
		else if (m_PlayerTapped != null)
		{
			m_PlayerTapped(m_SimData);
		}
	}

	/// <summary>
	/// Spawns the language selector one unit lower in z than this window, then polls each frame
	/// until either callback sets done. A cancel ends the flow without a request; a confirm passes
	/// the chosen from/to languages to NetAccess with the stored ids for the current board kind.
	/// </summary>
	private IEnumerator CoTranslateFlow()
	{
		UnityEngine.Object myPrefab = ResourceManager.Load("Window/LanguageSelector");
		UnityEngine.GameObject myObj = UnityEngine.Object.Instantiate(myPrefab) as UnityEngine.GameObject;
		SceneManager.AppendSceneRoot(myObj);
		myObj.transform.position = new UnityEngine.Vector3(0f, 0f, base.transform.position.z - 1f);
		bool done = false;
		bool ok = false;
		int from = 0;
		int to = 0;
		Action<int, int> funcDone = delegate(int f, int t)
		{
			from = f;
			to = t;
			ok = true;
			done = true;
		};
		Action<int, int> funcCancel = delegate(int f, int t)
		{
			from = f;
			to = t;
			ok = false;
			done = true;
		};
		LanguageSelectorScript sc = myObj.GetComponent<LanguageSelectorScript>();
		sc.OpenWindow(funcDone, funcCancel);
		while (!done)
		{
			yield return null;
		}
		if (!ok)
		{
			yield break;
		}
		AppGlobal.BBSTransition bBSTransition = AppGlobal.GetBBSTransition(false);
		if (bBSTransition == AppGlobal.BBSTransition.AllianceJoinBBS)
		{
			yield return StartCoroutine(NetAccess(m_ThreadID_join, m_SimData_join.msg_id, from, to));
		}
		else if (bBSTransition == AppGlobal.BBSTransition.WorldBBS)
		{
			yield return StartCoroutine(NetAccess(m_ThreadID_world, m_SimData_world.msg_idt, from, to));
		}
		else
		{
			yield return StartCoroutine(NetAccess(m_ThreadID, m_SimData.msg_idt, from, to));
		}
	}

	/// <summary>
	/// Re-reads the board kind and sends its translate request. On success it replaces the body
	/// with the translated text as returned; on an error the current text stays.
	/// </summary>
	protected IEnumerator NetAccess(int threadid, int message_id, int from, int to)
	{
		AppGlobal.BBSTransition bbs_type = AppGlobal.GetBBSTransition(false);
		if (bbs_type == AppGlobal.BBSTransition.AllianceJoinBBS)
		{
			m_TranslateRequest_join.Init(threadid, message_id, from, to);
			yield return StartCoroutine(m_NetAccess.Access(m_TranslateRequest_join));
			if (!m_TranslateRequest_join.IsError())
			{
				m_WebText.Text = m_TranslateRequest_join.ResponseData.data.body;
			}
		}
		else if (bbs_type == AppGlobal.BBSTransition.WorldBBS)
		{
			m_TranslateRequest_world.Init(threadid, message_id, from, to);
			yield return StartCoroutine(m_NetAccess.Access(m_TranslateRequest_world));
			if (!m_TranslateRequest_world.IsError())
			{
				m_WebText.Text = m_TranslateRequest_world.ResponseData.data.body;
			}
		}
		else
		{
			m_TranslateRequest.Init(threadid, message_id, from, to);
			yield return StartCoroutine(m_NetAccess.Access(m_TranslateRequest));
			if (!m_TranslateRequest.IsError())
			{
				m_WebText.Text = m_TranslateRequest.ResponseData.data.body;
			}
		}
	}

	/// <summary>
	/// Fades the body before handing the coordinates to the owner.
	/// </summary>
	private void TapLocation(int x, int y)
	{
		m_WebText.FadeOut(0.2f);
		if (m_LocationTapped != null)
		{
			m_LocationTapped(x, y);
		}
	}

	public void TapTranslate()
	{
		StartCoroutine(CoTranslateFlowMng());
	}

	/// <summary>
	/// Hides the body for the whole translate flow and shows it again afterwards, whether the
	/// player translated or cancelled.
	/// </summary>
	private IEnumerator CoTranslateFlowMng()
	{
		if (!m_bStart)
		{
			m_bStart = true;
			m_WebText.Hide();
			yield return StartCoroutine(CoTranslateFlow());
			m_WebText.Show();
			m_bStart = false;
		}
	}

	/// <summary>
	/// Opens the confirmation dialog with its buttons re-enabled, since a previous decide left them
	/// disabled. The body stays hidden until the report flow ends.
	/// </summary>
	private void TapImproperReport()
	{
		m_WebText.Hide();
		UIButton component = dialogCheck.m_OkButton.GetComponent<UIButton>();
		component.controlIsEnabled = true;
		UIButton component2 = dialogCheck.m_CancelButton.GetComponent<UIButton>();
		component2.controlIsEnabled = true;
		dialogCheck.gameObject.SetActive(true);
		dialogCheck.SetText(MLTable.GetString((ushort)628));
	}

	/// <summary>
	/// Disables both confirmation buttons so further taps cannot start another report while the
	/// request is running.
	/// </summary>
	private void TapImproperReportDecide()
	{
		UIButton component = dialogCheck.m_OkButton.GetComponent<UIButton>();
		component.controlIsEnabled = false;
		UIButton component2 = dialogCheck.m_CancelButton.GetComponent<UIButton>();
		component2.controlIsEnabled = false;
		StartCoroutine(CoTapImproperReportDecide());
	}

	/// <summary>
	/// Sends the report for the stored world message and closes the confirmation. On success the
	/// result dialog is shown and the body stays hidden until TapImproperReportCancel; on an error
	/// the body is shown again.
	/// </summary>
	private IEnumerator CoTapImproperReportDecide()
	{
		m_ReportRequest_world.Init(m_ThreadID_world, m_SimData_world.msg_idt);
		yield return StartCoroutine(m_NetAccess.Access(m_ReportRequest_world));
		dialogCheck.gameObject.SetActive(false);
		if (!m_ReportRequest_world.IsError())
		{
			dialogResult.gameObject.SetActive(true);
			dialogResult.SetText(MLTable.GetString((ushort)629));
		}
		else
		{
			m_WebText.Show();
		}
		yield return null;
	}

	/// <summary>
	/// Closes both dialogs and restores the body; it serves as the exit from either dialog.
	/// </summary>
	private void TapImproperReportCancel()
	{
		dialogCheck.gameObject.SetActive(false);
		dialogResult.gameObject.SetActive(false);
		m_WebText.Show();
	}
}
