/*
 * Displays one mail: the sender, the first recipient with a count of the others, the subject, and
 * a body whose coordinate links jump to the map. OpenWindow stores the mail and its address lists,
 * renders the header labels through a shared font and m_TextWriter, and fills m_MessageWebText.
 * Reply, reply-all, forward, the recipient list and translation each open a child window after
 * setting m_Lock, hiding the body and shifting this window 1000 along -z. The child's callback
 * undoes those steps. The back action runs CloseWindow, which releases the back handler, notifies
 * the caller and destroys the window.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MailShowWindowScript : MonoBehaviour
{
	/// <summary>
	/// The mailbox and mail ids identify this mail to the translation request and to any reply or
	/// forward.
	/// </summary>
	private int m_MailBoxId;
	private int m_MailId;

	/// <summary>
	/// The caller's address-book list, passed on by reference to the recipient-list and new-mail
	/// windows, so their changes reach the caller.
	/// </summary>
	private List<string> m_AddressList;
	private string m_FromAddress = string.Empty;
	private string m_ToAddress = string.Empty;
	
	private List<string> m_ToAddressList;
    private List<string> m_CcAddressList;
    private List<string> m_BccAddressList;
	private string m_SubjectText = string.Empty;
	private string m_MessageText = string.Empty;
	
	public UICommon m_UiCommon;
		
	public GameObject m_SharedSystemFont3Prefab;
	
	public Transform  m_TitleTransform;
	public SpriteText m_TitleText;
	public SpriteText m_OtherNumText;
	public SimpleSprite m_AddressSprite;
	public SimpleSprite m_Address2Sprite;
	public SimpleSprite m_SubjectSprite;
	
	public TextWriterScript m_TextWriter;
	
	public WebText          m_MessageWebText;
	
	private System.Action       m_CloseAction;
	
	private SharedSystemFont3Script m_SharedSystemFont;

	/// <summary>
	/// Set while a child window, translation request or map jump is in progress; the reply,
	/// forward, recipient, translation and link handlers return early while it is set.
	/// </summary>
	private bool            m_Lock;
	
	//初期化
	void Awake()
	{
		// リンク
		m_MessageWebText.m_dlgtLocationLink = LocationLink;
		
		// Moves the title bar to the y of the standard orthographic size and keeps its x and z.
		float sOSize = AppGlobal.GetStandardOrthographicSize();
		
		m_TitleTransform.position = new Vector3( m_TitleTransform.position.x, sOSize, m_TitleTransform.position.z );
	}
	
	public void OpenWindow(
		int mailBoxId, int mailId,
		List<string> addressList,
		bool fromMode, string fromAddress, List<string> toAddressList, List<string> ccAddressList, List<string> bccAddressList, string subjectText, string messageText,
		System.Action closeAction)
	{
		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate(new System.Action(TapBack));
		// The title string id depends on fromMode.
		ushort title;
		if( fromMode ) title = 1766;
		else           title = 1814;
		
		string toAddress1 = string.Empty;
		
		m_OtherNumText.gameObject.SetActive( false );	// 先に表示を非表示にしておく
		
		// Only the first recipient is shown, and with two or more the others are counted. Example:
		// three recipients show the first and replace [NUMBER_01] with 2. A null or empty list
		// shows the placeholder string instead.
		if( toAddressList != null && toAddressList.Count > 0 )
		{
			toAddress1 = toAddressList[ 0 ];
			
			if( toAddressList.Count >= 2 )	// 複数の場合
			{
				m_OtherNumText.gameObject.SetActive( true );
				m_OtherNumText.Text = MLTable.GetString( 1919 /* 他#名 */ ).
					Replace( "[NUMBER_01]", ( toAddressList.Count - 1 ).ToString() );
			}
		}
		else
		{
			toAddress1 = MLTable.GetString(1921);	// 未設定
		}
		
		m_MailBoxId       = mailBoxId;
		m_MailId          = mailId;
		
		// 登録されているアドレス一覧
		m_AddressList = addressList;
		
		m_FromAddress = fromAddress;
		m_ToAddress   = toAddress1;
		
		m_ToAddressList = toAddressList;
		m_CcAddressList = ccAddressList;
		m_BccAddressList = bccAddressList;
		// Subject and body are stored with HTML special characters restored; the body is processed
		// again before it goes to the WebText.
		m_SubjectText = HTMLUtility.RestoreHTMLSPCharacter(subjectText);
		m_MessageText = HTMLUtility.RestoreHTMLSPCharacter(messageText);
		
		m_CloseAction     = closeAction;
		
		m_TitleText.Text = MLTable.GetString( title );
		
		// One 512×64 font holds all three header labels, whose areas (256×32, 256×32 and 512×32)
		// add up to exactly that size.
		m_SharedSystemFont = createSharedSystemFont( 512, 64 );
		
		MailCreateSystemFontObject.Setup(
			m_AddressSprite.gameObject,
			256,
			32,
			m_FromAddress,
			Color.black,
			FontRenderTexture.EAlign.ALIGN_LEFT_MIDDLE,
			m_SharedSystemFont,
			m_TextWriter,
			(GameObject go)=>{ return go.GetComponent<SimpleSprite>(); } );	// IOS実機キャンセル削除対応
		
		MailCreateSystemFontObject.Setup(
			m_Address2Sprite.gameObject,
			256,
			32,
			m_ToAddress,
			Color.black,
			FontRenderTexture.EAlign.ALIGN_LEFT_MIDDLE,
			m_SharedSystemFont,
			m_TextWriter,
			(GameObject go)=>{ return go.GetComponent<SimpleSprite>(); } );	// IOS実機キャンセル削除対応
		
		MailCreateSystemFontObject.Setup(
			m_SubjectSprite.gameObject,
			512,
			32,
			m_SubjectText,
			Color.black,
			FontRenderTexture.EAlign.ALIGN_CENTER_MIDDLE,
			m_SharedSystemFont,
			m_TextWriter,
			(GameObject go)=>{ return go.GetComponent<SimpleSprite>(); } );	// IOS実機キャンセル削除対応
		
		// Writes the text of all three labels set up above.
		m_TextWriter.WriteText(true);
		
		// WebText
		m_MessageWebText.Text = MailMessageText.GenerateLinkOfCoordinates(
			HTMLUtility.ProcessHTMLSPCharacter( m_MessageText ), m_MessageWebText.GetDefaultColorTag() );
		
		m_MessageWebText.Show();
		
		instantiateWindow ();
	}
	
	/// <summary>
	/// Undoes the back-handler push from OpenWindow, runs the caller's close action, then destroys
	/// the window.
	/// </summary>
	private void CloseWindow ()
    {
		QuitManager.UnregisterBackDelegate(new System.Action(TapBack));
		QuitManager.PopBackDelegate();
		
		if (m_CloseAction != null) m_CloseAction();
		
		Destroy(gameObject);
	}

	private SharedSystemFont3Script createSharedSystemFont( int textAreaSizeX, int textAreaSizeY )
	{
		GameObject go = Instantiate( m_SharedSystemFont3Prefab ) as GameObject;
		SharedSystemFont3Script sharedSystemFont = go.GetComponent<SharedSystemFont3Script>();
			sharedSystemFont.Create( textAreaSizeX, textAreaSizeY );
			
		go.transform.parent   = this.transform;
		go.transform.position = this.transform.position;

		return sharedSystemFont;
	}

	/// <summary>
	/// Adds the 784×496 panel, offset by (-80, 34) and 0.5 along z.
	/// </summary>
	private void instantiateWindow ()
    {
		UnityEngine.Object prefab = ResourceManager.Load("Window/Window05");
		GameObject go = Instantiate(prefab) as GameObject;
		go.transform.parent = this.transform;
		go.transform.position = this.transform.position;
		go.transform.Translate(-80, 34, 0.5f);
		NinePartsWindow window = go.GetComponent<NinePartsWindow>();
		window.m_WindowSize = new Vector2( 784, 496 );
	}
	
	/// <summary>
	/// Opens a new-mail window prefilled for reply, reply-all or forward. Reply puts the sender in
	/// from. Reply-all also copies the to list without the sender into to, then adds cc addresses
	/// not already there, leaving cc empty. Example: sender a, to [a, b] and cc [b, c] give from
	/// [a] and to [b, c]. Forward leaves every address list empty.
	/// </summary>
	private void instantiateMailNewWindow (bool reply, bool all)
    {
		if (m_Lock) return;
		m_Lock = true;
		
		//新規メール再生
		UnityEngine.Object prefab = ResourceManager.Load("SIM/Mail/MailNewWindowPrefab");
		GameObject go = Instantiate(prefab) as GameObject;
		SceneManager.AppendSceneRoot(go);
		MailNewWindowScript script = go.GetComponent<MailNewWindowScript>();
		
		List<string> fromAddressList = new List<string>();
		List<string> toAddressList   = new List<string>();
		List<string> ccAddressList   = new List<string>();
		
		// HTML line breaks in upper or lower case become newlines for the editor; the body below
		// is converted the same way.
		string subject = HTMLUtility.RestoreHTMLSPCharacter( m_SubjectText ).Replace( "<BR>", "\n" ).Replace( "<br>", "\n" );
		
		if (reply)
        {
			fromAddressList.Add(m_FromAddress);
			
			if (all)
            {
				// 追加済みのalreadyListを使って重複する要素を排除する
				
				// for toAddressList -> alreadyList(fromAddress + toAddressList)
				if (m_ToAddressList != null)
                {
                    foreach (string address in m_ToAddressList)
                    {
                        if (!fromAddressList.Contains(address) && !toAddressList.Contains(address))
                        {
                            toAddressList.Add(address);
                        }
                    }
                }
				
				// for ccAddressList -> alreadyList(toAddressList)
				if (m_CcAddressList != null)
                {
                    foreach (string address in m_CcAddressList)
                    {
                        if (!toAddressList.Contains(address))
                        {
                            toAddressList.Add(address);
                        }
                    }
                }
			}
			
			subject = "Re:" + subject;	//題名（返信）.先頭に「Re:」をつける
		}
        else
        {
			subject = "Fwd:" + subject;	//題名（転送）.先頭に「Fwd:」をつける
		}
		
		// Called with whether the mail was sent. Either way the body, z position and lock are
		// restored, and a sent mail also closes this window.
		System.Action<bool> closeAction = ( sent )=>
		{
			m_MessageWebText.Show();
			transform.Translate(0, 0, 1000);
			
			m_Lock = false;
			
			if( sent )	// 送信された場合はここで閉じる
				CloseWindow();
		};
		
		transform.Translate(0, 0, -1000);	// 画面手前に飛ばしておく
			
		string msgText = HTMLUtility.RestoreHTMLSPCharacter( m_MessageText ).Replace( "<BR>", "\n" ).Replace( "<br>", "\n" );
		
		script.OpenWindow(m_AddressList, fromAddressList, toAddressList, ccAddressList, subject, msgText, m_MailBoxId, m_MailId, closeAction);
		
		// The body is hidden only after the child window is open; the child callbacks show it
		// again.
		m_MessageWebText.Hide();
	}
	
	/// <summary>
	/// Jumps to the map field for the tapped coordinates and fades every WebText in the scene over
	/// 0.2 seconds. The lock is not released here.
	/// </summary>
	private void LocationLink(int x, int y)
    {
		if (m_Lock) return;
		m_Lock = true;
		
		AppGlobal.fieldJumpID = ServerUtility.GetMapFieldId(x, y);
		m_UiCommon.PushMapButton();
		
		WebText[] webTexts = (WebText[])FindObjectsOfType(typeof(WebText));
		foreach (WebText webText in webTexts) webText.FadeOut(0.2f);
	}
	
	private void TapReceive ()
    {
		if (m_Lock) return;
		m_Lock = true;

		UnityEngine.Object prefab = ResourceManager.Load("SIM/Mail/MailReceiverListPrefab");
		GameObject go = Instantiate(prefab) as GameObject;
		SceneManager.AppendSceneRoot(go);
		MailReceiverListScript script = go.GetComponent<MailReceiverListScript>();
		
		// The recipient window gets copies, so its edits never change this mail's lists. A null
		// list becomes an empty one, because that window iterates all three.
		List<string> toAddressList = ( m_ToAddressList != null ) ? new List<string>( m_ToAddressList ) : new List<string>();
		List<string> ccAddressList = ( m_CcAddressList != null ) ? new List<string>( m_CcAddressList ) : new List<string>();
		List<string> bccAddressList = (m_BccAddressList != null) ? new List<string>(m_BccAddressList) : new List<string>();
		
		System.Action receiveAction = () =>
        {
			m_MessageWebText.Show();
			transform.Translate(0, 0, 1000);
			
			m_Lock = false;
		};
		
		transform.Translate(0, 0, -1000);	// 画面手前に飛ばしておく

		script.OpenWindow(m_AddressList, m_FromAddress, toAddressList, ccAddressList, bccAddressList, receiveAction);
		
		m_MessageWebText.Hide();
	}
	
	private void TapReply()
    {
		instantiateMailNewWindow(true, false);
	}
	
	private void TapReplyAll()
    {
		instantiateMailNewWindow(true, true);
	}
	
	private void TapForward()
    {
		instantiateMailNewWindow(false, false);
	}
	
	private void TapTranslation ()
    {
		if (m_Lock) return;
		m_Lock = true;
		
		UnityEngine.Object prefab = ResourceManager.Load ("Window/LanguageSelector");
		GameObject go = Instantiate (prefab) as GameObject;
		
		SceneManager.AppendSceneRoot (go);
		LanguageSelectorScript script = go.GetComponent<LanguageSelectorScript>();
		
		// Receives the chosen from and to values and requests the translated mail. On success the
		// body is replaced and re-rendered with links.
		System.Action<int, int> translationAction =
			( from, to )=>
			{
				//処理.これが翻訳
				System.Action<Dictionary<string, object>> successAction =
					( dict )=>
					{
						MailParser.MailMessage mm = new MailParser.MailMessage( dict );
						
						m_MessageText = HTMLUtility.RestoreHTMLSPCharacter( mm.body );
						
						m_MessageWebText.Text = MailMessageText.GenerateLinkOfCoordinates(
							HTMLUtility.ProcessHTMLSPCharacter( m_MessageText ), m_MessageWebText.GetDefaultColorTag() );
						
						m_MessageWebText.Show();
						
						m_Lock = false;
					};
				
				System.Action<Dictionary<string, object>> failureAction =
					( dict )=>
					{
						m_Lock = false;
					};
				
				// エラー
				ServerWebRequest.ErrorDelegate errorDelegate = ( type, isFatal )=>
				{
					m_MessageWebText.Show();		// 失敗したらテキストを表示して、元に戻れるようにしておく
					
					m_Lock = false;
				};
				
				new MailUpdater.MailShowMessage( errorDelegate, successAction, failureAction, m_MailBoxId, m_MailId, from, to );
			};
		
		// Closing the selector without choosing shows the body again and releases the lock.
		System.Action<int, int> cancelAction =
			( from, to )=>
			{
				m_MessageWebText.Show();
				
				m_Lock = false;
			};
		
		script.OpenWindow( translationAction, cancelAction );
		
		m_MessageWebText.Hide();
	}
	
	/// <summary>
	/// Registered as the back action in OpenWindow.
	/// </summary>
	private void TapBack ()
    {
		CloseWindow ();
	}
}
