/*
 * Gathers values for a monster list: tutorial and limit numbers, three sort key and order pairs,
 * two cost values, arrays of monsters, commanders, units, towns and create tasks, two times, and
 * resource data.
 */
using UnityEngine;

public class SIM_MonsterView
{
	public int tutorial_mode;
	public int tutorial_val;
	public int monster_max;
	public int sort_key_1;
	public int sort_order_1;
	public int sort_key_2;
	public int sort_order_2;
	public int sort_key_3;
	public int sort_order_3;
	public int monster_delete_get_crystal;
	public int status_reset_use_cp;
	public SIM_Monster[] monsters;
	public SIM_Commander[] commanders;
	public SIM_MonsterUnit[] units;
	public SIM_MonsterTown[] towns;
	public SIM_CityTaskCreate[] task_create;
	public long reload_time;
	public long server_time;
	public SIM_ResourceData resource;
}
