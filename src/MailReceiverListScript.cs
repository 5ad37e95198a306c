/*
 * Shows a mail's recipients in two scroll lists and lets the user add them to the address book.
 * OpenWindow stores the caller's address-book list and the to, cc and bcc lists. It builds a
 * selectable drum list of every recipient and a read-only list grouped under to, cc and bcc
 * headings, writes the text, then adds the window frames. TapAddAddress marks a drum entry and
 * records new addresses in both m_AddressList and m_AddAddressList, and TapAddressBook rebuilds
 * the drum list when the book returns. TapClose sends any recorded additions to the server before
 * it runs the caller's close action and destroys the window.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MailReceiverListScript : MonoBehaviour
{
    /// <summary>
    /// The caller's address-book list, held by reference, so adds and removes made here are seen by
    /// the caller. Membership in it decides whether each drum entry starts selected.
    /// </summary>
    private List<string> m_AddressList;
	private string m_FromAddress = string.Empty;
	/// <summary>
	/// Addresses added with TapAddAddress since the last address-book visit. If it is non-empty,
	/// TapClose sends them with MailAddAddressBook before closing.
	/// </summary>
	private List<string> m_AddAddressList = new List<string>();
	
    private List<string> m_ToAddressList;
    private List<string> m_CcAddressList;
    private List<string> m_BccAddressList;

	public GameObject    m_ArrowSliderPrefab;
	public GameObject    m_SharedSystemFont3Prefab;
	public ShopUIScrollList m_AddressScrollList;
	public UIScrollList m_RegisteredScrollList;
	public TextWriterScript m_TextWriter;
	
	private System.Action       m_CloseAction;
	
	private GameObject           m_ArrowSlider;
	private SharedSystemFont3Script m_SharedSystemFontAddress;
	private SharedSystemFont3Script m_SharedSystemFontRegistered;
	
	private UnityEngine.Object   m_DrumButtonResource;
	private UnityEngine.Object   m_ListItemResource;
	
	/// <summary>
	/// Set while a child window or the close request is in progress; TapAddressBook and TapClose
	/// return early while it is set.
	/// </summary>
	private bool m_Lock;
	
	/// <summary>
	/// Loads the drum-button and list-item templates once, so updateAddressList and addListItem can
	/// instantiate one per row.
	/// </summary>
	void Awake()
	{
		// プレハブは使わずにリソースで読み込む
		m_DrumButtonResource = ResourceManager.Load( "SIM/Mail/MailDrumButtonPrefab" );
		
		m_ListItemResource = ResourceManager.Load( "SIM/Mail/MailAddressListItemPrefab" );
	}
	
	public void OpenWindow(List<string> addressList, string fromAddress, List<string> toAddressList, List<string> ccAddressList, List<string> bccAddressList, System.Action closeAction)
	{
		// Saves the current back handler and makes the back action run TapClose; TapClose's
		// closeAction undoes both, unregistering first and then popping.
		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate(new System.Action(TapClose));
		
		m_AddressList = addressList;
		m_FromAddress = fromAddress;
		
		m_ToAddressList = toAddressList;
		m_CcAddressList = ccAddressList;
		m_BccAddressList = bccAddressList;
		
		m_CloseAction     = closeAction;

		// Each list gets its own 512×1024 shared font, so rebuilding the drum list after the
		// address book clears only that list's text.
		m_SharedSystemFontAddress    = createSharedSystemFont( 512, 1024 );
		m_SharedSystemFontRegistered = createSharedSystemFont( 512, 1024 );
		
		// Both lists are filled before updateText calls WriteText on m_TextWriter, which is passed
		// into every label created here.
		createAddressList();
		createRegisteredList();
			
		updateText();

		instantiateBaseWindow();
        instantiateSubWindow();
	}
	
	/// <summary>
	/// Instantiates the font prefab, sizes its text area and parents it to this window, so it is
	/// destroyed along with the window.
	/// </summary>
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
	/// Builds the 920×605 background frame, offset 0.5 along z, and wires its CloseButton to
	/// TapClose by method name, so renaming TapClose breaks the button.
	/// </summary>
	private void instantiateBaseWindow ()
    {
		UnityEngine.Object prefab = ResourceManager.Load("Window/GenericWindow");
		GameObject go = Instantiate(prefab) as GameObject;
		go.transform.parent = this.transform;
		go.transform.position = this.transform.position;
		go.transform.Translate(0f, 0f, 0.5f);
		GenericWindow window = go.GetComponent<GenericWindow>();
		window.m_WindowSize = new Vector2(920f, 605f);
		window.m_IsBgPlate = true;
		window.m_ButtonType = GenericWindow.WINDOW_BUTTON_TYPE.WBT_NONE;
		window.m_Text = string.Empty;
		UIButton button = go.transform.FindChild("CloseButton").GetComponent<UIButton>();
		button.scriptWithMethodToInvoke = this;
		button.methodToInvoke = "TapClose";
	}
	
	/// <summary>
	/// Adds the 432×432 inner panel, offset by (188, -28) and 0.5 along z from the window centre.
	/// </summary>
	private void instantiateSubWindow ()
    {
		UnityEngine.Object prefab = ResourceManager.Load("Window/Window05");
		GameObject go = Instantiate(prefab) as GameObject;
		go.transform.parent = this.transform;
		go.transform.position = this.transform.position;
		go.transform.Translate(188, -28, 0.5f);
		NinePartsWindow window = go.GetComponent<NinePartsWindow>();
		window.m_WindowSize = new Vector2(432f, 432f);
	}
	
	/// <summary>
	/// Creates a scroll arrow whose length is the list's visible height, and moves its whole
	/// hierarchy onto the parent's layer.
	/// </summary>
	private GameObject instantiateArrowSlider (Transform parentTransform, UIScrollList scrollList)
    {
		GameObject go = Instantiate(m_ArrowSliderPrefab) as GameObject;
		go.transform.parent = parentTransform;
		go.transform.position = parentTransform.position;
		ArrowSliderScript script = go.GetComponent<ArrowSliderScript>();
		script.m_SnapScrollList = true;
		script.m_AutoLength = scrollList.viewableArea.y;
		script.ScrollList = scrollList;
		GameObjectUtility.SetLayerRecursively(go.transform, parentTransform.gameObject.layer);
		return go;
	}
	
	/// <summary>
	/// Rebuilds the drum list from scratch. Old labels are removed from the writer and the font
	/// area is freed before the items are cleared, so repeated calls from the address-book callback
	/// do not pile up text. An address found in several of the to, cc and bcc lists gets one entry
	/// per list.
	/// </summary>
	private void createAddressList ()
    {
		m_TextWriter.Remove(m_SharedSystemFontAddress);
		m_SharedSystemFontAddress.DestroyRect();
		
		m_AddressScrollList.ClearList(true);

        foreach (string address in m_ToAddressList)
        {
            bool selected = m_AddressList.Contains(address);
            updateAddressList(address, selected);
        }

        foreach (string address in m_CcAddressList)
        {
            bool selected = m_AddressList.Contains(address);
            updateAddressList(address, selected);
        }

        foreach (string address in m_BccAddressList)
        {
            bool selected = m_AddressList.Contains(address);
            updateAddressList(address, selected);
        }
	}
	
	/// <summary>
	/// Creates one drum button with its address label offset -0.1 on z, marked selected when the
	/// address is already in m_AddressList, and appends it to the drum list.
	/// </summary>
	private void updateAddressList(string address, bool selected)
    {
		GameObject go = Instantiate(m_DrumButtonResource) as GameObject;
		
		GameObject goo = MailCreateSystemFontObject.Create( "Address", 256, 32, address, m_SharedSystemFontAddress, m_TextWriter, go.layer,
			(GameObject go3)=>{ return go3.AddComponent<SimpleSprite>(); } );	// IOS実機キャンセル削除対応
		
		goo.transform.parent   = go.transform;
		goo.transform.position = go.transform.position;
		goo.transform.Translate(0, 0, -0.1f);
		
		MailDrumButtonScript script = go.GetComponent<MailDrumButtonScript>();
		script.Initialize(address, selected);
		m_AddressScrollList.AddItem(go);
	}
	
	/// <summary>
	/// Rebuilds the read-only list as three heading rows, each followed by that group's addresses.
	/// The arrow slider is added only when the content is taller than the visible area, and any
	/// earlier slider is destroyed first, so at most one exists.
	/// </summary>
	private void createRegisteredList ()
    {
		m_TextWriter.Remove(m_SharedSystemFontRegistered);
		m_SharedSystemFontRegistered.DestroyRect();
		
		m_RegisteredScrollList.ClearList(true);
		
		addListItem(MLTable.GetString(1538/*あて先*/));
		updateRegisteredList(m_ToAddressList);
		
		addListItem(MLTable.GetString(1899/*CCアドレス*/));
		updateRegisteredList(m_CcAddressList);
		
		addListItem(MLTable.GetString(1900/*BCCアドレス*/));
		updateRegisteredList(m_BccAddressList);
		
		if (m_ArrowSlider != null)
        {
            Destroy(m_ArrowSlider);
        }
		
		if (m_RegisteredScrollList.ContentExtents > m_RegisteredScrollList.viewableArea.y)
        {
            m_ArrowSlider = instantiateArrowSlider(transform, m_RegisteredScrollList);
        }
	}
	
	private void addListItem(string address)
    {
		GameObject go = Instantiate(m_ListItemResource) as GameObject;
		var item = go.GetComponent<UIListButton>();
		item.Text = address;
		
		m_RegisteredScrollList.AddItem(go);
	}
	
	/// <summary>
	/// Each address label is wrapped in a new object carrying a UIListItemContainer, and that
	/// wrapper, not the label, is what the list receives.
	/// </summary>
	private void updateRegisteredList(List<string> addressList)
    {
		int layer = m_RegisteredScrollList.gameObject.layer;

		foreach (string address in addressList)
		{
			GameObject goParent = new GameObject("Registered Item");
			goParent.AddComponent<UIListItemContainer>();
			
			GameObject go = MailCreateSystemFontObject.Create( "Address", 256, 32, address, m_SharedSystemFontRegistered, m_TextWriter, layer,
				(GameObject go3)=>{ return go3.AddComponent<SimpleSprite>(); } );	// IOS実機キャンセル削除対応
		
			go.transform.parent = goParent.transform;
			go.transform.position = goParent.transform.position;
			go.transform.Translate(0, 0, -0.1f);
			
			m_RegisteredScrollList.AddItem(goParent);
        }
	}
	
	private void updateText ()
    {
		m_TextWriter.WriteText(false);
	}


	/// <summary>
	/// Takes the drum item nearest the selection point, marks it selected and uses the address that
	/// SetSelect returns. An address already in m_AddressList is skipped, and if there is no item
	/// nothing happens.
	/// </summary>
	private void TapAddAddress ()
    {
		IUIListObject selectItem = m_AddressScrollList.GetNearestItem();

        if (selectItem != null)
        {
            MailDrumButtonScript script = selectItem.gameObject.GetComponent<MailDrumButtonScript>();
            string value = script.SetSelect(true);
            
            if (m_AddressList.Contains(value) == false)
            {
                m_AddressList.Add(value);
                
                m_AddAddressList.Add(value);
            }
        }
	}
	
	/// <summary>
	/// Opens the address book, offering as new entries the sender and every listed recipient not
	/// yet in m_AddressList, without duplicates. Example: sender a, to [a, b] and book [b] give
	/// [a], because a is added once and b is already in the book.
	/// </summary>
	private void TapAddressBook ()
    {
		if (m_Lock) return;
		m_Lock = true;

		UnityEngine.Object prefab = ResourceManager.Load("SIM/Mail/MailAddressBookPrefab");
		GameObject go = Instantiate(prefab) as GameObject;
		SceneManager.AppendSceneRoot(go);
		MailAddressBookScript script = go.GetComponent<MailAddressBookScript>();
		
		List<string> addressForNewList = new List<string>();
		
		if( !m_AddressList.Contains( m_FromAddress ) )
		{
			addressForNewList.Add( m_FromAddress );
		}
		
		// Recipients are offered after the sender, in cc, to, bcc order.
		List<string>[] lists = new List<string>[]{ m_CcAddressList, m_ToAddressList, m_BccAddressList };
		
		foreach( List<string> list in lists )
		{
			foreach( string add in list )
			{
				if( !m_AddressList.Contains( add ) && !addressForNewList.Contains( add ) )
				{
					addressForNewList.Add( add );
				}
			}
		}
		
		// Runs when the address book closes. Queued additions are dropped, the drum list is
		// rebuilt so selection marks follow the book's current contents, and the z shift and lock
		// are undone.
		System.Action addressBookAction = ()=>
		{
			m_AddAddressList.Clear();
			
			createAddressList();	// 表示中のアドレス一覧を更新する。追加と削除
			updateText();
			
			transform.Translate(0, 0, 1000);
			
			m_Lock = false;
		};
		
		// Shifted 1000 along -z while the book is open; the callback shifts it back by the same
		// amount, so the two must stay paired.
		transform.Translate(0, 0, -1000);
		
		script.OpenWindow( m_AddressList, addressForNewList, addressBookAction);
	}
	
	/// <summary>
	/// Runs from the close button and the back action. closeAction notifies the caller, releases
	/// the back handler and destroys the window; it runs on success, failure and error alike, so
	/// the window closes whatever the server answers.
	/// </summary>
	private void TapClose ()
    {
		if( m_Lock ) return;
		m_Lock = true;
		
		// 新規アドレスを追加した場合はここで更新する
		System.Action closeAction = ()=>
		{
			if( m_CloseAction != null ) m_CloseAction();
			
			QuitManager.UnregisterBackDelegate(new System.Action(TapClose));
			QuitManager.PopBackDelegate();
			
			Destroy( gameObject );
		};
		
		if( m_AddAddressList.Count > 0 )
		{
			System.Action<Dictionary<string, object>> successAction =
				( dict )=>
				{
					// The response is parsed into the server's current book, and m_AddressList is
					// edited in place rather than replaced, so the caller's reference sees the
					// result.
					MailParser.AddressBook ab = new MailParser.AddressBook( dict );

					//合計リストのダブリをなくすため、なくたった項目をピックアップして合計リストに取り込む。

					//新規のリストにあって合計リストにないアドレスを取得
					List<string> newStepOne = MailUtility.Listup( ab.address_list, m_AddressList );

					//合計リストにあって新規のリストにないアドレスを取得
					List<string> newStepTwo = MailUtility.Listup( m_AddressList, ab.address_list );
					
					//取得したアドレスで合計リストを更新
					foreach( string address in newStepOne ) m_AddressList.Add( address );
					
					foreach( string address in newStepTwo ) m_AddressList.Remove( address );
					
					closeAction();
				};
			
			System.Action<Dictionary<string, object>> failureAction =
				( dict )=>
				{
					closeAction();
				};
			
			// エラー
			ServerWebRequest.ErrorDelegate errorDelegate = ( type, isFatal )=>
			{
				closeAction();
			};
			
			// The request object is not kept; the outcome arrives only through the three callbacks
			// above.
			new MailUpdater.MailAddAddressBook( errorDelegate, successAction, failureAction, m_AddAddressList, 0 );
		}
		else
		{
			closeAction();
		}
	}
}
