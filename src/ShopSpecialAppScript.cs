/*
 * Drives the special-shop screen: it fetches the catalog list, builds one scroll-list entry per
 * catalog and runs the purchase flow when an item button is tapped. A tap reaches OnSelect, which
 * compares owned CP with the price. If CP is short it starts the CP purchase flow and retries once
 * that reports DONE; otherwise it opens a confirm window. Window buttons come back through OnOK,
 * OnCancel and OnClose, which forward to the handler in m_CurrentSub, so m_CurrentSub must be set
 * before each window opens. A successful purchase sets CP and shows a message, and any button on
 * that message refetches the list.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu("")]
public class ShopSpecialAppScript : MonoBehaviour {
	/// <summary>
	/// InitialStart sets EM_INITIAL_INIT, Restart sets EM_INIT, and Setup returns to EM_NORMAL;
	/// within this class only InitCampaign reads the mode.
	/// </summary>
	public enum EXEC_MODE : byte {
		EM_INITIAL_INIT,
		EM_INIT,
		EM_NORMAL,
		EM_ERROR,
		EM_MAX
	} ;

	private EXEC_MODE m_Mode = EXEC_MODE.EM_NORMAL;

	public EXEC_MODE Mode {
		get{ return m_Mode; }
		set { m_Mode = value; }
	}

	/// <summary>
	/// Base handler for window buttons; its no-op defaults mean a subclass reacts only to the
	/// buttons it overrides.
	/// </summary>
	private class CCallSubWindow {
		public virtual void OnOK(ShopSpecialAppScript master) {}
		public virtual void OnCancel(ShopSpecialAppScript master) {}
		public virtual void OnClose(ShopSpecialAppScript master) {}
	}

	/// <summary>
	/// Opens a confirm window and routes its three buttons to the owner's proxy methods, which
	/// dispatch to m_CurrentSub.
	/// </summary>
	private class CCallConfirmWnd : CCallSubWindow {
		public virtual void Call(ShopSpecialAppScript master, string WndMessage ) {
			ShopGenericWindowScript wnd;
			wnd = master.m_ShopApp.CallConfirmWindow( WndMessage );
			if( wnd ) {
				wnd.DlgtOnOK	= new ShopGenericWindowScript.Callback(master.OnOK);
				wnd.DlgtOnCancel= new ShopGenericWindowScript.Callback(master.OnCancel);
				wnd.DlgtOnClose	= new ShopGenericWindowScript.Callback(master.OnClose);
			}
		}
	}

	private class CCallMessageWnd : CCallSubWindow {
		public virtual void Call(ShopSpecialAppScript master, string WndMessage ) {
			ShopGenericWindowScript wnd;
			wnd = master.m_ShopApp.CallMessageWindow( WndMessage );
			if( wnd ) {
				wnd.DlgtOnOK	= new ShopGenericWindowScript.Callback(master.OnOK);
				wnd.DlgtOnCancel= new ShopGenericWindowScript.Callback(master.OnCancel);
				wnd.DlgtOnClose	= new ShopGenericWindowScript.Callback(master.OnClose);
			}
		}
	}

	/// <summary>
	/// Buy confirmation: the window shows the catalog message with new lines processed and is
	/// filled with the catalog and item. Only OK goes on to BuySpecial; Cancel and Close do
	/// nothing.
	/// </summary>
	private class CSubBuyConfirm : CCallSubWindow {
		public virtual void Call(ShopSpecialAppScript master, SIM_ShopSpecialSelect.SIM_Catalog catalog, SIM_ShopSpecialSelect.SIM_Catalog.SIM_Item item ) {
			ShopGenericWindowScript wnd;
			wnd = master.m_ShopApp.CallSpecialConfirmWindow( HTMLUtility.ProcessNewLine(catalog.msg) );
			if( wnd ) {
				wnd.DlgtOnOK	= new ShopGenericWindowScript.Callback(master.OnOK);
				wnd.DlgtOnCancel= new ShopGenericWindowScript.Callback(master.OnCancel);
				wnd.DlgtOnClose	= new ShopGenericWindowScript.Callback(master.OnClose);
			}
			// Nothing more to set up when no window came back.
			if( !wnd ) return;
			ShopSpecialConfirmWindowScript confirmWnd = wnd.GetComponent<ShopSpecialConfirmWindowScript>();
			if( confirmWnd ) {
				confirmWnd.Init( catalog, item );
			}
		}

		public override void OnOK(ShopSpecialAppScript master) {
			master.BuySpecial();
		}
	}

	/// <summary>
	/// Completion handler: every button ends the sequence, so however the message is dismissed the
	/// list is refetched.
	/// </summary>
	private class CSubCompMessage : CCallMessageWnd {
		public override void OnOK(ShopSpecialAppScript master) {
			master.DoneSequence();
		}
		public override void OnCancel(ShopSpecialAppScript master) {
			master.DoneSequence();
		}
		public override void OnClose(ShopSpecialAppScript master) {
			master.DoneSequence();
		}
	}

	private CSubBuyConfirm m_SubBuyConfirm = new CSubBuyConfirm();
	/// <summary>
	/// Handler for the next window button press; while null, presses are ignored.
	/// </summary>
	private CCallSubWindow m_CurrentSub = null;

	private CSubCompMessage m_SubCompMessage = new CSubCompMessage();

	// Prefab
	public CPPurchaseFlowScript		m_CPPurchaseFlow;

	// parent scenario.
	public ShopApplicationScript	m_ShopApp;

	protected Shop.CNetSpecialSelectRequest NetRequestSpecialSelect = new Shop.CNetSpecialSelectRequest();
	protected Shop.CNetSpecialPurchaseRequest NetRequestSpecialPurchase = new Shop.CNetSpecialPurchaseRequest();

	public	GameObject		              m_PrefabSpecialItem;
	public	ShopUIScrollList	          m_List;
	public	SpriteText		              m_OwnCPNumber;
	
	public	SystemText_Active2Script      m_InfoMessage;
	public	GameObject		              m_SaleInfoWindow;
	public	SystemText_Active2Script      m_SaleMessage;

	/// <summary>
	/// Catalog ID of the entry last centred in the list, or -1 for none; Init scrolls back to it
	/// after a refetch.
	/// </summary>
	protected	int			              m_CenterCatalogID = -1;

	protected	SIM_ShopSpecialSelect.SIM_Catalog		  m_SelectCatalog;
	protected	SIM_ShopSpecialSelect.SIM_Catalog.SIM_Item	  m_SelectItem;

	/// <summary>
	/// Set once the campaign popups have started, so for this component they appear only on the
	/// first Init.
	/// </summary>
	protected	bool		m_bShowCampaign = false;

	private void Awake()
	{		
		m_bShowCampaign	= false;
	}
	
	// proxy.
	public void OnOK()
	{
		if(m_CurrentSub != null ) {
			m_CurrentSub.OnOK(this);
		}
	}
	public void OnCancel()
	{
		if(m_CurrentSub != null ) {
			m_CurrentSub.OnCancel(this);
		}
	}
	public void OnClose()
	{
		if(m_CurrentSub != null ) {
			m_CurrentSub.OnClose(this);
		}
	}

	/// <summary>
	/// Instantiates one entry from the prefab, wires its purchase callback to OnSelect and adds it
	/// to m_List. It returns null without adding anything if the copy has no ShopSpecialItemScript.
	/// </summary>
	private IUIListObject CreateItem( SIM_ShopSpecialSelect.SIM_Catalog catalog ) {
		//生成し　
		GameObject obj	= GameObject.Instantiate(m_PrefabSpecialItem) as GameObject;
		if( obj==null) return null;
		obj.SetActive(true); //有効に

		// 初期化
		ShopSpecialItemScript itemScript = obj.GetComponentInChildren<ShopSpecialItemScript>();
		if(itemScript == null) return null;
		itemScript.Init(catalog,new ShopSpecialItemScript.PurchaseCallback(OnSelect)  );

		m_List.AddItem( obj );
		IUIListObject os = obj.GetComponent(typeof(IUIListObject)) as IUIListObject;
		return os;
	}

	private void InitCampaign( SIM_ShopSpecialSelect special ) {
		if( m_bShowCampaign ) {
			return;
		}
		m_bShowCampaign	= true;


		if( special.info != null && special.info.Length > 0 ) {
			bool bWait = false;
			// Popups are delayed only on the very first start, not on restarts.
			if( m_Mode == EXEC_MODE.EM_INITIAL_INIT ) {
				bWait = true;
			}
			StartCoroutine( ShowCampaign( special.info, bWait ) );
		}
	}

	/// <summary>
	/// Shows the info windows one at a time: each is polled every frame until its status leaves
	/// NONE, then destroyed before the next opens.
	/// </summary>
	private IEnumerator ShowCampaign(SIM_ShopInformation[] infos, bool bWait)
	{
		if( bWait ) {
			float wait = 0.0f;
			yield return new WaitForSeconds( wait );
		}

		for( int i = 0; i < infos.Length; i ++ ) {
			PoleGenericWindowScript wnd;
			wnd = m_ShopApp.CallSPInfoWindow( infos[i] );

			while( wnd.Status == PoleGenericWindowScript.STATUS.NONE ) {
				yield return null;
			}

			GameObject.Destroy( wnd.gameObject );
		}
	}

	/// <summary>
	/// Rebuilds the list from scratch. The entry to scroll to is chosen in order: the flag from
	/// GetShopCostUpJump first, then m_CenterCatalogID, then the catalog last selected. Example:
	/// with no flag, m_CenterCatalogID at -1 and selected catalog 7, the entry with catalog_id 7 is
	/// centred. If no entry matches, the list does not scroll.
	/// </summary>
	private void Init(SIM_ShopSpecialSelect special)
	{
		m_List.ClearList(true);

		bool bSegregation = false;
		// The flag is read and then cleared at once, so it affects only one rebuild; this happens
		// even when special is null.
		AppGlobal.GetShopCostUpJump( ref bSegregation );
		AppGlobal.SetShopCostUpJump( false );

		if( special == null) return;

		// 位置を記憶
		int i_catalog_id = -1;
		if( m_SelectCatalog != null ) {
			i_catalog_id =m_SelectCatalog.catalog_id;
		}
		if( m_CenterCatalogID >= 0 ) {
			i_catalog_id = m_CenterCatalogID;
		}

		if( bSegregation ) {
			i_catalog_id = 2005600;
		}

		IUIListObject center = null;
		for(int i=0; i<special.catalogs.Length;i++) {
			IUIListObject uiobj = CreateItem( special.catalogs[i] );
			if( special.catalogs[i].catalog_id == i_catalog_id ) {
				center = uiobj;
				// Only an ID found in the new list is stored here; if the target is absent,
				// m_CenterCatalogID keeps its old value.
				m_CenterCatalogID = i_catalog_id;
			}
		}

		if( center != null ) {
			m_List.ScrollToItem( center, 0 );
		}
		// The selection is cleared once it has served to find the scroll target.
		m_SelectCatalog	= null;
		m_SelectItem	= null;

		// キャンペーン
		InitCampaign( special );
	}
	
	/// <summary>
	/// Completion callback for the catalog request. On error the shop exits and nothing is rebuilt.
	/// Otherwise the resource data from the response replaces both AppGlobal.resource and the
	/// shop's resource holder before the list is rebuilt.
	/// </summary>
	private void Setup() {
		if(NetRequestSpecialSelect.IsError()) {
			m_ShopApp.Exit();
			return;
		}
		// リソースを流用
		AppGlobal.resource = NetRequestSpecialSelect.ResponseData.data.resource;
		m_ShopApp.m_Resource.Resource = NetRequestSpecialSelect.ResponseData.data.resource;

		Init( NetRequestSpecialSelect.ResponseData.data);

		// Wait call by parent.
		m_Mode = EXEC_MODE.EM_NORMAL;
	}

	/// <summary>
	/// Waits each frame while the prefetch is BUSY, then uses the prefetched request object in
	/// place of this component's own before Reset and Setup.
	/// </summary>
	private IEnumerator WaitPrefetch() {
		while( CommonPrefetch.Mode == CommonPrefetch.EXEC_MODE.BUSY ) {
			yield return null;
		}

		NetRequestSpecialSelect = CShopPrefetch.s_NetRequestSpecialSelect;
		CommonPrefetch.Reset();
		Setup();
	}

	public void InitialStart() {
		m_Mode = EXEC_MODE.EM_INITIAL_INIT;

		// Any prefetch state other than IDLE takes the prefetched path; a new request is sent only
		// when the state is IDLE.
		if(CommonPrefetch.Mode != CommonPrefetch.EXEC_MODE.IDLE ) {
			StartCoroutine( WaitPrefetch() );
		} else {
			m_ShopApp.m_NetAccess.ProcessNetAccess( NetRequestSpecialSelect, new Shop.Done( Setup ) );
		}
	}

	public void Restart(){
		m_Mode = EXEC_MODE.EM_INIT;
		m_ShopApp.m_NetAccess.ProcessNetAccess( NetRequestSpecialSelect, new Shop.Done( Setup ) );
	}

	/// <summary>
	/// Stores the tapped catalog and item. Both must be non-null to go on, because CallPurchase and
	/// BuySpecial read them.
	/// </summary>
	private void OnSelect( SIM_ShopSpecialSelect.SIM_Catalog catalog, SIM_ShopSpecialSelect.SIM_Catalog.SIM_Item item ) {
		m_SelectCatalog	= catalog;
		m_SelectItem	= item;

		if( m_SelectCatalog == null || m_SelectItem == null ) {
			return ;
		}
		CallPurchase();
	}
	
	// 購入処理
	private void CallPurchase() {
		
		// Example: with 50 CP and a price of 80, the CP purchase flow starts with the current 50;
		// with 80 CP or more, the confirm window opens.
		if(m_ShopApp.m_Resource.Resource.cp < m_SelectItem.price) {
			m_CPPurchaseFlow.Begin(m_ShopApp.m_Resource.Resource.cp, new CPPurchaseFlowScript.Done(DoneCPPurchase));
		} else {
			CallConfirm();
		}
	}

	/// <summary>
	/// After a DONE result, stores the new CP and runs the price check again, so a still-short
	/// balance starts the flow again; other results end the sequence with no message.
	/// </summary>
	public void DoneCPPurchase(CPPurchaseFlowScript.RESULT result, int cp)
	{
		if(result == CPPurchaseFlowScript.RESULT.DONE)
		{
			m_ShopApp.m_Resource.SetCP(cp);
			CallPurchase();
		}
	}

	private void CallConfirm() {
		// Set before the window opens so that its OK reaches CSubBuyConfirm.OnOK.
		m_CurrentSub = m_SubBuyConfirm;
		m_SubBuyConfirm.Call(this, m_SelectCatalog, m_SelectItem );
		return;
	}

	private void BuySpecial() {
		// Sends the ID of the selected item; m_SelectItem must still hold the choice made in
		// OnSelect.
		NetRequestSpecialPurchase.Init( m_SelectItem.id );
		m_ShopApp.m_NetAccess.ProcessNetAccess(NetRequestSpecialPurchase, new Shop.Done(OnCompPurchaseSpecial));
	}

	/// <summary>
	/// On error the list is refetched with no message. On success CP is set from cp_remain, and the
	/// completion text gets the item name in place of [ITEM_01].
	/// </summary>
	private void OnCompPurchaseSpecial() {
		// エラー判定
		if( NetRequestSpecialPurchase.IsError() ) {
			Restart();
			return;
		}

		// ok
		m_ShopApp.m_Resource.SetCP( NetRequestSpecialPurchase.ResponseData.data.cp_remain );

		string msg = MLTable.GetString( 189 );
		msg = msg.Replace( "[ITEM_01]", m_SelectItem.str_name );
		m_CurrentSub = m_SubCompMessage;
		m_SubCompMessage.Call( this, msg );
		// Callback OnOK.
	}

	private void DoneSequence() {
		Restart();
	}

	/// <summary>
	/// Activation refetches the list; deactivation does nothing.
	/// </summary>
	public void Activate(bool bActive) {
		if( bActive ) {
			Restart();
		} else {
		}
	}

	/// <summary>
	/// Keeps the owned-CP label in step with resource changes. OnDestroy removes a new delegate
	/// with the same target and method, which delegate equality treats as the same handler.
	/// </summary>
	private void Start()
	{
		m_ShopApp.m_Resource.m_Delegates.Add( new Shop.ResourceHolder.Changed( OnResourceChanged ) );
	}

	private void OnDestroy()
	{
		m_ShopApp.m_Resource.m_Delegates.Remove( new Shop.ResourceHolder.Changed( OnResourceChanged ) );
	}

	private void OnResourceChanged(SIM_ResourceData resource)
	{
		m_OwnCPNumber.Text = m_ShopApp.m_Resource.Resource.cp.ToString();
	}

	/// <summary>
	/// Records the ID of the centred entry and shows its messages. An empty discount message hides
	/// the sale window with zero scale; otherwise the window is shown stretched to 1.25 on x. With
	/// no nearest entry, both texts are empty and the ID becomes -1.
	/// </summary>
	public void OnChangeCenter() {
		m_CenterCatalogID = -1;
		string infoMsg = string.Empty;
		string saleMsg = string.Empty;
		IUIListObject obj = m_List.GetNearestItem();
		if( obj != null ) {
			ShopSpecialItemScript catalog = obj.gameObject.GetComponentInChildren<ShopSpecialItemScript>();
			if( catalog != null ) {
				m_CenterCatalogID = catalog.m_Catalog.catalog_id;
				infoMsg = HTMLUtility.ProcessNewLine( catalog.m_Catalog.msg );
				saleMsg = HTMLUtility.ProcessNewLine( catalog.m_Catalog.discount_message );
			}
		}

		m_InfoMessage.Text = infoMsg;
		if( saleMsg.Length <= 0 ) {
			m_SaleInfoWindow.transform.localScale = Vector3.zero;
			m_SaleMessage.transform.localScale    = Vector3.zero;
		} else {
			Vector3 size = Vector3.one;
			size.x = 1.25f;
			m_SaleInfoWindow.transform.localScale = size;

			m_SaleMessage.transform.localScale    = Vector3.one;
			m_SaleMessage.Text = saleMsg;
		}

	}
}
