/*
 * Serializes a list of ActMotionEnColiParts. The container writes an Int32 count, then each part
 * writes its two bytes with kosi before kosi_coli, and TextRead consumes the same sequence.
 */
using System;
using UnityEngine;

//--------------------------------
// 敵衝突データ
//--------------------------------

// 衝突の設定
[Serializable]
public class ActMotionEnColiParts : ActBinaryData {
	public byte kosi;		// 腰カバー
	public byte kosi_coli;	// 腰カバー衝突データ

	public ActMotionEnColiParts() {	}
	public ActMotionEnColiParts(
		byte _kosi,
		byte _kosi_coli
	) {
		kosi = _kosi;
		kosi_coli = _kosi_coli;
	}
    public override void TextWrite(TextWriter tw) { tw.WriteByte(kosi); tw.WriteByte(kosi_coli); }
    public override void TextRead(TextReader tr) { kosi = tr.ReadByte(); kosi_coli = tr.ReadByte(); }
}

[Serializable]
public class ActMotionEnColiData : ActBinaryData {
	public ActMotionEnColiParts[] coli_data;

	public ActMotionEnColiData() {	}
	public ActMotionEnColiData(
		ActMotionEnColiParts[] _coli_data
	) {
		coli_data = _coli_data;
	}
    /// <summary>
    /// The count is an Int32, unlike the one-byte counts of the lock data, so the list is not
    /// capped at 255 entries. coli_data and each of its elements must be non-null.
    /// </summary>
    public override void TextWrite(TextWriter tw) { tw.WriteInt32(coli_data.Length); for (int i = 0; i < coli_data.Length; i++) { coli_data[i].TextWrite(tw); } }
    /// <summary>
    /// Each element is constructed before its TextRead, because a newly allocated array holds only
    /// null entries.
    /// </summary>
    public override void TextRead(TextReader tr) { int am = tr.ReadInt32(); coli_data = new ActMotionEnColiParts[am]; for (int i = 0; i < am; i++) { coli_data[i] = new ActMotionEnColiParts(); coli_data[i].TextRead(tr); } }
}
