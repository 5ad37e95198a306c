/*
 * Fades out and returns from this screen to the alliance top scene.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AllianceBBS_RecruitingAppScript : AllianceAppBaseScript
{
	private void TapReturn()
	{
		StartCoroutine(WaitFadeOut("AllianceTOP"));
	}
}
