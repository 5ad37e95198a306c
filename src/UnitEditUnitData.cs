/*
 * Wraps one deck of one town over shared sim lists, located by field id and deck index. Each
 * accessor that needs the unit calls updateUnit, which finds the matching SIM_MonsterUnit and
 * rebuilds the posmask-keyed monster cache, so cost and monster queries reflect the current lists.
 * The town name, commander and sortie error are derived on demand from the town, commander and
 * unit lists.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 拠点ユニット編成のユニット１体分のデータクラス
/// </summary>
public class UnitEditUnitData
{
	private int m_FieldId;
	private List<SIM_MonsterUnit> m_UnitList;
	private List<SIM_MonsterTown> m_TownList;
	private List<SIM_Monster> m_MonsterList;
	private List<SIM_Commander> m_CommanderList;

	private int m_DeckIndex = -1;

	/// <summary>
	/// Keyed by position mask and rebuilt on every updateUnit call, so it is only current right
	/// after that call.
	/// </summary>
	private Dictionary<int, UnitEditMonsterData> m_MonsterDataDictionary = new Dictionary<int, UnitEditMonsterData>();

	/// <summary>
	/// シムデータを元に初期化
	/// </summary>
	/// <param name="fieldId">拠点フィールド ID</param>
	/// <param name="deckIndex">デッキインデックス</param>
	/// <param name="unitList">ユニット リスト</param>
	/// <param name="townList">タウン リスト</param>
	/// <param name="monsterList">モンスター リスト</param>
	/// <param name="commanderList">司令官 リスト</param>
	public UnitEditUnitData (int fieldId, int deckIndex, List<SIM_MonsterUnit> unitList, List<SIM_MonsterTown> townList, List<SIM_Monster> monsterList, List<SIM_Commander> commanderList)
	{
		m_FieldId = fieldId;
		m_DeckIndex = deckIndex;
		// The lists are stored by reference, so later changes to them show up in every getter.
		m_UnitList = unitList;
		m_TownList = townList;
		m_MonsterList = monsterList;
		m_CommanderList = commanderList;
	}

	/// <summary>
	/// 拠点フィールド ID を取得
	/// </summary>
	/// <returns>拠点フィールド ID</returns>
	public int GetFieldId()
	{
		return m_FieldId;
	}

	/// <summary>
	/// 拠点フィールド名を取得
	/// </summary>
	/// <returns>拠点フィールド名</returns>
	public string GetFieldName()
	{
		// Returns an empty string when no town matches; the selection window then builds a
		// coordinate name instead.
		SIM_MonsterTown town = m_TownList.Find(t => t.field_id == m_FieldId);
		if (town != null) {
			return town.field_name;
		}
		return string.Empty;
	}

	/// <summary>
	/// デッキインデックスを取得
	/// </summary>
	/// <returns>デッキインデックス</returns>
	public int GetUnitIndex()
	{
		return m_DeckIndex;
	}

	/// <summary>
	/// コスト表示文字列を取得
	/// </summary>
	/// <returns>コストの表示文字列</returns>
	public string GetCostString()
	{
		SIM_MonsterUnit unit = updateUnit();
		int cost = 0;
		// Sums the costs of the cached monsters against the unit's cost, e.g. monsters costing 3
		// and 5 in a unit with cost 10 give "8/10".
		foreach (KeyValuePair<int, UnitEditMonsterData> data in m_MonsterDataDictionary)
		{
			cost += data.Value.GetCost();
		}
		return cost.ToString() + "/" + unit.cost;
	}

	/// <summary>
	/// モンスターデータを取得
	/// </summary>
	/// <param name="posmask">モンスターの位置マスク</param>
	/// <returns>モンスターデータ</returns>
	public UnitEditMonsterData GetMonsterData(int posmask)
	{
		updateUnit();
		if (m_MonsterDataDictionary.ContainsKey(posmask))
		{
			return m_MonsterDataDictionary[posmask];
		}
		return null;
	}

	/// <summary>
	/// 司令官データを取得
	/// </summary>
	/// <returns>司令官データ</returns>
	public UnitEditCommanderData GetCommanderData()
	{
		SIM_MonsterUnit unit = updateUnit();
		// A uniq_id of 0 means no commander, which gives null.
		if (unit.commander.uniq_id != (long)0)
		{
			return new UnitEditCommanderData(getCommander(unit.commander.uniq_id), m_UnitList);
		}
		return null;
	}

	/// <summary>
	/// 出撃エラー チェック
	/// </summary>
	/// <returns></returns>
	public bool IsSortieError(int to_field_id = 0)
	{
		SIM_MonsterUnit unit = updateUnit();

		// When a destination is given, a unit already at that field is an error; otherwise any
		// sortie code other than None is an error.
		if (to_field_id > 0 && unit.field_id == to_field_id)
		{
			return true;
		}

		UnitEditCommonDefine.SortieError errorCode = (UnitEditCommonDefine.SortieError)unit.sortie_code;
		switch (errorCode)
		{
		case UnitEditCommonDefine.SortieError.None:
			break;
		default:
			return true;
		}
		return false;
	}

	/// <summary>
	/// 出撃エラー メッセージ
	/// </summary>
	public string GetSortieError(int to_field_id = 0)
	{
		// Follows the same rules as IsSortieError; None and any code without a listed message give
		// an empty string.
		SIM_MonsterUnit unit = updateUnit();

		if (to_field_id > 0 && unit.field_id == to_field_id)
		{
			return MLTable.GetString((ushort)3476);
		}

		switch ((UnitEditCommonDefine.SortieError)unit.sortie_code)
		{
		case UnitEditCommonDefine.SortieError.Commander0:
			return MLTable.GetString((ushort)3189);
		case UnitEditCommonDefine.SortieError.CostOver:
			return MLTable.GetString((ushort)3191);
		case UnitEditCommonDefine.SortieError.Formation:
			return MLTable.GetString((ushort)3190);
		case UnitEditCommonDefine.SortieError.Monster0:
			return MLTable.GetString((ushort)3192);
		case UnitEditCommonDefine.SortieError.StateBattleSortie:
			return MLTable.GetString((ushort)3177);
		case UnitEditCommonDefine.SortieError.StateBattleReturn:
			return MLTable.GetString((ushort)3178);
		case UnitEditCommonDefine.SortieError.StateReinforcement:
			return MLTable.GetString((ushort)3179);
		case UnitEditCommonDefine.SortieError.MonsterCreate:
			return MLTable.GetString((ushort)3181);
		case UnitEditCommonDefine.SortieError.MonsterHeadCount0:
			return MLTable.GetString((ushort)3369);
		default:
			break;
		}
		return string.Empty;
	}

// ---------------------------------
	
	private SIM_MonsterUnit updateUnit ()
	{
		SIM_MonsterUnit unit = m_UnitList.Find(u => u.field_id == m_FieldId && u.deck_idx == m_DeckIndex);
		// Refills the cache, leaving out monsters with uniq_id 0 or with no matching SIM_Monster;
		// a repeated posmask makes Dictionary.Add throw.
		m_MonsterDataDictionary.Clear();
		foreach (SIM_MonsterUnit.Monster mon in unit.monsters) {
			if (mon.uniq_id != (long)0)
			{
				SIM_Monster simMonster = getMonster(mon.uniq_id);
				if (simMonster == null)
				{
					continue;
				}
				UnitEditMonsterData data = new UnitEditMonsterData(simMonster, m_UnitList);
				m_MonsterDataDictionary.Add(mon.posmask, data);
			}
		}
		return unit;
	}

	private SIM_Monster getMonster (long uniqId)
	{
		// Entries without uniqData are skipped; returns null when none matches.
		return m_MonsterList.Find(m => (m.uniqData != null) && (m.uniqData.u_id == uniqId));
	}

	private SIM_Commander getCommander (long uniqId)
	{
		return m_CommanderList.Find(c => c.uniqData.u_id == uniqId);
	}
}
