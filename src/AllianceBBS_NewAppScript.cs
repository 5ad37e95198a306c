/*
 * Runs the screen for writing a new thread on whichever board the current transition selects. The
 * title is kept within a width budget as it is edited. The body is typed through a software
 * keyboard that Update polls each frame, or extended with map coordinates picked from the player's
 * bookmarks. Submitting sends the title and raw body text through the board's new-thread request
 * and returns to the board top only when the request succeeds. Three flags decide whether Update
 * may re-show the body view: m_bInError, m_MapPoint and m_OuterUI.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("")]
public class AllianceBBS_NewAppScript : AllianceAppBaseScript
{
	/// <summary>
	/// Records which board the last submit targeted; it is set at the start of each CoNewThread.
	/// </summary>
	private AppGlobal.BBSTransition m_bbs_type;

	public SystemTextFieldScript m_Title;

	/// <summary>
	/// Raw body text as typed; this, not m_Body's processed text, is what gets submitted.
	/// </summary>
	public string m_BodyText;

	public WebText m_Body;

	public SimpleKeyboard m_Keyboard;

	protected bool m_Opened;

	protected bool m_MapPoint;

	private bool m_bInError;

	protected AllianceBBS.CNetBBSNewThreadRequest m_NewThreadRequest = new AllianceBBS.CNetBBSNewThreadRequest();

	protected AllianceJoinBBS.CNetBBSNewThreadRequest m_NewThreadRequest_Join = new AllianceJoinBBS.CNetBBSNewThreadRequest();

	protected AllianceWorldBBS.CNetBBSNewThreadRequest m_NewThreadRequest_World = new AllianceWorldBBS.CNetBBSNewThreadRequest();

	private void TapReturn()
	{
		NextScene("AllianceBBS_TOP");
	}

	public override void Start()
	{
		if (m_Title != null)
		{
			m_Title.SetValueChangedDelegate(EZValueChangedDelegate);
		}
		base.Start();
	}

	/// <summary>
	/// Cuts the text once its width would exceed 64, counting East Asian wide characters as 2 and
	/// others as 1. For example, 32 wide characters use exactly 64 and are kept, and a 33rd would
	/// make 66, so the result stops at 32.
	/// </summary>
	private string ProcessComment(string inputcomment)
	{
		int num = 0;
		char[] array = inputcomment.ToCharArray();
		int i;
		for (i = 0; i < array.Length; i++)
		{
			int num2 = num;
			num2 = ((!EasternAsianWidth.IsWide(array[i])) ? (num2 + 1) : (num2 + 2));
			if (num2 > 64)
			{
				break;
			}
			num = num2;
		}
		return new string(array, 0, i);
	}

	/// <summary>
	/// Re-applies the width limit on every edit of the title field.
	/// </summary>
	private void EZValueChangedDelegate()
	{
		m_Title.Text = ProcessComment(m_Title.Text);
	}

	protected override IEnumerator CoStart()
	{
		if (m_Body != null)
		{
			m_Body.FadeIn(0.2f);
		}
		return base.CoStart();
	}

	protected override IEnumerator WaitFadeOut(string next_scene)
	{
		if (m_Body != null)
		{
			m_Body.FadeOut(0.2f);
		}
		return base.WaitFadeOut(next_scene);
	}

	/// <summary>
	/// Set as the request's error handler; hiding the body and raising m_bInError stops Update from
	/// showing the body over the error dialog.
	/// </summary>
	private void OnErrorDialog()
	{
		m_bInError = true;
		m_Body.Hide();
	}

	/// <summary>
	/// Sends the request that matches the current board kind. m_bInError is cleared once the access
	/// finishes, whatever the outcome. On an error the screen stays open; otherwise it returns to
	/// the board top. This includes a transition matching none of the three boards, in which case
	/// no request is sent.
	/// </summary>
	private IEnumerator CoNewThread()
	{
		m_bbs_type = AppGlobal.GetBBSTransition(false);
		if (m_bbs_type == AppGlobal.BBSTransition.AllianceBBS)
		{
			m_NewThreadRequest.Init(m_Title.Text, m_BodyText);
			m_NewThreadRequest.m_OnErrorHandler = OnErrorDialog;
			yield return StartCoroutine(m_NetAccess.Access(m_NewThreadRequest));
			m_bInError = false;
			if (m_NewThreadRequest.IsError())
			{
				yield break;
			}
		}
		else if (m_bbs_type == AppGlobal.BBSTransition.AllianceJoinBBS)
		{
			m_NewThreadRequest_Join.Init(m_Title.Text, m_BodyText);
			m_NewThreadRequest_Join.m_OnErrorHandler = OnErrorDialog;
			yield return StartCoroutine(m_NetAccess.Access(m_NewThreadRequest_Join));
			m_bInError = false;
			if (m_NewThreadRequest_Join.IsError())
			{
				yield break;
			}
		}
		else if (m_bbs_type == AppGlobal.BBSTransition.WorldBBS)
		{
			m_NewThreadRequest_World.Init(m_Title.Text, m_BodyText);
			m_NewThreadRequest_World.m_OnErrorHandler = OnErrorDialog;
			yield return StartCoroutine(m_NetAccess.Access(m_NewThreadRequest_World));
			m_bInError = false;
			if (m_NewThreadRequest_World.IsError())
			{
				yield break;
			}
		}
		TapReturn();
	}

	private void TapSubmit()
	{
		StartCoroutine(CoNewThread());
	}

	/// <summary>
	/// m_Opened prevents opening the keyboard a second time while it is already open; Update clears
	/// it when the keyboard finishes.
	/// </summary>
	private void TapWrite()
	{
		if (!m_Opened)
		{
			m_Opened = true;
			m_Keyboard.SetDefaultText(m_BodyText);
			m_Keyboard.Open(true);
		}
	}

	private void Update()
	{
		// Re-shows the body whenever no menu, error dialog or map point selector is covering it.
		if (m_OuterUI == null && !m_bInError && !m_MapPoint && !m_Body.IsShow())
		{
			m_Body.Show();
		}
		if (!m_Opened)
		{
			return;
		}
		string text = m_Keyboard.GetText();
		// The body is capped at 500 characters on every frame the keyboard is open.
		text = text.Substring(0, Math.Min(text.Length, 500));
		// The text is committed whether the keyboard finished normally or simply became inactive,
		// so dismissing it also keeps the edits.
		if (m_Keyboard.IsDone() || !m_Keyboard.IsActive())
		{
			m_BodyText = text;
			m_Body.Text = MailMessageText.GenerateLinkOfCoordinates(HTMLUtility.ProcessHTMLSPCharacter(text), "#FFFFFF");
			m_Keyboard.Close();
			m_Opened = false;
		}
	}

	/// <summary>
	/// Opens the shared menu only if none is open, then hides the body once the menu object is
	/// found. Update keeps the body hidden while m_OuterUI is set.
	/// </summary>
	public override void TapMenu()
	{
		if (!(m_OuterUI != null))
		{
			UICommon component = GetComponent<UICommon>();
			if ((bool)component)
			{
				component.PushOtherButton();
			}
			m_OuterUI = UnityEngine.GameObject.Find("OtherFolder(Clone)");
			if (m_OuterUI != null)
			{
				m_Body.Hide();
			}
		}
	}

	/// <summary>
	/// Fetches the player's bookmark list and, on success, opens the map point selector with it. An
	/// empty list or a failure does nothing.
	/// </summary>
	private void TapMapPoint()
	{
		Action<Dictionary<string, object>> success = delegate(Dictionary<string, object> dict)
		{
			MailParser.BookmarkList target = new MailParser.BookmarkList(dict);
			UnityEngine.Object original = ResourceManager.Load("Window/MapPointSelector");
			UnityEngine.GameObject gameObject = UnityEngine.Object.Instantiate(original) as UnityEngine.GameObject;
			SceneManager.AppendSceneRoot(gameObject);
			UnityEngine.Vector3 localPosition = new UnityEngine.Vector3(0f, 0f, -3f);
			gameObject.transform.localPosition = localPosition;
			MapPointSelectorScript component = gameObject.GetComponent<MapPointSelectorScript>();
			Action<string> onDecide = delegate(string coordinate)
			{
				// The chosen coordinate is appended to the raw text, then the whole body is
				// re-rendered with coordinate links.
				m_BodyText += coordinate;
				m_Body.Text = MailMessageText.GenerateLinkOfCoordinates(HTMLUtility.ProcessHTMLSPCharacter(m_BodyText), "#FFFFFF");
				m_Body.Show();
				m_MapPoint = false;
			};
			Action onDecline = delegate
			{
				m_Body.Show();
				m_MapPoint = false;
			};
			m_Body.Hide();
			// m_MapPoint keeps Update from re-showing the body while the selector is open; both
			// the decide and decline paths clear it.
			m_MapPoint = true;
			component.OpenWindow(target, onDecide, onDecline);
		};
		Action<Dictionary<string, object>> empty = delegate
		{
		};
		ServerWebRequest.ErrorDelegate failure = delegate
		{
		};
		new MailUpdater.MailBookmarkList(failure, success, empty);
	}
}
