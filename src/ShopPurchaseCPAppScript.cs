/*
 * Runs the cp purchase panel. Start hooks the panel's buy and cancel delegates, and a buy passes
 * the chosen product to IAPObserver. On success it reports the sale to the analytics calls, stores
 * the new cp total in the shop resources, and opens a completion message window. Window buttons
 * return through OnOK, OnCancel and OnClose, which forward to the handler held in m_CurrentSub, so
 * that field is set before the window opens. The input blocker in m_Block is destroyed on success,
 * on an error without a dialog, or once an error dialog ends with OK.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu("")]
public class ShopPurchaseCPAppScript : MonoBehaviour {
	
	[SerializeField] public ShopApplicationScript m_ShopApp;
	[SerializeField] public CPPurchasePanelScript m_CPPurchasePanel;

// コールバックと子スタック関連
	private class CCallSubWindow {
		public					CCallSubWindow()	{ }
		public virtual void		OnOK(ShopPurchaseCPAppScript master)		       					{ }
		public virtual void		OnCancel(ShopPurchaseCPAppScript master)	      					{ }
		public virtual void		OnClose(ShopPurchaseCPAppScript master)	   	     				{ }
	}
	private class CCallConfirmWnd : CCallSubWindow {
		public					CCallConfirmWnd()	{ }
		/// <summary>
		/// Opens a confirm window and wires all three of its callbacks to the master's forwarders,
		/// which dispatch through m_CurrentSub.
		/// </summary>
		public		virtual	void	Call(ShopPurchaseCPAppScript master, string WndMessage) {
			ShopGenericWindowScript window = master.m_ShopApp.CallConfirmWindow(WndMessage);
			if (window) {
				window.DlgtOnOK = master.OnOK;
				window.DlgtOnCancel  = master.OnCancel;		// 後で他の機能で使われたらここは違う奴になるOut(他の用途だとキャンセルがない可能性有)
				window.DlgtOnClose    = master.OnClose;			// 後で他の機能で使われたらここは違う奴になるOut(他の用途だとクローズがない可能性有)
			}
		}
	}
	private class CCallMessageWnd : CCallSubWindow {
		public					CCallMessageWnd()	{ }
		public		virtual	void	Call(ShopPurchaseCPAppScript master, string WndMessage) {
			ShopGenericWindowScript window = master.m_ShopApp.CallMessageWindow(WndMessage);
			if (window) {
				 window.DlgtOnOK = master.OnOK;
				window.DlgtOnCancel  = master.OnCancel;		// 後で他の機能で使われたらここは違う奴になるOut(cキャンセルはない)
				window.DlgtOnClose    = master.OnClose;		// 後で他の機能で使われたらここは違う奴になるOut
			 }
		}
	};
	private CCallSubWindow					m_CurrentSub = null;		// Subでぐるぐる巻き込みするので、CallSubWindowを持ってconfirmかascryptionをCall
	
	// CallConfirmWindow(非購入処理中)
	private class CSubCompCPPurchase : CCallMessageWnd { public CSubCompCPPurchase(){} };
	private     CSubCompCPPurchase			m_SubCompCPPurchase      = new CSubCompCPPurchase();		// 管理CP購入完了

// 情報保存
	private 	CPPurchaseDesc				m_Desc = null;				// 最後に購入してきた情報

	protected CPPurchase.CNetCPShopExecRequest m_NetRequestCPExec = new CPPurchase.CNetCPShopExecRequest();	// 応答

	// ボタンバイナリの通知機能	
	protected GameObject	m_Block = null;

	// Use this for initialization
	void Start () 
	{
		m_CPPurchasePanel.m_DlgtOnBuy  =  BuyCallback;
		m_CPPurchasePanel.m_DlgtOnCancel =  TapCancel;
	}

// リアクション
	private	void	TapCancel()
	{
		m_ShopApp.ToPreviousPanel();
	}

// 子システムでの通知はここ
	public void OnOK()
	{
		if (m_CurrentSub != null)	m_CurrentSub.OnOK(this);

	}
	
	public void OnCancel()
	{
		if (m_CurrentSub != null)	m_CurrentSub.OnCancel(this);
	}

	public void OnClose()
	{
		if (m_CurrentSub != null)	m_CurrentSub.OnClose(this);
	}
	
// ボタンバイナリの通知機能	
	private GameObject CreateBlock()
	{
		// Builds a full-screen clear button on the GUI layer at z -9.9, parented here, so taps
		// land on it instead of the panel beneath. The shader is set to a vertex-coloured sprite
		// shader.
		GameObject block = new GameObject("Block Input");
		block.layer = LayerMask.NameToLayer("GUI");
		block.transform.position = Vector3.zero;
		block.transform.Translate(0, 0, -9.9f);
		block.transform.parent = this.transform;
		UIButton button = block.AddComponent<UIButton>();
		button.width = 1024 * 4;
		button.height = 1024 * 4;
		button.autoResize = true;
		button.SetColor(Color.clear);
		MeshRenderer meshRenderer = block.GetComponent<MeshRenderer>();
		meshRenderer.material.shader = Shader.Find("Sprite/Vertex Colored, Fast");
		return block;
	}

// Index明細表示(ボタン押された通知機能) 
	private void BuyCallback(CPPurchaseDesc desc)
	{
		m_Desc = desc;
		// m_Desc is kept so that SuccessDelegate can read the product name, currency and price
		// after the store returns.
		IAPObserver.SelectProduct(desc.m_ProductInfo.productID, new IAPObserver.SuccessDelegate(SuccessDelegate), new IAPObserver.ErrorDelegate(ErrorDelegate));
	}

	public void SuccessDelegate(
		IAP.TransactionInfo	tinfo		// 情報 
		, int cp		// CP
		) {
		// ボタンバイナリの通知解除封鎖削除
		if (m_Block != null) {
			Destroy(m_Block);
			m_Block = null;
		}
		
		// AppsFlyer対応
		NativeService.NotifyAppsFlyerBuyCPEvent(m_Desc.m_ProductInfo.name, m_Desc.m_ProductInfo.currencyCode, m_Desc.m_ProductInfo.priceRaw);
		NativeService.NotifyFoxBuyCPEvent(m_Desc.m_ProductInfo.name, m_Desc.m_ProductInfo.currencyCode, m_Desc.m_ProductInfo.priceRaw);
		
		// 所持CPを更新
		m_ShopApp.m_Resource.SetCP(cp);
		
		// アイテム情報
		string message = MLTable.GetString(346);
		message = message.Replace("[VALUE_01]", m_Desc.m_ProductInfo.name);
		message = message.Replace("[VALUE_02]", m_Desc.m_ProductInfo.price);
		
		// どの機能呼び出しをしていても必ず通さないと受け取り側は判定してこない
		m_CurrentSub = m_SubCompCPPurchase;
		// m_CurrentSub is assigned before Call, so the window's callbacks reach this handler.
		m_SubCompCPPurchase.Call(this, message );
	}

	// fail時のイベント
	public void ErrorDelegate(IAP.TransactionInfo tinfo, bool is_dialog, int error_code, string message) 
	{
		// With a dialog, the blocker is removed only after the error dialog reports OK; without
		// one, it is removed at once.
		if (is_dialog)
		{
			StartCoroutine(ErrorDlgWait());
		}
		else
		{
			// 通知解除
			if (m_Block != null) {
				Destroy(m_Block);
				m_Block = null;
			}
		}
	}
	
	private System.Collections.IEnumerator	ErrorDlgWait()
	{
		// エラーダイアログ
		while (ErrorDialog.GetLastStatus() != ErrorDialog.EndStatus.OK) {
			// Polls once per frame, so while the dialog has not reported OK the blocker stays in
			// place.
			yield return null;
		}

		// 通知解除
		if (m_Block != null) {
			Destroy(m_Block);
			m_Block = null;
		}		
	}
	
	public void Activate( bool bActive )
	{
		if (bActive) {
			// Refreshes the panel with the current cp, while deactivation does nothing.
			if (m_CPPurchasePanel) m_CPPurchasePanel.Init( m_ShopApp.m_Resource.Resource.cp, m_ShopApp.m_Resource );
		}
	}
}		
