/*
 * Serializes a player attack level record as two arrays, SByte levels followed by Int16 attack job
 * IDs, each preceded by a one-byte count.
 */
using System;

//--------------------------------
// プレイヤー攻撃LVデータ
//--------------------------------
[Serializable]
public class ActMotionPlLvData : ActBinaryData {
	public sbyte[] at_lv;						// 攻撃LV
	public ACT_ATTACK_PL_JOB[] at_job_id;		// 指定攻撃ID
	public ActMotionPlLvData() {	}
    public ActMotionPlLvData(
        sbyte[] _at_lv,
        ACT_ATTACK_PL_JOB[] _at_job_id
    ) {
        at_lv = _at_lv;
        at_job_id = _at_job_id;
    }
    /// <summary>
    /// The length of at_lv is independent of the length of at_job_id. Each array is stored with its
    /// own count, must be non-null and must hold at most 255 entries.
    /// </summary>
    public override void TextWrite(TextWriter tw) {
        tw.WriteByte((byte)at_lv.Length); for (int i = 0; i < at_lv.Length; i++) { tw.WriteSByte(at_lv[i]); }
        tw.WriteByte((byte)at_job_id.Length); for (int i = 0; i < at_job_id.Length; i++) { tw.WriteInt16((short)at_job_id[i]); }
    }
    /// <summary>
    /// Each array is sized from the count read just before it, so the lengths come back exactly as
    /// they were written.
    /// </summary>
    public override void TextRead(TextReader tr) {
        int am = 0;
        am = tr.ReadByte(); at_lv = new sbyte[am]; for (int i = 0; i < am; i++) { at_lv[i] = tr.ReadSByte(); }
        am = tr.ReadByte(); at_job_id = new ACT_ATTACK_PL_JOB[am]; for (int i = 0; i < am; i++) { at_job_id[i] = (ACT_ATTACK_PL_JOB)tr.ReadInt16(); }
    }
}
