/*
 * On Awake, instantiates m_DebugPrefab when one is assigned and the scene contains no UIManager
 * component.
 */
using UnityEngine;

public class WindowSceneDebugScript : MonoBehaviour {
	public GameObject m_DebugPrefab;

	private void Awake(){
		if( m_DebugPrefab != null ){
			// シーン上に存在するUIManagerのコンポーネントを取得
			UIManager[] managers = FindObjectsOfType(typeof(UIManager)) as UIManager[];
			if( managers.Length <= 0 ){
				Instantiate( m_DebugPrefab );
			}
		}
	}
}
