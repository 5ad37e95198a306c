/*
 * At start, sets the attached camera's far distance from an inspector value.
 */
using UnityEngine;

public class UnitEditCameraFarSettingScript : MonoBehaviour {

  public float m_FarLowMemory;

  void Start() {
    Camera camera = GetComponent<Camera>();
    camera.far = m_FarLowMemory;
  }
}
