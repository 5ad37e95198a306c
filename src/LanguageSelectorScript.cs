using System;
using UnityEngine;

/// <summary>
/// 翻訳言語選択ウインドウ. Both callbacks get the chosen source and target languages; the window
/// closes itself.
/// </summary>
[AddComponentMenu("")]
public class LanguageSelectorScript : MonoBehaviour
{
	public int m_From;
	public int m_To;

	protected Action<int, int> m_OnDecide;
	protected Action<int, int> m_OnCancel;

	public void OpenWindow(Action<int, int> onDecide, Action<int, int> onCancel)
	{
		m_OnDecide = onDecide;
		m_OnCancel = onCancel;
	}

	void TapOK()
	{
		if (m_OnDecide != null)
		{
			m_OnDecide(m_From, m_To);
		}
		Destroy(gameObject);
	}

	void TapClose()
	{
		if (m_OnCancel != null)
		{
			m_OnCancel(m_From, m_To);
		}
		Destroy(gameObject);
	}
}
