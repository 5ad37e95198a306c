/*
 * Holds an auto flag, a status, an hour and a minute, and four long time values, each paired with
 * a _tm twin.
 */
using UnityEngine;

public class SIM_CastleBesieged
{
	public int is_enable_auto;
	public int besieged_status;
	public int hour;
	public int minute;
	public long besieged_start;
	public long besieged_start_tm;
	public long besieged_end;
	public long besieged_end_tm;
	public long cooltime_end;
	public long cooltime_end_tm;
	public long cooltime_end_auto;
	public long cooltime_end_auto_tm;
}
