/*
 * A list row that holds one part and a callback from Init; Tap hands the part to that callback.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AllianceManageItemPartScript : MonoBehaviour
{
    public delegate void Callback (SIM_AllianceManagePart.Part data);

    protected SIM_AllianceManagePart.Part m_SimData;
    protected Callback m_Callback;

    /// <summary>
    /// Tap passes the stored part back to the callback.
    /// </summary>
    public void Init(SIM_AllianceManagePart.Part data, Callback callback)
    {
        m_Callback = callback;
        m_SimData = data;
    }

    void Tap()
    {
        // Tap has no effect if Init has not run or the callback is null.
        if (m_Callback != null)
        {
            m_Callback(m_SimData);
        }
    }
}
