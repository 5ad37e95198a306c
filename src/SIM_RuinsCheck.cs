/*
 * Holds a ruins level, a prize string, resource data and an int hint.
 */
using UnityEngine;

public class SIM_RuinsCheck
{
	public int ruins_lev;
	public string prize_str;
	public SIM_ResourceData resource;
	public int ruins_hint;
}
