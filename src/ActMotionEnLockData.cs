/*
 * Serializes lock settings as a list of three-byte entries in the order lock_flag, movelock,
 * anglock. The container writes a one-byte count, and the reader allocates that many parts and
 * fills each one in turn.
 */
using System;
using UnityEngine;

//--------------------------------
// 敵ロックデータ
//--------------------------------

// ロックの設定
[Serializable]
public class ActMotionEnLockParts : ActBinaryData {
	public byte lock_flag;		// ロックするか
	public byte movelock;		// 移動ロックするか
	public byte anglock;		// 角度あわせをするか

	public ActMotionEnLockParts() {	}
	public ActMotionEnLockParts(
		byte _lock_flag,
		byte _movelock,
		byte _anglock
	) {
		lock_flag = _lock_flag;
		movelock = _movelock;
		anglock = _anglock;
	}
    public override void TextWrite(TextWriter tw) { tw.WriteByte(lock_flag); tw.WriteByte(movelock); tw.WriteByte(anglock); }
    public override void TextRead(TextReader tr) { lock_flag = tr.ReadByte(); movelock = tr.ReadByte(); anglock = tr.ReadByte(); }
}

[Serializable]
public class ActMotionEnLockData : ActBinaryData {
	public ActMotionEnLockParts[] lock_data;

	public ActMotionEnLockData() {	}
	public ActMotionEnLockData(
		ActMotionEnLockParts[] _lock_data
	) {
		lock_data = _lock_data;
	}
    /// <summary>
    /// The (byte) cast keeps only the low eight bits of the length, so 300 entries would be
    /// recorded as 44. lock_data must therefore be non-null and hold no more than 255 parts.
    /// </summary>
    public override void TextWrite(TextWriter tw) { tw.WriteByte((byte)lock_data.Length); for (int i = 0; i < lock_data.Length; i++) { lock_data[i].TextWrite(tw); } }
    /// <summary>
    /// Every part is constructed before its TextRead reads its three bytes.
    /// </summary>
    public override void TextRead(TextReader tr) { int am = tr.ReadByte(); lock_data = new ActMotionEnLockParts[am]; for (int i = 0; i < am; i++) { lock_data[i] = new ActMotionEnLockParts(); lock_data[i].TextRead(tr); } }
}
