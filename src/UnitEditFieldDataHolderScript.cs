/*
 * Component that attaches a UnitEditFieldData to a GameObject.
 */
using UnityEngine;

public class UnitEditFieldDataHolderScript : MonoBehaviour
{
	public UnitEditFieldData Data;
}
