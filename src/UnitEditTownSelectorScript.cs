/*
 * Shows a town selection dialog: it creates one shared system font, renders each field name onto a
 * town button through the text writer, hides buttons without a field, and loads a background
 * window whose close button calls CloseWindow. Tapping a town passes its index to the OK callback
 * and destroys the window, while closing calls the cancel callback instead. Both paths undo the
 * back-key registration made in OpenWindow.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UnitEditTownSelectorScript : MonoBehaviour
{
	public GameObject[] m_ButtonTownArray;
	public GameObject m_SharedSystemFont2Prefab;
	public TextWriterScript m_TextWriter;
	private SharedSystemFont2Script m_SharedSystemFont;
	private Action<int> m_OkAction;
	private Action m_CancelAction;

	// Window生成
	public void OpenWindow(List<UnitEditFieldData> fieldDataList, Action<int> okAction, Action cancelAction)
	{
		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate(CloseWindow);

		m_OkAction = okAction;
		m_CancelAction = cancelAction;
		
		//共有システムフォント生成
		m_SharedSystemFont = createSharedSystemFont(256, 256, new Vector2(256f, 32f));

		// Only the smaller of the button and field counts get labels; e.g. seven buttons and four
		// fields label buttons 0-3 and hide 4-6.
		int countButton = m_ButtonTownArray.Length < fieldDataList.Count ? m_ButtonTownArray.Length : fieldDataList.Count;
		for (int i = 0; i < countButton; ++i)
		{
			//システムフォント生成
			UnitEditCreateSystemFont.Create(
				"Name",
				fieldDataList[i].GetFieldName(),
				FontRenderTexture.EAlign.ALIGN_CENTER_MIDDLE,
				m_ButtonTownArray[i],
				m_SharedSystemFont,
				m_TextWriter);
		}
		// Text is written once, after every label has been queued in the loop.
		m_TextWriter.WriteText(true);

		if (countButton < m_ButtonTownArray.Length)
		{
			for (int i = countButton; i < m_ButtonTownArray.Length; ++i)
			{
				m_ButtonTownArray[i].SetActive(false);
			}
		}

		instantiateBaseWindow(transform);
	}

	public void CloseWindow()
	{
		QuitManager.UnregisterBackDelegate(CloseWindow);
		QuitManager.PopBackDelegate();

		if (m_CancelAction != null)
		{
			m_CancelAction();
		}

		destroyWindow();
	}

	private void destroyWindow()
	{
		GameObject.Destroy(gameObject);
	}
	
	//共有システムフォントの生成
	private SharedSystemFont2Script createSharedSystemFont(int textAreaSizeX, int textAreaSizeY, Vector2 spriteSize)
	{
		GameObject param = GameObject.Instantiate(m_SharedSystemFont2Prefab) as GameObject;
		SharedSystemFont2Script script = param.GetComponent<SharedSystemFont2Script>();
		script.Create(textAreaSizeX, textAreaSizeY, spriteSize);

		// Parenting the font object to this window means Destroy on the window removes it too.
		param.transform.parent = transform;
		param.transform.position = transform.position;

		return script;
	}

	private void instantiateBaseWindow(Transform parentTransform)
	{
		UnityEngine.Object res = ResourceManager.Load("Window/GenericWindow");
		GameObject window = UnityEngine.Object.Instantiate(res) as GameObject;
		window.transform.parent = parentTransform;
		window.transform.position = parentTransform.position;
		window.transform.Translate(0f, 0f, 0.5f);
		GenericWindow genericWindow = window.GetComponent<GenericWindow>();
		genericWindow.m_WindowSize = new Vector2(460f, 540f);
		genericWindow.m_IsBgPlate = true;
		genericWindow.m_ButtonType = GenericWindow.WINDOW_BUTTON_TYPE.WBT_NONE;
		genericWindow.m_Text = string.Empty;
		UIButton closeButton = window.transform.FindChild("CloseButton").GetComponent<UIButton>();
		closeButton.scriptWithMethodToInvoke = this;
		closeButton.methodToInvoke = "CloseWindow";
	}

	/// <summary>
	/// Fixed-index handlers for seven buttons; the index is the position in the field list given to
	/// OpenWindow, and the OK callback receives it.
	/// </summary>
	private void TapButtonTown0() { tapButtonTown(0); }
	private void TapButtonTown1() { tapButtonTown(1); }
	private void TapButtonTown2() { tapButtonTown(2); }
	private void TapButtonTown3() { tapButtonTown(3); }
	private void TapButtonTown4() { tapButtonTown(4); }
	private void TapButtonTown5() { tapButtonTown(5); }
	private void TapButtonTown6() { tapButtonTown(6); }

	private void tapButtonTown(int index)
	{
		// The back key is unregistered before the window is destroyed, and only the OK callback
		// runs on this path, not the cancel one.
		QuitManager.UnregisterBackDelegate(CloseWindow);
		QuitManager.PopBackDelegate();

		if (m_OkAction != null)
		{
			m_OkAction(index);
		}

		destroyWindow();
	}
}
