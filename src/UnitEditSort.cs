/*
 * Orders monsters for the unit edit list by a caller-supplied sequence of sort keys, each with its
 * own direction, and falls back to fixed tie-breakers. Compare walks the SortInfo array in order
 * and returns the first nonzero result, negated when that entry's order is Lower. If every key
 * ties, it compares master size with larger first, then master id, then unique id. Each static
 * comparer returns a signed difference of one attribute, read either from master data via
 * AppGlobal.GetMonster or from the monster's own fields. Defaults apply when uniqData or edition
 * is null.
 */
using UnityEngine;
using System;

public class UnitEditSort
{
	/// <summary>
	/// Holds the caller's array reference, so later changes to that array affect the next
	/// comparisons.
	/// </summary>
	private UnitEditCommonDefine.SortInfo[] m_SortInfoArray;
	
	public UnitEditSort( UnitEditCommonDefine.SortInfo[] sortInfoArray )
	{
		m_SortInfoArray = sortInfoArray;
	}
	
	/// <summary>
	/// Example: a non-Lower Rarity entry with rarity 3 against 5 gives -2, so A sorts first; with
	/// Lower it becomes 2, so B sorts first. If the rarities tie, the next entry decides. Keys not
	/// listed in the switch are skipped.
	/// </summary>
	public int Compare( SIM_Monster monsterA, SIM_Monster monsterB )
	{
		foreach( UnitEditCommonDefine.SortInfo sortInfo in m_SortInfoArray )
		{
			Comparison<SIM_Monster> comparison = null;
			switch( sortInfo.Key )
			{
			case UnitEditCommonDefine.SortKey.Rarity:
				comparison = CompareRarity;
				break;
			case UnitEditCommonDefine.SortKey.Race:
				comparison = CompareRace;
				break;
			case UnitEditCommonDefine.SortKey.Cost:
				comparison = CompareCost;
				break;
			case UnitEditCommonDefine.SortKey.Level:
				comparison = CompareLevel;
				break;
			case UnitEditCommonDefine.SortKey.Attack:
				comparison = CompareAttack;
				break;
			case UnitEditCommonDefine.SortKey.Defense:
				comparison = CompareDefense;
				break;
			case UnitEditCommonDefine.SortKey.Intelli:
				comparison = CompareIntelli;
				break;
			case UnitEditCommonDefine.SortKey.Agility:
				comparison = CompareAgility;
				break;
			case UnitEditCommonDefine.SortKey.Siege:
				comparison = CompareSiege;
				break;
			case UnitEditCommonDefine.SortKey.Range:
				comparison = CompareRange;
				break;
			case UnitEditCommonDefine.SortKey.HeadCount:
				comparison = CompareHeadCount;
				break;
			case UnitEditCommonDefine.SortKey.Stamina:
				comparison = CompareStamina;
				break;
			case UnitEditCommonDefine.SortKey.Edition:
				comparison = CompareEdition;
				break;
			default:
				break;
			}
			
			if( comparison != null )
			{
				int comp = comparison( monsterA, monsterB );
				if( comp != 0 )
				{
					if( sortInfo.Order == UnitEditCommonDefine.SortOrder.Lower )
					{
						comp *= -1;
					}
					return comp;
				}
			}
		}
		
		// Reached only when every configured key ties or the array is empty.
		int sizeDiff = CompareSize( monsterA, monsterB );
		if( sizeDiff != 0 )
		{
			return sizeDiff;
		}
		
		return CompareBase( monsterA, monsterB );
	}
	
	public static int CompareSize( SIM_Monster monsterA, SIM_Monster monsterB )
	{
		MonsterDataBase.Monster mstMonsterA = AppGlobal.GetMonster( monsterA.m_id );
		MonsterDataBase.Monster mstMonsterB = AppGlobal.GetMonster( monsterB.m_id );
		
		if( mstMonsterA.size != mstMonsterB.size )
		{
			// Subtracts A from B, so a larger size sorts first, unlike the other comparers, which
			// sort ascending.
			return mstMonsterB.size - mstMonsterA.size;
		}
		
		return 0;
	}
	
	public static int CompareBase( SIM_Monster monsterA, SIM_Monster monsterB )
	{
		MonsterDataBase.Monster mstMonsterA = AppGlobal.GetMonster( monsterA.m_id );
		MonsterDataBase.Monster mstMonsterB = AppGlobal.GetMonster( monsterB.m_id );
		
		if( mstMonsterA.id != mstMonsterB.id )
		{
			return ( int )mstMonsterA.id - ( int )mstMonsterB.id;
		}
		
		// A monster without uniqData gets long.MaxValue, so it sorts after one that has uniqData
		// and the same master id. The result is -1 or 1 rather than a difference because the
		// values are longs.
		long uniqMonsterA = monsterA.uniqData != null ? monsterA.uniqData.u_id : long.MaxValue;
		long uniqMonsterB = monsterB.uniqData != null ? monsterB.uniqData.u_id : long.MaxValue;
		if( uniqMonsterA != uniqMonsterB )
		{
			return uniqMonsterA < uniqMonsterB ? -1 : 1;
		}
		
		return 0;
	}
	
	public static int CompareRarity( SIM_Monster monsterA, SIM_Monster monsterB )
	{
		// MonsterIdから検索
		MonsterDataBase.Monster mstMonsterA = AppGlobal.GetMonster( monsterA.m_id );
		MonsterDataBase.Monster mstMonsterB = AppGlobal.GetMonster( monsterB.m_id );
		
		if( mstMonsterA.rarity != mstMonsterB.rarity )
		{
			return mstMonsterA.rarity - mstMonsterB.rarity;
		}
		
		return 0;
	}
	
	public static int CompareRace( SIM_Monster monsterA, SIM_Monster monsterB )
	{
		// MonsterIdから検索
		MonsterDataBase.Monster mstMonsterA = AppGlobal.GetMonster( monsterA.m_id );
		MonsterDataBase.Monster mstMonsterB = AppGlobal.GetMonster( monsterB.m_id );
		
		if( mstMonsterA.race != mstMonsterB.race )
		{
			return mstMonsterA.race - mstMonsterB.race;
		}
		
		return 0;
	}
	
	public static int CompareCost( SIM_Monster monsterA, SIM_Monster monsterB )
	{
		// MonsterIdから検索
		MonsterDataBase.Monster mstMonsterA = AppGlobal.GetMonster( monsterA.m_id );
		MonsterDataBase.Monster mstMonsterB = AppGlobal.GetMonster( monsterB.m_id );
		
		if( mstMonsterA.cost != mstMonsterB.cost )
		{
			return mstMonsterA.cost - mstMonsterB.cost;
		}
		
		return 0;
	}
	
	public static int CompareLevel( SIM_Monster monsterA, SIM_Monster monsterB )
	{
		// A missing uniqData counts as level 1, so such monsters tie with real level-1 ones and
		// fall through to the next key.
		int levelA = monsterA.uniqData != null ? monsterA.uniqData.level : 1;
		int levelB = monsterB.uniqData != null ? monsterB.uniqData.level : 1;
		if( levelA != levelB )
		{
			return levelA - levelB;
		}
		return 0;
	}
	
	public static int CompareAttack( SIM_Monster monsterA, SIM_Monster monsterB )
	{
		if( monsterA.attack_m1000 != monsterB.attack_m1000 )
		{
			return monsterA.attack_m1000 - monsterB.attack_m1000;
		}
		return 0;
	}
	
	public static int CompareDefense( SIM_Monster monsterA, SIM_Monster monsterB )
	{
		if( monsterA.defense_m1000 != monsterB.defense_m1000 )
		{
			return monsterA.defense_m1000 - monsterB.defense_m1000;
		}
		return 0;
	}
	
	public static int CompareIntelli( SIM_Monster monsterA, SIM_Monster monsterB )
	{
		if( monsterA.intelli_m1000 != monsterB.intelli_m1000 )
		{
			return monsterA.intelli_m1000 - monsterB.intelli_m1000;
		}
		return 0;
	}
	
	public static int CompareAgility( SIM_Monster monsterA, SIM_Monster monsterB )
	{
		if( monsterA.agility_m1000 != monsterB.agility_m1000 )
		{
			return monsterA.agility_m1000 - monsterB.agility_m1000;
		}
		return 0;
	}
	
	public static int CompareSiege( SIM_Monster monsterA, SIM_Monster monsterB )
	{
		if( monsterA.siege_m1000 != monsterB.siege_m1000 )
		{
			return monsterA.siege_m1000 - monsterB.siege_m1000;
		}
		return 0;
	}
	
	public static int CompareRange( SIM_Monster monsterA, SIM_Monster monsterB )
	{
		// MonsterIdから検索
		MonsterDataBase.Monster mstMonsterA = AppGlobal.GetMonster( monsterA.m_id );
		MonsterDataBase.Monster mstMonsterB = AppGlobal.GetMonster( monsterB.m_id );
		
		if( mstMonsterA.range != mstMonsterB.range )
		{
			return mstMonsterA.range - mstMonsterB.range;
		}
		return 0;
	}
	
	public static int CompareHeadCount( SIM_Monster monsterA, SIM_Monster monsterB )
	{
		// A missing uniqData counts as a head count of 0.
		int headCountA = monsterA.uniqData != null ? monsterA.uniqData.hc : 0;
		int headCountB = monsterB.uniqData != null ? monsterB.uniqData.hc : 0;
		if( headCountA != headCountB )
		{
			return headCountA - headCountB;
		}
		return 0;
	}
	
	public static int CompareStamina( SIM_Monster monsterA, SIM_Monster monsterB )
	{
		// Stamina is cast to int before comparing, and 100 is used when uniqData is null.
		int staminaA = monsterA.uniqData != null ? ( int )monsterA.uniqData.stamina : 100;
		int staminaB = monsterB.uniqData != null ? ( int )monsterB.uniqData.stamina : 100;
		if( staminaA != staminaB )
		{
			return staminaA - staminaB;
		}
		return 0;
	}
	
	public static int CompareEdition( SIM_Monster monsterA, SIM_Monster monsterB )
	{
		// A null edition counts as type 0.
		int typeA = monsterA.edition != null ? monsterA.edition.type : 0;
		int typeB = monsterB.edition != null ? monsterB.edition.type : 0;
		if( typeA != typeB )
		{
			return typeA - typeB;
		}
		return 0;
	}
}
