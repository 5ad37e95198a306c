/*
 * Shows recommended alliances after the player accepts a confirm prompt. SetData stores the array
 * and starts the flow. If the player chooses OK, the recommendation window opens and the flow
 * waits until it reports DONE. When the flow ends by any path, this component destroys its own
 * game object.
 */
using UnityEngine;
using System.Collections;

using ServerDataDefine;

[AddComponentMenu("")]
public class RecommendAllianceAppImp : RecommendAllianceApp
{
	protected SIM_RecommendAlliance[] m_RecommendAlliances;

	static string PrefabPath = "SIM/City/Prefabs/";

	public override void SetData(SIM_RecommendAlliance[] recommend_alliance)
	{
		m_RecommendAlliances = recommend_alliance;

		StartCoroutine(MainFlowMng());
	}

	IEnumerator MainFlowMng()
	{
		yield return StartCoroutine(MainFlow());
		// Reached after cancel, a failed load or a finished window alike, so the object never
		// outlives its flow.
		Destroy(this.gameObject);
	}

	IEnumerator MainFlow()
	{
		string message = MLTable.GetString( MLTable.ID.TOPPAGE_52 );
		var window = CallConfirmWindow(message);

		while( window.Status == PoleGenericWindowScript.STATUS.NONE )
		{
			yield return null;
		}
		
		// The status is copied before the window is destroyed, since the script goes with it.
		PoleGenericWindowScript.STATUS ret = window.Status;
		
		Destroy( window.gameObject );
		
		if (ret != PoleGenericWindowScript.STATUS.OK ) {
			yield break;
		}

		var gameObj = Instantiate( ResourceManager.Load( PrefabPath+"RecommendAllianceWindow") ) as GameObject;
		if( null==gameObj )
		{
			yield break;
		}

		SceneManager.AppendSceneRoot( gameObj );

		var script = gameObj.GetComponent<RecommendAllianceWindow>();

		// The window receives the same array that was passed to SetData.
		script.SetData( m_RecommendAlliances );

		while (script.Status == RecommendAllianceWindow.STATUS.NONE) {
			yield return null;
		}

		Destroy( script.gameObject );
	}

	public PoleGenericWindowScript CallConfirmWindow(string message)
	{
		GameObject gameObj;
		gameObj = Instantiate( ResourceManager.Load( PrefabPath+"ConfirmWindow") ) as GameObject;
		if( null==gameObj )
		{
			return null;
		}
		
		SceneManager.AppendSceneRoot( gameObj );
		
		GenericWindow generic = gameObj.GetComponentInChildren(typeof(GenericWindow)) as GenericWindow;
		if( null==generic )
		{
			return null;
		}
		
		generic.m_Text = message;
		
		// Null is returned instead when the prefab fails to instantiate or has no GenericWindow;
		// the message is set before the window script is returned.
		return gameObj.GetComponent<PoleGenericWindowScript>();
	}
}
