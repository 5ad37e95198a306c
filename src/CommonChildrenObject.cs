/*
 * Holds one child object per slot in objectTop. In Awake, when objectChildBase is set, slots from
 * the last down to 1 each get a fresh copy. Slot 0 gets either objectChildBase itself, when
 * isUseChildBase is set, or another copy. SetChildObject activates the object, parents it to the
 * slot and zeroes its local position.
 */
using UnityEngine;

[AddComponentMenu("Scripts/CommonMenu/ChildrenObject")]
public class CommonChildrenObject : MonoBehaviour
{
	public GameObject[]		objectTop;
	public GameObject		objectChildBase;
	public bool				isUseChildBase;

	protected GameObject[]	objectChildren;

	private void Awake()
	{
		objectChildren = new GameObject[objectTop.Length];
		for(int idx = objectTop.Length-1;idx >=0; idx--) {
			objectChildren[idx] = null;
		}

		if(objectChildBase != null) {
			for(int idx = objectTop.Length-1;idx > 0; idx--) {
				SetChildObject( idx, (Instantiate(objectChildBase) as GameObject) );
			}

			if(isUseChildBase) {
				SetChildObject(0, objectChildBase);
			}
			else {
				SetChildObject(0, (Instantiate(objectChildBase) as GameObject) );
			}
		}
	}

	public void SetChildObject(int _num_index, GameObject _child_object)
	{
		_child_object.SetActive(true);
		_child_object.transform.parent = objectTop[_num_index].transform;
		_child_object.transform.localPosition = Vector3.zero;
		objectChildren[_num_index] = _child_object;
	}

	/// <summary>
	/// Puts the object in the first empty slot and does nothing when every slot is already filled.
	/// </summary>
	public void SetChildObject(GameObject _child_object)
	{
		for(int idx = 0;idx < objectTop.Length; ++idx) {
			if(objectChildren[idx] == null) {
				SetChildObject(idx, _child_object);
				break;
			}
		}
	}

	public GameObject GetChildObject(int _num_index)
	{
		return objectChildren[_num_index];
	}
}
