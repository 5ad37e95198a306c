/*
 * On Awake, adds the UICommon scene additively and starts background music BGM_010.
 */
using UnityEngine;

public class UILoader : MonoBehaviour {
    private void Awake(){
        Application.LoadLevelAdditive("UICommon");
        BGMManager.Play(BGMManager.RequestID.BGM_010);
    }

}
