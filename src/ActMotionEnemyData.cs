/*
 * Serializes one enemy motion record as four arrays: attack job IDs and motion IDs as Int16
 * values, armor types as SBytes and speeds as raw bytes. Each array is preceded by a one-byte
 * count, and the reader rebuilds the arrays in the order they were written.
 */
using System;
using UnityEngine;

//--------------------------------
// 攻撃ジョブデータ
//--------------------------------
[Serializable]
public class ActMotionEnemyData : ActBinaryData {
	public ACT_ATTACK_EN_JOB[] at_job_id;
    public ACT_MOT_ID[] mot_id;
    public ACT_ARMOR_TYPE[] armor_type;
    public byte[] mot_speed;

	public ActMotionEnemyData() {	}
	public ActMotionEnemyData(
		ACT_ATTACK_EN_JOB[] _at_job_id,
		ACT_MOT_ID[] _mot_id,
		ACT_ARMOR_TYPE[] _armor_type,
        byte[] _mot_speed
	) {
		at_job_id = _at_job_id;
		mot_id = _mot_id;
		armor_type = _armor_type;
        mot_speed = _mot_speed;
	}
    /// <summary>
    /// Each array must be non-null and hold at most 255 entries. Each enum value must fit the width
    /// it is stored in: 16 bits for the IDs and 8 signed bits for the armor types.
    /// </summary>
    public override void TextWrite(TextWriter tw) {
        tw.WriteByte((byte)at_job_id.Length); for (int i = 0; i < at_job_id.Length; i++) { tw.WriteInt16((short)at_job_id[i]); }
        tw.WriteByte((byte)mot_id.Length); for (int i = 0; i < mot_id.Length; i++) { tw.WriteInt16((short)mot_id[i]); }
        tw.WriteByte((byte)armor_type.Length); for (int i = 0; i < armor_type.Length; i++) { tw.WriteSByte((sbyte)armor_type[i]); }
        tw.WriteByte((byte)mot_speed.Length); for (int i = 0; i < mot_speed.Length; i++) { tw.WriteByte(mot_speed[i]); }
    }
    /// <summary>
    /// am is reused for all four arrays, and each array is sized by the count read just before it,
    /// so the arrays can have different lengths.
    /// </summary>
    public override void TextRead(TextReader tr) {
        int am = 0;
        am = tr.ReadByte(); at_job_id = new ACT_ATTACK_EN_JOB[am]; for (int i = 0; i < am; i++) { at_job_id[i] = (ACT_ATTACK_EN_JOB)tr.ReadInt16(); }
        am = tr.ReadByte(); mot_id = new ACT_MOT_ID[am]; for (int i = 0; i < am; i++) { mot_id[i] = (ACT_MOT_ID)tr.ReadInt16(); }
        am = tr.ReadByte(); armor_type = new ACT_ARMOR_TYPE[am]; for (int i = 0; i < am; i++) { armor_type[i] = (ACT_ARMOR_TYPE)tr.ReadSByte(); }
        am = tr.ReadByte(); mot_speed = new byte[am]; for (int i = 0; i < am; i++) { mot_speed[i] = tr.ReadByte(); }
    }
}
