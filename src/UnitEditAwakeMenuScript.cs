/*
 * On Awake, instantiates the unit-edit menu bar prefab and adds it as a scene root.
 */
using UnityEngine;

public class UnitEditAwakeMenuScript : MonoBehaviour
{
  void Awake() {
    Object prefab = ResourceManager.Load("SIM/UnitEdit/Prefabs/UnitEditMenuBarPrefab");
    SceneManager.AppendSceneRoot( Object.Instantiate(prefab) as GameObject );
  }
}
