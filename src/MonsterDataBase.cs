/*
 * Holds monster records plus race and growth name tables as public arrays; every name field
 * defaults to "none" and no class here carries logic.
 */
using UnityEngine;

public class MonsterDataBase {
	public class Monster {
		// 0:Common, 1:Rare, 2:Epic, 3:Legend, 4:Rainbow
		public enum Rarity {
			RARE = 1,
			SRARE = 2,
			LEGEND = 3,
		}

		public int id;
		public string name = "none";
		/// <summary>
		/// Stored as a plain int, not as the Rarity enum, so compare it against RARE, SRARE or
		/// LEGEND through a cast.
		/// </summary>
		public int rarity;
		public int variation;
		public int race;
		public int size;
		public int growth;
		public int cost;
		public int range;
		public int card_direction;
		public int card_move_type;
		public int card_attack_type;
		public int is_auction;
		public int t_id;
		public int edi_t_id;
		public int orb_type;
	}
	
	// size 0:小 1:大
	public static class Size {
		public const int NONE = 0;
	}

	public class Race {
		public int id;
		public string name = "none";
	}
	
	public class Growth {
		public int id;
		public string name = "none";
	}
	
	public Monster[] monsters;
	public Race[] races;
	public Growth[] growths;
}
