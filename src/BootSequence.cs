/*
 * Boot step that resets audio, device and bundle state, then moves on to the startup check scene.
 * Awake hides the debug object, unloads sound effects, builds the server header and saves the
 * device type. Start fades in, stops music, unloads bundles and raises m_startFlag, which Update
 * consumes to run goNext.
 */
using UnityEngine;
using System.Collections;

public class BootSequence : MonoBehaviour
{
		public	SpriteText		m_text;
		public	GameObject		m_debugObj;
		protected bool			m_startFlag = false;
		
		public void DoStart() {
				m_startFlag = true;
		}
		
		private IEnumerator goNext() {

				//ステータスバー表示
				NativeService.ShowStatusBar( true );
				
				// ちょっとおまちください
				yield return new WaitForSeconds( 0.5f );
				
				MultiLanguageTableLoader.ClearFont();
				// 遷移するよ～
				SceneManager.LoadLevel( "StartupCheck" );
		}

		private void Awake()
		{
				if( m_debugObj != null ) {
						m_debugObj.SetActive( false );
				}
				
				SEManager.Unload();
				// Header作成
				ServerComWork.CreateHeader();
				ServerComWork.UserPrefs.SetDeviceType();
				ServerComWork.UserPrefs.Save();
				int deviceType = ServerComWork.UserPrefs.GetDeviceType();
		}

		private void Start()
		{
				FadeManager.BlackIn();
				BGMManager.Stop();
				
				if( ResourceManager.GetInstance() != null ) {
						ResourceManager.UnloadAssetBundleComplete();
				}
			
				m_startFlag = true;
		}

		private void Update()
		{
				if( m_startFlag ) {
						// Clearing the flag before starting keeps the coroutine from being started
						// again on every frame.
						m_startFlag = false;
						StartCoroutine( goNext() );
				}
		}

}
