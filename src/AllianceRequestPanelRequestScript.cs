/*
 * Drives the panel for another alliance: it fetches that alliance's management data, turns server
 * state codes and messages into enabled buttons and relation windows, and runs the
 * confirm-then-send flows behind each button. Restart fetches the data or adopts a prefetched
 * result, and NetDone hands it to Setup, which resets every button and then re-evaluates the
 * normal states and the leader-only BBS state. Each tap starts a coroutine that opens a prefab
 * window and polls it until its status leaves INIT. On confirmation it sends a request and runs
 * CoRestart to reload. The CState snapshots carry Setup's codes and texts to those later flows.
 */
using System.Text;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using AllianceNS;

[AddComponentMenu("")]
public class AllianceRequestPanelRequestScript : AllianceRequestPanelBaseScript
{
	/// <summary>
	/// Management data for the viewed alliance; is_leader and recruit_flg gate the BBS flow and
	/// fill the recruit texts, and each successful fetch replaces it.
	/// </summary>
	public SIM_AllianceManage					m_SimData;
	public SpriteText							m_TextComment;
	public SpriteText							m_TextRecruitState;
	public UIButton								m_BtnAddmission;
	public UIButton								m_BtnInvitation;
	public UIButton								m_BtnBbsAddmission;
	public SystemText_Active2Script				m_BtnAdmissionText;
	public SystemText_Active2Script				m_BtnInvitationText;
	public SystemText_Active2Script				m_BtnBbsAdmissionText;
	public GameObject							m_RelationshipWindow;
	public SystemText_SharedScript				m_RelationshipText;
	public SpriteText							m_RelationshipButtonText;
	/// <summary>
	/// Remembers whether the relation window should be visible, so TapTab can re-apply it before
	/// refetching.
	/// </summary>
	private bool								m_bShowRelation = false;
	
	public GameObject							m_BbsRelationshipWindow;
	public SystemText_SharedScript				m_BbsRelationshipText;
	public SpriteText							m_BbsRelationshipButtonText;
	private bool								m_bShowBbsRelation = false;

	/// <summary>
	/// One reusable request object per server action, created once with the component; TapRelation,
	/// TapBbsRelation and the join and invite flows call Init on theirs just before sending.
	/// </summary>
	protected CNetAllianceRequest				m_NetAllianceRequest 		= new CNetAllianceRequest();
	protected CNetManageRequest					m_NetManageRequestOther 	= new CNetManageRequest();
	protected CNetJoinReqRequest				m_NetJoinRequest			= new CNetJoinReqRequest();
	protected CNetJoinReqCancelRequest			m_NetJoinCancelRequest		= new CNetJoinReqCancelRequest();
	protected CNetInviteReqRequest				m_NetInviteRequest			= new CNetInviteReqRequest();
	protected CNetInviteReqCancelRequest		m_NetInviteCancelRequest	= new CNetInviteReqCancelRequest();
	protected CNetBBSJoinReqRequest				m_NetBbsJoinRequest			= new CNetBBSJoinReqRequest();
	protected CNetBBSJoinReqCancelRequest		m_NetBbsJoinCancelRequest	= new CNetBBSJoinReqCancelRequest();

	/// <summary>
	/// Snapshot of one server state: the code plus its status, button and dialog texts, kept so
	/// later tap flows act on what Setup last showed.
	/// </summary>
	private class CState
	{
		public CState() {}
		public int				m_state;
		public string			m_state_msg;
		public string			m_button_msg;
		public string			m_dialog_msg;
	}
	
	/// <summary>
	/// m_CurrentState feeds the admission and invitation flows and m_RelationShipState the cancel
	/// flow; the Bbs pair does the same for the leader-only BBS button, and the int code defaults
	/// to 0 until a state is stored.
	/// </summary>
	private CState m_CurrentState 			= new CState();
	private CState m_RelationShipState 		= new CState();
	private CState m_CurrentBbsState 		= new CState();
	private CState m_BbsRelationShipState 	= new CState();

	/// <summary>
	/// Prefab names are appended directly to this folder, so it keeps its trailing slash.
	/// </summary>
	private static string PrefabPath = "SIM/Alliance/AllianceRequest/Prefabs/";

	/// <summary>
	/// Re-applies the remembered window visibility, then refetches; once data arrives Setup hides
	/// both windows and reshows them only as the new states require.
	/// </summary>
	private void TapTab()
	{
		m_RelationshipWindow.SetActive(m_bShowRelation);
		m_BbsRelationshipWindow.SetActive(m_bShowBbsRelation);
		Restart();
	}
	
	/// <summary>
	/// Records the state so TapRelation and CoCancelFlow know which cancel to send and which dialog
	/// to show, then shows the window with the newline-processed status text and the button
	/// caption.
	/// </summary>
	private void ShowRelationWindow( int state, string state_msg, string button_msg, string dialog_msg )
	{
		m_RelationShipState.m_state = state; 
		m_RelationShipState.m_state_msg = state_msg; 
		m_RelationShipState.m_button_msg = button_msg; 
		m_RelationShipState.m_dialog_msg = dialog_msg; 
		
		m_RelationshipWindow.SetActive(true);
		m_RelationshipText.Text = HTMLUtility.ProcessNewLine( state_msg );
		m_RelationshipButtonText.Text = button_msg;
		
		m_bShowRelation = true;
	}

	/// <summary>
	/// BBS counterpart of ShowRelationWindow; the stored state drives TapBbsRelation and
	/// CoBbsCancelFlow.
	/// </summary>
	private void ShowBbsRelationWindow( int bbs_state, string bbs_state_msg, string bbs_button_msg, string bbs_dialog_msg )
	{
		m_BbsRelationShipState.m_state 			= bbs_state; 
		m_BbsRelationShipState.m_state_msg 		= bbs_state_msg; 
		m_BbsRelationShipState.m_button_msg 	= bbs_button_msg; 
		m_BbsRelationShipState.m_dialog_msg 	= bbs_dialog_msg; 
		
		m_BbsRelationshipWindow.SetActive(true);
		m_BbsRelationshipText.Text 		= HTMLUtility.ProcessNewLine( bbs_state_msg );
		m_BbsRelationshipButtonText.Text= bbs_button_msg;
		
		m_bShowBbsRelation = true;
	}

	private void HideRelationShipWindow()
	{
		m_RelationshipWindow.SetActive(false);
		m_bShowRelation = false;
	}

	private void HideBbsRelationShipWindow()
	{
		m_BbsRelationshipWindow.SetActive(false);
		m_bShowBbsRelation = false;
	}

	/// <summary>
	/// Dims a button caption to half opacity when the control is disabled and restores full opacity
	/// otherwise, so it must run after the enabled flags are final. The button's own spriteText
	/// takes priority, and a SystemText_Active2Script child is used only when there is none. A null
	/// button or a missing text is ignored.
	/// </summary>
	private void SetTextColor(UIButton button)
	{
		if (button == null)
		{
			return;
		}
		
		if( button.spriteText != null )
		{
			// Only alpha changes: a caption coloured (1, 1, 1, 1) on a disabled button becomes (1,
			// 1, 1, 0.5).
			Color col = button.spriteText.Color;
			if (button.controlIsEnabled == true)
			{
				col.a = 1.0f;
			}
			else
			{
				col.a = 0.5f;
			}
			button.spriteText.Color = col;
			return;
		}
		
		SystemText_Active2Script text = button.GetComponentInChildren<SystemText_Active2Script>();
		if (text != null)
		{
			Color col = text.m_TextSprite.Color;
			if (button.controlIsEnabled == true)
			{
				col.a = 1.0f;
			}
			else
			{
				col.a = 0.5f;
			}
			text.m_TextSprite.Color = col;
		}
	}

	/// <summary>
	/// Applies one server state code to the buttons. It only ever enables controls or shows the
	/// relation window and never disables, so a second call, as Setup makes, keeps whatever the
	/// first enabled. Codes 2, 5 and 6 overwrite m_CurrentState, so the later call wins there;
	/// codes 1 and 11 go to the relation window; every other code changes only the invitation
	/// caption.
	/// </summary>
	private void EvalState( int state, string state_msg, string button_msg, string dialog_msg )
	{
		// Runs on every call, so the invitation caption is reset to this table string even for
		// codes that change nothing else.
		m_BtnInvitationText.Text = MLTable.GetString(945);
		switch (state)
		{
		case 0:
		default:
		{
			break;
		}
		case 1:			//! 相手側の連合への申請を取り消しできる
		{
			ShowRelationWindow( state, state_msg, button_msg, dialog_msg );
			break;
		}
		// Only invitation is enabled here; the admission button keeps the caption and disabled
		// state Setup gave it.
		case 2:			//!	相手側に申請ができる状態
		{
			m_CurrentState.m_state = state; 
			m_CurrentState.m_state_msg = state_msg; 
			m_CurrentState.m_button_msg = button_msg; 
			m_CurrentState.m_dialog_msg = dialog_msg; 

			m_BtnInvitation.enabled = true;
			m_BtnInvitation.controlIsEnabled = true;
			break;
		}
		case 3:
		{
			break;
		}
		case 4:
		{
			break;
		}
		// Enables both buttons and puts the server's button text on the admission caption.
		case 5:			//! 共闘への申請ができる
		{
			m_CurrentState.m_state = state; 
			m_CurrentState.m_state_msg = state_msg; 
			m_CurrentState.m_button_msg = button_msg; 
			m_CurrentState.m_dialog_msg = dialog_msg; 
			m_BtnAdmissionText.Text = button_msg;

			m_BtnAddmission.enabled = true;
			m_BtnAddmission.controlIsEnabled = true;
			m_BtnInvitation.enabled = true;
			m_BtnInvitation.controlIsEnabled = true;
			break;
		}
		case 6:			//! 勧誘を受けている
		{
			m_CurrentState.m_state = state; 
			m_CurrentState.m_state_msg = state_msg; 
			m_CurrentState.m_button_msg = button_msg; 
			m_CurrentState.m_dialog_msg = dialog_msg; 
			m_BtnAdmissionText.Text = button_msg;

			m_BtnAddmission.enabled = true;
			m_BtnAddmission.controlIsEnabled = true;
			break;
		}
		case 7:
		{
			break;
		}
		case 8:
		{
			break;
		}
		case 9:
		{
			break;
		}
		case 10:
		{
			break;
		}
		// Shares the relation window with code 1; TapRelation tells them apart by the stored code
		// and sends the invite cancel for 11.
		case 11:
		{
			ShowRelationWindow( state, state_msg, button_msg, dialog_msg );
			break;
		}
		}

		// Recolours after all enabling for this call is done, so captions match the final flags.
		SetTextColor(m_BtnAddmission);
		SetTextColor(m_BtnInvitation);
	}

	/// <summary>
	/// Applies the leader-only BBS state to the BBS button. Only code 3 stores m_CurrentBbsState
	/// and enables the button; 1 keeps it disabled and shows the BBS relation window; 2 and any
	/// unknown code deactivate the button's GameObject; 0 leaves it as Setup left it.
	/// </summary>
	private void EvalBBSState( int bbs_state, string bbs_state_msg, string bbs_button_msg, string bbs_dialog_msg )
	{
		// The caption is reset here and replaced with the server's button text only for code 3.
		m_BtnBbsAdmissionText.Text = MLTable.GetString(1223);
		switch (bbs_state)
		{
		case 0:	//	所属なし→申請ボタンが活性
		{
			break;
		}
		case 1: //	申請中→申請ボタンが非活性		
		{
			m_BtnBbsAddmission.controlIsEnabled = false;
			ShowBbsRelationWindow( bbs_state, bbs_state_msg, bbs_button_msg, bbs_dialog_msg );
			break;
		}
		case 2:	//	承認済（連携解除不可）→連合に入るまでボタンを利用しない		
		{
			// Deactivating hides the button entirely rather than dimming it.
			m_BtnBbsAddmission.gameObject.SetActive( false );
			break;
		}
		case 3:
		{
			m_CurrentBbsState.m_state 			= bbs_state; 
			m_CurrentBbsState.m_state_msg 		= bbs_state_msg; 
			m_CurrentBbsState.m_button_msg 		= bbs_button_msg; 
			m_CurrentBbsState.m_dialog_msg 		= bbs_dialog_msg; 
			m_BtnBbsAdmissionText.Text 			= bbs_button_msg;
			
			m_BtnBbsAddmission.enabled 			= true;
			m_BtnBbsAddmission.controlIsEnabled = true;
			break;
		}
		default:
		{
			m_BtnBbsAddmission.gameObject.SetActive( false );
			break;
		}
		}

		SetTextColor(m_BtnBbsAddmission);
	}
	
	/// <summary>
	/// Rebuilds the panel from m_SimData and the shared AllianceContextScript.s_SIMAlliance, so
	/// both must be set first. All three buttons start disabled and both relation windows hidden,
	/// and the evaluations then only turn things on. Worked case: state 5 with state_2 1 enables
	/// admission and invitation, shows the relation window with state_2's texts, and leaves
	/// m_CurrentState holding code 5.
	/// </summary>
	public void Setup()
	{
		m_TextComment.Text 		= Alliance.GetRecruitmentStateCommentShort( m_SimData.recruit_flg );
		m_TextRecruitState.Text	= Alliance.GetRecruitmentStateName( m_SimData.recruit_flg );

		SIM_Alliance simData = AllianceContextScript.s_SIMAlliance;

		m_BtnAdmissionText.Text = MLTable.GetString(944);
		m_BtnBbsAdmissionText.Text = MLTable.GetString(1223);
		m_BtnAddmission.enabled 		= false;
		m_BtnAddmission.controlIsEnabled= false;
		m_BtnInvitation.enabled 		= false;
		m_BtnInvitation.controlIsEnabled= false;
		m_BtnBbsAddmission.enabled 		= false;
		m_BtnBbsAddmission.controlIsEnabled= false;

		HideRelationShipWindow();
		HideBbsRelationShipWindow();

		//! 普通側
		EvalState( simData.state, simData.state_msg, simData.button_msg, simData.dialog_msg );
		// The secondary state goes through the same rules after the first, so its snapshot wins
		// where both store one.
		EvalState( simData.state_2, simData.state_2_msg, simData.button_2_msg, simData.dialog_2_msg );

		//!　長側
		if( m_SimData.is_leader == 1 ) {
			EvalBBSState( simData.bbs_state, simData.bbs_state_msg, simData.bbs_button_msg, simData.bbs_dialog_msg );
		}
		else	//	長じゃない場合はボタンを隠す
			m_BtnBbsAddmission.gameObject.SetActive( false );
	}
	
	/// <summary>
	/// Callback for the management fetch. On error it exits the app and leaves the mode at EM_INIT;
	/// otherwise it stores the response, rebuilds the panel and returns to EM_NORMAL.
	/// </summary>
	private void NetDone()
	{
		if (m_NetManageRequestOther.IsError())
		{
			m_AppScript.Exit();
			return;
		}

		// Setup reads this new data, so it must be assigned before the call.
		m_SimData = m_NetManageRequestOther.ResponseData.data;
		Setup();
		
		m_Mode = EXEC_MODE.EM_NORMAL;
	}

	/// <summary>
	/// Waits frame by frame while the shared prefetch is BUSY, then adopts its result object as the
	/// management request and resets the prefetch so the next Restart fetches directly. NetDone
	/// checks the adopted object like a normal response.
	/// </summary>
	private IEnumerator WaitPrefetch()
	{
		while (CommonPrefetch.Mode == CommonPrefetch.EXEC_MODE.BUSY)
		{
			yield return null;
		}
		
		m_NetManageRequestOther = CAllianceManagePrefetch.s_Result; 
		CommonPrefetch.Reset();

		NetDone();
	}

	/// <summary>
	/// Marks the panel as loading, then takes management data from a prefetch that has started or
	/// finished (any mode but IDLE) or from a fresh request for s_AllianceID; both paths end in
	/// NetDone.
	/// </summary>
	public void Restart()
	{
		m_Mode = EXEC_MODE.EM_INIT;
		
		if( CommonPrefetch.Mode != CommonPrefetch.EXEC_MODE.IDLE )
		{
			StartCoroutine( WaitPrefetch() );
		}
		else
		{
			m_NetManageRequestOther.Init(AllianceContextScript.s_AllianceID);
			m_AppScript.m_NetAccess.ProcessNetAccess( m_NetManageRequestOther, new Shop.Done(NetDone) );
		}
	}

	/// <summary>
	/// Reloads after a successful action: first the viewed alliance's data into s_SIMAlliance, then
	/// the management data, and then rebuilds the panel. The management request is sent without
	/// calling Init here, and either failure exits the app. Unlike Restart, it leaves m_Mode
	/// unchanged.
	/// </summary>
	private IEnumerator CoRestart()
	{
		m_NetAllianceRequest.Init(AllianceContextScript.s_AllianceID);
		yield return StartCoroutine( m_AppScript.m_NetAccess.Access( m_NetAllianceRequest ) );
		if( m_NetAllianceRequest.IsError() )
		{
			m_AppScript.Exit();
			yield break;
		}
		AllianceContextScript.s_SIMAlliance = m_NetAllianceRequest.ResponseData.data;

		yield return StartCoroutine( m_AppScript.m_NetAccess.Access( m_NetManageRequestOther ) );
		if( m_NetManageRequestOther.IsError() )
		{
			m_AppScript.Exit();
			yield break;
		}
		m_SimData = m_NetManageRequestOther.ResponseData.data;
		Setup();
	}

	/// <summary>
	/// Leader BBS join flow. It shows the BBS request window with the stored BBS dialog text and
	/// waits for an answer. On anything but cancel or close it sends a BBS join request with the
	/// typed comment, then reloads through CoRestart. A missing prefab or component, or a request
	/// error, ends the flow without a message.
	/// </summary>
	private IEnumerator CoBbsAdmission()
	{
		GameObject window = GameObject.Instantiate(ResourceManager.Load(PrefabPath + "Window_05ShareBBSRequest")) as GameObject;
		if (window == null)
		{
			yield break;
		}
		SceneManager.AppendSceneRoot(window);
		
		AllianceRequestWindowEditScript script = window.GetComponent<AllianceRequestWindowEditScript>();
		if (script == null)
		{
			yield break;
		}

		script.m_Text.m_Text = HTMLUtility.ProcessNewLine( m_CurrentBbsState.m_dialog_msg );
		script.m_Text.SetText();


		// Status stays INIT until the window is answered, so this polls once per frame.
		while (script.Status == AllianceWindowBaseScript.STATUS.INIT)
		{
			yield return null;
		}

		// Status and comment are read before Destroy because the window's components go away with
		// it.
		AllianceWindowBaseScript.STATUS ret = script.Status;
		string comment = script.m_EditComment.Text;

		GameObject.Destroy(window);

		switch (ret)
		{
		case AllianceWindowBaseScript.STATUS.CANCEL:
		case AllianceWindowBaseScript.STATUS.CLOSE:
		{
			yield break;
		}
		default:
		{
			// The alliance id comes from s_SIMAlliance, which CoRestart refreshes after each
			// action.
			m_NetBbsJoinRequest.Init( AllianceContextScript.s_SIMAlliance.alliance_id, comment );
			yield return StartCoroutine( m_AppScript.m_NetAccess.Access( m_NetBbsJoinRequest ) );
			if( m_NetBbsJoinRequest.IsError() )
			{
				yield break;
			}
			
			yield return StartCoroutine( CoRestart() );
			yield break;
		}
		}
	}

	/// <summary>
	/// Non-leaders start nothing here, in line with Setup hiding this button for them.
	/// </summary>
	private void TapBbsAdmission()
	{
		if (m_SimData.is_leader == 1)
		{
			StartCoroutine( CoBbsAdmission() );
		}
	}
	
	/// <summary>
	/// Join flow using the same window pattern with the comment window and m_CurrentState's dialog
	/// text. The request carries the alliance id, the stored state code and the comment. There is
	/// no leader check here.
	/// </summary>
	private IEnumerator CoAdmission()
	{
		GameObject window = GameObject.Instantiate(ResourceManager.Load(PrefabPath + "Window_Comment")) as GameObject;
		if (window == null)
		{
			yield break;
		}
		SceneManager.AppendSceneRoot(window);
		
		AllianceRequestWindowEditScript script = window.GetComponent<AllianceRequestWindowEditScript>();
		if (script == null)
		{
			yield break;
		}

		script.m_Text.m_Text = HTMLUtility.ProcessNewLine( m_CurrentState.m_dialog_msg );
		script.m_Text.SetText();
		
		while (script.Status == AllianceWindowBaseScript.STATUS.INIT)
		{
			yield return null;
		}
		
		AllianceWindowBaseScript.STATUS ret = script.Status;
		string comment = script.m_EditComment.Text;
		
		GameObject.Destroy(window);
		
		switch (ret)
		{
		case AllianceWindowBaseScript.STATUS.CANCEL:
		case AllianceWindowBaseScript.STATUS.CLOSE:
		{
			yield break;
		}
		default:
		{
			// The state code is the one EvalState last stored (2, 5 or 6), or 0 if none was
			// stored.
			m_NetJoinRequest.Init( AllianceContextScript.s_SIMAlliance.alliance_id, m_CurrentState.m_state, comment );
			yield return StartCoroutine( m_AppScript.m_NetAccess.Access( m_NetJoinRequest ) );
			if( m_NetJoinRequest.IsError() )
			{
				yield break;
			}

			yield return StartCoroutine( CoRestart() );
			yield break;
		}
		}
	}

	private void TapAdmission()
	{
		StartCoroutine( CoAdmission() );
	}

	/// <summary>
	/// Non-leaders get only a member notice window, which is awaited and closed, and nothing is
	/// sent. Leaders get the invitation window and, on confirm, an invite request with the stored
	/// state code and comment, followed by CoRestart.
	/// </summary>
	private IEnumerator CoInvitation()
	{
		if (m_SimData.is_leader == 0)
		{
			GameObject window = GameObject.Instantiate(ResourceManager.Load(PrefabPath + "Window_00Member")) as GameObject;
			if (window == null)
			{
				yield break;
			}
			SceneManager.AppendSceneRoot(window);
			
			AllianceWindowBaseScript script = window.GetComponent<AllianceWindowBaseScript>();
			if (script == null)
			{
				yield break;
			}
			
			while (script.Status == AllianceWindowBaseScript.STATUS.INIT)
			{
				yield return null;
			}
			
			GameObject.Destroy(window);
			yield break;
		}


		GameObject window2 = GameObject.Instantiate(ResourceManager.Load(PrefabPath + "Window_02Invitation")) as GameObject;
		if (window2 == null)
		{
			yield break;
		}
		SceneManager.AppendSceneRoot(window2);
		
		AllianceRequestWindowEditScript script2 = window2.GetComponent<AllianceRequestWindowEditScript>();
		if (script2 == null)
		{
			yield break;
		}

		while (script2.Status == AllianceWindowBaseScript.STATUS.INIT)
		{
			yield return null;
		}
		
		// Result and comment are read before the window is destroyed.
		AllianceWindowBaseScript.STATUS ret = script2.Status;
		string comment = script2.m_EditComment.Text;
		
		GameObject.Destroy(window2);
		
		switch (ret)
		{
		case AllianceWindowBaseScript.STATUS.CANCEL:
		case AllianceWindowBaseScript.STATUS.CLOSE:
		{
			yield break;
		}
		default:
		{
			m_NetInviteRequest.Init( AllianceContextScript.s_SIMAlliance.alliance_id, m_CurrentState.m_state, comment );
			yield return StartCoroutine( m_AppScript.m_NetAccess.Access( m_NetInviteRequest ) );
			if( m_NetInviteRequest.IsError() )
			{
				yield break;
			}
			
			yield return StartCoroutine( CoRestart() );
			yield break;
		}
		}
	}
	
	private void TapInvitation()
	{
		StartCoroutine( CoInvitation() );
	}

	/// <summary>
	/// Uses the same leader check and member notice as CoInvitation. A leader who confirms the
	/// union window gets a second confirm window with a fixed message, which is awaited and closed;
	/// no request is sent on any path.
	/// </summary>
	private IEnumerator CoUnion()
	{
		if (m_SimData.is_leader == 0)
		{
			GameObject window = GameObject.Instantiate(ResourceManager.Load(PrefabPath + "Window_00Member")) as GameObject;
			if (window == null)
			{
				yield break;
			}
			SceneManager.AppendSceneRoot(window);
			
			AllianceWindowBaseScript script = window.GetComponent<AllianceWindowBaseScript>();
			if (script == null)
			{
				yield break;
			}
			
			while (script.Status == AllianceWindowBaseScript.STATUS.INIT)
			{
				yield return null;
			}
			
			GameObject.Destroy(window);
			yield break;
		}


		GameObject window2 = GameObject.Instantiate(ResourceManager.Load(PrefabPath + "Window_03Union")) as GameObject;
		if (window2 == null)
		{
			yield break;
		}
		SceneManager.AppendSceneRoot(window2);
		
		AllianceRequestWindowEditScript script2 = window2.GetComponent<AllianceRequestWindowEditScript>();
		if (script2 == null)
		{
			yield break;
		}
		
		while (script2.Status == AllianceWindowBaseScript.STATUS.INIT)
		{
			yield return null;
		}
		
		AllianceWindowBaseScript.STATUS ret = script2.Status;
		GameObject.Destroy(window2);
		
		switch (ret)
		{
		case AllianceWindowBaseScript.STATUS.CANCEL:
		case AllianceWindowBaseScript.STATUS.CLOSE:
		{
			yield break;
		}
		default:
		{
			GameObject window = GameObject.Instantiate(ResourceManager.Load("SIM/Alliance/AllianceManage/Prefabs/AlcWindow_Confirm")) as GameObject;
			if (window == null)
			{
				yield break;
			}
			SceneManager.AppendSceneRoot(window);

			GenericWindow gWnd = window.GetComponentInChildren<GenericWindow>();
			AllianceWindowBaseScript script = window.GetComponent<AllianceWindowBaseScript>();
			if (gWnd == null || script == null)
			{
				yield break;
			}
			gWnd.m_Text = "サーバー側アクションが存在していません";
			
			while (script.Status == AllianceWindowBaseScript.STATUS.INIT)
			{
				yield return null;
			}
			
			GameObject.Destroy(window);
			yield break;
		}
		}
	}

	private void TapUnion()
	{
		StartCoroutine( CoUnion() );
	}


	/// <summary>
	/// Same shape as CoUnion but with the subordinate window; confirming also ends at the
	/// fixed-message window without a request.
	/// </summary>
	private IEnumerator CoCoop()
	{
		if (m_SimData.is_leader == 0)
		{
			GameObject window = GameObject.Instantiate(ResourceManager.Load(PrefabPath + "Window_00Member")) as GameObject;
			if (window == null)
			{
				yield break;
			}
			SceneManager.AppendSceneRoot(window);
			
			AllianceWindowBaseScript script = window.GetComponent<AllianceWindowBaseScript>();
			if (script == null)
			{
				yield break;
			}
			
			while (script.Status == AllianceWindowBaseScript.STATUS.INIT)
			{
				yield return null;
			}
			
			GameObject.Destroy(window);
			yield break;
		}
		
		
		GameObject window2 = GameObject.Instantiate(ResourceManager.Load(PrefabPath + "Window_04Subordinate")) as GameObject;
		if (window2 == null)
		{
			yield break;
		}
		SceneManager.AppendSceneRoot(window2);
		
		AllianceRequestWindowEditScript script2 = window2.GetComponent<AllianceRequestWindowEditScript>();
		if (script2 == null)
		{
			yield break;
		}
		
		while (script2.Status == AllianceWindowBaseScript.STATUS.INIT)
		{
			yield return null;
		}
		
		AllianceWindowBaseScript.STATUS ret = script2.Status;
		GameObject.Destroy(window2);
		
		switch (ret)
		{
		case AllianceWindowBaseScript.STATUS.CANCEL:
		case AllianceWindowBaseScript.STATUS.CLOSE:
		{
			yield break;
		}
		default:
		{
			GameObject window = GameObject.Instantiate(ResourceManager.Load("SIM/Alliance/AllianceManage/Prefabs/AlcWindow_Confirm")) as GameObject;
			if (window == null)
			{
				yield break;
			}
			SceneManager.AppendSceneRoot(window);

			GenericWindow gWnd = window.GetComponentInChildren<GenericWindow>();
			AllianceWindowBaseScript script = window.GetComponent<AllianceWindowBaseScript>();
			if (gWnd == null || script == null)
			{
				yield break;
			}
			gWnd.m_Text = "サーバー側アクションが存在していません";
			
			while (script.Status == AllianceWindowBaseScript.STATUS.INIT)
			{
				yield return null;
			}
			
			GameObject.Destroy(window);
			yield break;
		}
		}
	}

	private void TapCoop()
	{
		StartCoroutine( CoCoop() );
	}

	/// <summary>
	/// Chooses the cancel from the code stored by ShowRelationWindow: 1 sends the join cancel, and
	/// 11 sends the invite cancel after Init with the alliance id. Any other code does nothing.
	/// </summary>
	private void TapRelation()
	{
		switch( m_RelationShipState.m_state )
		{
		case 1:	{
			StartCoroutine( CoCancelFlow( m_NetJoinCancelRequest ) );
			break;
		}
		case 11:	{
			m_NetInviteCancelRequest.Init( AllianceContextScript.s_SIMAlliance.alliance_id );
			StartCoroutine( CoCancelFlow( m_NetInviteCancelRequest ) );
			break;
		}}
	}

	/// <summary>
	/// Generic confirm-and-send. It shows the relation dialog text in a confirm window and, on
	/// anything but cancel or close, sends the given request and reloads through CoRestart. A
	/// request error stops the flow with no reload and no exit.
	/// </summary>
	private IEnumerator CoCancelFlow( Shop.INetAccessRequest cancelRequest )
	{
		GameObject window = GameObject.Instantiate(ResourceManager.Load("SIM/Alliance/AllianceManage/Prefabs/AlcWindow_Confirm")) as GameObject;
		if (window == null)
		{
			yield break;
		}
		SceneManager.AppendSceneRoot(window);
		
		GenericWindow gWnd = window.GetComponentInChildren<GenericWindow>();
		AllianceWindowBaseScript script = window.GetComponent<AllianceWindowBaseScript>();
		if (gWnd == null || script == null)
		{
			yield break;
		}
		gWnd.m_Text = HTMLUtility.ProcessNewLine(m_RelationShipState.m_dialog_msg);
		
		while (script.Status == AllianceWindowBaseScript.STATUS.INIT)
		{
			yield return null;
		}
		
		AllianceWindowBaseScript.STATUS ret = script.Status;
		// The status was captured on the line above, so destroying the window first is harmless.
		GameObject.Destroy(window);
		
		switch (ret)
		{
		case AllianceWindowBaseScript.STATUS.CANCEL:
		case AllianceWindowBaseScript.STATUS.CLOSE:
		{
			yield break;
		}
		default:
		{
			yield return StartCoroutine( m_AppScript.m_NetAccess.Access( cancelRequest ) );
			if( cancelRequest.IsError() )
			{
				yield break;
			}
			
			yield return StartCoroutine( CoRestart() );
			yield break;
		}
		}
	}

	/// <summary>
	/// Codes 1 and 2 both send the BBS join cancel, initialised with the alliance id; other codes
	/// do nothing.
	/// </summary>
	private void TapBbsRelation()
	{
		switch( m_BbsRelationShipState.m_state )
		{
		case 1:
		case 2:	{
			m_NetBbsJoinCancelRequest.Init( AllianceContextScript.s_SIMAlliance.alliance_id );
			StartCoroutine( CoBbsCancelFlow( m_NetBbsJoinCancelRequest ) );
			break;
		}}
	}

	/// <summary>
	/// BBS twin of CoCancelFlow, showing the BBS relation dialog text.
	/// </summary>
	private IEnumerator CoBbsCancelFlow( Shop.INetAccessRequest cancelRequest )
	{
		GameObject window = GameObject.Instantiate(ResourceManager.Load("SIM/Alliance/AllianceManage/Prefabs/AlcWindow_Confirm")) as GameObject;
		if (window == null)
		{
			yield break;
		}
		SceneManager.AppendSceneRoot(window);
		
		GenericWindow gWnd = window.GetComponentInChildren<GenericWindow>();
		AllianceWindowBaseScript script = window.GetComponent<AllianceWindowBaseScript>();
		if (gWnd == null || script == null)
		{
			yield break;
		}
		gWnd.m_Text = HTMLUtility.ProcessNewLine(m_BbsRelationShipState.m_dialog_msg);
		
		while (script.Status == AllianceWindowBaseScript.STATUS.INIT)
		{
			yield return null;
		}
		
		AllianceWindowBaseScript.STATUS ret = script.Status;
		GameObject.Destroy(window);
		
		switch (ret)
		{
		case AllianceWindowBaseScript.STATUS.CANCEL:
		case AllianceWindowBaseScript.STATUS.CLOSE:
		{
			yield break;
		}
		default:
		{
			yield return StartCoroutine( m_AppScript.m_NetAccess.Access( cancelRequest ) );
			if( cancelRequest.IsError() )
			{
				yield break;
			}
			
			yield return StartCoroutine( CoRestart() );
			yield break;
		}
		}
	}
}
