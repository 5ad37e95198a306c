/*
 * Holds a recover time, resource data and an array of boost entries.
 */
using UnityEngine;

public class SIM_WorkersHouse
{
	public long recover_tm;
	public SIM_ResourceData resource;
 	public WorkersHouseBoost[] workers_house_boost;
}
