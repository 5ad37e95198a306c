/*
 * Holds monster, town and create-task arrays, two times and resource data.
 */
using UnityEngine;

public class SIM_MonsterCreate
{
	public SIM_Monster[] monsters;
	public SIM_MonsterTown[] towns;
	public SIM_CityTaskCreate[] task_create;
	public long reload_time;
	public long server_time;
	public SIM_ResourceData resource;
}
