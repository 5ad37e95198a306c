/*
 * A selectable address plate whose sprite pattern is 1 when selected and 0 otherwise; SetSelect
 * and ChangePlate redraw only when the state changes and always return the plate's address.
 */
using UnityEngine;

public class MailDrumButtonScript : MonoBehaviour {
	public PackedSprite m_AddressPlate;
	private string		m_Address = string.Empty;
	private bool		m_Selected = false;

	public bool Selected
	{
		get
		{
			return m_Selected;
		}
	}

	public void Initialize( string address, bool selected )
	{
		m_Address	= address;
		m_Selected	= selected;
		setActive();
	}

	public string ChangePlate()
	{
		return SetSelect(!m_Selected);
	}

	public string SetSelect( bool select )
	{
		if ( select )
		{
			if ( m_Selected == false )
			{
				m_Selected = true;
				setActive();
			}
		}
		else
		{
			if ( m_Selected == true )
			{
				m_Selected = false;
				setActive();
			}
		}
		return m_Address;
	}

	private void setActive()
	{
		// 画像変更
		int pattern	= m_Selected ? 1 : 0;
		SpriteUtility.SetPattern( m_AddressPlate, pattern );
	}
}
