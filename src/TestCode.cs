#define OVERWRITE_UNITY_DEBUG

using UnityEngine;

/// <summary>
/// Empty MonoBehaviour; its lifecycle hooks hold no logic, so attaching it to a scene changes
/// nothing.
/// </summary>
public class TestCode : MonoBehaviour
{
    // ------------------------------------------------------------
    // MonoBehaviour
    // ------------------------------------------------------------
    void Awake() {
    }

    // Use this for initialization
    void Start () {
    }
    
    // Update is called once per frame
    void Update () {
	}
}
