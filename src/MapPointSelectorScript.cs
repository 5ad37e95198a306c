using System;
using UnityEngine;

/// <summary>
/// 座標選択ウインドウ. Lists the field bookmarks; choosing one hands its coordinate on as "(x,y)",
/// the form MailMessageText.GenerateLinkOfCoordinates turns into a link. The window closes itself.
/// </summary>
[AddComponentMenu("")]
public class MapPointSelectorScript : MonoBehaviour
{
	protected MailParser.BookmarkList m_List;
	protected Action<string> m_OnDecide;
	protected Action m_OnDecline;

	public void OpenWindow(MailParser.BookmarkList list, Action<string> onDecide, Action onDecline)
	{
		m_List = list;
		m_OnDecide = onDecide;
		m_OnDecline = onDecline;
	}

	public void Decide(int index)
	{
		SIM_Bookmark bookmark = m_List.bookmark_array[index];
		if (m_OnDecide != null)
		{
			m_OnDecide(string.Format("({0},{1})", bookmark.x, bookmark.y));
		}
		Destroy(gameObject);
	}

	void TapClose()
	{
		if (m_OnDecline != null)
		{
			m_OnDecline();
		}
		Destroy(gameObject);
	}
}
