/*
 * Holds twelve signed-byte frame values in start/end pairs and serializes them as exactly twelve
 * sbytes, with TextRead consuming them in the same order TextWrite emits them.
 */
using System;

[System.Serializable]
public class ActMotionPlayerFrameData : ActBinaryData
{
    /// <summary>
    /// Shared fallback with every field set to -1, returned by ActMotionPlayerData.GetFrameData
    /// when a motion has no frame data; as a public mutable static, any change to it reaches every
    /// such caller.
    /// </summary>
    public static ActMotionPlayerFrameData s_Default = new ActMotionPlayerFrameData(-1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1);
    /// <summary>
    /// Each value is an sbyte, so frames range from -128 to 127; the _s and _e fields of each pair
    /// sit next to each other both here and in the stream.
    /// </summary>
    public sbyte cancel_s;
    public sbyte cancel_e;
    public sbyte can_atk_s;
    public sbyte can_atk_e;
    public sbyte attack_s;
    public sbyte attack_e;
    public sbyte armor_s;
    public sbyte armor_e;
    public sbyte muteki_s;
    public sbyte muteki_e;
    public sbyte ang_lock_s;
    public sbyte ang_lock_e;

    public ActMotionPlayerFrameData()
    {
    }

    public ActMotionPlayerFrameData(sbyte _cancel_s, sbyte _cancel_e, sbyte _can_atk_s, sbyte _can_atk_e, sbyte _attack_s, sbyte _attack_e, sbyte _armor_s, sbyte _armor_e, sbyte _muteki_s, sbyte _muteki_e, sbyte _ang_lock_s, sbyte _ang_lock_e)
    {
        this.cancel_s = _cancel_s;
        this.cancel_e = _cancel_e;
        this.can_atk_s = _can_atk_s;
        this.can_atk_e = _can_atk_e;
        this.attack_s = _attack_s;
        this.attack_e = _attack_e;
        this.armor_s = _armor_s;
        this.armor_e = _armor_e;
        this.muteki_s = _muteki_s;
        this.muteki_e = _muteki_e;
        this.ang_lock_s = _ang_lock_s;
        this.ang_lock_e = _ang_lock_e;
    }

    /// <summary>
    /// Field order here defines the binary layout; adding or reordering a field needs the same
    /// change in TextRead, or every later byte shifts.
    /// </summary>
    public override void TextWrite(TextWriter tw)
    {
        tw.WriteSByte(this.cancel_s);
        tw.WriteSByte(this.cancel_e);
        tw.WriteSByte(this.can_atk_s);
        tw.WriteSByte(this.can_atk_e);
        tw.WriteSByte(this.attack_s);
        tw.WriteSByte(this.attack_e);
        tw.WriteSByte(this.armor_s);
        tw.WriteSByte(this.armor_e);
        tw.WriteSByte(this.muteki_s);
        tw.WriteSByte(this.muteki_e);
        tw.WriteSByte(this.ang_lock_s);
        tw.WriteSByte(this.ang_lock_e);
    }

    public override void TextRead(TextReader tr)
    {
        this.cancel_s = tr.ReadSByte();
        this.cancel_e = tr.ReadSByte();
        this.can_atk_s = tr.ReadSByte();
        this.can_atk_e = tr.ReadSByte();
        this.attack_s = tr.ReadSByte();
        this.attack_e = tr.ReadSByte();
        this.armor_s = tr.ReadSByte();
        this.armor_e = tr.ReadSByte();
        this.muteki_s = tr.ReadSByte();
        this.muteki_e = tr.ReadSByte();
        this.ang_lock_s = tr.ReadSByte();
        this.ang_lock_e = tr.ReadSByte();
    }
}
