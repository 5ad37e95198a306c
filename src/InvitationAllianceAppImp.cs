/*
 * Runs the alliance invitation flow. SetData stores the recommended alliances and starts a
 * coroutine that first asks for confirmation. On OK, it opens the invitation window listing them
 * and waits until that window reports done. The host object destroys itself when the flow ends,
 * whether it was confirmed, declined, or the list prefab failed to load.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


[AddComponentMenu("")]
public class InvitationAllianceAppImp : InvitationAllianceApp {	
	static string PrefabPath = "SIM/City/Prefabs/";

	protected SIM_InvitationAlliance[] m_InvitationAlliances;
	public InvitationAllianceAppImp(){}

	public override void SetData(SIM_InvitationAlliance[] recommend_alliance)
	{
		m_InvitationAlliances = recommend_alliance;
		
		StartCoroutine(MainFlowMng());
	}
	private IEnumerator MainFlowMng()
	{
		yield return StartCoroutine(MainFlow());
		Destroy(this.gameObject);
	}
	private IEnumerator MainFlow()
	{
		//最初のあいさつ
		string message = MLTable.GetString((ushort)381);
		PoleGenericWindowScript window = CallConfirmWindow( message );
		while( window.Status == PoleGenericWindowScript.STATUS.NONE ) yield return null;

		// The status is read before the dialog is destroyed, and any result other than OK ends the
		// flow without showing the list.
		PoleGenericWindowScript.STATUS ret = window.Status;
		GameObject.Destroy(window.gameObject);

		if( ret != PoleGenericWindowScript.STATUS.OK ) yield break;


		GameObject gameObj = GameObject.Instantiate( ResourceManager.Load(PrefabPath + "InvitationAllianceWindow") ) as GameObject;
		
		if (gameObj == null) yield break;
		
		SceneManager.AppendSceneRoot(gameObj);
		InvitationAllianceWindow window2 = gameObj.GetComponent<InvitationAllianceWindow>();
		//　ウインドウにデータを入れる
		window2.SetData(m_InvitationAlliances);
		while( window2.Status == InvitationAllianceWindow.STATUS.NONE ) yield return null;
		// Reached only after the window's Status leaves NONE, which happens through its close
		// button or the back key.
		GameObject.Destroy(window2.gameObject);
	}
	//確認ダイアログを呼び出す
	public PoleGenericWindowScript CallConfirmWindow( string message )
	{
		// Loads the confirm prefab, registers it as a scene root and writes the message into its
		// GenericWindow. Returns null if the prefab or the GenericWindow is missing.
		GameObject uiObject_ = GameObject.Instantiate( ResourceManager.Load(PrefabPath + "ConfirmWindow") ) as GameObject;		
		if (uiObject_ == null) return null;
		SceneManager.AppendSceneRoot(uiObject_);
		
		//テキストを選択
		GenericWindow window = uiObject_.GetComponentInChildren( typeof(GenericWindow) ) as GenericWindow;
		if (window == null) return null;
		window.m_Text = message;//設定

		return uiObject_.GetComponent<PoleGenericWindowScript>();
	}

}
