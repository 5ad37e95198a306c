/*
 * Holds the fields of SIM_MonsterCreate except the resource data.
 */
using UnityEngine;

public class SIM_MonsterCreateCancel
{
	public SIM_Monster[] monsters;
	public SIM_MonsterTown[] towns;
	public SIM_CityTaskCreate[] task_create;
	public long reload_time;
	public long server_time;
}
