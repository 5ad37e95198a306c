/*
 * Fills the linked drop-down with eight one-letter entries at start and registers an empty tap
 * handler.
 */
using UnityEngine;

public class DropDownListTestScript : MonoBehaviour
{
	public DropDownListScript List;

	void Start()
	{
		List.AddItem("A");
		List.AddItem("B");
		List.AddItem("C");
		List.AddItem("D");
		List.AddItem("E");
		List.AddItem("F");
		List.AddItem("G");
		List.AddItem("H");

		List.ItemTapped = ItemTapped;
	}

	void Update()
	{
	}

	void ItemTapped()
	{
	}
}
