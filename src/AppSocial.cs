/*
 * Social sign-in entry points; Auth and ParseAwards do nothing, and IsAuth returns true.
 */
using UnityEngine;
using System.Collections.Generic;


public class AppSocial : MonoBehaviour
{
	public static void Auth()
	{
	}

	public static bool IsAuth()
	{
		return true;
	}

	public static void ParseAwards(Dictionary<string, object> dict)
	{
	}
}
