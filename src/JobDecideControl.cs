/*
 * Shows the chosen job on the confirmation screen and sends the job decision when the player
 * accepts. Start looks up the job name from AppGlobal.m_select_act_job and inserts it into a
 * message at the [job] placeholder. m_state gates the buttons: only in WAIT does OK send the
 * request or NG return to JobSelect. Delegate_JOB_DECISION either fades to OpeningPack or sets
 * ERROR, after which Update goes to title once the error dialog reports OK.
 */
using UnityEngine;
using System.Collections;

public class JobDecideControl : MonoBehaviour 
{	
	public SpriteText		m_msg_obj;
	private	JOB_DECIDE_STATE	m_state;
	protected StSeqResponse_JOB_DECISION	m_StSeqResp_JOB_DECISION;

	public SystemText_ActiveScript		m_SystemText;		// newnumber 応援メッセージ
	
	private string m_job_name;

	/// <summary>
	/// Start
	/// </summary>
	public void Start() 
	{
		// インジケーターストップ.
		IndicatorView.Stop();

		FadeManager.BlackIn();
		
		m_state = JOB_DECIDE_STATE.WAIT;

		switch(AppGlobal.m_select_act_job)
		{
			case ACT_PL_JOB.WARRI_01:
				m_job_name = MLTable.GetString(2764);
			break;
			case ACT_PL_JOB.HEALR_01:
				m_job_name = MLTable.GetString(2245);
			break;
			case ACT_PL_JOB.MAGIC_01:
				m_job_name = MLTable.GetString(2244);
			break;
			case ACT_PL_JOB.NINJA_01:
				m_job_name = MLTable.GetString(2246);
			break;
			case ACT_PL_JOB.HEAVW_01:
				m_job_name = MLTable.GetString(2243);
			break;
			// Any job value not listed falls back to this default name.
			default:
				m_job_name = MLTable.GetString(2242);
			break;
		}
		
		string tmpText = MLTable.GetString(1764);
		
		// Replace swaps every occurrence of [job] in the message for the job name.
		tmpText = tmpText.Replace("[job]", m_job_name);
		
		m_SystemText.m_Text = tmpText;
		m_SystemText.DrawText();
		// BGM再生.
		BGMManager.Play( BGMManager.RequestID.BGM_010 );
	}
	
	/// <summary>
	/// Update
	/// </summary>
	public void Update() 
	{
		switch( m_state )
		{
		case JOB_DECIDE_STATE.WAIT:
			break;
			
		case JOB_DECIDE_STATE.JOB_DECISION_WAIT:
			break;
			
		case JOB_DECIDE_STATE.ERROR:
	
			// Moving to JOB_DECISION_WAIT right after starting the fade keeps this branch from
			// starting it again on the next frame.
			if(ErrorDialog.GetLastStatus() == ErrorDialog.EndStatus.OK)
			{
				StartCoroutine(WaitFadeOut( "title" ));
				m_state = JOB_DECIDE_STATE.JOB_DECISION_WAIT;
			}
			break;
		}
	}

	/// <summary>
	/// 職業OKボタン
	/// </summary>
	public void TapJobOKButton() 
	{		
		// Only WAIT accepts the tap; the state then becomes JOB_DECISION_WAIT, so a second tap
		// sends no duplicate request.
		if( m_state == JOB_DECIDE_STATE.WAIT )
		{
			// インジケータ表示
			IndicatorView.Start();

			// サーバー通信の起動
			ServerWebAccessMain.Wakeup();

			//リクエスト
			ServerWebRequest req = StartSequenceReq.callDelegate_JOB_DECISION( 
			   true, Delegate_JOB_DECISION, StartSequenceReq.errDelegate );
			
			// リクエストを投げる
			ServerWebAccessMain.Request( req );

			// エラー待ちに移行
			m_state = JOB_DECIDE_STATE.JOB_DECISION_WAIT;

		}
	}

	/// <summary>
	/// 職業NGボタン
	/// </summary>
	public void TapJobNGButton() 
	{		
		if( m_state == JOB_DECIDE_STATE.WAIT )
		{
			//パンフレットやり直し
			AppGlobal.m_tutorial_end = true;
			StartCoroutine(WaitFadeOut( "JobSelect" ));
		}
	}

	/// <summary>
	/// WaitFadeOut.
	/// </summary>
	/// <returns>The fade out.</returns>
	/// <param name="next_scene">Next_scene.</param>
	private IEnumerator WaitFadeOut( string next_scene )
	{
		FadeManager.BlackOut(0.2f);
		yield return new WaitForSeconds( 0.2f );
		
		//次のシーン
		SceneManager.LoadLevel( next_scene );
	}

	
	/// <summary>
	/// ジョブ変更のレスポンスコールバック
	/// </summary>
	/// <param name="req">Req.</param>
	private CIResponse Delegate_JOB_DECISION( ServerWebRequest req )
	{
		m_StSeqResp_JOB_DECISION = new StSeqResponse_JOB_DECISION();
		
		StartSequenceReq.Parse_JOB_DECISION( req.stReturn, m_StSeqResp_JOB_DECISION );
		
		// A nonzero res_code switches to ERROR for Update to handle; zero fades to OpeningPack.
		if(m_StSeqResp_JOB_DECISION.res_code != 0)
		{
			m_state = JOB_DECIDE_STATE.ERROR;
		}
		else
		{
			//オープニングへ
			StartCoroutine(WaitFadeOut( "OpeningPack" ));
		}
		
		// インジケーターストップ.
		IndicatorView.Stop();
		
		return m_StSeqResp_JOB_DECISION;
	}

}
