/*
 * Holds an array of Commander entries with id, rarity, card direction, t_id and a post name that
 * defaults to "none".
 */
using UnityEngine;

public class CommanderDataBase {
	public class Commander {
		public int id;
		public int rarity;
		public int card_direction;
		public int t_id;
		public string post_name = "none";
	}

	public Commander[] commanders;
}
