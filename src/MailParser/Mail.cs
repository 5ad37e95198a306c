/*
 * Turns server replies, already decoded into Dictionary<string, object>, into mail data objects:
 * an address book, mail headers, an inbox of headers, a full message with recipient lists, and a
 * bookmark list. Each constructor only calls Parse, which reads values through System.Convert.
 * Keys read with the indexer throw KeyNotFoundException when absent, while keys guarded by
 * ContainsKey keep their defaults. AddressBook and MailInBox add to their lists without clearing
 * them, so parsing the same instance twice appends duplicates.
 */
namespace MailParser
{
using System.Collections.Generic;

///アドレス帳
public class AddressBook
{
    public List<string> address_list = new List<string>();
    
    ///コンストラクタ
    public AddressBook(Dictionary<string, object> dict)
    {
        Parse(dict);
    }
    
    ///解析
    public void Parse(Dictionary<string, object> dict)
    {
        // A missing "address_list" key throws. A value that is not a List<object> yields null and
        // leaves the list empty.
        var list = dict["address_list"] as List<object>;
        if (list != null)
        {
            for(var i=0; i<list.Count;i++)
            {
                // Convert.ToString turns null into an empty string, so a null element is stored as
                // "".
                var v = System.Convert.ToString(list[i]);
                    address_list.Add(v);
            }
        }
    }
};

///Mailヘッダー情報
public class Mail
{
    public int mail_id;
    public string subject = string.Empty;
    public string from = string.Empty;
    public string to = string.Empty;
    public string timestamp = string.Empty;
    
    public int reply_flg;
    public int protect_flg;
    /// <summary>
    /// open_flg defaults to 1 when the reply has no "open_flg" key. reply_flg defaults to 0.
    /// </summary>
    public int open_flg = 1;

    ///コンストラクタ
    public Mail(Dictionary<string, object> dict)
    {
        Parse(dict);
    }
    
    
    ///解析
    public void Parse(Dictionary<string, object> dict)
    {
        // mail_id, subject, timestamp and protect_flg are required and throw if missing. from, to,
        // reply_flg and open_flg are optional.
        mail_id = System.Convert.ToInt32(dict["mail_id"]);
        subject = System.Convert.ToString(dict["subject"]);
        if(dict.ContainsKey("from")) from = System.Convert.ToString(dict["from"]);
        if(dict.ContainsKey("to")) to = System.Convert.ToString(dict["to"]);
        long time = System.Convert.ToInt64(dict["timestamp"]);
        // Only the formatted display string is kept. The raw numeric timestamp is discarded.
        timestamp = Timestamp(time);
        if(dict.ContainsKey("reply_flg")) reply_flg = System.Convert.ToInt32(dict["reply_flg"]);
        protect_flg = System.Convert.ToInt32(dict["protect_flg"]);
        if(dict.ContainsKey("open_flg")) open_flg = System.Convert.ToInt32(dict["open_flg"]);
    }
    
    
    /// タイム・スタンプ
    private static string Timestamp(long time)
    {
        // Formats the numeric time with BundleInfo's MEDIUM date style.
        return BundleInfo.GetSystemDateTime0(time, BundleInfo.DateStyle.MEDIUM);
    }
};

///受信ボックスリスト
public class MailInBox
{
    public List<Mail> mail_list = new List<Mail>();
    
    ///コンストラクタ
    public MailInBox(Dictionary<string, object> dict)
    {
        Parse(dict);
    }
    
    ///解析
    public void Parse(Dictionary<string, object> dict)
    {
        var list = dict["mail_list"] as List<object>;
        if (list != null)
        {
            for(var i=0;i<list.Count;i++)
            {
                // List elements that are not dictionaries are skipped silently.
                var d = list[i] as Dictionary<string, object>;
                if (d != null)
                {
                    mail_list.Add(new Mail(d));
                }
            }
        }
    }
};

///受信メール本文
public class MailMessage
{
    public int mail_id;
    public string subject = string.Empty;
    public string body = string.Empty;
    public string from = string.Empty;
    public List<string> to_list;
    public List<string> cc_list;
    public List<string> bcc_list;
    
    ///コンストラクタ
    public MailMessage(Dictionary<string, object> dict)
    {
        Parse(dict);
    }
    
    ///解析
    public void Parse(Dictionary<string, object> dict)
    {
        mail_id = System.Convert.ToInt32(dict["mail_id"]);
        subject = System.Convert.ToString(dict["subject"]);
        // Only the exact "<BR>" and "<br>" forms become newlines. Mixed case, such as "<Br>",
        // stays as it is.
        body = System.Convert.ToString(dict["body"]).Replace("<BR>", "\n").Replace("<br>", "\n");
        from = System.Convert.ToString(dict["from"]);
        
        string to_list_str = System.Convert.ToString(dict["send_to_list"]);
        // An empty string leaves to_list null, not empty, so readers must check for null. Empty
        // parts are dropped, so "a;;b;" gives ["a", "b"].
        if(to_list_str != string.Empty)
        {
            string[] to_array = to_list_str.Split(';');
            to_list = new List<string>();
            foreach(string to in to_array)
            {
                if(to != string.Empty)
                {
                    to_list.Add(to);
                }
            }
        }
        
        // The Cc list follows the same rule as the To list: it stays null for an empty string.
        string cc_list_str = System.Convert.ToString(dict["cc_list"]);
        if(cc_list_str != string.Empty)
        {
            string[] cc_array = cc_list_str.Split(';');
            cc_list = new List<string>();
            foreach(string cc in cc_array)
            {
                if(cc != string.Empty)
                {
                    cc_list.Add(cc);
                }
            }
        }
        
        // The Bcc list also stays null when "bcc_list" is empty.
        string bcc_list_str = System.Convert.ToString(dict["bcc_list"]);
        if(bcc_list_str != string.Empty)
        {
            string[] bcc_array = bcc_list_str.Split(';');
            bcc_list = new List<string>();
            foreach(string bcc in bcc_array)
            {
                if(bcc != string.Empty)
                {
                    bcc_list.Add(bcc);
                }
            }
        }
    }
};

///ブックマークリスト
public class BookmarkList
{
    public SIM_Bookmark[] bookmark_array;
    
    ///コンストラクタ
    public BookmarkList(Dictionary<string, object> dict)
    {
        Parse(dict);
    }
    
    ///解析
    public void Parse(Dictionary<string, object> dict)
    {
        // The bookmark parsing is done entirely by ServerUtility, which fills the array through
        // the out parameter.
        ServerUtility.Parse_SIM_Bookmarks(dict, out bookmark_array);
    }
};
} // namespace
