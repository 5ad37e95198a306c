/*
 * Runs a mail compose window. OpenWindow stores the caller's recipient lists, subject, body and
 * source mail ids, creates two font textures and two backing windows, then fills the address
 * scroll list, the subject label and the web-rendered body. Every tap handler first checks and
 * sets the shared m_Lock flag, then opens a keyboard, address picker, map point selector or
 * confirmation dialog, and releases the lock in that child's callback. The To, Cc and Bcc lists
 * are the caller's own List objects, and tapListItem rewrites them in place. Sending passes the
 * lists and text to MailUpdater.MailSendMessage. A successful send, or a confirmed back press,
 * ends in CloseWindow, which calls the close callback and destroys this object.
 */
using System.Collections.Generic;

using System;
using UnityEngine;


/// <summary>
/// Must be opened through OpenWindow before any tap handler runs, because the handlers rely on the
/// lists, fonts and callback that OpenWindow sets.
/// </summary>
public class MailNewWindowScript : MonoBehaviour
{
    /*! @brief  Arrow Sliderのprefab. */
    public GameObject m_ArrowSliderPrefab;
    /*! @brief  Shared System Font3のprefab. */
    public GameObject m_SharedSystemFont3Prefab;

    /*! @brief  タイトルの位置. */
    public Transform m_TitleTransform;

    /*! @brief  受信者アドレスリストのスクロールリスト. */
    public UIScrollList m_AddressScrollList;
    /*! @brief  件名のテキストボックス. */
    public GameObject m_SubjectTextBox;
    
    /*! @brief  TextWriter. */
    public TextWriterScript m_TextWriter;
    /*! @brief  Keyboard. */
    public SimpleKeyboard m_Keyboard;
    /*! @brief  Webテキスト. */
    public WebText m_MessageWebText;
    
    /*! @brief  アドレスリスト. */
    private List<string> m_AddressList;
    /*! @brief  Toアドレスリスト. */
    private List<string> m_ToAddressList;
    /*! @brief  Ccアドレスリスト. */
    private List<string> m_CcAddressList;
    /*! @brief  Bccアドレスリスト. */
    private List<string> m_BccAddressList;
    
    /*! @brief  件名. */
    private string m_SubjectText = string.Empty;
    /*! @brief  メッセージ. */
    private string m_MessageText = string.Empty;
    
    /*! @brief  メールの送信元BoxId. */
    private int m_SourceMailBoxId;
    /*! @brief  メールの送信元Id. */
    private int m_SourceMailId;

    /*! @brief  アドレス用のSharedSystemFontScript. */
    private SharedSystemFont3Script m_SharedSystemFontAddress;
    /*! @brief  件名用のSharedSystemFontScript. */
    private SharedSystemFont3Script m_SharedSystemFontSubject;
    
    /*! @brief  リストアイテムのリソース. */
    private UnityEngine.Object m_ListItemResource;
    
    /*! @brief  Toアドレスリスト用のArrow Slider. */
    private GameObject m_ToAddressArrowSlider;
    
    /*! @brief  件名用のGameObject. */
    private GameObject m_SubjectGameObject;
    
    /*! @brief  コールバック. */
    private Action<bool> m_CloseAction;

    /*! @brief  タップのロック用. */
    private bool m_Lock;

    // Original ///////////////////////////////////////////
    
    /*! @brief  Initialize. */
    private void Awake()
    {
        // リストアイテムの読み込み.
        m_ListItemResource = ResourceManager.Load("SIM/Mail/MailNewWindowListItemPrefab");

        // タイトルの位置の設定.
        float position = AppGlobal.GetStandardOrthographicSize();
        // Only the y coordinate changes. The title keeps its prefab x and z and is moved to the
        // height returned by the standard orthographic size.
        m_TitleTransform.position = new Vector3(m_TitleTransform.position.x, position, m_TitleTransform.position.z);
    }
    
    /*! @brief  OpenWindow.
     * 
     * @param closeAction コールバック. 
     * */
    public void OpenWindow(
        List<string> addressList,
        List<string> toAddressList,
        List<string> ccAddressList,
        List<string> bccAddressList,
        string subjectText,
        string messageText,
        int sourceMailBoxId,
        int sourceMailId,
        Action<bool> closeAction)
    {
        // "戻る"ボタンの設定.
        QuitManager.PushBackDelegate();
        // The current back handler is pushed before TapBack is registered, so CloseWindow must
        // unregister and pop in the reverse order to restore it.
        QuitManager.RegisterBackDelegate(TapBack);
        
        // These are references, not copies. Edits made by tapListItem and the address picker land
        // directly in the caller's lists.
        m_AddressList = addressList;
        m_ToAddressList = toAddressList;
        m_CcAddressList = ccAddressList;
        m_BccAddressList = bccAddressList;
        m_SubjectText = subjectText;
        m_MessageText = messageText;
        m_SourceMailBoxId = sourceMailBoxId;
        m_SourceMailId = sourceMailId;
        m_CloseAction = closeAction;
        
        // SharedSystemFontの生成.
        m_SharedSystemFontAddress = createSharedSystemFont(512, 1024);
        // The address texture is 512x1024 so many address lines fit, while the subject needs one
        // 512x32 line. Both must exist before updateAddressList and updateSubject draw into them.
        m_SharedSystemFontSubject = createSharedSystemFont(512, 32);
        
        // BaseWindowの生成.
        instantiateBaseWindow();
        
        // メール本文下に出るボタンのウィンドウ生成.
        instantiateSubWindow();

        // アドレスリストの更新.
        updateAddressList();

        // 件名の更新.
        updateSubject();

        // 本文の更新.
        updateText();

        // Webテキストの更新.
        m_MessageWebText.Text = MailMessageText.GenerateLinkOfCoordinates(HTMLUtility.ProcessHTMLSPCharacter(m_MessageText), m_MessageWebText.GetDefaultColorTag());
        // The body goes through the same pipeline that TapBody and TapMapPoint use: HTML special
        // characters are processed, then coordinate links are generated, and the result is wrapped
        // in the web text's default colour tag.
        m_MessageWebText.Show();
    }
    
    /*! @brief  ウィンドウを閉じる.
     * 
     * @param sent 送信した場合はtrue.
     * */
    private void CloseWindow(bool sent)
    {
        // "戻る"ボタンの解除
        QuitManager.UnregisterBackDelegate(TapBack);
        // Reverses the push and register done in OpenWindow, so the previous back handler is
        // active again before the callback runs.
        QuitManager.PopBackDelegate();

        if (m_CloseAction != null)
        {
            // The caller learns whether the mail was sent before this object is destroyed. A null
            // callback is simply skipped.
            m_CloseAction(sent);
        }

        // Destroying this object also destroys every child parented to it: fonts, backing windows,
        // the subject label and the arrow slider.
        Destroy(gameObject);
    }

    // Prefab ///////////////////////////////////////

    /*! @brief  SharedSystemFontScriptの生成.
     * 
     * @param textAreaSizeX x size of text area.
     * @param textAreaSizeY y size of text area.
     * @return SharedSystemFontScript.
     * */
    private SharedSystemFont3Script createSharedSystemFont(int textAreaSizeX, int textAreaSizeY)
    {
        // The prefab must carry a SharedSystemFont3Script, or the next line returns null and
        // Create fails.
        GameObject go = Instantiate(m_SharedSystemFont3Prefab) as GameObject;
        SharedSystemFont3Script sharedSystemFont = go.GetComponent<SharedSystemFont3Script>();
        // SharedSystemFont の生成.
        sharedSystemFont.Create(textAreaSizeX, textAreaSizeY);
        // Parenting the font to this window ties its lifetime to the window's Destroy in
        // CloseWindow.
        go.transform.parent = transform;
        go.transform.position = transform.position;
        return sharedSystemFont;
    }

    /*! @brief  BaseWindowの生成. */
    private void instantiateBaseWindow()
    {
        UnityEngine.Object res = ResourceManager.Load("Window/Window05");
        GameObject go = Instantiate(res) as GameObject;

        go.transform.parent = transform;
        go.transform.position = transform.position;
        // Translate uses local space by default, so these offsets are relative to the window
        // origin. The small positive z puts the frame behind the text, which is drawn at negative
        // z.
        go.transform.Translate(-76.0f, 32.0f, 0.5f);

        NinePartsWindow ninePartsWindow = go.GetComponent<NinePartsWindow>();
        // The large frame is 784x528 and sits up and left of centre, behind the address list and
        // subject.
        ninePartsWindow.m_WindowSize = new Vector2(784.0f, 528.0f);
    }
    
    /*! @brief  SubWindowの生成. */
    private void instantiateSubWindow()
    {
        UnityEngine.Object res = ResourceManager.Load("Window/Window02");
        GameObject go = Instantiate(res) as GameObject;

        go.transform.parent = transform;
        go.transform.position = transform.position;
        // Sits 144 units below the base window, under the body, at the same x offset.
        go.transform.Translate(-76.0f, -112.0f, 0.5f);

        NinePartsWindow ninePartsWindow = go.GetComponent<NinePartsWindow>();
        // The sub window is narrower and shorter than the base window: 704x192 against 784x528.
        ninePartsWindow.m_WindowSize = new Vector2(704.0f, 192.0f);
    }

    /*! @brief  ArrowSliderの生成.
     * 
     * @param parentTransform 親のTransform.
     * @param scrollList 対象のUIScrollList.
     * @return GameObject.
     * */
    private GameObject instantiateArrowSlider(Transform parentTransform, UIScrollList scrollList)
    {
        // The slider is parented to the given transform, which here is always the window itself.
        // The slider is then driven by the scroll list passed in.
        GameObject go = Instantiate(m_ArrowSliderPrefab) as GameObject;
        go.transform.parent = parentTransform;
        go.transform.position = parentTransform.position;
        ArrowSliderScript arrowSlider = go.GetComponent<ArrowSliderScript>();
        arrowSlider.m_SnapScrollList = true;
        // Windowの大きさ分, ScrollListの大きさを変更する.
        arrowSlider.m_AutoLength = scrollList.viewableArea.y;
        // Assigning ScrollList binds the slider to the list. The layer has to be restored after
        // this assignment, not before.
        arrowSlider.ScrollList = scrollList;
        // ArrowSliderを設定するとlayerがデフォルトに戻ってしまう.
        GameObjectUtility.SetLayerRecursively(go.transform, parentTransform.gameObject.layer);
        return go;
    }

    // UI  ///////////////////////////////////////

    /*! @brief  アドレスリストの更新. */
    private void updateAddressList()
    {
        // SharedSystemFontは一新する.
        m_TextWriter.Remove(m_SharedSystemFontAddress);
        // The old text rectangles are dropped so the font texture is refilled from scratch on
        // every rebuild. Without this, repeated edits would pile up rectangles in the 512x1024
        // texture.
        m_SharedSystemFontAddress.DestroyRect();
        
        // The list is emptied before rebuilding, so the rows always mirror the current contents of
        // the three lists.
        m_AddressScrollList.ClearList(true);
        
        // Toアドレスリスト
        addListItem(MLTable.GetString((ushort)MLKey.SIM_MAIL_NEW_MAIL_TOADDRESS), "TapListItemToAddress");
        updateScrollList(m_ToAddressList, "TapListItemToAddress");
        addListItem(MLTable.GetString((ushort)MLKey.SIM_MAIL_NEW_MAIL_CC), "TapListItemCcAddress");
        updateScrollList(m_CcAddressList, "TapListItemCcAddress");
        addListItem(MLTable.GetString((ushort)MLKey.SIM_MAIL_NEW_MAIL_BCC), "TapListItemBccAddress");
        updateScrollList(m_BccAddressList, "TapListItemBccAddress");

        // Toアドレスリスト
        if (m_ToAddressArrowSlider != null)
        {
            // The previous slider is destroyed on every rebuild. A new one is created only if the
            // new content still overflows.
            Destroy(m_ToAddressArrowSlider);
        }
        // 表示領域を超える場合はArrowSliderを生成する.
        if (m_AddressScrollList.ContentExtents > m_AddressScrollList.viewableArea.y)
        {
            // A slider exists only while the total row extent is taller than the visible area. For
            // example, three headers alone usually fit and get no slider.
            m_ToAddressArrowSlider = instantiateArrowSlider(transform, m_AddressScrollList);
        }
    }
    
    /*! @brief  タイトルのリストアイテムを登録する.
     * 
     * @param address 表示するアドレス.
     * @param methodToInvoke タップ時に呼び出されるfunction名.
     * */
    private void addListItem(string address, string methodToInvoke)
    {
        GameObject go = Instantiate(m_ListItemResource) as GameObject;
        UIListButton uIListButton = go.GetComponent<UIListButton>();
        
        uIListButton.Text = address;
        uIListButton.scriptWithMethodToInvoke = this;
        // The handler is looked up by name at tap time, so renaming a TapListItem method without
        // changing this string silently breaks the tap.
        uIListButton.methodToInvoke = methodToInvoke;

        m_AddressScrollList.AddItem(go);
    }

    /*! @brief  アドレスリストの登録を更新する.
     * 
     * @param addressList 編集するアドレスリスト.
     * @param methodToInvoke タップ時に呼び出されるfunction名.
     * */
    private void updateScrollList(List<string> addressList, string methodToInvoke)
    {
        // Each address text object is created on the scroll list's layer so the list's camera
        // renders it.
        int layer = m_AddressScrollList.gameObject.layer;
        
        foreach (string address in addressList)
        {
            // m_AddressScrollList に登録する GameObject を作成する.
            GameObject item = new GameObject("Registered Item");
            // UIListItemContainer is what lets the scroll list accept this plain GameObject as an
            // item.
            item.AddComponent<UIListItemContainer>();
            
            // MailCreateSystemFontObject.Create() で作成された GOを m_AddressScrollList に登録する.
            GameObject registeredGameObject = MailCreateSystemFontObject.Create(
                "Address",
                256,
                32,
                address,
                m_SharedSystemFontAddress,
                m_TextWriter,
                layer,
                (go) => { return go.AddComponent<SimpleSprite>(); } );
            registeredGameObject.transform.parent = item.transform;
            registeredGameObject.transform.position = item.transform.position;
            // The text is moved 0.1 towards the camera so it draws in front of the container.
            registeredGameObject.transform.Translate(0.0f, 0.0f, -0.1f);
            
            // UIButton を登録する GameObject を作成する.
            GameObject buttonItem = new GameObject("Button");
            buttonItem.transform.parent = item.transform;
            buttonItem.transform.position = item.transform.position;
            buttonItem.transform.Translate(0.0f, 0.0f, -0.1f);

            // UIButton を buttonItem に登録する.
            UIButton uIButton = buttonItem.AddComponent<UIButton>();
            uIButton.width = 256;
            uIButton.height = 32;
            // The button is 256x32, the same size as the text, and has a clear colour. It is an
            // invisible hit area over the address that routes taps to the list's handler.
            uIButton.SetColor(Color.clear);
            uIButton.scriptWithMethodToInvoke = this;
            uIButton.methodToInvoke = methodToInvoke;
            
            // m_AddressScrollListに登録する.
            m_AddressScrollList.AddItem(item);
        }
    }
    
    /*! @brief  Toリストをタップ. */
    private void TapListItemToAddress()
    {
        tapListItem(m_ToAddressList);
    }

    /*! @brief  Ccリストをタップ. */
    private void TapListItemCcAddress()
    {
        tapListItem(m_CcAddressList);
    }

    /*! @brief  Bccリストをタップ. */
    private void TapListItemBccAddress()
    {
        tapListItem(m_BccAddressList);
    }
    
    /*! @brief  リストアイテムのタップ.
     * 
     * @param addressList 編集するアドレスリスト.
     * */
    private void tapListItem(List<string> addressList)
    {
        // While any dialog, keyboard or request is pending, further taps are ignored. Every path
        // below eventually sets m_Lock back to false.
        if (m_Lock)
        {
            return;
        }
        m_Lock = true;

        // デフォルトテキスト.
        string defText = string.Empty;
        foreach (string text in addressList)
        {
            // Each address is followed by a semicolon to form the keyboard's starting text. For
            // example, ["abc", "de"] becomes "abc;de;".
            defText += text + ";";
        }

        System.Action<string> action = (_text) =>
        {
            // The list is cleared first, so the keyboard text fully replaces the previous
            // recipients instead of adding to them.
            addressList.Clear();

            // メールアドレスを \r\n や \r で分割して ; をセパレータに分割する
            // "\r\n" ではなくそれぞれで置き換えないと消せないケースもあった.
            _text = _text.Replace("\r\n", ";");
            _text = _text.Replace("\n", ";");
            _text = _text.Replace("\r", ";");
            
            char[] delimiterChars = { ';' };
            // Empty entries are dropped. For example, "a;;b;" splits to ["a", "b"]. Spaces are not
            // trimmed, so " a" stays as typed.
            string[] _addressList = _text.Split(delimiterChars, System.StringSplitOptions.RemoveEmptyEntries);
            
            // 12文字超えが含まれた.
            bool isLock = true;
            foreach (string _text_ in _addressList)
            {
                // isLock stays true only if no entry exceeds 12 characters. true means the lock
                // can be released straight away. false means a warning dialog must be shown first.
                if (_text_.Length > 12)
                {
                    isLock = false;
                }
            }
            
            foreach (string _text_ in _addressList)
            {
                //13文字以上なら12文字カットへ
                if (_text_.Length > 12)
                {
                    // Long addresses are truncated, not rejected. A 14-character entry keeps only
                    // its first 12 characters.
                    addressList.Add(_text_.Substring(0, 12));
                }
                else
                {
                    addressList.Add(_text_);
                }
            }
            
            //結果表示
            updateAddressList();
            //本文を更新
            updateText();
            
            if (isLock)
            {
                // No entry was cut, so input is unlocked immediately.
                m_Lock = false;
            }
            else
            {
                // この瞬間にメッセージを出す
                MailMessageWindowScript messageWindow = instantiateMessageWindow();
                System.Action action2 = () =>
                {
                    m_MessageWebText.Show();
                    m_Lock = false;
                };
                // The lock stays set until the user dismisses this dialog, which then runs action2
                // to show the body and unlock.
                messageWindow.OpenWindow(MailMessageWindowScript.MessageType.AddressLength, action2, null);
                
                // 耐性を付けるためにここでも
                m_MessageWebText.Hide();
            }
        };
        
        // The keyboard opens prefilled with the current recipients, so editing starts from the
        // existing list.
        m_Keyboard.SetDefaultText(defText);
        m_Keyboard.Open(true, action);
    }

    /*! @brief  件名の更新. */
    private void updateSubject()
    {
        // 件名は25文字まで.
        if (m_SubjectText.Length > 25)
        {
            // The subject is capped at 25 characters. A 30-character subject keeps its first 25.
            m_SubjectText = m_SubjectText.Substring(0, 25);
        }

        // The subject label is created once and reused on later updates. Only its text changes
        // after that.
        if (m_SubjectGameObject == null)
        {
            // 件名のGameObjectを生成する.
            m_SubjectGameObject = MailCreateSystemFontObject.Create(
                "Subject",
                512,
                32,
                m_SubjectText,
                m_SharedSystemFontSubject,
                m_TextWriter,
                m_SubjectTextBox.layer,
                (go) => { return go.AddComponent<SimpleSprite>(); } );
            m_SubjectGameObject.transform.parent = transform;
            m_SubjectGameObject.transform.position = transform.position;
            // The large negative z puts the subject in front of the backing windows.
            m_SubjectGameObject.transform.Translate(-60.0f, 64.0f, -30.0f);
        }

        // 文字列を更新.
        MailTextWriterContentHolderScript contentHolder = m_SubjectGameObject.GetComponent<MailTextWriterContentHolderScript>();
        // Changing the content's text does not redraw by itself. Callers follow with updateText,
        // which makes the text writer render it.
        contentHolder.Content.text = m_SubjectText;
    }

    /*! @brief  本文の更新. */
    private void updateText()
    {
        // Re-renders everything registered with m_TextWriter, so changed addresses and subject
        // text appear.
        m_TextWriter.WriteText(false);
    }

    /*! @brief  メッセージ表示用のウインドウを出す.
     * 
     * @return MailMessageWindowScript
     * */
    private MailMessageWindowScript instantiateMessageWindow()
    {
        UnityEngine.Object res = ResourceManager.Load("SIM/Mail/MailMessageWindowPrefab");
        GameObject go = Instantiate(res) as GameObject;
        // The message window is attached to the scene root, not to this window, so it is not
        // destroyed by CloseWindow.
        SceneManager.AppendSceneRoot(go);
        
        return go.GetComponent<MailMessageWindowScript>();
    }

    // Tap ///////////////////////////////////////
    
    /*! @brief  アドレスをタップ. */
    private void TapAddress()
    {
        if (m_Lock)
        {
            return;
        }
        // The lock is held until the address picker's closeAction runs.
        m_Lock = true;

        UnityEngine.Object res = ResourceManager.Load("SIM/Mail/MailAddressListPrefab");
        GameObject go = Instantiate(res) as GameObject;
        SceneManager.AppendSceneRoot(go);
        MailAddressListScript mailAddressListScript = go.GetComponent<MailAddressListScript>();
        
        // Runs when the picker closes. It shows the body again, rebuilds the rows from the lists
        // the picker may have changed, redraws, then unlocks.
        System.Action closeAction = () =>
        {
            m_MessageWebText.Show();
            updateAddressList();
            // 容量が増加するかもしれないので.
            updateText();
            m_Lock = false;
        };
        
        mailAddressListScript.OpenWindow(
            m_AddressList,
            m_ToAddressList,
            m_CcAddressList,
            m_BccAddressList,
            closeAction);
        
        // The web body is hidden only after the picker has been opened, and stays hidden until
        // closeAction runs.
        m_MessageWebText.Hide();
    }
    
    /*! @brief  件名をタップ. */
    private void TapSubject()
    {
        if (m_Lock)
        {
            return;
        }
        m_Lock = true;

        System.Action<string> action = (_text) =>
        {
            // The full typed text is stored. updateSubject then truncates it to 25 characters.
            m_SubjectText = _text;
            updateSubject();
            // 容量が増加するかもしれないので.
            updateText();
            
            // The original input length is checked, not the truncated field. For example, 26 typed
            // characters trigger the dialog, while exactly 25 do not.
            if (_text.Length > 25)
            {
                // この瞬間にメッセージを出す
                MailMessageWindowScript messageWindow = instantiateMessageWindow();
                System.Action action2 = () =>
                {
                    m_MessageWebText.Show();
                    m_Lock = false;
                };
                // The lock is released only when this dialog is closed through action2.
                messageWindow.OpenWindow(MailMessageWindowScript.MessageType.AddressLength, action2, null);

                // 耐性を付けるためにここでも
                m_MessageWebText.Hide();
            }
            else
            {
                m_Lock = false;
            }
        };

        //キーボードをオープン
        m_Keyboard.SetDefaultText(m_SubjectText);
        // The keyboard opens prefilled with the current subject.
        m_Keyboard.Open(action);
    }
    
    /*! @brief  本文をタップ. */
    private void TapBody()
    {
        if (m_Lock)
        {
            return;
        }
        m_Lock = true;
        

        System.Action<string> action = (_text) =>
        {
            // The body has no length limit. Whatever the keyboard returns replaces the previous
            // body completely.
            m_MessageText = _text;

            // The display is rebuilt with the same escaping and coordinate-link pipeline used in
            // OpenWindow.
            m_MessageWebText.Text = MailMessageText.GenerateLinkOfCoordinates(HTMLUtility.ProcessHTMLSPCharacter(m_MessageText), m_MessageWebText.GetDefaultColorTag());

            m_Lock = false;
        };

        //キーボードをオープン
        m_Keyboard.SetDefaultText(m_MessageText);
        m_Keyboard.Open(true, action);
    }
    
    /*! @brief  "送信"をタップ. */
    private void TapSend()
    {
        if (m_Lock)
        {
            return;
        }
        // A confirmation dialog opens first. Nothing is sent unless the user confirms it.
        m_Lock = true;
        
        // この瞬間にメッセージを出す
        MailMessageWindowScript messageWindow = instantiateMessageWindow();
        // Runs on confirmation and builds the send request. Each of its three outcomes shows the
        // body and unlocks, but only success closes the window.
        System.Action action = () =>
        {
            // Send クリック時の処理.

            System.Action<Dictionary<string, object>> onSuccess = (dict) =>
            {
                m_MessageWebText.Show();
                m_Lock = false;
                // The lock is released before closing, and CloseWindow passes true to the caller's
                // callback.
                CloseWindow(true);
            };
            
            // On a failed reply the web text is shown again and the lock is released.
            System.Action<Dictionary<string, object>> onFailed = (dict) =>
            {
                m_MessageWebText.Show();
                m_Lock = false;
            };

            // On a request error the window stays open so the mail can be sent again.
            ServerWebRequest.ErrorDelegate onError = (type, isFatal) =>
            {
                m_MessageWebText.Show();
                m_Lock = false;
            };
            
            //サーバーにメールを送信する
            new MailUpdater.MailSendMessage(
                onError, onSuccess, onFailed,
                m_ToAddressList, m_CcAddressList, m_BccAddressList,
                m_SubjectText, m_MessageText,
                m_SourceMailBoxId, m_SourceMailId);
        };
        // Cancelling the confirmation only restores the body and unlocks. Nothing is sent.
        System.Action action2 = () =>
        {
            m_MessageWebText.Show();
            m_Lock = false;
        };
        
        // "送信"ボタン.
        messageWindow.OpenWindow(MailMessageWindowScript.MessageType.Send, action, action2);
        
        // The web body is hidden for as long as the confirmation is up.
        m_MessageWebText.Hide();
    }

    /*! @brief  マップポイントリストをタップ. */
    private void TapMapPoint()
    {
        if (m_Lock)
        {
            return;
        }
        m_Lock = true;

        // Runs once the bookmark request succeeds. The reply is parsed into a BookmarkList and the
        // map point selector is opened with it.
        System.Action<Dictionary<string, object>> onSuccess = (dict) =>
        {
            MailParser.BookmarkList bookmarkList = new MailParser.BookmarkList(dict);

            UnityEngine.Object res = ResourceManager.Load("Window/MapPointSelector");
            GameObject go = Instantiate(res) as GameObject;
            SceneManager.AppendSceneRoot(go);
            MapPointSelectorScript mapPointSelectorScript = go.GetComponent<MapPointSelectorScript>();

            System.Action<string> closeAction = (coordinate) =>
            {
                // The chosen coordinate is appended to the end of the body. For example, "Meet at
                // " becomes "Meet at " followed by the coordinate, and the coordinate then turns
                // into a link.
                m_MessageText += coordinate;
                m_MessageWebText.Text = MailMessageText.GenerateLinkOfCoordinates(HTMLUtility.ProcessHTMLSPCharacter(m_MessageText), m_MessageWebText.GetDefaultColorTag());

                m_MessageWebText.Show();
                m_Lock = false;
            };
            
            // Closing the selector without a choice leaves the body unchanged.
            System.Action closeAction2 = () =>
            {
                m_MessageWebText.Show();
                m_Lock = false;
            };
            
            // The body stays hidden until one of the selector's two callbacks runs.
            m_MessageWebText.Hide();
            mapPointSelectorScript.OpenWindow(bookmarkList, closeAction, closeAction2);
        };
        System.Action<Dictionary<string, object>> onFailed = (dict) =>
        {
            // The body is still visible on this path, so only the lock is released.
            m_Lock = false;
        };
        ServerWebRequest.ErrorDelegate onError = (type, isFatal) =>
        {
            m_MessageWebText.Show();
            m_Lock = false;
        };
        
        // サーバーにリクエストを送り、取れたら自身に渡して生成.
        new MailUpdater.MailBookmarkList(onError, onSuccess, onFailed);
    }

    /*! @brief  戻るをタップ. */
    private void TapBack()
    {
        // The back key is also ignored while m_Lock is set, so back presses during an open dialog
        // or keyboard do nothing.
        if (m_Lock)
        {
            return;
        }
        m_Lock = true;
        
        // この瞬間にメッセージを出す
        MailMessageWindowScript messageWindow = instantiateMessageWindow();
        System.Action action = () =>
        {
            m_MessageWebText.Show();
            m_Lock = false;

            // Confirming closes without sending, and the caller's callback receives false.
            CloseWindow(false);
        };
        System.Action action2 = () =>
        {
            m_MessageWebText.Show();
            m_Lock = false;
        };
        
        // SendCancel asks whether to discard the mail. action closes the window, while action2
        // returns to editing.
        messageWindow.OpenWindow(
            MailMessageWindowScript.MessageType.SendCancel,
            action,
            action2);
        
        // Hidden while the discard dialog is up, and restored by whichever action the user picks.
        m_MessageWebText.Hide();
    }
}
