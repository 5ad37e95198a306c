/*
 * Wraps one SIM_Monster together with the unit list it might belong to, and builds its unique id
 * once in the constructor. Unit-related getters search that list on every call through getUnit and
 * fall back to fixed defaults when the monster is in no unit. Other getters read the monster
 * itself or its master record from AppGlobal.
 */
using System;
using System.Collections.Generic;

public class UnitEditMonsterData {
	SIM_Monster	m_Monster;
	List<SIM_MonsterUnit>	m_UnitList;
	UnitEditCommonDefine.UnitEditUniqId	m_UniqID;
	//---------------------------------------------------------------------------
	public UnitEditMonsterData(SIM_Monster monster, List<SIM_MonsterUnit> unitList) {
		m_Monster			= monster;
		m_UnitList			= unitList;
		m_UniqID			= new UnitEditCommonDefine.UnitEditUniqId(monster);
	}
	//---------------------------------------------------------------------------
	SIM_MonsterUnit getUnit() {
		if (m_UnitList != null) {
			// Returns the first unit whose monsters array holds an entry with the monster's u_id;
			// null when the list is null, nothing matches, or the monster has no uniqData.
			return m_UnitList.Find(u=>u.monsters!=null && Array.Find(u.monsters, m=>m_Monster.uniqData!=null && m.uniq_id==m_Monster.uniqData.u_id)!=null);
		}
		return null;
	}
	//---------------------------------------------------------------------------
	public SIM_Monster GetSimMonster() {
		return m_Monster;
	}
	//---------------------------------------------------------------------------
	public UnitEditCommonDefine.UnitEditUniqId GetUniqId() {
		return m_UniqID;
	}
	//---------------------------------------------------------------------------
	/// 図鑑ID取得
	public int GetMonsterId() {
		return m_Monster.m_id;
	}
	//---------------------------------------------------------------------------
	public int GetCost() {
		MonsterDataBase.Monster	monsterData		= AppGlobal.GetMonster(m_Monster.m_id);
		return monsterData.cost;
	}
	//---------------------------------------------------------------------------
	public int GetHP() {
		// Without uniqData this returns 100, just as GetState falls back to Wait.
		return (m_Monster.uniqData != null) ? m_Monster.uniqData.hc : 100;
	}
	//---------------------------------------------------------------------------
	public int GetRarity() {
		MonsterDataBase.Monster	monsterData		= AppGlobal.GetMonster(m_Monster.m_id);
		return monsterData.rarity;
	}
	//---------------------------------------------------------------------------
	public UnitEditCommonDefine.MonsterState GetState() {
		return (m_Monster.uniqData != null) ? (UnitEditCommonDefine.MonsterState)m_Monster.uniqData.state : UnitEditCommonDefine.MonsterState.Wait;
	}
	//---------------------------------------------------------------------------
	// 上位モンスターか
	public bool IsGreaterRace() {
		MonsterDataBase.Monster	monsterData		= AppGlobal.GetMonster(m_Monster.m_id);
		// Race values of 6 and above count as greater.
		return monsterData.race >= 6;
	}
	//---------------------------------------------------------------------------
	// サイズ（整数：0:S, 1:M, 2:L）
	public bool IsSizeL() {
		MonsterDataBase.Monster	monsterData		= AppGlobal.GetMonster(m_Monster.m_id);
		// True for any nonzero size, so both 1 and 2 count.
		return monsterData.size != 0;
	}
	//---------------------------------------------------------------------------
	public bool IsLevelUp() {
		return m_Monster.statusPoint.remain > 0;
	}
	//---------------------------------------------------------------------------
	public float GetAttack() {
		return (m_Monster.attack_m1000 + m_Monster.attack_bonus_m1000) / 1000;
	}
	public float GetDefense() {
		return (m_Monster.defense_m1000 + m_Monster.defense_bonus_m1000) / 1000;
	}
	public float GetIntelligence() {
		return (m_Monster.intelli_m1000 + m_Monster.intelli_bonus_m1000) / 1000;
	}
	public float GetAgility() {
		return (m_Monster.agility_m1000 + m_Monster.agility_bonus_m1000) / 1000;
	}
	public float GetSiege() {
		return (m_Monster.siege_m1000 + m_Monster.siege_bonus_m1000) / 1000;
	}
	//---------------------------------------------------------------------------
	public int GetCardIndex() {
		// Same value as GetMonsterId.
		return m_Monster.m_id;
	}
	public int GetUnitIndex() {
		SIM_MonsterUnit	unit	= getUnit();
		// -1 when the monster is in no unit; the field, sortie and commander getters return 0 in
		// that case.
		return (unit != null) ? unit.deck_idx : -1;
	}
	public int GetFieldId() {
		SIM_MonsterUnit	unit	= getUnit();
		return (unit != null) ? unit.field_id : 0;
	}
	public int GetSortieCode() {
		SIM_MonsterUnit	unit	= getUnit();
		return (unit != null) ? unit.sortie_code : 0;
	}
	public long GetCommanderId() {
		SIM_MonsterUnit	unit	= getUnit();
		return (unit != null) ? unit.commander.uniq_id : 0;
	}
	public bool IsPresent() {
		return (m_Monster.present != null);
	}
}
