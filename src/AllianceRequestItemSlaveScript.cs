/*
 * Fills one row with number, name, level, member count and an "(lx,ly)" location, and keeps the
 * record so a tap can pass it back.
 */
using UnityEngine;
using Shop;

[AddComponentMenu("")]
public class AllianceRequestItemSlaveScript : MonoBehaviour
{
	protected Callback                    m_CallbackJump;
	protected SIM_AllianceManageSlave.Slave m_SimData;

	public SpriteText m_TextNo;
	public SystemText_ActiveScript m_TextAllianceName;
	public SpriteText m_TextLevel;
	public SpriteText m_TextNumMember;
	public SpriteText m_TextLocation;
	
	public delegate void Callback(SIM_AllianceManageSlave.Slave data);
	
	public void Init( SIM_AllianceManageSlave.Slave data, Callback callbackJump )
	{
		m_CallbackJump = callbackJump;
		m_SimData = data;
		m_TextNo.Text = data.idx.ToString();
		m_TextAllianceName.Text = data.name;
		m_TextLevel.Text = data.level.ToString();
		m_TextNumMember.Text = data.member_num.ToString();
		m_TextLocation.Text = string.Format("({0},{1})", data.lx, data.ly );
	}
	
	private void TapJump()
	{
		// Passes the record stored by Init; a null callback, or a tap before Init, does nothing.
		if ( m_CallbackJump != null ) m_CallbackJump( m_SimData );
	}
}
