/*
 * A list row that keeps one fortress and a callback given by Init, and passes that fortress to the
 * callback when Tap runs.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AllianceManageItemFortressScript : MonoBehaviour
{
    public delegate void Callback (SIM_AllianceManageFortress.Fortress data);

    protected SIM_AllianceManageFortress.Fortress m_SimData;
    protected Callback m_Callback;

    /// <summary>
    /// Tap passes the stored fortress back to the callback.
    /// </summary>
    public void Init(SIM_AllianceManageFortress.Fortress data, Callback callback)
    {
        m_Callback = callback;
        m_SimData = data;
    }

    void Tap()
    {
        // Tap does nothing if Init has not run or the callback is null.
        if (m_Callback != null)
        {
            m_Callback(m_SimData);
        }
    }
}
