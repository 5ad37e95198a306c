/*
 * Holds a UnitEditMonsterData in its public Data field on a GameObject.
 */
using UnityEngine;

/// 構成ウィンドウ上に存在するユニットあたりに用意される、探索用ダミー要素
/// UnitEditDataBase管理の、ユニット実データと１対１で紐づいています
public class UnitEditMonsterDataHolderScript : MonoBehaviour {
	public UnitEditMonsterData	Data;
}
