/*
 * Unloads unused assets, waits one frame, runs the monitor's object flush, then loads the
 * DebugPortal scene.
 */
using System.Collections;
using UnityEngine;

public class DebugEmptyInfoScript : MonoBehaviour {
	
	private IEnumerator Start()
	{
		Resources.UnloadUnusedAssets();
		yield return null;
		
		DebugMonitorScript.UnityObjectFlush();
		
		string szBoot = "DebugPortal";
		SceneManager.LoadLevel( szBoot );
	}
}
