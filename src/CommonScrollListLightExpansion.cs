/*
 * Fills a ShopUIScrollList on the same object with copies of one template. SetupSubstance must run
 * first to store the template and a callback. Each AddItemDummy then instantiates the template
 * inside a new container object, lets the callback fill it for the given id, and appends the
 * container. ClearList and AdjustList clear the list and scroll it.
 */
using UnityEngine;

[AddComponentMenu("Scripts/CommonMenu/ScrollListLightExpansion")]
public class CommonScrollListLightExpansion : MonoBehaviour
{
	public delegate void DelegateUpdate(GameObject _update_object, int _num_manage_id);

	protected DelegateUpdate delegateUpdate;
	protected GameObject objectSubstance;
	protected int numCheckLength;

	void OnDestroy()
	{
		this.objectSubstance = null;
	}

	public void ClearList()
	{
		ShopUIScrollList max_scroll_list = GetComponent<ShopUIScrollList>();
		max_scroll_list.ClearList(true);
	}

	public void AdjustList(int _num_current_index)
	{
		ShopUIScrollList max_scroll_list = GetComponent<ShopUIScrollList>();
		// Maps the index to a 0..1 scroll position, e.g. index 3 of 7 items gives 0.5; with a
		// single item or none the list stays at the start.
		max_scroll_list.ScrollListTo(max_scroll_list.Count > 1 ? ((float)_num_current_index) / (max_scroll_list.Count - 1) : 0f);
	}

	public void SetupSubstance(GameObject _add_object, int _num_buffer_range, DelegateUpdate _delegate_update)
	{
		this.numCheckLength = _num_buffer_range;

		this.objectSubstance = _add_object;
		this.delegateUpdate = _delegate_update;
	}

	public void AddItemDummy(int _num_manage_id)
	{
		// Until a template is set, calls add nothing.
		if(this.objectSubstance != null)
		{
			ShopUIScrollList max_scroll_list = GetComponent<ShopUIScrollList>();

			// The UIListItemContainer wrapper is the object the scroll list receives; the template
			// copy sits at its origin as a child.
			GameObject max_create_item_object = new GameObject();
			max_create_item_object.AddComponent<UIListItemContainer>();

			GameObject max_create_object = Instantiate(this.objectSubstance) as GameObject;
			max_create_object.transform.parent = max_create_item_object.transform;
			max_create_object.transform.localPosition = Vector3.zero;

			// The callback runs before AddItem, so the copy is filled in before the list takes the
			// item.
			this.delegateUpdate(max_create_object, _num_manage_id);

			max_scroll_list.AddItem(max_create_item_object);
		}
	}

	public void DelegateUpdateItem(int _num_manage_id, GameObject _object_parent)
	{
	}
}
