/*
 * Builds a framed window with a close button, lists one row per recommended alliance and lets the
 * player send a join request with a comment. Status stays NONE until the close button, the back
 * key or a finished join request sets it to DONE. The caller polls Status to know when to destroy
 * the window. Awake registers TapClose as the back handler and OnDestroy removes it, so the two
 * must stay paired.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using ServerDataDefine;
using AllianceNS;

[AddComponentMenu("")]
public class RecommendAllianceWindow : MonoBehaviour
{
	public enum STATUS
	{
		NONE,
		DONE
	};

	protected STATUS m_Status;
	public STATUS Status { get { return m_Status; } }

	public GameObject m_prefabGenericWindow;
	public UIScrollList m_ScrollList;
	public GameObject m_ItemTemplate;

	public SystemText_ActiveManagerScript m_NameRT;
	public SystemText_ActiveManagerScript m_DescRT;

	protected SIM_RecommendAlliance[] m_RecommendAlliances;

	public ShopNetAccessScript m_NetAccess;
	protected CNetJoinReqRequest m_NetJoinRequest = new CNetJoinReqRequest();

	/// <summary>
	/// Routes a UIButton to a method of this component by name, and does nothing if the object or
	/// its button is missing.
	/// </summary>
	private void SetInvokeMethod(GameObject obj, string method)
	{
		if( null==obj ) {
			return;
		}
		
		UIButton button;
		button = obj.GetComponent<UIButton>();
		if( null==button ) {
			return;
		}
		button.scriptWithMethodToInvoke = this;
		button.methodToInvoke = method;
	}

	private void Awake()
	{
		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate( TapClose );

		m_Status = STATUS.NONE;

		GameObject gameObj;
		gameObj = Instantiate( m_prefabGenericWindow ) as GameObject;
		if( null==gameObj ) {
			return;
		}

		gameObj.transform.parent = transform;
		gameObj.transform.localPosition = Vector3.zero;

		GenericWindow window = gameObj.GetComponent<GenericWindow>();
		if( window )
		{
			// Fixed 800 by 540 frame with a background plate and no standard buttons, closed only
			// through the close button routed to TapClose.
			window.m_WindowSize = new Vector2( 800.0f, 540.0f );
			window.m_IsBgPlate = true;
			window.m_ButtonType = GenericWindow.WINDOW_BUTTON_TYPE.WBT_NONE;
			window.m_IsCloseButton = true;
			window.m_Text = string.Empty;
			SetInvokeMethod( window.m_CloseButtonObject, "TapClose" );
		}
	}

	private void OnDestroy()
	{
		QuitManager.UnregisterBackDelegate( TapClose );
		QuitManager.PopBackDelegate();
	}

	private void TapClose()
	{
		m_Status = STATUS.DONE;
	}

	public void SetData(SIM_RecommendAlliance[] recommend_alliance)
	{
		m_RecommendAlliances = recommend_alliance;
		
		for (int i = 0; i < m_RecommendAlliances.Length; ++i)
		{
			GameObject obj = Instantiate( m_ItemTemplate ) as GameObject;
			
			RecommendAllianceListItem item = obj.GetComponentInChildren<RecommendAllianceListItem>();
			// Rows take the window's shared text managers before SetData writes their name and
			// description.
			item.m_DescText.Manager = m_DescRT;
			item.m_NameText.Manager = m_NameRT;

			item.SetData( m_RecommendAlliances[i], TapJoin );
			
			m_ScrollList.AddItem( obj );
		}
	}
	
	private void TapJoin( SIM_RecommendAlliance alliance )
	{
		StartCoroutine( JoinFlow(alliance) );
	}

	IEnumerator JoinFlow(SIM_RecommendAlliance alliance)
	{
		GameObject childObj = Instantiate( ResourceManager.Load("SIM/Alliance/AllianceRequest/Prefabs/Window_Comment") ) as GameObject;
		if( null==childObj )
		{
			yield break;
		}
		
		SceneManager.AppendSceneRoot( childObj );
		childObj.transform.position = new Vector3( 0.0f, 0.0f, transform.position.z-1.0f );
		
		AllianceRequestWindowEditScript script = childObj.GetComponent< AllianceRequestWindowEditScript >();
		if( null==script ) {
			yield break;
		}

		script.m_Text.m_Text = MLTable.GetString( MLTable.ID.JOIN_95 );
		script.m_Text.SetText();
		
		// Waits for the comment window to leave NONE; the typed comment is read before that window
		// is destroyed.
		while (AllianceWindowBaseScript.STATUS.NONE==script.Status ) {
			yield return null;
		}
		
		AllianceWindowBaseScript.STATUS ret = script.Status;
		string editStr = script.m_EditComment.Text;

		Destroy(childObj);

		// CLOSE and CANCEL drop the join and leave Status at NONE, so the list stays open for
		// another choice.
		switch( ret )
		{
			case AllianceWindowBaseScript.STATUS.CLOSE:
			case AllianceWindowBaseScript.STATUS.CANCEL:
				yield break;
		}

		// 参加申請を送る
		m_NetJoinRequest.Init( alliance.alliance_id, -1, editStr );
		yield return StartCoroutine( m_NetAccess.Access( m_NetJoinRequest ) );

		// Set once the request coroutine returns, whatever its result, so the caller's polling
		// closes the window.
		m_Status = STATUS.DONE;
	}
}
