/*
 * Dialog for choosing a base and a slot for an executive, built from a SIM_ExecutiveEmployList.
 * One OpenDialog overload opens in placement mode for a given executive with OK and Cancel; the
 * other opens view-only, with numExecutiveID -1 and OK alone. Both fill the base list and select
 * its first base, and selecting a base rebuilds the slot list from that base's Slot entries. In
 * placement mode, OK stays disabled until a slot is chosen, and TapDecide passes executive, base
 * and slot to the decide callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


[AddComponentMenu("Scripts/Executive/ConfirmDialog")]
public class ExecutiveConfirmDialogScript : MonoBehaviour
{
	public delegate void DelegateDecide(int _num_executive_id, int _num_base_id, int _num_slot_id);

	[SerializeField]
	protected GameObject itemBase;
	[SerializeField]
	protected GameObject itemSlot;
	[SerializeField]
	protected UIScrollList listBase;
	[SerializeField]
	protected UIScrollList listSlot;
	[SerializeField]
	protected ArrowSliderScript listBaseSlider;
	[SerializeField]
	protected ArrowSliderScript listSlotSlider;
	[SerializeField]
	protected GenericWindow window;
	[SerializeField]
	protected SystemText_Active2Script textTitle;
	/// <summary>
	/// A value of -1 means nothing is chosen; numExecutiveID -1 marks view-only mode.
	/// </summary>
	protected SIM_ExecutiveEmployList dataAll;
	protected int numExecutiveID;
	protected int numBaseID;
	protected int numSlotID;
	protected ExecutiveConfirmDialogScript.DelegateDecide delegateDecide;
	protected ExecutiveSlotListItemScript.DelegateDetail delegateDetail;

	private void Awake()
	{
		// Starts hidden; OpenDialog shows it.
		base.gameObject.SetActive(false);
	}

	public void OpenDialog(SIM_ExecutiveEmployList _employ_list, int _num_executive_id, ExecutiveConfirmDialogScript.DelegateDecide _delegate_decide, ExecutiveSlotListItemScript.DelegateDetail _delegate_detail)
	{
		this.dataAll = _employ_list;
		this.numExecutiveID = _num_executive_id;
		this.delegateDecide = _delegate_decide;
		this.delegateDetail = _delegate_detail;
		// The title is replaced only when the executive is in the list; otherwise the previous
		// title text stays.
		if (_employ_list.dicExecutive.ContainsKey(_num_executive_id))
		{
			string str = MLTable.GetString((ushort) 625);
			str = str.Replace("[VALUE_01]", _employ_list.dicExecutive[_num_executive_id].textName);
			this.textTitle.Text = str;
		}
		this.window.m_ButtonType = GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK_CANCEL;
		this.OpenDialog();
	}

	public void OpenDialog(SIM_ExecutiveEmployList _employ_list, ExecutiveSlotListItemScript.DelegateDetail _delegate_detail)
	{
		this.dataAll = _employ_list;
		this.numExecutiveID = -1;
		this.delegateDecide = null;
		this.delegateDetail = _delegate_detail;
		this.textTitle.Text = MLTable.GetString((ushort) 626);
		this.window.m_ButtonType = GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK;
		this.OpenDialog();
	}

	protected void OpenDialog()
	{
		this.window.SetButton();
		base.gameObject.SetActive(true);
		this.listBase.ClearList(true);
		// One item per dicBase entry, each wired to SelectBase(int) for taps.
		foreach (KeyValuePair<int, SIM_ExecutiveBase> keyValuePair in this.dataAll.dicBase)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate((UnityEngine.Object)this.itemBase) as GameObject;
			if (gameObject != null)
			{
				gameObject.SetActive(true);
				gameObject.transform.localPosition = Vector3.zero;
				ExecutiveBaseListItemScript component = gameObject.GetComponent<ExecutiveBaseListItemScript>();
				if (component != null)
					component.Setup(keyValuePair.Key, keyValuePair.Value.textBaseName, new ExecutiveBaseListItemScript.DelegateSelect(this.SelectBase));
				this.listBase.AddItem(gameObject);
			}
		}
		this.listBase.ScrollListTo(0.0f);
		this.listBaseSlider.AdjustSlider();
		this.numBaseID = -1;
		// The first list item's base becomes the initial selection; the list was just rebuilt, so
		// there is no earlier highlight to clear.
		ExecutiveBaseListItemScript component1 = this.listBase.GetItem(0).gameObject.GetComponent<ExecutiveBaseListItemScript>();
		if (component1 != null)
			this.numBaseID = component1.numBaseID;
		if (this.numBaseID < 0)
			return;
		this.SelectBase(this.numBaseID, true);
	}

	public void CloseDialog()
	{
		this.listBase.ClearList(true);
		this.listSlot.ClearList(true);
		base.gameObject.SetActive(false);
	}

	protected void SelectBase(int _num_base_id, bool _is_select)
	{
		// True in placement mode; it is passed to the selectable slot items and decides whether OK
		// starts disabled.
		bool flag = this.numExecutiveID >= 0;
		for (int index = this.listBase.Count - 1; index >= 0; --index)
		{
			ExecutiveBaseListItemScript component = this.listBase.GetItem(index).gameObject.GetComponent<ExecutiveBaseListItemScript>();
			if (component != null && component.numBaseID == _num_base_id)
			{
				component.ChangeSelect(_is_select);
				break;
			}
		}
		// Any slot choice belongs to the previous base, so it is cleared along with the slot list.
		this.numSlotID = -1;
		this.listSlot.ClearList(true);
		if (_is_select && this.dataAll.dicBase.ContainsKey(_num_base_id))
		{
			SIM_ExecutiveBase simExecutiveBase = this.dataAll.dicBase[_num_base_id];
			int num = 0;
			foreach (int numSlotId in simExecutiveBase.Slot)
			{
				GameObject gameObject = UnityEngine.Object.Instantiate((UnityEngine.Object)this.itemSlot) as GameObject;
				if (gameObject != null)
				{
					gameObject.SetActive(true);
					gameObject.transform.localPosition = Vector3.zero;
					ExecutiveSlotListItemScript component = gameObject.GetComponent<ExecutiveSlotListItemScript>();
					if (component != null)
					{
						// For example, with Slot {7, -1}, position 0 is set up with value 7 and
						// the detail callback, while position 1 gets SelectSlot and the mode flag;
						// only negative entries receive SelectSlot.
						if (numSlotId >= 0)
							component.Setup(numSlotId, num, this.delegateDetail);
						else
							component.Setup(num, new ExecutiveSlotListItemScript.DelegateSelect(this.SelectSlot), flag);
					}
					this.listSlot.AddItem(gameObject);
				}
				++num;
			}
		}
		this.listSlot.ScrollListTo(0.0f);
		this.listSlotSlider.AdjustSlider();
		// In placement mode, OK is disabled until SelectSlot receives a non-negative id; view-only
		// mode leaves it enabled.
		this.window.m_OkButton.GetComponent<UIButton>().controlIsEnabled = !flag;
	}

	/// <summary>
	/// Unhighlights the current base before highlighting the new one; -1 clears the selection
	/// without highlighting anything.
	/// </summary>
	protected void SelectBase(int _num_base_id)
	{
		if (this.numBaseID >= 0)
			this.SelectBase(this.numBaseID, false);
		if (_num_base_id >= 0)
			this.SelectBase(_num_base_id, true);
		this.numBaseID = _num_base_id;
	}

	protected void SelectSlot(int _num_slot_id)
	{
		// Finds the previously chosen slot item by numSlotID and unhighlights it before the new
		// choice is stored.
		if (this.numSlotID >= 0)
		{
			for (int index = this.listSlot.Count - 1; index >= 0; --index)
			{
				ExecutiveSlotListItemScript component = this.listSlot.GetItem(index).gameObject.GetComponent<ExecutiveSlotListItemScript>();
				if (component != null && component.numSlotID == this.numSlotID)
				{
					component.ChangeSelect(false);
					break;
				}
			}
		}
		this.numSlotID = _num_slot_id;
		this.window.m_OkButton.GetComponent<UIButton>().controlIsEnabled = this.numSlotID >= 0;
	}

	protected void TapDecide()
	{
		// Only a complete placement is passed on, and this path does not close the dialog; missing
		// ids or view-only mode just close it.
		if (this.delegateDecide != null && this.numExecutiveID >= 0 && (this.numBaseID >= 0 && this.numSlotID >= 0))
			this.delegateDecide(this.numExecutiveID, this.numBaseID, this.numSlotID);
		else
			this.CloseDialog();
	}
}
