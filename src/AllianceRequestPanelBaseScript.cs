/*
 * Shared base for the alliance request panels: it holds the owning app script and a loading mode
 * that subclasses switch.
 */
using UnityEngine;
using AllianceNS;

[AddComponentMenu("")]
public class AllianceRequestPanelBaseScript : MonoBehaviour
{
	public AllianceRequestAppScript				m_AppScript;

	public enum EXEC_MODE : byte
	{
		EM_INIT = 0,
		EM_NORMAL,
		EM_ERROR,
		EM_MAX,
	};

	protected EXEC_MODE							m_Mode = EXEC_MODE.EM_NORMAL;
	public  EXEC_MODE							Mode
	{
		get{ return m_Mode; }
		set{ m_Mode = value; }
	}
}
