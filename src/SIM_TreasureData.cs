using UnityEngine;

public class SIM_TreasureData
{
	public int		id;		// 宝ID
	public string	name;	// 宝の名前
}
