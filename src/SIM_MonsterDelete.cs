/*
 * Holds a single int, delete_monster, and nothing else.
 */
using UnityEngine;

public class SIM_MonsterDelete
{
	public int delete_monster;
}
