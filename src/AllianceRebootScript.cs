/*
 * Re-enters the alliance top screen. coStart takes the alliance data from the shared prefetch when
 * that prefetch is not idle; otherwise it requests the data itself for s_AllianceID. On error it
 * prefetches and loads City. On success it caches the data in s_SIMAlliance and loads AllianceTOP
 * for the player's own alliance or AllianceTOPOthers for another one.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("")]
public class AllianceRebootScript : MonoBehaviour
{
    public ShopNetAccessScript m_NetAccess;
    protected AllianceNS.CNetAllianceRequest m_NetAllianceRequest = new AllianceNS.CNetAllianceRequest();

    IEnumerator WaitPrefetch()
    {
        while (CommonPrefetch.Mode == CommonPrefetch.EXEC_MODE.BUSY)
        {
            yield return null;
        }

        // The prefetched result replaces the field's own request object, and then the shared
        // prefetcher is reset.
        m_NetAllianceRequest = CAllianceRebootPrefetch.s_Result;
        CommonPrefetch.Reset();
    }
    IEnumerator coStart()
    {
        if (CommonPrefetch.Mode != CommonPrefetch.EXEC_MODE.IDLE)
        {
            yield return StartCoroutine(WaitPrefetch());
        }
        else if (m_NetAccess)
        {
            m_NetAllianceRequest.Init(AllianceContextScript.s_AllianceID);
            yield return StartCoroutine(m_NetAccess.Access(m_NetAllianceRequest));
        }
        if (m_NetAllianceRequest.IsError() == true)
        {
            CNetworkPrefetch.instance.Prefetch("City");
            SceneManager.LoadLevel("City");
            yield break;
        }

        AllianceContextScript.s_SIMAlliance = m_NetAllianceRequest.ResponseData.data;
        // Any non-zero is_my_alliance counts as the player's own alliance.
        if (m_NetAllianceRequest.ResponseData.data.is_my_alliance != 0)
        {
            SceneManager.LoadLevel("AllianceTOP");
        }
        else
        {
            SceneManager.LoadLevel("AllianceTOPOthers");
        }
    }
    void Start()
    {
        StartCoroutine(coStart());
    }
}
