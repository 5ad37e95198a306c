/*
 * Drives the account-link screen, where the player links the account to an e-mail address or to
 * other services. Start chooses which link buttons show from AppGlobal flags and places them in
 * anchor slots. Tap handlers send OTHER_ACCOUNT_EDIT or OTHER_ACCOUNT_UPDATE requests and then set
 * m_state to a wait state. The two response delegates parse the reply and branch on m_state to
 * choose which window opens next, what text is filled in or which URL opens, so each request must
 * be paired with the right wait state. Update sends the ST_REQ request, watches ERROR, and enables
 * the OK buttons from the current input.
 */
using System.Text;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AccountLinkApplicationScript : MonoBehaviour
{
	public UIManager m_uiManager = null;
	public GameObject m_WindowAccountChangeObj;
	public GameObject m_WindowCheckObj;
	public GameObject m_WindowConfirmObj;
	public GameObject m_WindowKC1Obj;
	public GameObject m_WindowKC1CheckObj;
	public GameObject m_WindowKC1CheckOKObj;
	public GameObject m_WindowKC1EndObj;
	public UIStateToggleBtn m_ButtonAndroid;
	public UIStateToggleBtn m_ButtonIphone;
	public GenericWindow m_WindowAccountChange;
	public GenericWindow m_WindowCheck;
	public GenericWindow m_WindowConfirm;
	public GenericWindow m_WindowKC1;
	public GenericWindow m_WindowKC1Check;
	public GenericWindow m_WindowKC1CheckOK;
	public GenericWindow m_WindowKC1End;
	public SystemText_ActiveScript m_TextCheckKC1Mail;
	public SystemText_ActiveScript m_TextConfirmationEmail;
	public SystemText_ActiveScript m_TextEmailEnd;
	public UITextField m_TextFieldEmail;
	public UITextField m_TextFieldKC1Email;
	public UITextField m_TextFieldKC1Pass;
	public UIButton m_ConfirmButton;
	public UIButton m_KC1OKButton;
	/// <summary>
	/// Start indexes m_LinkButton with the first four values, so the array needs at least four
	/// entries in this order.
	/// </summary>
	public enum LINK_BUTTON
	{
		KC1 = 0,
		KC1_END,
		SANCON,
		VALON,
		MAX,
	}
	/// <summary>
	/// Array order sets placement: Start gives slot indices to the active buttons from index 0
	/// upward.
	/// </summary>
	public GameObject[] m_LinkButton;
	public GameObject m_LinkTop1;
	public GameObject m_LinkTop2L;
	public GameObject m_LinkTop2R;
	public GameObject m_LinkTop3L;
	public GameObject m_LinkTop3R;
	public GameObject m_text_other;
	public SystemText_ActiveScript m_text_kcid;

	public enum ACCOUNT_CHANGE_STATE {
		ST_REQ = 0,			//!< リクエスト
		ST_REQ_WAIT,		//!< リクエストウェイト
		INPUT_WAIT,			//!< 入力待ち
		REQ_WAIT,			//!< リクエストウェイト
		OK_WAIT,
		CHECK_REQ_WAIT,		//!< リクエストウェイト
		KC1_REQ_WAIT,		//!< リクエストウェイト
		OTHER_LINK_REQ_WAIT,//!< リクエストウェイト
		END,
		ERROR,				//!< エラー表示中
	};

	protected StSeqResponse_OTHER_ACCOUNT_EDIT m_StSeqResp_OTHER_ACCOUNT_EDIT = null;//!< 引き継ぎコード取得レスポンス格納変数
	protected StSeqResponse_OTHER_ACCOUNT_UPDATE m_StSeqResp_OTHER_ACCOUNT_UPDATE = null;//!< 引き継ぎコード更新レスポンス格納変数

	public enum KC1_DEVICE_TYPE	//!< 連携機種
	{
		NONE,		//!< 未選択
		IPHONE,		//!< iPhone / iPad
		ANDROID,	//!< Android
	};
	/// <summary>
	/// Reset to NONE in Start and set by TapIphone and TapAndroid. While it is NONE, Update keeps
	/// the KC1 OK button disabled.
	/// </summary>
	public KC1_DEVICE_TYPE m_kc1_device_type;	//!< 連携機種

	/// <summary>
	/// 開始処理
	/// </summary>
	private IEnumerator CoStart()
	{
		// Input stays locked for the 0.2 s fade-in from black so no button fires mid-fade.
		// UnlockInput after the wait releases it.
		if (m_uiManager) {
			m_uiManager.LockInput();
		}

		FadeManager.SetBlack();
		FadeManager.BlackIn(0.2f);
		yield return new WaitForSeconds(0.2f);

		if (m_uiManager) {
			m_uiManager.UnlockInput();
		}
	}

	/// <summary>
	/// The response delegates read m_state to decide what a reply means, so a tap handler sets it
	/// right after queueing its request.
	/// </summary>
	public ACCOUNT_CHANGE_STATE m_state = ACCOUNT_CHANGE_STATE.INPUT_WAIT;//!< ステートコード

	/// <summary>
	/// Reparents a link button to the anchor for its position among _index_max visible buttons. One
	/// button uses m_LinkTop1, two use the 2L and 2R anchors, and three use 3L, m_LinkTop1 as the
	/// middle, and 3R. Any other count leaves the parent as it is. For example, with only KC1 and
	/// VALON active, KC1 (index 0) goes under m_LinkTop2L and VALON (index 1) goes under
	/// m_LinkTop2R.
	/// </summary>
	protected void GetParentLinkButton(GameObject _set_button, int _index_my, int _index_max)
	{
		if (_index_max == 1) {
			// 1個
			_set_button.transform.parent = m_LinkTop1.transform;
		} else if (_index_max == 2) {
			// 2個
			if (_index_my == 0) {
				_set_button.transform.parent = m_LinkTop2L.transform;
			} else {
				_set_button.transform.parent = m_LinkTop2R.transform;
			}
		} else if (_index_max == 3) {
			// 3個
			if (_index_my == 0) {
				_set_button.transform.parent = m_LinkTop3L.transform;
			} else  if (_index_my == 1) {
				_set_button.transform.parent = m_LinkTop1.transform;
			} else {
				_set_button.transform.parent = m_LinkTop3R.transform;
			}
		}
		// Zeroing the local position after reparenting snaps the button onto its anchor. It runs
		// for every count, including counts that kept the old parent.
		_set_button.transform.localPosition = Vector3.zero;
	}
	/// <summary>
	/// 開始時に呼ばれる
	/// </summary>
	private void Start()
	{
		// email文字数制限
		m_TextFieldEmail.SetValidationDelegate(AppGlobal.validationDelegateMail);
		m_TextFieldKC1Email.SetValidationDelegate(AppGlobal.validationDelegateMail);
		m_TextFieldKC1Pass.SetValidationDelegate(AppGlobal.validationDelegatePassword);

		// 変数初期化
		m_kc1_device_type = KC1_DEVICE_TYPE.NONE;
		// Both device toggles start off, matching NONE, so the KC1 OK button stays disabled until
		// the player picks a device.
		m_ButtonIphone.SetToggleState(0);
		m_ButtonAndroid.SetToggleState(0);

		// 表示切り替え
		m_text_kcid.Text = ServerComWork.UserPrefs.GetKCID();
		// Each link button shows only when its AppGlobal flag is set. The loops below read
		// activeSelf, so these SetActive calls must run first.
		m_LinkButton[(int)LINK_BUTTON.KC1].SetActive(AppGlobal.IsLinkKC1);
		m_LinkButton[(int)LINK_BUTTON.KC1_END].SetActive(AppGlobal.IsSucceedKC1);
		m_LinkButton[(int)LINK_BUTTON.SANCON].SetActive(AppGlobal.IsLinkSancon);
		m_LinkButton[(int)LINK_BUTTON.VALON].SetActive(AppGlobal.IsLinkValon);

		//有効な引き継ぎ先の数
		int _link_max = 0;
		// Active buttons are counted first because the slot layout depends on the total. The
		// reverse loop order does not change the count.
		for (int _i = m_LinkButton.Length - 1; _i >= 0; _i--) {
			if (m_LinkButton[_i].activeSelf == true) {
				_link_max += 1;
			}
		}
		int _index = 0;
		// The second pass gives visible buttons consecutive indices in array order and skips
		// hidden ones. For example, if only SANCON and VALON are active, they get 0 and 1 of a
		// two-slot layout.
		for (int _i = 0; _i < m_LinkButton.Length; _i++) {
			if (m_LinkButton[_i].activeSelf == true) {
				// このボタンのは調整
				GetParentLinkButton(m_LinkButton[_i], _index, _link_max);
				_index += 1;
			}
		}

		// コルーチン開始
		StartCoroutine(CoStart());
	}

	/// <summary>
	/// 更新
	/// </summary>
	private void Update()
	{
		// Only ST_REQ and ERROR act. The wait states idle until a response delegate moves m_state
		// on.
		switch (m_state) {
		// Sends OTHER_ACCOUNT_EDIT with type 0 and switches to ST_REQ_WAIT. The reply to that
		// state fills the e-mail field with the stored linked address.
		case ACCOUNT_CHANGE_STATE.ST_REQ:	// リクエスト
			IndicatorView.Start();
			ServerWebAccessMain.Wakeup();

			string st_kcid = ServerComWork.UserPrefs.GetKCID();
			string st_pass = ServerComWork.UserPrefs.GetPassword();
			MLTable.Language language = ServerComWork.UserPrefs.GetLanguage();
			int st_num_type = 0;
			ServerWebRequest st_req = StartSequenceReq.callDelegate_OTHER_ACCOUNT_EDIT(st_kcid, st_pass, language, st_num_type, true
				, Delegate_OTHER_ACCOUNT_EDIT, StartSequenceReq.errDelegate);
			ServerWebAccessMain.Request(st_req);
			m_state = ACCOUNT_CHANGE_STATE.ST_REQ_WAIT;
			break;
		case ACCOUNT_CHANGE_STATE.ST_REQ_WAIT:
			break;
		case ACCOUNT_CHANGE_STATE.INPUT_WAIT:
			break;
		case ACCOUNT_CHANGE_STATE.REQ_WAIT:
			break;
		case ACCOUNT_CHANGE_STATE.KC1_REQ_WAIT:
			break;
		case ACCOUNT_CHANGE_STATE.OTHER_LINK_REQ_WAIT:
			break;
		case ACCOUNT_CHANGE_STATE.OK_WAIT:
			break;
		case ACCOUNT_CHANGE_STATE.CHECK_REQ_WAIT:
			break;
		case ACCOUNT_CHANGE_STATE.END:
			break;
		case ACCOUNT_CHANGE_STATE.ERROR:
			// Once the error dialog ends with OK, the screen fades back to the Option scene.
			if (ErrorDialog.GetLastStatus() == ErrorDialog.EndStatus.OK) {
				StartCoroutine(WaitFadeOut("Option"));
			}
			break;
		}

		// Polled every frame: the confirm button is enabled only while the e-mail field has text.
		// Other control states are left alone.
		switch (m_ConfirmButton.controlState) {
		case UIButton.CONTROL_STATE.NORMAL:
			if(m_TextFieldEmail.Text.Length <= 0)
			{
				m_ConfirmButton.SetControlState(UIButton.CONTROL_STATE.DISABLED);
			}
			break;
		case UIButton.CONTROL_STATE.DISABLED:
			if(m_TextFieldEmail.Text.Length > 0)
			{
				m_ConfirmButton.SetControlState(UIButton.CONTROL_STATE.NORMAL);
			}
			break;
		}
		// The KC1 OK button needs a non-empty e-mail, a non-empty password and a chosen device.
		// Losing any of them disables it again.
		switch (m_KC1OKButton.controlState) {
		case UIButton.CONTROL_STATE.NORMAL:
			if(m_TextFieldKC1Email.Text.Length <= 0
				|| m_TextFieldKC1Pass.Text.Length <= 0
				|| m_kc1_device_type == KC1_DEVICE_TYPE.NONE)
			{
				m_KC1OKButton.SetControlState(UIButton.CONTROL_STATE.DISABLED);
			}
			break;
		case UIButton.CONTROL_STATE.DISABLED:
			if(m_TextFieldKC1Email.Text.Length > 0
				&& m_TextFieldKC1Pass.Text.Length > 0
				&& m_kc1_device_type != KC1_DEVICE_TYPE.NONE)
			{
				m_KC1OKButton.SetControlState(UIButton.CONTROL_STATE.NORMAL);
			}
			break;
		}
	}

	public void TapEmailButton()
	{
		AppUtil.ForceSetActiveRecursively(m_WindowConfirmObj, true);
		m_WindowConfirm.Open();

		// 引き継ぎアドレス
		var str = string.Format(MLTable.GetString(301));
		str = str.Replace("[MAIL_ADDRESS_01]", m_TextFieldEmail.Text);
		m_TextConfirmationEmail.Text = str;
	}

	/// <summary>
	/// Sends OTHER_ACCOUNT_UPDATE with type 0, no account password and no device string. On
	/// success, REQ_WAIT makes Delegate_OTHER_ACCOUNT_UPDATE close the confirm window and open the
	/// check window.
	/// </summary>
	public void TapEmailConfirmOK()
	{
		IndicatorView.Start();
		ServerWebAccessMain.Wakeup();

		// アカウント変更要求を投げる
		string kcid = ServerComWork.UserPrefs.GetKCID();
		string pass = ServerComWork.UserPrefs.GetPassword();
		string other_account = m_TextFieldEmail.Text;
		string other_account_pass = string.Empty;
		MLTable.Language language = ServerComWork.UserPrefs.GetLanguage();
		int other_num_type = 0;
		string dev_str = string.Empty;

		ServerWebRequest req = StartSequenceReq.callDelegate_OTHER_ACCOUNT_UPDATE(kcid, pass, other_account, other_account_pass, language, other_num_type, dev_str, true
			, Delegate_OTHER_ACCOUNT_UPDATE, StartSequenceReq.errDelegate);
		ServerWebAccessMain.Request(req);
		m_state = ACCOUNT_CHANGE_STATE.REQ_WAIT;
	}

	public void TapEmailConfirmCancel()
	{
		m_WindowConfirm.Close();
		AppUtil.ForceSetActiveRecursively(m_WindowConfirmObj, false);
	}

	public void TapCheckOK()
	{
		m_WindowCheck.Close();
		AppUtil.ForceSetActiveRecursively(m_WindowCheckObj, false);
	}

	/// <summary>
	/// Requests the KC1 link state with type 1. KC1_REQ_WAIT makes the EDIT delegate show the end
	/// window if an account is already linked, or the KC1 input window if not.
	/// </summary>
	public void TapKC1Button()
	{
		TapOtherLink(1);
		m_state = ACCOUNT_CHANGE_STATE.KC1_REQ_WAIT;
	}

	/// <summary>
	/// Type 8 with OTHER_LINK_REQ_WAIT makes the EDIT delegate open the URL from the reply.
	/// </summary>
	public void TapKC1EndButton()
	{
		TapOtherLink(8);
		m_state = ACCOUNT_CHANGE_STATE.OTHER_LINK_REQ_WAIT;
	}
	public void TapKC1OK()
	{
		AppUtil.ForceSetActiveRecursively(m_WindowKC1CheckObj, true);
		m_WindowKC1Check.Open();

		// The cancel handler serves as the back action while the check window is open. Both
		// TapKC1CheckOK and TapKC1CheckCancel unregister it.
		QuitManager.RegisterBackDelegate(TapKC1CheckCancel);

		// KC1アカウント引継ぎ
		var str = string.Format(MLTable.GetString(296));
		// String 296 gets the typed address and password in place of its two placeholders so the
		// player can check them before sending.
		str = str.Replace("[MAIL_ADDRESS_01]", m_TextFieldKC1Email.Text);
		str = str.Replace("[PASSWORD_01]", m_TextFieldKC1Pass.Text);
		m_TextCheckKC1Mail.Text = str;
	}

	public void TapKC1Cancel()
	{
		// Leaving KC1 input reloads this same scene, which rebuilds the screen from Start.
		StartCoroutine(WaitFadeOut("AccountLink"));
	}

	public void TapKC1CheckOK()
	{
		// The check window is closed and its back handler dropped before the request goes out.
		m_WindowKC1Check.Close();
		AppUtil.ForceSetActiveRecursively(m_WindowKC1CheckObj, false);

		// 通知ウィンドウ削除
		QuitManager.UnregisterBackDelegate(TapKC1CheckCancel);

		IndicatorView.Start();
		ServerWebAccessMain.Wakeup();

		// アカウント変更要求を投げる
		string kcid = ServerComWork.UserPrefs.GetKCID();
		string pass = ServerComWork.UserPrefs.GetPassword();
		string other_account = m_TextFieldKC1Email.Text;
		string other_account_pass = m_TextFieldKC1Pass.Text;
		MLTable.Language language = ServerComWork.UserPrefs.GetLanguage();
		int other_num_type = 1;
		string dev_str = string.Empty;
		// Android sends kca. Any other value, including NONE, sends kc1.
		if (m_kc1_device_type == KC1_DEVICE_TYPE.ANDROID) {
			dev_str = "kca";
		} else {
			dev_str = "kc1";
		}

		// Type 1 carries the KC1 address and password. CHECK_REQ_WAIT routes a successful reply to
		// the last branch of the UPDATE delegate, which opens the KC1 check-OK window.
		ServerWebRequest req = StartSequenceReq.callDelegate_OTHER_ACCOUNT_UPDATE(kcid, pass, other_account, other_account_pass, language, other_num_type, dev_str, true
			, Delegate_OTHER_ACCOUNT_UPDATE, StartSequenceReq.errDelegate);
		ServerWebAccessMain.Request(req);
		m_state = ACCOUNT_CHANGE_STATE.CHECK_REQ_WAIT;

	}

	public void TapKC1CheckCancel()
	{
		m_WindowKC1Check.Close();
		AppUtil.ForceSetActiveRecursively(m_WindowKC1CheckObj, false);

		// 通知ウィンドウ削除
		QuitManager.UnregisterBackDelegate(TapKC1CheckCancel);
	}

	/// <summary>
	/// Shared by the link buttons: sends OTHER_ACCOUNT_EDIT with the given type and the stored ID,
	/// password and language. It does not set m_state, so each caller sets its own wait state right
	/// after.
	/// </summary>
	protected void TapOtherLink(int _num_type)
	{

		IndicatorView.Start();
		ServerWebAccessMain.Wakeup();

		string st_kcid = ServerComWork.UserPrefs.GetKCID();
		string st_pass = ServerComWork.UserPrefs.GetPassword();
		MLTable.Language language = ServerComWork.UserPrefs.GetLanguage();
			ServerWebRequest st_req = StartSequenceReq.callDelegate_OTHER_ACCOUNT_EDIT(st_kcid, st_pass, language, _num_type, true
				, Delegate_OTHER_ACCOUNT_EDIT, StartSequenceReq.errDelegate);
		ServerWebAccessMain.Request(st_req);
	}

	/// <summary>
	/// Types 6 and 7 both end in the EDIT delegate opening the returned URL.
	/// </summary>
	public void TapSanconButton()
	{
		TapOtherLink(6);
		m_state = ACCOUNT_CHANGE_STATE.OTHER_LINK_REQ_WAIT;
	}

	public void TapValonButton()
	{
		TapOtherLink(7);
		m_state = ACCOUNT_CHANGE_STATE.OTHER_LINK_REQ_WAIT;
	}

	public void TapBack()
	{
		StartCoroutine(WaitFadeOut("Option"));
	}

	/// <summary>
	/// Last step of KC1 linking: closes the check-OK and KC1 input windows and shows the end
	/// window. The UPDATE delegate has already set that window's address text.
	/// </summary>
	public void TapKC1CheckOKOK()
	{
		m_WindowKC1CheckOK.Close();
		AppUtil.ForceSetActiveRecursively(m_WindowKC1CheckOKObj, false);
		m_WindowKC1.Close();
		AppUtil.ForceSetActiveRecursively(m_WindowKC1Obj, false);

		AppUtil.ForceSetActiveRecursively(m_WindowKC1EndObj, true);
		m_WindowKC1End.Open();
	}

	public void TapKC1EndOK()
	{
		StartCoroutine(WaitFadeOut("Option"));
	}

	/// <summary>
	/// Locks input for the 0.2 s fade to black, then loads next_scene. Input is not unlocked
	/// because the scene is replaced.
	/// </summary>
	private IEnumerator WaitFadeOut(string next_scene)
	{
		if (m_uiManager) {
			m_uiManager.LockInput();
		}

		FadeManager.BlackOut(0.2f);
		yield return new WaitForSeconds(0.2f);

		SceneManager.LoadLevel(next_scene);
	}

	/// <summary>
	/// 引き継ぎコード取得リクエストのデリゲートメソッド
	/// </summary>
	private CIResponse Delegate_OTHER_ACCOUNT_EDIT(ServerWebRequest req)
	{
		// Each reply gets a fresh response object, parsed from the raw return, which replaces the
		// stored one.
		m_StSeqResp_OTHER_ACCOUNT_EDIT = new StSeqResponse_OTHER_ACCOUNT_EDIT();
		StartSequenceReq.Parse_OTHER_ACCOUNT_EDIT(req.stReturn, m_StSeqResp_OTHER_ACCOUNT_EDIT);

		// A non-zero res_code moves to ERROR whatever the wait state was. Update then waits for
		// the error dialog.
		if (m_StSeqResp_OTHER_ACCOUNT_EDIT.res_code != 0) {	// リクエスト失敗
			m_state = ACCOUNT_CHANGE_STATE.ERROR;
		} else if (m_state == ACCOUNT_CHANGE_STATE.ST_REQ_WAIT) { // リクエスト成功
			m_state = ACCOUNT_CHANGE_STATE.INPUT_WAIT;
			// This is the reply to the start request: the currently linked address is shown in the
			// e-mail field.
			m_TextFieldEmail.Text = m_StSeqResp_OTHER_ACCOUNT_EDIT.m_data.other_account;
		} else if (m_state == ACCOUNT_CHANGE_STATE.KC1_REQ_WAIT) {
			// A non-empty other_account means KC1 is already linked, so the end window shows that
			// address. An empty one opens the KC1 input window.
			if(m_StSeqResp_OTHER_ACCOUNT_EDIT.m_data.other_account != string.Empty)
			{
				m_WindowAccountChange.Close();
				AppUtil.ForceSetActiveRecursively(m_WindowAccountChangeObj, false);

				// すでにKC1連携しているよ終了画面
				AppUtil.ForceSetActiveRecursively(m_WindowKC1EndObj, true);
				m_WindowKC1End.Open();
				m_TextEmailEnd.Text = m_StSeqResp_OTHER_ACCOUNT_EDIT.m_data.other_account;
				m_state = ACCOUNT_CHANGE_STATE.INPUT_WAIT;
			}
			else
			{
				// In this branch m_state stays KC1_REQ_WAIT until the next request sets its own
				// wait state.
				m_WindowAccountChange.Close();
				AppUtil.ForceSetActiveRecursively(m_WindowAccountChangeObj, false);
	
				AppUtil.ForceSetActiveRecursively(m_WindowKC1Obj, true);
				m_WindowKC1.Open();
			}
		} else if (m_state == ACCOUNT_CHANGE_STATE.OTHER_LINK_REQ_WAIT) {
			m_state = ACCOUNT_CHANGE_STATE.INPUT_WAIT;
			// OTHER_LINK_REQ_WAIT replies carry a URL, which is opened for the chosen service.
			BundleInfo.OpenURL(m_StSeqResp_OTHER_ACCOUNT_EDIT.m_data.url);
		}

		// Stops the indicator started by the tap handler on every path, failure included.
		IndicatorView.Stop();

		return m_StSeqResp_OTHER_ACCOUNT_EDIT;
	}

	/// <summary>
	/// 引き継ぎコードアップデートリクエストのデリゲートメソッド
	/// </summary>
	private CIResponse Delegate_OTHER_ACCOUNT_UPDATE(ServerWebRequest req)
	{

		m_StSeqResp_OTHER_ACCOUNT_UPDATE = new StSeqResponse_OTHER_ACCOUNT_UPDATE();
		StartSequenceReq.Parse_OTHER_ACCOUNT_UPDATE(req.stReturn, m_StSeqResp_OTHER_ACCOUNT_UPDATE);

		// Failure goes to ERROR, and REQ_WAIT means the e-mail link succeeded. Any other state is
		// handled as the KC1 update: the typed KC1 address is copied to the end text and the
		// check-OK window opens.
		if (m_StSeqResp_OTHER_ACCOUNT_UPDATE.res_code != 0) {	// リクエスト失敗
			m_state = ACCOUNT_CHANGE_STATE.ERROR;
		} else if (m_state == ACCOUNT_CHANGE_STATE.REQ_WAIT) { // リクエスト成功
			m_state = ACCOUNT_CHANGE_STATE.OK_WAIT;
			m_WindowConfirm.Close();
			AppUtil.ForceSetActiveRecursively(m_WindowConfirmObj, false);
			AppUtil.ForceSetActiveRecursively(m_WindowCheckObj, true);
			m_WindowCheck.Open();
		} else {
			m_TextEmailEnd.Text = m_TextFieldKC1Email.Text;
			m_state = ACCOUNT_CHANGE_STATE.INPUT_WAIT;
			AppUtil.ForceSetActiveRecursively(m_WindowKC1CheckOKObj, true);
			m_WindowKC1CheckOK.Open();
		}
		IndicatorView.Stop();

		return m_StSeqResp_OTHER_ACCOUNT_UPDATE;

	}

	/// <summary>
	/// The device toggles are exclusive: picking one sets m_kc1_device_type, which Update reads for
	/// the KC1 OK button, and turns the other toggle off.
	/// </summary>
	private void TapIphone()
	{
		m_kc1_device_type = KC1_DEVICE_TYPE.IPHONE;
		m_ButtonIphone.SetToggleState(1);
		m_ButtonAndroid.SetToggleState(0);
	}

	private void TapAndroid()
	{
		m_kc1_device_type = KC1_DEVICE_TYPE.ANDROID;
		m_ButtonIphone.SetToggleState(0);
		m_ButtonAndroid.SetToggleState(1);
	}
}
