/*
 * Shows the ballista state and countdown. Open either fetches the state through the shared request
 * with a start flag of 0 or shows the window at once. Show sets the attack button from the app's
 * m_Status. Update rewrites the texts every frame from the last response, but only StatusCheck
 * changes m_Status, so the state does not switch here when a countdown reaches zero.
 */
using System.Collections;
using UnityEngine;
using System;

[AddComponentMenu("")]
public class BallistaSettingWindowScript : MonoBehaviour 
{
	public  UIButton		m_AttackButton;	//押せる状態 押せない状態の設定に必要
	private UIManager m_uiManager = null;
	public BallistaApplicationScript m_BallistaApp;
	public BallistaNetAccessScript		m_NetAccess;

	protected GameObject m_OuterUI = null;
	/// <summary>
	/// Captured in Start; hiding moves the window to z -100 and showing restores this position.
	/// </summary>
	Vector3 m_DefPosition;

	public SpriteText m_textInfo;
	public SpriteText m_textTime;
	public Int64      m_timeCountDown;

	//---------------------------

	public IEnumerator CoNetStart()
	{
		if (m_uiManager)
		{
			m_uiManager.LockInput();
		}
		
		m_BallistaApp.m_NetBallistaRequest.Init(m_BallistaApp.m_field_id, m_BallistaApp.m_tx, m_BallistaApp.m_ty, 0);	//スコール状態
		yield return StartCoroutine(m_NetAccess.Access(m_BallistaApp.m_NetBallistaRequest, new Ballista.CInputBlock_UIManager(m_uiManager)));
		
		// On failure the whole ballista UI is closed, not just this window.
		if (m_BallistaApp.m_NetBallistaRequest.IsError())
		{
			if (m_uiManager)
			{
				m_uiManager.UnlockInput();
			}
			m_BallistaApp.TapClose();
			yield break;
		}
		
		m_BallistaApp.StatusCheck( m_BallistaApp.m_NetBallistaRequest.ResponseData.data );
		if(m_uiManager)
		{
			m_uiManager.UnlockInput();
		}
		Show(true);
	}

	
	void Restart()
	{
		// Fetches the state again and then shows the window.
		StartCoroutine(CoNetStart());
	}
	
	// Use this for initialization
	void Start () 
	{
		m_DefPosition = gameObject.transform.localPosition;
		
		// プレハブでの初期設定時、沈黙状態にする。。
		Show(false);
	}
	
	void Show(bool isShow)
	{
		if( isShow == true )
		{		
			// スコールボタン表示色の設定
			if( m_BallistaApp.m_Status == BallistaApplicationScript.STATUS.ATTACK_OK ) m_AttackButton.SetControlState( UIButton.CONTROL_STATE.NORMAL);
			else m_AttackButton.SetControlState( UIButton.CONTROL_STATE.DISABLED);
			gameObject.transform.localPosition = m_DefPosition;
		}
		else
		{
			gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y, -100);
		}
	}
	void Update()
	{
		switch( m_BallistaApp.m_Status ){
		case BallistaApplicationScript.STATUS.ATTACK_OK:
			m_textInfo.Text = string.Empty;
			m_textTime.Text = string.Empty;
			break;
		case BallistaApplicationScript.STATUS.ATTACK_IN:
			m_textInfo.Text = MLTable.GetString(1287);
			m_timeCountDown = m_BallistaApp.m_NetBallistaRequest.ResponseData.data.attack_end_tm;
			Int64 nnn = ServerWebAccessMain.GetSecondsRemaining( m_timeCountDown );	//本来は秒単位で返る
			
			if( m_textTime ) m_textTime.Text = ServerWebAccessMain.GetStringFromSecondToDay( nnn );	//秒文字列をDay Hour Minutes Secondsにして返す
			break;
		case BallistaApplicationScript.STATUS.RECOVERY:
			m_textInfo.Text = MLTable.GetString(1284);
			m_timeCountDown = m_BallistaApp.m_NetBallistaRequest.ResponseData.data.recover_tm;
			nnn = ServerWebAccessMain.GetSecondsRemaining( m_timeCountDown );	//本来は秒単位で返る

			if( m_textTime ) m_textTime.Text = ServerWebAccessMain.GetStringFromSecondToDay( nnn );	//秒文字列をDay Hour Minutes Secondsにして返す
			break;
		}
	}
	
	//----------------------
	
	/// 開く
	public void Open(bool isNetAccess=true)
	{
		// Looked up on each open, so CoNetStart locks whatever UIManager exists at that moment.
		m_uiManager = (UIManager)UIManager.FindObjectOfType( typeof(UIManager) );

		// Without the app reference there is nothing to query, so the window shows with the
		// current status.
		if (isNetAccess && m_BallistaApp != null)
		{
			StartCoroutine(CoNetStart());
		}
		else
		{
			Show(true);
		}
	}
	
	//閉じる
	public void Close()
	{
		Show(false);
	}

}
