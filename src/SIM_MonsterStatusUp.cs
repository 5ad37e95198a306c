/*
 * Holds only a monster array, which is null until assigned.
 */
using UnityEngine;

public class SIM_MonsterStatusUp
{
	public SIM_Monster[] monsters;
}
