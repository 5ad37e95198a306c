/*
 * Serializes a list of start and end pairs, each stored as an SByte, so both values lie between
 * -128 and 127. The container writes an Int32 count and then each pair, start before end.
 */
using System;
using UnityEngine;

//--------------------------------
// 敵フレームデータ
//--------------------------------

// フレームの開始終了
[Serializable]
public class ActMotionEnFrameParts : ActBinaryData {
	public sbyte start;
	public sbyte end;
	
	public ActMotionEnFrameParts() {	}
	public ActMotionEnFrameParts(
		sbyte _start,
		sbyte _end
	) {
		start = _start;
		end = _end;
	}
    public override void TextWrite(TextWriter tw) { tw.WriteSByte(start); tw.WriteSByte(end); }
    public override void TextRead(TextReader tr) { start = tr.ReadSByte(); end = tr.ReadSByte(); }
}

[Serializable]
public class ActMotionEnFrameData : ActBinaryData {
	public ActMotionEnFrameParts[] frame;

	public ActMotionEnFrameData() {	}
	public ActMotionEnFrameData(
		ActMotionEnFrameParts[] _frame
	) {
		frame = _frame;
	}
    public override void TextWrite(TextWriter tw) { tw.WriteInt32(frame.Length); for (int i = 0; i < frame.Length; i++) { frame[i].TextWrite(tw); } }
    /// <summary>
    /// The count read from the stream sizes the array directly. Each entry is created before its
    /// TextRead, since the new array starts out filled with nulls.
    /// </summary>
    public override void TextRead(TextReader tr) { int am = tr.ReadInt32(); frame = new ActMotionEnFrameParts[am]; for (int i = 0; i < am; i++) { frame[i] = new ActMotionEnFrameParts(); frame[i].TextRead(tr); } }
}
