/*
 * Holds a monster array and a SIM_ResourceData value.
 */
using UnityEngine;

public class SIM_MonsterStatusReset
{
	public SIM_Monster[] monsters;
	public SIM_ResourceData resource;
}
