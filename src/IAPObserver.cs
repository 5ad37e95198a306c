/*
 * Runs purchase setup and processing as a singleton state machine polled in Update; every static
 * method goes through m_instance, which Awake sets. StartInitialize leads to INIT, which sends the
 * product-list request. On success, productList_dlgt registers with IAP, queues leftover
 * transaction IDs and requests product details, then moves to SETUP. SETUP waits for
 * IAP.IsProductsDownloaded, copies product info and moves to MAIN. In MAIN, transaction IDs queued
 * by PurchasedMessage are taken one per frame and checked with the server. cpBuy_dlgt then returns
 * the machine to MAIN or sends it to ERROR.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class IAPObserver : MonoBehaviour {
  
  // ステートマネージャです。状態遷移をしています。必要に応じてステートを足して下さい。
  protected enum State {
    WAIT,
    INIT, 
    GET_PRODUCT,
    SETUP,
    MAIN,
    CHECK_RECEIPT,
    ERROR,
  }
  // 成功した時のデリゲートです
  public delegate void SuccessDelegate(IAP.TransactionInfo tinfo, int cp);
  // 失敗した時のデリゲートです
  public delegate void ErrorDelegate(IAP.TransactionInfo tinfo, bool is_dialog, int error_code, string message);
  /// <summary>
  /// Receives true or false from renewProductList_dlgt, according to the request's error check.
  /// </summary>
  public delegate void ProductDelegate(bool result);

	/// <summary>
	/// 未消費のトランザクションをローカルストレージから取得し、IDをキューに入れる処理です
	/// </summary>
	public static void AddLeftTransactionID() {
    uint num = IAP.GetTransactionNum();
    
    if (num > 0) {
      for (int i = 0; i < num; i++) {
        string id = IAP.GetTransactionID(i);
        // Empty IDs are skipped, and findLeftTransactionID keeps repeated calls from adding
        // duplicates.
        if (!string.IsNullOrEmpty(id)) {
          if (!m_instance.findLeftTransactionID(id)) {
            m_instance.m_leftTransactionList.Add(id);
          } else {
            // 既にある
          }
        } else {
        }
      }
    }
  }

  /// <summary>
  /// Clears every delegate and the prepared flag; the next Update in INIT sends the product-list
  /// request. Calling it again restarts setup from that request.
  /// </summary>
  public static void StartInitialize() {
    m_instance.m_prepared = false;
    m_instance.m_successDlgt = null;
    m_instance.m_errorDlgt = null;
    m_instance.m_productDlgt = null;
    m_instance.m_isCpPoolSequence = true;
    m_instance.changeState(State.INIT);
  }

  // public
  public static bool IsPrepared() {
    return m_instance.m_prepared;
  }

  public static bool IsConnecting() {
    return m_instance.m_connecting;
  }

  /// <summary>
  /// Requires both local setup to be complete and the activity to report that payments are
  /// possible.
  /// </summary>
  public static bool IsEnable() {
    return (IsPrepared() && IAP.CanMakePayments());
  }

  /// <summary>
  /// Hands out the array reference itself. cp comes from the last product-list reply, so this
  /// throws NullReferenceException before any reply has arrived.
  /// </summary>
  public static void GetProductInfo(ref IAP.ProductInfo[] info, ref int cp) {
    info = m_instance.m_productInfo;
    cp = m_instance.m_productList.data.cp;
  }

  /// <summary>
  /// Re-requests only the product list; renewProductList_dlgt moves to MAIN without calling
  /// IAP.Create or requesting details again, so m_productInfo is left unchanged.
  /// </summary>
  public static void RenewProductInfo(ProductDelegate pDlgt) {
    m_instance.m_productDlgt = pDlgt;
    m_instance.startGetProduct(m_instance.renewProductList_dlgt);
  }

  /// <summary>
  /// A null delegate leaves the previously set one in place rather than clearing it.
  /// m_isCpPoolSequence stays false until cpBuy_dlgt or the ERROR state sets it back to true.
  /// </summary>
  public static bool SelectProduct(string product_id, SuccessDelegate sDlgt, ErrorDelegate eDlgt) {
    if (sDlgt != null) {
      m_instance.m_successDlgt = sDlgt;
    }
    if (eDlgt != null) {
      m_instance.m_errorDlgt = eDlgt;
    }

    m_instance.m_isCpPoolSequence = false;
    
    return IAP.SelectProduct(product_id);
  }

  public static bool SelectProductByIndex(int index, SuccessDelegate sDlgt, ErrorDelegate eDlgt) {
    if (sDlgt != null) {
      m_instance.m_successDlgt = sDlgt;
    }
    if (eDlgt != null) {
      m_instance.m_errorDlgt = eDlgt;
    }

    m_instance.m_isCpPoolSequence = false;
    
    // m_productInfo is filled in SETUP and is null until then.
    return IAP.SelectProduct(m_instance.m_productInfo[index].productID);
  }
  

  /// <summary>
  /// Queued here so the transaction is processed from Update, only while in MAIN.
  /// </summary>
  protected void PurchasedMessage(string transaction_id) {
    //　ここでキューに入れて、Updateでデキューして処理する
    m_purchasedQueue.Enqueue(transaction_id);
  }
  

  /// <summary>
  /// Reports to the error delegate with is_dialog false and code 0. The stored transaction is
  /// removed whether or not a delegate is set.
  /// </summary>
  protected void FailedMessage(string transaction_id) {
    if (m_errorDlgt != null) {
      IAP.TransactionInfo tinfo = new IAP.TransactionInfo();
      IAP.GetTransactionInfo(transaction_id, ref tinfo);
      m_errorDlgt(tinfo, false, 0, string.Empty);      
    }

    //ローカルストレージから消去
    IAP.FinishTransaction(transaction_id);
  }


  /// <summary>
  /// Handled exactly as a failure: it is reported as an error and removed from storage.
  /// </summary>
  protected void RestoreMessage(string transaction_id) {
    if (m_errorDlgt != null) {
      IAP.TransactionInfo tinfo = new IAP.TransactionInfo();
      IAP.GetTransactionInfo(transaction_id, ref tinfo);
      m_errorDlgt(tinfo, false, 0, string.Empty);      
    }

    //ローカルストレージから消去
    IAP.FinishTransaction(transaction_id);
  }

  protected void changeState(State st) {
    Debug.Log("IAPObserver:change State " + st.ToString());
    this.m_state = st;
  }

  protected bool findLeftTransactionID(string id) {
    foreach (string a in m_leftTransactionList) {
      if (a == id) {
        return true;
      }
    }
    return false;
  }

  /// <summary>
  /// Shows the indicator and sets m_connecting; the callback stops the indicator and clears the
  /// flag.
  /// </summary>
  protected void startGetProduct(ServerWebRequest.ResponseDelegate dlgt) {
      ServerWebAccessMain.Wakeup();
      ServerWebRequest req = SimCpProductListApple.callDelegate(true, dlgt, null);
      ServerWebAccessMain.Request(req);
      
      IndicatorView.Start();
      m_connecting = true;
  }

  protected SimCpProductListApple.Response m_productList;
  /// <summary>
  /// On an error code it moves to ERROR; otherwise it prepares IAP and moves to SETUP. The
  /// indicator is stopped and m_connecting cleared in both branches.
  /// </summary>
  protected CIResponse productList_dlgt(ServerWebRequest req) {
    m_productList = new SimCpProductListApple.Response();
    SimCpProductListApple.Parse(req.stReturn, m_productList);
    if (ServerWebAccessMain.IsErrorErrorCode(m_productList.res_code)) { // Error
      changeState(State.ERROR);
    }
    else {
      // Must come before the AddProductID loop, because Create clears IAP's product ID list.
      IAP.Create("IAPObserver");
      
      AddLeftTransactionID();
      
      string[] l = m_productList.data.products;
      foreach (string a in l) {
        IAP.AddProductID(a);
      }
      IAP.RequestProductsData();   
      
      // RequestProductsData has just reset IAP's loaded flag, so SETUP waits for the detail reply.
      changeState(State.SETUP);
    }
    IndicatorView.Stop();
    m_connecting = false;
    
    return m_productList;
  }

  protected CIResponse renewProductList_dlgt(ServerWebRequest req) {
    m_productList = new SimCpProductListApple.Response();
    SimCpProductListApple.Parse(req.stReturn, m_productList);
    if (ServerWebAccessMain.IsErrorErrorCode(m_productList.res_code)) { // Error
      changeState(State.ERROR);
      if (m_productDlgt != null) {
        m_productDlgt(false);
      }
    }
    else {
      if (m_productDlgt != null) {
        m_productDlgt(true);
      }
      m_prepared = true;
      changeState(State.MAIN);
    }
    IndicatorView.Stop();
    m_connecting = false;

    return m_productList;
  }

  protected SimCpBuyApple.Response m_buyResp;
  /// <summary>
  /// Code 0 calls the success delegate with the returned cp, moves to MAIN and finishes the
  /// transaction. Code 71000 reports an error with a dialog and still finishes the transaction. Any
  /// other code reports an error but keeps the transaction in storage and in m_leftTransactionList.
  /// </summary>
  protected CIResponse cpBuy_dlgt(ServerWebRequest req) {
    m_buyResp = new SimCpBuyApple.Response();
    SimCpBuyApple.Parse(req.stReturn, m_buyResp);
    
    switch (m_buyResp.res_code) {
    case 0:
      // CP制限解除
      if (m_successDlgt != null) {
        m_successDlgt(m_transactionInfo, m_buyResp.data.cp);
      }
      changeState(State.MAIN);
      finishTransaction(m_transactionInfo.transactionID);
      break;

    case 71000:
      changeState(State.ERROR);
      if (m_errorDlgt != null) {
        m_errorDlgt(m_transactionInfo, true, m_buyResp.res_code, m_buyResp.error);
      }
      finishTransaction(m_transactionInfo.transactionID);
      break;
      
    default:
      changeState(State.ERROR);
      if (m_errorDlgt != null) {
        m_errorDlgt(m_transactionInfo, true, m_buyResp.res_code, m_buyResp.error);
      }
      break;
    }
    m_instance.m_isCpPoolSequence = true;
    
    IndicatorView.Stop();
    m_connecting = false;
    return m_buyResp;
  }
  
  public void QuitApplication() {
    Application.Quit();
  }

  /// <summary>
  /// True after SETUP completes or after a successful renew.
  /// </summary>
  protected bool m_prepared = false;
  protected bool m_connecting = false;
  protected bool m_isCpPoolSequence;
  protected State m_state = State.INIT;
  
  protected IAP.ProductInfo[] m_productInfo;

  /// <summary>
  /// The transaction under server check, set by checkPurchasedQueue and read by cpBuy_dlgt.
  /// </summary>
  protected IAP.TransactionInfo m_transactionInfo;
  protected byte[] m_receipt;
  protected Queue<string> m_purchasedQueue;
  protected List<string> m_leftTransactionList;
  protected SuccessDelegate m_successDlgt;
  protected ErrorDelegate m_errorDlgt;
  protected ProductDelegate m_productDlgt;
 
  /// <summary>
  /// Static calls before Awake throw NullReferenceException because m_instance is still null.
  /// </summary>
  void Awake() {
    m_instance = this;
    m_purchasedQueue = new Queue<string>();
    m_leftTransactionList = new List<string>();
  }

  // Use this for initialization
  void Start () {
    // Overrides the INIT initializer, so nothing runs until StartInitialize.
    changeState(State.WAIT);
  }
  
  // Update is called once per frame
  void Update () {
    switch (m_state) {
    case State.WAIT:
      // Do Nothing
      break;
      
    case State.INIT:
      startGetProduct(productList_dlgt);
      
      // Changing state immediately means the request is sent only once.
      changeState(State.GET_PRODUCT);
      break;
      
    case State.GET_PRODUCT:
      // Do Nothing
      break;
      
    case State.SETUP:
      if (IAP.IsProductsDownloaded()) {
        // プロダクト情報設定
        m_productInfo = new IAP.ProductInfo[m_productList.data.products.Length];
        for (int i = 0; i < m_productList.data.products.Length; ++i) {
          IAP.GetProductInfo(m_productList.data.products[i], ref m_productInfo[i]);
        }
        
        m_prepared = true;
        changeState(State.MAIN);
      }
      break;

    case State.MAIN:
      checkPurchasedQueue();
      break;

    case State.CHECK_RECEIPT:
      // Do Nothing
      break;
      
    case State.ERROR:
      // Stays in ERROR until ErrorDialog's last status is OK, and resets m_isCpPoolSequence on
      // every frame in this state.
      if (ErrorDialog.GetLastStatus() == ErrorDialog.EndStatus.OK) {
        changeState(State.WAIT);
      }
      m_instance.m_isCpPoolSequence = true;
      break;
    }
  }

  void OnDestroy() {
    IAP.Destroy();
    // After this, static calls throw until another instance runs Awake.
    m_instance = null;
  }


  /// <summary>
  /// The result of IAP.FinishTransaction is ignored; the ID is removed from m_leftTransactionList
  /// either way.
  /// </summary>
  protected void finishTransaction(string id) {
    //ローカルストレージから消去
    if (IAP.FinishTransaction(id)) {
    } else {
    }

    // 管理情報からも消す
    m_leftTransactionList.Remove(id);
  }

  /// <summary>
  /// Takes at most one ID per call. If the lookup fails, the ID is dropped and the state stays
  /// MAIN.
  /// </summary>
  protected void checkPurchasedQueue() {
    if (m_purchasedQueue.Count > 0) {
      string transaction_id = m_purchasedQueue.Dequeue();

      m_transactionInfo = new IAP.TransactionInfo();        
      if (IAP.GetTransactionInfo(transaction_id, ref m_transactionInfo)) {
        startCpBuy();
      
        changeState(State.CHECK_RECEIPT);
      
        IndicatorView.Start();
      } else {
        // ローカルから情報が取得出来ない
      }
    }
  }

  protected static IAPObserver m_instance;
  private static bool is_KindleFireHD = false;
  
  private string getItemDetailListRecieved_msg = "getItemDetailListRecieved";
  private string initiatePurchaseResultRecieved_msg = "initiatePurchaseResultRecieved";


  protected void startCpBuy()
	{
  }

  protected void startCpBuy_Google(){
  }


  protected void startCpBuy_Amazon()
  {
  }
}
