/*
 * Lists the store's CP products in a scroll list and reports which one the player picked.
 * CPPurchaseWindowScript creates the panel from a prefab in Awake and forwards the panel's buy and
 * cancel callbacks before destroying itself. The panel does nothing until SetInitData reaches its
 * Init, which blocks input, subscribes to CP changes and asks IAPObserver to renew product info.
 * When that request answers, ProductDelegate drops the input block, filters out invalid products,
 * orders the rest by the number found in their product IDs and clones the hidden item template
 * once per product. TapBuy then passes the CPPurchaseDesc of the nearest list item upward, and the
 * two request classes adapt the CP shop exec and select calls to Shop.INetAccessRequest.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pairs a product with its position in the sorted list; CPPurchaseItemScript.SetInitData builds it
/// and the buy callbacks pass it along unchanged.
/// </summary>
public class CPPurchaseDesc
{
    public int					m_Index;				// 商材表上で保持しているindex
    public IAP.ProductInfo		m_ProductInfo;			// 商品情報
    public CPPurchaseDesc(int index, IAP.ProductInfo info)
    {
        m_Index			= index;
        m_ProductInfo	= info;
    }
}

[AddComponentMenu("")]
public class CPPurchaseItemScript : MonoBehaviour
{
    public SystemText_Active2Script		m_Text;					// 商品名テキスト
    public CPPurchaseDesc				m_Desc = null;			// 商品情報

    public void SetInitData(int index, IAP.ProductInfo productInfo)
    {
        m_Desc = new CPPurchaseDesc(index, productInfo);
        // Removes the last two characters of the store's price string and appends 元, so the price
        // needs at least two characters; e.g. "1200" becomes "12元".
        string price = productInfo.price.Substring(0, productInfo.price.Length - 2) + "元";
        m_Text.Text = productInfo.name + "　" + price;
    }
}

namespace CPPurchase
{
    /// <summary>
    /// Adapter for the CP shop exec call; Init must set the entitlement ID before CreateRequest,
    /// otherwise the request is sent with 0.
    /// </summary>
    public class CNetCPShopExecRequest : Shop.INetAccessRequest 
    {
        protected int						m_EntitlementID		   = 0;
        protected SimCPShopExecResponse		m_Response = new SimCPShopExecResponse();

        public SimCPShopExecResponse ResponseData{ get{return m_Response;} }

        public void Init(int id){ m_EntitlementID = id; }
        public override CIResponse GetCIResponse()                   { return m_Response; }
        public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt) { return SimCPShopExec.callDelegate(true, dlgt, m_EntitlementID); }
        public override string LoadResponseFile()
        {
            // Instantiates a copy of the loaded TextAsset so its text can be read, then drops the
            // reference and unloads unused assets.
            TextAsset file = UnityEngine.Object.Instantiate(ResourceManager.Load("lormenia_response/DbgCPShopExec", typeof(TextAsset)) ) as TextAsset;
            string tmp = file.text;
            file = null;
            Resources.UnloadUnusedAssets();
            return tmp; // 文字列が消えちゃうのでコピー
        }
        /// <summary>
        /// Fills the same response object that ResponseData and GetCIResponse return, so callers
        /// read the parsed result from that one instance.
        /// </summary>
        public override void            Parse(Dictionary<string, object>                                  dict) { m_Response.Parse(dict); }
    }

    /// <summary>
    /// Same pattern as the exec request, but CreateRequest sends no ID and a different local
    /// response file is read.
    /// </summary>
    public class CNetCPShopSelectRequest : Shop.INetAccessRequest 
    {
        protected int						m_ID			   = 0;
        protected SimCPShopSelectResponse	m_Response = new SimCPShopSelectResponse();

        public SimCPShopSelectResponse ResponseData{ get{return m_Response;} }

        public override CIResponse GetCIResponse()                   { return m_Response; }
        public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt) { return SimCPShopSelect.callDelegate(true, dlgt); }
        public override string LoadResponseFile()
        {
            TextAsset file = UnityEngine.Object.Instantiate(ResourceManager.Load("lormenia_response/CPShopSelect", typeof(TextAsset)) ) as TextAsset;
            string tmp = file.text;
            file = null;
            Resources.UnloadUnusedAssets();
            return tmp; // 文字列が消えちゃうのでコピー
        }
        public override void            Parse(Dictionary<string, object>                                  dict) { m_Response.Parse(dict); }
    }
}

/// <summary>
/// Shows the product list and the player's CP, and reports a choice through m_DlgtOnBuy and a
/// cancel through m_DlgtOnCancel, which CPPurchaseWindowScript assigns.
/// </summary>
[AddComponentMenu("")]
public class CPPurchasePanelScript : MonoBehaviour
{
    public GameObject                     m_PrefabListItem;
    public ShopUIScrollList				  m_List;					// リスト
    public SpriteText				      m_OwnCPNum;			    // 所持CP	    
    public UIButton				          m_BtnBuy;				    // 完了ボタン
    protected Shop.ResourceHolder		  m_DelegateResource;		// 変更通知を受けるリソースホルダ

    public ShopNetAccessScript			  m_NetAccess;              // 入力ブロック用
    public delegate void BuyCallback  (CPPurchaseDesc desc); // 完了通知
    public delegate void Callback     (); // 完了通知

    public BuyCallback					  m_DlgtOnBuy;				// 購入通知
    public Callback						  m_DlgtOnCancel;			// キャンセル通知
    protected GameObject				  m_Block;					// 入力ブロック用

    /// <summary>
    /// Sorting record: m_Key is the number taken from the product ID, computed once per product
    /// before the sort.
    /// </summary>
    public class CProduct
    {
        public int						  m_Key;					// 並び順を決めるキー
        public IAP.ProductInfo			  m_ProductInfo;			// 商品情報
    }

    /// <summary>
    /// m_PrefabListItem is the template that ProductDelegate clones, so it is kept inactive on both
    /// Awake and OnEnable; each clone is activated after Instantiate.
    /// </summary>
    private void HideTemplate()
    {
        if ( m_PrefabListItem != null && m_PrefabListItem.gameObject != null ) {
            m_PrefabListItem.SetActive(false);
        }
    }

    void Awake()
    {
        HideTemplate();
    }

    void OnEnable()
    {
        HideTemplate();
    }

    // 入力ブロック有効が作成
    protected GameObject CreateBlock()
    {
        // blockを出す
        GameObject block = new GameObject("Block Input");
        // The block is a 4096 by 4096 clear UIButton on the GUI layer, parented to the panel at z
        // = -9.9; it stays until ProductDelegate destroys it when product info arrives.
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
    // 所持CPを設定
    public void Init(int cp, Shop.ResourceHolder Resource = null)
    {
        // 所持CPを反映
        m_OwnCPNum.Text = cp.ToString();

        // 変更通知を受けるリソースホルダを設定
        m_DelegateResource = Resource;
        // Subscribing lets OnResourceChanged overwrite the CP text whenever the holder reports a
        // change; OnDestroy removes the same delegate so the holder stops calling this panel once
        // it is gone.
        if( m_DelegateResource != null )
        {
            m_DelegateResource.m_Delegates.Add( OnResourceChanged );
        }
        // The block is created before the renew request, so input is already blocked even if
        // ProductDelegate is called back right away.
        m_Block		   = CreateBlock();
        IAPObserver.RenewProductInfo(ProductDelegate);
    }

    protected void OnDestroy()
    {
        if ( m_DelegateResource != null )
        {
            m_DelegateResource.m_Delegates.Remove( OnResourceChanged );
        }
    }

    protected void OnResourceChanged(SIM_ResourceData resource)
    {
        m_OwnCPNum.Text = resource.cp.ToString();
    }

    protected int FindProductKey(IAP.ProductInfo info)
    {
        // Takes the first run of digits, with an optional leading minus, from the product ID:
        // "cp_120" gives 120 and "cp-5" gives -5. No digits, or a number too large for an int,
        // gives 0, so such products sort together at key 0.
        string pattern = @"-?[0-9]+";
        System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(pattern);
        System.Text.RegularExpressions.Match m = r.Match(info.productID);
        if (m.Success == false)
        {
            return 0;
        }
        int value = 0;
        if (Int32.TryParse(m.Value, out value))
        {
            return value;
        }
        return 0;
    }

    // 並び順判定
    protected int Sort_ProductInfo(CProduct a, CProduct b)
    {
        // Ascending by key: keys 120 and 600 give -480, so 120 comes first. List.Sort is not
        // stable, so products with equal keys may come in any order.
        return a.m_Key - b.m_Key;
    }

    // アイテム情報受信
    private void ProductDelegate( bool result )
    {
        // The block is removed and the list cleared before any result check, so a failed or
        // disabled request still unblocks input and leaves an empty list.
        if ( m_Block != null )
        {
            Destroy( m_Block );
            m_Block = null;           // blockをDestroyしたのでnullを入れて解釈を減らす
        }
        m_List.ClearList(true);
        if( result == false ) { return; }
        if (IAPObserver.IsEnable() == false) { return; }

        // 商品情報
        IAP.ProductInfo[] productInfoList = null;
        int currentCP = 0;
        // Fills the product array and the current CP through ref arguments; the CP text is then
        // refreshed from this value.
        IAPObserver.GetProductInfo(ref productInfoList, ref currentCP);

		m_OwnCPNum.Text = currentCP.ToString();

        List<CProduct> prodcutList = new List<CProduct>();
        for (int i = 0; i < productInfoList.Length; ++i)
        {
            if (productInfoList[i].valid == false) { continue; } // 無効なものは除外

            CProduct item = new CProduct();
            item.m_Key = FindProductKey(productInfoList[i]);
            item.m_ProductInfo = productInfoList[i];
            prodcutList.Add(item);
        }

        // Nothing is shown when every product is invalid.
        if (prodcutList.Count <= 0) { return; }

        prodcutList.Sort(Sort_ProductInfo);

        for (int i = 0; i < prodcutList.Count; ++i)
        {
            // Clones the hidden template and activates the clone.
            GameObject obj = Instantiate(m_PrefabListItem) as GameObject;
            obj.SetActive( true );
            CPPurchaseItemScript itemScript = obj.GetComponentInChildren<CPPurchaseItemScript>();
            if (itemScript)
            {
                // Each item stores its index in the sorted list, not its index in the array from
                // IAPObserver, as CPPurchaseDesc.m_Index.
                itemScript.SetInitData(i, prodcutList[i].m_ProductInfo);
            }
            m_List.AddItem(obj);
        }
    }

    // 購入押下
    protected void TapBuy()
    {
        // 現在選択中のアイテム情報を得る
        IUIListObject select = m_List.GetNearestItem();
        // The item returned by GetNearestItem is the one bought; with no item, or no
        // CPPurchaseItemScript under it, the tap does nothing.
        if (select == null) { return; }

        CPPurchaseItemScript item = select.gameObject.GetComponentInChildren<CPPurchaseItemScript>();
        if (item == null) { return; }

        if (m_DlgtOnBuy != null)
        {
            m_DlgtOnBuy(item.m_Desc);
        }
    }

    // キャンセル押下
    protected void TapCancel()
    {
        if (m_DlgtOnCancel != null)
        {
            m_DlgtOnCancel();
        }
    }
}

/// <summary>
/// Owns one panel instance: Awake creates it from the prefab and routes its buy and cancel
/// callbacks through OnBuy and OnCancel.
/// </summary>
[AddComponentMenu("")]
public class CPPurchaseWindowScript : MonoBehaviour
{
    public GameObject				m_prefabCPPurchasePanel;    
    public delegate void BuyCallback(CPPurchaseDesc desc);
    public delegate void Callback ();

    public BuyCallback				m_DlgtOnBuy;		        // 購入通知
    public Callback					m_DlgtOnCancel;		        // キャンセル

    protected CPPurchasePanelScript	m_Panel;			        // パネル

    void Awake()                                                // Awake関数　スクリプトの起動時に最初に呼び出される
    {
        GameObject go = Instantiate(m_prefabCPPurchasePanel) as GameObject;
        if (go == null){return;}
        go.transform.parent      = transform;
        go.transform.localPosition = Vector3.zero;
        // If the prefab has no CPPurchasePanelScript, m_Panel stays null and SetInitData does
        // nothing.
        m_Panel = go.GetComponent< CPPurchasePanelScript >();
        if (m_Panel)
        {
            m_Panel.m_DlgtOnBuy = OnBuy;
            m_Panel.m_DlgtOnCancel = OnCancel;
        }
    }

    /// <summary>
    /// 初期データセット
    /// </summary>
    /// <param name="cp">ユーザの所持CP量</param>
    /// <param name="Resource">リソースホルダCPを常にレア表示するようになる</param>
    public void SetInitData(int cp, Shop.ResourceHolder Resource = null)
    {
        if( m_Panel != null )
        {
            m_Panel.Init(cp, Resource);
        }
    }

    // 購入通知
    private void OnBuy(CPPurchaseDesc desc)
    {
        if ( m_DlgtOnBuy != null )
        {
            m_DlgtOnBuy(desc);
        }
        // The caller's callback runs before the window is destroyed, on both the buy and the
        // cancel path.
        Destroy(gameObject);
    }
    // キャンセル通知
    private void OnCancel()
    {
        if ( m_DlgtOnCancel != null )
        {
            m_DlgtOnCancel();
        }
        Destroy(gameObject);
    }
}
