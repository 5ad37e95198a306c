/*
 * Groups monster, commander and unit arrays, all null until assigned.
 */
using UnityEngine;

public class SIM_CommanderSetClear
{
	public SIM_Monster[] monsters;
	public SIM_Commander[] commanders;
	public SIM_MonsterUnit[] units;
}
