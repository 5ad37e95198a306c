/*
 * Sets an object and every descendant active or inactive, recursing depth-first through child
 * transforms.
 */
using UnityEngine;

public class AppUtil
{
	public AppUtil () {}
	public static void ForceSetActiveRecursively( GameObject obj, bool f )
	{
		obj.SetActive( f );
		foreach( Transform transform in obj.transform )
		{
			ForceSetActiveRecursively( transform.gameObject, f );
		}
	}
}
