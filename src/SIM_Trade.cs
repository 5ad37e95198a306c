/*
 * Holds resource data and an int trade rate.
 */
using UnityEngine;

public class SIM_Trade
{
	public SIM_ResourceData resource;
	public int trade_rate;
}
