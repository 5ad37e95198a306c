using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Shop Collection Application
/// </summary>
public class ShopCollectionApplicationScript : MonoBehaviour {

    /// <summary>
    /// UIManager
    /// </summary>
    public UIManager m_UIManager;

    /// <summary>
    /// Outer UI
    /// </summary>
    protected GameObject m_OuterUI;

    /// <summary>
    /// NetAccess
    /// </summary>
    public ShopNetAccessScript m_NetAccess;

    /// <summary>
    /// CardApp
    /// </summary>
    public ShopCollectionCardAppScript m_CardApp;

    /// <summary>
    /// Collection Request
    /// </summary>
    protected Shop.CNetPackCollectionRequest m_NetCollectionRequest = new Shop.CNetPackCollectionRequest();

    /// <summary>
    /// CO(WaitPrefetch)
    /// </summary>
    /// <returns>CO Result</returns>
    IEnumerator WaitPrefetch()
    {
        while (CommonPrefetch.Mode == CommonPrefetch.EXEC_MODE.BUSY)
        {
            yield return null;
        }

        // The prefetched result replaces this screen's request object, so the error check below
        // reads the prefetched request.
        this.m_NetCollectionRequest = CShopCollectionPrefetch.s_Result;

        //Reset
        CommonPrefetch.Reset();
    }

    /// <summary>
    /// CO(Start)
    /// </summary>
    /// <returns>CO Result</returns>
    IEnumerator CoStart()
    {
        // Set a black curtain by forceible.
        FadeManager.SetBlack();

        // When a prefetch has started, its result is awaited; in INIT state the request is sent
        // here instead.
        if (CommonPrefetch.Mode != CommonPrefetch.EXEC_MODE.IDLE)
        {
            yield return StartCoroutine(WaitPrefetch());
        }
        else
        {
            if (m_NetAccess)
            {
                yield return StartCoroutine(m_NetAccess.Access(m_NetCollectionRequest));
            }
        }

        // If an error occurred, the process returns to the previous screen
        if (m_NetCollectionRequest.IsError())
        {
            // On an error the screen fades back to the Shop scene without ever fading in.
            this.TapShop(); //Tap the Shop-Button
            yield break;
        }

        //Input locked
        if (m_UIManager)
        {
            m_UIManager.LockInput();
        }

        //Set a card app
        m_CardApp.Init(m_NetCollectionRequest.ResponseData.data);

        FadeManager.BlackIn(0.2f);

        //Wait until a fade finished.
        yield return new WaitForSeconds(0.2f);

        //Input locked released
        if (m_UIManager)
        {
            m_UIManager.UnlockInput();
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
        if (m_OuterUI != null)
        {
            return;
        }

        // Menu deployment
        UICommon _uiCommon = GetComponent<UICommon>();
        if (_uiCommon)
        {
            // SendMessage calls PushOtherButton by name, so renaming that method breaks this call
            // with no compile error.
            _uiCommon.SendMessage("PushOtherButton");
        }

        // The cast gives null, as it does in the shop screen, so m_OuterUI stays null.
        m_OuterUI = FindObjectOfType(typeof(GenericWindow)) as GameObject;
        if (m_OuterUI == null)
        {
            return;
        }
    }

    /// <summary>
    /// Subroutine of transition with fade.
    /// </summary>
    /// <param name="next_scene">Transition scene name.</param>
    private IEnumerator WaitFadeOut(string next_scene)
    {
        CNetworkPrefetch.instance.Prefetch(next_scene);

        //Input locked
        if (m_UIManager)
        {
            m_UIManager.LockInput();
        }

        FadeManager.BlackOut(0.2f);

        //Wait until a fade finished.
        yield return new WaitForSeconds(0.2f);

        SceneTransitionScript.LoadLevel(next_scene);
    }

    /// <summary>
    /// Transition to the Shop
    /// </summary>
    private void TapShop()
    {
        StartCoroutine(WaitFadeOut("Shop"));
    }
}
