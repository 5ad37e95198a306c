using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Shop;

/// <summary>
/// Class ShopApplicationScript.
/// </summary>
[AddComponentMenu("")]
public class ShopApplicationScript : MonoBehaviour
{
 /// <summary>
    /// Prefabs Path
    /// </summary>
    private static string PrefabPath = "SIM/Shop/Prefabs/";

    /// <summary>
    /// Array of Camera
    /// </summary>
    public Camera[] m_Cameras;

    /// <summary>
    /// Enabled flags of Camera
    /// </summary>
    protected bool[] m_CemarasEnable;

    /// <summary>
    /// UIManager
    /// </summary>
    public UIManager m_uiManager;

    /// <summary>
    /// The m_ outer UI
    /// </summary>
    protected GameObject m_OuterUI;

    /// <summary>
    /// ShopFrontAppScript
    /// </summary>
    public ShopFrontAppScript m_FrontScript;

    /// <summary>
    /// ShopPackAppScript
    /// </summary>
	public ShopPackAppScript m_PackScript;

    /// <summary>
    /// ShopSpecialAppScript
    /// </summary>
	public ShopSpecialAppScript m_SpecialScript;

    /// <summary>
    /// ShopPurchaseCPAppScript
    /// </summary>
	public ShopPurchaseCPAppScript m_PurchaseCPScript;

    /// <summary>
    /// UIButton: NoahPackButton
    /// </summary>
    public UIButton m_ButtonNoahPack;

    /// <summary>
    /// UIButton: NoahSpecialButton
    /// </summary>
    public UIButton m_ButtonNoahSpecial;

    /// <summary>
    /// ShopNetAccessScript
    /// </summary>
    public ShopNetAccessScript m_NetAccess;

    /// <summary>
    /// Lineup Request
    /// </summary>
    protected CNetPackLineupRequest m_NetLineupRequest = new CNetPackLineupRequest();

    /// <summary>
    /// History Request
    /// </summary>
    protected CNetPackHistoryRequest m_NetHistoryRequest = new CNetPackHistoryRequest();

    /// <summary>
    /// Data accompanying History Request
    /// </summary>
    protected ShopPackData m_PackData = null;

    /// <summary>
    /// Resource Holder
    /// </summary>
    [HideInInspector]
        public ResourceHolder m_Resource = new ResourceHolder();

    /// <summary>
    /// When it starts, initializationprocessing is performed.
    /// </summary>
    /// <returns>CO result.</returns>
    IEnumerator CoStart()
    {
        // Set a black curtain by forceible.
        FadeManager.SetBlack();

        // Noah buttons
        // Hide if you had not received confidently the distribution of NOAH switches.
        if (LormeniaNoahHandler.GetInstance().ShowOfferButtonFlag() == false)
        {
            // Scaling to zero hides both buttons while leaving their objects active, so the rest
            // of the scene still finds them.
            m_ButtonNoahPack.transform.localScale = Vector3.zero;
            m_ButtonNoahSpecial.transform.localScale = Vector3.zero;
        }

        // The flag is read through a ref argument, so it stays false unless the call sets it.
        bool costup_jump = false;
        AppGlobal.GetShopCostUpJump(ref costup_jump);
        if (costup_jump)
        {

            //Set the special
            if (m_SpecialScript)
            {
                // The special panel must reach EM_NORMAL before the front is told to open on it;
                // otherwise the front would show an unfinished panel.
                m_SpecialScript.InitialStart();
                while (m_SpecialScript.Mode != ShopSpecialAppScript.EXEC_MODE.EM_NORMAL)
                {
                    yield return null;
                }
            }

            //Set the initial state of the front
            while (m_FrontScript.Started == false)
            {
                yield return null;
            }

            m_FrontScript.SetInitSpecial();
        }
        else
        {
            //Set the pack
            if (m_PackScript)
            {
                // The pack panel must reach EM_NORMAL first, for the same reason as the special
                // panel.
                m_PackScript.InitialStart();
                while (m_PackScript.Mode != ShopPackAppScript.EXEC_MODE.EM_NORMAL)
                {
                    yield return null;
                }
            }

            //Set the initial state of the front
            while (m_FrontScript.Started == false)
            {
                yield return null;
            }
            m_FrontScript.SetInitPack();
        }

        //Input locked
        if (m_uiManager)
        {
            // Input stays locked while the screen fades in from black, so no tap lands on a
            // half-shown screen.
            m_uiManager.LockInput();
        }

        // The fade lasts 0.2 seconds and the wait below uses the same 0.2; change both together.
        FadeManager.BlackIn(0.2f);

        //Wait until a fade finished.
        yield return new WaitForSeconds(0.2f);

        //Input locked released
        if (m_uiManager)
        {
            m_uiManager.UnlockInput();
        }

    }

    /// <summary>
    /// It is called on the first frame.
    /// </summary>
    void Start()
    {
        // Play the background music of the shop.
        BGMManager.Play(BGMManager.RequestID.BGM_010);

        StartCoroutine(CoStart());

    }

    /// <summary>
    /// Menu Button
    /// </summary>
    private void TapMenu()
    {
        // A window is already open, so the menu is not opened a second time.
        if (m_OuterUI != null)
        {
            return;
        }

        // Menu deployment
        UICommon _uiCommon = GetComponent<UICommon>();
        if (_uiCommon)
        {
            _uiCommon.PushOtherButton();

            // During the tutorial, once the pack steps are at END, the menu shows the tutorial
            // arrow.
            if (m_PackScript.IsTutorial() && m_PackScript.TutorialStep == ShopPackAppScript.TUTORIAL_STEP.END)
            {
                _uiCommon.SetTutorialArrow(10);
            }
        }

        // FindObjectOfType returns a component, so this cast to GameObject gives null, and
        // m_OuterUI stays null after it.
        m_OuterUI = FindObjectOfType(typeof(GenericWindow)) as GameObject;
        if (m_OuterUI == null)
        {
            return;
        }
    }

    /// <summary>
    /// Generate Windows(Confirm)
    /// </summary>
    /// <param name="message">Text.</param>
    public ShopGenericWindowScript CallConfirmWindow(string message)
    {
        // Delete if there was a generated window.
        if (m_OuterUI != null)
        {
            // Only the reference is cleared here; the old window object is not destroyed, and only
            // CloseWindow destroys one.
            m_OuterUI = null;
        }

        // Confirmation window of generating
        m_OuterUI = Instantiate(ResourceManager.Load(PrefabPath + "ShopConfirmWindow")) as GameObject;
        if (m_OuterUI == null)
        {
            return null;
        }

        // The new window is added to the scene root before its text is set.
        SceneManager.AppendSceneRoot(m_OuterUI);

        // Entering text
        GenericWindow _generic = m_OuterUI.GetComponentInChildren(typeof(GenericWindow)) as GenericWindow;
        // If the prefab has no GenericWindow, null is returned, but the window stays in the scene
        // and stays in m_OuterUI.
        if (_generic == null)
        {
            return null;
        }

        _generic.m_Text = message;

        // return Script
        return m_OuterUI.GetComponent<ShopGenericWindowScript>();
    }

    /// <summary>
    /// Generate Windows(Message)
    /// </summary>
    /// <param name="message">Text.</param>
    public ShopGenericWindowScript CallMessageWindow(string message)
    {
        // Delete if there was a generated window.
        if (m_OuterUI != null)
        {
            m_OuterUI = null;
        }

        // Confirmation window of generating
        m_OuterUI = Instantiate(ResourceManager.Load(PrefabPath + "ShopMessageWindow")) as GameObject;
        if (m_OuterUI == null)
        {
            return null;
        }

        SceneManager.AppendSceneRoot(m_OuterUI);

        // Entering text
        GenericWindow _generic = m_OuterUI.GetComponentInChildren(typeof(GenericWindow)) as GenericWindow;
        if (_generic == null)
        {
            return null;
        }

        _generic.m_Text = message;

        // return Script
        return m_OuterUI.GetComponent<ShopGenericWindowScript>();
    }
	
		/// <summary>
    /// Generate Windows(Confirm)
    /// </summary>
    /// <param name="message">Text.</param>
    public GameObject CallPoleConfirmWindow(string message)
    {
        // Confirmation window of generating
        GameObject _window = Instantiate(ResourceManager.Load(PrefabPath + "ShopPoleConfirmWindow")) as GameObject;
        // The Pole windows are not stored in m_OuterUI, so the caller owns the returned object and
        // must destroy it.
        if (_window == null)
        {
            return null;
        }

        SceneManager.AppendSceneRoot(_window);

        // Entering text
        GenericWindow _generic = _window.GetComponentInChildren(typeof(GenericWindow)) as GenericWindow;
        if (_generic == null)
        {
            return null;
        }

        _generic.m_Text = message;

        // return Script
        return _window;
    }

    /// <summary>
    /// Generate Windows(Message)
    /// </summary>
    /// <param name="message">Text.</param>
    public GameObject CallPoleMessageWindow(string message)
    {
        // Confirmation window of generating
        GameObject _window = Instantiate(ResourceManager.Load(PrefabPath + "ShopPoleMessageWindow")) as GameObject;
        if (_window == null)
        {
            return null;
        }

        SceneManager.AppendSceneRoot(_window);

        // Entering text
        GenericWindow _generic = _window.GetComponentInChildren(typeof(GenericWindow)) as GenericWindow;
        if (_generic == null)
        {
            return null;
        }

        _generic.m_Text = message;

        // return Script
        return _window;
    }

    /// <summary>
    /// Generate Windows(Message)
    /// </summary>
    /// <param name="message">Text.</param>
    public GameObject CallPoleTextAreaWindow(string message)
    {
        // Confirmation window of generating
        GameObject _window = Instantiate(ResourceManager.Load(PrefabPath + "ShopPoleTextAreaWindow")) as GameObject;
        if (_window == null)
        {
            return null;
        }

        SceneManager.AppendSceneRoot(_window);

        // Entering text
        ReportTextAreaSystemScript _textarea = _window.GetComponentInChildren<ReportTextAreaSystemScript>();
        // This call has no null check, so a prefab without ReportTextAreaSystemScript throws here.
        _textarea.AddString(message, FontRenderTexture.EAlign.ALIGN_CENTER_MIDDLE);

        // return Script
        return _window;
    }

    /// <summary>
    /// Generate Windows(Card)
    /// </summary>
    public GameObject CallCardWindow()
    {
        // Confirmation window of generating
        GameObject _window = Instantiate(ResourceManager.Load(PrefabPath + "ShopPackCardWindow")) as GameObject;
        if (_window == null)
        {
            return null;
        }

        SceneManager.AppendSceneRoot(_window);

        // return Script
        return _window;
    }

    /// <summary>
    /// Generate Windows(MultiCard)
    /// </summary>
    public GameObject CallMultiCardWindow()
    {
        GameObject _window = Instantiate(ResourceManager.Load(PrefabPath + "ShopPackMultipleCardWindow")) as GameObject;
        if (_window == null)
        {
            return null;
        }

        SceneManager.AppendSceneRoot(_window);

        // return Script
        return _window;
    }

    /// <summary>
    /// Generate Windows(FoundCPConfirm)
    /// </summary>
    public CPPurchaseWindowScript CallCPPurchaseWindow()
    {
        // Delete if there was a generated window.
        if (m_OuterUI != null)
        {
            m_OuterUI = null;
        }

        // Confirmation window of generating
        m_OuterUI = Instantiate(ResourceManager.Load("SIM/CPPurchase/Prefabs/CPPurchaseWindow")) as GameObject;
        if (m_OuterUI == null)
        {
            return null;
        }

        SceneManager.AppendSceneRoot(m_OuterUI);

        // Set initial data
        CPPurchaseWindowScript _window = m_OuterUI.GetComponent<CPPurchaseWindowScript>();
        if (_window == null)
        {
            return null;
        }
        // The window starts from the current CP in the shared resource holder and is also given
        // that holder.
        _window.SetInitData(this.m_Resource.Resource.cp, this.m_Resource);

        // return Script
        return _window;
    }

    /// <summary>
    /// Generate Windows(FoundCPConfirm)
    /// </summary>
    /// <param name="message">Text.</param>
    public ShopGenericWindowScript CallCPLackingWindow(string message)
    {
        // Delete if there was a generated window.
        if (m_OuterUI != null)
        {
            m_OuterUI = null;
        }

        // Confirmation window of generating
        m_OuterUI = Instantiate(ResourceManager.Load("SIM/CPPurchase/Prefabs/CPLackingWindow")) as GameObject;
        if (m_OuterUI == null)
        {
            return null;
        }

        SceneManager.AppendSceneRoot(m_OuterUI);

        // Entering text
        GenericWindow _generic = m_OuterUI.GetComponentInChildren(typeof(GenericWindow)) as GenericWindow;
        if (_generic == null)
        {
            return null;
        }

        _generic.m_Text = message;

        // return Script
        return m_OuterUI.GetComponent<ShopGenericWindowScript>();
    }

    /// <summary>
    /// Generate Windows(Special Confirm)
    /// </summary>
    /// <param name="message">Text.</param>
    public ShopGenericWindowScript CallSpecialConfirmWindow(string message)
    {
        // Delete if there was a generated window.
        if (m_OuterUI != null)
        {
            m_OuterUI = null;
        }

        // Confirmation window of generating
        m_OuterUI = Instantiate(ResourceManager.Load(PrefabPath + "ShopSpecialConfirmWindow")) as GameObject;
        if (m_OuterUI == null)
        {
            return null;
        }

        SceneManager.AppendSceneRoot(m_OuterUI);

        // Entering text
        GenericWindow _generic = m_OuterUI.GetComponentInChildren(typeof(GenericWindow)) as GenericWindow;
        if (_generic == null)
        {
            return null;
        }

        _generic.m_Text = message;

        // return Script
        return m_OuterUI.GetComponent<ShopGenericWindowScript>();
    }

    /// <summary>
    /// Subroutine of transition with fade.
    /// </summary>
    /// <param name="next_scene">Transition scene name.</param>
    private IEnumerator WaitFadeOut(string next_scene)
    {
        // Prefetch for the next scene starts before the fade, so it runs while the screen goes
        // black.
        CNetworkPrefetch.instance.Prefetch(next_scene);

        //Input locked
        if (m_uiManager)
        {
            // Input stays locked until the scene changes, which stops a second tap from starting
            // another transition.
            m_uiManager.LockInput();
        }

        FadeManager.BlackOut(0.2f);

        //Wait until a fade finished.
        yield return new WaitForSeconds(0.2f);

        SceneTransitionScript.LoadLevel(next_scene);
    }

    /// <summary>
    /// Generate Windows（Lineup）
    /// </summary>
    protected void CreateLineupWindow()
    {
        //error
        if (m_NetLineupRequest.IsError())
        {
            // On a request error no window is made, and m_OuterUI keeps whatever it held before.
            return;
        }

        // Generate windows.
        m_OuterUI = Instantiate(ResourceManager.Load(PrefabPath + "ShopPackLineupWindow")) as GameObject;
        if (m_OuterUI == null)
        {
            return;
        }

        SceneManager.AppendSceneRoot(m_OuterUI);

        ShopPackLineupWindowScript _prof = m_OuterUI.GetComponent<ShopPackLineupWindowScript>();
        if (_prof != null)
        {
            // m_PackData was stored by CallLineupWindow before the request was sent, so this
            // callback pairs it with the response.
            _prof.SetInitData(m_PackData, m_NetLineupRequest.ResponseData);
        }
    }

    /// <summary>
    /// Generate Window(Lineup)
    /// </summary>
    /// <param name="packdata">Pack data.</param>
    public void CallLineupWindow(ShopPackData packdata)
    {
       // Delete if there was a generated window.
        if (m_OuterUI != null)
        {
            m_OuterUI = null;
        }

        // The request is set up with the pack id before sending; packdata must not be null.
        m_NetLineupRequest.Init(packdata.pack.id);
        m_PackData = packdata;
        m_NetAccess.ProcessNetAccess(m_NetLineupRequest, CreateLineupWindow);

    }

    /// <summary>
    /// Generate Windows（History）
    /// </summary>
    protected void CreateHistoryWindow()
    {
        //error
        if (m_NetHistoryRequest.IsError())
        {
            return;
        }

        // Generate windows.
        m_OuterUI = Instantiate(ResourceManager.Load(PrefabPath + "ShopPackHistoryWindow")) as GameObject;
        // Unlike the lineup window, the history window is not added to the scene root here.
        if (m_OuterUI == null)
        {
            return;
        }

        ShopPackHistoryWindowScript _prof = m_OuterUI.GetComponent<ShopPackHistoryWindowScript>();
        if (_prof != null)
        {
            _prof.SetInitData(m_NetHistoryRequest.ResponseData);
        }
    }

    /// <summary>
    /// Generate window(History)
    /// </summary>
    public void CallHistoryWindow()
    {
        // Delete if there was a generated window.
        if (m_OuterUI != null)
        {
            m_OuterUI = null;
        }

        //Sending the request - Generate windows
        m_NetAccess.ProcessNetAccess(m_NetHistoryRequest, CreateHistoryWindow); // Request it to a server.
    }

    /// <summary>
    /// Transition to the collection
    /// </summary>
    public void ToCollection()
    {
        StartCoroutine(WaitFadeOut("ShopCollection"));
    }

    /// <summary>
    /// Transition to the Home
    /// </summary>
	public void ToAction()
	{
		StartCoroutine(WaitFadeOut("DungeonSelect"));
	}

    /// <summary>
    /// Generate Windows(Info)
    /// </summary>
    /// <param name="info">Shop information.</param>
    public PoleGenericWindowScript CallSPInfoWindow(SIM_ShopInformation info)
    {
        // Delete if there was a generated window.
        if (m_OuterUI != null)
        {
            m_OuterUI = null;
        }

        // Confirmation window of generating
        m_OuterUI = Instantiate(ResourceManager.Load("SIM/InfoWindow/Prefabs/InfoWindow")) as GameObject;
        if (m_OuterUI == null)
        {
            return null;
        }

        SceneManager.AppendSceneRoot(m_OuterUI);

        // Entering text
        InfoWindowScript _generic = m_OuterUI.GetComponentInChildren<InfoWindowScript>();
        // The last argument to Init is passed as false; there is no null check, so a prefab
        // without InfoWindowScript throws.
        _generic.Init(info.msg1, info.msg2, info.msg3, false);

        // return Script
        return m_OuterUI.GetComponent<PoleGenericWindowScript>();
    }
	
    /// <summary>
    /// To close the window
    /// </summary>
    private void CloseWindow()
    {
        // After this, m_OuterUI is null, so TapMenu and the Call methods see that no window is
        // open.
        if (m_OuterUI)
        {
            Destroy(m_OuterUI);
            m_OuterUI = null;
        }
    }

    /// <summary>
    /// Exit the game
    /// </summary>
    public void Exit()
    {
        // This loads the bootstrap scene straight away, with no fade and no input lock.
        SceneTransitionScript.LoadLevel("bootstrap");
    }

    public void ToPreviousPanel()
    {
        m_FrontScript.PushPreviousButton();
    }

    /// <summary>
    /// Tap the Noah button
    /// </summary>
	public void TapNoah()
    {
        LormeniaNoahHandler.GetInstance().Offer();
    }

    /// <summary>
    /// Disables camera.
    /// </summary>
    public void DisableCameras()
    {
        // An empty array leaves m_CemarasEnable unset, so RestoreCameras must also stop on an
        // empty array.
        if (m_Cameras.Length <= 0) { return; }

        // The array is sized once; if m_Cameras later grows, the indexing below goes out of range.
        if (m_CemarasEnable == null)
            m_CemarasEnable = new bool[m_Cameras.Length];

        for (int i = 0; i < m_Cameras.Length; ++i)
        {
            // Each camera's current state is saved so RestoreCameras can put it back; calling this
            // twice saves the already-disabled state.
            m_CemarasEnable[i] = m_Cameras[i].enabled;
            m_Cameras[i].enabled = false;
        }
    }

    /// <summary>
    /// Enables Camera.
    /// </summary>
    public void RestoreCameras()
    {
        if (m_Cameras.Length <= 0) { return; }

        for (int i = 0; i < m_Cameras.Length; ++i)
        {
            // This needs an earlier DisableCameras call; otherwise m_CemarasEnable is null and
            // this throws.
            m_Cameras[i].enabled = m_CemarasEnable[i];
        }
    }
}
