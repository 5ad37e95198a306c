/*
 * Lets an equipment row be dragged onto the strengthening target. OnDragStart creates one enlarged
 * drag copy through the parent, disables taps on the row and shows the item's details. OnDragExit
 * and OnDragDrop both destroy the copy. A drop also makes the item the power-up target, and a
 * plain tap only shows the details.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Status/EquipStrength/DragObject")]
public class EquipStrengthDragObject : ActUIDragBase
{
	public StatusEquipStrengthApplicartionScript parentScript;

	protected GameObject objectDrag;

	#region private

	/// <summary>
	/// This removes the drag copy if the row is destroyed in the middle of a drag.
	/// </summary>
	private void OnDestroy()
	{
		if (objectDrag != null)
		{
			Destroy(objectDrag);
			objectDrag = null;
		}
	}

	public override bool IsValidDrag()
	{
		EquipItemListObject scpt_item = GetComponentInChildren<EquipItemListObject>();
		// The row's own control state decides whether a drag may begin.
		return scpt_item.IsValidControl();
	}

	public override void OnDragStart()
	{
		EquipItemListObject scpt_item = GetComponentInChildren<EquipItemListObject>();

		// The copy is created only once, so a repeated start call reuses it.
		if (objectDrag == null)
		{
			objectDrag = parentScript.CreateItemListDragObject(scpt_item.GetUniqueID(),transform.position);

			// The copy grows to 1.2 times its size over 0.25 seconds, with no delay.
			iTween.ScaleTo(objectDrag,iTween.Hash(
					"x",1.2f,
					"y",1.2f,
					"easeType","easeInOutQuart",
					"time",0.25f,
					"delay",0
					));
		}

		scpt_item.SetValidAllTap(false);
		parentScript.UpdateItemDetail(scpt_item.GetUniqueID());
	}

	public override void OnDragExit()
	{
		EquipItemListObject scpt_item = GetComponentInChildren<EquipItemListObject>();

		if (objectDrag != null)
		{
			Destroy(objectDrag);
			objectDrag = null;
		}

		// Taps turned off when the drag started are turned back on here.
		scpt_item.SetValidAllTap(true);
	}

	public override GameObject GetObjectDragMoved()
	{
		return objectDrag;
	}

	public override void OnButtonTap()
	{
		EquipItemListObject scpt_item = GetComponentInChildren<EquipItemListObject>();

		parentScript.UpdateItemDetail(scpt_item.GetUniqueID());
	}

	public override void OnDragDrop()
	{
		EquipItemListObject scpt_item = GetComponentInChildren<EquipItemListObject>();

		// The parent is told about the new target before the row updates its own target marker.
		parentScript.ChangePowerupTarget(scpt_item.GetUniqueID());
		scpt_item.UpdatePowerupTarget(true);

		if (objectDrag != null)
		{
			Destroy(objectDrag);
			objectDrag = null;
		}
	}
	#endregion
}
