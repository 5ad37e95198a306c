/*
 * A list row that stores one tent and the callback set by Init, and gives that tent to the
 * callback on Tap.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AllianceManageItemTentScript : MonoBehaviour
{
    public delegate void Callback (SIM_AllianceManageRequestTent.Tent data);

    protected SIM_AllianceManageRequestTent.Tent m_SimData;
    protected Callback m_Callback;

    /// <summary>
    /// Tap passes the stored tent back to the callback.
    /// </summary>
    public void Init(SIM_AllianceManageRequestTent.Tent data, Callback callback)
    {
        m_Callback = callback;
        m_SimData = data;
    }

    void Tap()
    {
        // Tap does nothing if it comes before Init or the callback is null.
        if (m_Callback != null)
        {
            m_Callback(m_SimData);
        }
    }
}
