/*
 * Holds six byte-sized lock settings for one motion and serializes them as six bytes in
 * declaration order. TextRead reads them back in that same order.
 */
using System;

//--------------------------------
// プレイヤーロックデータ
//--------------------------------
[Serializable]
public class ActMotionLockData : ActBinaryData {
	public byte lock_flag;		// ロックするか
    public byte movelock;		// 移動ロックするか
    public byte anglock;		// 角度あわせをするか
    public byte kosi;			// 腰カバー
    public byte kosi_coli;		// 腰カバー衝突データ
	public byte oidasi_lock;	// おいだし
	public ActMotionLockData() {	}
	public ActMotionLockData(
		byte _lock_flag,
		byte _movelock,
		byte _anglock,
		byte _kosi,
        byte _kosi_coli,
		byte _oidasi_lock ) {
		lock_flag = _lock_flag;
        movelock = _movelock;
        anglock = _anglock;
        kosi = _kosi;
        kosi_coli = _kosi_coli;
		oidasi_lock = _oidasi_lock;
	}
	 /// <summary>
	 /// One shared instance with all six fields set to zero. Because it is a public static, mutable
	 /// object, writing to its fields changes the value seen by every user of s_Default.
	 /// </summary>
	 public static ActMotionLockData s_Default = new ActMotionLockData(
		0,
		0,
		0,
		0,
		0,
		0
	);
    public override void TextWrite(TextWriter tw) {
        tw.WriteByte(lock_flag);
        tw.WriteByte(movelock);
        tw.WriteByte(anglock);
        tw.WriteByte(kosi);
        tw.WriteByte(kosi_coli);
        tw.WriteByte(oidasi_lock);
    }
    /// <summary>
    /// Must read exactly the six bytes TextWrite emits. The boss motion record relies on this to
    /// find where its next section starts.
    /// </summary>
    public override void TextRead(TextReader tr) {
        lock_flag = tr.ReadByte();
        movelock = tr.ReadByte();
        anglock = tr.ReadByte();
        kosi = tr.ReadByte();
        kosi_coli = tr.ReadByte();
        oidasi_lock = tr.ReadByte();
    }
}
