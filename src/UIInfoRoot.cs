/*
 * Base for info panels built as scroll lists. AddTitle and AddLineSpace append prefab rows, and a
 * spacer row's character size sets the size of the gap. A subclass can set m_LineHeight so that
 * the next AddTitle first inserts that much space and then resets it to zero.
 */
using UnityEngine;

public class UIInfoRoot : MonoBehaviour
{
	public UIScrollList	m_ScrollList;

	public GameObject	m_ScrollListLineSpacePrefab;
	public GameObject	m_TitleNamePrefab;

	protected	int	m_LineHeight;

	void Awake()
	{
		m_ScrollList.ClearList(true);
	}

	void Start ()
	{
	}
	

	void Update ()
	{
	}

	public void AddTitle(string title, float offset_x = 0)
	{
		if (m_LineHeight > 0)
		{
			AddLineSpace(m_LineHeight);
			m_LineHeight = 0;
		}

		// タイトル
		GameObject itemobj = UnityEngine.Object.Instantiate(m_TitleNamePrefab) as GameObject;
		UIListItemContainer container = itemobj.GetComponent<UIListItemContainer>();
		container.Text = title;
		m_ScrollList.AddItem(itemobj);

		((ControlBase)container).spriteText.gameObject.transform.localPosition = new Vector3(offset_x, 0, 0);

		// Every title is followed by an 8-unit spacer.
		AddLineSpace(8);
	}

	public void AddLineSpace(float space)
	{
		GameObject itemobj = UnityEngine.Object.Instantiate(m_ScrollListLineSpacePrefab) as GameObject;
		UIListItemContainer container = itemobj.GetComponent<UIListItemContainer>();
		((ControlBase)container).spriteText.SetCharacterSize(space);
		m_ScrollList.AddItem(itemobj);
	}
}
