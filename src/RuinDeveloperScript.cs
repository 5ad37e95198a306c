/*
 * At start, loads the ruins list window prefab and instantiates it into the scene.
 */
using UnityEngine;


public class RuinDeveloperScript : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		Object prefab = ResourceManager.Load("SIM/City/Prefabs/RuinListWindow");
		Object.Instantiate(prefab);
	}
}
