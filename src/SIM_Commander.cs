/*
 * Holds one commander record: an id, a name, an int array, a nested Character of eleven int
 * counts, an array of Command entries and a nested UniqData. CopyTo overwrites a destination
 * record from this one. Where it can, it reuses the destination's nested objects and arrays, so
 * anything already holding those objects sees the new values.
 */
using UnityEngine;

public class SIM_Commander
{
	public class Character
	{
		public int insect;
		public int beast;
		public int demihuman;
		public int undead;
		public int spirit;
		public int cryptid;
		public int giant;
		public int devil;
		public int dragon;
		public int unknown;
		public int angel;

		/// <summary>
		/// dst must not be null, because its fields are written directly; all eleven counts are
		/// copied.
		/// </summary>
		public void CopyTo( Character dst )
		{
			dst.insect = insect;
			dst.beast = beast;
			dst.demihuman = demihuman;
			dst.undead = undead;
			dst.spirit = spirit;
			dst.cryptid = cryptid;
			dst.giant = giant;
			dst.devil = devil;
			dst.dragon = dragon;
			dst.unknown = unknown;
			dst.angel = angel;
		}
	}

	public class Command
	{
		public int id;
		public int lv;
		public int rate;
		
		public void CopyTo( Command dst )
		{
			dst.id = id;
			dst.lv = lv;
			dst.rate = rate;
		}
	}

	public class UniqData
	{
		public long u_id;
		public int exp;
		public int exp_next;
		public int level;
		public int state;

		public void CopyTo( UniqData dst )
		{
			dst.u_id = u_id;
			dst.exp = exp;
			dst.exp_next = exp_next;
			dst.level = level;
			dst.state = state;
		}
	}
	
	public int c_id;
	public string name = string.Empty;
	public int[] layouts;
	public Character character;
	public Command[] commands;
	public UniqData uniqData;

	/// <summary>
	/// When a nested object or array is null on this side, the matching destination field becomes
	/// null. Otherwise Character and UniqData are created only if missing and then filled through
	/// their own CopyTo.
	/// </summary>
	public void CopyTo( SIM_Commander dst )
	{
		dst.c_id = c_id;
		dst.name = name;
		// An existing dst.layouts array of the same length is reused. The values are copied into it from index 0.
		if( layouts != null )
		{
			if( dst.layouts == null || dst.layouts.Length != layouts.Length )
				dst.layouts = new int[ layouts.Length ];
			layouts.CopyTo( dst.layouts, 0 );
		}
		else
			dst.layouts = null;

		if( character != null )
		{
			if( dst.character == null )
				dst.character = new Character();
			character.CopyTo( dst.character );
		}
		else
			dst.character = null;

		if( commands != null )
		{
			if( dst.commands == null || dst.commands.Length != commands.Length )
				dst.commands = new Command[ commands.Length ];
			// Array.CopyTo copies the Command references, so both records then point at the same
			// Command objects; changing one entry's lv shows through both.
			commands.CopyTo( dst.commands, 0 );
		}
		else
			dst.commands = null;

		if( uniqData != null )
		{
			if( dst.uniqData == null )
				dst.uniqData = new UniqData();
			uniqData.CopyTo( dst.uniqData );
		}
		else
			dst.uniqData = null;
	}
}
