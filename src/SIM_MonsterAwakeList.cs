/*
 * Holds a base monster, request and enable monster arrays, awake exp values and two strings.
 */
using UnityEngine;

public class SIM_MonsterAwakeList
{
	public SIM_Monster base_monster;
	public SIM_Monster[] add_request_monsters;
	public SIM_Monster[] add_enable_monsters;
	public string telop;
	public int add_awake_exp;
	public string confirm_message;
	public int awake_exp_max;
}
