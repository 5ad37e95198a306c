/*
 * Moves to a named scene, passing first through the SceneTransition scene when user prefs report
 * low memory. The target is kept in a static field so that Start, whenever this component starts,
 * frees memory and then loads it; before any LoadLevel call the target is bootstrap.
 */
using UnityEngine;
using System.Collections;

// Draws a black screen for 1 frame then loads the next scene
[AddComponentMenu("")]
public class SceneTransitionScript : MonoBehaviour
{
	// 次のレベルの名前
	private static string s_NextLevel = "bootstrap";

	public static void LoadLevel(string level)
	{
		PerformanceChecker.PrintMemoryPerformance(string.Format("B:Into blank scene:{0} " , level));

		// 次のシーン.
		s_NextLevel = level;

		// トランジションシーンを経由する.
		if (ServerComWork.UserPrefs.IsLowMemory())
		{
			SceneManager.LoadLevel("SceneTransition");
		}
		else
		{
			SceneManager.LoadLevel(level);
		}

		PerformanceChecker.PrintMemoryPerformance(string.Format("A:Into blank scene:{0} " , level));
	}

	private IEnumerator Start()
	{
		PerformanceChecker.PrintMemoryPerformance(string.Format("B:Start LoadLevel:{0} " , s_NextLevel));
		// iPhone5でメモリ不足の可能性があるので不要なアセット(テクスチャとか)をとりあえずアンロードする
		AppGlobal.UnloadUnusedAssets();
		yield return null;
		// Collecting, waiting for finalizers and collecting again also frees objects whose
		// finalizers just ran.
		System.GC.Collect();
		System.GC.WaitForPendingFinalizers();
		System.GC.Collect();
		SceneManager.LoadLevel(s_NextLevel);

		PerformanceChecker.PrintMemoryPerformance(string.Format("A:Start LoadLevel:{0} " , s_NextLevel));
		yield break;
	}

}
