/*
 * Scene component that carries one UnitEditCommanderData for its object.
 */
using UnityEngine;

using UnitEditCommonDefine;

public class UnitEditCommanderDataHolderScript : MonoBehaviour {

    public UnitEditCommanderData Data;
}
