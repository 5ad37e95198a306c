/*
 * List row for a ruin under capture. Set stores the ruin and the coordinate callback, fills the
 * shared parts through BaseSet and then fills the location label. TapCoord hands the stored ruin
 * back to that callback.
 */
using UnityEngine;

public class RuinUnderCaptureListItemScript : RuinListItemScript
{
	///////////////////////////////////////////////////////////////
	// local
	///////////////////////////////////////////////////////////////
	private Callback	m_TapCoordCallback;

	///////////////////////////////////////////////////////////////
	// ui
	///////////////////////////////////////////////////////////////
	public SystemText_ActiveScript	m_SystemTextCoord;

	///////////////////////////////////////////////////////////////
	// implement
	///////////////////////////////////////////////////////////////
	public override void Set( SIM_RuinsList.Ruin ruin, Callback coord_dlgt )
	{
		// A null ruin leaves the row untouched.
		if ( null == ruin ) {
			return;
		}
		// m_Ruin must be set before BaseSet, which reads it for the icon and all three texts.
		m_Ruin = ruin;
		m_TapCoordCallback = coord_dlgt;

		// common
		BaseSet();

		// coord
		if ( m_Ruin.field_name == string.Empty ) {
			// With no field name, the label is built from string 1435 and the field_lx and
			// field_ly coordinates.
			m_SystemTextCoord.Text = AppGlobal.GetLandName( 1435, m_Ruin.field_lx, m_Ruin.field_ly );
		} else {
			m_SystemTextCoord.Text = m_Ruin.field_name;
		}
	}

	private void TapCoord()
	{
		if ( null != m_TapCoordCallback ) {
			m_TapCoordCallback( m_Ruin );
		}
	}
}
