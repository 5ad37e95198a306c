/*
 * Keeps a member record for later reads and shows only its name in the row label.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AllianceManageItemMemberScript : MonoBehaviour
{
    [HideInInspector]public SIM_AllianceMemberMenu.Member m_SIMData;
    public SpriteText m_TextName;

    public void Init(SIM_AllianceMemberMenu.Member data)
    {
        m_SIMData       = data;
        m_TextName.Text = data.name;
	}
}
