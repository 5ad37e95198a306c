/*
 * Holds an item count, a maximum and the list of SIM_Item entries.
 */
using System.Collections.Generic;

//アイテムデータシム
public class SIM_Inventory
{	
	public int item_num;
	public int item_max;
	public List<SIM_Item> items;
}
