/*
 * Asks the player to confirm in a window. On OK it sets the employ mode to commander transfer and
 * starts a fade-out toward "CommanderEmployment". Init starts the flow, and this object destroys
 * itself when the flow ends, whether or not the player confirmed.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("")]
public class DebrisCommanderApp : MonoBehaviour
{
	private static string PrefabPath = "SIM/City/Prefabs/";

	// Use this for initialization
	public void Init( string message )
	{
		StartCoroutine( this.MainFlowMng( message ) );
	}
	
	private IEnumerator MainFlowMng( string message )
	{
		yield return StartCoroutine( MainFlow( message ) );
		// Runs after MainFlow has finished on every path, including the early yield break on a
		// non-OK answer.
		Destroy( gameObject );
	}
	
	private IEnumerator MainFlow( string message )
	{
		PoleGenericWindowScript window = CallConfirmWindow( HTMLUtility.ProcessNewLine( message ) );
		// Checks once per frame until the player picks a button.
		while( window.Status == PoleGenericWindowScript.STATUS.STATUS_NONE )
		{
			yield return null;
		}
		PoleGenericWindowScript.STATUS ret = window.Status;
		
		// The status is copied first because the window is destroyed here.
		Destroy( window.gameObject );
		
		if( ret != PoleGenericWindowScript.STATUS.OK )
		{
			yield break;
		}
		// The mode is set before the fade-out starts.
		AppGlobal.EmployMode = AppGlobal.EMPLOY_MODE.COMMANDER_TRANSFER;
		UICommon uic = FindObjectOfType( typeof( UICommon ) ) as UICommon;
		uic.StartWaitFadeOut( "CommanderEmployment", true );
	}
	
	public PoleGenericWindowScript CallConfirmWindow( string message )
	{
		// Loads the "ConfirmWindow" prefab from PrefabPath and attaches it to the scene root.
		GameObject instance = Instantiate( ResourceManager.Load( PrefabPath + "ConfirmWindow") ) as GameObject;
		if( instance == null )
		{
			return null;
		}
		SceneManager.AppendSceneRoot( instance );
		
		GenericWindow confirmWindow = instance.GetComponentInChildren( typeof( GenericWindow ) ) as GenericWindow;
		if( confirmWindow == null )
		{
			return null;
		}
		confirmWindow.m_Text = message;
		return instance.GetComponent<PoleGenericWindowScript>();
	}
}

/* EOF */
