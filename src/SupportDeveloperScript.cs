/*
 * Supplies support data to a support button. Awake instantiates the button prefab. Start then
 * loads the data either from the server, after an optional DebugConnect step, or from a bundled
 * support_list text asset. Either way, the "support" entry is parsed into SIM_SupportData when
 * res_code is 0.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SupportDeveloperScript : MonoBehaviour {
	public bool m_NetworkMode = false;
	public GameObject m_SupportButtonPrefab;

	private SupportButtonScript m_SupportButtonScript;

	private void Awake() {
		GameObject supportButtonGameObject = Instantiate( m_SupportButtonPrefab ) as GameObject;
		m_SupportButtonScript = supportButtonGameObject.GetComponent< SupportButtonScript >();
	}

	private IEnumerator Start() {
		if( m_NetworkMode ) {
			// If no DebugConnect object or component exists, the request is sent directly.
			GameObject connectGameObject = GameObject.Find( "DebugConnect" );
			if( connectGameObject != null ) {
				DebugConnect debugConnect = connectGameObject.GetComponent< DebugConnect >();
				if( debugConnect != null ) {
					yield return StartCoroutine( debugConnect.GetAsync() );
				}
			}

			SupportNetwork.Initalize( StarterRequestDelegate );
		} else {
			TextAsset textResponse = Instantiate( ResourceManager.Load( "support_list", typeof( TextAsset ) ) ) as TextAsset;
			ServerSimpleJSON json = new ServerSimpleJSON( textResponse.text, true );
			var dict = json.parse();
			int res_code = Convert.ToInt32( dict[ "res_code" ] );
			// A nonzero res_code leaves the button without data, so its tap does nothing.
			if( res_code == 0 ) {
				setSupportData( dict );
			}
		}

		yield return null;
	}

	/// <summary>
	/// Request and response callbacks chain through SupportNetwork, which calls setSupportData only
	/// on success.
	/// </summary>
	private ServerWebRequest StarterRequestDelegate() {
		return SimSupportStarter.CallDelegate( true, StarterResponseDelegate );
	}

	private CIResponse StarterResponseDelegate( ServerWebRequest request ) {
		return SupportNetwork.ResponseDelegate( request, setSupportData );
	}

	private void setSupportData( Dictionary<string, System.Object> dict ) {
		Dictionary<string, System.Object> supportParam =  dict[ "support" ] as Dictionary<string, System.Object>;
		SIM_SupportData supportData;
		ServerUtility.Parse_SIM_SupportData( supportParam, out supportData );
		m_SupportButtonScript.SetSupportData( supportData );
	}
}
