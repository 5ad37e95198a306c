/*
 * Static state shared across the alliance scenes, filled in by the boot step.
 */
using UnityEngine;

[AddComponentMenu("")]
public static class AllianceContextScript
{
	public static string				s_SceneFrom;
	public static SIM_Alliance			s_SIMAlliance;
	public static int					s_AllianceID = -1;
}
