/*
 * Connects in-app purchasing to the Android activity through Unity's
 * AndroidJavaClass/AndroidJavaObject calls and to the game server through ServerWebAccessMain
 * requests. All state is static and shared. Create clears the product IDs, AddProductID collects
 * them, and RequestProductsData sends them so that updateProductList can fill productinfo_list. A
 * purchase runs as a chain of callbacks: SelectProduct, then updateToken, then a token refresh
 * request, then startPurchase, which calls the activity's StartPurchase. Product data must be
 * loaded before SelectProduct, because startPurchase looks up select_product_id in
 * productinfo_list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class IAP : MonoBehaviour {
	/// <summary>
	/// Set by SelectProduct and read at the end of the chain in startPurchase, so a second
	/// SelectProduct before the chain finishes replaces it.
	/// </summary>
	private static string select_product_id;
	/// <summary>
	/// Grows with each AddProductID call and is emptied only by Create.
	/// </summary>
	private static System.Collections.ArrayList productid_list = new System.Collections.ArrayList();
	/// <summary>
	/// Keeps the parsed start-purchase response across the token refresh request that sits between
	/// updateToken and startPurchase.
	/// </summary>
	private static System.Collections.Generic.Dictionary<string, object> start_purchase_dist;

	/// <summary>
	/// Returns whatever the activity's canMakePayments reports; the initial true is always
	/// overwritten.
	/// </summary>
	static public bool CanMakePayments() {
		bool result = true;
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		
		result = (bool)activity.Call<bool>("canMakePayments");
		return result;
	}

	static public void Create(string gameObjectName) {
		// Clearing first means product IDs from an earlier Create are not sent again by
		// RequestProductsData.
		productid_list.Clear();

		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		activity.Call("setRecieverClass", gameObjectName);
	}

	static public void Destroy() {
	}
	
	static public void AddProductID(string pid) {
		productid_list.Add(pid);
	}
	
	static public void RequestProductsData() {
		string idlist = string.Empty;

		int max = productid_list.Count;
		// Joins IDs with commas and no trailing comma, e.g. ["a","b","c"] gives "a,b,c"; an empty
		// list gives an empty string.
		for ( int i = 0; i < max; ++i ) {
			idlist += productid_list[i];
			if (i != (max-1)) {
				idlist += ",";
			}
		}

		// The reply is handled by updateProductList, which is what sets m_isloaded back to true.
		ServerWebRequest req = SimCpGetProductListDetailAndroid.callDelegate(idlist, true, updateProductList, null);
		ServerWebAccessMain.Request(req);

		m_isloaded = false;
	}

	/// <summary>
	/// Set true by updateProductList both on success and on a failed result code, so it means a
	/// reply arrived, not that the data is valid.
	/// </summary>
	static bool m_isloaded = false;
	/// <summary>
	/// Keyed by entitlement_id from the product detail reply.
	/// </summary>
	static Dictionary<string, ProductInfo> productinfo_list = new Dictionary<string, ProductInfo>();
	static public bool IsProductsDownloaded() {
		return m_isloaded;
	}

//構造体  
public struct ProductInfo {
  public bool valid;
  public string productID;
  public string name;
  public string price;
  public float priceRaw;
  public string currencyCode;
  public string sellID;
}
	
	/// <summary>
	/// Reads by dictionary indexer, so pid must be a key stored by updateProductList or a
	/// KeyNotFoundException is thrown.
	/// </summary>
	static public bool GetProductInfo(string pid, ref ProductInfo info) {
		info = productinfo_list[pid];
		return false;
	}

  //構造体  
  public struct TransactionInfo {
    public string transactionID;
    public string productID;
    public System.IntPtr receiptPtr;
    public uint receiptSize;
    public string receipt;
  }

  /// <summary>
  /// Returns true as soon as the first request is queued; the outcome arrives later through the
  /// callback chain and the activity.
  /// </summary>
  static public bool SelectProduct(string pid) {
		PurchaseStartDialogue();
    select_product_id = pid;
		
		ServerWebAccessMain.Wakeup();
		ServerWebRequest req = SimCpStartPurchase.callDelegate(pid, true, updateToken, null);
		ServerWebAccessMain.Request(req);

    return true;
  }

  static public uint GetTransactionNum() {
    return 0;
  }

  static public string GetTransactionID(int idx) {
    return string.Empty;
  }

  static public bool GetTransactionInfo(string tid, ref TransactionInfo info) {
    return false;
  }

  static public bool FinishTransaction(string tid) {
    return false;
  }

  static public void ForceFinishTransactionAll() {
    return;
  }

	/// <summary>
	/// Parses the reply and turns each "detail" element into a ProductInfo. For example,
	/// {entitlement_id:"gem100", item_id:"777", disp_name:"Gems", retail:"120"} is stored under
	/// "gem100" with sellID "777", price "120" and valid true. A repeated entitlement_id overwrites
	/// the earlier entry.
	/// </summary>
	static private CIResponse updateProductList(ServerWebRequest req) {
		SimCpGetProductListDetailAndroid.Response ret = new SimCpGetProductListDetailAndroid.Response();
		CIResponse d = new CIResponse();

		string jsonstring = req.stReturn;
		ServerSimpleJSON jsondata = new ServerSimpleJSON(jsonstring, true);
		System.Collections.Generic.Dictionary<string, object> dict = jsondata.parse();
		if (ServerUtility.CheckResultCode(dict, ret) != 0) {
			m_isloaded = true;
			return d;
		}

		var array = dict["detail"] as System.Collections.Generic.List<object>;

		Dictionary<string,object> dict2;
		int max = array.Count;
		for(int i = 0; i < max;++i)
		{
			ProductInfo info = new ProductInfo();

			dict2 = array[i] as Dictionary<string,object>;

			info.name = System.Convert.ToString(dict2["disp_name"]);
			string pri = System.Convert.ToString(dict2["retail"]);
			if (pri != null) {
				info.price = pri;
			} 
			info.productID = System.Convert.ToString(dict2["entitlement_id"]);
			info.valid = true;
			info.sellID = System.Convert.ToString(dict2["item_id"]);
			productinfo_list[System.Convert.ToString(dict2["entitlement_id"])] = info;
		}

		d.res_code = 0;
		m_isloaded = true;
		
		return d;
	}

	/// <summary>
	/// Supplies the refresh token that updateToken sends to the server.
	/// </summary>
	static private string getRefreshToken() {
			AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
			
			string s = (string)activity.Call<string>("getRefreshToken");
			return s;
	}

	/// <summary>
	/// Hands the access and refresh tokens from the refresh reply back to the activity before the
	/// purchase starts.
	/// </summary>
	static private void updateInternalToken(string acc_token, string ref_token) {
			AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
			
			activity.Call("updateInternalToken", acc_token, ref_token);

	}

	static private void PurchaseStartDialogue() {
			AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
			
			activity.Call("PurchaseStartDialogue");
	}



	/// <summary>
	/// Second step of the purchase chain. It saves the start-purchase reply and then requests a
	/// token update, with startPurchase as the callback. A failing result code ends the chain here.
	/// </summary>
	static private CIResponse updateToken(ServerWebRequest req) {
		SimCpGetProductListDetailAndroid.Response ret = new SimCpGetProductListDetailAndroid.Response();
		CIResponse d = new CIResponse();
		
		string jsonstring = req.stReturn;
		ServerSimpleJSON jsondata = new ServerSimpleJSON(jsonstring, true);
		System.Collections.Generic.Dictionary<string, object> dict = jsondata.parse();
		if (ServerUtility.CheckResultCode(dict, ret) != 0) {
			return d;
		}
		
	  // Must be stored before the next request, because startPurchase reads it instead of its own
	  // reply for the purchase fields.
	  start_purchase_dist = dict;
		
		ServerWebAccessMain.Wakeup();
		string refresh_token = getRefreshToken();
		ServerWebRequest req2 = SimCpUpdateToken.callDelegate(refresh_token  , true, startPurchase, null);
		ServerWebAccessMain.Request(req2);
	
		d.res_code = 0;
		
		return d;
	}

	/// <summary>
	/// Final step of the chain. The reply's "json" field is itself a JSON string and is parsed a
	/// second time to get the new tokens. The purchase fields come from the saved start-purchase
	/// reply and from the selected product.
	/// </summary>
	static private CIResponse startPurchase(ServerWebRequest req) {
		SimCpGetProductListDetailAndroid.Response ret = new SimCpGetProductListDetailAndroid.Response();
		CIResponse d = new CIResponse();
		
		string jsonstring = req.stReturn;
		ServerSimpleJSON jsondata = new ServerSimpleJSON(jsonstring, true);
		System.Collections.Generic.Dictionary<string, object> dict = jsondata.parse();
		if (ServerUtility.CheckResultCode(dict, ret) != 0) {
			return d;
		}

    string itemid;
    string uniqid;
    string label;
    string custominfo;
    string username;
    string userid;
    string price;

    string json = System.Convert.ToString(dict["json"]);
		ServerSimpleJSON jsondata2 = new ServerSimpleJSON(json, true);
		System.Collections.Generic.Dictionary<string, object> dict2 = jsondata2.parse();
    string s = System.Convert.ToString(dict2["access_token"]);
    string s2 = System.Convert.ToString(dict2["refresh_token"]);
		updateInternalToken(s, s2);

    // From here on, dict is the saved start-purchase reply, not the token reply.
    dict = start_purchase_dist;
    itemid = System.Convert.ToString(dict["item_id"]); 
    uniqid = System.Convert.ToString(dict["uniq_id"]); 

    AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
    AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
    
    ProductInfo info = productinfo_list[select_product_id];
    price = System.Convert.ToString(info.price);
    label = info.name;

    username = System.Convert.ToString(dict["uname"]);
    userid = System.Convert.ToString(dict["uid"]); 

		string kcid = WWW.EscapeURL(ServerComWork.UserPrefs.GetKCID());
    // World ID, a colon, then the URL-escaped KCID, e.g. world 3 and KCID "abc" give "3:abc".
    custominfo = System.Convert.ToString(ServerComWork.UserPrefs.GetWorldID()) + ":" + kcid; 
    string service = "https://" + ServerComWork.stSimFqdn;
    
    // AndroidJavaObject.Call passes arguments by position, so this order must match the Java
    // method's parameters.
    activity.Call("StartPurchase", itemid, uniqid, userid, username, price, label, custominfo, service);

		d.res_code = 0;

		return d;
	}

  static public void saveTransaction(string tid, string param) {
  }
};
