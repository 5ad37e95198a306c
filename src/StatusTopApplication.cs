/*
 * Status top menu. At start it plays BGM, shows the rebirth button according to
 * AppGlobal.bRebirthBtnEnable and requests ActplayTop.do. Offline, it passes an empty dictionary
 * to its own GetServerMessage, which does nothing in this class. The Tap methods each leave for
 * another scene. TapRebirth also records the current job in AppGlobal, converted through
 * dicConvertJobID.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu("Scripts/Status/Top/Application")]
public class StatusTopApplication : CommonMenuBase
{
	// メンバ
	protected SIM_UserData dataPlayer = new SIM_UserData();// プレイヤー情報
	public UIButton buttonRebirth;
	public static Dictionary<int, ACT_PL_JOB> dicConvertJobID;
	
	static StatusTopApplication() {
		// Maps server job numbers 1 to 5 to act jobs. Note that 3 maps to MAGIC_01 and 4 to
		// HEALR_01.
		dicConvertJobID = new Dictionary<int, ACT_PL_JOB>() {
			{	1, ACT_PL_JOB.WARRI_01	},
			{	2, ACT_PL_JOB.HEAVW_01	},
			{	4, ACT_PL_JOB.HEALR_01	},
			{	3, ACT_PL_JOB.MAGIC_01	},
			{	5, ACT_PL_JOB.NINJA_01	},
		};
	}
	
	// 送信用Jsonの作成(サーバーへ送信しないが開発用メニューでJsonを参照する所があるので作成する)
	protected void DummyCreateJSON_ActplayRaidKeyUse( ref Dictionary<string, object> _dummy_json )
	{
	}
	
	// サーバーからメッセージ受信に1対1で対応した操作
	public override void SetServerMessage( string _request_url, WWWForm _request_form, int _supplement_flag ){}
	public override void GetServerMessage( string _request_url, Dictionary<string, object> _json_dictionary ){}
	public override void GetServerMessageError( string _request_url, int _error_code ){}
	
	public override void OnDestoryCommonMenuBase( string _next_scene_name ) {
	}
	public override void ExitFatalError( bool _is_fatal_error_application ){}
	
	// 開始時のコルーチン
	public override IEnumerator CoStart()
	{
		BGMManager.Play( BGMManager.RequestID.BGM_100 );
		
		// 転職ボタン切り替え
		buttonRebirth.gameObject.SetActive( AppGlobal.bRebirthBtnEnable );
		
		if( IsValidNetwork() ) {
			this.SendServerMessage( "ActplayTop.do", ServerConst.RESPONSE_TYPE.SimActplayTop, 0 );
		} else {
			//------------------------------------------
			// ネット接続でないので決まったJsonを解析させる
			//------------------------------------------
			Dictionary<string, object> dic_dummy = new Dictionary<string, object>();
			// No reply is simulated here, because this class's GetServerMessage is empty.
			GetServerMessage( "ActplayTop.do", dic_dummy );
		}
		
		isStarted = true;
		
		yield return null;
	}
	
	private IEnumerator CoLoadJobChangeData()
	{
		yield return null;
	}
	
	// イベント
	private void TapDungeonSelect()
	{
		StartCoroutine( CoExitScene( "DungeonSelect", false ) );
	}
	private void TapEquipStrength()
	{
		StartCoroutine( CoExitScene( "StatusEquipStrength", false ) );
	}
	private void TapWarehouse()
	{
		StartCoroutine( CoExitScene( "StatusWarehouse", false ) );
	}
	private void TapSkillSet()
	{
		StartCoroutine( CoExitScene( "StatusSkillItemSet", false ) );
	}
	private void TapRebirth()
	{
		// Sets the rebirth flags and the selected job before switching to JobSelect.
		AppGlobal.bRebirth = true;
		AppGlobal.m_SelectJob = dataPlayer.job;
		// A job number outside 1 to 5 has no entry, and the indexer throws KeyNotFoundException.
		AppGlobal.m_SelectActJob = dicConvertJobID[dataPlayer.job];
		StartCoroutine( CoExitScene( "JobSelect", false ) );
	}
	public void TapItemEquip()
	{
		StartCoroutine( CoExitScene( "StatusItemEquip", false ) );
	}
}
