/*
 * Runs the startup server check as a per-frame state machine. START sends a request carrying the
 * language and build version and moves to CONNECT. The callback check_dlgt parses the reply and
 * picks MAINTENANCE, ERROR or NEXT. NEXT stores bundle URLs and link flags in globals, then loads
 * the "LoadAsset" scene. The retry button puts the machine back in START.
 */
using UnityEngine;

public class StartupCheckSequence : MonoBehaviour {
    /// <summary>
    /// WAIT, CONNECT and MAINTENANCE do nothing in Update, so only the callback or the retry button
    /// moves the machine on from them.
    /// </summary>
    protected enum State
    {
        WAIT = 0,

        START,
        CONNECT,
        MAINTENANCE,
        ERROR,
        NEXT
    };

    protected State m_state;
    protected SeqStartupCheck.Response m_resp;
    public WebViewObject m_webView;
    public GameObject m_retry_button;

    private SidePanelScript m_SidePanelScript;

    protected CIResponse check_dlgt(ServerWebRequest req)
    {
        // This stops the indicator started when the request was sent.
        IndicatorView.Stop();

        m_resp = new SeqStartupCheck.Response();
        SeqStartupCheck.Parse(req.stReturn, m_resp);
        bool bError = ServerWebAccessMain.IsErrorErrorCode(m_resp.res_code);

        // Code -4 is tested before the general error check, so maintenance wins even if it also
        // counts as an error.
        if (m_resp.res_code == -4)
        {
            if (m_webView != null)
            {
                int language = (int)ServerComWork.UserPrefs.GetLanguage();
                // The language enum's integer value indexes maintenance_url, so the array order
                // has to follow the enum.
                m_webView.LoadURL(m_resp.data.maintenance_url[language]);
                m_webView.Show();
            }

            if (m_retry_button != null)
            {
                m_retry_button.SetActive(true);
            }

            m_state = State.MAINTENANCE;
        }
        else if (bError)
        {
            m_state = State.ERROR;
        }
        else if (m_resp.data.is_starting <= 0)
        {
            // An is_starting of 0 or below shows the redirect page and uses the same ERROR path as
            // a failed request.
            if (m_webView != null)
            {
                // 余白情報を初期化
                m_webView.m_bottomMargin = 0;
                m_webView.SetRect();

                m_webView.LoadURL(m_resp.data.redirect_url);
                m_webView.Show();
            }
            m_state = State.ERROR;
        }
        else
        {
            ServerComWork.stBundleURL      = m_resp.data.url;
            ServerComWork.stBundleURLFull  = m_resp.data.url_full;
            // Any nonzero value enables these links.
            AppGlobal.IsLinkSancon         = (m_resp.data.sancon_flg != 0);
            AppGlobal.IsLinkValon          = (m_resp.data.valon_flg  != 0);
            // kc1_flg 1 and 2 set separate flags, and any other value leaves both false.
            AppGlobal.IsLinkKC1            = (m_resp.data.kc1_flg    == 1);
            AppGlobal.IsSucceedKC1         = (m_resp.data.kc1_flg    == 2);
            m_state = State.NEXT;
        }

        return m_resp;
    }

    // Use this for initialization
    void Start () {
        m_state = State.START;

        AppGlobal.webBrowserBackScene = Application.loadedLevelName;

        m_SidePanelScript = FindObjectOfType(typeof(SidePanelScript)) as SidePanelScript;
        if( m_SidePanelScript )
        {
            m_SidePanelScript.SetColor( Color.black );
        }
    }
	
	// Update is called once per frame
	protected void Update () {
        switch (m_state)
        {
            case State.WAIT:
                break;
            case State.START:
                ServerWebAccessMain.Wakeup();
                string ver = BundleInfo.GetBuildVersion();
                // check_dlgt is passed as the callback, so the reply is handled there and not in
                // Update.
                ServerWebRequest webReq = SeqStartupCheck.callDelegate( true, check_dlgt, null, (int)ServerComWork.UserPrefs.GetLanguage(), ver );
                ServerWebAccessMain.Request( webReq );
                IndicatorView.Start();
                m_state = State.CONNECT;
                break;

            case State.CONNECT:
                break;
            
            case State.ERROR:
                // ERROR waits until the error dialog reports OK, then parks in WAIT and brings the
                // web view back.
                if (ErrorDialog.GetLastStatus() == ErrorDialog.EndStatus.OK)
                {
                    m_state = State.WAIT;
                    if(m_webView != null)
                    {
                        m_webView.Show();
                    }
                }
                break;
            
            case State.NEXT:
                if (m_SidePanelScript)
                {
                    m_SidePanelScript.SetColor( Color.white );
                }

                SceneManager.LoadLevel("LoadAsset");

                // Switching to WAIT right away requests the scene load only once.
                m_state = State.WAIT;
                break;
            case State.MAINTENANCE:
                break;
        }
        // This runs in every state, so the web view is hidden whenever the error dialog reports
        // DISPLAY.
        if (ErrorDialog.GetLastStatus() == ErrorDialog.EndStatus.DISPLAY)
        {
            if(m_webView != null && m_webView.IsShow())
            {
                m_webView.Hide();
            }
        }
    }
    /// <summary>
    /// Returning to START makes the next Update resend the whole check, after the button and any
    /// visible page are hidden.
    /// </summary>
    public void PushRetryButton()
    {
        m_state = State.START;
        if (m_retry_button != null)
        {
            m_retry_button.SetActive(false);
        }
        if (m_webView != null && m_webView.IsShow())
        {
            m_webView.Hide();
        }
    }
}
