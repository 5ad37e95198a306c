/*
 * Runs a castle siege settings screen. It fetches the siege state from the server, keeps the
 * parsed reply, and rebuilds the info lines and button pairs from it in InitView. Each frame,
 * Update refreshes the running countdown and starts a delayed re-fetch when a countdown reaches
 * zero. Taps open confirmation windows, and their OK buttons start a coroutine that locks input,
 * waits for Access, then calls InitView. Back-key handling uses the QuitManager stack: TapClose
 * stays at the base for the screen's lifetime, and at most one window handler sits on top of it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CastleBesiegedApplicationScript : MonoBehaviour
{
	#region enum定義 //////////////////////////////////////////////////////
	/// <summary>
	/// Access waits while the mode is EM_SERVER_REQUEST, and the response delegate sets it back to
	/// EM_NORMAL. The same mode check stops a second request from being sent while one is in
	/// flight.
	/// </summary>
	protected enum EXEC_MODE : byte {
		EM_NORMAL = 0,		// 通常状態
		EM_SERVER_REQUEST,	// サーバーリクエスト実行中
		EM_ERROR,			// エラー状態
		EM_MAX,
	}
	/// <summary>
	/// Records which roller action led to the confirmation window, so its OK knows whether to send
	/// a time setting or a cancellation; NONE sends nothing.
	/// </summary>
	private enum MODE_PUSH_BUTTON {
		NONE = 0,
		CANCEL_ATION,
		OK,
		NUM,
	}
	#endregion
	#region メンバ変数 /////////////////////////////////////////////////////
	protected EXEC_MODE m_Mode;
	public UIManager m_uiManager = null;

	public GameObject[] m_BesiegedEmergencyButtons;
	public UIButton m_BesiegedEmergencyOnButton;
	public GameObject[] m_BesiegedModeButtons;

	public GenericWindow m_BesiegedEmergencyWindow;
	public GameObject[] m_BesiegedEmergencyTexts = null;
	public GameObject[] m_BesiegedEmergencyTimes = null;
	public GameObject m_BesiegedEmergencyReadyTimeCount;
	public GameObject m_BesiegedEmergencyNowInfoTimeCount;
	public SpriteText m_BesiegedEmergencyWindowSiegeReadyTimeText;
	public SpriteText m_BesiegedEmergencyWindowSiegeTeamTimeText;

	public GenericWindow m_BesiegedStopWindow;
	public GameObject[] m_BesiegedStopTexts = null;

	public GenericWindow m_BesiegedModeSetTimeWindow;
	public GameObject m_SetTimeRoller = null;

	public GenericWindow m_BesiegedModeConfirmationWindow;
	public SpriteText m_BesiegedModeConfirmationTimeText;
	public SpriteText m_BesiegedModeTimeText;
	/// <summary>
	/// Taken from m_SetTimeRoller in Awake; its OK, cancel-action and cancel delegates call back
	/// into this script.
	/// </summary>
	protected CastleBesiegedSetTimeRollerScript m_TimeRoller;

	private const int HOUR1_SECOND = 3600;
	private const int HOUR3_SECOND = 10800;
	private const int HOUR5_SECOND = HOUR1_SECOND * 5;

	private const int BESIEGED_EMERGENCY_DESCRIPTION = 0;
	private const int BESIEGED_EMERGENCY_READY_FINISH_INFO = 1;
	private const int BESIEGED_EMERGENCY_TEAM_INFO = 2;
	private const int BESIEGED_EMERGENCY_NOW_INFO = 3;
	private const int BESIEGED_EMERGENCY_RECOVERY_INFO = 4;

	private const int BESIEGED_STOP_TITLE = 0;
	private const int BESIEGED_STOP_DESCRIPTION = 1;

	/// <summary>
	/// Indexes into each two-entry button array: entry 0 is the one shown when inactive, entry 1
	/// when active.
	/// </summary>
	private static readonly int BUTTON_OFF = 0;
	private static readonly int BUTTON_ON = 1;

	/// <summary>
	/// Hour and minute picked on the roller are kept here because the request that uses them may
	/// wait for the confirmation window.
	/// </summary>
	private int m_BesiegedModeHour;
	private int m_BesiegedModeMinute;
	/// <summary>
	/// Refreshed by every Access before the request goes out; each remaining-time calculation adds
	/// a response time field to it.
	/// </summary>
	private long m_CurrentTime;
	private ServerWebRequest.ResponseDelegate m_dlgt;

	/// <summary>
	/// Null before the first reply and again after a countdown reaches zero, which makes Update
	/// skip its work and the remaining-time helpers return -1.
	/// </summary>
	private CastleBesiegedNetAccessScript.CastleBesiegedResponse			m_CastleBesiegedRespData;

	private MODE_PUSH_BUTTON m_ModePushButton;

	/// <summary>
	/// The single window-level back-key handler currently pushed on QuitManager above TapClose, or
	/// null when none is registered.
	/// </summary>
	protected System.Action m_DlgtBackKey = null;

	#endregion

	#region 関数 /////////////////////////////////////////////////////
	/// <summary>
	/// A null delegate is ignored. Any handler already registered is removed and popped first, so
	/// only one window handler sits above TapClose, and each registration is balanced by
	/// UnregisterBackKeyDlgt.
	/// </summary>
	private void RegisterBackKeyDlgt(System.Action dlgt) {
		if (dlgt == null)
			return;
		UnregisterBackKeyDlgt();

		m_DlgtBackKey = dlgt;
		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate(m_DlgtBackKey);
	}
	/// <summary>
	/// Returns early when nothing is registered, so repeated calls pop the QuitManager stack only
	/// once.
	/// </summary>
	protected void UnregisterBackKeyDlgt() {
		if (m_DlgtBackKey == null)
			return;
		QuitManager.UnregisterBackDelegate(m_DlgtBackKey);
		QuitManager.PopBackDelegate();
		m_DlgtBackKey = null;
	}

	/// <summary>
	/// Pushes TapClose as the base back-key action for the whole screen, which DestroyWindow later
	/// pops, and wires the roller's three buttons to this script.
	/// </summary>
	void Awake () {
		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate(new System.Action(TapClose));

		m_TimeRoller = m_SetTimeRoller.GetComponent<CastleBesiegedSetTimeRollerScript>();
		m_TimeRoller.m_DlgtOnOk = SetBesiegedModeTime;
		m_TimeRoller.m_DlgtOnCancelAtion = CancelAtionBesiegedModeConfirmation;
		m_TimeRoller.m_DlgtOnCancel = CloseBesiegedModeSetTimeWindow;

		m_ModePushButton = MODE_PUSH_BUTTON.NONE;
	}

	/// <summary>
	/// Input stays locked for the whole first fetch, so nothing can be tapped before InitView has
	/// built the view from the reply.
	/// </summary>
	IEnumerator CoStart() {
		if (m_uiManager) m_uiManager.LockInput();
		yield return StartCoroutine(Access(CastleBesiegedNetAccessScript.ReqType.DEFAULT, 0, 0,0,0));
		InitView();
		if (m_uiManager) m_uiManager.UnlockInput();
		yield return null;
	}

	/// <summary>
	/// All four windows start closed; the external transfer mode set here is undone by TapClose.
	/// </summary>
	void Start () {
		m_CurrentTime = ServerWebAccessMain.CurrentTime;
		City.SetExternalTransferMode();

		m_BesiegedEmergencyWindow.Close();
		m_BesiegedStopWindow.Close();
		m_BesiegedModeSetTimeWindow.Close();
		m_BesiegedModeConfirmationWindow.Close();
		StartCoroutine(CoStart());
	}
	/// <summary>
	/// During these two seconds Update does nothing, because the response was cleared before this
	/// coroutine was started.
	/// </summary>
	IEnumerator WaitAndRequestDefault() {
		yield return new WaitForSeconds(2.0f);
		yield return StartCoroutine(RequestDefault());
	}
	// Update is called once per frame
	void Update () {
		// Nothing runs until a reply has arrived. When a countdown reaches zero the reply is
		// cleared, and it stays null until the delayed re-fetch returns.
		if (m_CastleBesiegedRespData == null ) { return; }

		{
			switch(m_CastleBesiegedRespData.m_data.besieged_status){
			case 0:
				//何もしない状態では処理を抜ける
				break;
			case 1:
				//攻城戦準備中
				{					
					// Measured against the time captured at the last request, so the label keeps
					// counting down without new requests.
					long remaining = ServerWebAccessMain.GetSecondsRemaining(m_CurrentTime + m_CastleBesiegedRespData.m_data.besieged_start_tm);
					m_BesiegedEmergencyReadyTimeCount.GetComponent<SpriteText>().Text = "(" + ServerWebAccessMain.GetStringFromSecond(remaining) + ")";
				}
				break;
			case 3:
				//クールタイム中、かつ緊急設定状態
				if (GetCoolTimeEndSecondsRemaining() >= 0) {
				}
				break;
			case 2:
				//攻城戦実施中
				{
					long remaining = ServerWebAccessMain.GetSecondsRemaining(m_CurrentTime + m_CastleBesiegedRespData.m_data.besieged_end_tm);
					m_BesiegedEmergencyNowInfoTimeCount.GetComponent<SpriteText>().Text = "(" + ServerWebAccessMain.GetStringFromSecond(remaining) + ")";
				}
				break;
			default:
				// 何もしない状態
				SetBesiegedEmergencyActive(false);
				break;
			}

			//攻城戦ウィンドウが開いていた場合
			if (m_BesiegedEmergencyWindow.IsOpen()) {
				// While the emergency window is open, its two ranges are rebuilt every frame: 0 to
				// 3 hours and 3 to 8 hours, which give hour notes of 3 and 5.
				m_BesiegedEmergencyWindowSiegeReadyTimeText.Text = GetBesiegedReadyConfirmationTimeText(0                    , HOUR3_SECOND);
				m_BesiegedEmergencyWindowSiegeTeamTimeText.Text  = GetBesiegedReadyConfirmationTimeText(HOUR3_SECOND, HOUR1_SECOND * 8);
			}

			//回復情報のウィンドウが開いていた場合
			long cooltime_remaining = GetCoolTimeEndSecondsRemaining();
			// A cooldown at or above zero overwrites the recovery line every frame. At exactly
			// zero the reply is cleared and a re-fetch is started, and the return keeps the checks
			// below from starting a second one.
			if (cooltime_remaining >= 0) {
				// クールタイム回復が正であれば表示しているデータを上書きする
				m_BesiegedEmergencyTexts[BESIEGED_EMERGENCY_RECOVERY_INFO].GetComponent<SpriteText>().Text = "(" + MLTable.GetString(1272)
																											 + " " + ServerWebAccessMain.GetStringFromSecondToDay(cooltime_remaining) + ")";
				if (cooltime_remaining == 0) {
					m_CastleBesiegedRespData = null;
					StartCoroutine(WaitAndRequestDefault());
					return;
				}
			}

			//攻城戦開始までの残り時間が正であった場合
			long besieged_start_remaining = GetBesiegedStartSecondsRemaining();
			// The start and end countdowns also trigger the delayed re-fetch only at exactly zero;
			// a negative field makes the helper return -1, which never matches.
			if (besieged_start_remaining >= 0 && besieged_start_remaining == 0) {
				m_CastleBesiegedRespData = null;
				StartCoroutine(WaitAndRequestDefault());
				return;
			}
			//攻城戦終了までの残り時間が正であった場合
			long besieged_end_remaining = GetBesiegedEndSecondsRemaining();
			if (besieged_end_remaining >= 0 && besieged_end_remaining == 0) {
				m_CastleBesiegedRespData = null;
				StartCoroutine(WaitAndRequestDefault());
				return;
			}
		}
	}

	/// <summary>
	/// Returns -1 when there is no reply or the cooldown field is negative; otherwise it returns
	/// what GetSecondsRemaining gives for m_CurrentTime plus that field. Callers treat -1 as no
	/// cooldown.
	/// </summary>
	private long GetCoolTimeEndSecondsRemaining()
	{
		{
			if (m_CastleBesiegedRespData == null) { return -1; }
			if (m_CastleBesiegedRespData.m_data.cooltime_end_tm < 0) { return -1; }

			return ServerWebAccessMain.GetSecondsRemaining(m_CurrentTime + m_CastleBesiegedRespData.m_data.cooltime_end_tm);
		}
	}

	private long GetCoolTimeEndAutoSecondsRemaining()
	{
		{
			if (m_CastleBesiegedRespData == null) { return -1; }
			if (m_CastleBesiegedRespData.m_data.cooltime_end_auto_tm < 0) { return -1; }

			return ServerWebAccessMain.GetSecondsRemaining(m_CurrentTime + m_CastleBesiegedRespData.m_data.cooltime_end_auto_tm);
		}
	}

	/// <summary>
	/// Uses the same -1 rule as the cooldown helper, applied to the siege start field.
	/// </summary>
	private long GetBesiegedStartSecondsRemaining()
	{
		{
			if (m_CastleBesiegedRespData == null) { return -1; }
			if (m_CastleBesiegedRespData.m_data.besieged_start_tm < 0) { return -1; }

			return ServerWebAccessMain.GetSecondsRemaining(m_CurrentTime + m_CastleBesiegedRespData.m_data.besieged_start_tm);
		}
	}

	private long GetBesiegedEndSecondsRemaining()
	{
		{
			if (m_CastleBesiegedRespData == null) { return -1; }
			if (m_CastleBesiegedRespData.m_data.besieged_end_tm < 0) { return -1; }

			return ServerWebAccessMain.GetSecondsRemaining(m_CurrentTime + m_CastleBesiegedRespData.m_data.besieged_end_tm);
		}
	}

	/// <summary>
	/// 攻城戦設定APIにアクセスする
	/// </summary>
	/// <param name="req_type"></param>
	/// <param name="start_flag"></param>
	/// <param name="auto_flag"></param>
	/// <param name="hour"></param>
	/// <param name="minute"></param>
	/// <returns></returns>
	/// 
	public IEnumerator	Access(
		CastleBesiegedNetAccessScript.ReqType	req_type,
		int start_flag	= 0,
		int auto_flag	= 0,
		int hour		= 0,
		int minute		= 0
	) {
		// A call made while a request is in flight returns at once without sending, and its caller
		// goes on with the reply already held.
		if(m_Mode == EXEC_MODE.EM_SERVER_REQUEST) { yield break; }

		m_Mode = EXEC_MODE.EM_SERVER_REQUEST;
		IndicatorView.Start();

		{
			// The time base is refreshed before sending, so the reply's time fields are measured
			// from this request.
			m_CurrentTime = ServerWebAccessMain.CurrentTime;
			ServerWebAccessMain.Wakeup();
			m_dlgt = CastleBesiegedRequestDlgt;
			ServerWebRequest req = CastleBesiegedNetAccessScript.callDelegate(
				true,
				m_dlgt,
				req_type,
				start_flag,
				auto_flag,
				hour,
				minute
			);
			ServerWebAccessMain.Request(req);
		}

		// The response delegate resets the mode to EM_NORMAL, which ends this wait.
		while(m_Mode == EXEC_MODE.EM_SERVER_REQUEST) { yield return null; }
		while(m_Mode == EXEC_MODE.EM_ERROR         ) { yield return null; }
		IndicatorView.Stop();
		yield break;
	}

	private CIResponse CastleBesiegedRequestDlgt(ServerWebRequest req)
	{
		// A fresh response object replaces the previous one on every reply; on failure it carries
		// the request's error instead of parsed data.
		m_CastleBesiegedRespData = new CastleBesiegedNetAccessScript.CastleBesiegedResponse();

		if (req.isDone && req.error == null) {
			CastleBesiegedNetAccessScript.CastleBesiegedParse(req.stReturn, m_CastleBesiegedRespData);
		} else {
			m_CastleBesiegedRespData.error = req.error;
		}

		IndicatorView.Stop();
		// Resetting the mode here is what releases the wait loop in Access.
		m_Mode = EXEC_MODE.EM_NORMAL;
		return m_CastleBesiegedRespData;
	}

	/// <summary>
	/// 初期化処理
	/// </summary>
	private void	InitView()
	{
		// Every info line is hidden first and then only those for the current status are shown
		// again, so lines from an earlier status never linger.
		if (m_CastleBesiegedRespData == null) { return; }
		
		{
			ClearBesiegedEmergencyTexts();
			switch(m_CastleBesiegedRespData.m_data.besieged_status){
			case 0:
				// 何もしない状態
				SetBesiegedEmergencyActive(true);
				// During a cooldown the emergency ON button is disabled and the recovery line is
				// shown; with no cooldown the helper returns -1 and the button is enabled.
				if (GetCoolTimeEndSecondsRemaining() >= 0) {
					m_BesiegedEmergencyOnButton.SetControlState(UIButton.CONTROL_STATE.DISABLED);
					CreateBesiegedEmergencyText(BESIEGED_EMERGENCY_RECOVERY_INFO);
				} else {
					m_BesiegedEmergencyOnButton.SetControlState(UIButton.CONTROL_STATE.NORMAL);
				}
				CreateBesiegedEmergencyText(	BESIEGED_EMERGENCY_DESCRIPTION);
				break;
			case 1:
				// 攻城戦準備中
				SetBesiegedEmergencyActive(false);
				CreateBesiegedEmergencyText(	BESIEGED_EMERGENCY_READY_FINISH_INFO);
				CreateBesiegedEmergencyText(	BESIEGED_EMERGENCY_TEAM_INFO);
				break;
			case 3:
				// クールタイム中、かつ緊急設定状態
				SetBesiegedEmergencyActive(false);
				CreateBesiegedEmergencyText(	BESIEGED_EMERGENCY_READY_FINISH_INFO);
				CreateBesiegedEmergencyText(	BESIEGED_EMERGENCY_TEAM_INFO);
				if (GetCoolTimeEndSecondsRemaining() >= 0) {
					CreateBesiegedEmergencyText(	BESIEGED_EMERGENCY_RECOVERY_INFO);
				}
				break;
			case 2:
				// 攻城戦実施中
				SetBesiegedEmergencyActive(false);
				CreateBesiegedEmergencyText(	BESIEGED_EMERGENCY_NOW_INFO);
				break;
			default:
				// 何もしない状態
				SetBesiegedEmergencyActive(false);
				break;
			}

			//自動設定状態を解釈してボタン状態の設定と時刻データの設定を行う
			if (m_CastleBesiegedRespData.m_data.is_enable_auto == 1) {
				SetBesiegedModeActive(true);	//自設定ボタン活性化
				m_BesiegedModeTimeText.Text = GetBeforeBesiegedModeTimeText((int)m_CastleBesiegedRespData.m_data.hour, (int)m_CastleBesiegedRespData.m_data.minute);
			} else {
				SetBesiegedModeActive(false); //自設定ボタン非活性化
				m_BesiegedModeTimeText.Text = MLTable.GetString(1522);
			}

			//時間ロールデータの設定を行う
			m_TimeRoller.Init((int)m_CastleBesiegedRespData.m_data.hour,(int)m_CastleBesiegedRespData.m_data.minute);

		}
	}

	/// <summary>
	/// 初期化処理
	/// </summary>
	private IEnumerator	RequestDefault() {
		// Each Request coroutine locks input, waits for Access to finish, rebuilds the view from
		// whatever reply is then held, and unlocks input.
		if(m_uiManager) m_uiManager.LockInput();
		yield return StartCoroutine(Access(CastleBesiegedNetAccessScript.ReqType.DEFAULT,0, 0, 0, 0));
		InitView();
		if(m_uiManager) m_uiManager.UnlockInput();
	}

	/// <summary>
	/// 緊急設定
	/// </summary>
	private IEnumerator	RequestBesiegedEmergency() {
		if(m_uiManager) m_uiManager.LockInput();
		// Sends the emergency request type with start_flag 1; RequestBesiegedStop sends the same
		// type with 0.
		yield return StartCoroutine(Access(CastleBesiegedNetAccessScript.ReqType.BESIEGED_EMERGENCY,1, 0, 0, 0));
		InitView();
		if(m_uiManager) m_uiManager.UnlockInput();
	}

	/// <summary>
	/// 緊急解除
	/// </summary>
	/// 		
	private IEnumerator	RequestBesiegedStop() {
		if(m_uiManager) m_uiManager.LockInput();
		yield return StartCoroutine(Access(CastleBesiegedNetAccessScript.ReqType.BESIEGED_EMERGENCY,0, 0, 0, 0));
		InitView();
		if(m_uiManager) m_uiManager.UnlockInput();
	}


	/// <summary>
	/// 自動設定
	/// </summary>
	/// 
	private IEnumerator	RequestBesiegedAutoSetTime() {
		if(m_uiManager) m_uiManager.LockInput();
		// Sends auto_flag 1 along with the hour and minute stored by SetBesiegedModeTime.
		yield return StartCoroutine(Access(CastleBesiegedNetAccessScript.ReqType.BESIEGED_MODE_TIME,0, 1, m_BesiegedModeHour, m_BesiegedModeMinute));
		InitView();
		if(m_uiManager) m_uiManager.UnlockInput();
	}

	/// <summary>
	/// 自動解除
	/// </summary>
	/// 
	private IEnumerator	RequestBesiegedAutoCancelAtion() {
		if(m_uiManager) m_uiManager.LockInput();
		yield return StartCoroutine(Access(CastleBesiegedNetAccessScript.ReqType.BESIEGED_MODE,0, 0, 0, 0));
		InitView();
		if(m_uiManager) m_uiManager.UnlockInput();
	}

	/// <summary>
	/// 攻城戦城壁設定用ボタンの活性非活性を設定する
	/// </summary>
	/// <param name="active_flag"></param>
	private static void SetBesiegedButtonActive(bool active_flag, GameObject[] besieged_buttons) {
		// The array needs at least two entries. true hides entry 0 and shows entry 1, false does
		// the reverse, so exactly one of the pair is visible.
		if(active_flag) {
			besieged_buttons[BUTTON_OFF].GetComponent<UIButton>().Hide(true);
			besieged_buttons[BUTTON_ON].GetComponent<UIButton>().Hide(false);
		} else {
			besieged_buttons[BUTTON_OFF].GetComponent<UIButton>().Hide(false);
			besieged_buttons[BUTTON_ON].GetComponent<UIButton>().Hide(true);
		}
	}

	/// <summary>
	/// 攻城戦城壁設定用ボタンの活性非活性を設定する
	/// </summary>
	/// <param name="active_flag"></param>
	private void SetBesiegedEmergencyActive(bool active_flag) {
		SetBesiegedButtonActive(active_flag, m_BesiegedEmergencyButtons);
	}

	/// <summary>
	/// 城壁防衛の緊急設定をタップしたときの処理
	/// </summary>
	private void TapBesiegedEmergency() {
		// While the window is open, the back key acts as its Cancel.
		RegisterBackKeyDlgt(TapBesiegedEmergencyWindowCancel);
		m_BesiegedEmergencyWindow.Open();
	}

	/// <summary>
	/// 城壁防衛の緊急設定ウィンドウのOKボタンをタップしたときの処理
	/// </summary>
	private void TapBesiegedEmergencyWindowOk() {
		// The request coroutine starts before the window closes, and its input lock covers the
		// rest of the exchange.
		StartCoroutine(RequestBesiegedEmergency());
		m_BesiegedEmergencyWindow.Close();
		UnregisterBackKeyDlgt();
	}

	/// <summary>
	/// 城壁防衛の緊急設定ウィンドウのCancelボタンをタップしたときの処理
	/// </summary>
	private void TapBesiegedEmergencyWindowCancel() {
		m_BesiegedEmergencyWindow.Close();
		UnregisterBackKeyDlgt();
	}

	/// <summary>
	/// 緊急設定情報を削除する
	/// </summary>
	private void ClearBesiegedEmergencyTexts() {
		// Null entries are skipped. Both countdown labels are hidden too, because only
		// CreateBesiegedEmergencyText shows them again.
		int len = m_BesiegedEmergencyTexts.Length;
		for (int i = 0; i < len; i++) {
			if(null == m_BesiegedEmergencyTexts[i]){ continue; }
			m_BesiegedEmergencyTexts[i].SetActive(false);
		}
		len = m_BesiegedEmergencyTimes.Length;
		for (int i = 0; i < len; i++) {
			if(null == m_BesiegedEmergencyTimes[i]){ continue; }
			m_BesiegedEmergencyTimes[i].SetActive(false);
		}

		m_BesiegedEmergencyReadyTimeCount.SetActive(false);
		m_BesiegedEmergencyNowInfoTimeCount.SetActive(false);
	}

	/// <summary>
	/// 緊急設定情報の作成を行う
	/// </summary>
	private void CreateBesiegedEmergencyText(int text_type) {
		// text_type indexes both the text and the time arrays, so each array needs an entry at
		// indices 0 through 4.
		m_BesiegedEmergencyTexts[text_type].SetActive(true);
		m_BesiegedEmergencyTexts[text_type].GetComponent<SpriteText>().Text = GetBesiegedEmergencyText(text_type);

		m_BesiegedEmergencyTimes[text_type].SetActive(true);
		SpriteText spriteText = m_BesiegedEmergencyTimes[text_type].GetComponent<SpriteText>();
		spriteText.Text = GetBesiegedEmergencyTime(text_type);

		// Places the countdown label at the right end of the time text by shifting x by the text's
		// rendered width.
		Vector3 posTime = spriteText.transform.position;
		posTime.x += spriteText.GetWidth(spriteText.Text);

		if(text_type == BESIEGED_EMERGENCY_READY_FINISH_INFO) {
			m_BesiegedEmergencyReadyTimeCount.transform.position = posTime;
			m_BesiegedEmergencyReadyTimeCount.SetActive(true);
		}
		if(text_type == BESIEGED_EMERGENCY_NOW_INFO) {
			m_BesiegedEmergencyNowInfoTimeCount.transform.position = posTime;
			m_BesiegedEmergencyNowInfoTimeCount.SetActive(true);

		}

	}

	/// <summary>
	/// 緊急設定テキストをMLテーブルから抽出して返す
	/// </summary>
	/// <param name="text_type"></param>
	/// <returns></returns>
	private string GetBesiegedEmergencyText(int text_type) {
		string emergency_text = string.Empty;
		switch (text_type) {
		case BESIEGED_EMERGENCY_DESCRIPTION:
			emergency_text = MLTable.GetString(1274);
			break;
		case BESIEGED_EMERGENCY_READY_FINISH_INFO:
			emergency_text = MLTable.GetString(1514);
			break;
		case BESIEGED_EMERGENCY_TEAM_INFO:
			emergency_text = MLTable.GetString(1513);
			break;
		case BESIEGED_EMERGENCY_NOW_INFO:
			emergency_text = MLTable.GetString(1515);
			break;
		case BESIEGED_EMERGENCY_RECOVERY_INFO:
			// A negative remaining time is clamped to zero, so the line never shows a negative
			// duration.
			long st = GetCoolTimeEndSecondsRemaining();
			if (st < 0) st = 0;
			emergency_text = "(" + MLTable.GetString(1272) + " " + ServerWebAccessMain.GetStringFromSecondToDay(st) + ")";
			break;
		default:
			break;
		}

		return emergency_text;
	}

	/// <summary>
	/// 緊急設定テキストに時間をかぶせて返す
	/// </summary>
	/// <param name="text_type"></param>
	/// <returns></returns>
	private string GetBesiegedEmergencyTime(int text_type) {
		string emergency_time = string.Empty;
		switch (text_type) {
		case BESIEGED_EMERGENCY_DESCRIPTION:
			break;
		case BESIEGED_EMERGENCY_READY_FINISH_INFO:
			// The preparation line shows the start field as a date, and the team line shows the
			// start-to-end range with its hour count.
			emergency_time = BundleInfo.GetSystemDateTime(m_CastleBesiegedRespData.m_data.besieged_start_tm, BundleInfo.DateStyle.MEDIUM);
			break;
		case BESIEGED_EMERGENCY_TEAM_INFO:
			emergency_time = GetBesiegedReadyConfirmationTimeText(m_CastleBesiegedRespData.m_data.besieged_start_tm, m_CastleBesiegedRespData.m_data.besieged_end_tm);
			break;
		case BESIEGED_EMERGENCY_NOW_INFO:{
			emergency_time = GetBesiegedTimeText();
		}
			break;
		case BESIEGED_EMERGENCY_RECOVERY_INFO:
			break;
		default:
			break;
		}

		return emergency_time;
	}

	/// <summary>
	/// 攻城戦日時の情報を返す
	/// </summary>
	private string GetBesiegedTimeText() {
		if (m_CastleBesiegedRespData == null) { return string.Empty; }

		string czReturn = string.Empty;
		{
			czReturn = BundleInfo.GetSystemDateTime(m_CastleBesiegedRespData.m_data.besieged_start_tm, BundleInfo.DateStyle.MEDIUM);
			czReturn += " ～ ";
			czReturn += BundleInfo.GetSystemTimeFmt(m_CastleBesiegedRespData.m_data.besieged_end_tm, "HH:mm");
		}

		return czReturn;
	}

	private string GetBesiegedReadyConfirmationTimeText(long start_sec, long end_sec) {
		if (m_CastleBesiegedRespData == null) { return string.Empty; }

		string czReturn = string.Empty;
		{
			// Uses integer division, so partial hours are dropped: a span of 9000 seconds gives 2.
			long remaining = (end_sec - start_sec) / (60 * 60);
			string czRemaining = MLTable.GetString(1521);//@@@[hours後]
			// The [VAL_01] placeholder in the localized text is replaced by that hour count.
			czRemaining = czRemaining.Replace("[VAL_01]",remaining.ToString());

			czReturn = BundleInfo.GetSystemDateTime(start_sec, BundleInfo.DateStyle.MEDIUM);
			czReturn += " ～ ";
			czReturn += BundleInfo.GetSystemTimeFmt(end_sec, "HH:mm");
			czReturn += " (" + czRemaining + ")";
		}

		return czReturn;
	}

	/// <summary>
	/// 攻城戦解除設定をタップしたときの処理
	/// </summary>
	private void TapBesiegedStop() {
		if (m_CastleBesiegedRespData == null) { return; }
		// Only statuses 1 and 2 set the window text; any other status opens the window with
		// whatever text it last held.
		switch(m_CastleBesiegedRespData.m_data.besieged_status){
		case 1:
			// 攻城戦準備中様の設定
			m_BesiegedStopTexts[BESIEGED_STOP_TITLE].GetComponent<SpriteText>().Text = MLTable.GetString(1516);
			m_BesiegedStopTexts[BESIEGED_STOP_DESCRIPTION].GetComponent<SpriteText>().Text = MLTable.GetString(121);
			break;
		case 2:
			// 攻城戦中様の設定
			m_BesiegedStopTexts[BESIEGED_STOP_TITLE].GetComponent<SpriteText>().Text = MLTable.GetString(1517);
			m_BesiegedStopTexts[BESIEGED_STOP_DESCRIPTION].GetComponent<SpriteText>().Text = MLTable.GetString(122);
			break;
		default:
			break;
		}
		RegisterBackKeyDlgt(TapBesiegedStopWindowCancel);
		m_BesiegedStopWindow.Open();
	}

	/// <summary>
	/// 城壁防衛の緊急解除ウィンドウのOKボタンをタップしたときの処理
	/// </summary>
	private void TapBesiegedStopWindowOk() {
		StartCoroutine(RequestBesiegedStop());
		m_BesiegedStopWindow.Close();
		UnregisterBackKeyDlgt();
	}

	/// <summary>
	/// 城壁防衛の緊急解除ウィンドウのCancelボタンをタップしたときの処理
	/// </summary>
	private void TapBesiegedStopWindowCancel() {
		m_BesiegedStopWindow.Close();
		UnregisterBackKeyDlgt();
	}

	/// <summary>
	/// 攻城戦城壁防衛設定用ボタンの活性非活性を設定する
	/// </summary>
	/// <param name="active_flag"></param>
	private void SetBesiegedModeActive(bool active_flag) {
		SetBesiegedButtonActive(active_flag, m_BesiegedModeButtons);
	}

	/// <summary>
	/// 自設定OFF
	/// </summary>
	private void TapBesiegedModeOff() {
		// OFF and ON open the same time window with the same back-key close action.
		RegisterBackKeyDlgt(TapBesiegedModeSetTimeWindowClose);
		m_BesiegedModeSetTimeWindow.Open();
	}

	/// <summary>
	/// 自設定ON
	/// </summary>
	private void TapBesiegedModeOn() {
		RegisterBackKeyDlgt(TapBesiegedModeSetTimeWindowClose);
		m_BesiegedModeSetTimeWindow.Open();
	}

	/// <summary>
	/// 自設定ウィンドウのOKボタンを押したときの処理
	/// </summary>
	private void TapBesiegedModeSetTimeWindowOk() {

		m_BesiegedModeSetTimeWindow.Close();
		UnregisterBackKeyDlgt();
	}
	/// <summary>
	/// 自設定ウィンドウのCancelボタンを押したときの処理
	/// </summary>
	private void TapBesiegedModeSetTimeWindowCancel() {

		m_BesiegedModeSetTimeWindow.Close();
		UnregisterBackKeyDlgt();
	}
	/// <summary>
	/// 自設定ウィンドウのCancelボタンを押したときの処理
	/// </summary>
	private void TapBesiegedModeSetTimeWindowCancelAtion() {
		m_BesiegedModeSetTimeWindow.Close();
		UnregisterBackKeyDlgt();
	}
	/// <summary>
	/// 自設定ウィンドウを閉じさせるだけの処理
	/// </summary>
	private void TapBesiegedModeSetTimeWindowClose() {

		m_BesiegedModeSetTimeWindow.Close();
		UnregisterBackKeyDlgt();
	}

	/// <summary>
	/// 自設定時刻を更新し
	/// 自設定更新か、自設定解除かを更新して
	/// 攻城戦情報更新更新リクエストを送る処理
	/// </summary>
	/// <param name="hour"></param>
	/// <param name="minute"></param>
	public void SetBesiegedModeTime(int hour, int minute) {
		if (m_CastleBesiegedRespData == null) { return; }
		m_ModePushButton = MODE_PUSH_BUTTON.OK;
		m_BesiegedModeHour = hour;
		m_BesiegedModeMinute = minute;

		// When auto mode is already on, the new time goes through the confirmation window first;
		// otherwise the request is sent right away.
		if (m_CastleBesiegedRespData.m_data.is_enable_auto == 1) {
			RegisterBackKeyDlgt(TapBesiegedModeCancelAtionConfirmationWindowCancel);
			m_BesiegedModeConfirmationTimeText.Text = GetBeforeBesiegedModeTimeText(m_BesiegedModeHour, m_BesiegedModeMinute);
			m_BesiegedModeConfirmationWindow.Open();
		} else {
			StartCoroutine(RequestBesiegedAutoSetTime());
		}
		m_BesiegedModeSetTimeWindow.Close();
	}

	/// <summary>
	/// 自設定の解除をクリックしたときの処理
	/// </summary>
	public void CancelAtionBesiegedModeConfirmation() {
		// The flag set here makes the confirmation OK send the cancel request, and the window
		// shows the not-set text instead of a time.
		m_ModePushButton = MODE_PUSH_BUTTON.CANCEL_ATION;
		m_BesiegedModeSetTimeWindow.Close();

		RegisterBackKeyDlgt(TapBesiegedModeCancelAtionConfirmationWindowCancel);
		m_BesiegedModeConfirmationTimeText.Text = MLTable.GetString(1522);
		m_BesiegedModeConfirmationWindow.Open();
	}

	/// <summary>
	/// 時刻設定したときのキャンセル
	/// </summary>
	public void CloseBesiegedModeSetTimeWindow() {
		m_BesiegedModeSetTimeWindow.Close();
		UnregisterBackKeyDlgt();
	}

	/// <summary>
	/// 攻城戦情報設定ウィンドウのOKボタンを押したときの処理
	/// </summary>
	public void TapBesiegedModeConfirmationWindowOk() {
		// Branches on the last roller action; NONE only closes the window.
		switch (m_ModePushButton) {
		case MODE_PUSH_BUTTON.OK:
			StartCoroutine(RequestBesiegedAutoSetTime());
			break;
		case MODE_PUSH_BUTTON.CANCEL_ATION:
			StartCoroutine(RequestBesiegedAutoCancelAtion());
			break;
		default:break;
		}
		m_BesiegedModeConfirmationWindow.Close();
		UnregisterBackKeyDlgt();
	}

	/// <summary>
	/// 攻城戦情報設定ウィンドウのCancelボタンを押したときの処理
	/// </summary>
	public void TapBesiegedModeCancelAtionConfirmationWindowCancel() {
		m_BesiegedModeConfirmationWindow.Close();
		UnregisterBackKeyDlgt();
	}


	/// <summary>
	/// カレント表示時刻を含む５時間の幅設定を行う。
	/// </summary>
	/// <returns></returns>
	private static string GetBeforeBesiegedModeTimeText(int hour, int minute) {
		// The end hour wraps past midnight: hour 21, minute 30 gives 21:30 ～ 02:30(05:00), where
		// the last part is the five-hour width formatted by the same helper.
		string czSetTime = CreateBesiegedModeTimeFormat(hour, minute);
		int MODULO_HOUR = 5;
		string czDesetTime = CreateBesiegedModeTimeFormat((hour + MODULO_HOUR) % 24, minute);
		string czReturn = MLTable.GetString(1524);
		czReturn = czReturn + " " + czSetTime + " ～ " + czDesetTime + "(" + CreateBesiegedModeTimeFormat(MODULO_HOUR, 0) + ")";
		return czReturn;
	}

	/// <summary>
	/// HHMMの文字列を作って返す
	/// </summary>
	private static string CreateBesiegedModeTimeFormat(int hour, int minute) {
		// Pads each part to two digits: 5 and 0 give 05:00.
		return string.Format("{0:D2}", hour) + ":" + string.Format("{0:D2}", minute);
	}
	#endregion


	/// <summary>
	/// The base back-key action registered in Awake; it restores the city mode switched in Start
	/// before tearing the screen down.
	/// </summary>
	private void TapClose() {
		City.SetNormalMode();
		DestroyWindow();
	}

	public void DestroyWindow() {
		// The window handler is removed first, so its stack entry is popped before the base
		// TapClose entry.
		UnregisterBackKeyDlgt();
		QuitManager.UnregisterBackDelegate(new System.Action(TapClose));
		QuitManager.PopBackDelegate();
		// A grandparent must exist. Every object under it, including the grandparent itself, whose
		// name ends in (Clone) (the suffix Unity gives instantiated copies) is destroyed at the
		// end of the frame.
		GameObject parentObj = gameObject.transform.parent.transform.parent.gameObject;
		foreach(Transform tr in parentObj.GetComponentsInChildren<Transform>()) {
			if (tr.gameObject.name.EndsWith("(Clone)")) {
				GameObject.Destroy(tr.gameObject);
			}
		}
	}

}
