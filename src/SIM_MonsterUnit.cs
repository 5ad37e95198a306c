using UnityEngine;

/// <summary>
/// A unit: one deck on a field, with its monsters, each with a posmask, and one commander.
/// </summary>
public class SIM_MonsterUnit
{
	public class Monster
	{
		public long uniq_id;
		public int posmask;

		public void CopyTo( Monster dst )
		{
			dst.uniq_id = uniq_id;
			dst.posmask = posmask;
		}
	}

	public class Commander
	{
		public long uniq_id;

		public void CopyTo( Commander dst )
		{
			dst.uniq_id = uniq_id;
		}
	}

	public int field_id;
	public int deck_idx;
	public int cost;
	public int sortie_code;
	public Monster[] monsters;
	public Commander commander;

	/// <summary>
	/// Copies this unit onto dst. An existing monsters array of the same length is reused and its elements are shared.
	/// </summary>
	public void CopyTo( SIM_MonsterUnit dst )
	{
		dst.field_id = field_id;
		dst.deck_idx = deck_idx;
		dst.cost = cost;
		dst.sortie_code = sortie_code;
		if( monsters != null )
		{
			if( dst.monsters == null || dst.monsters.Length != monsters.Length )
				dst.monsters = new Monster[ monsters.Length ];
			monsters.CopyTo( dst.monsters, 0 );
		}
		else
			dst.monsters = null;

		// An existing dst.commander is filled in place.
		if( commander != null )
		{
			if( dst.commander == null )
				dst.commander = new Commander();
			commander.CopyTo( dst.commander );
		}
		else
			dst.commander = null;
	}
}
