/*
 * Drives a paged mail box screen with received, sent and auction folders. A Set method, called
 * directly or from a tap handler's server callback, stores the folder, splits its mail into cached
 * pages of 20, and rebuilds the scroll list for page 0. The First, Last, Prev and Next taps reuse
 * that page cache. Received and sent mail also feed a pickup list of addresses that are not in the
 * address book. The compose, address book, add-address, protect, read and delete actions share
 * m_Lock: each returns while it is set, sets it, and clears it in its completion, error or cancel
 * callbacks.
 */
using System.Collections.Generic;
using UnityEngine;

public class MailBoxScript : MonoBehaviour
{
	/// <summary>
	/// Items per page; with 45 mails addPageListDictionary makes 45/20+1 = 3 pages covering items
	/// 0-19, 20-39 and 40-44.
	/// </summary>
	private const int LISTITEM_NUM_IN_PAGE = 20;

	private enum MailFolder
	{
		None = 0,
		Mail,
		Send,
		Auction,
	}

	private class MailBoxInfo
	{
		public MailFolder MailFolder { get; private set; }
		public int MailBoxId { get; private set; }
		public int Auction { get; private set; }

		public MailBoxInfo(MailFolder mailFolder, int mailBoxId, int auction)
		{
			this.MailFolder = mailFolder;
			this.MailBoxId = mailBoxId;
			this.Auction = auction;
		}
	}
	/// <summary>
	/// Maps each folder to the mail box id and auction flag sent with server requests; received and
	/// auction mail share id 1 and differ only by the flag. Array.Find over this table returns null
	/// for MailFolder.None, so the lookups below need one of the Set methods to have run first.
	/// </summary>
	private static readonly MailBoxInfo[] r_MailBoxInfo = new MailBoxInfo[]{
		new MailBoxInfo(MailFolder.Mail, 1, 0),
		new MailBoxInfo(MailFolder.Send, 2, 0),
		new MailBoxInfo(MailFolder.Auction, 1, 1),
	};

	/// <summary>
	/// A page keeps a reference to the whole mail list and the half-open item range [ItemFrom,
	/// ItemTo) it shows, plus its label, e.g. page 2 of 3 gives "2/3".
	/// </summary>
	private class Page
	{
		public List<MailParser.Mail> MailList { get; private set; }
		public string PageText { get; private set; }
		public int ItemFrom { get; private set; }
		public int ItemTo { get; private set; }

		public Page( List<MailParser.Mail> mailList, int pageNum, int pageMax, int itemFrom, int itemTo )
		{
			this.MailList = mailList;
			this.PageText = pageNum + "/" + pageMax;
			this.ItemFrom = itemFrom;
			this.ItemTo = itemTo;
		}
	}

	public GameObject		m_ArrowSliderPrefab;
	public Transform		m_TitleTransform;
	public UIScrollList		m_ScrollListMail; 
	public UIScrollList		m_ScrollListAuction; 
	public UIScrollList		m_ScrollListSent; 
	public SpriteText		m_PageNumText;
	public SpriteText		m_TitleText;
	public UIButton			m_AddAddressButton;
	public GameObject 		m_SharedSystemFont3Prefab;
	public TextWriterScript	m_TextWriter;
	/// <summary>
	/// Address book entries; the same list object is handed to list items and to the compose and
	/// address book windows, so it is changed in place and never replaced.
	/// </summary>
	private List<string>	m_AddressList = new List<string>();
	/// <summary>
	/// Addresses seen on received or sent mail that are not in the address book; it is never
	/// cleared, so it grows across folder switches, and address book entries are removed from it.
	/// </summary>
	private List<string>	m_PickupAddressList = new List<string>();
	private MailFolder		m_CurrentMailFolder = MailFolder.None;
	private UIScrollList 	m_CurrentScrollList = null;
	private int				m_CurrentPageMax = 0;
	private int				m_CurrentPageNum = 0;

	private List<MailListItemScript>				m_CurrentListItemList		= new List<MailListItemScript>();
	/// <summary>
	/// Page cache per folder; each Set call rebuilds its folder's entry.
	/// </summary>
	private Dictionary<MailFolder, List<Page>>		m_PageListDictionary		= new Dictionary<MailFolder, List<Page>>();
	private SharedSystemFont3Script					m_SharedSystemFont			= null;
	private UnityEngine.Object						m_ListItemResource			= null;
	private GameObject								m_ArrowSlider = null;
	/// <summary>
	/// True while a window or server request started here is pending.
	/// </summary>
	private bool									m_Lock = false;

	public bool IsLock()
	{
		return m_Lock;
	}

	/// <summary>
	/// Lock and Unlock are public, so other scripts can hold or release the same flag the tap
	/// handlers check.
	/// </summary>
	public void Lock()
	{
		m_Lock = true;
	}

	public void Unlock()
	{
		m_Lock	 = false;
	}

	void Awake()
	{
		// Loaded once and instantiated for every list item in instantiateListItem.
		m_ListItemResource	= ResourceManager.Load("SIM/Mail/MailBoxListItemPrefab");

		// ボタンとか
		float	cameraSize		= AppGlobal.GetStandardOrthographicSize();
		// Moves the title to the height given by the standard orthographic size, the camera's
		// half-height, keeping its x and z.
		m_TitleTransform.position	= new Vector3(m_TitleTransform.position.x, cameraSize, m_TitleTransform.position.z);
	}

	void Start()
	{
		// SharedSystemFont
		m_SharedSystemFont	= createSharedSystemFont( 1024, 1024 );

		// ウィンドウ
		instantiateWindow();

		// メール宛先受け渡し
		string	toAddress	= string.Empty;
		// A mail target set elsewhere opens the compose window at once, addressed to it; an empty
		// target skips this.
		AppGlobal.GetMailTarget( ref toAddress );
		if ( toAddress != string.Empty )
		{
			instantiateMailNewWindow( toAddress );
		}
	}

	/// <summary>
	/// Instantiates the font prefab, allocates a text area of the given size, and parents it here
	/// so it moves with the mail box; every list item draws its text into this one area.
	/// </summary>
	private SharedSystemFont3Script createSharedSystemFont( int textAreaSizeX, int textAreaSizeY )
	{
		// SharedSystemFontインスタンス生成	
		GameObject	sharedSystemFontGameObject = Instantiate(m_SharedSystemFont3Prefab) as GameObject; 
		SharedSystemFont3Script sharedSystemFont = sharedSystemFontGameObject.GetComponent<SharedSystemFont3Script>();
		sharedSystemFont.Create( textAreaSizeX, textAreaSizeY );
		sharedSystemFontGameObject.transform.parent		= transform;
		sharedSystemFontGameObject.transform.position	= transform.position;
		return sharedSystemFont;
	}

	private void instantiateWindow()
	{
		// インスタンス作成
		UnityEngine.Object	resource1	= ResourceManager.Load("Window/Window05");
		GameObject	prefab1	= Instantiate(resource1) as GameObject; 
		prefab1.transform.parent	= transform;
		prefab1.transform.position	= transform.position;
		prefab1.transform.Translate(-54.0f, 19.0f, 0.5f);

		// ウィンドウサイズ変更
		NinePartsWindow	window	= prefab1.GetComponent<NinePartsWindow>();
		window.m_WindowSize		= new Vector2( 720, 496 );
	}

	public void SetAddressBook( MailParser.AddressBook addressBook )
	{
		// Appends every entry without clearing, so existing entries remain.
		foreach( var adddress in addressBook.address_list )
		{
			m_AddressList.Add(adddress);
		}
	}

	/// <summary>
	/// Resets to page 0, which is the page setupScrollList shows, then lists the received mail and
	/// adds its senders to the pickup list.
	/// </summary>
	public void SetMail( MailParser.MailInBox mailInBox )
	{
		// 初期化
		m_CurrentPageNum = 0;
		
		// タイトル
		m_TitleText.Text	= MLTable.GetString(1765);

		// 表示
		setupScrollList( MailFolder.Mail, mailInBox, m_ScrollListMail );

		// 宛先有効化
		updatePickupAddressList( mailInBox, (mail) => {
			return mail.from;
		} );
	}

	/// <summary>
	/// Auction mail only fills its list; it leaves the pickup list unchanged.
	/// </summary>
	public void SetAuction( MailParser.MailInBox mailInBox )
	{
		// 初期化
		m_CurrentPageNum = 0;

		// タイトル
		m_TitleText.Text	= MLTable.GetString(1813);

		// 表示
		setupScrollList( MailFolder.Auction, mailInBox, m_ScrollListAuction );
	}

	/// <summary>
	/// Same as SetMail, but the recipients of sent mail feed the pickup list.
	/// </summary>
	public void SetSent( MailParser.MailInBox mailInBox )
	{
		// 初期化
		m_CurrentPageNum = 0;
		
		// タイトル
		m_TitleText.Text	= MLTable.GetString(1812);

		// 表示
		setupScrollList( MailFolder.Send, mailInBox, m_ScrollListSent );

		// 宛先有効化
		updatePickupAddressList( mailInBox, (mail) => {
			return mail.to;
		} );
	}

	// アドレス帳追加・削除して表示
	private void updatePickupAddressList( MailParser.MailInBox mailInBox, System.Func<MailParser.Mail, string> func )
	{
		// 追加アドレスチェック
		List<string>	addAddressList	= new List<string>();
		// func picks the sender or recipient of each mail; addresses already in the address book
		// are skipped here.
		foreach( var mail in mailInBox.mail_list )
		{
			string	address	= func(mail);
			if ( !m_AddressList.Contains(address) )
			{
				addAddressList.Add(address);
			}
		}

		// 追加・削除
		addPickupAddressList( addAddressList );
		// Removing every address book entry afterwards also drops pickup entries added earlier
		// that have since joined the address book.
		removePickupAddressList( m_AddressList );
	}

	// アドレス追加
	private void addPickupAddressList( List<string> addressList )
	{
		foreach( var address in addressList )
		{
			// Skips duplicates, so each address appears once in the pickup list even when many
			// mails share it.
			if ( !m_PickupAddressList.Contains(address) )
			{
				m_PickupAddressList.Add(address);
			}
		}
	}

	// アドレス削除
	private void removePickupAddressList( List<string> addressList )
	{
		foreach( var address in addressList )
		{
			if ( m_PickupAddressList.Contains(address) )
			{
				m_PickupAddressList.Remove(address);
			}
		}
	}

	// 表示
	private void setupScrollList( MailFolder mailFolder, MailParser.MailInBox mailInBox, UIScrollList scrollList )
	{
		// 格納
		m_CurrentMailFolder	= mailFolder;
		// The folder is stored first because the Find predicate below and the paging taps read
		// m_CurrentMailFolder.
		m_CurrentScrollList	= scrollList;

		// インデックス取得
		MailBoxInfo mailInfo = System.Array.Find(r_MailBoxInfo, (m) => {
			return ( m.MailFolder == m_CurrentMailFolder );
		} );

		// ページキャッシュ用リスト作成
		addPageListDictionary( mailFolder, mailInBox );

		// ページ作成
		List<Page> pageList = getPageListDictionary( mailFolder );
		Page page = pageList[0];

		// 表示初期化
		setupScrollList( mailInfo.MailBoxId, page );
	}

	// 表示初期化
	private void setupScrollList( int mailInBox, Page page )
	{
		// Unlocking here means any rebuild of the list, including the refresh after a server
		// response, releases m_Lock.
		Unlock();
		
		// 書き込み破棄
		m_TextWriter.Remove();

		// システムフォントリセット
		m_SharedSystemFont.DestroyRect();

		// 破棄
		m_CurrentScrollList.ClearList( true );
		// The previous page's pending text, font rects and items are all discarded before the new
		// items register their own with the shared font and writer.
		m_CurrentListItemList.Clear();

		// ページ内リスト情報生成
		for ( int i = page.ItemFrom; i < page.ItemTo; ++i )
		{
			// Indexes the shared mail list by the page's range, e.g. page 2 of 45 mails reads
			// items 20 to 39.
			MailParser.Mail	mail	= page.MailList[i];

			// スクロールリストにアイテム追加
			MailListItemScript listItem = instantiateListItem();
			// Each item gets the mail box id rather than the folder, plus the shared address book,
			// font and writer.
			listItem.Initialize(
				this,
				m_AddressList,
				mailInBox,
				mail,
				m_SharedSystemFont,
				m_TextWriter
			);
			m_CurrentScrollList.AddItem(listItem.gameObject);
			m_CurrentListItemList.Add(listItem);
		}

		// テキスト書き込み
		m_TextWriter.WriteText(true);

		// ページ
		m_PageNumText.Text = page.PageText;

		// スライダー
		if ( m_CurrentScrollList.ContentExtents > m_CurrentScrollList.viewableArea.y)
		{
			// A slider is added only when the items are taller than the visible area; an earlier
			// one is destroyed first so just one exists.
			if (m_ArrowSlider != null) {
				GameObject.Destroy(m_ArrowSlider);
			}
			// スクロールバー
			m_ArrowSlider = instantiateArrowSlider(m_CurrentScrollList.transform);
		}
	}

	/// <summary>
	/// Returns the folder's page list, creating and registering an empty one on first use, so it
	/// never returns null.
	/// </summary>
	private List<Page> getPageListDictionary( MailFolder mailFolder )
	{
		List<Page>	pageList	= null;
		if ( m_PageListDictionary.ContainsKey(mailFolder) )
		{
			// 取得
			pageList	= m_PageListDictionary[mailFolder];
		}
		else
		{
			// 生成
			pageList	= new List<Page>();
			m_PageListDictionary.Add(mailFolder, pageList);
		}
		return pageList;
	}

	private void addPageListDictionary( MailFolder mailFolder, MailParser.MailInBox mailInBox )
	{
		// The cached list is cleared and refilled in place, so the dictionary keeps the same list
		// object.
		List<Page>	pageList	= getPageListDictionary(mailFolder);

		int	mailNum	= mailInBox.mail_list.Count;
		// Integer division plus one: 0 mails gives 1 page, 45 mails gives 3.
		m_CurrentPageMax	= mailNum / LISTITEM_NUM_IN_PAGE + 1;

		// 破棄
		pageList.Clear();

		// ページキャッシュ作成
		int itemFrom	= 0;
		for ( int i = 0; i < m_CurrentPageMax; ++i )
		{
			int itemTo	= itemFrom + LISTITEM_NUM_IN_PAGE;
			// Clamping to the mail count makes the last page end at the final mail; each page
			// starts where the previous one ended.
			if ( itemTo > mailNum ) { itemTo	= mailNum; }
			pageList.Add( new Page(mailInBox.mail_list, i+1, m_CurrentPageMax, itemFrom, itemTo ) );
			itemFrom	= itemTo;
		}
	}

	// メール一覧メール数更新
	private void setMailFolder( MailFolder mailFolder, Dictionary<string, object> dict )
	{
		// Parses a server response into a MailInBox and reruns the folder's Set method, which
		// returns the view to page 0; MailFolder.None is ignored.
		MailParser.MailInBox	mailInBox	= new MailParser.MailInBox(dict);

		switch( mailFolder )
		{
			case MailFolder.Mail:		SetMail(mailInBox);		break;
			case MailFolder.Send:		SetSent(mailInBox);		break;
			case MailFolder.Auction:	SetAuction(mailInBox);	break;
			default:					break;
		}
	}

	/// <summary>
	/// Only instantiates the prefab and returns its script; the caller adds it to the scroll list.
	/// </summary>
	private MailListItemScript instantiateListItem()
	{
		// インスタンス作成
		GameObject	prefab	= Instantiate(m_ListItemResource) as GameObject; 

		// スクリプト取得
		MailListItemScript	item	= prefab.GetComponent<MailListItemScript>();

		// 返す
		return item;
	}
	
	private GameObject instantiateArrowSlider( Transform parentTransform )
	{
		// アローボタン(スライダー)生成
		GameObject	arrowSliderGameObject	= Instantiate(m_ArrowSliderPrefab) as GameObject;
		arrowSliderGameObject.transform.parent		= parentTransform;
		arrowSliderGameObject.transform.position	= parentTransform.position;
		ArrowSliderScript	arrowSlider	= arrowSliderGameObject.GetComponent<ArrowSliderScript>();
		arrowSlider.m_SnapScrollList	= true;
		arrowSlider.m_AutoLength		= m_CurrentScrollList.viewableArea.y;
		arrowSlider.ScrollList			= m_CurrentScrollList;
		// レイヤ変更(スクロールリストと同じにする)
		GameObjectUtility.SetLayerRecursively( arrowSliderGameObject.transform, parentTransform.gameObject.layer );
		return	arrowSliderGameObject;
	}

	private void instantiateMailNewWindow( string toAddress )
	{
		// Returns while another window or request holds the lock; the compose window's callback
		// releases it.
		if ( m_Lock == true ) { return; }
		m_Lock = true;
		// インスタンス作成
		UnityEngine.Object resource = ResourceManager.Load("SIM/Mail/MailNewWindowPrefab");
		GameObject prefab = Instantiate(resource) as GameObject; 
		SceneManager.AppendSceneRoot(prefab);
		// スクリプト取得
		MailNewWindowScript	win	= prefab.GetComponent<MailNewWindowScript>();
		// コールバック
		System.Action<bool> callBack = ( bool sent ) => {
			// Undoes the -1000 z shift made before opening; the two moves must stay paired or the
			// mail box keeps an altered depth.
			transform.Translate(0.0f, 0.0f, 1000.0f);

			// ロック解除
			m_Lock = false;
		};

		// 宛先選択と同じ座標にあるのでメニューを後ろにもっていく


		transform.Translate(0.0f, 0.0f, -1000.0f);

		// ウィンドウを開く
		List<string> AddressList = new List<string>();
		List<string> CcAddressList = new List<string>();
		List<string> BccAddressList = new List<string>();
		if ( toAddress != string.Empty )
		{
			AddressList.Add(toAddress);
		}
		// To holds the passed address when one is given, CC and BCC start empty, and the live
		// address book list is passed in.
		win.OpenWindow( m_AddressList, AddressList, CcAddressList, BccAddressList, string.Empty, string.Empty, -1, -1, callBack );
	}

	/// <summary>
	/// Each call creates a new message window at the scene root; the caller opens it with its own
	/// callbacks.
	/// </summary>
	private MailMessageWindowScript instantiateMessageWindow()
	{
		// インスタンス作成
		UnityEngine.Object resource = ResourceManager.Load("SIM/Mail/MailMessageWindowPrefab");
		GameObject prefab = Instantiate(resource) as GameObject; 
		SceneManager.AppendSceneRoot(prefab);

		// スクリプト取得
		MailMessageWindowScript	window	= prefab.GetComponent<MailMessageWindowScript>();

		return window;
	}

	//==========================================================
	// タップ
	//==========================================================
    private void TapMail()
	{
		// ボタン状態
		m_AddAddressButton.SetControlState(UIButton.CONTROL_STATE.NORMAL);

		// 受信ボックス開く
		System.Action<Dictionary<string, object>>	callBack	=	(dict)=>{
			MailParser.MailInBox	mailInBox = new MailParser.MailInBox(dict);
			SetMail( mailInBox );
		};
		// The box is fetched from the server; the view only changes when the response callback
		// calls SetMail.
		new MailUpdater.MailInBox(null, callBack, null);
	}

	/// <summary>
	/// Adding addresses is disabled while the auction box is shown and re-enabled by TapMail and
	/// TapSent.
	/// </summary>
	private void TapAuction()
	{
		// ボタン状態
		m_AddAddressButton.SetControlState(UIButton.CONTROL_STATE.DISABLED);

		// オークションボックス開く
		System.Action<Dictionary<string, object>>	callBack	=	(dict)=>{
			MailParser.MailInBox	mailInBox = new MailParser.MailInBox(dict);
			SetAuction( mailInBox );
		};
		new MailUpdater.MailAuctionBox(null, callBack, null);
		
	}

	private void TapSent()
	{
		// ボタン状態
		m_AddAddressButton.SetControlState(UIButton.CONTROL_STATE.NORMAL);

		// 送信ボックス開く
		System.Action<Dictionary<string, object>>	callBack	=	(dict)=>{
			MailParser.MailInBox	mailInBox = new MailParser.MailInBox(dict);
			SetSent( mailInBox );
		};
		new MailUpdater.MailSentBox(null, callBack, null);
		
	}

	/// <summary>
	/// Valid only after a Set method chose a folder; for MailFolder.None, Find returns null.
	/// </summary>
	private int GetMailBoxId()
	{
		// 現在のメールボックスのIDを指定する
		MailBoxInfo mailInfo = System.Array.Find(r_MailBoxInfo, (m) => {
			return ( m.MailFolder == m_CurrentMailFolder );
		} );

		// リターン
		return mailInfo.MailBoxId;
	}

	private void TapFirst()
	{
		// ページ初期化
		m_CurrentPageNum = 0;

		// リスト取得
		List<Page> pageList = getPageListDictionary( m_CurrentMailFolder );
		Page	page	= pageList[m_CurrentPageNum];

		// 表示
		setupScrollList( GetMailBoxId(), page );
	}

	private void TapLast()
	{
		// ページ初期化
		m_CurrentPageNum = m_CurrentPageMax-1;

		// リスト取得
		List<Page> pageList = getPageListDictionary( m_CurrentMailFolder );
		Page	page	= pageList[m_CurrentPageNum];

		// 表示
		setupScrollList( GetMailBoxId(), page );
	}

	private void TapPrev()
	{
		// ページ移動
		--m_CurrentPageNum;
		// Prev on the first page stays on page 0; the list is still rebuilt.
		if ( m_CurrentPageNum < 0 ) { m_CurrentPageNum = 0; }

		// リスト取得
		List<Page> pageList = getPageListDictionary( m_CurrentMailFolder );
		Page	page	= pageList[m_CurrentPageNum];

		// 表示
		setupScrollList( GetMailBoxId(), page );
	}

	private void TapNext()
	{
		// ページ移動
		++m_CurrentPageNum;
		// Next on the last page stays on m_CurrentPageMax-1; the list is still rebuilt.
		if ( m_CurrentPageNum >= m_CurrentPageMax ) { m_CurrentPageNum = m_CurrentPageMax-1; }

		// リスト取得
		List<Page> pageList = getPageListDictionary( m_CurrentMailFolder );
		Page	page	= pageList[m_CurrentPageNum];

		// 表示
		setupScrollList( GetMailBoxId(), page );
	}

	/// <summary>
	/// Opens an empty compose window; the lock check happens inside.
	/// </summary>
	private void TapNew()
	{
		instantiateMailNewWindow(string.Empty);
	}

	private void TapAddressBook()
	{
		// ロック
		if ( m_Lock == true ) { return; }
		m_Lock = true;

		// インスタンス作成
		UnityEngine.Object	resource	= ResourceManager.Load("SIM/Mail/MailAddressBookPrefab");
		GameObject	prefab	= Instantiate(resource) as GameObject; 
		SceneManager.AppendSceneRoot(prefab);

		// スクリプト取得
		MailAddressBookScript	win	= prefab.GetComponent<MailAddressBookScript>();
		
		// アドレス帳にあるアドレスは宛先候補から削除しておく。
		removePickupAddressList(m_AddressList);

		// 破棄するときに再設定しないといけないので、削除前のアドレスをキープしておく
		List<string> oldAddressList = new List<string>( m_AddressList );

		// コールバック
		System.Action callBack = () => {

			// リストを比較して追加・削除
			List<string> removeList = new List<string>();
			// Example: book {a,b} before and {b,c} after closing; a returns to the pickup list,
			// then b and c are removed from it.
			foreach( var oldAddress in oldAddressList )
			{
				// アドレス帳から削除されていたら宛先候補に戻す
				if ( !m_AddressList.Contains(oldAddress) )
				{
					removeList.Add(oldAddress);
				}
			}
			addPickupAddressList(removeList);
			removePickupAddressList(m_AddressList);

			// 開放
			m_Lock	= false;
		};

		// ウィンドウを開く
		win.OpenWindow( m_AddressList, m_PickupAddressList, callBack );
	}

	private void TapAddAddress()
	{
		// ロック
		if ( m_Lock == true ) { return; }
		m_Lock = true;

		// メッセージ画面
		MailMessageWindowScript	message	= instantiateMessageWindow();

		// OKのとき
		System.Action callAdd = () => {
			List<string> addressList = new List<string>();
			// Collects the address of each checked item on the current page only; the same address
			// can appear twice when two checked mails share it.
			foreach( var listItem in m_CurrentListItemList )
			{
				// チェックが入っていたら
				if ( listItem.IsCheckBoxOn() )
				{
					addressList.Add(listItem.GetAddress());
				}
			}

			// SendWebAPI
			System.Action<Dictionary<string, object>>	callBack	=	(dict)=>{
				// The server's address book is compared with the local one in both directions and
				// the local list is updated in place rather than replaced, so holders of
				// m_AddressList see the change; the pickup list is not touched here.
				MailParser.AddressBook	addressBook = new MailParser.AddressBook(dict);

				// 新規登録したアドレスを抽出
				List<string> addList = MailUtility.Listup(addressBook.address_list, m_AddressList);

				// 削除したアドレスを抽出
				List<string> removeList = MailUtility.Listup(m_AddressList, addressBook.address_list);

				// 新規登録したアドレスをアドレス帳へ登録
				foreach( var add in addList )
				{
					m_AddressList.Add(add);
				}
				// 削除したアドレスをアドレス帳から削除
				foreach( var remove in removeList )
				{
					m_AddressList.Remove(remove);
				}

				// 開放
				m_Lock = false;
			};
			// Success, this callback and the error callback each clear the lock, so a failed
			// request does not leave the box locked.
			System.Action<Dictionary<string, object>>	callBackEx	=	(dict)=>{
				// 開放
				m_Lock = false;
			};
			ServerWebRequest.ErrorDelegate callBackError = (ServerConst.RESPONSE_TYPE type, bool isFatal) => {
		
				// 開放
				m_Lock = false;
			};
			int addressLimit = 1;
			new MailUpdater.MailAddAddressBook(callBackError, callBack, callBackEx, addressList, addressLimit);
		};

		// キャンセルのとき
		System.Action callNG = () => {
			// 開放
			m_Lock = false;
		};

		// メッセージをオープン
		message.OpenWindow( MailMessageWindowScript.MessageType.AddressAdd, callAdd, callNG );
	}

	private void TapProtection()
	{
		// ロック
		if ( m_Lock == true ) { return; }
		m_Lock = true;

		// チェックがついているリストのIdを取得
		List<int> addList		= new List<int>();
		List<int> releaseList	= new List<int>();
		// No confirmation is asked; each checked mail is toggled, protected ones going to
		// releaseList and the rest to addList, so one request can do both.
		foreach( var listItem in m_CurrentListItemList )
		{
			// チェックが入っていたら
			if ( listItem.IsCheckBoxOn() )
			{
				if ( listItem.IsProtect() )
				{
					// 保護OFF
					releaseList.Add(listItem.GetMailId());
				}
				else
				{
					// 保護ON
					addList.Add(listItem.GetMailId());
				}
			}
		}

		// メールボックスIDを取得
		MailBoxInfo mailInfo = System.Array.Find(r_MailBoxInfo, (m) => {
			return ( m.MailFolder == m_CurrentMailFolder );
		} );

		// SendWebAPI
		System.Action<Dictionary<string, object>>	callBack	=	(dict)=>{

			 // メール一覧更新
			setMailFolder( mailInfo.MailFolder, dict );

			// 開放
			m_Lock = false;
		};
		System.Action<Dictionary<string, object>>	callBackAlways	=	(dict)=>{
			// 開放
			m_Lock = false;
		};
		ServerWebRequest.ErrorDelegate callBackError = (ServerConst.RESPONSE_TYPE type, bool isFatal) => {

			// 開放
			m_Lock = false;
		};
		// The request carries the folder's box id and auction flag from r_MailBoxInfo; on success
		// the folder is redrawn from the response.
		new MailUpdater.MailProtect(callBackError, callBack, callBackAlways, mailInfo.MailBoxId, addList, releaseList, mailInfo.Auction);
	}

	private void TapRead()
	{
		// ロック
		if ( m_Lock == true ) { return; }
		m_Lock = true;

		// メッセージ画面
		MailMessageWindowScript	message	= instantiateMessageWindow();

		// OKのとき
		System.Action callOK = () => {
			// チェックが入っているリストのIdを取得
			List<int> readList	= new List<int>();
			// Checked items are gathered when OK is pressed, not when the dialog opens.
			foreach( var listItem in m_CurrentListItemList )
			{
				// チェックが入っていたら
				if ( listItem.IsCheckBoxOn() )
				{
					readList.Add(listItem.GetMailId());
				}
			}

			// メールボックスIDを取得
			MailBoxInfo mailInfo = System.Array.Find(r_MailBoxInfo, (m) => {
				return ( m.MailFolder == m_CurrentMailFolder );
			} );

			// SendWebAPI
			System.Action<Dictionary<string, object>>	callBack	=	(dict)=>{

				 // メール一覧更新
				setMailFolder( mailInfo.MailFolder, dict );

				// 開放
				m_Lock = false;
			};
			System.Action<Dictionary<string, object>>	callBackAlways	=	(dict)=>{

				// 開放
				m_Lock = false;
			};
			ServerWebRequest.ErrorDelegate callBackError = (ServerConst.RESPONSE_TYPE type, bool isFatal) => {
		
				// 開放
				m_Lock = false;
			};
			new MailUpdater.MailOpen(callBackError, callBack, callBackAlways, mailInfo.MailBoxId, readList, mailInfo.Auction);
		};

		// キャンセルのとき
		System.Action callNG = () => {
			// 開放
			m_Lock = false;
		};

		// メッセージをオープン
		message.OpenWindow( MailMessageWindowScript.MessageType.Read, callOK, callNG );
	}

	private void TapDelete()
	{
		// ロック
		if ( m_Lock == true ) { return; }
		m_Lock = true;

		// メッセージ画面
		MailMessageWindowScript	message	= instantiateMessageWindow();

		// OKのとき
		System.Action	callOK = () => {

			// Set when any checked mail is protected; after the refreshed list is shown, a Protect
			// message then opens with no callbacks.
			bool	protect	= false;

			// チェックが入っているリストのIdを取得
			List<int> deleteList	= new List<int>();
			foreach( var listItem in m_CurrentListItemList )
			{
				// チェックが入っていたら
				if ( listItem.IsCheckBoxOn() )
				{
					deleteList.Add(listItem.GetMailId());
					// 保護アイコンが付与されていたら
					if ( listItem.IsProtect() )
					{
						protect	= true;
					}
				}
			}

			// メールボックスIDを取得
			MailBoxInfo mailInfo = System.Array.Find(r_MailBoxInfo, (m) => {
				return ( m.MailFolder == m_CurrentMailFolder );
			} );

			// SendWebAPI
			System.Action<Dictionary<string, object>>	callBack	=	(dict)=>{

				 // メール一覧更新
				setMailFolder( mailInfo.MailFolder, dict );

				// 保護アイコン付与ありがどうメッセージを表示
				if ( protect )
				{
					MailMessageWindowScript	protectMessage	= instantiateMessageWindow();
					protectMessage.OpenWindow( MailMessageWindowScript.MessageType.Protect, null, null );
				}

				// 開放
				m_Lock = false;
			};
			// On success the list rebuild unlocks before the lock is cleared again; this and the
			// error callback release it on the other paths.
			System.Action<Dictionary<string, object>>	callBackAlways	=	(dict)=>{
				// 開放
				m_Lock = false;
			};
			ServerWebRequest.ErrorDelegate callBackError = (ServerConst.RESPONSE_TYPE type, bool isFatal) => {
		
				// 開放
				m_Lock = false;
			};
			new MailUpdater.MailDelete(callBackError, callBack, callBackAlways, mailInfo.MailBoxId, deleteList, mailInfo.Auction);
		};

		// キャンセルのとき
		System.Action callNG = () => {
			// 開放
			m_Lock = false;
		};

		// メッセージをオープン
		message.OpenWindow( MailMessageWindowScript.MessageType.Delete, callOK, callNG );
	}
}
