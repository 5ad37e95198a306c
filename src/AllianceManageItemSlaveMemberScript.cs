/*
 * Shows one subordinate alliance row, with its index, name, level, member count, (lx,ly) location
 * and nation flag, all copied once in Init. TapJump forwards the stored record to the jump
 * callback when one is set; this row offers no other action.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AllianceManageItemSlaveMemberScript : MonoBehaviour
{
    public delegate void Callback (SIM_AllianceManageSlave.Slave data);

    protected Callback m_CallbackJump;
    protected SIM_AllianceManageSlave.Slave m_SimData;
    public SpriteText m_TextNo;
    public SystemText_Active2Script m_TextAllianceName;
    public SpriteText m_TextLevel;
    public SpriteText m_TextNumMember;
    public SpriteText m_TextLocation;
    public NationalFlag m_NationalFlag;

    public void Init(SIM_AllianceManageSlave.Slave data, Callback callbackJump)
	{
		m_CallbackJump          = callbackJump;
        m_SimData               = data;
        // idx is displayed as stored, with no offset added.
        m_TextNo.Text           = m_SimData.idx.ToString();
        m_TextAllianceName.Text = m_SimData.name;
        m_TextLevel.Text        = m_SimData.level.ToString();
        m_TextNumMember.Text    = m_SimData.member_num.ToString();
        m_TextLocation.Text     = string.Format("({0},{1})", data.lx, data.ly);
        m_NationalFlag.Initialize(data.nation, false);
    }

    void TapJump()
    {
        if (m_CallbackJump != null)
        {
            m_CallbackJump(m_SimData);
        }
    }
}
