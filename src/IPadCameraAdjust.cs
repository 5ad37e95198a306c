/*
 * Sets every orthographic camera in the scene, except one named FadeCamera, to AppGlobal's
 * standard orthographic size during Awake. It then destroys its own game object unless AppGlobal
 * reports a tablet, so every device gets the size change first.
 */
using UnityEngine;


/// <summary>
/// 指定したオルソグラフィックカメラをタブレット用のサイズに調整します。
/// </summary>
public class IPadCameraAdjust : MonoBehaviour {

	/// <summary>
	/// 指定したオルソグラフィックカメラをタブレット用のサイズに変更します
	/// </summary>
	void ChangeSizeOrthoCamera() {
		float orthoSize = AppGlobal.GetStandardOrthographicSize();

		var  cameraTable = FindSceneObjectsOfType(typeof(Camera)) as Camera[];
		for (int i = 0; i < cameraTable.Length; ++i) {
			if ((cameraTable[i].isOrthoGraphic) && (cameraTable[i].name != "FadeCamera")) {
				cameraTable[i].orthographicSize	= orthoSize;
			} 
		}
	}

	/// <summary>
	/// 常にスクリーンサイズの調整を行います。ユーザー向けタブレットは作られないのであまり関係なくなってしまいました。
	/// </summary>
	void Awake() {
		ChangeSizeOrthoCamera();

		if ( !AppGlobal.IsTablet() ) {
			Destroy(gameObject);
		}
	}

}
