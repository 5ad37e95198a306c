/*
 * Serializes lists of enemy and boss attack IDs. Each class writes a one-byte count, then each ID
 * as an Int16, and reads that same layout back into a newly sized array.
 */
using System;

//--------------------------------
// エネミー攻撃ジョブデータ
//--------------------------------
[Serializable]
public class ActAttackEnJobData : ActBinaryData {
	public ACT_ATTACK_EN[] attack_id;

	public ActAttackEnJobData() {	}
	public ActAttackEnJobData(
		ACT_ATTACK_EN[] _attack_id
		) {
		attack_id = _attack_id;
	}
    /// <summary>
    /// The one-byte count limits the list to 255 entries, and each ID must fit in 16 bits.
    /// attack_id must be non-null before writing.
    /// </summary>
    public override void TextWrite(TextWriter tw) { tw.WriteByte((byte)attack_id.Length); for (int i = 0; i < attack_id.Length; i++) { tw.WriteInt16((short)attack_id[i]); } }
    /// <summary>
    /// Reading replaces attack_id with a new array, so a default-constructed instance holds data
    /// only after this call.
    /// </summary>
    public override void TextRead(TextReader tr) { int am = 0; am = tr.ReadByte(); attack_id = new ACT_ATTACK_EN[am]; for (int i = 0; i < am; i++) { attack_id[i] = (ACT_ATTACK_EN)tr.ReadInt16(); } }
}

[Serializable]
public class ActAttackEnbJobData : ActBinaryData {
	public ACT_ATTACK_ENB[] attack_id;

	public ActAttackEnbJobData() {	}
	public ActAttackEnbJobData(
		ACT_ATTACK_ENB[] _attack_id
		) {
		attack_id = _attack_id;
	}
    public override void TextWrite(TextWriter tw) { tw.WriteByte((byte)attack_id.Length); for (int i = 0; i < attack_id.Length; i++) { tw.WriteInt16((short)attack_id[i]); } }
    public override void TextRead(TextReader tr) { int am = 0; am = tr.ReadByte(); attack_id = new ACT_ATTACK_ENB[am]; for (int i = 0; i < am; i++) { attack_id[i] = (ACT_ATTACK_ENB)tr.ReadInt16(); } }
}
