/*
 * List-item component that holds a bundle name and its scroll list. When its select callback
 * fires, it marks its container selected, releases the list pointer and raises SelectedCallback
 * with itself.
 */
using UnityEngine;

public class AssetBundleTestListItem : MonoBehaviour
{
	public UIListItemContainer m_container;

	public SpriteText m_text;
	protected string m_bundleName;
	protected UIScrollList m_scrList;

	public string BundleName
	{
		get
		{
			return m_bundleName;
		}
		set
		{
			m_bundleName = value;
		}
	}

	public UIScrollList ScrollList
	{
		get
		{
			return m_scrList;
		}
		set
		{
			m_scrList = value;
		}
	}

	public delegate void SelectedEvent(AssetBundleTestListItem item);
	public event SelectedEvent SelectedCallback;
	private void Select_cb()
	{
		m_scrList.DidSelect(m_container);
		m_scrList.PointerReleased();
		SelectedCallback(this);
	}
}
