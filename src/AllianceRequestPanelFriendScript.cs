using UnityEngine;
using AllianceNS;

/// <summary>
/// Empty panel; it only carries the shared mode and app reference from the base.
/// </summary>
[AddComponentMenu("")]
public class AllianceRequestPanelFriendScript : AllianceRequestPanelBaseScript
{
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
