/*
 * Builds a list row's body a few frames after the proxy is enabled and tears it down when the
 * proxy is disabled. Init only stores the type, request and three callbacks, so CreateBody can
 * pass them to the spawned AllianceManageItemAllianceScript. Update counts frames from OnEnable
 * and raises m_bCreate, and LateUpdate then performs the creation or destruction. After either
 * change the UIListItemContainer on the same object rescans its children, and after creation its
 * clipping is applied again.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AllianceManageItemAllianceProxyScript : MonoBehaviour
{
    /// <summary>
    /// -1 means idle; OnEnable sets 1 and Update counts up from there.
    /// </summary>
    protected int m_EnableCt = -1;
    private AllianceManageItemAllianceScript.Callback m_CallbackYes;
    private AllianceManageItemAllianceScript.Callback m_CallbackNo;
    private AllianceManageItemAllianceScript.Callback m_CallbackProf;
    private SIM_AllianceManage.Request m_Request;
    private AllianceManageItemAllianceScript.Type m_Type;

    public GameObject m_PrefabBody;
    private GameObject m_InstanceBody;
    private bool m_bCreate;
    private bool m_bDestroy;

    public void Init(AllianceManageItemAllianceScript.Type type, SIM_AllianceManage.Request request,
                    AllianceManageItemAllianceScript.Callback cb_yes, AllianceManageItemAllianceScript.Callback cb_no, AllianceManageItemAllianceScript.Callback cb_prof)
    {
        m_Type = type;
        m_Request = request;
        m_CallbackYes = cb_yes;
        m_CallbackNo = cb_no;
        m_CallbackProf = cb_prof;
    }

    public void OnEnable()
    {
        m_EnableCt = 1;
    }
    public void OnDisable()
    {
        m_EnableCt = -1;
        // Disabling returns the counter to idle, so a creation not yet flagged is dropped, and it
        // marks the body for destruction.
        m_bDestroy = true;
    }
    void Update()
    {
        if (m_EnableCt <= 0)
        {
            return;
        }
        // Trace: OnEnable sets 1, the first Update makes it 2, and the second makes it 3, which is
        // over 2, so creation is flagged and the counter goes back to -1.
        m_EnableCt++;
        if (m_EnableCt > 2)
        {
            m_EnableCt = -1;
            m_bCreate = true;
        }
    }
    void LateUpdate()
    {
        // Creation is handled before destruction, so if both flags are set in the same frame the
        // body ends up destroyed.
        if (m_bCreate == true)
        {
            m_bCreate = false;
            CreateBody();
        }
        if (m_bDestroy == true)
        {
            m_bDestroy = false;
            DestroyBody();
        }
    }

    public void CreateBody()
    {
        // A second call while a body exists does nothing, so repeated enables never stack bodies.
        if (m_InstanceBody != null)
        {
            return;
        }
        m_InstanceBody = Instantiate(m_PrefabBody) as GameObject;

        m_InstanceBody.SetActive(true);
        // The body is parented under the proxy at its local origin, so the row's position decides
        // where it appears.
        m_InstanceBody.transform.parent = transform;
        m_InstanceBody.transform.localPosition = Vector3.zero;

        AllianceManageItemAllianceScript iscript = m_InstanceBody.GetComponentInChildren<AllianceManageItemAllianceScript>();
        iscript.Init(m_Type, m_Request, m_CallbackYes, m_CallbackNo, m_CallbackProf);

        NinePartsWindow nppsWindow;
        nppsWindow = m_InstanceBody.GetComponentInChildren<NinePartsWindow>();
        nppsWindow.CreateWindow();

        ContainerScanChildren();
        RetryClipping();
    }
    private void ContainerScanChildren()
    {
        if (UIManager.Exists() != true)
        {
            return;
        }
        UIListItemContainer cont = gameObject.GetComponent<UIListItemContainer>();
        if (cont != null)
        {
            cont.ScanChildren();
        }
    }

    /// <summary>
    /// Reassigning the same ClippingRect runs the property setter again; this happens only when the
    /// container is clipped.
    /// </summary>
    private void RetryClipping()
    {
        UIListItemContainer cont = gameObject.GetComponent<UIListItemContainer>();
        if (cont.Clipped == true)
        {
            cont.ClippingRect = cont.ClippingRect;
        }
    }

    public void DestroyBody()
    {
        if (m_InstanceBody == null)
        {
            return;
        }

        // 切り離してから壊す
        m_InstanceBody.transform.parent = null;
        Destroy(m_InstanceBody);
        m_InstanceBody = null;
        // Destroy is deferred to the end of the frame, so only the detach above keeps this rescan
        // from still seeing the body as a child.
        ContainerScanChildren();
    }
}
