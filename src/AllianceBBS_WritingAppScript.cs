/*
 * Screen for composing a reply to a thread on one of three boards. Which board it uses is read
 * from AppGlobal.GetBBSTransition twice: once at start to set the title, and again when the reply
 * is submitted. Each board has its own request object, which carries the thread id and the text.
 * The raw text lives in m_BodyText. While the keyboard is open, Update polls it every frame, and
 * coordinates picked in a map-point window are appended to the text. Update shows the body preview
 * again whenever no other-menu object, error state or map-point window is blocking it. After a
 * post succeeds, the screen fades back to the thread content scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu("")]
public class AllianceBBS_WritingAppScript : AllianceAppBaseScript
{
	//---------------------------------------------------------------
	// Data member
	//---------------------------------------------------------------
	public SystemText_Active2Script	m_Title;
	/// <summary>
	/// Raw reply text as typed and sent; m_Body displays it HTML-escaped with coordinates turned
	/// into links.
	/// </summary>
	public string					m_BodyText;
	public WebText					m_Body;
	public SimpleKeyboard			m_Keyboard;
	/// <summary>
	/// True while the keyboard is open; Update polls the keyboard only then, and TapWrite ignores
	/// further taps.
	/// </summary>
	protected bool					m_Opened = false;
	/// <summary>
	/// True while the map-point selector is open, which keeps Update from re-showing the body under
	/// it.
	/// </summary>
	protected bool					m_MapPoint = false;
	/// <summary>
	/// Set by the request error handler so Update leaves the body hidden; cleared once the access
	/// coroutine returns.
	/// </summary>
	private bool					m_bInError = false;

	//================================================================
	//================================================================
	protected AllianceBBS.CNetBBSResRequest						m_ResRequest = new AllianceBBS.CNetBBSResRequest();
	protected AllianceJoinBBS.CNetBBSResRequest					m_ResRequest_join = new AllianceJoinBBS.CNetBBSResRequest();

	protected AllianceWorldBBS.CNetBBSResRequest				m_ResRequest_world = new AllianceWorldBBS.CNetBBSResRequest();


	//================================================================
	// Event
	//================================================================

	void TapReturn()
	{
		StartCoroutine(WaitFadeOut("AllianceBBS_Content"));
	}

	/// <summary>
	/// The title comes from the thread subject of whichever board the transition names; for any
	/// other transition value the title is left unchanged.
	/// </summary>
	protected override IEnumerator CoStart()
	{
		if(m_Body != null) {
			m_Body.FadeIn(0.2f);
		}
		
		AppGlobal.BBSTransition bbs_type = AppGlobal.GetBBSTransition(false);
		if(bbs_type == AppGlobal.BBSTransition.AllianceBBS) {
			//----------------------
			m_Title.Text = AllianceBBSContextScript.s_Thread.subject;
		}
		else if(bbs_type == AppGlobal.BBSTransition.AllianceJoinBBS) {
			//----------------------
			m_Title.Text = AllianceJoinBBSContextScript.s_Thread.subject;
		}
		else if(bbs_type == AppGlobal.BBSTransition.WorldBBS) {
			//----------------------
			m_Title.Text = AllianceWorldBBSContextScript.s_Thread.subject;
		}

		return base.CoStart();
	}

	/// <summary>
	/// The web body text is faded out alongside the base fade-out before the next scene loads.
	/// </summary>
	protected override IEnumerator WaitFadeOut(string next_scene)
	{
		if(m_Body != null) {
			m_Body.FadeOut(0.2f);
		}
		return base.WaitFadeOut(next_scene);
	}


	void OnErrorDialog()
	{
		m_bInError = true;
		m_Body.Hide();
	}

	/// <summary>
	/// Posts m_BodyText as a reply to the current thread of the selected board; on error it stops
	/// and stays on this screen, otherwise it returns to the thread content scene.
	/// </summary>
	IEnumerator CoRes()
	{
		AppGlobal.BBSTransition bbs_type = AppGlobal.GetBBSTransition(false);
		if(bbs_type == AppGlobal.BBSTransition.AllianceBBS) {
			//----------------------
			m_ResRequest.Init(
				AllianceBBSContextScript.s_Thread.thread_id,
				m_BodyText
			);
			m_ResRequest.m_OnErrorHandler = OnErrorDialog;
			yield return StartCoroutine(m_NetAccess.Access(m_ResRequest));
			m_bInError = false;
			if(m_ResRequest.IsError()) {
				yield break;
			}
		}
		else if(bbs_type == AppGlobal.BBSTransition.AllianceJoinBBS) {
			//----------------------
			m_ResRequest_join.Init(
				AllianceJoinBBSContextScript.s_Thread.thread_id,
				m_BodyText
			);
			m_ResRequest_join.m_OnErrorHandler = OnErrorDialog;
			yield return StartCoroutine(m_NetAccess.Access(m_ResRequest_join));
			m_bInError = false;
			if(m_ResRequest_join.IsError()) {
				yield break;
			}
		}
		else if(bbs_type == AppGlobal.BBSTransition.WorldBBS) {
			//----------------------
			m_ResRequest_world.Init(
				AllianceWorldBBSContextScript.s_Thread.thread_id,
				m_BodyText
			);
			m_ResRequest_world.m_OnErrorHandler = OnErrorDialog;
			yield return StartCoroutine(m_NetAccess.Access(m_ResRequest_world));
			m_bInError = false;
			if(m_ResRequest_world.IsError()) {
				yield break;
			}
		}
		TapReturn();
	}

	void TapSubmit()
	{
		StartCoroutine(CoRes());
	}

	void TapWrite()
	{
		if(m_Opened) {
			return;
		}
		m_Opened = true;
		m_Keyboard.SetDefaultText(m_BodyText);
		m_Keyboard.Open(true);
	}

	void Update()
	{
		if(m_OuterUI == null && !m_bInError && !m_MapPoint) {
			if(!m_Body.IsShow()) {
				m_Body.Show();
			}
		}

		if(m_Opened) {
			string text = m_Keyboard.GetText();
			// Keeps at most the first 500 characters: 620 typed characters give 500, while 80 stay
			// 80.
			text = text.Substring(0, Mathf.Min(text.Length, 500));
			// The text is committed only when the keyboard finishes or is dismissed; the shown
			// copy is HTML-escaped first, then its coordinates become white links.
			if(m_Keyboard.IsDone() || !m_Keyboard.IsActive()) {
				m_BodyText = text;
				m_Body.Text = MailMessageText.GenerateLinkOfCoordinates(HTMLUtility.ProcessHTMLSPCharacter(text), "#FFFFFF");
				m_Keyboard.Close();
				m_Opened = false;
			}
		}
	}

	/// <summary>
	/// Opens the shared other-menu and hides the body while that menu object exists; taps are
	/// ignored while m_OuterUI is set, and Update re-shows the body once it is null again.
	/// </summary>
	public override void TapMenu()
	{
		if(m_OuterUI != null) {
			return;
		}
		UICommon uiCommon = GetComponent<UICommon>();
		if(uiCommon) {
			uiCommon.PushOtherButton();
		}
		m_OuterUI = GameObject.Find("OtherFolder(Clone)");
		if(m_OuterUI == null) {
			return;
		}
		m_Body.Hide();
	}


	/// <summary>
	/// Fetches the bookmark list, and when it arrives opens a map-point selector over the scene. A
	/// chosen coordinate is appended to the raw body text. Choosing and closing both show the body
	/// again and clear m_MapPoint.
	/// </summary>
	void TapMapPoint()
	{
		System.Action<Dictionary<string, object>> onMapPoint = delegate(Dictionary<string, object> dict)
		{
			MailParser.BookmarkList list = new MailParser.BookmarkList(dict);
			
			GameObject objWindow = Instantiate(ResourceManager.Load("Window/MapPointSelector")) as GameObject;
			SceneManager.AppendSceneRoot(objWindow);
			Vector3 pos = new Vector3(0f, 0f, -3f);
			objWindow.transform.localPosition = pos;

			MapPointSelectorScript script = objWindow.GetComponent<MapPointSelectorScript>();
			System.Action<string> onSelected = delegate(string coordinate)
			{
				{
					m_BodyText = m_BodyText + coordinate;
					m_Body.Text = MailMessageText.GenerateLinkOfCoordinates(HTMLUtility.ProcessHTMLSPCharacter(m_BodyText), "#FFFFFF");
					m_Body.Show();
					m_MapPoint = false;
				}
			};
			System.Action onClosed = delegate()
			{
				m_Body.Show();
				m_MapPoint = false;
			};
			m_Body.Hide();
			m_MapPoint = true;
			script.OpenWindow(list, onSelected, onClosed);			
		};
		
		System.Action<Dictionary<string, object>> onBookmark = delegate(Dictionary<string, object> dict){};
		
		ServerWebRequest.ErrorDelegate onError = delegate(ServerConst.RESPONSE_TYPE type, bool isFatal){};
		
		// The updater object is not kept; only its callbacks act on the result, and of these only
		// onMapPoint does anything.
		new MailUpdater.MailBookmarkList(onError, onMapPoint, onBookmark);
	}
}
