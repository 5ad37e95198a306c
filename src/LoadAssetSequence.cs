/*
 * Runs the startup asset download as a state machine stepped by Update, with coroutines reporting
 * back through the loaded flags and m_state. The path runs from INIT through the version load, the
 * asset bundle load with a progress bar and the static bundle load to goNext. goNext waits until
 * two seconds after Start, sets up sound, text tables and fonts, and loads the title scene. Any
 * load error goes through setError to an error dialog whose OK returns to the bootstrap scene.
 * Clear and restart buttons, enabled after five seconds of loading, pause the load and then either
 * clear the cache after a confirmation dialog or restart at once.
 */
using UnityEngine;
using System.Collections;

public class LoadAssetSequence : MonoBehaviour
{
		/// <summary>
		/// WAIT does nothing; the machine parks there after starting a coroutine that leaves the
		/// scene.
		/// </summary>
		protected enum State
        {
                WAIT = 0,
                INIT,
                VERSION_LOAD,
                LOAD_INIT,
                LOAD,
                STATIC_LOAD,
                PRE_NEXT,
                NEXT,
                CACHE_CLEAR,
                RESTART,
                ERROR_INIT,
                ERROR,
        };
		
		/// <summary>
		/// The answer from the confirmation dialog; it is NONE until OnOK or OnCancel is called.
		/// </summary>
		enum DialogResult
		{
			NONE = 0,
			OK,
			CANCEL,
		};
		
		/// <summary>
		/// A request made by a button during loading; loadAssets reads it when its load finishes.
		/// </summary>
		enum LoadState
		{
			NORMAL = 0,
			CACHECLEAR,
			RESTART,
		}
		
		protected State m_state = State.INIT;
		protected bool	m_assetBundleLoaded;
		protected bool	m_versionLoaded;
		protected bool	m_staticResourceBundleLoaded;
		
		public	UIProgressBar	m_pBar;
		public	UIProgressBar	m_pBarEffect;
		public	SpriteText		m_totalText;
		public	SpriteText		m_finishText;
		public	UIButton		m_ClearButton;
		public	UIButton		m_RestartButton;
		public	GenericWindow	m_GenericWindow;

		/// <summary>
		/// Realtime at Start, which goNext measures its two-second minimum from.
		/// </summary>
		private	float			m_StartTime;
		/// <summary>
		/// Realtime of the latest LOAD_INIT, or -1 once the buttons have been enabled for this
		/// load.
		/// </summary>
		private	float			m_LoadStartTime;
		private LoadState		m_loadState;
		private DialogResult	m_DialogResult;
		/// <summary>
		/// Load generation: Restart increments it, so a loadAssets coroutine started earlier sees a
		/// different value and ends without effect.
		/// </summary>
		private int				m_loadId;
		
		/// <summary>
		/// Bundles loaded before the others when dynamic bundles are in use, and released again in
		/// goNext after sound and fonts are set up.
		/// </summary>
		protected readonly string[] staticAssetsName = { "SE", "Font" };
		
		/// <summary>
		/// Unloads every bundle, then loads the version XML; if the version is already loaded,
		/// nothing is done. On error the flag stays false, so VERSION_LOAD cannot advance, and
		/// setError moves the machine to the error states instead.
		/// </summary>
		protected IEnumerator loadVersion( bool is_ext )
        {
                if( !m_versionLoaded )
                {
                        // 一旦アンロード
                        ResourceManager.UnloadAssetBundleAll( true );
                        Debug.Log( "AB : version text load start" );
                        yield return StartCoroutine( ResourceManager.LoadVersionXML( is_ext ) );
                        string error = ResourceManager.GetLastErrorMessage();
                        if( error != null )
                        {
                                setError( error );
                                Debug.Log( "AB : version text load error" );
                        }
                        else
                        {
                                m_versionLoaded = true;
                        }
                }
        }

		//
        // アセットバンドルをロードする
        //
        protected IEnumerator loadAssets( bool resume = false )
        {
				// Taken before the wait, so the check after it can tell whether Restart ran in the
				// meantime.
				int loadId = m_loadId;
				if( !m_assetBundleLoaded )
				{
						Debug.Log( "AB : assets load start" );
						
						if( !resume )
						{
								yield return StartCoroutine( ResourceManager.LoadAssets() );
						}
						else
						{
								yield return StartCoroutine( ResourceManager.ResumeLoad() );
						}
						
						// A load replaced by a restart ends without touching the state.
						if( loadId != m_loadId )
						{
								yield break;
						}
						
                        string error = ResourceManager.GetLastErrorMessage();
                        if( error != null )
                        {
                                setError( error );
                                Debug.Log( "AB : loadAssets error" );
                        }
						else
						{
								// NORMAL completes the load. A clear request made during loading
								// instead asks for confirmation in the CACHE_CLEAR state, and a
								// restart request does so in RESTART, both with the same dialog
								// text.
								switch( m_loadState )
								{
									case LoadState.NORMAL:
										m_assetBundleLoaded = true;
										break;
									case LoadState.CACHECLEAR:
                                        m_state = State.CACHE_CLEAR;
                                        OpenDialog(MLTable.GetString( 627 ));
										break;
									case LoadState.RESTART:
                                        m_state = State.RESTART;
                                        OpenDialog(MLTable.GetString( 627 ));
										break;
								}
						}
				}
				yield break;
        }

        /// <summary>
        /// 動的アセットバンドルのうち、スタートアップ時にロードしておく必要のあるものをロードする
        /// </summary>
        protected IEnumerator loadStaticResourceAssets()
        {
                // With dynamic bundles, the fixed names in staticAssetsName are loaded first, then
                // the bundles that ResourceManager lists as static; otherwise every bundle in the
                // asset bundle table is loaded one by one. The first error ends the coroutine, so
                // the flag is set only after every load has succeeded, and PRE_NEXT keeps waiting
                // while setError switches to the error states.
                bool isError = false;
                if( ResourceManager.IsUseDynamicBundle() ) {
                        // 静的
                        foreach( string name in staticAssetsName ) {
                                yield return StartCoroutine( ResourceManager.LoadAssetBundle( name ) );
                                string error = ResourceManager.GetLastErrorMessage();
                                if( !string.IsNullOrEmpty( error ) ) {
                                        setError( error );
                                        isError = true;
                                        yield break;
                                }
                        }
                        
                        // 常駐
                        foreach( string name in ResourceManager.GetStaticBundles() ) {
                                yield return StartCoroutine( ResourceManager.LoadAssetBundleOne( name ) );
                                string error = ResourceManager.GetLastErrorMessage();
                                if( !string.IsNullOrEmpty( error ) ) {
                                        setError( error );
                                        isError = true;
                                        yield break;
                                }
                        }
                }
                else {
                        foreach( ResourceManager.BundleData bd in ResourceManager.GetAssetBundlesData().Values ) {
                                yield return StartCoroutine( ResourceManager.LoadAssetBundleOne( bd ) );
                                string error = ResourceManager.GetLastErrorMessage();
                                if( !string.IsNullOrEmpty( error ) ) {
                                        setError( error );
                                        isError = true;
                                        yield break;
                                }
                        }
                }
                
                if( !isError ) {
                        m_staticResourceBundleLoaded = true;
                }
        }

		private IEnumerator goNext()
		{
				
				// 2秒経つまで待ってから
				while( Time.realtimeSinceStartup - m_StartTime <= 2.0f ) {
						// Measured in realtime from Start, so the load screen stays up for at
						// least two seconds even when loading is fast; each pass waits one frame.
						yield return null;
				}
			
				// フェードプレゼンツ
				FadeManager.BlackOut();
				yield return new WaitForSeconds( 0.2f );
			
				// Header作成
				ServerComWork.CreateHeader();

				BGMManager.Setup();
				SEManager.Setup();
				SEManager.LoadStaticResources();
				//テーブル初期化
				MLTable.LoadTable( MLTable.GetLanguage() );
				//フォント初期化
				MLFont.Load( MLTable.GetLanguage() );

				// The SE and Font bundles loaded by loadStaticResourceAssets are released here,
				// after the sound and font setup above has run.
				if( ResourceManager.IsUseDynamicBundle() ) {
						foreach( string name in staticAssetsName ) {
								ResourceManager.UnloadAssetBundleImm( name, false );
						}
				}

				Resources.UnloadUnusedAssets();
				// 遷移するよ～
				SceneManager.LoadLevel( "title" );
		}
		
		private IEnumerator returnTop()
		{
				// フェードプレゼンツ
				FadeManager.BlackOut();
				yield return new WaitForSeconds( 0.2f );
				
				// 遷移するよ～
				SceneManager.LoadLevel( "bootstrap" );
		}

		/// <summary>
		/// The dialog is always fatal with a single OK button; a null message falls back to a fixed
		/// connection-error text.
		/// </summary>
		private void setErrorDialog( string message )
        {
            ErrorDialog.Context context;
            context.fatal = true;
            if( message != null )
            {
                    context.text = message;
            }
            else
            {
                    context.text = "A connection error occurred";
            }
            context.buttonType = GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK;
            ErrorDialog.SetDialog( context ); 
        }

        protected void setError( string message )
        {
                setErrorDialog( message );
                // Update moves ERROR_INIT to ERROR on the next frame, then waits for the dialog's
                // OK.
                m_state = State.ERROR_INIT;
        }
		
		/// <summary>
		/// Both buttons are optional; a missing one is skipped.
		/// </summary>
		private void ButtonsEnable( bool enable)
		{
				if( m_ClearButton != null)
				{
						m_ClearButton.controlIsEnabled = enable;
				}
				
				if( m_RestartButton != null)
				{
						m_RestartButton.controlIsEnabled = enable;
				}
		}

		/// <summary>
		/// m_staticResourceBundleLoaded is not reset here; STATIC_LOAD clears it before its
		/// coroutine starts.
		/// </summary>
		protected void Init()
		{
				m_assetBundleLoaded = false;
                m_versionLoaded = false;
                m_state = State.INIT;
		}
		

		protected virtual void Start()
		{
				ButtonsEnable( false );
				m_StartTime = Time.realtimeSinceStartup;
                Init();
				if( m_totalText != null )
                {
                        // おまじない
                        // 表示をデバッグしやすい用にしておく
                        m_totalText.Text = "48";
                }
		}
		
		protected void Update()
		{
                switch( m_state )
                {
				case State.WAIT:
					break;
						
				case State.INIT:
                    // Started by name, with false as the single argument for is_ext.
                    StartCoroutine( "loadVersion", false );
                    m_state = State.VERSION_LOAD;
					ButtonsEnable( false );
					break;

                case State.VERSION_LOAD:
                    if( m_versionLoaded )
                    {
                            m_state = State.LOAD_INIT;
                    }
					break;

                case State.LOAD_INIT:
                    // Each entry into this state restarts the five-second button delay and resets
                    // the request to NORMAL.
                    StartCoroutine( loadAssets( false ) );
                    m_assetBundleLoaded = false;
                    m_state = State.LOAD;
					m_loadState = LoadState.NORMAL;
					m_LoadStartTime = Time.realtimeSinceStartup;
                    break;
						
				case State.LOAD:
						// m_finishText, m_pBar and m_pBarEffect are used only under the
						// m_totalText check, so they must be assigned whenever it is. The bar
						// value is finished / total plus the current bundle's progress scaled to
						// one bundle's share: total 4, finished 1 and progress 0.5 give 0.25 +
						// 0.125 = 0.375.
						if ( m_totalText != null )
                        {
                                int total = ResourceManager.GetTotalNum();
                                int finish = ResourceManager.GetFinishNum();
								float progress = ResourceManager.GetProgress();
                                m_totalText.Text = total.ToString();
                                m_finishText.Text = finish.ToString();
								
								float _progresssPerBundle = 1f / total;
                                m_pBar.Value = (float)finish / (float)total + _progresssPerBundle * progress;
                                m_pBarEffect.Value = m_pBar.Value;
                        }
						
						// ロード完了
						if( m_assetBundleLoaded )
						{
                                // おまじない
                                // バー見た目も
                                if( m_totalText != null )
                                {
                                        m_finishText.Text = m_totalText.Text;
                                        m_pBar.Value = 1.0f;
                                        m_pBarEffect.Value = m_pBar.Value;
                                }
								Resources.UnloadUnusedAssets();
								m_state = State.STATIC_LOAD;
								ButtonsEnable( false );
						}
						
						//しばらくたたないとボタン効かなくする
						if( ( m_LoadStartTime > 0.0f) &&
							( Time.realtimeSinceStartup - m_LoadStartTime > 5.0f )
						  )
						{
								m_LoadStartTime = -1.0f;
								ButtonsEnable( true );
						}
						break;


                case State.STATIC_LOAD:
                    // Cleared before the coroutine starts, so PRE_NEXT waits for the result of
                    // this run.
                    m_staticResourceBundleLoaded = false;
                    ResourceManager.RemoveStreamedSceneBundle();
                    StartCoroutine( loadStaticResourceAssets() );
                    m_state = State.PRE_NEXT;
                    break;

                case State.PRE_NEXT:
                    if( m_staticResourceBundleLoaded )
                    {
                            m_state = State.NEXT;
                    }
                    break;

                case State.NEXT:
                    StartCoroutine( "goNext" );
                    // WAIT afterwards keeps goNext from being started again on every frame.
                    m_state = State.WAIT;
                    break;
					
				case State.CACHE_CLEAR:
					// Polls the confirmation dialog: OK clears the cache and restarts the load,
					// Cancel resumes the paused load, and NONE keeps waiting.
					switch( m_DialogResult )
					{
						case DialogResult.OK:
							ResourceManager.CacheClear();
                            Restart();
							break;
						case DialogResult.CANCEL:
							ResumeLoad();
							break;
						case DialogResult.NONE:
						default:
							break;							
					}
					break;
					
				case State.RESTART:
					// Same as CACHE_CLEAR, but OK restarts without clearing the cache.
					switch( m_DialogResult )
					{
						case DialogResult.OK:
                            Restart();
							break;
						case DialogResult.CANCEL:
							ResumeLoad();
							break;
						case DialogResult.NONE:
						default:
							break;							
					}
					break;
					
				case State.ERROR_INIT:
						m_state = State.ERROR;
						ButtonsEnable( false );
						break;
                case State.ERROR:
                    // Stays here until the error dialog ends with OK, then returns to the
                    // bootstrap scene.
                    if( ErrorDialog.GetLastStatus() == ErrorDialog.EndStatus.OK )
                    {
                            StartCoroutine( "returnTop" );
                            m_state = State.WAIT;
                    }
                    break;
                }
		}
		
		private void Restart()
		{
				// Drops all bundles and bumps the load generation so the old loadAssets coroutine
				// ignores its result; LOAD_INIT then starts a fresh load on the next Update.
				ResourceManager.UnloadAssetBundleAll( true );
				m_loadId++;
				m_state = State.LOAD_INIT;
		}
			
		private void PauseLoad()
		{
				ButtonsEnable( false );
				ResourceManager.PauseLoad();
		}

		private void ResumeLoad()
		{
				// Goes back to LOAD with a NORMAL request and runs loadAssets in resume mode,
				// which continues the paused load through ResourceManager.ResumeLoad.
				m_assetBundleLoaded = false;
				m_state = State.LOAD;
				m_loadState = LoadState.NORMAL;
				ButtonsEnable( true );
				StartCoroutine( loadAssets( true ) );
				
		}
		
		public void ClearButton_cb()
		{
				// A press is ignored while a request is pending. It only records the request and
				// pauses loading; the confirmation dialog opens when the running loadAssets
				// coroutine finishes.
				if( m_loadState != LoadState.NORMAL)
				{
						return;
				}
				
				m_loadState = LoadState.CACHECLEAR;
				PauseLoad();
		}
		
		public void RestartButton_cb()
		{
				// Restarts at once without a dialog; the NORMAL check ignores the press while a
				// cache clear is pending.
				if( m_loadState != LoadState.NORMAL)
				{
						return;
				}
				
				PauseLoad();
				
				Restart();
				
		}
		
		public void OpenDialog(string str)
		{
				// The result is reset so the CACHE_CLEAR and RESTART states wait for a fresh
				// answer.
				m_DialogResult = DialogResult.NONE;
				m_GenericWindow.gameObject.SetActive( true );
				m_GenericWindow.SetText(str);
				m_GenericWindow.Open();
		}
		
		public void OnOK()
		{
				// Dialog callback; Update picks up the result on its next frame.
				m_GenericWindow.Close();
				m_DialogResult = DialogResult.OK;
		}
		
		public void OnCancel()
		{
				m_GenericWindow.Close();
				m_DialogResult = DialogResult.CANCEL;
		}
}
