/*
 * Holds one static SIM_AllianceWorldBbs.Thread shared across the whole process.
 */
using UnityEngine;

[AddComponentMenu("")]
public static class AllianceWorldBBSContextScript
{
	public static SIM_AllianceWorldBbs.Thread s_Thread;
}
