/*
 * Requests one background music track when this component starts.
 */
using UnityEngine;

public class UnitEditBootupScript : MonoBehaviour {
	void Start() {
    BGMManager.Play(BGMManager.RequestID.BGM_011);
  }
}
