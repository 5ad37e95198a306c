/*
 * Opens a support window for the data given to SetSupportData and keeps at most one window open.
 * TapButton does nothing until data is set or while a window is open. Otherwise it runs the open
 * callback, instantiates the window prefab under the scene root and passes it CloseWindow.
 * CloseWindow clears the open reference and forwards the listUpdate flag to the caller's close
 * callback.
 */
using System;
using UnityEngine;

public class SupportButtonScript : MonoBehaviour {
	public GameObject m_SupportButton;

	private SIM_SupportData			m_SupportData		= null;
	private GameObject				m_SupportWindow		= null;
	private Action<bool>			m_CloseWindowAction	= null;

	public void SetSupportData( SIM_SupportData supportData ) {
		m_SupportData = supportData;
	}

	private void TapButton() {
		TapButton( null, null, null );
	}

	public void TapButton( Action openWindowAction, Action<bool> closeWindowAction, Action<int> tapNameDelegate ) {
		if( m_SupportWindow != null ||
			m_SupportData == null ) {
			return;
		}

		m_CloseWindowAction = closeWindowAction;
		if( openWindowAction != null ) {
			openWindowAction();
		}

		UnityEngine.Object resource = ResourceManager.Load( "SIM/Support/SupportWindowPrefab" );
		m_SupportWindow = Instantiate( resource ) as GameObject;
		SceneManager.AppendSceneRoot( m_SupportWindow );

		SupportWindowScript supportWindowScript = m_SupportWindow.GetComponent< SupportWindowScript >();
		supportWindowScript.OpenWindow( m_SupportData, CloseWindow, tapNameDelegate );
	}

	private void CloseWindow( bool listUpdate ) {
		m_SupportWindow = null;
		if( m_CloseWindowAction != null ) {
			m_CloseWindowAction( listUpdate );
		}
	}
}
