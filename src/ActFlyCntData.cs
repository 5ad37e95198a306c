/*
 * One id-and-count pair for the binary tables, written as an Int16 id then an SByte count and read
 * back in that same order.
 */
using System;
using UnityEngine;

[Serializable]
public class ActFlyCntData : ActBinaryData {
	public short id;			// id
    /// <summary>
    /// As an SByte, the count can only hold values from -128 to 127.
    /// </summary>
    public sbyte count;          // 討伐数

	public ActFlyCntData() {	}
    public ActFlyCntData(
        short _id,
        sbyte _count
    ) {
        id = _id;
        count = _count;
    }
    public override void TextWrite(TextWriter tw) { tw.WriteInt16(id); tw.WriteSByte(count); }
    public override void TextRead(TextReader tr) { id = tr.ReadInt16(); count = tr.ReadSByte(); }
}
