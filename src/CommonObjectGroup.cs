/*
 * Holds an array of scene objects and lets callers clone one by index, fetch it, or show exactly
 * one while hiding the others.
 */
using UnityEngine;

[AddComponentMenu("Scripts/CommonMenu/ObjectGroup")]
public class CommonObjectGroup : MonoBehaviour
{
	public GameObject[] objectBase;

	public GameObject GetCloneObject(int _num_index)
	{
		return Instantiate(this.GetOriginalObject(_num_index)) as GameObject;
	}

	public GameObject GetOriginalObject(int _num_index)
	{
		return this.objectBase[_num_index];
	}

	public void SetActiveSelectOne(int _num_index)
	{
		for(int num_index = this.objectBase.Length - 1; 0 <= num_index; num_index--)
		{
			// An index outside the array, such as -1, hides every object.
			this.objectBase[num_index].SetActive(num_index == _num_index);
		}
	}
}
