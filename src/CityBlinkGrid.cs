/*
 * Shows a green or red grid marker by enabling one of two objects and disabling the other, and
 * attaches the marker to a parent at a given scale.
 */
using UnityEngine;

public class CityBlinkGrid : MonoBehaviour 
{
	/// <summary>
	/// Index 0 is green and 1 red; both must be assigned before Awake sets the status.
	/// </summary>
	public GameObject[] m_BlinkGrid = new GameObject[ (byte)BLINK_GRID.BG_MAX ];

	public enum BLINK_GRID_STATUS : byte
	{
		BGS_GREEN = (byte)BLINK_GRID.BG_GREEN,
		BGS_RED = (byte)BLINK_GRID.BG_RED,
	};
	BLINK_GRID_STATUS m_Status;
	public BLINK_GRID_STATUS Status
	{
		get{ return m_Status; }
		set{
			m_Status = value;
			// The status value is the slot index; the other slot is whichever of 0 and 1 it is
			// not.
			int on_no = (byte)m_Status;
			int off_no = (on_no == 0) ? 1 : 0;
			m_BlinkGrid[off_no].SetActive(false);
			m_BlinkGrid[on_no].SetActive(true);
		}
	}

	private enum BLINK_GRID : byte
	{
		BG_GREEN = 0,
		BG_RED,
		BG_MAX,
	};
	
	// Use this for initialization
	void Awake () 
	{
		Status = BLINK_GRID_STATUS.BGS_GREEN;
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void Create(GameObject parent, int grid_size)
	{
		// Scales uniformly by grid_size, then sits at the parent's local origin.
		transform.localScale = Vector3.one * grid_size;
		transform.parent = parent.transform;
		transform.localPosition = Vector3.zero;
	}
}
