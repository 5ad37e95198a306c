/*
 * Lets the user choose mail recipients from a drum list of all known addresses, shown beside a
 * list grouped into To, Cc and Bcc sections. The three recipient lists are the caller's own and
 * are edited in place, so the caller sees every change once the close callback runs; nothing is
 * sent to a server here. The tap handlers move the nearest drum address between sections or remove
 * it, then rebuild the grouped list. A search box scrolls the drum to a matching address.
 */
using System.Collections.Generic;
using UnityEngine;

public class MailAddressListScript : MonoBehaviour
{
	public							GameObject						m_ArrowSliderPrefab;
	public							GameObject						m_SharedSystemFont3Prefab;
	public							ShopUIScrollList				m_AddressScrollList;
	public							UIScrollList					m_RegisteredScrollList;
	public							GameObject						m_SearchTextBox;
	public							SimpleKeyboard					m_Keyboard;
	public							TextWriterScript				m_TextWriter;
	private							List<string>					m_AddressList;
	/// <summary>
	/// These three are the caller's lists, not copies; every handler below changes them directly.
	/// </summary>
	private							List<string>					m_ToAddressList;
	private							List<string>					m_CcAddressList;
	private							List<string>					m_BccAddressList;
	private							System.Action					m_CloseAction;
	private							GameObject						m_ArrowSlider;
	private							SharedSystemFont3Script			m_SharedSystemFontAddress;
	private							SharedSystemFont3Script			m_SharedSystemFontRegistered;
	private							SharedSystemFont3Script			m_SharedSystemFontSearch;
	private							UnityEngine.Object				m_DrumButtonResource;
	private							UnityEngine.Object				m_ListItemResource;
	private							GameObject						m_SearchGameObject;
	/// <summary>
	/// Set while the search keyboard is open and during close, so a second search or close tap is
	/// ignored.
	/// </summary>
	private							bool							m_Lock;
	/// <summary>
	/// The text last searched for, which updateSearchAddress shows in the search box.
	/// </summary>
	private							string							m_SearchText								= string.Empty;

	private void Awake()
	{
		m_DrumButtonResource = ResourceManager.Load("SIM/Mail/MailDrumButtonPrefab");
		m_ListItemResource = ResourceManager.Load("SIM/Mail/MailAddressListItemPrefab");
	}

	public void OpenWindow(List<string> addressList, List<string> toAddressList, List<string> ccAddressList, List<string> bccAddressList, System.Action closeAction)
	{
		m_AddressList = addressList;
		m_ToAddressList = toAddressList;
		m_CcAddressList = ccAddressList;
		m_BccAddressList = bccAddressList;
		m_CloseAction = closeAction;
		m_SharedSystemFontAddress = createSharedSystemFont(1024, 1024);
		// Each label group gets its own shared font area; the search box only needs room for a
		// single 256 by 32 line.
		m_SharedSystemFontRegistered = createSharedSystemFont(512, 1024);
		m_SharedSystemFontSearch = createSharedSystemFont(256, 32);
		createAddressList();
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

	private void createAddressList()
	{
		// An address starts selected when it appears in any of To, Cc or Bcc. The lists are
		// checked in that order and the first hit ends the check.
		foreach (var address in m_AddressList)
		{
			var index = 0;
			index = m_ToAddressList.IndexOf(address);
			if (index < 0)
			{
				index = m_CcAddressList.IndexOf(address);
				if (index < 0)
				{
					index = m_BccAddressList.IndexOf(address);
				}
			}
			var selected = (index >= 0);
			updateAddressList(address, selected);
		}
	}

	private void updateAddressList(string address, bool selected)
	{
		var maidDrum = Instantiate(m_DrumButtonResource) as GameObject;
		var maidTextObject = MailCreateSystemFontObject.Create("Address", 256f, 32f, address, m_SharedSystemFontAddress, m_TextWriter, maidDrum.layer, go => go.AddComponent<SimpleSprite>());
		maidTextObject.transform.parent = maidDrum.transform;
		maidTextObject.transform.position = maidDrum.transform.position;
		maidTextObject.transform.Translate(0f, 0f, -0.1f);
		var maidDrumScript = maidDrum.GetComponent<MailDrumButtonScript>();
		maidDrumScript.Initialize(address, selected);
		m_AddressScrollList.AddItem(maidDrum);
	}

	private void createRegisteredList()
	{
		// The whole list is built again, so labels from the previous build are first taken off the
		// shared font and the writer.
		m_TextWriter.Remove(m_SharedSystemFontRegistered);
		m_SharedSystemFontRegistered.DestroyRect();

		m_RegisteredScrollList.ClearList(true);
		// Each section is a header row taken from MLTable followed by that section's addresses, in
		// the order To, Cc, Bcc. Empty sections still show their header.
		addListItem(MLTable.GetString(1538));
		updateRegisteredList(m_ToAddressList);
		addListItem(MLTable.GetString(1899));
		updateRegisteredList(m_CcAddressList);
		addListItem(MLTable.GetString(1900));
		updateRegisteredList(m_BccAddressList);

		if (m_ArrowSlider != null)
		{
			Destroy(m_ArrowSlider);
		}
		// The slider appears only when the content is taller than the visible area, and at most
		// one exists.
		if (m_RegisteredScrollList.ContentExtents > m_RegisteredScrollList.viewableArea.y)
		{
			m_ArrowSlider = instantiateArrowSlider(transform, m_RegisteredScrollList);
		}
	}

	private void addListItem(string address)
	{
		var go = Instantiate(m_ListItemResource) as GameObject;
		var uiListButton = go.GetComponent<UIListButton>();
		uiListButton.Text = address;
		m_RegisteredScrollList.AddItem(go);
	}

	private void updateRegisteredList(List<string> addressList)
	{
		var layer = m_RegisteredScrollList.gameObject.layer;
		foreach (var address in addressList)
		{
			var listItem = new GameObject("Registered Item");
			listItem.AddComponent<UIListItemContainer>();
			var maidTextObject = MailCreateSystemFontObject.Create("Address", 256f, 32f, address, m_SharedSystemFontRegistered, m_TextWriter, layer, go => go.AddComponent<SimpleSprite>());
			maidTextObject.transform.parent = listItem.transform;
			maidTextObject.transform.position = listItem.transform.position;
			maidTextObject.transform.Translate(0f, 0f, -0.1f);
			m_RegisteredScrollList.AddItem(listItem);
		}
	}

	private void updateSearchAddress()
	{
		// The search label is created once, on first use; later searches only replace its text.
		if (m_SearchGameObject == null)
		{
			m_SearchGameObject = MailCreateSystemFontObject.Create("Search", 256f, 32f, m_SearchText, FontRenderTexture.EAlign.ALIGN_CENTER_MIDDLE, m_SharedSystemFontSearch, m_TextWriter, m_SearchTextBox.layer, go => go.AddComponent<SimpleSprite>());
			m_SearchGameObject.transform.parent = m_SearchTextBox.transform;
			m_SearchGameObject.transform.position = m_SearchTextBox.transform.position;
			m_SearchGameObject.transform.Translate(0f, 0f, -0.1f);
		}
		var contentHolder = m_SearchGameObject.GetComponent<MailTextWriterContentHolderScript>();
		contentHolder.Content.text = m_SearchText;
	}

	private void updateText()
	{
		m_TextWriter.WriteText(false);
	}

	private string getCurrentItem(bool select)
	{
		var item = m_AddressScrollList.GetNearestItem();
		if (item != null)
		{
			var script = item.gameObject.GetComponent<MailDrumButtonScript>();
			// Sets the drum item's selection as asked and returns its address string. With no
			// nearest item the result is empty.
			return script.SetSelect(select);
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

	private void TapAddToAddress()
	{
		// The three handlers rotate the lists so the last argument is the target and the first two
		// are the sections the address leaves. For example, an address in Cc tapped for To runs
		// tapAddress(Cc, Bcc, To), which removes it from Cc and adds it to To.
		tapAddress(m_CcAddressList, m_BccAddressList, m_ToAddressList);
	}

	private void TapAddCcAddress()
	{
		tapAddress(m_BccAddressList, m_ToAddressList, m_CcAddressList);
	}

	private void TapAddBccAddress()
	{
		tapAddress(m_ToAddressList, m_CcAddressList, m_BccAddressList);
	}

	private void tapAddress(List<string> listA, List<string> listB, List<string> listC)
	{
		var address = getCurrentItem(true);
		// Each field holds up to 20 addresses. On overflow the address stays in its old field and
		// is not added here.
		if (!listC.Contains(address) && listC.Count >= 20)
		{
			// Sets the drum selection back to whether the address is still in another section,
			// undoing the select made above.
			getCurrentItem(listA.Contains(address) || listB.Contains(address));
			var script = instantiateMessageWindow();
			System.Action closeScript = () => { m_Lock = false; };
			// The message window's close callback clears m_Lock.
			script.OpenWindow(MailMessageWindowScript.MessageType.AddressList, closeScript, null);
			return;
		}

		if (listA.Contains(address))
		{
			listA.Remove(address);
		}

		if (listB.Contains(address))
		{
			listB.Remove(address);
		}

		// If the address was already in the target section, nothing is rebuilt, though the drum
		// item stays selected.
		if (!listC.Contains(address))
		{
			listC.Add(address);
			createRegisteredList();
			updateText();
		}
	}

	private void TapRemoveAddress()
	{
		var update = false;
		// Deselects the drum item and drops the address from every section that holds it. The list
		// is rebuilt only when one of them did.
		var address = getCurrentItem(false);
		if (m_ToAddressList.Contains(address))
		{
			m_ToAddressList.Remove(address);
			update = true;
		}
		if (m_CcAddressList.Contains(address))
		{
			m_CcAddressList.Remove(address);
			update = true;
		}
		if (m_BccAddressList.Contains(address))
		{
			m_BccAddressList.Remove(address);
			update = true;
		}

		if (update)
		{
			createRegisteredList();
			updateText();
		}
	}

	private void TapSearch()
	{
		if (m_Lock)
		{
			return;
		}
		m_Lock = true;

		// Matching tries an exact match first, then the first address that starts with the input,
		// then the first that contains it. With {"abc", "xbc"}, input "bc" has no exact or prefix
		// match, so it scrolls to "abc" at index 0. Empty input matches the first address by
		// prefix, since every string starts with the empty string.
		System.Action<string> finish = address =>
		{
			var index = m_AddressList.IndexOf(address);
			if (index < 0)
			{
				index = m_AddressList.FindIndex((string a) => { return a.StartsWith(address); });
			}
			if (index < 0)
			{
				index = m_AddressList.FindIndex((string a) => { return a.IndexOf(address) >= 0; });
			}
			if (index >= 0)
			{
				m_AddressScrollList.ScrollToItem(index, 0f);
			}
			// The search text is shown even when nothing matched; the scroll position then stays
			// where it was.
			m_SearchText = address;
			updateSearchAddress();
			updateText();
			m_Lock = false;
		};
		m_Keyboard.SetDefaultText(string.Empty);
		m_Keyboard.Open(finish);
	}

	private void TapClose()
	{
		if (m_Lock)
		{
			return;
		}
		m_Lock = true;

		// Closing sends nothing; from the callback onward, the caller reads the edited To, Cc and
		// Bcc lists.
		if (m_CloseAction != null)
		{
			m_CloseAction.Invoke();
		}
		Destroy(gameObject);
	}
}
