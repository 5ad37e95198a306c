/*
 * Fades out and returns from this screen to the board top scene.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AllianceBBS_SelectAppScript : AllianceAppBaseScript
{
	private void TapReturn()
	{
		StartCoroutine(WaitFadeOut("AllianceBBS_TOP"));
	}
}
