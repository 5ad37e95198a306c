/*
 * Keeps pending purchase transactions in a single PlayerPrefs string of the form
 * "tid=param&tid=param". Every method reads and splits that string again; nothing is cached except
 * the key. getTransactionInfo expects each param to be a URL-escaped "productID=receipt".
 * setPrefKey changes which entry every later call reads and writes.
 */
using UnityEngine;

public class IAPAndroidTransactionManager
{
	/// <summary>
	/// Name of the PlayerPrefs entry; setPrefKey replaces it.
	/// </summary>
	private static string prefKey = "SelvarexIAP";

	/// <summary>
	/// Adds an entry only if tid is not already stored; an existing entry keeps its old param. When
	/// rewriting, elements with no '=' after the first character are dropped, e.g. "a=1&amp;junk"
	/// plus set("b","2") gives "a=1&amp;b=2".
	/// </summary>
	public static void set(string tid, string param) {
		string param_list = PlayerPrefs.GetString(prefKey);
	    string[] param_array = param_list.Split('&');
	
	    bool already_tid = false;
	    foreach (string transaction_data in param_array) {
	        string[] data = transaction_data.Split('=');
	        if (data[0].CompareTo(tid) == 0) {
	            already_tid = true;
	            break;
	        }
	    }
	
	    string s = string.Empty;
	    if (!already_tid) {
		    foreach (string transaction_data in param_array) {
					int idx = transaction_data.IndexOf('=');
					if (idx > 0) {
		        s += transaction_data +"&";
					}
		    }
		    // param must not contain a raw '&' or '=', because every reader splits on both
		    // characters.
		    s += tid +"="+ param;
		    PlayerPrefs.SetString(prefKey, s);
		} else {
		    //すでにトランザクション情報がセーブ済み
		}
	}

  /// <summary>
  /// Rebuilds the string from every entry whose key differs, then trims the trailing '&amp;', e.g.
  /// "a=1&amp;b=2" minus "a" gives "b=2&amp;", then "b=2". Removing the only entry leaves an empty
  /// string.
  /// </summary>
  public static void deleteTransaction(string tid) {
    string param_list = PlayerPrefs.GetString(prefKey);
    string[] param_array = param_list.Split('&');

    string s = string.Empty;
    foreach (string transaction_data in param_array) {
      string[] data = transaction_data.Split('=');
      if (data[0].CompareTo(tid) != 0) {
        s += transaction_data +"&";
      }
    }
    
    string s2 = string.Empty;
    if (s.Length > 0) {
      s2 = s.Substring(0, s.Length-1);
    } else {
    }
    PlayerPrefs.SetString(prefKey, s2);
  }

  /// <summary>
  /// Counts entries that contain '='. If any element lacks one, the store is rewritten with only
  /// the valid entries. An empty store splits into a single "" element, so it counts 0 and is
  /// written back as "".
  /// </summary>
  public static uint getTransactionNum() {
    string param_list = PlayerPrefs.GetString(prefKey);
    string[] param_array = param_list.Split('&');
    bool err_data = false;
    int remain_data = 0;
    string remain_list = string.Empty;
    foreach (string transaction_data in param_array) {
      if (transaction_data.IndexOf('=') < 0) {
        err_data = true;
      }
      else {
        remain_data++;
        remain_list += transaction_data +"&";
      }
    }
    int param_array_length = param_array.Length;

    string param_list2 = string.Empty;
    if (err_data) {
      param_array_length = remain_data;
      if (remain_list.Length > 0) {
        param_list2 = remain_list.Substring(0, remain_list.Length-1);
      }
      PlayerPrefs.SetString(prefKey, param_list2);
    } else {
      //書き換え不要
      param_list2 = param_list;
    }
    return (uint)param_array_length;
  }

  /// <summary>
  /// Indexes match getTransactionNum's count only because that call removes malformed elements. An
  /// idx outside the split array throws IndexOutOfRangeException.
  /// </summary>
  public static string getTransactionID(int idx) {
    string param_list = PlayerPrefs.GetString(prefKey);
    string[] param_array = param_list.Split('&');
    string d = param_array[idx];
    string[] data = d.Split('=');

    return data[0];
  }

  /// <summary>
  /// Unescapes the stored value and splits it on '='. For example, "t1=p1%3Dr1" becomes "p1=r1",
  /// giving productID "p1" and receipt "r1". There is no break, so if tid repeats, the last match
  /// wins.
  /// </summary>
  public static bool getTransactionInfo(string tid, ref IAP.TransactionInfo info) {
    bool tinfo = false;
    string param_list = PlayerPrefs.GetString(prefKey);
    string[] param_array = param_list.Split('&');
    foreach (string transaction_data in param_array) {
      string[] data = transaction_data.Split('=');
      if (data[0].CompareTo(tid) == 0) {
        tinfo = true;
        string unescape = WWW.UnEscapeURL(data[1]);
        string[] val = unescape.Split('=');
        info.transactionID = tid;
        info.productID = val[0];
        info.receipt = val[1];
      }
    }
    return tinfo;
  }

  /// <summary>
  /// Returns the value still escaped, or null if the tid is absent; the last match wins.
  /// </summary>
  public static string getTransactionString(string tid) {
    string tinfo = null;
    string param_list = PlayerPrefs.GetString(prefKey);
    string[] param_array = param_list.Split('&');
    foreach (string transaction_data in param_array) {
      string[] data = transaction_data.Split('=');
      if (data[0].CompareTo(tid) == 0) {
        tinfo = data[1];
      }
    }
    return tinfo;
  }

  public static bool isContain(string tid) {
    bool tinfo = false;
    // A null or empty tid returns false without reading PlayerPrefs.
    if (tid != null) {
      if (tid != null && tid.Length > 0) {
        string param_list = PlayerPrefs.GetString(prefKey);
        string[] param_array = param_list.Split('&');
        
        foreach (string transaction_data in param_array) {
          string[] data = transaction_data.Split('=');
          if (data[0].CompareTo(tid) == 0) {
            tinfo = true;
            break;
          }
        }
      }
    }
    else {
    }

    return tinfo;
  }

  public static void setPrefKey(string key)
  {
      prefKey = key;
  }
  
  public static void FinishTransaction(string key)
  {
      deleteTransaction(key);
  }
};
