/*
 * Holds a single game object reference in the field named This.
 */
using UnityEngine;

public class UnitEditThisPrefabScript : MonoBehaviour
{
	public GameObject This;
}
