/*
 * Same state machine as NotificationSetup, but held in a persistent object. Create adds it under
 * the global script object, Awake keeps it across scene loads, and goNext logs and destroys it
 * instead of changing scene. Start sets NEXT, so unless the state changes first it is destroyed on
 * its first Update; the push-notification callback also sets NEXT whatever the reply.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 通知設定シーン制御.
/// </summary>
public class NotificationSetupiOS : MonoBehaviour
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
	/// <summary>
	/// 生成.
	/// </summary>
	public static void Create()
	{
		GameObject global_parent = GlobalLoader.GetGlobalScript();
		// Nothing is created when there is no global script object.
		if(global_parent != null)
		{
			GameObject go = new GameObject("NotificationSetupiOS");
			// Parented to the global object so it lives alongside the other global scripts.
			go.transform.parent = global_parent.transform;
			go.AddComponent<NotificationSetupiOS>();
		}
	}

	/** 生成時. */
	void Awake()
	{
		// このゲーム オブジェクトを破棄しない
		DontDestroyOnLoad(transform.gameObject);
	}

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
		BundleInfo.Log("NotificationSetupiOS:Destroy");
		// Ends the persistence granted in Awake.
		Destroy(this.gameObject);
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
			// Reads the result code from the parsed reply into res; an exception's message becomes
			// the error below.
			ServerUtility.CheckResultCode( parameters, res );
		}
		catch (Exception e)
		{
			if ( e != null )
			{
				res.error = e.Message;
			}
			else
			{
				res.error = null;
			}
		}
		
		// Leads to destruction on the next Update regardless of outcome.
		m_state = State.NEXT;
		
		return res;
	}
}
