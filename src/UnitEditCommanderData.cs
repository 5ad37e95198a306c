/*
 * Pairs a commander with the unit list and answers questions about it. Most values are read
 * straight from the commander; the unit is found by matching a unit's commander uniq_id to the
 * commander's u_id.
 */
using System.Collections.Generic;
using UnityEngine;

public class UnitEditCommanderData {

    private SIM_Commander m_Commander;
    private List<SIM_MonsterUnit> m_UnitList;

    public UnitEditCommanderData(SIM_Commander commander, List<SIM_MonsterUnit> unitList) {
        m_Commander = commander;
        m_UnitList = unitList;
    }

    private SIM_MonsterUnit getUnit() {
        // Returns null when no unit holds this commander.
        return m_UnitList.Find(delegate(SIM_MonsterUnit u) { return (u.commander != null && u.commander.uniq_id == m_Commander.uniqData.u_id); });
    }

    public SIM_Commander GetSimCommander() {
        return m_Commander;
    }

    public long GetUniqId() {
        return m_Commander.uniqData.u_id;
    }

    public int[] GetLayouts() {
        return m_Commander.layouts;
    }

    public UnitEditCommonDefine.CommanderState GetState() {
        return (UnitEditCommonDefine.CommanderState)m_Commander.uniqData.state;
    }

    public int GetCardIndex() {
        return m_Commander.c_id;
    }

    public int GetUnitIndex() {
        SIM_MonsterUnit unit = getUnit();
        if (unit != null) {
            return unit.deck_idx;
        }
        else {
            // -1 means the commander belongs to no unit.
            return -1;
        }
    }

    public int GetFieldId() {
        SIM_MonsterUnit unit = getUnit();
        if (unit != null) {
            return unit.field_id;
        }
        // 0 when the commander belongs to no unit.
        return 0;
    }
}
