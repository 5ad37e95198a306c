/*
 * Holds an item id, a count and an overrun count.
 */
using UnityEngine;

public class SIM_CitysSupplyStation
{
	public int item_id;
	public int num;
	public int overrun_num;	
}
