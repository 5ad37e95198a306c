/*
 * Window that records a view or move tap in SelectStatus, which stays NONE until a tap; the caller
 * polls it alongside Status.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AllianceMemberTerritorySelectWindowScript : PoleGenericWindowScript
{
    public enum SELECT_STATUS
    {
        NONE,
        VIEW,
        MOVE
    }

    protected SELECT_STATUS m_SelectStatus = SELECT_STATUS.NONE;
    public SELECT_STATUS SelectStatus { get { return m_SelectStatus; } set { m_SelectStatus = value; } }

    private void TapView()
    {
        m_SelectStatus = SELECT_STATUS.VIEW;
    }

    private void TapMove()
    {
        m_SelectStatus = SELECT_STATUS.MOVE;
    }

	public override void Awake()
	{
		// Assigned before base.Awake() so the text is already set when the base Awake runs.
		m_InitialText = MLTable.GetString( 373 );
		base.Awake();
	}

}
