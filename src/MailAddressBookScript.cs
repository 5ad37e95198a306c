/*
 * Edits the mail address book in a window with two parts: a drum list of candidate addresses, each
 * selected or not, and a list of the addresses currently registered. OpenWindow copies the
 * caller's list into a working registered list. The Add, Remove and typed-input handlers change
 * that copy and rebuild the registered view. Update keeps the Add or Remove button in step with
 * the drum item nearest the selection point. On close, the differences between the working copy
 * and the caller's list are sent to the server, and on success the caller's list is brought in
 * line with the server's reply before the close callback runs.
 */
using System.Collections.Generic;
using UnityEngine;

public class MailAddressBookScript : MonoBehaviour
{
	public							GameObject						m_ArrowSliderPrefab;
	public							GameObject						m_SharedSystemFont3Prefab;
	public							ShopUIScrollList				m_AddressScrollList;
	public							UIScrollList					m_RegisteredScrollList;
	public							UIButton						m_AddButton;
	public							UIButton						m_RemoveButton;
	public							SpriteText						m_RegisterText;
	public							SimpleKeyboard					m_Keyboard;
	public							TextWriterScript				m_TextWriter;
	/// <summary>
	/// The caller's list, held by reference, is treated as the last state sent to the server. Only
	/// TapClose's success callback changes it, in place.
	/// </summary>
	private							List<string>					m_AddressList;
	/// <summary>
	/// Every address that has a drum item in the scroll list. TapInputAddress checks it so a typed
	/// address never gets a second drum item.
	/// </summary>
	private							List<string>					m_LineupList;
	/// <summary>
	/// Working copy that the Add, Remove and input handlers edit; it is compared against
	/// m_AddressList on close.
	/// </summary>
	private							List<string>					m_RegisteredList;
	private							System.Action					m_CloseAction;
	private							GameObject						m_ArrowSlider;
	private							SharedSystemFont3Script			m_SharedSystemFontAddress;
	private							SharedSystemFont3Script			m_SharedSystemFontRegistered;
	private							Object							m_DrumButtonResource;
	/// <summary>
	/// Update keeps the last nearest drum item and its Selected flag, so the buttons are only
	/// reconfigured when either one changes.
	/// </summary>
	private							IUIListObject					m_LastNearestItem;
	private							bool							m_NearestItemSelected;
	/// <summary>
	/// Set while the keyboard, a message window or a close request is in progress, so input and
	/// close taps are ignored until it clears.
	/// </summary>
	private							bool							m_Lock;

	private void Awake()
	{
		// Loaded once here; updateAddressList instantiates it for every drum item.
		m_DrumButtonResource = ResourceManager.Load("SIM/Mail/MailDrumButtonPrefab");
	}

	private void Update()
	{
		// Polled every frame. With no nearest item, the Add button is shown but disabled and
		// Remove is hidden.
		var nearestItem = m_AddressScrollList.GetNearestItem();
		if (nearestItem != null)
		{
			var updated = false;
			if (m_LastNearestItem != nearestItem)
			{
				m_LastNearestItem = nearestItem;
				updated = true;
			}
			var buttonScript = nearestItem.gameObject.GetComponent<MailDrumButtonScript>();
			if (m_NearestItemSelected != buttonScript.Selected)
			{
				m_NearestItemSelected = buttonScript.Selected;
				updated = true;
			}
			// A selected nearest item can only be removed and an unselected one only added, so
			// just one of the two buttons is active.
			if (updated)
			{
				if (m_NearestItemSelected)
				{
					m_AddButton.gameObject.SetActive(false);
					m_RemoveButton.gameObject.SetActive(true);
					m_RemoveButton.SetControlState(UIButton.CONTROL_STATE.NORMAL);
				}
				else
				{
					m_AddButton.gameObject.SetActive(true);
					m_AddButton.SetControlState(UIButton.CONTROL_STATE.NORMAL);
					m_RemoveButton.gameObject.SetActive(false);
				}
			}
		}
		else
		{
			m_AddButton.gameObject.SetActive(true);
			m_AddButton.SetControlState(UIButton.CONTROL_STATE.DISABLED);
			m_RemoveButton.gameObject.SetActive(false);
		}
	}

	public void OpenWindow(List<string> addressList, List<string> pickupList, System.Action closeAction)
	{
		// TapClose unregisters and pops the back handler pushed and registered here, in reverse
		// order.
		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate(TapClose);

		m_AddressList = addressList;
		// Both working lists start as copies, so edits leave the caller's list alone until the
		// server replies on close.
		m_LineupList = new List<string>(addressList);
		m_RegisteredList = new List<string>(addressList);
		m_CloseAction = closeAction;
		m_SharedSystemFontAddress = createSharedSystemFont(1024, 1024);
		m_SharedSystemFontRegistered = createSharedSystemFont(1024, 1024);
		// Registered addresses become selected drum items first, then pickup addresses are
		// appended unselected. A null pickup list adds nothing.
		createAddressList(addressList, true);
		createAddressList(pickupList, false);
		createRegisteredList();
		updateText();
		instantiateBaseWindow();
		instantiateSubWindow();
	}

	private SharedSystemFont3Script createSharedSystemFont(int textAreaSizeX, int textAreaSizeY)
	{
		var go = Instantiate(m_SharedSystemFont3Prefab) as GameObject;
		var script = go.GetComponent<SharedSystemFont3Script>();
		script.Create(textAreaSizeX, textAreaSizeY);
		go.transform.parent = transform;
		go.transform.position = transform.position;
		return script;
	}

	private void instantiateBaseWindow()
	{
		var resource = ResourceManager.Load("Window/GenericWindow");
		var go = Instantiate(resource) as GameObject;
		go.transform.parent = transform;
		go.transform.position = transform.position;
		go.transform.Translate(0f, 0f, 0.5f);
		var script = go.GetComponent<GenericWindow>();
		script.m_WindowSize = new Vector2(920f, 605f);
		script.m_IsBgPlate = true;
		script.m_ButtonType = GenericWindow.WINDOW_BUTTON_TYPE.WBT_NONE;
		script.m_Text = string.Empty;
		var button = go.transform.FindChild("CloseButton").GetComponent<UIButton>();
		button.scriptWithMethodToInvoke = this;
		button.methodToInvoke = "TapClose";
	}

	private void instantiateSubWindow()
	{
		var resource = ResourceManager.Load("Window/Window05");
		var go = Instantiate(resource) as GameObject;
		go.transform.parent = transform;
		go.transform.position = transform.position;
		go.transform.Translate(188f, -28f, 0.5f);
		var script = go.GetComponent<NinePartsWindow>();
		script.m_WindowSize = new Vector2(432f, 432f);
	}

	private GameObject instantiateArrowSlider(Transform parentTransform, UIScrollList scrollList)
	{
		var go = Instantiate(m_ArrowSliderPrefab) as GameObject;
		go.transform.parent = parentTransform;
		go.transform.position = parentTransform.position;
		var script = go.GetComponent<ArrowSliderScript>();
		script.m_SnapScrollList = true;
		script.m_AutoLength = scrollList.viewableArea.y;
		script.ScrollList = scrollList;
		GameObjectUtility.SetLayerRecursively(go.transform, parentTransform.gameObject.layer);
		return go;
	}

	private void createAddressList(List<string> addressList, bool selected)
	{
		if (addressList == null)
		{
			return;
		}
		foreach (var address in addressList)
		{
			updateAddressList(address, selected);
		}
	}

	private void updateAddressList(string address, bool selected)
	{
		var maidDrum = Instantiate(m_DrumButtonResource) as GameObject;
		// Each address label uses m_SharedSystemFontAddress and sits 0.1 units in front of its
		// drum button.
		var textObject = MailCreateSystemFontObject.Create("Address", 256f, 32f, address, m_SharedSystemFontAddress, m_TextWriter, maidDrum.layer, go => go.AddComponent<SimpleSprite>());
		textObject.transform.parent = maidDrum.transform;
		textObject.transform.position = maidDrum.transform.position;
		textObject.transform.Translate(0f, 0f, -0.1f);
		var maidDrumScript = maidDrum.GetComponent<MailDrumButtonScript>();
		maidDrumScript.Initialize(address, selected);
		m_AddressScrollList.AddItem(maidDrum);
	}

	private void createRegisteredList()
	{
		// Every rebuild creates all labels again, so the previous labels are first taken off the
		// text writer and the shared registered font.
		m_TextWriter.Remove(m_SharedSystemFontRegistered);
		m_SharedSystemFontRegistered.DestroyRect();

		m_RegisteredScrollList.ClearList(true);
		var layer = m_RegisteredScrollList.gameObject.layer;
		foreach (var address in m_RegisteredList)
		{
			var listItem = new GameObject("Registered Item");
			listItem.AddComponent<UIListItemContainer>();
			var textObject = MailCreateSystemFontObject.Create("Address", 256f, 32f, address, m_SharedSystemFontRegistered, m_TextWriter, layer, go => go.AddComponent<SimpleSprite>());
			textObject.transform.parent = listItem.transform;
			textObject.transform.position = listItem.transform.position;
			textObject.transform.Translate(0f, 0f, -0.1f);
			m_RegisteredScrollList.AddItem(listItem);
		}

		if (m_ArrowSlider != null)
		{
			Destroy(m_ArrowSlider);
		}
		// An arrow slider is added only when the items are taller than the visible area. The
		// previous one is destroyed first, so at most one exists.
		if (m_RegisteredScrollList.ContentExtents > m_RegisteredScrollList.viewableArea.y)
		{
			m_ArrowSlider = instantiateArrowSlider(transform, m_RegisteredScrollList);
		}

		// The registration prompt is shown only while the registered list is empty.
		m_RegisterText.gameObject.SetActive(m_RegisteredScrollList.Count == 0);
	}

	private void updateText()
	{
		m_TextWriter.WriteText(false);
	}

	private string getCurrentItem()
	{
		// ChangePlate's returned string is the address the Add and Remove handlers look up. With
		// no nearest item the result is empty.
		var item = m_AddressScrollList.GetNearestItem();
		if (item != null)
		{
			var script = item.gameObject.GetComponent<MailDrumButtonScript>();
			return script.ChangePlate();
		}
		return string.Empty;
	}

	private MailMessageWindowScript instantiateMessageWindow()
	{
		var resource = ResourceManager.Load("SIM/Mail/MailMessageWindowPrefab");
		var go = Instantiate(resource) as GameObject;
		SceneManager.AppendSceneRoot(go);
		return go.GetComponent<MailMessageWindowScript>();
	}

	private void TapAddAddress()
	{
		var address = getCurrentItem();
		// An address that is already registered is ignored, so this path never puts a duplicate in
		// the registered list.
		if (!m_RegisteredList.Contains(address))
		{
			m_RegisteredList.Add(address);
			createRegisteredList();
			updateText();
		}
	}

	private void TapRemoveAddress()
	{
		var address = getCurrentItem();
		// The list is rebuilt only when the address was actually registered.
		if (m_RegisteredList.Contains(address))
		{
			m_RegisteredList.Remove(address);
			createRegisteredList();
			updateText();
		}
	}

	private void TapInputAddress()
	{
		if (m_Lock)
		{
			return;
		}
		m_Lock = true;

		// At 100 or more registered addresses the keyboard is not opened; the message window's
		// close callback releases the lock instead.
		if (m_RegisteredList.Count >= 100)
		{
			var script = instantiateMessageWindow();
			System.Action finish = () => { m_Lock = false; };
			script.OpenWindow(MailMessageWindowScript.MessageType.AddressBook, finish, null);
		}
		else
		{
			System.Action<string> finish = address =>
			{
				// Empty input changes nothing. An address longer than 12 characters shows a
				// message instead: a 13-character entry is rejected while a 12-character one
				// passes.
				if (address != string.Empty)
				{
					if (address.Length > 12)
					{
						var script = instantiateMessageWindow();
						System.Action finishMessageWindow = () => { m_Lock = false; };
						script.OpenWindow(MailMessageWindowScript.MessageType.AddressLength, finishMessageWindow, null);
					}
					else if (!m_LineupList.Contains(address) && !m_RegisteredList.Contains(address))
					{
						m_LineupList.Add(address);
						m_RegisteredList.Add(address);
						updateAddressList(address, true);
						createRegisteredList();
						updateText();
					}
				}
				m_Lock = false;
			};
			m_Keyboard.SetDefaultText(string.Empty);
			m_Keyboard.Open(finish);
		}
	}

	private void TapClose()
	{
		if (m_Lock)
		{
			return;
		}
		m_Lock = true;

		// Every outcome ends here: it runs the caller's callback, removes the back handler set up
		// in OpenWindow and destroys the window. The lock is never released because the object is
		// gone.
		System.Action closeAction = () =>
		{
			if (m_CloseAction != null)
			{
				m_CloseAction.Invoke();
			}
			QuitManager.UnregisterBackDelegate(TapClose);
			QuitManager.PopBackDelegate();
			Destroy(gameObject);
		};
		System.Action<Dictionary<string, object>> finish = dict =>
		{
			// On success, the caller's list is matched to the address list in the server reply by
			// adding and removing entries in place, so the caller's reference stays valid.
			var addressBook = new MailParser.AddressBook(dict);
			var addList = MailUtility.Listup(addressBook.address_list, m_AddressList);
			var removeList = MailUtility.Listup(m_AddressList, addressBook.address_list);
			foreach (var item in addList)
			{
				m_AddressList.Add(item);
			}
			foreach (var item in removeList)
			{
				m_AddressList.Remove(item);
			}
			closeAction.Invoke();
		};
		// A failure reported by the server or a connection error still closes the window, but
		// leaves the caller's list as it was.
		System.Action<Dictionary<string, object>> failure = dict =>
		{
			closeAction.Invoke();
		};
		ServerWebRequest.ErrorDelegate onConnectFailure = (type, isFatal) =>
		{
			closeAction.Invoke();
		};

		var addAddressList = getAddAddressList();
		var removeAddressList = getRemoveAddressList();
		// Only one request carries the callbacks. When there are both additions and removals, the
		// add request is sent without callbacks and closing waits on the remove request. With no
		// changes, the window closes without any request.
		if (addAddressList.Count > 0)
		{
			if (removeAddressList.Count > 0)
			{
				new MailUpdater.MailAddAddressBook(null, null, null, addAddressList, 0);
				new MailUpdater.MailRemoveAddressBook(onConnectFailure, finish, failure, removeAddressList);
			}
			else
			{
				new MailUpdater.MailAddAddressBook(onConnectFailure, finish, failure, addAddressList, 0);
			}
		}
		else
		{
			if (removeAddressList.Count > 0)
			{
				new MailUpdater.MailRemoveAddressBook(onConnectFailure, finish, failure, removeAddressList);
			}
			else
			{
				closeAction.Invoke();
			}
		}
	}

	private List<string> getAddAddressList()
	{
		// 現在の登録リスト と 一番最後にチェックして通信した時の設定を比較して、追加されたアドレスと削除されたアドレスを特定する。
		return MailUtility.Listup(m_RegisteredList, m_AddressList);
	}

	private List<string> getRemoveAddressList()
	{
		// 現在の登録リスト と 一番最後にチェックして通信した時の設定を比較して、追加されたアドレスと削除されたアドレスを特定する。
		return MailUtility.Listup(m_AddressList, m_RegisteredList);
	}
}
