/*
 * Drives the status top screen: Start sets up the camera, button sounds and the rebirth button,
 * then CoStart fetches the top data and the job change data, fills the windows, copies job, level
 * and experience into ActUIGlobal and fades in. If either fetch reports an error the screen goes
 * to City instead. Scene-changing handlers leave through WaitFadeOut, which drops the back-key
 * hook registered in CoStart, locks input, fades to black and loads the next scene.
 */
using System.Collections.Generic;
using System.Collections;
using ServerDataDefine;
using UnityEngine;
using StatusNS;

// ステータス画面
[AddComponentMenu("")]
public class StatusTopApplicationScript : MonoBehaviour
{
	public	ShopUIScrollList			m_ScrollList;
	public	StatusUserStatusWindowScript	m_StatusUserStatusWindowScript;

	public UnityEngine.Camera			m_UICamera;

	public UIManager					m_uiManager;
	protected GameObject				m_OuterUI;
	public	StatusTopWindowItemScript	m_ItemSetScript;
	public	StatusNetAccessScript		m_NetAccess;
	public UIButton m_MainMenuBtn;		//!<メインメニューボタン
	public UIButton m_DungeonBtn;		//!<ダンジョン選択へ移動ボタン
	public UIButton m_StrengthBtn;		//!<強化画面へ移動ボタン
	public UIButton m_WarehouseBtn;		//!<倉庫画面へ移動ボタン
	public UIButton m_SkillsetBtn;		//!<スキルセット画面へ移動ボタン
	public UIButton m_RebirthBtn;		//!<生まれ変わり画面へ移動ボタン
	protected	StatusNS.CNetActplayTopRequest	m_NetActplayTopRequest
		= new StatusNS.CNetActplayTopRequest();

	protected	StatusNS.CNetActplayJobChangeMenuRequest	m_NetActplayJobChangeMenuRequest
		= new StatusNS.CNetActplayJobChangeMenuRequest();

	// 職業とJob Typeのマッピング
	private static readonly Dictionary<int, ACT_PL_JOB> m_JobToPlJob =
		new Dictionary<int, ACT_PL_JOB>()
		{
			{1, ACT_PL_JOB.WARRI_01},
			{2, ACT_PL_JOB.HEAVW_01},
			{4, ACT_PL_JOB.HEALR_01},
			{3, ACT_PL_JOB.MAGIC_01},
			{5, ACT_PL_JOB.NINJA_01},
		};
	private IEnumerator CoStart() {
		//バックキーで戻るデリゲート登録
		QuitManager.RegisterBackDelegate( TapStageSelect );
			
		// サーバから情報を取ってくる
		FadeManager.SetBlack();
		if(m_NetAccess){
			yield return StartCoroutine(m_NetAccess.Access(m_NetActplayTopRequest));
		}
		if( m_NetActplayTopRequest.IsError() ) {
			CNetworkPrefetch.instance.Prefetch("City");
			StartCoroutine( WaitFadeOut("City") );
			yield break;
		}

		// ジョブ変更画面の情報を取ってくる
		if(m_NetAccess){
			// Runs only after the top request succeeded; TapRebirth later reads its job list.
			yield return StartCoroutine(m_NetAccess.Access(m_NetActplayJobChangeMenuRequest));
		}
		if( m_NetActplayJobChangeMenuRequest.IsError() ) {
			CNetworkPrefetch.instance.Prefetch("City");
			StartCoroutine( WaitFadeOut("City") );
			yield break;
		}

		// Input stays locked while the windows are filled and through the fade-in, and is unlocked
		// only after the 0.2 second wait.
		if( m_uiManager ) {
			m_uiManager.LockInput();
		}
		InitItems();
		var user_data = m_NetActplayTopRequest.ResponseData.data.user_data;
		ActUIGlobal.GetInstance().SvrJobNo =  user_data.job;
		ActUIGlobal.GetInstance().Level = user_data.level;
		ActUIGlobal.GetInstance().Exp = (int)user_data.exp;
		ActUIGlobal.GetInstance().MaxExp = (int)user_data.next_exp;

		FadeManager.BlackIn( 0.2f );
		yield return new WaitForSeconds( 0.2f );

		if( m_uiManager ) {
			m_uiManager.UnlockInput();
		}
	}

	private void InitItems() {
		if(m_StatusUserStatusWindowScript != null)
		{
			m_StatusUserStatusWindowScript.SetData(m_NetActplayTopRequest.ResponseData.data.user_data);
		}

		if( m_ItemSetScript )
		{
			m_ItemSetScript.Set(m_NetActplayTopRequest.ResponseData.data);
			// After clearing, the scroll list holds only the user status window.
			m_ScrollList.ClearList( false );
			m_ScrollList.AddItem( m_StatusUserStatusWindowScript.gameObject );
		}
	}

	void Start() {
		if( m_UICamera != null ) {
			m_UICamera.orthographicSize = AppGlobal.GetStandardOrthographicSize();
		}

		ActUIUtil.SetSESelect( m_MainMenuBtn );
		ActUIUtil.SetSESelect( m_DungeonBtn );
		ActUIUtil.SetSESelect( m_StrengthBtn );
		ActUIUtil.SetSESelect( m_WarehouseBtn );
		ActUIUtil.SetSESelect( m_SkillsetBtn );
		ActUIUtil.SetSESelect( m_RebirthBtn );
		
		// 生まれ変わりボタンの表示を停止
		if( !AppGlobal.bRebirthBtnEnable ) {
			m_RebirthBtn.gameObject.SetActive( false );				
		}
		
		BGMManager.Play(BGMManager.RequestID.BGM_100);
		// Start returns at once; the network work continues in the coroutine.
		StartCoroutine( CoStart() );
	}

	private void TapMenu()
	{
		// While m_OuterUI is non-null, further taps return at once.
		if( m_OuterUI != null ) {
			return;
		}
		UICommon commonUI = GetComponent<UICommon>();
		if( commonUI ) {
			commonUI.SendMessage("PushOtherButton");
		}

		m_OuterUI = FindObjectOfType(typeof(GenericWindow)) as GameObject;
		if( m_OuterUI == null ) {
			return;
		}
	}
	
	// 街へ戻る
	private void TapCity()
	{
		// Input is locked only when a UICommon component is present to handle the city button.
		UICommon commonUI = GetComponent<UICommon>();
		if( commonUI ) {
			if( m_uiManager ) {
				m_uiManager.LockInput();
			}
			commonUI.SendMessage("PushCityButton");
		}
	}

	// [STAGE SELECT]
	void TapStageSelect() {
		// Also the back-key handler registered in CoStart.
		ActUIGlobal.GetInstance().eUIMode = ActUIGlobal.EUIMode.DungeonSelect;
		IndicatorView.Start();
		
		StartCoroutine( WaitFadeOut( "DungeonSelect" ) );
	}
	
	void TapEquipStrength() {
		StartCoroutine( WaitFadeOut("StatusEquipStrength") );
	}
	
	private void TapWarehouse() {
		StartCoroutine( WaitFadeOut("StatusWarehouse") );
	}

	private void TapRebirth() {
		
		// 生まれ変わりフラグを立てる
		AppGlobal.bRebirth = true;
		
		// 現在のJobのデータをGlobalに設定
		var user_data = m_NetActplayTopRequest.ResponseData.data.user_data;
		// m_SelectJob always takes the server job number; m_SelectActJob is changed only for
		// numbers the map knows and otherwise keeps its previous value.
		AppGlobal.m_SelectJob = user_data.job;
		if (m_JobToPlJob.ContainsKey(user_data.job))
		{
			AppGlobal.m_SelectActJob = m_JobToPlJob[user_data.job];
		}

		// ジョブ情報に各Job Typeのレベルを設定
		foreach (var job_data in m_NetActplayJobChangeMenuRequest.ResponseData.data.jobs){
			// Each job id is looked up with the indexer, so an id missing from the map throws
			// KeyNotFoundException.
			var type = m_JobToPlJob[job_data.id];
			AppGlobal.m_PlJobLevel[type] = job_data.level;

		}

		StartCoroutine( WaitFadeOut("JobSelect") );
	}
	
	private void TapCommentCustom() {
	}
	
	private void TapSkillSet() {
		StartCoroutine( WaitFadeOut("StatusSkillItemSet") );
	}
	
	private IEnumerator WaitFadeOut( string next_scene ) {
		// Unregistering first means the back key can no longer start TapStageSelect while this
		// fade runs.
		QuitManager.UnregisterBackDelegate(TapStageSelect);	//バックキーで戻る登録解除
		
		if( m_uiManager ) {
			m_uiManager.LockInput();
		}
		FadeManager.BlackOut( 0.2f );		
		// The wait matches the 0.2 second fade, so the scene loads once the screen is black.
		yield return new WaitForSeconds( 0.2f );
		SceneTransitionScript.LoadLevel( next_scene );
	}
	
	private void TapItemEquip()
	{
		StartCoroutine( WaitFadeOut("StatusItemEquip") );
	}
}
