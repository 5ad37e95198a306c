/*
 * Holds an array of Officer entries with id, rarity, t_id and a post name that defaults to "none".
 */
using UnityEngine;

public class OfficerDataBase {
	public class Officer {
		public int id;
		public int rarity;
		public int t_id;
		public string post_name = "none";
	}
	
	public Officer[] officers;
}
