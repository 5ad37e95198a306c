/*
 * Shows a scrollable support list inside a generic window and reports back to the caller when the
 * window closes. OpenWindow relies on Awake having already loaded the plate and separator
 * resources. It stores the close callback, creates two font surfaces shared by every plate, builds
 * the window frame, and then fills the list. Plates call back when the list changes; the callback
 * refreshes the empty message and the scroll arrows and marks the list as changed. CloseWindow
 * hands that flag to the caller and then destroys the window.
 */
using System;
using UnityEngine;

public class SupportWindowScript : MonoBehaviour
{
	private const float LOWER_SIZE = 86f;

	public GameObject m_ArrowSliderPrefab;

	public UIScrollList m_ScrollList;

	public GameObject m_ItemZeroMessageGameObject;

	public GameObject m_SharedSystemFont2Prefab;

	public TextWriterScript m_TextWriter;

	private bool m_UpdateList;

	private Action<bool> m_CloseWindowDelegate;

	private GameObject m_ArrowSlider;

	private SharedSystemFont2Script m_SharedSystemFontName;

	private SharedSystemFont2Script m_SharedSystemFontMessage;

	private UnityEngine.Object m_ListItemResource;

	private UnityEngine.Object m_ListLineResource;

	private void Awake()
	{
		m_ListItemResource = ResourceManager.Load("SIM/Support/SupportWindowListItemPlatePrefab");
		m_ListLineResource = ResourceManager.Load("SIM/Support/SupportWindowListLinePrefab");
	}

	public void OpenWindow(SIM_SupportData supportData, Action<bool> closeWindowDelegate, Action<int> tapNameDelegate)
	{
		m_CloseWindowDelegate = closeWindowDelegate;
		m_ItemZeroMessageGameObject.SetActive(false);
		// A small surface holds names and a larger one holds messages, and every plate draws into
		// these two.
		m_SharedSystemFontName = createSharedSystemFont(256, 512, new Vector2(256f, 32f));
		m_SharedSystemFontMessage = createSharedSystemFont(512, 1024, new Vector2(512f, 80f));
		instantiateWindow();
		instantiateScrollListItem(supportData, tapNameDelegate);
	}

	/// <summary>
	/// The close button calls this method by name. The flag passed to the caller says whether any
	/// plate changed the list while the window was open.
	/// </summary>
	private void CloseWindow()
	{
		if (m_CloseWindowDelegate != null)
		{
			m_CloseWindowDelegate(m_UpdateList);
		}
		UnityEngine.Object.Destroy(base.gameObject);
	}

	private SharedSystemFont2Script createSharedSystemFont(int textAreaSizeX, int textAreaSizeY, Vector2 spriteSize)
	{
		GameObject gameObject = UnityEngine.Object.Instantiate(m_SharedSystemFont2Prefab) as GameObject;
		SharedSystemFont2Script component = gameObject.GetComponent<SharedSystemFont2Script>();
		component.Create(textAreaSizeX, textAreaSizeY, spriteSize);
		gameObject.transform.parent = base.transform;
		gameObject.transform.position = base.transform.position;
		return component;
	}

	private void instantiateWindow()
	{
		UnityEngine.Object original = ResourceManager.Load("Window/GenericWindow");
		GameObject gameObject = UnityEngine.Object.Instantiate(original) as GameObject;
		gameObject.transform.parent = base.transform;
		gameObject.transform.position = base.transform.position;
		GenericWindow component = gameObject.GetComponent<GenericWindow>();
		component.m_WindowSize = new Vector2(828f, 495f);
		component.m_IsBgPlate = true;
		component.m_ButtonType = GenericWindow.WINDOW_BUTTON_TYPE.WBT_NONE;
		component.m_Text = string.Empty;
		// The button looks up CloseWindow by this string, so renaming that method stops the window
		// from closing.
		UIButton component2 = gameObject.transform.FindChild("CloseButton").GetComponent<UIButton>();
		component2.scriptWithMethodToInvoke = this;
		component2.methodToInvoke = "CloseWindow";
	}

	private GameObject instantiateArrowSlider(Transform parentTransform)
	{
		GameObject gameObject = UnityEngine.Object.Instantiate(m_ArrowSliderPrefab) as GameObject;
		gameObject.transform.parent = parentTransform;
		gameObject.transform.position = parentTransform.position;
		ArrowSliderScript component = gameObject.GetComponent<ArrowSliderScript>();
		component.m_SnapScrollList = true;
		component.m_AutoLength = m_ScrollList.viewableArea.y;
		component.ScrollList = m_ScrollList;
		GameObjectUtility.SetLayerRecursively(gameObject.transform, parentTransform.gameObject.layer);
		return gameObject;
	}

	private void instantiateScrollListItem(SIM_SupportData supportData, Action<int> tapNameDelegate)
	{
		int num = supportData.supports.Length;
		for (int i = 0; i < num; i++)
		{
			GameObject gameObject = scrollListAddItemPlate(supportData.supports[i], tapNameDelegate);
			// Every plate except the last gets a separator line.
			if (i != num - 1)
			{
				addItemLine(gameObject.transform);
			}
			m_ScrollList.AddItem(gameObject);
		}
		// Writing starts after all plates have registered their text.
		m_TextWriter.WriteText(listClear: true);
		updateArrowSlider();
	}

	/// <summary>
	/// The old slider is destroyed on every call. A new one is created only when the content is
	/// longer than the visible area, so a short list shows no arrows.
	/// </summary>
	private void updateArrowSlider()
	{
		if (m_ArrowSlider != null)
		{
			UnityEngine.Object.Destroy(m_ArrowSlider);
		}
		if (m_ScrollList.ContentExtents > m_ScrollList.viewableArea.y)
		{
			m_ArrowSlider = instantiateArrowSlider(base.transform);
		}
	}

	private GameObject scrollListAddItemPlate(SIM_SupportData.Support support, Action<int> tapNameDelegate)
	{
		GameObject gameObject = UnityEngine.Object.Instantiate(m_ListItemResource) as GameObject;
		SupportPlateScript component = gameObject.GetComponent<SupportPlateScript>();
		Action itemListChangedDelegate = delegate
		{
			// Runs each time a plate reports a change. The empty message appears once the list
			// count reaches 0.
			m_ItemZeroMessageGameObject.SetActive(m_ScrollList.Count == 0);
			updateArrowSlider();
			m_UpdateList = true;
		};
		component.Initialize(support, m_ScrollList, itemListChangedDelegate, tapNameDelegate, m_SharedSystemFontName, m_SharedSystemFontMessage, m_TextWriter);
		return gameObject;
	}

	private void addItemLine(Transform parentTransform)
	{
		GameObject gameObject = UnityEngine.Object.Instantiate(m_ListLineResource) as GameObject;
		gameObject.transform.parent = parentTransform;
		gameObject.transform.position = parentTransform.position;
		// Places the separator 86 units below the plate's position.
		gameObject.transform.Translate(0f, -86f, 0f);
	}
}
