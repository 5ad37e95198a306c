/*
 * Runs the CP top-up flow as a chain of windows whose OK, cancel and close buttons call OnOK,
 * OnCancel and OnClose, which dispatch to whatever step object m_CurrentSub holds. Begin shows the
 * lacking-CP window; OK there opens the purchase window through BuyCP, and choosing a product
 * starts the store purchase through IAPObserver.SelectProduct. Success records the new CP and
 * shows a completion message whose buttons finish with DONE, while a store error or cancelling the
 * earlier windows finishes with CANCELED. Each step sets m_CurrentSub before opening its window,
 * so button events reach the step that opened it.
 */
using UnityEngine;

[AddComponentMenu("")]
public class CPPurchaseFlowImpScript : CPPurchaseFlowScript
{
	public ShopNetAccessScript m_NetAccess; // 入力ブロック用

	CPPurchaseFlowImpScript.CCallSubWindow	m_CurrentSub;
	protected CPPurchaseDesc				m_Desc			 = null;	// 購入情報
	protected GameObject					m_Block;					// 入力ブロック用

	/// <summary>
	/// Default step: OK does nothing, while cancel and close end the flow as CANCELED; subclasses
	/// override only what differs.
	/// </summary>
	private class CCallSubWindow
	{
		public virtual void OnOK(CPPurchaseFlowImpScript master)    { }
		public virtual void OnCancel(CPPurchaseFlowImpScript master){ master.Canceled();}
		public virtual void OnClose(CPPurchaseFlowImpScript master) { master.Canceled();}
	}

	private class CCallMessageWnd : CCallSubWindow
	{
		/// <summary>
		/// Opens a message window and wires its three buttons to the flow's dispatchers, so each
		/// tap is handled by whatever m_CurrentSub holds when it happens, not by this object.
		/// </summary>
		public virtual void Call(CPPurchaseFlowImpScript master, string WndMessage)
		{
			ShopGenericWindowScript shopWnd = master.CallMessageWindow(WndMessage);
			if( shopWnd ) {
				shopWnd.DlgtOnOK	 = master.OnOK;
				shopWnd.DlgtOnCancel = master.OnCancel;
				shopWnd.DlgtOnClose  = master.OnClose;
			}
		}
	}

	/// <summary>
	/// All three buttons end the flow as CANCELED.
	/// </summary>
	private class CASinMessageWnd : CCallMessageWnd
	{
		public override void OnOK(CPPurchaseFlowImpScript master)    { master.Canceled(); }
		public override void OnCancel(CPPurchaseFlowImpScript master){ master.Canceled();}
		public override void OnClose(CPPurchaseFlowImpScript master) { master.Canceled();}
	}

	/// <summary>
	/// First step: the lacking-CP window, initialised with the CP passed to Begin.
	/// </summary>
	private class CBuyCPConfirm : CCallSubWindow
	{
		public virtual void Call(CPPurchaseFlowImpScript master, string WndMessage)
		{
			ShopGenericWindowScript shopWnd = master.CallCPLackingWindow(WndMessage);
			if( shopWnd ) {
				shopWnd.DlgtOnOK	 = master.OnOK;
				shopWnd.DlgtOnCancel = master.OnCancel;
				shopWnd.DlgtOnClose  = master.OnClose;
			}
			CPLackingWindowScript cpLackingWindow = shopWnd.GetComponent<CPLackingWindowScript>();
			if( cpLackingWindow ) {
				cpLackingWindow.Init(master.m_CP);
			}
		}

		/// <summary>
		/// Only OK is overridden and moves on to the purchase window; cancel and close keep the
		/// default cancel.
		/// </summary>
		public override void OnOK(CPPurchaseFlowImpScript master)
		{
			master.BuyCP();
		}
	}

	private class CCallCPPurchaseWnd : CCallSubWindow
	{
		/// <summary>
		/// The purchase window's buy callback goes to OnBuyCP and its cancel to OnCancel; if the
		/// same object carries a ShopGenericWindowScript, its buttons go to the usual dispatchers.
		/// </summary>
		public virtual void Call(CPPurchaseFlowImpScript master)
		{
			CPPurchaseWindowScript purchseWnd = master.CallCPPurchaseWindow();
			if( purchseWnd ) {
				purchseWnd.m_DlgtOnBuy    = master.OnBuyCP;
				purchseWnd.m_DlgtOnCancel = master.OnCancel;
			}
			ShopGenericWindowScript	shopWnd  = purchseWnd.GetComponent<ShopGenericWindowScript>();
			if( shopWnd ) {
				shopWnd.DlgtOnOK     = master.OnOK;
				shopWnd.DlgtOnCancel = master.OnCancel;
				shopWnd.DlgtOnClose  = master.OnClose;
			}
		}
	}

	/// <summary>
	/// Last step: every button on the completion message finishes the flow as DONE.
	/// </summary>
	private class CCompCPPurchase : CCallMessageWnd
	{
		private void Done(CPPurchaseFlowImpScript master)
		{
			master.CallDone();
		}
		public override void OnOK(CPPurchaseFlowImpScript master)    { Done(master); }
		public override void OnCancel(CPPurchaseFlowImpScript master){ Done(master); }
		public override void OnClose(CPPurchaseFlowImpScript master) { Done(master); }
	}

	private CBuyCPConfirm			m_BuyCPConfirm		 = new CBuyCPConfirm();
	private CCallCPPurchaseWnd		m_CallCPPurchaseWnd  = new CCallCPPurchaseWnd();
	private CCompCPPurchase			m_CompCPPurchase	 = new CCompCPPurchase();

	protected CPPurchase.CNetCPShopExecRequest	m_NetRequestCPExec    = new CPPurchase.CNetCPShopExecRequest();

	private static string PrefabPath = "SIM/CPPurchase/Prefabs/";

	// ウィンドウ操作時に呼ばれるゲームオブジェクト
	private void OnOK()
	{
		// Window events that arrive while m_CurrentSub is null are ignored.
		if( m_CurrentSub != null ){ m_CurrentSub.OnOK(this); }
	}
	private void OnCancel()
	{
		if( m_CurrentSub != null ){ m_CurrentSub.OnCancel(this); }
	}
	private void OnClose()
	{
		if( m_CurrentSub != null ){ m_CurrentSub.OnClose(this); }
	}

	//購入システム呼び出し
	private void BuyCP()
	{
		// m_CurrentSub changes before the window opens, so a cancel on the purchase window
		// dispatches to this step.
		m_CurrentSub = m_CallCPPurchaseWnd;
		m_CallCPPurchaseWnd.Call(this);
	}

	// 入力ブロック用ジェネレーター
	GameObject CreateBlock()
	{
		// blockを出す
		GameObject block = new GameObject("Block Input");
		block.layer = LayerMask.NameToLayer("GUI");
		block.transform.position = Vector3.zero;
		block.transform.Translate(0, 0, -9.9f);
		block.transform.parent = this.transform;

		UIButton blockButton = block.AddComponent<UIButton>();
		blockButton.width = 4096;
		blockButton.height = 4096;
		blockButton.autoResize = true;
		blockButton.SetColor(Color.clear);

		MeshRenderer mesh = block.GetComponent<MeshRenderer>();
		mesh.material.shader = Shader.Find("Sprite/Vertex Colored, Fast");

		return block;
	}

	/// <summary>
	/// CP商品を選択した
	/// </summary>
	/// <param name="desc">購入情報</param>
	private void OnBuyCP(CPPurchaseDesc desc)
	{
		// The chosen product is kept in m_Desc because SuccessDelegate reads its name, currency
		// code and prices later.
		m_Desc = desc;

		// アイテム情報要求()
		IAPObserver.SelectProduct(desc.m_ProductInfo.productID, SuccessDelegate, ErrorDelegate);
	}

	// 	課金申請の成功
	public void SuccessDelegate(IAP.TransactionInfo tinfo, int cp)
	{
		if (m_Block != null)
		{
			Destroy(m_Block);
			m_Block = null;           // blockをDestroyしたのでnullを入れて解釈を減らす
		}
		// アフィリエイトサイトに通知
		NativeService.NotifyAppsFlyerBuyCPEvent(m_Desc.m_ProductInfo.name, m_Desc.m_ProductInfo.currencyCode, m_Desc.m_ProductInfo.priceRaw);
        // Both NativeService calls receive the same name, currency code and raw price.
        NativeService.NotifyFoxBuyCPEvent      (m_Desc.m_ProductInfo.name, m_Desc.m_ProductInfo.currencyCode, m_Desc.m_ProductInfo.priceRaw);

		// m_CP takes the CP returned by the store purchase, so Completion later reports this value
		// through the Done delegate and GetCP.
		m_CP = cp;
		string text = MLTable.GetString(346);
		// The string table entry's [VALUE_01] and [VALUE_02] placeholders become the product name
		// and its display price.
		text = text.Replace("[VALUE_01]", m_Desc.m_ProductInfo.name);
		text = text.Replace("[VALUE_02]", m_Desc.m_ProductInfo.price);
		m_CurrentSub = m_CompCPPurchase;
		m_CompCPPurchase.Call(this, text);
	}

	public void ErrorDelegate(IAP.TransactionInfo tinfo, bool is_dialog, int error_code, string message)
	{
		// When the store side shows an error dialog, the flow waits for that dialog to end with OK
		// before cancelling; otherwise it cancels at once.
		if (is_dialog)
		{
			StartCoroutine(ErrorDlgWait());
		}
		else
		{
			if (m_Block != null)
			{
				Destroy(m_Block);
				m_Block = null;           // blockをDestroyしたのでnullを入れて解釈を減らす
			}
			Canceled();
		}
	}

	System.Collections.IEnumerator ErrorDlgWait()
	{
		// Polls once per frame; the flow does not complete until the dialog reports OK.
		while (ErrorDialog.GetLastStatus() != ErrorDialog.EndStatus.OK)
		{
			yield return null;
		}

		if (m_Block != null)
		{
			Destroy(m_Block);
			m_Block = null;           // blockをDestroyしたのでnullを入れて解釈を減らす
		}
		Canceled();
	}

	//ゲームオブジェクトでのメッセージ表示
	ShopGenericWindowScript CallMessageWindow(string message)
	{
		// Each window helper instantiates a prefab from PrefabPath, sets the text of its
		// GenericWindow child and returns null if the instance or that child is missing.
		GameObject shopMessageWindow = Instantiate(ResourceManager.Load(PrefabPath + "CPMessageWindow")) as GameObject;
		if (shopMessageWindow == null){return null;}
		GenericWindow messageWindow = shopMessageWindow.GetComponentInChildren(typeof(GenericWindow)) as GenericWindow;
		if (messageWindow == null){return null;}
		messageWindow.m_Text = message;
		return shopMessageWindow.GetComponent<ShopGenericWindowScript>();
	}
	/// <summary>
	/// Same as CallMessageWindow, but with the confirm prefab.
	/// </summary>
	ShopGenericWindowScript CallConfirmWindow(string message)
	{
		GameObject shopConfirmWindow = Instantiate(ResourceManager.Load(PrefabPath + "CPConfirmWindow")) as GameObject;
		if (shopConfirmWindow == null){return null;}
		GenericWindow confirmWindow = shopConfirmWindow.GetComponentInChildren(typeof(GenericWindow)) as GenericWindow;
		if (confirmWindow == null){return null;}
		confirmWindow.m_Text = message;
		return shopConfirmWindow.GetComponent<ShopGenericWindowScript>();
	}

	CPPurchaseWindowScript CallCPPurchaseWindow()
	{
		GameObject purchaseWindow = Instantiate(ResourceManager.Load(PrefabPath + "CPPurchaseWindow")) as GameObject;
		if (purchaseWindow == null){return null;}
		CPPurchaseWindowScript purchasePanel = purchaseWindow.GetComponent<CPPurchaseWindowScript>();
		if(purchasePanel == null){return null;}
		// Starts the window with m_CP and no resource holder, so its CP text changes only when
		// product info arrives.
		purchasePanel.SetInitData(m_CP);
		return purchasePanel;
	}

	ShopGenericWindowScript CallCPLackingWindow(string message)
	{
		GameObject shopLackingWindow = Instantiate(ResourceManager.Load(PrefabPath + "CPLackingWindow")) as GameObject;
		if (shopLackingWindow == null){return null;}
		GenericWindow confirmWindow = shopLackingWindow.GetComponentInChildren(typeof(GenericWindow)) as GenericWindow;
		if (confirmWindow == null){return null;}
		confirmWindow.m_Text = message;
		return shopLackingWindow.GetComponent<ShopGenericWindowScript>();
	}

	public override void Begin(int currentCP, Done FlowDelegate = null)
	{
		base.Begin( currentCP, FlowDelegate);
		// base.Begin runs first so the Done delegate and m_CP are set before a possible immediate
		// Completion; if the device cannot make payments, the flow ends as CANCELED without
		// opening any window.
		if (!IAP.CanMakePayments())
		{
			Completion( RESULT.CANCELED );
			return;
		}
		m_CurrentSub = m_BuyCPConfirm;
		string text = MLTable.GetString(190);
		m_BuyCPConfirm.Call(this, text);
	}

	// フロー終了
	void CallDone()
	{
		// Both endings go through Completion, which may destroy this GameObject.
		Completion( RESULT.DONE );
	}
	// フロー終了
	void Canceled()
	{
		Completion( RESULT.CANCELED );
	}
}
