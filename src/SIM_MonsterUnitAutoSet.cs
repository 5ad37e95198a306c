/*
 * Groups monster, commander, unit and town arrays, all null until assigned.
 */
using UnityEngine;

public class SIM_MonsterUnitAutoSet
{
	public SIM_Monster[] monsters;
	public SIM_Commander[] commanders;
	public SIM_MonsterUnit[] units;
	public SIM_MonsterTown[] towns;
}
