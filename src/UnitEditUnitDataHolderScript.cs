/*
 * Attaches one UnitEditUnitData to a scene object so that other scripts can read it.
 */
using UnityEngine;

/// <summary>
/// 拠点ユニット編成のユニットデータ保持クラス
/// </summary>
public class UnitEditUnitDataHolderScript : MonoBehaviour
{
	public UnitEditUnitData Data;
}
