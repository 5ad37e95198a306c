/*
 * Fills one support entry row with the requester's name, message and class icon, and handles taps
 * on it. Tapping the plate opens a receive window for this entry. When that window closes, a
 * SupportUpdater sends the update for this user, and on success the row removes itself from the
 * scroll list and the update-check callback runs. Tapping the name passes the requester's id to
 * the caller's callback.
 */
using System;
using UnityEngine;

public class SupportPlateScript : MonoBehaviour {
	public PackedSprite m_ClassSprite;
	public GameObject m_NamePlateGameObject;
	public GameObject m_MessageGameObject;

	private SIM_SupportData.Support	m_Support;
	private UIScrollList			m_ScrollList;
	private Action					m_UpdateCheckDelegate;
	private Action<int>				m_TapNameDelegate;
	private GameObject				m_ReceiveWindow = null;

	public void Initialize( SIM_SupportData.Support support, UIScrollList scrollList, Action updateCheckDelegate, Action<int> tapNameDelegate, SharedSystemFont2Script sharedSystemFontName,
		SharedSystemFont2Script sharedSystemFontMessage, TextWriterScript textWriter ) {
		m_Support = support;
		m_ScrollList = scrollList;
		m_UpdateCheckDelegate = updateCheckDelegate;
		m_TapNameDelegate = tapNameDelegate;

		string name = support.request_user_name;
		// "<BR>" markers become line breaks.
		string message = support.support_message.Replace( "<BR>", "\n" );

		SupportCreateSystemFontObject.Create( "Name", name, FontRenderTexture.EAlign.ALIGN_CENTER_MIDDLE, m_NamePlateGameObject, sharedSystemFontName, textWriter );
		SupportCreateSystemFontObject.Create( "Message", message, FontRenderTexture.EAlign.ALIGN_LEFT_TOP, m_MessageGameObject, sharedSystemFontMessage, textWriter );

		// Job ids start at 1 while sprite patterns start at 0, so job 1 shows pattern 0.
		int pattern = support.request_user_job_id - 1;
		SpriteUtility.SetPattern( m_ClassSprite, pattern );
	}

	private void TapButton() {
		// Only one receive window per plate at a time.
		if( m_ReceiveWindow != null ) {
			return;
		}

		UnityEngine.Object resource = ResourceManager.Load( "SIM/Support/SupportReceiveWindowPrefab" );
		m_ReceiveWindow = Instantiate( resource ) as GameObject;
		SceneManager.AppendSceneRoot( m_ReceiveWindow );
		SupportReceiveWindowScript supportReceiveWindowScript = m_ReceiveWindow.GetComponent< SupportReceiveWindowScript >();
		supportReceiveWindowScript.OpenWindow( m_Support, CloseWindow );
	}

	private void CloseWindow() {
		m_ReceiveWindow = null;

		Action action = () => {
			UIListItemContainer container = GetComponent< UIListItemContainer >();
			m_ScrollList.RemoveItem( container, true );

			if( m_UpdateCheckDelegate != null ) {
				m_UpdateCheckDelegate();
			}
		};
		// The request is sent from the constructor; the removal action runs only on a successful
		// response.
		SupportUpdater supportUpdater = new SupportUpdater( action, m_Support.user_uniq_id );
	}

	private void TapName() {
		if( m_TapNameDelegate != null ) {
			m_TapNameDelegate( m_Support.request_user_id );
		}
	}
}
