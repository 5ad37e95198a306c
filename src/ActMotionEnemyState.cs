/*
 * Holds enemy and boss motion state entries. Each entry names its state, a motion ID, a priority
 * and the list of states in next_state. The enemy and boss classes share one layout and differ
 * only in their enum types.
 */
using System;
using UnityEngine;

// 状態
[Serializable]
public class ActMotionEnemyState : ActBinaryData {
	public ACT_MOTION_EN_STATE state;
	public ACT_MOTION_EN mot_id;
	public ACT_PRIO_EN prio;
	public ACT_MOTION_EN_STATE[] next_state;

	public ActMotionEnemyState() {	}
	public ActMotionEnemyState(
		ACT_MOTION_EN_STATE _state,
		ACT_MOTION_EN _mot_id,
		ACT_PRIO_EN _prio,
		ACT_MOTION_EN_STATE[] _next_state
	) {
		state = _state;
		mot_id = _mot_id;
		prio = _prio;
		next_state = _next_state;
	}
    public override void TextWrite(TextWriter tw) {
        // state and every next_state entry are written as full Int32 values.
        tw.WriteInt32((int)state);
        // mot_id is narrowed to short and then widened back to Int32, so only its low 16 bits
        // survive. A value of 70000, for example, is stored as 4464.
        tw.WriteInt32((short)mot_id);
        tw.WriteSByte((sbyte)prio);
        tw.WriteInt32(next_state.Length);
        for (int i = 0; i < next_state.Length; i++) { tw.WriteInt32((int)next_state[i]); }
    }
    public override void TextRead(TextReader tr) {
        int am = 0;
        state = (ACT_MOTION_EN_STATE)tr.ReadInt32();
        // The read repeats that narrowing: the Int32 is cast to short before the enum cast, so a
        // stored 4464 comes back as 4464.
        mot_id = (ACT_MOTION_EN)(short)tr.ReadInt32();
        prio = (ACT_PRIO_EN)(sbyte)tr.ReadInt32();
        // The next_state count is a full Int32, so this list is not capped at 255 like the
        // byte-counted arrays.
        am = tr.ReadInt32();
        next_state = new ACT_MOTION_EN_STATE[am];
        for (int i = 0; i < am; i++) { next_state[i] = (ACT_MOTION_EN_STATE)tr.ReadInt32(); }
    }
}
[Serializable]
public class ActMotionEnemyBossState : ActBinaryData {
	public ACT_MOTION_ENB_STATE state;
	public ACT_MOTION_ENB mot_id;
	public ACT_PRIO_EN prio;
	public ACT_MOTION_ENB_STATE[] next_state;

	public ActMotionEnemyBossState() {	}
	public ActMotionEnemyBossState(
		ACT_MOTION_ENB_STATE _state,
		ACT_MOTION_ENB _mot_id,
		ACT_PRIO_EN _prio,
		ACT_MOTION_ENB_STATE[] _next_state
	) {
		state = _state;
		mot_id = _mot_id;
		prio = _prio;
		next_state = _next_state;
	}
    /// <summary>
    /// Uses the same layout as ActMotionEnemyState.TextWrite, with the boss enum types in place of
    /// the enemy ones.
    /// </summary>
    public override void TextWrite(TextWriter tw) {
        tw.WriteInt32((int)state);
        tw.WriteInt32((short)mot_id);
        tw.WriteSByte((sbyte)prio);
        tw.WriteInt32(next_state.Length);
        for (int i = 0; i < next_state.Length; i++) { tw.WriteInt32((int)next_state[i]); }
    }
    public override void TextRead(TextReader tr) {
        int am = 0;
        state = (ACT_MOTION_ENB_STATE)tr.ReadInt32();
        // As in the enemy version, mot_id passes through short, so only its low 16 bits are kept.
        mot_id = (ACT_MOTION_ENB)(short)tr.ReadInt32();
        prio = (ACT_PRIO_EN)(sbyte)tr.ReadInt32();
        am = tr.ReadInt32();
        next_state = new ACT_MOTION_ENB_STATE[am];
        for (int i = 0; i < am; i++) { next_state[i] = (ACT_MOTION_ENB_STATE)tr.ReadInt32(); }
    }
}
