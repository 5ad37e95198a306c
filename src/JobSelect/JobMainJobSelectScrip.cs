/*
 * Runs the job selection screen, both for a first choice and for a rebirth when AppGlobal.bRebirth
 * is set. CoStart maps the current job to a list index, gives the five panels their job ids and
 * switches buttons by mode; Update rewrites the title, level and caption texts when the nearest
 * scroll item changes. TapOk records the picked job and opens the confirm window, wiring its
 * buttons to handler methods by name; the handlers run a request through
 * JobSelectNetAccessScript.Access and, by res_code, fade to the next scene or the title. The
 * JobSelect namespace holds the request base class, whose res_code, error and type forward to the
 * response object, and two input-lock classes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
//*************************************************************
//*************************************************************
[AddComponentMenu("")]
public class JobSelectApplicationScript : MonoBehaviour
{
	#region "クラス宣言"
	#region "SIM"
	public class SIM_MakeCastleData
	{
		public int	res_code;
	}
	
	/// <summary>
	/// Starts with res_code 0, an empty error and a fresh data holder.
	/// </summary>
	public class MakeCastleResponse : CIResponse
	{
		public MakeCastleResponse()
		{
			this.res_code = 0;
			this.error = string.Empty;
			m_data = new SIM_MakeCastleData();
		}
		public JobSelectApplicationScript.SIM_MakeCastleData m_data;
	}
	#endregion
	#endregion
	#region "列挙型"
    protected enum EXEC_MODE:byte
    {
        EM_NORMAL = 0,
        EM_SERVER_REQUEST,
        EM_ERROR,
        EM_MAX,
    }
    #endregion

    #region "定数"
	public static readonly int[] m_jobmatrices = 
	{
		4,
		1,
		0,
		3,
		2
	};

	/// <summary>
	/// MLTable string ids indexed by scroll-list index; the order matches the job_id array in
	/// CoStart, so index 2 is the panel given job id 1.
	/// </summary>
	public static readonly UInt16[] m_title = 
	{
		2246,
		2243,
		2764,
		2244,
		2245
	};

	/// <summary>
	/// Indexed the same way as m_title.
	/// </summary>
	public static readonly UInt16[] m_caption =
	{
		2478,
		2475,
		2474,
		2476,
		2477
	};
	#endregion
	#region "メンバー変数"
	#region "Public"
	//Unity上での設定
	public Camera m_UICamera; //Unity上で設定。

	/// <summary>
	/// Static, so the values outlive this component; CoStart resets them to job id 1 and WARRI_01,
	/// and TapOk overwrites them from the chosen panel.
	/// </summary>
	protected static ACT_PL_JOB m_selectActJob;	//選択されたジョブ
	protected static int		 m_selectJob;			//選択されたジョブID
	public bool				 m_isOneTimeSelected = false;		//ジョブ一時選択
	public GenericWindow		 m_ConfirmWindow;

	public  JobSelectUIScrollList	JobSelectScrollList;	// ジョブ一覧
	protected JobSelectPanelScript	m_CurrentSelect;
	public	UIManager				m_uiManager = null;		// UIマネージャー

	protected GameObject			m_OuterUI;				//表示更新対象

	public SystemText_ActiveScript m_TextTitle;
	public SystemText_ActiveScript m_TextCaption;
	public SystemText_ActiveScript m_TextLv;
	public GameObject m_LevelObj;
	public UIButton   m_ButtonOK;
	public UIButton   m_ButtonBack;
	public UIButton   m_ButtonTensei;

	public SystemText_ActiveScript m_TextMsg;
	public SystemText_ActiveScript m_TextYorosii;

	private ServerWebRequest.ResponseDelegate	m_dlgt = null;
	protected ShopPackData m_PackData = null;
	#endregion

	#region "Protected"
    /// <summary>
    /// Starts at -1 so the first Update that finds a nearest item always differs and fills the
    /// texts.
    /// </summary>
    public  int						m_def_idx = -1;

    [HideInInspector]
    public  SIM_ResourceData        m_Resource = new SIM_ResourceData();		// 所持数

	public JobSelectNetAccessScript m_NetAccess;	// 通信
	/// <summary>
	/// Request objects are made once and reused by each call; their Init sets the job id before
	/// Access.
	/// </summary>
	protected JobSelectNS.CNetJobSelectListRequest m_NetJobSelectListRequest = new JobSelectNS.CNetJobSelectListRequest();
	protected JobSelectNS.CNetJobSelectRequest m_NetJobSelectRequest = new JobSelectNS.CNetJobSelectRequest();

	protected JobRebirthNS.CNetJobRebirthRequest m_NetJobRebirthRequest = new JobRebirthNS.CNetJobRebirthRequest();

	protected StSeqResponse_JOB_DECISION m_StSeqResp_JOB_DECISION;
	#endregion 
	#endregion
	#region "変数"
	/// <summary>
	/// Levels per list index, filled in CoStart in panel order: NINJA_01, HEAVW_01, WARRI_01,
	/// MAGIC_01, HEALR_01.
	/// </summary>
	public int[]					m_job_lv;
	/// <summary>
	/// List index of the player's current job; gives the current title and disables the rebirth
	/// button on that panel.
	/// </summary>
	public int						m_my_job_idx;
	#endregion
	#region "メソッド"
	#region "private"
	/// <summary>
	/// Locks input, fades to black over 0.2 seconds, waits as long and loads next_scene; input is
	/// not unlocked here.
	/// </summary>
	IEnumerator WaitFadeOut(string next_scene)
	{
		if (m_uiManager) {
			m_uiManager.LockInput();
		}
		FadeManager.BlackOut(0.2f);

		yield return new WaitForSeconds(0.2f);


		SceneManager.LoadLevel(next_scene);
	}

	IEnumerator CoStart()
	{
		m_selectJob = 1;
		m_selectActJob = ACT_PL_JOB.WARRI_01;
		m_CurrentSelect = null;
		// Maps AppGlobal.m_SelectJob to a list index in the same order as job_id below, for
		// example 1 becomes 2; any other value leaves m_my_job_idx as it was.
		switch((int)AppGlobal.m_SelectJob)
		{
			case 5:
			m_my_job_idx = 0;
			break;
			case 2:
			m_my_job_idx = 1;
			break;
			case 1:
			m_my_job_idx = 2;
			break;
			case 3:
			m_my_job_idx = 3;
			break;
			case 4:
			m_my_job_idx = 4;
			break;
		}

		m_job_lv = new int[5];
		m_job_lv[0] = AppGlobal.m_PlJobLevel[ACT_PL_JOB.NINJA_01];
		m_job_lv[1] = AppGlobal.m_PlJobLevel[ACT_PL_JOB.HEAVW_01];
		m_job_lv[2] = AppGlobal.m_PlJobLevel[ACT_PL_JOB.WARRI_01];
		m_job_lv[3] = AppGlobal.m_PlJobLevel[ACT_PL_JOB.MAGIC_01];
		m_job_lv[4] = AppGlobal.m_PlJobLevel[ACT_PL_JOB.HEALR_01];

		// Rebirth shows the rebirth and back buttons and the level; a first choice shows only OK.
		if(AppGlobal.bRebirth){
			m_ButtonOK.gameObject.SetActive(false);
			m_ButtonTensei.gameObject.SetActive(true);
			m_ButtonBack.gameObject.SetActive(true);
			m_LevelObj.gameObject.SetActive(true);
		}else{
			m_ButtonOK.gameObject.SetActive(true);
			m_ButtonTensei.gameObject.SetActive(false);
			m_ButtonBack.gameObject.SetActive(false);
			m_LevelObj.gameObject.SetActive(false);
		}

		if(m_ConfirmWindow != null){
			m_ConfirmWindow.Close();
		}

		// The screen starts black with input locked; both are released at the end, once the panels
		// are set up.
		FadeManager.SetBlack();

		if (m_uiManager) {
			m_uiManager.LockInput();
		}

		if(!AppGlobal.bRebirth)
		{
			// Loaded additively only outside rebirth and only when no ActLoadData object exists
			// yet, so it is not loaded twice.
			if(GameObject.Find("ActLoadData") == null){
				//ジョブデータをロード
				Application.LoadLevelAdditive("ActLoadData");
			}
		}

		if (JobSelectScrollList != null)
		{
			int[] job_id = { 
				5, 
				2,
				1, 
				3, 
				4
			};

			//ダミーで作成された子供が消えるまで
			yield return null;

			int def_idx = 2;
			// Zero duration, so the list opens on index 2.
			JobSelectScrollList.ScrollToItem(def_idx, 0f, JobSelectScrollList.snapEasing);
			
			for (int i = 0; i < job_id.Length; i++)
			{
				// Items that GetItem does not return are skipped, leaving those panels' job
				// unchanged.
				IUIListObject listobj = JobSelectScrollList.GetItem(i);
				if (listobj != null)
				{
					listobj.gameObject.GetComponent<JobSelectPanelScript>().job = job_id[i];
				}
			}
		}

		//ローディング画面を表示していたら消します
		IndicatorView.Stop(); 

		FadeManager.BlackIn(0.2f);

		yield return new WaitForSeconds( 0.2f );

		if (m_uiManager) {
			m_uiManager.UnlockInput();
		}
	}

	/// <summary>
	/// An error sends the player to the title. Otherwise isTutorialSkip true goes to JobDecide, and
	/// false sets the tower id and loads ActStgBase with the loading indicator shown.
	/// </summary>
	private IEnumerator CoNetJobSelect(bool isFade ,bool isTutorialSkip)
	{
		if( isFade )
		{
			FadeManager.SetBlack() ;
		}

		m_NetJobSelectRequest.Init(m_selectJob);
		yield return StartCoroutine(m_NetAccess.Access( m_NetJobSelectRequest ));
		
		if(m_NetJobSelectRequest.IsError())
		{
			StartCoroutine(WaitFadeOut("title"));
			yield break;
		}

		//入力欄ロック
		if (m_uiManager) {
			m_uiManager.LockInput();
		}

		if( isFade ) {
			FadeManager.BlackIn( 0.2f ) ;
			yield return new WaitForSeconds( 0.2f ) ;
		}

		//入力欄ロック解除
		if (m_uiManager) {
			m_uiManager.UnlockInput();
		}

		if (isTutorialSkip)
		{
			yield return StartCoroutine(WaitFadeOut("JobDecide"));
		}
		else
		{
			//ローディング画面を表示して、
			IndicatorView.Start();
			ActDef.act_load_param.tower_id = ACT_TOWER.TOWER_0_LV2;
			yield return StartCoroutine(WaitFadeOut("ActStgBase"));
		}
	}

	private IEnumerator CoNetJobRebirth(string next_scene)
	{
		// Init must run first so CreateRequest sends the chosen job id.
		m_NetJobRebirthRequest.Init(m_selectJob);
		yield return StartCoroutine(m_NetAccess.Access(m_NetJobRebirthRequest));

		// A positive res_code stays on this screen; zero or negative sends the player to the
		// title.
		if(m_NetJobRebirthRequest.IsError())
		{
			if(m_NetJobRebirthRequest.res_code > 0){
				//コイン不足
				yield break;
			}else{
				StartCoroutine(WaitFadeOut("title"));
				yield break;
			}
		}
		// Any non-empty next_scene leads to StatusTop; an empty one sends the JOB_DECISION
		// request, whose reply is handled in Delegate_JOB_DECISION.
		if(next_scene != string.Empty){
			//転職画面へ
			yield return StartCoroutine(WaitFadeOut("StatusTop"));
		}else{
			//転職
			IndicatorView.Start();	
			
			ServerWebAccessMain.Wakeup();
			ServerWebRequest req = StartSequenceReq.callDelegate_JOB_DECISION( true, new ServerWebRequest.ResponseDelegate(Delegate_JOB_DECISION), 
                                                                               new ServerWebRequest.ErrorDelegate(StartSequenceReq.errDelegate));
			ServerWebAccessMain.Request(req) ;

			yield return null;

		}
	}

	/// <summary>
	/// Waits until the error dialog last reported OK, then returns to the title.
	/// </summary>
	IEnumerator CoNetJobDecideError()
	{
		//エラーウィンドウが表示中
		while(ErrorDialog.GetLastStatus() != ErrorDialog.EndStatus.OK)
			yield return null ;
		StartCoroutine(WaitFadeOut("title"));

		yield return null;
	}

	CIResponse Delegate_JOB_DECISION(ServerWebRequest req)
	{
		m_StSeqResp_JOB_DECISION = new StSeqResponse_JOB_DECISION();
		StartSequenceReq.Parse_JOB_DECISION(req.stReturn, m_StSeqResp_JOB_DECISION);

		// Nonzero goes to the title through the error coroutine, zero goes to OpeningPack; the
		// indicator stops in both cases.
		if(m_StSeqResp_JOB_DECISION.res_code != 0)
		{
			StartCoroutine(CoNetJobDecideError());
		}
		else
		{
			StartCoroutine(WaitFadeOut("OpeningPack"));
		}
		//ローディングを終了する
		IndicatorView.Stop() ;

		return m_StSeqResp_JOB_DECISION;
	}

	#region "Unity標準メソッド"
	void Awake()
	{
		//Window表示中もバックキー等でシーンが切り替わらないように設定
		if(!AppGlobal.bRebirth)
		{
			// Outside rebirth, pushes a back-key delegate level and registers the empty OnBackKey,
			// so the back key does nothing here; OnDestroy undoes both in reverse order.
			QuitManager.PushBackDelegate();
			QuitManager.RegisterBackDelegate(OnBackKey);
		}
	}

	void OnBackKey(){
		
	}
	void OnDestroy()
	{
		//アプリ終了のデリゲートを解除
		if(!AppGlobal.bRebirth)
		{
			QuitManager.UnregisterBackDelegate(OnBackKey);
			QuitManager.PopBackDelegate();
		}
	}

	void Start()
	{
		#region リソースから設定
		if (m_UICamera != null)
		{
			m_UICamera.orthographicSize = AppGlobal.GetStandardOrthographicSize();
		}

		m_isOneTimeSelected = AppGlobal.m_tutorial_end;
		BGMManager.Play(BGMManager.RequestID.BGM_010);

		StartCoroutine(CoStart());
		#endregion
	}

	void Update()
	{
		if (this.JobSelectScrollList == null) return;

		IUIListObject omilist = this.JobSelectScrollList.GetNearestItem();
		if (omilist != null) {
			// Texts are rewritten only when the nearest index changes, not every frame.
			if (this.m_def_idx != omilist.Index) {
				this.m_def_idx = omilist.Index;
				//ジョブ名を更新
				if(m_TextTitle){
					m_TextTitle.Text = MLTable.GetString(m_title[this.m_def_idx]);
				}
				//転職Lvを更新
				if(m_TextLv){
					string lv_str = MLTable.GetString((UInt16)2218);
					// Example: a level of 12 replaces [VAL] in the fetched string with 12.
					lv_str = lv_str.Replace("[VAL]", m_job_lv[this.m_def_idx].ToString());
					m_TextLv.Text = lv_str;
				}

				//ジョブ説明を更新
				if(m_TextCaption){
					m_TextCaption.Text = MLTable.GetString(m_caption[this.m_def_idx]);
				}

				//天職済み
				if( m_my_job_idx == m_def_idx){
					// The rebirth button is disabled on the player's current job.
					m_ButtonTensei.SetControlState(UIButton.CONTROL_STATE.DISABLED);
				}else{
					m_ButtonTensei.SetControlState(UIButton.CONTROL_STATE.NORMAL);
				}
			}
		}
	}
	#endregion

	/// <summary>
	/// 選択ボタン
	/// </summary>
	void TapOk()
	{
		// These strings stay empty if there is no list or no nearest item.
		string szConfirmInfo = string.Empty;
		string new_title = string.Empty;
		string current_title = string.Empty;

		if (this.JobSelectScrollList != null)
		{
			var omilist = this.JobSelectScrollList.GetNearestItem();
			if (omilist != null)
			{
				m_CurrentSelect = omilist.gameObject.GetComponent<JobSelectPanelScript>();
				new_title = MLTable.GetString(m_title[omilist.Index]);
			}
		}

		current_title = MLTable.GetString(m_title[m_my_job_idx]);
		if (m_CurrentSelect)
		{
			m_selectJob = m_CurrentSelect.job;
			// Enum.Parse throws if act_job_name is not the name of an ACT_PL_JOB member.
			m_selectActJob = (ACT_PL_JOB)Enum.Parse(typeof(ACT_PL_JOB), m_CurrentSelect.act_job_name);

			AppGlobal.m_select_act_job = m_selectActJob;
		}

		if (m_ConfirmWindow != null)
		{
			// Rebirth: OK calls PushConfirmButtonJobDecide, cancel calls the reselect handler, and
			// the close button is turned off.
			if(AppGlobal.bRebirth){
				szConfirmInfo = MLTable.GetString((UInt16)2776);
				szConfirmInfo = szConfirmInfo.Replace("{現在の職業}",current_title);
				szConfirmInfo = szConfirmInfo.Replace("｛選択された職業｝",new_title);
				m_TextYorosii.Text = MLTable.GetString((UInt16)2778);
				SetButtonState(m_ConfirmWindow.m_OkButton,"PushConfirmButtonJobDecide",(UInt16)957);
				SetButtonState(m_ConfirmWindow.m_CancelButton, "PushConfirmButtonJobReSelect",(UInt16)818);
				m_ConfirmWindow.m_IsCloseButton = false;
				m_ConfirmWindow.SetButton();
			}else{
				//正式採用の確認
				szConfirmInfo = MLTable.GetString((UInt16)395);
				szConfirmInfo = szConfirmInfo.Replace("[JOB]",new_title);
				m_TextYorosii.Text = MLTable.GetString((UInt16)396);
				// First choice: OK calls PushConfirmButtonJobDecideFirst, cancel calls
				// PushConfirmButtonShamBattle, and close calls the reselect handler.
				SetButtonState(m_ConfirmWindow.m_OkButton,"PushConfirmButtonJobDecideFirst",(UInt16)957);
				SetButtonState(m_ConfirmWindow.m_CancelButton, "PushConfirmButtonShamBattle",(UInt16)1165);
				SetButtonState(m_ConfirmWindow.m_CloseButtonObject, "PushConfirmButtonJobReSelect");
				m_ConfirmWindow.m_IsCloseButton = true;
				m_ConfirmWindow.SetButton();
			}
			// While the window is open the back key acts as reselect; the rebirth OK handler and
			// the reselect handler unregister it.
			QuitManager.RegisterBackDelegate(PushConfirmButtonJobReSelect);

			m_TextMsg.Text = szConfirmInfo;
			m_ConfirmWindow.Open();
		}
	}
	
	
	private UIButton SetButtonState(GameObject button_object, string name_method_invoke)
	{
		UIButton button = button_object.GetComponent<UIButton>();
		// Stores the handler name in methodToInvoke; callers pass names of this class's Push
		// methods.
		button.methodToInvoke = name_method_invoke;
		return button;
	}

	private UIButton SetButtonState(GameObject button_object, string name_method_invoke, UInt16 text_symbol_id)
	{
		UIButton button = SetButtonState(button_object, name_method_invoke);
		// Sets the button label from the MLTable string for text_symbol_id.
		button.Text = MLTable.GetString(text_symbol_id);
		return button;
	}

	/// <summary>
	/// OKボタン(転職)
	/// </summary>
	void PushConfirmButtonJobDecide()
	{
		QuitManager.UnregisterBackDelegate(PushConfirmButtonJobReSelect);
		m_ConfirmWindow.Close();
		// Rebirth confirm: the non-empty argument leads to StatusTop after a successful request.
		StartCoroutine(CoNetJobRebirth("StatusTop"));
		
	}
	
	/// <summary>
	/// OKボタン(正式採用)
	/// </summary>
	void PushConfirmButtonJobDecideFirst()
	{
		m_ConfirmWindow.Close();
		// First-choice confirm: the empty argument makes CoNetJobRebirth send JOB_DECISION after
		// its request.
		StartCoroutine(CoNetJobRebirth(string.Empty));
		
	}
	
	/// <summary>
	/// 再選択ボタン
	/// </summary>
	void PushConfirmButtonJobReSelect()
	{
		QuitManager.UnregisterBackDelegate(PushConfirmButtonJobReSelect);
		m_ConfirmWindow.Close();
	}
	
	/// <summary>
	/// 戦闘見学ボタン
	/// </summary>
	void PushConfirmButtonShamBattle()
	{
		m_ConfirmWindow.Close();
		// Watch-battle choice: sends the job select request with no fade and no tutorial skip, so
		// it loads ActStgBase.
		StartCoroutine(CoNetJobSelect(false, false));
	}

	/// <summary>
	/// 戻る
	/// </summary>
	void PushConfirmButtonBack()
	{
		m_ConfirmWindow.Close();
		StartCoroutine(WaitFadeOut("StatusTop"));
	}
	#endregion
	#region "イベント"
	/// <summary>
	/// スクロール左ボタン
	/// </summary>
	void TapScrollLeft()
	{
		IUIListObject omilist = this.JobSelectScrollList.GetNearestItem();
		// At index 0 the left button does nothing.
		if (omilist != null && omilist.Index > 0)
		{
			this.JobSelectScrollList.ScrollToItem(omilist.Index - 1, 0.5f, this.JobSelectScrollList.snapEasing);
		}
	}

	/// <summary>
	/// スクロール右ボタン
	/// </summary>
	void TapScrollRight()
	{
		IUIListObject omilist = this.JobSelectScrollList.GetNearestItem();
		// At the last index the right button does nothing.
		if (omilist != null && omilist.Index < this.JobSelectScrollList.Count - 1)
		{
			this.JobSelectScrollList.ScrollToItem(omilist.Index + 1, 0.5f, this.JobSelectScrollList.snapEasing);
		}
	}
	#endregion
	#endregion
}
namespace JobSelect
{
	/// <summary>
	/// 通信があるのでインターフェースにしてみました
	/// </summary>
	public abstract class INetAccessRequest
	{
		/// <summary>
		/// 値を取得する
		/// </summary>
		public abstract CIResponse GetCIResponse();
		
		/// <summary>
		/// リクエストを作る
		/// </summary>
		public abstract ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt );
		
		/// <summary>
		/// テスト用レスポンスをロードする
		/// </summary>
		public abstract string LoadResponseFile();
		
		/// <summary>
		/// レスポンスデータをパースする
		/// </summary>
		public abstract void Parse(Dictionary<string, object> dict);
		
		/// <summary>
		/// Forwards to the object from GetCIResponse, so a subclass must return a non-null
		/// response; for the request classes above it is their reused m_Response.
		/// </summary>
		public int                      res_code   { get {return GetCIResponse().res_code;} set { GetCIResponse().res_code = value; } }
		
		public string                   error      { get {return GetCIResponse().error;} set { GetCIResponse().error = value; } }
		
		public ServerConst.RESPONSE_TYPE type { get {return GetCIResponse().type;} set { GetCIResponse().type = value; } }
			
		public bool IsError()
		{
			// Any nonzero value counts, including -1 from a fatal network error.
			return (this.res_code!=0);
		}
		
		public void Clear()
		{
			// Only res_code is reset; error keeps the previous message until a failure overwrites
			// it.
			this.res_code = 0;
		}
		
		public virtual bool ForceDumyAccess()
		{
			// A subclass can return true to take Access's dummy path even when m_DumyAccess is
			// off.
			return false;
		}
	}
	
	/// <summary>
	/// The count from UnlockForce is what RestoreLock takes to bring back the same lock state.
	/// </summary>
	public abstract class IInputBlock
	{
		public abstract void Lock();
		
		public abstract void Unlock();
		
		public abstract int UnlockForce();
		
		public abstract void RestoreLock(int count);
	}

	/// <summary>
	/// Locks by activating the button object and unlocks by deactivating it; with a null button
	/// each method does nothing.
	/// </summary>
	public class CInputBlock_UIButton : IInputBlock
	{
		private UIButton m_Button = null;
		public CInputBlock_UIButton(UIButton button)
		{
			m_Button = button;
		}
		
		public override void Lock()
		{
			if(m_Button==null) return;
			
			m_Button.gameObject.SetActive(true);
			
		}
		
		public override void Unlock()
		{
			if(m_Button==null) return;
			
			m_Button.gameObject.SetActive(false);
		}
		
		public override int UnlockForce()
		{
			if(m_Button==null) return 0;
			// The count is 1 only if the blocker was active in the hierarchy, so RestoreLock
			// reactivates it only in that case.
			int count = m_Button.gameObject.activeInHierarchy ? 1:0 ;
			m_Button.gameObject.SetActive(false);
			return count;
		}
		
		public override void RestoreLock(int count)
		{
			if(m_Button==null) return;
			
			bool b;
			if(count>0) b = true;
			else        b = false;
			
			m_Button.gameObject.SetActive(b);
		}
	}
	
	/// <summary>
	/// Uses UIManager.instance's input lock; each method does nothing when there is no instance.
	/// </summary>
	public class CInputBlock_Default : IInputBlock
	{
		public CInputBlock_Default()
		{
		}
		
		public override void Lock()
		{
			if(UIManager.instance==null) return;
			UIManager.instance.LockInput();
		}
		
		public override void Unlock()
		{
			if(UIManager.instance==null) return;
			UIManager.instance.UnlockInput();
		}
		
		public override int UnlockForce()
		{
			if(UIManager.instance==null) return 0;
			
			int count= 0;
			
			// Unlocks until blockInput is false and counts the calls: three nested locks give 3,
			// and RestoreLock(3) then calls LockInput three times.
			while(UIManager.instance.blockInput)
			{
				UIManager.instance.UnlockInput();
				count++;
			}
			
			return count;
		}
		
		public override void RestoreLock(int count)
		{
			if(UIManager.instance==null) return;
			
			for(int i=0; i<count; i++)
			{
				UIManager.instance.LockInput();
			}
		}
	}
}
