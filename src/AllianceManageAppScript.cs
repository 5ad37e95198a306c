/*
 * Runs the alliance management screen. Start plays background music and launches CoStart. CoStart
 * keeps the screen black while the alliance panel restarts, waits for that panel to report normal
 * mode, shows it first through Setup, and then fades in over 0.2 seconds. The other public methods
 * leave the screen: Estrangement sets a global flag before loading home select, Profile stores the
 * user id for the profile scene, and the three jump methods store an id in fieldJumpID before
 * loading the map. The m_is_leader flag is read by the leader/member selector.
 */
using System.Collections;
using UnityEngine;

[AddComponentMenu("")]
public class AllianceManageAppScript : AllianceSubAppBaseScript
{
    public AllianceManagePanelAllianceRootScript m_PanelManageAlliance; // アライアンスパネル
    public AllianceManagePanelTowerScript m_PanelManageTower;           // タワーパネル
    public AllianceManagePanelSlaveRootScript m_PanelManageSlave;       // 傘下アライアンスパネル
    [HideInInspector]public bool m_is_leader;                               // 所属アライアンスのリーダかどうか

    public void Exit()
    {
        TapReturn();
    }

    void Setup()
    {   // 最初にアライアンスパネルを表示
        m_PanelManageAlliance.Tap();
    }

    protected override IEnumerator CoStart()
    {
        FadeManager.SetBlack();

        // The restart and the wait run only when the panel reference is set.
        if (m_PanelManageAlliance)
        {
            m_PanelManageAlliance.Restart();
            // Polls once per frame until the panel's Mode becomes EM_NORMAL, with no timeout.
            while (m_PanelManageAlliance.Mode != AllianceManagePanelBaseScript.EXEC_MODE.EM_NORMAL)
            {
                yield return null;
            }
        }

        Setup();

        // Input is locked for the same 0.2 seconds as the fade-in and is unlocked after the wait.
        if (m_uiManager) m_uiManager.LockInput();
        FadeManager.BlackIn(0.2f);
        yield return new WaitForSeconds(0.2f);
        if (m_uiManager) m_uiManager.UnlockInput();
    }
    public override void Start()
    {
        BGMManager.Play(BGMManager.RequestID.BGM_010);
        StartCoroutine(CoStart());
    }

    public void Estrangement()
    {
        AppGlobal.SetAreaSelectEstrangement(true);
        NextScene("HomeSelect");
    }

    public void Profile(int user_id)
    {
        AppGlobal.SetUserIDForProfile(user_id);
        NextScene("ProfileTop");
    }

    /// <summary>
    /// The part, fortress and tent lists jump to their field on the map, as ToField does by
    /// coordinates.
    /// </summary>
    public void ToPartInternal(int part_id)
    {
        AppGlobal.fieldJumpID = part_id;
        NextScene("Map");
    }

    /// <summary>
    /// Sets the same fieldJumpID global as the part and training jumps, so the map receives only
    /// the id with no hint of its kind.
    /// </summary>
    public void ToFortress(int fortress_id)
    {
        AppGlobal.fieldJumpID = fortress_id;
        NextScene("Map");
    }

    public void ToCalvary(int training_id)
    {
        AppGlobal.fieldJumpID = training_id;
        NextScene("Map");
    }
}
