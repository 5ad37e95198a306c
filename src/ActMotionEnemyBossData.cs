/*
 * Defines the boss motion record. ActMotionEnemyParts stores five start and end pairs as signed
 * bytes, and ActMotionEnemyBossData bundles attack job IDs, ActMotionLockData entries, motion IDs,
 * parts and speed bytes. Both classes serialize through TextWrite and TextRead, and the boss
 * record hands its lock and part entries to their own methods. Every array is preceded by a
 * one-byte count, and the five arrays follow in a fixed order that the reader must match.
 */
using System;
using UnityEngine;

//--------------------------------
// データ
//--------------------------------
[Serializable]
public class ActMotionEnemyParts : ActBinaryData {
    public sbyte cancel_s;
    public sbyte cancel_e;
	public sbyte attack_s;
    public sbyte attack_e;
	public sbyte armor_s;
    public sbyte armor_e;
	public sbyte muteki_s;
    public sbyte muteki_e;
	public sbyte ang_lock_s;
	public sbyte ang_lock_e;

	public ActMotionEnemyParts() {	}
	public ActMotionEnemyParts(
			sbyte _cancel_s,
			sbyte _cancel_e,
			sbyte _attack_s,
			sbyte _attack_e,
			sbyte _armor_s,
			sbyte _armor_e,
			sbyte _muteki_s,
			sbyte _muteki_e,
			sbyte _ang_lock_s,
			sbyte _ang_lock_e
			) {
		cancel_s = _cancel_s;
		cancel_e = _cancel_e;
		attack_s = _attack_s;
		attack_e = _attack_e;
		armor_s = _armor_s;
		armor_e = _armor_e;
		muteki_s = _muteki_s;
		muteki_e = _muteki_e;
		ang_lock_s = _ang_lock_s;
		ang_lock_e = _ang_lock_e;
	}
    /// <summary>
    /// Writes the ten SBytes in declaration order, and TextRead reads them in the same order, so a
    /// new field must go in at the same position in both methods.
    /// </summary>
    public override void TextWrite(TextWriter tw) {
        tw.WriteSByte(cancel_s);
        tw.WriteSByte(cancel_e);
        tw.WriteSByte(attack_s);
        tw.WriteSByte(attack_e);
        tw.WriteSByte(armor_s);
        tw.WriteSByte(armor_e);
        tw.WriteSByte(muteki_s);
        tw.WriteSByte(muteki_e);
        tw.WriteSByte(ang_lock_s);
        tw.WriteSByte(ang_lock_e);
    }
    public override void TextRead(TextReader tr) {
        cancel_s = tr.ReadSByte();
        cancel_e = tr.ReadSByte();
        attack_s = tr.ReadSByte();
        attack_e = tr.ReadSByte();
        armor_s = tr.ReadSByte();
        armor_e = tr.ReadSByte();
        muteki_s = tr.ReadSByte();
        muteki_e = tr.ReadSByte();
        ang_lock_s = tr.ReadSByte();
        ang_lock_e = tr.ReadSByte();
    }
}

//--------------------------------
// データ
//--------------------------------
[Serializable]
public class ActMotionEnemyBossData : ActBinaryData {
    public ACT_ATTACK_ENB_JOB[] at_job_id;
    public ActMotionLockData[] lock_data;
    public ACT_MOT_ID[] mot_id;
	public ActMotionEnemyParts[] parts;
    public byte[] mot_speed;

	public ActMotionEnemyBossData() {	}
	/// <summary>
	/// Stores the caller's arrays, not copies, so later changes to those arrays show through in
	/// this record.
	/// </summary>
	public ActMotionEnemyBossData(
		ACT_ATTACK_ENB_JOB[] _at_job_id,
		ActMotionLockData[] _lock_data,
		ACT_MOT_ID[] _mot_id,
		ActMotionEnemyParts[] _parts,
        byte[] _mot_speed
	) {
		at_job_id = _at_job_id;
        lock_data = _lock_data;
		mot_id = _mot_id;
		parts = _parts;
        mot_speed = _mot_speed;
	}
    /// <summary>
    /// Writes five count-prefixed sections in order: Int16 job IDs, six-byte lock entries, Int16
    /// motion IDs, ten-byte parts and raw speed bytes. Nothing ties the five lengths together, each
    /// must be 255 or less, and no array may be null.
    /// </summary>
    public override void TextWrite(TextWriter tw) {
        tw.WriteByte((byte)at_job_id.Length); for (int i = 0; i < at_job_id.Length; i++) { tw.WriteInt16((short)at_job_id[i]); }
        tw.WriteByte((byte)lock_data.Length); for (int i = 0; i < lock_data.Length; i++) { lock_data[i].TextWrite(tw); }
        tw.WriteByte((byte)mot_id.Length); for (int i = 0; i < mot_id.Length; i++) { tw.WriteInt16((short)mot_id[i]); }
        tw.WriteByte((byte)parts.Length); for (int i = 0; i < parts.Length; i++) { parts[i].TextWrite(tw); }
        tw.WriteByte((byte)mot_speed.Length); for (int i = 0; i < mot_speed.Length; i++) { tw.WriteByte(mot_speed[i]); }
    }
    /// <summary>
    /// Reuses am for each section's count and sizes each array to the count just read. Lock and
    /// part entries are constructed before their own TextRead, because the new arrays start out
    /// filled with nulls.
    /// </summary>
    public override void TextRead(TextReader tr) {
        int am = 0;
        am = tr.ReadByte(); at_job_id = new ACT_ATTACK_ENB_JOB[am]; for (int i = 0; i < am; i++) { at_job_id[i] = (ACT_ATTACK_ENB_JOB)tr.ReadInt16(); }
        am = tr.ReadByte(); lock_data = new ActMotionLockData[am]; for (int i = 0; i < am; i++) { lock_data[i] = new ActMotionLockData(); lock_data[i].TextRead(tr); }
        am = tr.ReadByte(); mot_id = new ACT_MOT_ID[am]; for (int i = 0; i < am; i++) { mot_id[i] = (ACT_MOT_ID)tr.ReadInt16(); }
        am = tr.ReadByte(); parts = new ActMotionEnemyParts[am]; for (int i = 0; i < am; i++) { parts[i] = new ActMotionEnemyParts(); parts[i].TextRead(tr); }
        am = tr.ReadByte(); mot_speed = new byte[am]; for (int i = 0; i < am; i++) { mot_speed[i] = tr.ReadByte(); }
    }
}
