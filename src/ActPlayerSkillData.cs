/*
 * Defines the player skill table entries. ActPlayerSkillIconData holds only the three icon values,
 * while ActPlayerSkillData carries the full skill record and serializes it. TextWrite emits the
 * scalar fields, then the byte-counted arrays, then the two-dimensional next_mot table with its
 * dimensions first, and finally the ActFlyCntData list, with each element writing itself. TextRead
 * consumes exactly that sequence, so any new field must be added to both methods at the same
 * position.
 */
using System;
using UnityEngine;
//--------------------------------
// プレイヤースキルテーブル
//--------------------------------
// スキルのアイコン
public class ActPlayerSkillIconData {
	public ACT_MDL_ID skill_icon_col;		// アイコン背景
	public ACT_MDL_ID skill_icon_type;		// アイコン前景
	public byte skill_icon_type_idx;
	/// <summary>
	/// There is no parameterless constructor, so every instance is built here. Its three values
	/// have the same names and types as the icon fields of ActPlayerSkillData.
	/// </summary>
	public ActPlayerSkillIconData(
		ACT_MDL_ID _skill_icon_col,
		ACT_MDL_ID _skill_icon_type,
		byte _skill_icon_type_idx )
	{
		skill_icon_col = _skill_icon_col;
		skill_icon_type = _skill_icon_type;
		skill_icon_type_idx = _skill_icon_type_idx;
	}
};

[Serializable]
public class ActPlayerSkillData : ActBinaryData {
	public ACT_PL_SKILL id;
	public ACT_MDL_ID skill_icon_col;		// アイコン背景
	public ACT_MDL_ID skill_icon_type;		// アイコン前景
	public byte skill_icon_type_idx;
	public ACT_SKILL_CHANGE_TGT skill_change_tgt;            // ターゲット
	public byte loop;		// ループ
	public byte charge;		// チャージ
	public byte warikomi;	// 割り込み
	public byte cool_down;	// クールダウン
	public byte tgt_en_atk;	// 攻撃中の敵にターゲット
	public ACT_MOTION_PL_STATE[] at_mot;
	/// <summary>
	/// A rectangular table. TextWrite always walks ACT_SKILL_ATTACK_MAX rows by
	/// ACT_SKILL_NEXT_ATTACK_MAX columns, so the table must be at least that large before writing.
	/// </summary>
	public ACT_MOTION_PL_STATE[,] next_mot;
	public byte[] lv_lock;
	public byte[] lv_lock_charge;
	public ACT_FORCE_KEY_ROT[] force_key_rot_flag;
	public ACT_COMBO_ST_TYPE combo_st_type;
    public byte combo_st_val;
    public ACT_TGT combo_tgt;
	public ACT_STATUS_CHANGE combo_status_change;
    public byte combo_status_val;
	public ActFlyCntData[] fly;		// スキルコンボ発生数カウント

	public ActPlayerSkillData() {}
	/// <summary>
	/// Stores the caller's arrays, including next_mot and fly, by reference rather than copying
	/// them.
	/// </summary>
	public ActPlayerSkillData(
			ACT_PL_SKILL _id,
			ACT_MDL_ID _skill_icon_col,
			ACT_MDL_ID _skill_icon_type,
			byte _skill_icon_type_idx,
			ACT_SKILL_CHANGE_TGT _skill_change_tgt,
			byte _loop,		// ループ
			byte _charge,	// チャージ
			byte _warikomi,	// 割り込み
			byte _cool_down,// クールダウン
			byte _tgt_en_atk,// 攻撃中の敵にターゲット
			ACT_MOTION_PL_STATE[] _at_mot,
			ACT_MOTION_PL_STATE[,] _next_mot,
			byte[] _lv_lock,
			byte[] _lv_lock_charge,
			ACT_FORCE_KEY_ROT[] _force_key_rot_flag,
			ACT_COMBO_ST_TYPE _combo_st_type,
			byte _combo_st_val,
			ACT_TGT _combo_tgt,
			ACT_STATUS_CHANGE _combo_status_change,
			byte _combo_status_val,
			ActFlyCntData[] _fly
			) {
			id = _id;
			skill_icon_col = _skill_icon_col;
			skill_icon_type = _skill_icon_type;
			skill_icon_type_idx = _skill_icon_type_idx;
			skill_change_tgt = _skill_change_tgt;
			loop = _loop;
			charge = _charge;
			warikomi = _warikomi;
			cool_down = _cool_down;
			tgt_en_atk = _tgt_en_atk;
			at_mot = _at_mot;
			next_mot = _next_mot;
			lv_lock = _lv_lock;
			lv_lock_charge = _lv_lock_charge;
			force_key_rot_flag = _force_key_rot_flag;
			combo_st_type = _combo_st_type;
			combo_st_val = _combo_st_val;
			combo_tgt = _combo_tgt;
			combo_status_change = _combo_status_change;
			combo_status_val = _combo_status_val;
			fly = _fly;
    }
    public override void TextWrite(TextWriter tw) {
        // Each enum has a fixed width in the stream: id is an Int32, the icon IDs are Int16 and
        // skill_change_tgt is an SByte. A value outside its width loses its high bits.
        tw.WriteInt32((int)id);
        tw.WriteInt16((short)skill_icon_col);
        tw.WriteInt16((short)skill_icon_type);
        tw.WriteByte(skill_icon_type_idx);
        tw.WriteSByte((sbyte)skill_change_tgt);
        tw.WriteByte(loop);
        tw.WriteByte(charge);
        tw.WriteByte(warikomi);
        tw.WriteByte(cool_down);
        tw.WriteByte(tgt_en_atk);
        // Each at_mot entry takes a full Int32, after a one-byte count.
        tw.WriteByte((byte)at_mot.Length); for (int i = 0; i < at_mot.Length; i++) { tw.WriteInt32((int)at_mot[i]); }
        //--------------------------------
        tw.WriteByte((byte)CActCharaBase.ACT_SKILL_ATTACK_MAX);
        // The row count written above and this column count come from the CActCharaBase constants,
        // not from the dimensions of next_mot.
        tw.WriteByte((byte)CActCharaBase.ACT_SKILL_NEXT_ATTACK_MAX);
        // Writes the table row by row. For a 2 by 3 setting, the stream carries 2 and 3, then
        // [0,0], [0,1], [0,2], [1,0], [1,1], [1,2] as Int32 values.
        for (int i = 0; i < CActCharaBase.ACT_SKILL_ATTACK_MAX; i++) { for (int j = 0; j < CActCharaBase.ACT_SKILL_NEXT_ATTACK_MAX; j++) { tw.WriteInt32((int)next_mot[i, j]); } }
        //--------------------------------
        tw.WriteByte((byte)lv_lock.Length);
        // lv_lock and lv_lock_charge are written as separate byte arrays, each with its own count,
        // so their lengths need not match.
        for (int i = 0; i < lv_lock.Length; i++) { tw.WriteByte(lv_lock[i]); }
        //--------------------------------
        tw.WriteByte((byte)lv_lock_charge.Length);
        for (int i = 0; i < lv_lock_charge.Length; i++) { tw.WriteByte(lv_lock_charge[i]); }
        //--------------------------------
        tw.WriteByte((byte)force_key_rot_flag.Length);
        // Each force_key_rot_flag entry is narrowed to an SByte.
        for (int i = 0; i < force_key_rot_flag.Length; i++) { tw.WriteSByte((sbyte)force_key_rot_flag[i]); }
        //--------------------------------
        tw.WriteSByte((sbyte)combo_st_type);
        // Among the combo fields, only combo_status_change is an Int16. The others are single
        // bytes, signed for the type and the target.
        tw.WriteByte(combo_st_val);
        tw.WriteSByte((sbyte)combo_tgt);
        tw.WriteInt16((short)combo_status_change);
        tw.WriteByte(combo_status_val);
        // fly is written last: one byte for the count, then each ActFlyCntData writes its id and
        // count.
        tw.WriteByte((byte)fly.Length); for (int i = 0; i < fly.Length; i++) { fly[i].TextWrite(tw); }
    }
    public override void TextRead(TextReader tr) {
        int am = 0;
        id = (ACT_PL_SKILL)tr.ReadInt32();
        skill_icon_col = (ACT_MDL_ID)tr.ReadInt16();
        skill_icon_type = (ACT_MDL_ID)tr.ReadInt16();
        skill_icon_type_idx = tr.ReadByte();
        skill_change_tgt = (ACT_SKILL_CHANGE_TGT)tr.ReadSByte();
        loop = tr.ReadByte();
        charge = tr.ReadByte();
        warikomi = tr.ReadByte();
        cool_down = tr.ReadByte();
        tgt_en_atk = tr.ReadByte();
        // The loop bound is at_mot.Length, which equals am for the array just allocated.
        am = tr.ReadByte(); at_mot = new ACT_MOTION_PL_STATE[am]; for (int i = 0; i < at_mot.Length; i++) { at_mot[i] = (ACT_MOTION_PL_STATE)tr.ReadInt32(); }
        //--------------------------------
        int c = tr.ReadByte();
        int d = tr.ReadByte();
        // c and d come from the stream, so the table read back has the shape the writer recorded,
        // whatever the current constants are. It fills row by row, the same order the write loop
        // used.
        next_mot = new ACT_MOTION_PL_STATE[c, d];
        for (int i = 0; i < c; i++) { for (int j = 0; j < d; j++) { next_mot[i, j] = (ACT_MOTION_PL_STATE)tr.ReadInt32(); } }
        //--------------------------------
        am = tr.ReadByte();
        lv_lock = new byte[am];
        for (int i = 0; i < am; i++) { lv_lock[i] = tr.ReadByte(); }
        //--------------------------------
        am = tr.ReadByte();
        lv_lock_charge = new byte[am];
        for (int i = 0; i < am; i++) { lv_lock_charge[i] = tr.ReadByte(); }
        //--------------------------------
        am = tr.ReadByte();
        force_key_rot_flag = new ACT_FORCE_KEY_ROT[am];
        for (int i = 0; i < am; i++) { force_key_rot_flag[i] = (ACT_FORCE_KEY_ROT)tr.ReadSByte(); }
        //--------------------------------
        combo_st_type = (ACT_COMBO_ST_TYPE)tr.ReadSByte();
        combo_st_val = tr.ReadByte();
        combo_tgt = (ACT_TGT)tr.ReadSByte();
        // Read as an Int16 to match the width used by the write.
        combo_status_change = (ACT_STATUS_CHANGE)tr.ReadInt16();
        combo_status_val = tr.ReadByte();
        // Each fly entry is constructed before its TextRead, since the new array starts out filled
        // with nulls.
        am = tr.ReadByte();
        fly = new ActFlyCntData[am];
        for (int i = 0; i < am; i++) { fly[i] = new ActFlyCntData(); fly[i].TextRead(tr); }
    }
}
