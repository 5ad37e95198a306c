/*
 * Holds one commander actor for a battle slot. Init copies the slot's position and scale onto this
 * group, instantiates the commander prefab and attaches it to this object; Clear destroys the
 * actor again.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AnimLogGroupCommanderScript : MonoBehaviour {
    public GameObject m_PrefabCommander;
    public GameObject m_Shadow;

    protected SIM_ReportBattleDetail.SIM_BattleCommander m_Data;

    protected AnimLogActorCommanderScript m_ScriptCommander;

    public void Clear()
    {
        if (m_ScriptCommander)
        {
            m_ScriptCommander.Clear();
            // Clear runs on the actor before its GameObject is destroyed, and the reference is
            // nulled so a second Clear does nothing.
            GameObject.Destroy(m_ScriptCommander.gameObject);
            m_ScriptCommander = null;
        }
    }

    public void Init(SIM_ReportBattleDetail.SIM_BattleCommander cmd, GameObject Slot)
    {
        if ((cmd != null) && (Slot == null))
        {
            //何らかのエラーだ
        }

        m_Data = cmd;

        transform.position = Slot.transform.position;
        transform.localScale = Slot.transform.localScale;

        InitCommander(cmd);
    }

    private void InitCommander(SIM_ReportBattleDetail.SIM_BattleCommander cmd)
    {
        GameObject go = Object.Instantiate(m_PrefabCommander) as GameObject;
        m_ScriptCommander = go.GetComponent<AnimLogActorCommanderScript>();
        // If the prefab lacks AnimLogActorCommanderScript, the instance is left unattached and
        // m_ScriptCommander stays null.
        if (m_ScriptCommander)
        {
            m_ScriptCommander.Init(cmd);
            m_ScriptCommander.AttachToSlot(gameObject);
        }
    }

    public GameObject GetCutInInstance()
    {
        return m_ScriptCommander.GetCutInInstance();
    }

    public void ApplyPlaybackRate(float rate)
    {
        AnimLog.Util.ApplayPlaybackRate(gameObject, rate);
    }
}
