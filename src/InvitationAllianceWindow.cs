/*
 * Scrollable list of recommended alliances to invite. Awake ties the back key to TapClose, builds
 * an 800x540 generic window frame as a child and wires its close button to TapClose; OnDestroy
 * undoes the back-key entry. SetData adds one row per alliance. Tapping a row opens a comment
 * dialog and, unless that dialog is cancelled or closed, sends an invite and removes the row.
 * Status stays NONE until TapClose sets DONE, which the owning flow polls before destroying the
 * window.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("")]
public class InvitationAllianceWindow : MonoBehaviour {
	public enum STATUS {
		NONE,	/// <summary> 初期化なうだ・・・　</summary>
		DONE,	/// <summary> おｋおｋなのだ　</summary>
	}
	//---------------------------------------------------------------
	//  変数群
	//---------------------------------------------------------------

	/// <summary> 生成した後の状態　　</summary>
	protected STATUS m_Status;
	/// <summary> 汎用ウインドウプレハブ　　</summary>
	public GameObject m_prefabGenericWindow;
	public UIScrollList m_ScrollList;
	public GameObject m_ItemTemplate;
	public SystemText_ActiveManagerScript m_NameRT;
	
	protected SIM_InvitationAlliance[] m_InvitationAlliances;
	public ShopNetAccessScript m_NetAccess;
	public ArrowSliderScript m_ArrowSlider;
	/// <summary>
	/// A single request object is reused for every invite and is re-initialised in InviteFlow
	/// before each send.
	/// </summary>
	protected AllianceNS.CNetInviteReqRequest m_NetInviteRequest = new AllianceNS.CNetInviteReqRequest();
	
	//---------------------------------------------------------------
	//  サブルーチン
	//---------------------------------------------------------------
	
	public STATUS Status {
		get { return m_Status; }
	}
	
	//---------------------------------------------------------------
	//  MonoBehaviour
	//---------------------------------------------------------------
	
	private void SetInvokeMethod(GameObject obj, string method) {
		// Points the object's UIButton at a method of this component by name. A null object, or
		// one without a UIButton, is left as it is.
		if(obj == null) return;
		UIButton button = obj.GetComponent<UIButton>();
		if (button == null) return;
		button.scriptWithMethodToInvoke = this;
		button.methodToInvoke = method;	
	}
	
	void Awake() {
		// This push is matched by the pop in OnDestroy, so the back-key stack stays balanced
		// however the window is closed.
		QuitManager.PushBackDelegate();
		// バックキーに対するデリゲートを登録.
		QuitManager.RegisterBackDelegate( TapClose );

		//  初期化
		m_Status = STATUS.NONE;
		
		// 汎用ウインドウを出す(呼び出しは正直重いっすね)
		GameObject uiGenericWindow = GameObject.Instantiate(m_prefabGenericWindow) as GameObject;
		// If the frame fails to instantiate, the close button is never wired and only the back key
		// reaches TapClose.
		if (uiGenericWindow == null) return;
		uiGenericWindow.transform.parent = transform;
		uiGenericWindow.transform.localPosition = Vector3.zero;
		// ウィンドウサイズをとる
		GenericWindow scriptWindow = uiGenericWindow.GetComponent<GenericWindow>();
		if (scriptWindow) {
			//ウインドウの設定
			scriptWindow.m_WindowSize = new Vector2(800, 540);
			scriptWindow.m_IsBgPlate = true;
			scriptWindow.m_ButtonType = GenericWindow.WINDOW_BUTTON_TYPE.WBT_NONE;
			scriptWindow.m_IsCloseButton = true;
			scriptWindow.m_Text = string.Empty;

			//　クローズボタンによばれるように設定する
			SetInvokeMethod(scriptWindow.m_CloseButtonObject, "TapClose");
		}
	}
	void OnDestroy()
	{
		// 登録したデリゲートを解除.
		QuitManager.UnregisterBackDelegate( TapClose );
		// バックキースタックから削除
		QuitManager.PopBackDelegate();
	}

	//---------------------------------------------------------------
	//  private メソッド
	//---------------------------------------------------------------
	
	private void TapClose() {
		// Only marks the window as finished; destroying it is left to whoever polls Status.
		m_Status = STATUS.DONE;
	}
	/// <summary>
	/// 招待アライアンスデータをセットする
	/// </summary>
	/// <param name='recommend_alliance'>
	/// Recommend_alliance.
	/// </param>
	/// 
	public void SetData(SIM_InvitationAlliance[] recommend_alliance)
	{
		// Every row shares m_NameRT as its name text manager and reports taps to TapJoin. The
		// slider is adjusted once, after all rows are added.
		m_InvitationAlliances = recommend_alliance;
		
		for(int i=0;i<m_InvitationAlliances.Length;++i) {
			GameObject itemObj = GameObject.Instantiate(m_ItemTemplate) as GameObject;
			InvitationAllianceListItem itemList = itemObj.GetComponentInChildren<InvitationAllianceListItem>();
			itemList.m_NameText.Manager = m_NameRT;
			itemList.SetData(m_InvitationAlliances[i], TapJoin);
			m_ScrollList.AddItem(itemObj);
		}
		m_ArrowSlider.AdjustSlider ();
	}
	
	private void TapJoin(SIM_InvitationAlliance alliance)
	{
		// Each tap starts a separate InviteFlow coroutine for that alliance.
		StartCoroutine(InviteFlow(alliance));
	}
	
	private void RemoveFromList(SIM_InvitationAlliance alliance) {
		// 再検索するのが嫌すぎるが見つからない場合は存在そのものがおかしい
		//RemoveAt が必要なためにSimpleSelectLayoutScriptを使うのは難しい
		for( int i = 0 ; i < m_ScrollList.Count ; ++i ) {
			InvitationAllianceListItem item = m_ScrollList.GetItem(i).gameObject.GetComponentInChildren<InvitationAllianceListItem>();
			if (item.m_SimData == alliance) {
				m_ScrollList.RemoveItem(i, true);
				m_ArrowSlider.AdjustSlider ();
				break;
			}
		}
	}
	private IEnumerator InviteFlow(SIM_InvitationAlliance alliance)
	{
		GameObject window = GameObject.Instantiate( ResourceManager.Load("SIM/Alliance/AllianceRequest/Prefabs/Window_02Invitation") ) as GameObject;
		if (window == null) yield break;
		SceneManager.AppendSceneRoot(window);
		
		AllianceRequestWindowEditScript script = window.GetComponent<AllianceRequestWindowEditScript>();
		if (script == null) yield break;
		//　入力待ち
		while( script.Status == AllianceWindowBaseScript.STATUS.NONE ) yield return null;
		// The result and the typed comment are read before the dialog is destroyed.
		AllianceWindowBaseScript.STATUS result = script.Status;
		string comment = script.m_EditComment.Text;
		Destroy (window);
		// Cancel and close end the flow. Any other result sends an invite with the typed comment,
		// and the row is removed only after the access coroutine finishes.
		switch(result) {
		case AllianceWindowBaseScript.STATUS.CANCEL:	yield break;
		case AllianceWindowBaseScript.STATUS.CLOSE:	yield break;
		default:
			m_NetInviteRequest.Init(alliance.alliance_id, -1, comment );
			yield return StartCoroutine( m_NetAccess.Access(m_NetInviteRequest) );
 			RemoveFromList(alliance);
			break;
		}
	}
}
