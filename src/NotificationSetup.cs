/*
 * Scene controller run as a state machine in Update. Start puts it straight into NEXT, so the
 * first Update calls goNext, which switches to the Ending scene when an epilogue is pending and
 * otherwise prefetches and loads City. REGIST_WAIT also calls goNext, INIT and UPLOAD_WAIT wait,
 * and the push-notification response callback parses the reply and sets NEXT.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 通知設定シーン制御.
/// </summary>
public class NotificationSetup : MonoBehaviour
{
	//----------------------------------------------------------------
	// define.
	//----------------------------------------------------------------
	/// <summary>
	/// ステートの定義.
	/// </summary>
	protected enum State
	{
		INIT = 0,				// 初期化.
		REGIST_WAIT,			// 登録処理準備完了を待っている
		UPLOAD_WAIT,			// プッシュ通知の設定アップロード待ち
		
		NEXT,					// 次のシーンに進む.
		
		MAX,
	}
	
	//----------------------------------------------------------------
	// member.
	//----------------------------------------------------------------
	protected State			m_state;
	protected float			m_timeout;
	
	//----------------------------------------------------------------
	// methods.
	//----------------------------------------------------------------
	/** 生成時. */
	void Start()
	{
		m_state = State.NEXT;
	}
	
	// Update is called once per frame
	void Update()
	{
		switch( m_state ){
		case State.INIT:
		default:
			// 特に何もしない.
			break;
		case State.REGIST_WAIT:
			// 端末へのプッシュ通知登録完了待ち
			goNext();
			break;
		case State.UPLOAD_WAIT:
			// プッシュ通知設定更新完了待ち
			break;
		case State.NEXT:
			// 次のシーンに進む.
			goNext();
			break;
		}
	}
	
	/// <summary>
	/// 次へ進む.
	/// </summary>
	protected void goNext()
	{
		IndicatorView.Stop();

		// Any nonzero flag plays the epilogue; the flag is reset to 0, the origin set to LOGIN,
		// and season and world set to -1 before the Ending scene loads.
		if(0 != AppGlobal.IsEpiloguePlay)
		{
			AppGlobal.EpilogueSeqOrigin = AppGlobal.EPILOGUE_SEQ_ORIGIN.LOGIN;
			AppGlobal.EpilogueSeasonId = -1;
			AppGlobal.EpilogueWorldId = -1;

			AppGlobal.IsEpiloguePlay = 0;
			SceneManager.LoadLevel("Ending");
		}
		else
		{
			// Prefetches City data before the City scene loads.
			CNetworkPrefetch.instance.Prefetch("City");
			SceneManager.LoadLevel("City");
		}
	}
	
	/// <summary>
	/// プッシュ通知設定送信コールバック.
	/// </summary>
	protected CIResponse pushNotificationUpdate_dlgt( ServerWebRequest req )
	{
		PushNotificationUpdate.Response res = new PushNotificationUpdate.Response();
		try
		{
			ServerSimpleJSON SimpleJSON = new ServerSimpleJSON( req.stReturn, true );
			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters = SimpleJSON.parse();
			// Reads the result code from the parsed reply into res.
			ServerUtility.CheckResultCode( parameters, res );
		}
		catch (Exception e)
		{
			// Any exception's message becomes the response error.
			if ( e != null )
			{
				res.error = e.Message;
			}
			else
			{
				res.error = null;
			}
		}
		
		// Moves on to the next scene whether the reply succeeded or not.
		m_state = State.NEXT;
		
		return res;
	}
}
