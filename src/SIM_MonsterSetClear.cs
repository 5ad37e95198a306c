/*
 * Groups monster, unit and town arrays, each null until assigned.
 */
using UnityEngine;

public class SIM_MonsterSetClear
{
	public SIM_Monster[] monsters;
	public SIM_MonsterUnit[] units;
	public SIM_MonsterTown[] towns;
}
