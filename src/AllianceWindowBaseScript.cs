/*
 * Base for confirmation windows that panel coroutines poll. A tap on OK, Cancel or Close records
 * an inner status once. Close is also registered as the back delegate with QuitManager. Update
 * publishes that status through Status only after 0.25 seconds, and Awake centres the
 * GenericWindow's text area.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AllianceWindowBaseScript : MonoBehaviour
{
    public enum STATUS
    {
        NONE,
        OK,
        CANCEL,
        CLOSE,
        /// <summary>
        /// INIT and WAIT are aliases of NONE, so a comparison against NONE covers them too.
        /// </summary>
        INIT = NONE,
        WAIT = NONE,
    }

    protected float m_Timer;

    protected STATUS m_InnerStatus;
    protected STATUS m_Status;
    public STATUS Status { get { return m_Status; } }
    void Awake()
    {
        m_InnerStatus = STATUS.NONE;
        m_Status = STATUS.NONE;
        // The push and register here pair with the unregister and pop in OnDestroy, in reverse
        // order.
        QuitManager.PushBackDelegate();
        QuitManager.RegisterBackDelegate(TapClose);

        GenericWindow window = GetComponentInChildren<GenericWindow>();
        if (window != null)
        {
            Centering(window);
        }
    }
    void OnDestroy()
    {
        QuitManager.UnregisterBackDelegate(TapClose);
        QuitManager.PopBackDelegate();
    }

    void Centering(GenericWindow window)
    {
        // Example: window 400 wide and text area 300 gives x offset 50; window 200 high and text
        // 100 gives y offset -50.
        window.m_SystemFontSpriteOffset.x = (window.m_WindowSize.x - window.m_SystemFontSprite.m_TextAreaSize.x) / 2.0f;
        window.m_SystemFontSpriteOffset.y = (-window.m_WindowSize.y + window.m_SystemFontSprite.m_TextAreaSize.y) / 2.0f;
    }
    void TapOK()
    {
        // Only the first tap counts; later taps, including the back delegate, are ignored.
        if (m_InnerStatus != STATUS.NONE) return;
        m_InnerStatus = STATUS.OK;
        m_Timer = 0f;
    }
    void TapCancel()
    {
        if (m_InnerStatus != STATUS.NONE) return;
        m_InnerStatus = STATUS.CANCEL;
        m_Timer = 0f;
    }
    void TapClose()
    {
        if (m_InnerStatus != STATUS.NONE) return;
        m_InnerStatus = STATUS.CLOSE;
        m_Timer = 0f;
    }
    void Update()
    {
        if (m_InnerStatus == STATUS.NONE) return;
        m_Timer += Time.deltaTime;
        // At 60 frames per second, about 15 frames pass before Status changes.
        if (m_Timer < 0.25f) return;
        m_Status = m_InnerStatus;
    }
}
