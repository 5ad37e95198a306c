/*
 * Holds an array of per-unit id, deck, sortie, commander and warning ints, plus one message
 * string.
 */
using UnityEngine;

public class SIM_MonsterViewMini
{
	public class Unit
	{
		public int field_id;
		public int deck_idx;
		public int sortie_code;
		public int commander_id;
		public int stamina_warning;
	}

	public Unit[] units;
	public string stamina_warn_msg;
}
