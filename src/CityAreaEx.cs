/*
 * Holds static open flags for up to 35 city areas and answers whether an area, cell, rectangle or
 * whole floor is open. Cells map to area numbers through AppGlobal.GetCityAreaId, and floors 2 to
 * 4 map to area ranges through the table from AppGlobal.GetCityAreaUseNo. Setting IsValid to false
 * makes every open test pass and GetNo return -1.
 */
using UnityEngine;

public class CityAreaEx 
{
	public const int AREA_MAX = 35;

	static byte[] m_AreaOpen = new byte[AREA_MAX];
	static bool m_IsValid = true;
	public static bool IsValid{
		get{ return m_IsValid; }
		set{ m_IsValid = value; }
	}

	public static void SetOpen(int area_no)
	{
		m_AreaOpen[area_no] = 1;
	}
	/// <summary>
	/// open needs at least AREA_MAX entries; nonzero means open.
	/// </summary>
	public static void SetOpen(byte[] open)
	{
		for(int i = 0 ; i < AREA_MAX ; i++){
			m_AreaOpen[i] = open[i];
		}
	}

	public static int GetNo(int grid_x, int grid_z)
	{
		if(IsValid == false){ return -1; }
		return AppGlobal.GetCityAreaId(grid_x, grid_z);
	}


	public static int GetFloorNo(int area_no)
	{
		int st=0, en=0;
		// Floor 1 gets range 0..0, so area 0 maps to floor 1; -1 fits no range and returns -1.
		for(int i = 1 ; i <= 4 ; i++){
			GetStartEndIndex (i, out st, out en);
			if( st <= area_no && area_no <= en ){
				return i;
			}
		}
		return -1;
	}

	public static int GetFloorNo(int grid_x, int grid_z)
	{
		return GetFloorNo (GetNo (grid_x, grid_z));
	}

	public static bool IsOpen(int area_no)
	{
		if(IsValid == false){ return true; }
		if( area_no < 0 || AREA_MAX <= area_no ){ return false; }
		return ( m_AreaOpen[area_no] != 0 ) ? true : false;
	}

	public static bool IsOpen(int grid_x, int grid_z)
	{
		if(IsValid == false){ return true; }
		int area_no = GetNo(grid_x, grid_z);
		if(area_no == -1){ return false; }
		return IsOpen(area_no);
	}

	public static bool IsOpen( int sx, int ex, int sz, int ez )
	{
		if(IsValid == false){ return true; }
		if(sx < 0 || CityArea.GRID_SIZE_X <= ex
		|| sz < 0 || CityArea.GRID_SIZE_Z <= ez ){
			return false;
		}
		for(int z = sz ; z <= ez ; z++ ){
			for(int x = sx ; x <= ex ; x++ ){
				if( IsOpen(x, z) == false ){
					return false;
				}
			}
		}
		return true;
	}

	public static bool IsFloorAllOpen(int floor)
	{
		if(IsValid == false){ return true; }
		int start = 0;
		int end = 0;
		GetStartEndIndex(floor, out start, out end);
		for(int i = start ; i <= end ; i++){
			if( IsOpen(i) == false ){
				return false;
			}
		}
		return true;
	}

	public static int GetOpenedLastFloor()
	{
		if(IsValid){
			// Same search LoadGroundAndSetting uses for the castle scene; 1 when IsValid is false.
			for (int i = 4; i >= 2; i--) {
				if (CityAreaEx.IsFloorAllOpen (i)) {
					return i;
				}
			}
		}
		return 1;
	}

	public static void GetStartEndIndex(int floor, out int start, out int end)
	{
		if( floor < 2 || 4 < floor ){
			start = 0;
			end = 0;
			return;
		}

		byte[] tbl = AppGlobal.GetCityAreaUseNo();
		// Floor n covers areas after tbl[n-2] up to tbl[n-1]: tbl[0] = 4 and tbl[1] = 12 give
		// floor 2 areas 5..12.
		start = tbl[floor-2]+1;
		end = tbl[floor-1];
	}

	public static int[] m_NearIndex;
	public static int[] m_FarIndex;
}
