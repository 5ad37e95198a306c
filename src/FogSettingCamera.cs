/*
 * Overrides global fog for this camera only. It saves RenderSettings.fog before rendering, applies
 * FogFlag, and restores the saved value afterwards, so cameras that render later see the original
 * setting.
 */
using UnityEngine;

public class FogSettingCamera : MonoBehaviour
{
	private bool revertFogState;

	public bool FogFlag = true;

	private void OnPreRender()
	{
		this.revertFogState = RenderSettings.fog;
		RenderSettings.fog = this.FogFlag;
	}

	private void OnPostRender()
	{
		RenderSettings.fog = this.revertFogState;
	}
}
