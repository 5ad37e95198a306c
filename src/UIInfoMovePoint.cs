/*
 * Lets the player jump the world camera to a field, either from typed coordinates or from a list
 * of bookmarks. SetBookmark keeps the bookmark array and a delete callback, then rebuilds the
 * scroll list with one prefab row per bookmark and draws all row texts at once through the shared
 * system-font text manager. OnDisable destroys that text area, so OnEnable replays the stored
 * bookmarks and creates the backdrop window once. A row's delete button calls DeleteBookmark,
 * which renumbers the later rows, shrinks the array, removes the row, notifies the callback and
 * sends a delete request to the server.
 */
using UnityEngine;
using System;

public class UIInfoMovePoint : UIInfoRoot
{
	public ArrowSliderScript	m_ArrowSliderObject;
	public UITextField		m_InputFieldX;
	public UITextField		m_InputFieldY;
	public SpriteText		m_InputX;
	public SpriteText		m_InputY;
	public GameObject		m_BookmarkItemPrefab;
	public SystemFontRenderManager	m_TextManagerObject;

	public UICommon	m_UICommon;
	
	SIM_Bookmark[]	m_Bookmark;
	Action<int>	m_OnDelete;
	GameObject	m_Window;

	void Start()
	{
		// Both coordinate fields ask for the numbers-and-punctuation on-screen keyboard.
		m_InputFieldX.type = TouchScreenKeyboardType.NumbersAndPunctuation;
		m_InputFieldY.type = TouchScreenKeyboardType.NumbersAndPunctuation;
	}

	void Update()
	{
	}

	public void OnEnable()
	{
		// Bookmarks exist only after SetBookmark has run once; the text area was destroyed on
		// disable, so the list and its text are rebuilt on every re-enable.
		if (m_Bookmark != null)
		{
			SetBookmark(m_Bookmark, m_OnDelete);

			// The backdrop is created once and kept as a child, so repeated enables do not stack
			// windows.
			if (m_Window == null)
			{
				m_Window = UnityEngine.Object.Instantiate(ResourceManager.Load("Window/Window04")) as GameObject;
				m_Window.GetComponent<NinePartsWindow>().m_WindowSize = new Vector2(704, 576);
				m_Window.transform.parent = transform;
				m_Window.transform.localPosition = Vector3.zero;
			}
		}
	}

	void OnDisable()
	{
		m_TextManagerObject.DestroyTextArea();
	}

	public void PushMoveButton()
	{
		int field_x = int.Parse(m_InputX.Text);
		int field_y = int.Parse(m_InputY.Text);

		// The target goes through AppGlobal.fieldJumpID before JumpFields is called; if
		// WorldControl or its camera component is missing, the id is still set but no jump
		// happens.
		AppGlobal.fieldJumpID = ServerUtility.GetMapFieldId(field_x, field_y);

		GameObject control = GameObject.Find("WorldControl");

		if (control != null)
		{
			WorldCameraControl camera = control.GetComponent<WorldCameraControl>();

			if (camera != null)
			{
				camera.JumpFields();
			}
		}
	}

	public void SetBookmark(SIM_Bookmark[] bookmark, Action<int> ondelete)
	{
		m_Bookmark = bookmark;
		m_OnDelete = ondelete;

		// Clearing both the list and the text manager first makes a repeat call replace the rows
		// rather than append to them.
		m_ScrollList.ClearList(true);
		m_TextManagerObject.ClearStringList();

		int index = 0;

		foreach (SIM_Bookmark item in m_Bookmark)
		{
			GameObject itemgobj = UnityEngine.Object.Instantiate(m_BookmarkItemPrefab) as GameObject;
			UIInfoMovePointListItemContainer item_container  = itemgobj.GetComponent<UIInfoMovePointListItemContainer>();

			// The index is the row's list position, which the row uses for its text offset and
			// DeleteBookmark later uses for renumbering.
			item_container.SetParameter(this, index, item.field_id, item.name);
			m_TextManagerObject.AddText(item_container.m_SystemFontObject);

			index++;

			m_ScrollList.AddItem(itemgobj);
		}

		m_ArrowSliderObject.AdjustSlider();

		// Rendered once, after every row's text has been added.
		m_TextManagerObject.RenderString();
	}
	
	public void DeleteBookmark(UIInfoMovePointListItemContainer item)
	{
		// Later rows shift down by one so that m_Index keeps matching list position, e.g. deleting
		// index 1 of 4 turns indices 2 and 3 into 1 and 2. The deleted row's own index stays
		// unchanged and is sent in the request below.
		for (int i = item.m_Index + 1; i < m_ScrollList.Count; i++)
		{
			UIInfoMovePointListItemContainer item_container  = m_ScrollList.GetItem(i) as UIInfoMovePointListItemContainer;
			item_container.m_Index--;
		}

		if (m_Bookmark != null)
		{
			// Every entry whose field id matches is skipped, and the idx check keeps writes inside
			// the array, which is one shorter.
			SIM_Bookmark[] newdata = new SIM_Bookmark[m_Bookmark.Length - 1];

			int idx = 0;

			for (int i = 0; i < m_Bookmark.Length; i++)
			{
				if (m_Bookmark[i].field_id == item.m_FieldId)
				{
					continue;
				}

				if (idx < newdata.Length)
				{
					newdata[idx++] = m_Bookmark[i];
				}
			}

			m_Bookmark = newdata;
		}

		m_ScrollList.RemoveItem(item, true);

		m_ArrowSliderObject.AdjustSlider();

		if (m_OnDelete != null)
		{
			// The callback receives the field id, while the server request receives the list
			// index.
			m_OnDelete(item.m_FieldId);
		}

		// サーバアクセス
		SimIndicator.Start(true);
		ServerWebAccessMain.Wakeup();
		ServerWebRequest req = SimFieldBookmarkDelete.callDelegate(true, DeleteBookmark_dlgt, item.m_Index);
		ServerWebAccessMain.Request(req);
	}

	CIResponse DeleteBookmark_dlgt(ServerWebRequest req)
	{
		SimFieldBookmarkDelete.Response res = new SimFieldBookmarkDelete.Response();
		res.Parse(req.stReturn);

		// A nonzero result code clears the fade, and the parsed response is returned in either
		// case.
		if(res.res_code != 0)
		{
			FadeManager.SetClear();
		}

		return res;
	}
}
