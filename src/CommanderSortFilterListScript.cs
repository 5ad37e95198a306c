/*
 * Drop-down list of sort or filter choices, opened and closed by a toggle button. Start loads
 * Items into the scroll list, selects the first one and hides the list. Selecting an item
 * recolours the text of the previous and the new selection. State and TapShowButton keep the
 * list's visibility and input in step with the button's ON/OFF state and report each change
 * through StateChanged, while ItemTapped reports taps on items.
 */
using System;
using UnityEngine;


[AddComponentMenu("")]
public class CommanderSortFilterListScript : MonoBehaviour
{
	public delegate void DStateChange(bool state);

	public delegate void DItemTapped();

	public UIStateToggleBtn ShowButton;
	public UIScrollList List;
	public UIListItem[] Items;
	/// <summary>
	/// Remembered so that the next selection change can restore its text colour.
	/// </summary>
	protected IUIListObject prevSelected;
	public CommanderSortFilterListScript.DStateChange StateChanged;
	public CommanderSortFilterListScript.DItemTapped ItemTapped;

	private void SetTextColor(IUIListObject obj, Color color)
	{
		if ((bool)(UnityEngine.Object)obj.TextObj)
			obj.TextObj.Color = color;
	}

	private void ItemValueChangedDelegate(IUIObject obj)
	{
		if (this.prevSelected != null)
			this.SetTextColor(this.prevSelected, new Color(255f, 216f, 0.0f, 255f));
		IUIListObject iuiListObject = this.List.SelectedItem;
		this.SetTextColor(iuiListObject, new Color(255f, 255f, 255f, 255f));
		this.prevSelected = iuiListObject;
	}

	private void Start()
	{
		this.List.AddValueChangedDelegate(new EZValueChangedDelegate(this.ItemValueChangedDelegate));
		for (int index = 0; index < this.Items.Length; ++index)
		{
			UIListItem obj = this.Items[index];
			this.List.AddItem((IUIListObject) obj);
		}
		this.SelectedItem = 0;
		this.List.gameObject.SetActive(false);
	}

	public int SelectedItem
	{
		get
		{
			// -1 means that no item is selected.
			if (this.List.SelectedItem == null)
				return -1;
			return this.List.SelectedItem.Index;
		}
		set
		{
			this.List.SetSelectedItem(value);
		}
	}

	public bool State
	{
		get
		{
			if (this.ShowButton.StateNum == ((AutoSpriteBase)this.ShowButton).GetStateIndex("ON"))
				return true;
			else
				return false;
		}
		set
		{
			// The button is toggled only when it is not already in the requested state, so setting
			// the current state does nothing and StateChanged is not raised.
			if (value)
			{
				if (this.ShowButton.StateNum != ((AutoSpriteBase)this.ShowButton).GetStateIndex("ON"))
				{
					this.ShowButton.ToggleState();
					this.SetState(true);
				}
			}
			else if (this.ShowButton.StateNum != ((AutoSpriteBase)this.ShowButton).GetStateIndex("OFF"))
			{
				this.ShowButton.ToggleState();
				this.SetState(false);
			}
		}
	}

	private void SetState(bool setstate)
	{
		this.List.controlIsEnabled = setstate;
		this.List.gameObject.SetActive(setstate);
		if (this.StateChanged != null)
			this.StateChanged(setstate);
	}

	public void TapShowButton()
	{
		// Reads the button's current state and shows the list when it is ON, hiding it for any
		// other state.
		if (this.ShowButton.StateNum == ((AutoSpriteBase)this.ShowButton).GetStateIndex("ON"))
			this.SetState(true);
		else
			this.SetState(false);
	}

	private void TapItem()
	{
		if (this.ItemTapped == null)
			return;
		this.ItemTapped();
	}
}
