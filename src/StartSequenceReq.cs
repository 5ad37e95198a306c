/*
 * Builds the HTTP form requests used by the start-up and login sequence and parses each JSON reply
 * into its response object; GetLoginNextScene separately maps a start-sequence step number to the
 * scene to load next. The request methods are named callDelegate_ and each has a Parse_
 * counterpart. A request method fills a WWWForm, joins a path to either ServerComWork.stAuthURL or
 * ServerComWork.stBaseURL, and returns a new ServerWebRequest carrying the shared header table
 * ServerComWork.hsHeader, a RESPONSE_TYPE tag and the caller's handlers. Each parser decodes the
 * text, stops unless ServerUtility.CheckResultCode reports NONE, then copies the known keys into
 * the response. Any exception during parsing is turned into res_code 999 plus a stack-trace
 * message.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using UnityEngine;

//--------------------------------------------------------------------------------
/*!
@brief	    起動シーケンスの通信リクエストとレスポンスパーサ
@sa         StartSequenceReq.GetLoginNextScene
*/
//--------------------------------------------------------------------------------
public class StartSequenceReq
{
    //--------------------------------------------------------------------------------
    /*!
    @brief	    constructor
    */
    //--------------------------------------------------------------------------------
    public StartSequenceReq(){}
    //--------------------------------------------------------------------------------
    /*!
    @brief	    起動シーケンス内遷移先シーン名
    @param[in]  start_seq
    @sa         GetLoginNextScene
    */
    //--------------------------------------------------------------------------------
    public static string GetLoginNextScene(int start_seq)
    {
        // Every case below, default included, assigns str, so this initial value is always
        // replaced. The mapping, for example: CREATE_HOME gives "HomeSelect", CREATE_CASTLE gives
        // "JobSelect", and any value not listed, including numbers outside the enum, gives "City".
        string str = "title";
        switch (start_seq) {
        case	(int)MLStartSeq.StSeq.CREATE_HOME			:	str = "HomeSelect";	break;
        case	(int)MLStartSeq.StSeq.CREATE_CASTLE		:	str = "JobSelect";	break;
        // OPENING_PACK_START falls through to OPENING_PACK, so both the start step and the step
        // itself lead to the same scene; the LOGIN_BONUS pair below works the same way.
        case	(int)MLStartSeq.StSeq.OPENING_PACK_START	:	
        case	(int)MLStartSeq.StSeq.OPENING_PACK			:	str = "OpeningPack";break;
        case	(int)MLStartSeq.StSeq.LOGIN_BONUS_START	:	
        case	(int)MLStartSeq.StSeq.LOGIN_BONUS			:	str = "LoginBonus";	break;
        // The error step and the four tutorial steps share one branch and all return "title", so a
        // caller can't tell them apart from this result alone.
        case	(int)MLStartSeq.StSeq.START_ERROR			:	
        case	(int)MLStartSeq.StSeq.TUTORIAL_SHOW_POLICY:
        case	(int)MLStartSeq.StSeq.TUTORIAL_START		:
        case	(int)MLStartSeq.StSeq.TUTORIAL_KCID			:
        case	(int)MLStartSeq.StSeq.TUTORIAL_NAME			:	str = "title";			break;
                                                                          // Anything not matched above is taken as a finished
                                                                          // start sequence and sends the player to "City".
                                                                          default :	str = "City";			break;
        }
        return str;
    }
    
    //--------------------------------------------------------------------------------
    /*!
    @brief	    共通エラーハンドラ
    @param[in]  type    response type
    @param[in]  isFatal エラーの時にタイトルに強制遷移させるかどうか
    */
    //--------------------------------------------------------------------------------
    public static void errDelegate(ServerConst.RESPONSE_TYPE type, bool isFatal)
    {
    }
    //--------------------------------------------------------------------------------
    /*!
    @brief	    共通リクエスト
    @param[in]  isTerminator    割り込みシーケンスかどうか
    @param[in]  uuid    uuid
    @param[in]  language    言語
    @param[in]  check_code
    @param[in]  dlgt    成功時ハンドラ
    @param[in]  edlgt   失敗時ハンドラ、指定しなければ共通エラーハンドラを呼ぶ
    */
    //--------------------------------------------------------------------------------
    public static ServerWebRequest callDelegate_SHOW_POLICY(bool isTerminator, string uuid, MLTable.Language language, string check_code , ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate edlgt = null)
    {

        ServerWebRequest seq_req_info = null;
        // The policy endpoint sits under the auth server URL, not the base URL used by later game
        // requests such as RegistUser or JobDecision.
        string webRequest = ServerComWork.stAuthURL + "common/ShowPolicy.do";
        WWWForm form = new WWWForm();
        string strTmp = string.Empty;
        strTmp += "uuid=";
        strTmp +=uuid;

        // WWWForm.AddField puts each field into the POST body under the given name; the
        // server-side key names must match these strings exactly.
        form.AddField("uuid", uuid);
        strTmp += "language=";
        strTmp +=language;

        // The language enum is cast to int, so the server receives its numeric value rather than
        // the enum name.
        form.AddField("language", (int)language);
        strTmp += "&check_code=";
        strTmp +=check_code;

        form.AddField("check_code", check_code);
        // The request is only constructed and returned here; the caller decides when to run it.
        // dlgt, isTerminator and edlgt are forwarded unchanged, with edlgt null when the caller
        // omits it, and ShowPolicy tags the request so its reply can be matched to
        // Parse_SHOW_POLICY.
        seq_req_info = new ServerWebRequest(webRequest, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.ShowPolicy,
                                       isTerminator, edlgt, false);
        return seq_req_info;
    }
    //--------------------------------------------------------------------------------
    /*!
    @brief	    共通レスポンスパーサ
    @param[in]  jstr    JSON形式の受信文字列
    @param[in]  resp    受信結果の格納先
    */
    //--------------------------------------------------------------------------------
    public static void Parse_SHOW_POLICY(string jstr, StSeqResponse_SHOW_POLICY resp)
    {
        string keyStr = "unknown";

        // The whole parse sits in one try block, so a malformed text, a missing required key or a
        // value that won't convert all end in the same catch, which marks the response with code
        // 999.
        try {
            ServerSimpleJSON json   = new ServerSimpleJSON(jstr, true);
            // The reply is expected to be a JSON object; its top-level keys become the dictionary
            // entries read below.
            Dictionary<string, object> ht = json.parse();

            // validate message
            if (ServerUtility.CheckResultCode(ht, resp) != ServerConst.ERROR_CODE.NONE) {
                // When the result code is anything other than NONE, no data field is touched, so
                // m_data keeps whatever values it held before this call.
                return;
            }

            keyStr = "show_flg";
            // Indexing ht with a key it lacks throws KeyNotFoundException, so show_flg,
            // is_starting, message and invite_url are all required. A present but null value
            // becomes 0 through Convert.ToInt32 and an empty string through
            // Convert.ToString(object).
            resp.m_data.show_flg = System.Convert.ToInt32(ht[keyStr]);
            keyStr = "is_starting";
            resp.m_data.is_starting = System.Convert.ToInt32(ht[keyStr]);
            keyStr = "message";
            // Fields are written one after another, so if a later key is missing the earlier ones
            // are already stored even though the response ends up with code 999.
            resp.m_data.message = System.Convert.ToString(ht[keyStr]);
            keyStr = "invite_url";
            resp.m_data.invite_url = System.Convert.ToString(ht[keyStr]);

            keyStr = "policy";
            // The policy block is optional: when the key is absent, or its value isn't a JSON
            // object, the policy fields are left as they were.
            if (ht.ContainsKey(keyStr)) {
                Dictionary<string, object> ht_policy = ht[keyStr] as Dictionary<string, object>;
                if (ht_policy != null) {
                    keyStr = "ver";
                    // Within the policy object only ver is checked for presence; last_update_str
                    // and content are read directly, so their absence throws and fails the whole
                    // parse.
                    if (ht_policy.ContainsKey(keyStr)) {
                        resp.m_data.policy.ver = System.Convert.ToString(ht_policy[keyStr]);
                    }
                    keyStr = "last_update_str";
                    resp.m_data.policy.last_update_str = System.Convert.ToString(ht_policy[keyStr]);
                    keyStr = "content";
                    resp.m_data.policy.content = System.Convert.ToString(ht_policy[keyStr]);
                }
            }
        } catch (System.Exception e) {
            if (e != null) {
                // 999 marks a client-side parse failure, set by every parser in this class, and
                // the error text comes from ServerUtility.TraceStackErrorMessage for the caught
                // exception.
                resp.res_code = 999;
                resp.error = ServerUtility.TraceStackErrorMessage(e);
            } else {
                resp.error = null;
            }
        }
    }
    //--------------------------------------------------------------------------------
    /*!
    @brief	    共通リクエスト
    @param[in]  isTerminator    割り込みシーケンスかどうか
    @param[in]  uuid    uuid
    @param[in]  language    言語
    @param[in]  dlgt    成功時ハンドラ
    @param[in]  edlgt   失敗時ハンドラ、指定しなければ共通エラーハンドラを呼ぶ
    */
    //--------------------------------------------------------------------------------
    public static ServerWebRequest callDelegate_AGREE_POLICY(bool isTerminator, string uuid, MLTable.Language language, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate edlgt = null)
    {

        ServerWebRequest seq_req_info = null;
        // Same shape as the ShowPolicy request but without check_code; the request carries only
        // uuid and the numeric language.
        string webRequest = ServerComWork.stAuthURL + "common/AgreePolicy.do";
        WWWForm form = new WWWForm();
        string strTmp = string.Empty;
        strTmp += "uuid=";
        strTmp +=uuid;

        form.AddField("uuid", uuid);
        strTmp += "language=";
        strTmp +=language;

        form.AddField("language", (int)language);
        // Tagged AgreePolicy so its reply goes to Parse_AGREE_POLICY, which reads nothing beyond
        // the result code.
        seq_req_info = new ServerWebRequest(webRequest, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.AgreePolicy,
                                       isTerminator, edlgt, false);
        return seq_req_info;
    }
    //--------------------------------------------------------------------------------
    /*!
    @brief	    共通レスポンスパーサ
    @param[in]  jstr    JSON形式の受信文字列
    @param[in]  resp    受信結果の格納先
    */
    //--------------------------------------------------------------------------------
    public static void Parse_AGREE_POLICY(string jstr, StSeqResponse_AGREE_POLICY resp)
    {
        string keyStr = "unknown";

        try {
            ServerSimpleJSON json   = new ServerSimpleJSON(jstr, true);
            // The parsed dictionary is used only for the result-code check; this reply carries no
            // data fields to store.
            Dictionary<string, object> ht = json.parse();

            // validate message
            if (ServerUtility.CheckResultCode(ht, resp) != ServerConst.ERROR_CODE.NONE) {
                // Returning here and falling out of the try block end the same way; the result
                // code and any error text are all the caller gets.
                return;
            }
        } catch (System.Exception e) {
            if (e != null) {
                resp.res_code = 999;
                resp.error = ServerUtility.TraceStackErrorMessage(e);
            } else {
                resp.error = null;
            }
        }
    }
    //--------------------------------------------------------------------------------
    /*!
    @brief	    共通リクエスト
    @param[in]  isTerminator    割り込みシーケンスかどうか
    @param[in]  uuid    uuid
    @param[in]  type    初期登録画面が呼ばれた種別（0=TOP画面から、1=その他のダイアログから
    @param[in]  kcid    KCID/MAIL/SNSID
    @param[in]  password    パスワード
    @param[in]  language    言語
    @param[in]  device_type device_type
    @param[in]  cid 
    @param[in]  serial  シリアルID
    @param[in]  dlgt    成功時ハンドラ
    @param[in]  edlgt   失敗時ハンドラ、指定しなければ共通エラーハンドラを呼ぶ
    */
    //--------------------------------------------------------------------------------
    public static ServerWebRequest callDelegate_KCID_INPUT(bool isTerminator, string uuid, int type, string kcid, string password, MLTable.Language language, int device_type, string cid, string serial, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate edlgt = null)
    {

        ServerWebRequest seq_req_info = null;
        // The KCID input request goes to the auth server and sends eight fields: uuid, type,
        // kc_id, password, language, device_type, cid and serial.
        string webRequest = ServerComWork.stAuthURL + "common/KCIDInput.do";
        WWWForm form = new WWWForm();
        string strTmp = string.Empty;
        strTmp += "uuid=";
        strTmp +=uuid;

        form.AddField("uuid", uuid);
        strTmp += "&type=";
        strTmp +=type;

        // type is sent as an integer; per the parameter notes, 0 means the screen was opened from
        // the top screen and 1 from another dialog.
        form.AddField("type", type);
        strTmp += "&kc_id=";
        strTmp +=kcid;

        // The method parameter kcid is sent under the field name kc_id, the same name used by the
        // Auth and PasswordChange requests.
        form.AddField("kc_id", kcid);
        strTmp += "&password=";
        strTmp +=password;

        form.AddField("password", password);
        strTmp += "language=";
        strTmp +=language;

        form.AddField("language", (int)language);
        strTmp += "device_type=";
        strTmp +=device_type;

        // device_type and the numeric language go as integers, while cid and serial go as strings,
        // which may be empty if the caller passes empty strings.
        form.AddField("device_type", device_type);
        strTmp += "cid=";
        strTmp +=cid;

        form.AddField("cid", cid);
        strTmp += "serial=";
        strTmp +=serial;

        form.AddField("serial", serial);
        // Tagged KCIDInput; Parse_KCID_INPUT only checks the result code, so success or failure is
        // the only outcome the caller receives.
        seq_req_info = new ServerWebRequest(webRequest, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.KCIDInput,
                                       isTerminator, edlgt, false);
        return seq_req_info;
    }
    //--------------------------------------------------------------------------------
    /*!
    @brief	    共通レスポンスパーサ
    @param[in]  jstr    JSON形式の受信文字列
    @param[in]  resp    受信結果の格納先
    */
    //--------------------------------------------------------------------------------
    public static void Parse_KCID_INPUT(string jstr, StSeqResponse_KCID_INPUT resp)
    {
        string keyStr = "unknown";

        try {
            ServerSimpleJSON json   = new ServerSimpleJSON(jstr, true);
            Dictionary<string, object> ht = json.parse();

            // validate message
            if (ServerUtility.CheckResultCode(ht, resp) != ServerConst.ERROR_CODE.NONE) {
                return;
            }
        } catch (System.Exception e) {
            if (e != null) {
                resp.res_code = 999;
                resp.error = ServerUtility.TraceStackErrorMessage(e);
            } else {
                resp.error = null;
            }
        }
    }
    //--------------------------------------------------------------------------------
    /*!
    @brief	    共通リクエスト
    @param[in]  isTerminator    割り込みシーケンスかどうか
    @param[in]  kcid    KCID
    @param[in]  language    言語
    @param[in]  dlgt    成功時ハンドラ
    @param[in]  edlgt   失敗時ハンドラ、指定しなければ共通エラーハンドラを呼ぶ
    */
    //--------------------------------------------------------------------------------
    public static ServerWebRequest callDelegate_KCID_RECOMMEND(bool isTerminator, string kcid, MLTable.Language language, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate edlgt = null)
    {

        ServerWebRequest seq_req_info = null;
        // KCID recommendation needs only the requested kc_id and the language; no uuid is sent.
        string webRequest = ServerComWork.stAuthURL + "common/KCIDRecommend.do";
        WWWForm form = new WWWForm();
        string strTmp = string.Empty;
        strTmp += "&kc_id=";
        strTmp +=kcid;

        form.AddField("kc_id", kcid);
        strTmp += "&language=";
        strTmp +=language;

        form.AddField("language", (int)language);
        // Tagged KCIDRecommend so the reply is paired with Parse_KCID_RECOMMEND, which fills
        // resp.kcid.
        seq_req_info = new ServerWebRequest(webRequest, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.KCIDRecommend,
                                       isTerminator, edlgt, false);
        return seq_req_info;
    }
    //--------------------------------------------------------------------------------
    /*!
    @brief	    共通レスポンスパーサ
    @param[in]  jstr    JSON形式の受信文字列
    @param[in]  resp    受信結果の格納先
    */
    //--------------------------------------------------------------------------------
    public static void Parse_KCID_RECOMMEND(string jstr, StSeqResponse_KCID_RECOMMEND resp)
    {
        string keyStr = "unknown";

        try {
            ServerSimpleJSON json   = new ServerSimpleJSON(jstr, true);
            Dictionary<string, object> ht = json.parse();

            // validate message
            if (ServerUtility.CheckResultCode(ht, resp) != ServerConst.ERROR_CODE.NONE) {
                return;
            }

            keyStr = "recommend";
            // The recommend key is optional; without it resp.kcid keeps its earlier value.
            if (ht.ContainsKey(keyStr)) {
                List<object> ht_recommend = ht[keyStr] as List<object>; 
                // An empty list also leaves resp.kcid unchanged, so an earlier array is not
                // replaced by an empty one.
                if (ht_recommend.Count > 0) {
                    // The array is sized to the list, and each entry is converted to text in list
                    // order; for example a list of two ids gives resp.kcid of length 2 with the
                    // ids at indices 0 and 1.
                    resp.kcid = new string[ht_recommend.Count];
                    int i = 0;
                    foreach (object obj in ht_recommend)
                    {
                        // Convert.ToString(object) turns a JSON number into its text form and a
                        // null element into an empty string, so every slot ends up holding a
                        // string.
                        resp.kcid[i] = System.Convert.ToString(obj);
                        ++i;
                    }
                }
            }
        } catch (System.Exception e) {
            if (e != null) {
                resp.res_code = 999;
                resp.error = ServerUtility.TraceStackErrorMessage(e);
            } else {
                resp.error = null;
            }
        }
    }
    //--------------------------------------------------------------------------------
    /*!
    @brief	    共通リクエスト
    @param[in]  isTerminator    割り込みシーケンスかどうか
    @param[in]  world_id    初接続鯖id
    @param[in]  kc_id   KCID
    @param[in]  password    パスワード
    @param[in]  language    言語
    @param[in]  check_code
    @param[in]  cid 
    @param[in]  serial  シリアルID
    @param[in]  dlgt    成功時ハンドラ
    @param[in]  edlgt   失敗時ハンドラ、指定しなければ共通エラーハンドラを呼ぶ
    */
    //--------------------------------------------------------------------------------
    public static ServerWebRequest callDelegate_AUTH(bool isTerminator, int world_id, string kc_id, string password, MLTable.Language language, string check_code, string cid, string serial, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate edlgt = null)
    {

        ServerWebRequest seq_req_info = null;
        // Auth goes to the auth server and sends world_id, kc_id, password, numeric language,
        // check_code, cid and serial.
        string webRequest = ServerComWork.stAuthURL + "common/Auth.do";
        WWWForm form = new WWWForm();
        string strTmp = string.Empty;
        strTmp += "world_id=";
        strTmp +=world_id;

        // world_id is sent as an integer form field; per its parameter note it is the server id of
        // the first connection.
        form.AddField("world_id", world_id);
        strTmp += "&kc_id=";
        strTmp +=kc_id;

        form.AddField("kc_id", kc_id);
        strTmp += "&password=";
        strTmp +=password;

        form.AddField("password", password);
        strTmp += "&language=";
        strTmp +=language;

        form.AddField("language", (int)language);
        strTmp += "&check_code=";
        strTmp +=check_code;

        form.AddField("check_code", check_code);
        strTmp += "&cid=";
        strTmp +=cid;

        form.AddField("cid", cid);
        strTmp += "&serial=";
        strTmp +=serial;

        form.AddField("serial", serial);
        // Tagged Auth; Parse_AUTH reads the server addresses and user details out of the reply.
        seq_req_info = new ServerWebRequest(webRequest, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.Auth,
                                       isTerminator, edlgt, false);
        return seq_req_info;
    }
    //--------------------------------------------------------------------------------
    /*!
    @brief	    共通レスポンスパーサ
    @param[in]  jstr    JSON形式の受信文字列
    @param[in]  resp    受信結果の格納先
    */
    //--------------------------------------------------------------------------------
    public static void Parse_AUTH(string jstr, StSeqResponse_AUTH resp)
    {
        string keyStr = "unknown";

        try {
            ServerSimpleJSON json   = new ServerSimpleJSON(jstr, true);
            Dictionary<string, object> ht = json.parse();

            // validate message
            if (ServerUtility.CheckResultCode(ht, resp) != ServerConst.ERROR_CODE.NONE) {
                return;
            }

            // All six keys below are required; a missing one throws inside the try and the
            // response gets code 999 with whatever fields were already written.
            keyStr = "sim_fqdn";
            resp.m_data.sim_fqdn = System.Convert.ToString(ht[keyStr]);
            keyStr = "act_fqdn";
            resp.m_data.act_fqdn = System.Convert.ToString(ht[keyStr]);
            keyStr = "act_port";
            // act_port is kept as a string, not converted to a number, so a caller that needs a
            // port number has to parse it.
            resp.m_data.act_port = System.Convert.ToString(ht[keyStr]);
            keyStr = "is_new_user";
            // is_new_user and exist_user_name are stored as integers, as the reply gives them;
            // this parser does not interpret them as true or false.
            resp.m_data.is_new_user = System.Convert.ToInt32(ht[keyStr]);
            keyStr = "user_id";
            // user_id is converted with Convert.ToInt32, so a value beyond the 32-bit range throws
            // OverflowException and ends in code 999.
            resp.m_data.user_id = System.Convert.ToInt32(ht[keyStr]);
            keyStr = "exist_user_name";
            resp.m_data.exist_user_name = System.Convert.ToInt32(ht[keyStr]);
        } catch (System.Exception e) {
            if (e != null) {
                resp.res_code = 999;
                resp.error = ServerUtility.TraceStackErrorMessage(e);
            } else {
                resp.error = null;
            }
        }
    }
    //--------------------------------------------------------------------------------
    /*!
    @brief	    共通リクエスト
    @param[in]  isTerminator    割り込みシーケンスかどうか
    @param[in]  name    姓名
    @param[in]  serial_id   serial id
    @param[in]  user_id user id
    @param[in]  language    言語
    @param[in]  dlgt    成功時ハンドラ
    @param[in]  edlgt   失敗時ハンドラ、指定しなければ共通エラーハンドラを呼ぶ
    */
    //--------------------------------------------------------------------------------
    public static ServerWebRequest callDelegate_REGIST_USER(bool isTerminator, string name, string serial_id, int user_id, MLTable.Language language, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate edlgt = null)
    {

        ServerWebRequest seq_req_info = null;
        // User registration goes to stBaseURL, the game server, rather than the auth server used
        // by the login steps above.
        string webRequest = ServerComWork.stBaseURL + "common/RegistUser.do";
        WWWForm form = new WWWForm();
        string strTmp = string.Empty;
        strTmp += "name=";
        strTmp +=name;

        form.AddField("name", name);
        strTmp += "&serial_id=";
        strTmp +=serial_id;

        form.AddField("serial_id", serial_id);
        strTmp += "&user_id=";
        strTmp +=user_id;

        // user_id is sent as an integer field and is also read back from the reply by
        // Parse_REGIST_USER.
        form.AddField("user_id", user_id);
        strTmp += "language=";
        strTmp +=language;

        form.AddField("language", (int)language);
        // Tagged RegistUser so the reply is handed to Parse_REGIST_USER.
        seq_req_info = new ServerWebRequest(webRequest, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.RegistUser,
                                       isTerminator, edlgt, false);
        return seq_req_info;
    }
    //--------------------------------------------------------------------------------
    /*!
    @brief	    共通レスポンスパーサ
    @param[in]  jstr    JSON形式の受信文字列
    @param[in]  resp    受信結果の格納先
    */
    //--------------------------------------------------------------------------------
    public static void Parse_REGIST_USER(string jstr, StSeqResponse_REGIST_USER resp)
    {
        string keyStr = "unknown";

        try {
            ServerSimpleJSON json   = new ServerSimpleJSON(jstr, true);
            Dictionary<string, object> ht = json.parse();

            // validate message
            if (ServerUtility.CheckResultCode(ht, resp) != ServerConst.ERROR_CODE.NONE) {
                return;
            }

            keyStr = "user_id";
            // user_id is the only data field read from this reply, and it is required; a missing
            // key throws and gives code 999.
            resp.m_data.user_id = System.Convert.ToInt32(ht[keyStr]);
        } catch (System.Exception e) {
            if (e != null) {
                resp.res_code = 999;
                resp.error = ServerUtility.TraceStackErrorMessage(e);
            } else {
                resp.error = null;
            }
        }
    }
    //--------------------------------------------------------------------------------
    /*!
    @brief	    共通リクエスト
    @param[in]  isTerminator    割り込みシーケンスかどうか
    @param[in]  dlgt    成功時ハンドラ
    @param[in]  edlgt   失敗時ハンドラ、指定しなければ共通エラーハンドラを呼ぶ
    */
    //--------------------------------------------------------------------------------
    public static ServerWebRequest callDelegate_JOB_DECISION(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate edlgt = null)
    {

        ServerWebRequest seq_req_info = null;
        // JobDecision sends an empty form, so the request carries nothing but the shared header
        // table hsHeader.
        string webRequest = ServerComWork.stBaseURL + "JobDecision.do";
        WWWForm form = new WWWForm();
        string strTmp = string.Empty;
        // Tagged JobDecision; the matching parser checks only the result code.
        seq_req_info = new ServerWebRequest(webRequest, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.JobDecision,
                                       isTerminator, edlgt, false);
        return seq_req_info;
    }
    //--------------------------------------------------------------------------------
    /*!
    @brief	    共通レスポンスパーサ
    @param[in]  jstr    JSON形式の受信文字列
    @param[in]  resp    受信結果の格納先
    */
    //--------------------------------------------------------------------------------
    public static void Parse_JOB_DECISION(string jstr, StSeqResponse_JOB_DECISION resp)
    {
        string keyStr = "unknown";

        try {
            ServerSimpleJSON json   = new ServerSimpleJSON(jstr, true);
            Dictionary<string, object> ht = json.parse();

            // validate message
            if (ServerUtility.CheckResultCode(ht, resp) != ServerConst.ERROR_CODE.NONE) {
                return;
            }
        } catch (System.Exception e) {
            if (e != null) {
                resp.res_code = 999;
                resp.error = ServerUtility.TraceStackErrorMessage(e);
            } else {
                resp.error = null;
            }
        }
    }
    //--------------------------------------------------------------------------------
    /*!
    @brief	    共通リクエスト
    @param[in]  isTerminator    割り込みシーケンスかどうか
    @param[in]  dlgt    成功時ハンドラ
    @param[in]  edlgt   失敗時ハンドラ、指定しなければ共通エラーハンドラを呼ぶ
    */
    //--------------------------------------------------------------------------------
    public static ServerWebRequest callDelegate_MAKE_CASTLE(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate edlgt = null)
    {

        ServerWebRequest seq_req_info = null;
        // MakeCastle also sends an empty form to the base server.
        string webRequest = ServerComWork.stBaseURL + "MakeCastle.do";
        WWWForm form = new WWWForm();
        string strTmp = string.Empty;
        // The tag passed here is SimMakeCastle, not a name built from MAKE_CASTLE; the reply is
        // matched by this tag, not by the method name.
        seq_req_info = new ServerWebRequest(webRequest, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimMakeCastle,
                                       isTerminator, edlgt, false);
        return seq_req_info;
    }
    //--------------------------------------------------------------------------------
    /*!
    @brief	    共通レスポンスパーサ
    @param[in]  jstr    JSON形式の受信文字列
    @param[in]  resp    受信結果の格納先
    */
    //--------------------------------------------------------------------------------
    public static void Parse_MAKE_CASTLE(string jstr, StSeqResponse_MAKE_CASTLE resp)
    {
        string keyStr = "unknown";

        try {
            ServerSimpleJSON json   = new ServerSimpleJSON(jstr, true);
            Dictionary<string, object> ht = json.parse();

            // validate message
            if (ServerUtility.CheckResultCode(ht, resp) != ServerConst.ERROR_CODE.NONE) {
                return;
            }
        } catch (System.Exception e) {
            if (e != null) {
                resp.res_code = 999;
                resp.error = ServerUtility.TraceStackErrorMessage(e);
            } else {
                resp.error = null;
            }
        }
    }
    //--------------------------------------------------------------------------------
    /*!
    @brief	    共通リクエスト
    @param[in]  isTerminator    割り込みシーケンスかどうか
    @param[in]  dlgt    成功時ハンドラ
    @param[in]  edlgt   失敗時ハンドラ、指定しなければ共通エラーハンドラを呼ぶ
    */
    //--------------------------------------------------------------------------------
    public static ServerWebRequest callDelegate_OPENING_PACK(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate edlgt = null)
    {

        ServerWebRequest seq_req_info = null;
        // The opening pack request calls OpeningGachaExec.do with an empty form; the reply
        // describes the prize it returns.
        string webRequest = ServerComWork.stBaseURL + "OpeningGachaExec.do";
        WWWForm form = new WWWForm();
        string strTmp = string.Empty;
        // Tagged OpeningPack so the reply is handed to Parse_OPENING_PACK.
        seq_req_info = new ServerWebRequest(webRequest, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.OpeningPack,
                                       isTerminator, edlgt, false);
        return seq_req_info;
    }
    //--------------------------------------------------------------------------------
    /*!
    @brief	    共通レスポンスパーサ
    @param[in]  jstr    JSON形式の受信文字列
    @param[in]  resp    受信結果の格納先
    */
    //--------------------------------------------------------------------------------
    public static void Parse_OPENING_PACK(string jstr, StSeqResponse_OPENING_PACK resp)
    {
        string keyStr = "unknown";

        try {
            ServerSimpleJSON json   = new ServerSimpleJSON(jstr, true);
            Dictionary<string, object> ht = json.parse();

            // validate message
            if (ServerUtility.CheckResultCode(ht, resp) != ServerConst.ERROR_CODE.NONE) {
                return;
            }

            keyStr = "prize_id";
            // prize_id, add_u_id and prize_type are required; add_u_id is read with
            // Convert.ToInt64, so it can hold ids beyond the 32-bit range.
            resp.m_data.prize_id = System.Convert.ToInt32(ht[keyStr]);
            keyStr = "add_u_id";
            resp.m_data.add_u_id = System.Convert.ToInt64(ht[keyStr]);
            keyStr = "prize_type";
            resp.m_data.prize_type = System.Convert.ToInt32(ht[keyStr]);
            keyStr = "monster";
            // The monster object is cast with as, and the possibly null result is passed straight
            // to ServerUtility.Parse_SIM_Monster, which writes into resp.m_data.monster through
            // its out parameter.
            Dictionary<string, object> ht_monster = ht[keyStr] as Dictionary<string, object>; 
            ServerUtility.Parse_SIM_Monster(ht_monster, out resp.m_data.monster);
            // The array key is optional; without it resp.m_data.array is not replaced.
            if (ht.ContainsKey("array")) {
                List<object> list = ht["array"] as List<object>;
                // A new array is allocated at the list's length on every parse, so a shorter reply
                // never leaves stale entries at the end.
                resp.m_data.array = new SIM_ShopPackGachaExec.Element[list.Count];
                for (int i = 0; i < list.Count; ++i) {
                    Dictionary<string, object> dict1 = list[i] as Dictionary<string, object>; 
                    // Each slot gets a fresh Element before ParseElement fills it through ref, so
                    // a slot never holds a null when ParseElement runs.
                    resp.m_data.array[i] = new SIM_ShopPackGachaExec.Element();
                    SimShopPackGachaExecResponse.ParseElement(dict1, ref resp.m_data.array[i]);
                }
            }
        } catch (System.Exception e) {
            if (e != null) {
                resp.res_code = 999;
                resp.error = ServerUtility.TraceStackErrorMessage(e);
            } else {
                resp.error = null;
            }
        }
    }
    //--------------------------------------------------------------------------------
    /*!
    @brief	    共通リクエスト
    @param[in]  isTerminator    割り込みシーケンスかどうか
    @param[in]  dlgt    成功時ハンドラ
    @param[in]  edlgt   失敗時ハンドラ、指定しなければ共通エラーハンドラを呼ぶ
    */
    //--------------------------------------------------------------------------------
    public static ServerWebRequest callDelegate_LOGIN_BONUS(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate edlgt = null)
    {

        ServerWebRequest seq_req_info = null;
        // The login bonus endpoint is LoginStamp.do, called with an empty form.
        string webRequest = ServerComWork.stBaseURL + "LoginStamp.do";
        WWWForm form = new WWWForm();
        string strTmp = string.Empty;
        // Tagged LoginBonus; Parse_LOGIN_BONUS builds the stamp card from the reply.
        seq_req_info = new ServerWebRequest(webRequest, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.LoginBonus,
                                       isTerminator, edlgt, false);
        return seq_req_info;
    }
    //--------------------------------------------------------------------------------
    /*!
    @brief	    共通レスポンスパーサ
    @param[in]  jstr    JSON形式の受信文字列
    @param[in]  resp    受信結果の格納先
    */
    //--------------------------------------------------------------------------------
    public static void Parse_LOGIN_BONUS(string jstr, StSeqResponse_LOGIN_BONUS resp)
    {
        string keyStr = "unknown";

        try {
            ServerSimpleJSON json   = new ServerSimpleJSON(jstr, true);
            Dictionary<string, object> ht = json.parse();

            // validate message
            if (ServerUtility.CheckResultCode(ht, resp) != ServerConst.ERROR_CODE.NONE) {
                return;
            }

            keyStr = "is_get_bonus";
            // The five scalar fields read here are required; if any is missing the cell data below
            // is never read and the response gets code 999.
            resp.m_data.is_get_bonus = System.Convert.ToInt32(ht[keyStr]);
            keyStr = "bonus_msg";
            resp.m_data.bonus_msg = System.Convert.ToString(ht[keyStr]);
            keyStr = "is_complete";
            resp.m_data.is_complete = System.Convert.ToInt32(ht[keyStr]);
            keyStr = "complete_msg";
            resp.m_data.complete_msg = System.Convert.ToString(ht[keyStr]);
            keyStr = "day_of_stamp";
            resp.m_data.day_of_stamp = System.Convert.ToInt32(ht[keyStr]);

            // Every cell slot is first marked unused, so only the cells present in this reply end
            // up flagged. This loop indexes cell up to BONUS_CELL_MAX, so the cell array must
            // already hold that many entries.
            for (int i=0; i<StSeq_LOGIN_BONUS.BONUS_CELL_MAX; i++) {
                resp.m_data.cell[i].flag = false;
            }
            keyStr = "cell";
            // cell is read directly, so a missing key throws; a present value that isn't a list
            // gives null and skips the fill, leaving every flag false.
            List<object> ht_cell = ht[keyStr] as List<object>; 
            // The cell list is used only when it holds from 1 to BONUS_CELL_MAX entries; a longer
            // list is ignored entirely rather than cut down, so all flags stay false.
            if ((ht_cell != null) && (ht_cell.Count > 0) && (ht_cell.Count <= StSeq_LOGIN_BONUS.BONUS_CELL_MAX)) {
                // Entries fill slots by position: with three entries, slots 0, 1 and 2 are filled
                // and flagged while the rest stay false.
                for (int i = 0; i < ht_cell.Count; ++i) {
                    Dictionary<string, object> ht_cell1 = ht_cell[i] as Dictionary<string, object>; 
                    // An entry that isn't a JSON object is skipped, but its index is still used,
                    // so its slot keeps the false flag set above.
                    if (ht_cell1 != null) {
                        keyStr = "day";
                        resp.m_data.cell[i].day = System.Convert.ToInt32(ht_cell1[keyStr]);
                        keyStr = "bg_color";
                        resp.m_data.cell[i].bg_color = System.Convert.ToInt32(ht_cell1[keyStr]);
                        keyStr = "x";
                        resp.m_data.cell[i].x = System.Convert.ToInt32(ht_cell1[keyStr]);
                        keyStr = "y";
                        resp.m_data.cell[i].y = System.Convert.ToInt32(ht_cell1[keyStr]);
                        // The flag is set only after day, bg_color, x and y convert, so a throw in
                        // one of those leaves that slot flagged false.
                        resp.m_data.cell[i].flag = true;
                        keyStr = "bonus";
                        List<object> ht_bonus = ht_cell1[keyStr] as List<object>; 
                        // The bonus list is read for a cell only when it holds from 1 to
                        // BONUS_CELL_BONUS_MAX entries; entries fill bonus[j] by position, like
                        // cells.
                        if ((ht_bonus != null) && (ht_bonus.Count > 0) && (ht_bonus.Count <= StSeq_LOGIN_BONUS_Cell.BONUS_CELL_BONUS_MAX)) {
                            for (int j = 0; j < ht_bonus.Count; ++j) {
                                Dictionary<string, object> ht_bonus0 = ht_bonus[j] as Dictionary<string, object>; 
                                if (ht_bonus0 != null) {
                                    keyStr = "bonus_type";
                                    // bonus_type, bonus_id, bonus_type_name and bonus_num are
                                    // required in each bonus object; a missing one throws and
                                    // gives code 999 for the whole reply.
                                    resp.m_data.cell[i].bonus[j].bonus_type = System.Convert.ToInt32(ht_bonus0[keyStr]);
                                    keyStr = "bonus_id";
                                    resp.m_data.cell[i].bonus[j].bonus_id = System.Convert.ToInt32(ht_bonus0[keyStr]);
                                    keyStr = "bonus_type_name";
                                    resp.m_data.cell[i].bonus[j].bonus_type_name = System.Convert.ToString(ht_bonus0[keyStr]);
                                    keyStr = "bonus_num";
                                    resp.m_data.cell[i].bonus[j].bonus_num = System.Convert.ToInt32(ht_bonus0[keyStr]);
                                }
                            }
                        }
                    }
                }
            }
            keyStr = "complete_msg";
            resp.m_data.complete_msg = System.Convert.ToString(ht[keyStr]);
        } catch (System.Exception e) {
            if (e != null) {
                resp.res_code = 999;
                resp.error = ServerUtility.TraceStackErrorMessage(e);
            } else {
                resp.error = null;
            }
        }
    }
    //--------------------------------------------------------------------------------
    /*!
    @brief	    共通リクエスト
    @param[in]  uuid    uuid
    @param[in]  kc_id   kc_id
    @param[in]  password    password
    @param[in]  password_renewal    password_renewal
    @param[in]  password_confirm    password_confirm
    @param[in]  language    言語
    @param[in]  device_type device_type
    @param[in]  isTerminator    割り込みシーケンスかどうか
    @param[in]  dlgt    成功時ハンドラ
    @param[in]  edlgt   失敗時ハンドラ、指定しなければ共通エラーハンドラを呼ぶ
    */
    //--------------------------------------------------------------------------------
    public static ServerWebRequest callDelegate_PASSWORD_CHANGE(string uuid, string kc_id, string password, string password_renewal, string password_confirm, MLTable.Language language, int device_type, bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate edlgt = null)
    {

        ServerWebRequest seq_req_info = null;
        // The password change goes to the auth server with uuid, kc_id, the current password,
        // password_renewal, password_confirm, numeric language and device_type.
        string webRequest = ServerComWork.stAuthURL + "common/PasswordChange.do";
        WWWForm form = new WWWForm();
        string strTmp = string.Empty;
        strTmp += "uuid=";
        strTmp +=uuid;

        form.AddField("uuid", uuid);
        strTmp += "&kc_id=";
        strTmp +=kc_id;

        form.AddField("kc_id", kc_id);
        strTmp += "&password=";
        strTmp +=password;

        form.AddField("password", password);
        strTmp += "&password_renewal=";
        strTmp +=password_renewal;

        form.AddField("password_renewal", password_renewal);
        strTmp += "&password_confirm=";
        strTmp +=password_confirm;

        // password_renewal and password_confirm are sent as given; this method compares neither
        // one with the other.
        form.AddField("password_confirm", password_confirm);
        strTmp += "&language=";
        strTmp +=language;

        form.AddField("language", (int)language);
        strTmp += "&device_type=";
        strTmp +=device_type;

        form.AddField("device_type", device_type);
        // Unlike most requests here, isTerminator comes after the data arguments in this method's
        // parameter list, but it is passed to ServerWebRequest in the same position as in the
        // others.
        seq_req_info = new ServerWebRequest(webRequest, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.PasswordChange,
                                       isTerminator, edlgt, false);
        return seq_req_info;
    }
    //--------------------------------------------------------------------------------
    /*!
    @brief	    共通レスポンスパーサ
    @param[in]  jstr    JSON形式の受信文字列
    @param[in]  resp    受信結果の格納先
    */
    //--------------------------------------------------------------------------------
    public static void Parse_PASSWORD_CHANGE(string jstr, StSeqResponse_PASSWORD_CHANGE resp)
    {
        string keyStr = "unknown";

        try {
            ServerSimpleJSON json   = new ServerSimpleJSON(jstr, true);
            // Only the result code matters for this reply; no data field is read.
            Dictionary<string, object> ht = json.parse();

            // validate message
            if (ServerUtility.CheckResultCode(ht, resp) != ServerConst.ERROR_CODE.NONE) {
                return;
            }

        } catch (System.Exception e) {
            if (e != null) {
                resp.res_code = 999;
                resp.error = ServerUtility.TraceStackErrorMessage(e);
            } else {
                resp.error = null;
            }
        }
    }
    //--------------------------------------------------------------------------------
    /*!
    @brief	    共通リクエスト
    @param[in]  kc_id   kc_id
    @param[in]  password    password
    @param[in]  language    言語
    @param[in]  type    type
    @param[in]  isTerminator    割り込みシーケンスかどうか
    @param[in]  dlgt    成功時ハンドラ
    @param[in]  edlgt   失敗時ハンドラ、指定しなければ共通エラーハンドラを呼ぶ
    */
    //--------------------------------------------------------------------------------
    public static ServerWebRequest callDelegate_OTHER_ACCOUNT_EDIT(string kc_id, string password, MLTable.Language language, int type, bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate edlgt = null)
    {

        ServerWebRequest seq_req_info = null;
        // Editing another account's link sends kc_id, password, numeric language and an integer
        // type to the auth server.
        string webRequest = ServerComWork.stAuthURL + "common/OtherAccountEdit.do";
        WWWForm form = new WWWForm();
        string strTmp = string.Empty;
        strTmp += "&kc_id=";
        strTmp +=kc_id;

        form.AddField("kc_id", kc_id);
        strTmp += "&password=";
        strTmp +=password;

        form.AddField("password", password);
        strTmp += "&language=";
        strTmp +=language;

        form.AddField("language", (int)language);
        strTmp += "&type=";
        strTmp +=type;

        form.AddField("type", type);
        // Tagged MailAddressEdit; the tag, not this method's name, is what ties the reply to its
        // handling.
        seq_req_info = new ServerWebRequest(webRequest, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.MailAddressEdit,
                                       isTerminator, edlgt, false);
        return seq_req_info;
    }
    //--------------------------------------------------------------------------------
    /*!
    @brief	    共通レスポンスパーサ
    @param[in]  jstr    JSON形式の受信文字列
    @param[in]  resp    受信結果の格納先
    */
    //--------------------------------------------------------------------------------
    public static void Parse_OTHER_ACCOUNT_EDIT(string jstr, StSeqResponse_OTHER_ACCOUNT_EDIT resp)
    {
        string keyStr = "unknown";

        try {
            ServerSimpleJSON json   = new ServerSimpleJSON(jstr, true);
            Dictionary<string, object> ht = json.parse();

            // validate message
            if (ServerUtility.CheckResultCode(ht, resp) != ServerConst.ERROR_CODE.NONE) {
                return;
            }

            keyStr = "type";
            // type, other_account and url are all required; type is stored as an integer and the
            // other two as text.
            resp.m_data.type = System.Convert.ToInt32(ht[keyStr]);
            keyStr = "other_account";
            resp.m_data.other_account = System.Convert.ToString(ht[keyStr]);
            keyStr = "url";
            resp.m_data.url = System.Convert.ToString(ht[keyStr]);
        } catch (System.Exception e) {
            if (e != null) {
                resp.res_code = 999;
                resp.error = ServerUtility.TraceStackErrorMessage(e);
            } else {
                resp.error = null;
            }
        }
    }
    //--------------------------------------------------------------------------------
    /*!
    @brief	    共通リクエスト
    @param[in]  kc_id   kc_id
    @param[in]  password    password
    @param[in]  account account
    @param[in]  account_password    account_password
    @param[in]  language    言語
    @param[in]  type    type
    @param[in]  kc1_device_str  kc1_device_str
    @param[in]  isTerminator    割り込みシーケンスかどうか
    @param[in]  dlgt    成功時ハンドラ
    @param[in]  edlgt   失敗時ハンドラ、指定しなければ共通エラーハンドラを呼ぶ
    */
    //--------------------------------------------------------------------------------
    public static ServerWebRequest callDelegate_OTHER_ACCOUNT_UPDATE(string kc_id, string password, string account, string account_password, MLTable.Language language, int type, string kc1_device_str, bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate edlgt = null)
    {

        ServerWebRequest seq_req_info = null;
        // OtherAccountUpdate sends the account and account password to be linked, along with the
        // player's own kc_id and password.
        string webRequest = ServerComWork.stAuthURL + "common/OtherAccountUpdate.do";
        WWWForm form = new WWWForm();
        string strTmp = string.Empty;
        strTmp += "&kc_id=";
        strTmp +=kc_id;

        form.AddField("kc_id", kc_id);
        strTmp += "&password=";
        strTmp +=password;

        form.AddField("password", password);
        strTmp += "&account=";
        strTmp +=account;

        form.AddField("account", account);
        strTmp += "&account_password=";
        strTmp +=account_password;

        form.AddField("account_password", account_password);
        strTmp += "&language=";
        strTmp +=language;

        form.AddField("language", (int)language);
        strTmp += "&type=";
        strTmp +=type;

        form.AddField("type", type);
        strTmp += "&game_title=";
        strTmp +=kc1_device_str;

        // kc1_device_str is sent under the form field name game_title, so the server sees it as
        // game_title.
        form.AddField("game_title", kc1_device_str);
        // This request carries the same MailAddressEdit tag as callDelegate_OTHER_ACCOUNT_EDIT.
        seq_req_info = new ServerWebRequest(webRequest, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.MailAddressEdit,
                                       isTerminator, edlgt, false);
        return seq_req_info;
    }
    //--------------------------------------------------------------------------------
    /*!
    @brief	    共通レスポンスパーサ
    @param[in]  jstr    JSON形式の受信文字列
    @param[in]  resp    受信結果の格納先
    */
    //--------------------------------------------------------------------------------
    public static void Parse_OTHER_ACCOUNT_UPDATE(string jstr, StSeqResponse_OTHER_ACCOUNT_UPDATE resp)
    {
        string keyStr = "unknown";

        try {
            ServerSimpleJSON json   = new ServerSimpleJSON(jstr, true);
            // Only the result code is checked; the reply's data, if any, is not copied into resp.
            Dictionary<string, object> ht = json.parse();

            // validate message
            if (ServerUtility.CheckResultCode(ht, resp) != ServerConst.ERROR_CODE.NONE) {
                return;
            }

        } catch (System.Exception e) {
            if (e != null) {
                resp.res_code = 999;
                resp.error = ServerUtility.TraceStackErrorMessage(e);
            } else {
                resp.error = null;
            }
        }
    }
    //--------------------------------------------------------------------------------
    /*!
    @brief	    共通リクエスト
    @param[in]  kc_id   対象KCID
    @param[in]  mail_address    メールアドレス
    @param[in]  language    言語
    @param[in]  isTerminator    割り込みシーケンスかどうか
    @param[in]  dlgt    成功時ハンドラ
    @param[in]  edlgt   失敗時ハンドラ、指定しなければ共通エラーハンドラを呼ぶ
    */
    //--------------------------------------------------------------------------------
    public static ServerWebRequest callDelegate_PASSWORD_REISSUE(string kc_id, string mail_address, MLTable.Language language, bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate edlgt = null)
    {

        ServerWebRequest seq_req_info = null;
        // The reissue request calls PasswordForgot.do with kc_id, mail_address and numeric
        // language.
        string webRequest = ServerComWork.stAuthURL + "common/PasswordForgot.do";
        WWWForm form = new WWWForm();
        string strTmp = string.Empty;
        strTmp += "&kc_id=";
        strTmp +=kc_id;

        form.AddField("kc_id", kc_id);
        strTmp += "&mail_address=";
        strTmp +=mail_address;

        form.AddField("mail_address", mail_address);
        strTmp += "&language=";
        strTmp +=language;

        form.AddField("language", (int)language);
        // Tagged PasswordReissue; the parser only reports the result code.
        seq_req_info = new ServerWebRequest(webRequest, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.PasswordReissue,
                                       isTerminator, edlgt, false);
        return seq_req_info;
    }
    //--------------------------------------------------------------------------------
    /*!
    @brief	    共通レスポンスパーサ
    @param[in]  jstr    JSON形式の受信文字列
    @param[in]  resp    受信結果の格納先
    */
    //--------------------------------------------------------------------------------
    public static void Parse_PASSWORD_REISSUE(string jstr, StSeqResponse_PASSWORD_REISSUE resp)
    {
        string keyStr = "unknown";

        try {
            ServerSimpleJSON json   = new ServerSimpleJSON(jstr, true);
            Dictionary<string, object> ht = json.parse();

            // validate message
            if (ServerUtility.CheckResultCode(ht, resp) != ServerConst.ERROR_CODE.NONE) {
                return;
            }

        } catch (System.Exception e) {
            if (e != null) {
                resp.res_code = 999;
                resp.error = ServerUtility.TraceStackErrorMessage(e);
            } else {
                resp.error = null;
            }
        }
    }
    //--------------------------------------------------------------------------------
    /*!
    @brief	    共通リクエスト
    @param[in]  world_id    初接続鯖id
    @param[in]  kc_id   KCID
    @param[in]  password    パスワード
    @param[in]  language    言語
    @param[in]  isTerminator    割り込みシーケンスかどうか
    @param[in]  dlgt    成功時ハンドラ
    @param[in]  edlgt   失敗時ハンドラ、指定しなければ共通エラーハンドラを呼ぶ
    */
    //--------------------------------------------------------------------------------
    public static ServerWebRequest callDelegate_OPENING_ACT_PLAY(int world_id, string kc_id, string password, MLTable.Language language, bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate edlgt = null)
    {

        ServerWebRequest seq_req_info = null;
        // The opening action play request goes to the base server and, like Auth, sends world_id,
        // kc_id and password.
        string webRequest = ServerComWork.stBaseURL + "OpeningActplay.do";
        WWWForm form = new WWWForm();
        string strTmp = string.Empty;
        strTmp += "world_id=";
        strTmp +=world_id;

        form.AddField("world_id", world_id);
        strTmp += "&kc_id=";
        strTmp +=kc_id;

        form.AddField("kc_id", kc_id);
        strTmp += "&password=";
        strTmp +=password;

        form.AddField("password", password);
        strTmp += "language=";
        strTmp +=language;

        form.AddField("language", (int)language);
        // Tagged OpeningActplay so its reply reaches Parse_OPENING_ACT_PLAY.
        seq_req_info = new ServerWebRequest(webRequest, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.OpeningActplay,
                                       isTerminator, edlgt, false);
        return seq_req_info;
    }
    //--------------------------------------------------------------------------------
    /*!
    @brief	    共通レスポンスパーサ
    @param[in]  jstr    JSON形式の受信文字列
    @param[in]  resp    受信結果の格納先
    */
    //--------------------------------------------------------------------------------
    public static void Parse_OPENING_ACT_PLAY(string jstr, StSeqResponse_OPENING_ACT_PLAY resp)
    {
        string keyStr = "unknown";

        try {
            ServerSimpleJSON json   = new ServerSimpleJSON(jstr, true);
            Dictionary<string, object> ht = json.parse();

            // validate message
            if (ServerUtility.CheckResultCode(ht, resp) != ServerConst.ERROR_CODE.NONE) {
                return;
            }

            // The whole parsed dictionary is handed to ActDef.SetTutrialParam in KING mode, so
            // this reply's data is stored there and not in resp; resp only carries the result code
            // or the 999 failure.
            ActDef.SetTutrialParam(ACT_TUTRIAL_MODE.KING, ht);
        } catch (System.Exception e) {
            if (e != null) {
                resp.res_code = 999;
                resp.error = ServerUtility.TraceStackErrorMessage(e);
            } else {
                resp.error = null;
            }
        }
    }
    //--------------------------------------------------------------------------------
    /*!
    @brief	    共通リクエスト
    @param[in]  isTerminator    割り込みシーケンスかどうか
    @param[in]  dlgt    成功時ハンドラ
    @param[in]  edlgt   失敗時ハンドラ、指定しなければ共通エラーハンドラを呼ぶ
    */
    //--------------------------------------------------------------------------------
    public static ServerWebRequest callDelegate_MY_PAGE_READ(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate edlgt = null)
    {

        ServerWebRequest seq_req_info = null;
        // MyPage.do with an empty form asks only for the current registration state.
        string webRequest = ServerComWork.stBaseURL + "MyPage.do";
        WWWForm form = new WWWForm();
        string strTmp = string.Empty;
        // Tagged MyPageRead; callDelegate_MY_PAGE_REGIST uses the same endpoint under a different
        // tag.
        seq_req_info = new ServerWebRequest(webRequest, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.MyPageRead,
                                       isTerminator, edlgt, false);
        return seq_req_info;
    }
    //--------------------------------------------------------------------------------
    /*!
    @brief	    共通レスポンスパーサ
    @param[in]  jstr    JSON形式の受信文字列
    @param[in]  resp    受信結果の格納先
    */
    //--------------------------------------------------------------------------------
    public static void Parse_MY_PAGE_READ(string jstr, StSeqResponse_MY_PAGE_READ resp)
    {
        string keyStr = "unknown";

        try {
            ServerSimpleJSON json   = new ServerSimpleJSON(jstr, true);
            Dictionary<string, object> ht = json.parse();

            // validate message
            if (ServerUtility.CheckResultCode(ht, resp) != ServerConst.ERROR_CODE.NONE) {
                return;
            }

            keyStr = "is_regist";
            // is_regist and login_url are both required; is_regist is kept as an integer.
            resp.m_data.is_regist = System.Convert.ToInt32(ht[keyStr]);
            keyStr = "login_url";
            resp.m_data.login_url = System.Convert.ToString(ht[keyStr]);
        } catch (System.Exception e) {
            if (e != null) {
                resp.res_code = 999;
                resp.error = ServerUtility.TraceStackErrorMessage(e);
            } else {
                resp.error = null;
            }
        }
    }
    //--------------------------------------------------------------------------------
    /*!
    @brief	    共通リクエスト
    @param[in]  isTerminator    割り込みシーケンスかどうか
    @param[in]  dlgt    成功時ハンドラ
    @param[in]  edlgt   失敗時ハンドラ、指定しなければ共通エラーハンドラを呼ぶ
    */
    //--------------------------------------------------------------------------------
    public static ServerWebRequest callDelegate_MY_PAGE_REGIST(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate edlgt = null)
    {

        ServerWebRequest seq_req_info = null;
        // Same endpoint as callDelegate_MY_PAGE_READ; the only difference in the request is the
        // request_login field.
        string webRequest = ServerComWork.stBaseURL + "MyPage.do";
        WWWForm form = new WWWForm();
        // request_login is fixed at 1 and is the only form field this request sends.
        int request_login = 1;

        string strTmp = string.Empty;
        strTmp += "request_login=";
        strTmp +=request_login;

        form.AddField("request_login", request_login);
        // Tagged MyPageRegist, so its reply is matched to Parse_MY_PAGE_REGIST even though the URL
        // is the same as the read request.
        seq_req_info = new ServerWebRequest(webRequest, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.MyPageRegist,
                                       isTerminator, edlgt, false);
        return seq_req_info;
    }
    //--------------------------------------------------------------------------------
    /*!
    @brief	    共通レスポンスパーサ
    @param[in]  jstr    JSON形式の受信文字列
    @param[in]  resp    受信結果の格納先
    */
    //--------------------------------------------------------------------------------
    public static void Parse_MY_PAGE_REGIST(string jstr, StSeqResponse_MY_PAGE_REGIST resp)
    {
        string keyStr = "unknown";

        try {
            ServerSimpleJSON json   = new ServerSimpleJSON(jstr, true);
            Dictionary<string, object> ht = json.parse();

            // validate message
            if (ServerUtility.CheckResultCode(ht, resp) != ServerConst.ERROR_CODE.NONE) {
                return;
            }

            keyStr = "is_regist";
            // Reads the same two keys as Parse_MY_PAGE_READ, into its own response type; both keys
            // are required.
            resp.m_data.is_regist = System.Convert.ToInt32(ht[keyStr]);
            keyStr = "login_url";
            resp.m_data.login_url = System.Convert.ToString(ht[keyStr]);
        } catch (System.Exception e) {
            if (e != null) {
                // As in every parser in this class, a thrown exception leaves res_code 999 and the
                // trace text in error, with any fields written before the throw still in place.
                resp.res_code = 999;
                resp.error = ServerUtility.TraceStackErrorMessage(e);
            } else {
                resp.error = null;
            }
        }
    }
}
