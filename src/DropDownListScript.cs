/*
 * Drop-down built from a toggle button and a scroll list. Start fills the list from strings
 * (through a prefab), existing scene objects and prefabs, records the widest text in m_MaxWidth
 * and resizes the list. It then hides the list until the drop-down is opened. SetState shows or
 * hides the list and, while it is open, adds an invisible full-screen collision button and raises
 * StateChanged. SetActive, Open and Close drive the toggle button and SetState together so their
 * states stay matched.
 */
using UnityEngine;
using System;

public class DropDownListScript : MonoBehaviour
{
	public GameObject PrefabStringItem;
	public UIStateToggleBtn ShowButton;
	public UIScrollList List;

	/// <summary>
	/// Item last highlighted, kept so its text colour can be restored when the selection changes.
	/// </summary>
	protected IUIListObject prevSelected;

	public string[] StringItems;
	public GameObject[] SceneItems;
	public GameObject[] PrefabItems;

	public delegate void DItemTapped();
	public delegate void DStateChange(bool state);

	public DStateChange StateChanged;
	public DItemTapped ItemTapped;

	public int DefaultSelectItemIndex = -1;
	public bool AutoResize = true;
	public bool CloseOnSelected = true;

	/// <summary>
	/// -1 means "use this object's layer", which Start resolves.
	/// </summary>
	public int CollisionLayer = -1;

	/// <summary>
	/// ShowButton's own layer, saved while the collision blocker is up and restored on close.
	/// </summary>
	protected int backupLayer = -1;
	protected GameObject m_Collision;

	/// <summary>
	/// Widest measured item text. It only ever grows and sets the minimum list width.
	/// </summary>
	protected float m_MaxWidth = 0.0f;

	void Start()
	{
		if (CollisionLayer == -1) {
			CollisionLayer = gameObject.layer;
		}

		List.AddValueChangedDelegate(ItemValueChangedDelegate);

		foreach (var v in this.StringItems) {
			GameObject obj = Instantiate(this.PrefabStringItem) as GameObject;

			SpriteText txt = obj.GetComponentInChildren<SpriteText>();
			txt.Text = v;
			List.AddItem(obj);

			m_MaxWidth = Math.Max(m_MaxWidth, txt.GetWidth(v));
		}

		foreach (var obj in this.SceneItems) {
			List.AddItem(obj);

			// Add the size to resize list
			SpriteText txt = obj.GetComponentInChildren<SpriteText>();
			if (txt != null) {
				string str;

				// Text flagged for translation is measured as its translated string.
				if (txt.m_TranslateText) {
					str = MLTableForSprite.Translate(txt.Text);
				}
				else {
					str = txt.Text;
				}

				m_MaxWidth = Math.Max(m_MaxWidth, txt.GetWidth(str));
			}
		}

		// Prefab items are created by the list and add nothing to m_MaxWidth.
		foreach (var obj in this.PrefabItems)
			List.CreateItem(obj);

		// A negative default leaves nothing selected.
		if (DefaultSelectItemIndex >= 0)
			List.SetSelectedItem(DefaultSelectItemIndex);

		ResizeWhenAuto();
		ResizeWidth();

		// 毎回スクロールさせると見栄えが悪かったので、実行時には表示しない
		// プルダウン自体は展開時に中身が表示されれば、とりあえずは大丈夫だろう
		List.gameObject.SetActive(false);
	}

	void SetTextColor(IUIListObject obj, Color color) {

		if (obj.TextObj) {
			obj.TextObj.Color = color;
		}
	}

	void ItemValueChangedDelegate(IUIObject obj)
	{
		// The old selection's colour is restored before the new one is coloured. On the first
		// selection there is none.
		if (prevSelected != null) {
			SetTextColor(prevSelected, new Color(255f, 216f, 0f, 255f));
		}

		IUIListObject item = (IUIListObject)List.SelectedItem;

		SetTextColor(item, new Color(255f, 255f, 255f, 255f));

		prevSelected = item;
	}

	void TapButton()
	{
		// Reads the toggle's state after the tap, so "ON" opens the list and any other state
		// closes it.
		if (ShowButton.StateNum == ShowButton.GetStateIndex("ON"))
		{
			SetState(true);
		}
		else
			SetState(false);
	}

	void TapItem()
	{
		// The listener is notified before the list closes.
		if (this.ItemTapped != null)
			this.ItemTapped();

		if (CloseOnSelected)
			this.Close();
	}

	void SetState(bool setstate)
	{
		// List
		List.controlIsEnabled = setstate;	
		List.gameObject.SetActive(setstate);

		// Collision
		if (setstate) {
			// The null check stops a second blocker from being added on repeated opens. The
			// drop-down shifts -0.02 in z, and the blocker sits at local z 0.01 on CollisionLayer
			// together with ShowButton.
			if (m_Collision == null) {
				transform.Translate(new Vector3(0, 0, -0.02f));

				backupLayer = ShowButton.gameObject.layer;
				ShowButton.gameObject.layer = CollisionLayer;

				m_Collision = new GameObject("Collision");
				m_Collision.layer = CollisionLayer;
				m_Collision.transform.parent = transform;
				m_Collision.transform.localPosition = new Vector3(0, 0, 0.01f);
				UIButton btn = m_Collision.AddComponent<UIButton>();
				btn.width = 4096;
				btn.height = 4096;
				btn.autoResize = true;
				btn.SetColor(Color.clear);
				MeshRenderer rdr = m_Collision.GetComponent<MeshRenderer>();
				rdr.material.shader = Shader.Find("Sprite/Vertex Colored, Fast");
			}
		}
		else {
			// Closing undoes exactly what opening did, only when a blocker exists, so repeated
			// closes do not drift z.
			if (m_Collision != null) {
				transform.Translate(new Vector3(0, 0, 0.02f));
				Destroy(m_Collision);
				m_Collision = null;

				ShowButton.gameObject.layer = backupLayer;
			}
		}

		// Event
		if (this.StateChanged != null)
			StateChanged(setstate);
	}

	public void SetSelectedItem(int index)
	{
		List.SetSelectedItem(index);
	}

	public IUIListObject SelectedItem {
		get { return List.SelectedItem; }
		set { List.SelectedItem = value; }
	}

	public void SetActive(bool val)
	{
	    if (val)
		{
			// Toggles only when the button is not already in the target state, so SetState runs
			// once per real change.
			if (ShowButton.StateNum != ShowButton.GetStateIndex("ON"))
			{
				ShowButton.ToggleState();
				SetState(true);
			}
		}
		else
		{
			if (ShowButton.StateNum != ShowButton.GetStateIndex("OFF"))
			{
				ShowButton.ToggleState();
				SetState(false);
			}
		}
	}

	public bool GetActive()
	{
		return (ShowButton.StateNum == ShowButton.GetStateIndex("ON"));
	}
	
	public void AddItem(string str) {
		GameObject obj = Instantiate(this.PrefabStringItem) as GameObject;
		SpriteText txt = obj.GetComponentInChildren<SpriteText>();
		txt.Text = str;
		List.AddItem(obj);

		m_MaxWidth = Math.Max(m_MaxWidth, txt.GetWidth(str));

		ResizeWhenAuto();
		ResizeWidth();
	}

	/// <summary>
	/// Height is the sum of item heights plus 0.5 each. Eight 20-high items give 164, and with a
	/// 30-high button the list centre lands at -(30 + 164) / 2 = -97. That puts the list's top at
	/// -15, the button's bottom edge.
	/// </summary>
	protected void ResizeWhenAuto()
	{
		if (!AutoResize) {
			return;
		}

		float height = 0f;
		for (int i=0; i<List.Count; i++) {
			IUIListObject obj = List.GetItem(i);
			UIListItem item = obj.gameObject.GetComponent(typeof(UIListItem)) as UIListItem;
			height += item.height + 0.5f;
		}

		List.viewableArea.y = height;
		List.transform.localPosition = new Vector3(0, -(ShowButton.height + List.viewableArea.y) / 2.0f, 0);

		List.UpdateCamera();
	}

	/// <summary>
	/// Only widens. Items narrower than m_MaxWidth are stretched to it, and null entries or entries
	/// without a UIListItem are skipped.
	/// </summary>
	protected void ResizeWidth()
	{
		if (List.viewableArea.x >= m_MaxWidth) {
			return;
		}

		List.viewableArea.x = m_MaxWidth;

		for (int i=0; i<List.Count; i++) {
			IUIListObject obj = List.GetItem(i);
			if (obj == null) {
				continue;
			}

			UIListItem item = obj.gameObject.GetComponent(typeof(UIListItem)) as UIListItem;
			if (item == null) {
				continue;
			}

			if (item.width < m_MaxWidth) {
				item.SetSize(m_MaxWidth, item.height);
			}
		}

		List.UpdateCamera();
	}

	public void Open()
	{
		SetActive(true);
	}

	public void Close()
	{
		SetActive(false);
	}
}
