/*
 * Scene-change helper. NextScene starts a coroutine that prefetches the next scene, locks UI input
 * when a UI manager exists, fades to black over 0.2 s, and loads the scene once that wait has
 * passed.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("")]
public class AllianceSceneBaseScript : MonoBehaviour {
	protected virtual IEnumerator WaitFadeOut(string next_scene)
	{
		CNetworkPrefetch.instance.Prefetch(next_scene);
		if(UIManager.instance)
			UIManager.instance.LockInput();
		FadeManager.BlackOut(0.2f);
		yield return new WaitForSeconds(0.2f);
		SceneTransitionScript.LoadLevel(next_scene);
	}
	
	protected virtual void NextScene(string next_scene)
	{
		StartCoroutine(WaitFadeOut(next_scene));
	}
}
