/*
 * Startup helper that creates the server header, runs the DebugConnect sequence, waits for its
 * async call to finish and only then instantiates the prefab.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ServerDataDefine;

[AddComponentMenu("")]
public class ShopPackMultipleCardAppScript : MonoBehaviour 
{
	public DebugConnect connect;
    public GameObject prefab;

	IEnumerator CoAwake()
	{
		ServerComWork.CreateHeader();
		connect.StartSequence();
		yield return StartCoroutine( connect.GetAsync() );
        Instantiate( prefab );
	}

	void Awake()
	{
		StartCoroutine( CoAwake() );
	}	
};
