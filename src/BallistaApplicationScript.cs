/*
 * Drives the ballista window. OpenWindow records the field and tile and opens the setting window,
 * which fetches the current state; StatusCheck then turns that response into one of three states
 * that gate TapIntercept. Confirming sends a start request through the shared access component,
 * using the same request object, and reopens the setting window without a second fetch. Back-key
 * handling is stacked: Awake pushes a layer for TapClose, the confirm window pushes another, and
 * TapClose pops both before destroying the object.
 */
using System.Collections;
using UnityEngine;
using System;
using Ballista;

[AddComponentMenu("")]
public class BallistaApplicationScript : MonoBehaviour 
{

	public enum STATUS
	{
		ATTACK_OK,		///< [攻撃移行が可能です]
		ATTACK_IN,		///< [スコール準備中です]
		RECOVERY,		///< [回収中です]
	};

	/// <summary>
	/// The setting window reads this every frame to choose its texts and sets its attack button
	/// from it when shown.
	/// </summary>
	public STATUS m_Status = STATUS.ATTACK_OK;
    
	//汎用ボタン・ウィンドウ制御 
    UIManager m_uiManager = null;
    protected GameObject m_OuterUI = null;

    public BallistaSettingWindowScript	m_SettingWindow;
    public BallistaConfirmWindowScript	m_ConfirmWindow;
	
    public int m_field_id;
    public int m_tx;
    public int m_ty;

	public BallistaNS.CNetBallistaRequest	m_NetBallistaRequest = new BallistaNS.CNetBallistaRequest();
	public BallistaNetAccessScript	        m_NetAccess;
    protected System.Action m_DlgtBackKey = null;

	/// <summary>
	/// Static, so it refers to the last opened instance across all objects; OpenWindow destroys the
	/// earlier one and TapClose clears the reference.
	/// </summary>
	static GameObject m_oldMyObj = null;

    public IEnumerator CoNetBallistaStart()
    {
        if (m_uiManager)
        {
            m_uiManager.LockInput();
        }

		// Passes 1 as the last argument, while the setting window's state query passes 0.
		m_NetBallistaRequest.Init(m_field_id, m_tx, m_ty, 1);    //起動要求
        yield return StartCoroutine(m_NetAccess.Access(m_NetBallistaRequest, new CInputBlock_UIManager(m_uiManager)));
        
		// The LockInput call above is separate from the lock Access takes and releases, so each
		// exit path undoes it; on failure the whole ballista UI closes.
		if (m_NetBallistaRequest.IsError())	
		{
            if (m_uiManager)
            {
                m_uiManager.UnlockInput();
            }
            TapClose();
            yield break;
        }
        if (m_uiManager)
        {
            m_uiManager.UnlockInput();
        }
		StatusCheck(m_NetBallistaRequest.ResponseData.data);
        if (m_ConfirmWindow)
        {
            m_ConfirmWindow.Close();
            UnregisterBackKeyDlgt();
        }
        if (m_SettingWindow)
        {
			// Opening with false shows the data this start response has just stored, without
			// asking the server again.
			m_SettingWindow.Open(false);	//状態にかかわらず開く
        }
    }

    /// スコール状態チェック
    public void StatusCheck( SIM_Ballista data )
    {
		m_Status = STATUS.ATTACK_OK;
		// A running attack wins. Otherwise RECOVERY holds while the current time is before
		// recover_tm (100 < 160 gives RECOVERY), and ATTACK_OK once the time has reached it.
		if( data.is_exec ){				// 起動中
			m_Status = STATUS.ATTACK_IN;
		}
		else if( ServerWebAccessMain.CurrentTime < data.recover_tm ) {	// 回収中
			m_Status = STATUS.RECOVERY;
		}
    }

    /// バックキー押下デリゲート
    private void RegisterBackKeyDlgt(System.Action dlgt)
    {
        if (dlgt == null)
            return;

        // Removes any earlier delegate first, so this object keeps at most one extra back-key
        // layer pushed.
        UnregisterBackKeyDlgt();

        m_DlgtBackKey = dlgt;
        QuitManager.PushBackDelegate();
        QuitManager.RegisterBackDelegate(m_DlgtBackKey);
    }
    protected void UnregisterBackKeyDlgt()
    {
        if (m_DlgtBackKey == null)
            return;

        QuitManager.UnregisterBackDelegate(m_DlgtBackKey);
        QuitManager.PopBackDelegate();
        m_DlgtBackKey = null;
    }

	void Awake ()
	{
		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate(this.TapClose);
	}
	
	void Restart()
	{
	}

	// Use this for initialization
	void Start () 
	{
		City.SetExternalTransferMode();
		m_uiManager = (UIManager)UIManager.FindObjectOfType( typeof(UIManager) );
	}
	
	/// ﾕｰｼﾞｭがｽｺｰﾙﾀｯﾌﾟ 確認ボタンを開く
	public void OpenWindow(CityFacility.Data item)
	{
		if (m_oldMyObj)
		{
			GameObject.Destroy(m_oldMyObj);
		}

		m_oldMyObj = this.gameObject;
		
		m_field_id = AppGlobal.fieldID;
		// A null item leaves the tile coordinates the fields already hold.
		if (item != null)
		{
			m_tx = (int)item.m_Position[0];
			m_ty = (int)item.m_Position[1];
		}

		m_SettingWindow.Open(true);		//通信あり 

		// バックボタン処理 今回はしない
	}
	
    /// ﾕｰｼﾞｭがｽｺｰﾙｳｨﾝﾄﾞーを閉じる
	public void CloseWindow()
	{
		TapClose();
	}

	/// シーン遷移前の画面のフェードアウト
	private IEnumerator WaitFadeOut( string next_scene ){

		// Starts prefetching the next scene, locks input, then blacks out over 0.2 seconds and
		// waits the same time before loading.
		CNetworkPrefetch.instance.Prefetch( next_scene );

		if( m_uiManager ){
			m_uiManager.LockInput();
		}		
		FadeManager.BlackOut(0.2f); //0.2秒で画面が消える
		
		//次のシーンへ切り替わるまでの待ち時間
		yield return new WaitForSeconds(0.2f);
		SceneTransitionScript.LoadLevel(next_scene);
		
	}

    /// スコール開始
    public void TapIntercept()
    {
		// Only ATTACK_OK goes on to the confirm window.
		if (m_Status != STATUS.ATTACK_OK) return;
		
		if (m_SettingWindow)
        {
            m_SettingWindow.Close();
        }
        if (m_ConfirmWindow)
        {
            RegisterBackKeyDlgt(TapConfirmClose);
            m_ConfirmWindow.Open();
        }
    }

    /// 確認ボタン内のスコールボタン
    public void TapConfirmOk()
    {
		StartCoroutine(CoNetBallistaStart());
    }
    void TapConfirmCancel()
    {
        if (m_ConfirmWindow)
        {
            m_ConfirmWindow.Close();
            UnregisterBackKeyDlgt();
        }
        if (m_SettingWindow)
        {
			m_SettingWindow.Open(false);	//状態にかかわらず開く 再更新はだめ
        }
    }
    ///
    public void TapConfirmClose()
    {
        if (m_ConfirmWindow)
        {
            m_ConfirmWindow.Close();
            UnregisterBackKeyDlgt();
        }
        if (m_SettingWindow)
        {
			m_SettingWindow.Open(false);	//状態にかかわらず開く 再更新はだめ
        }
    }

    ///
    public void TapClose()
    {
		// Pops the confirm layer before the one pushed in Awake, so the back-key stack unwinds in
		// the order it was built.
		UnregisterBackKeyDlgt();
		QuitManager.UnregisterBackDelegate(this.TapClose);
		QuitManager.PopBackDelegate();

        // Undoes the City mode set in Start.
        City.SetNormalMode();
        Destroy(gameObject);
		m_oldMyObj = null;
    }
}
