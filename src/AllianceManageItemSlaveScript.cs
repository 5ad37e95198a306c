/*
 * Shows one subordinate alliance row with its index, name, level, member count, (lx,ly) location
 * and nation flag, and offers two actions. TapJump and TapDestroy each hand the stored record to
 * the callback given to Init for that action. Either tap does nothing when its callback is null.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AllianceManageItemSlaveScript : MonoBehaviour
{
    public delegate void Callback (SIM_AllianceManageSlave.Slave data);

    protected Callback m_CallbackJump;
    /// <summary>
    /// Invoked by TapDestroy; the two names differ but refer to the same action.
    /// </summary>
    protected Callback m_CallbackDispose;
    protected SIM_AllianceManageSlave.Slave m_SimData;

    public SpriteText m_TextNo;
    public SystemText_Active2Script m_TextAllianceName;
    public SpriteText m_TextLevel;
    public SpriteText m_TextNumMember;
    public SpriteText m_TextLocation;
    public NationalFlag m_NationalFlag;


    public void Init(SIM_AllianceManageSlave.Slave data, Callback callbackJump, Callback callbackDispose)
	{
		m_CallbackJump          = callbackJump;
        m_CallbackDispose       = callbackDispose;
		m_SimData               = data;
		m_TextNo.Text           = data.idx.ToString();
		m_TextAllianceName.Text = data.name;
		m_TextLevel.Text        = data.level.ToString();
		m_TextNumMember.Text    = data.member_num.ToString();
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

    void TapDestroy()
    {
        if (m_CallbackDispose != null)
        {
            m_CallbackDispose(m_SimData);
        }
    }
}
