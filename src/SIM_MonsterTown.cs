/*
 * Holds a field id and name plus unit and headcount numbers. CopyTo overwrites all five fields of
 * a non-null destination; field_name starts empty, not null.
 */
using UnityEngine;

public class SIM_MonsterTown
{
	public int field_id;
	public string field_name = string.Empty;
	public int unit_num;
	public int headcount_now;
	public int headcount_max;

	public void CopyTo( SIM_MonsterTown dst )
	{
		dst.field_id = field_id;
		dst.field_name = field_name;
		dst.unit_num = unit_num;
		dst.headcount_now = headcount_now;
		dst.headcount_max = headcount_max;
	}
}
