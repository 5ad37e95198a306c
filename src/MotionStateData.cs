/*
 * Defines the records that describe a character's motion: attack hit volumes and their damage,
 * per-attack settings, effect playback, status changes, moves and attacks under control, and enemy
 * AI tables. The classes that extend ActBinaryData override TextWrite and TextRead, which write
 * the fields in a fixed order and read them back in that same order, casting each enum to a
 * fixed-width integer. Arrays are stored as a count followed by their elements, and nested records
 * call their own TextWrite/TextRead, so ActAiEnData reads ActAiKyoriMoveData, which reads
 * ActAiMoveData. The other classes hold values in memory only, and some of them have Init or Clear
 * to reset them. Any field added to a serialized class must go into both methods at the same
 * position.
 */
using System;
using System.IO;
using UnityEngine;


/// <summary>
/// One hit volume of an attack: who it can hit, how much damage it deals, which status and
/// attribute effects it adds, its shape and offset, and the frame window when it is active. The
/// field order here is the constructor's argument order and the stream order used by TextWrite and
/// TextRead.
/// </summary>
[Serializable()]
public class ActAttackHitData : ActBinaryData {
	// 当たり判定とダメージ
	public		ACT_HIT_TGT			hit_target;				// 当たり判定を与える対象

	public		float						front_damage;			// 敵に与えるダメージ量(ノーマル)
	public		float						back_damage;			// 敵に与えるダメージ量(弱点)
	public		ACT_AT_DAMAGE_TYPE at_damage_type;	// ダメージ値の種類
    public      ACT_DAMAGE_HIT      damage_hit;   // ダメージの耐え方

	// ステータス変化
	public		ACT_STATUS_CHANGE		status_change;

    public      ACT_ATTRIBUTE       attri;                  // 属性
    public      short               attri_val;              // 属性付加値

    public      ACT_ST_PARAM        status1;                // ステータス異常番号(パラメータタイプ1)
    public      short               status_val1;            // ステータス異常値(パラメータタイプ1)

    public      ACT_ST_PARAM        status2;                // ステータス異常番号(パラメータタイプ2)
    public      short               status_val2;            // ステータス異常値(パラメータタイプ2)

    public      sbyte               no_kawarimi;            // 身代わり不可

    public      ACT_HUKI_MUKI_TYPE  huki_rot_type;
    public      float               tate;
    public      float               yoko;
    public      float               takasa;

    public      short               damage_f;               // 酔い状態吹っ飛びダメージ量(表向き)
    public      short               damage_b;               // 酔い状態吹っ飛びダメージ量(裏向き)
    public      short               damage_eff;             // エフェクト状態吹っ飛びダメージ量

	// 当り判定発生位置
	public		ACT_NODE		node;						// 発生ポイント
	/// <summary>
	/// Stored as Int16, so the frame window lies within -32768..32767 frames.
	/// </summary>
	public		short				start_f;					// 発生開始フレーム
	public		short				end_f;						// 発生終了フレーム

    public ACT_ATTACK_COLI_TYPE katati; // 当り判定形状
    public float radius;                // 半径
    public float width;                 // 幅
    public float height;                // 高さ
    public float y_min;                 // 高さ下限
    public float y_max;                 // 高さ上限
    public float off_x;                 // X位置
    public float off_y;                 // Y位置
    public float off_z;                 // Z位置

	// モーション一時停止
	public		sbyte		   	mot_stop;				// 0:しない  >0:停止時間(フレーム)

    // カメラ振動
    public ACT_CAMERA_SHAKE shake;

    //飛ばし
    public      float oidasi;

    /// <summary>
    /// Leaves every field at its default value; TextRead fills an instance made this way.
    /// </summary>
    public ActAttackHitData()
    {
    }

    /// <summary>
    /// Copies each argument into the field of the same name; the arguments follow the same order as
    /// the stream layout.
    /// </summary>
    public ActAttackHitData(
        ACT_HIT_TGT _hit_target, 
        float _front_damage, 
        float _back_damage, 
        ACT_AT_DAMAGE_TYPE _at_damage_type, 
        ACT_DAMAGE_HIT _damage_hit, 
        ACT_STATUS_CHANGE _status_change, 
        ACT_ATTRIBUTE _attri, 
        short _attri_val, 
        ACT_ST_PARAM _status1, 
        short _status_val1, 
        ACT_ST_PARAM _status2, 
        short _status_val2, 
        sbyte _no_kawarimi, 
        ACT_HUKI_MUKI_TYPE _huki_rot_type, 
        float _tate, 
        float _yoko, 
        float _takasa, 
        short _damage_f, 
        short _damage_b, 
        short _damage_eff, 
        ACT_NODE _node, 
        short _start_f, 
        short _end_f, 
        ACT_ATTACK_COLI_TYPE _katati, 
        float _radius, 
        float _width, 
        float _height, 
        float _y_min, 
        float _y_max, 
        float _off_x, 
        float _off_y, 
        float _off_z, 
        sbyte _mot_stop, 
        ACT_CAMERA_SHAKE _shake, 
        float _oidasi)
    {
        hit_target = _hit_target;
        front_damage = _front_damage;
        back_damage = _back_damage;
        at_damage_type = _at_damage_type;
        damage_hit = _damage_hit;
        status_change = _status_change;
        attri = _attri;
        attri_val = _attri_val;
        status1 = _status1;
        status_val1 = _status_val1;
        status2 = _status2;
        status_val2 = _status_val2;
        no_kawarimi = _no_kawarimi;
        huki_rot_type = _huki_rot_type;
        tate = _tate;
        yoko = _yoko;
        takasa = _takasa;
        damage_f = _damage_f;
        damage_b = _damage_b;
        damage_eff = _damage_eff;
        node = _node;
        start_f = _start_f;
        end_f = _end_f;
        katati = _katati;
        radius = _radius;
        width = _width;
        height = _height;
        y_min = _y_min;
        y_max = _y_max;
        off_x = _off_x;
        off_y = _off_y;
        off_z = _off_z;
        mot_stop = _mot_stop;
        shake = _shake;
        oidasi = _oidasi;
    }

    /// <summary>
    /// Writes the fields in declaration order. Most enums are narrowed to sbyte, status_change to
    /// Int16, and status1, status2 and shake to Int32; TextRead uses the same widths at the same
    /// positions.
    /// </summary>
    public override void TextWrite(TextWriter tw)
    {
        // The sbyte cast keeps only the low 8 bits, so an enum value outside -128..127 is read
        // back as a different value.
        tw.WriteSByte((sbyte)(hit_target));
        tw.WriteFloat(front_damage);
        tw.WriteFloat(back_damage);
        tw.WriteSByte((sbyte)(at_damage_type));
        tw.WriteSByte((sbyte)(damage_hit));

        // status_change is wider than the sbyte enums around it, and TextRead reads an Int16 at
        // this exact position.
        tw.WriteInt16((short)(status_change));
        tw.WriteSByte((sbyte)(attri));
        tw.WriteInt16(attri_val);

        // ACT_ST_PARAM values are written as full Int32, so any value of the enum round-trips.
        tw.WriteInt32((Int32)(status1));
        tw.WriteInt16(status_val1);

        tw.WriteInt32((Int32)(status2));
        tw.WriteInt16(status_val2);

        tw.WriteSByte(no_kawarimi);

        tw.WriteSByte((sbyte)(huki_rot_type));
        tw.WriteFloat(tate);
        tw.WriteFloat(yoko);
        tw.WriteFloat(takasa);

        tw.WriteInt16(damage_f);
        tw.WriteInt16(damage_b);
        tw.WriteInt16(damage_eff);

        tw.WriteSByte((sbyte)(node));
        tw.WriteInt16(start_f);
        tw.WriteInt16(end_f);

        tw.WriteSByte((sbyte)(katati));
        tw.WriteFloat(radius);
        tw.WriteFloat(width);
        tw.WriteFloat(height);
        tw.WriteFloat(y_min);
        tw.WriteFloat(y_max);
        tw.WriteFloat(off_x);
        tw.WriteFloat(off_y);
        tw.WriteFloat(off_z);

        tw.WriteSByte(mot_stop);

        // shake is written as Int32, unlike the sbyte enums earlier in the record.
        tw.WriteInt32((Int32)shake);

        tw.WriteFloat(oidasi);
    }

    /// <summary>
    /// Reads the fields in exactly the order TextWrite wrote them; a change in one type or position
    /// shifts every later field. Each raw number is cast straight to its enum, and the cast accepts
    /// values that have no named member.
    /// </summary>
    public override void TextRead(TextReader tr)
    {
        hit_target = (ACT_HIT_TGT)(tr.ReadSByte());
        front_damage = (float)(tr.ReadFloat());
        back_damage = (float)(tr.ReadFloat());
        at_damage_type = (ACT_AT_DAMAGE_TYPE)(tr.ReadSByte());
        damage_hit = (ACT_DAMAGE_HIT)(tr.ReadSByte());

        status_change = (ACT_STATUS_CHANGE)(tr.ReadInt16());
        attri = (ACT_ATTRIBUTE)(tr.ReadSByte());
        attri_val = (short)(tr.ReadInt16());

        status1 = (ACT_ST_PARAM)(tr.ReadInt32());
        status_val1 = (short)(tr.ReadInt16());

        status2 = (ACT_ST_PARAM)(tr.ReadInt32());
        status_val2 = (short)(tr.ReadInt16());

        no_kawarimi = (sbyte)(tr.ReadSByte());

        huki_rot_type = (ACT_HUKI_MUKI_TYPE)(tr.ReadSByte());
        tate = (float)(tr.ReadFloat());
        yoko = (float)(tr.ReadFloat());
        takasa = (float)(tr.ReadFloat());

        damage_f = (short)(tr.ReadInt16());
        damage_b = (short)(tr.ReadInt16());
        damage_eff = (short)(tr.ReadInt16());

        node = (ACT_NODE)(tr.ReadSByte());
        start_f = (short)(tr.ReadInt16());
        end_f = (short)(tr.ReadInt16());

        katati = (ACT_ATTACK_COLI_TYPE)(tr.ReadSByte());
        radius = (float)(tr.ReadFloat());
        width = (float)(tr.ReadFloat());
        height = (float)(tr.ReadFloat());
        y_min = (float)(tr.ReadFloat());
        y_max = (float)(tr.ReadFloat());
        off_x = (float)(tr.ReadFloat());
        off_y = (float)(tr.ReadFloat());
        off_z = (float)(tr.ReadFloat());

        mot_stop = (sbyte)(tr.ReadSByte());

        shake = (ACT_CAMERA_SHAKE)(tr.ReadInt32());

        oidasi = (float)(tr.ReadFloat());
    }

}

/// <summary>
/// Plain in-memory counters with no serialization; a new instance starts with all three values at
/// 0.
/// </summary>
public class ActDamageData
{
	public		int						attack_uniq;		// ダメージデータのユニーク
	public		int						count;				// ヒット回数
	public		int						timer;				// タイマー
}

/// <summary>
/// Holds a list of player attack ids, stored as a one-byte count followed by each id as Int16.
/// </summary>
[Serializable()]
public class ActAttackPlJobData : ActBinaryData {
	// プレイヤー固有アクション用
	public		ACT_ATTACK_PL[]			attack_id;			// 攻撃判定データID

    /// <summary>
    /// Leaves attack_id null, so TextWrite throws on such an instance until TextRead or the other
    /// constructor sets the array.
    /// </summary>
    public ActAttackPlJobData()
    {
    }

    public ActAttackPlJobData(ACT_ATTACK_PL[] _attack_id)
    {
        attack_id = _attack_id;
    }

    public override void TextWrite(TextWriter tw)
    {
        // The count is cast to byte, so the array must hold at most 255 ids. For example, 300 ids
        // would write a count of 44 followed by 300 entries, and the reader would then take only
        // 44 of them and misread whatever follows.
        tw.WriteByte((byte)(attack_id.Length));
        for (int i = 0; i < attack_id.Length; ++i)
        {
            tw.WriteInt16((short)(attack_id[i]));
        }
    }

    public override void TextRead(TextReader tr)
    {
        int num = 0;

        // A count of 0 produces an empty array, not null.
        num = (int)(tr.ReadByte());

        attack_id = new ACT_ATTACK_PL[num];
        for (int i = 0; i < num; ++i)
        {
            attack_id[i] = (ACT_ATTACK_PL)(tr.ReadInt16());
        }
    }
}

/// <summary>
/// Per-attack settings: SP cost, hit count and gap, anger gain, guard behaviour, id lists that
/// point to hit, fly and effect data, sound ids with their frames, and three camera settings, each
/// paired with a wait value.
/// </summary>
[Serializable()]
public class ActAttackData : ActBinaryData {
	public 		short				sp;							// 消費SP。

    public sbyte hit_count;                 // 攻撃回数
    public sbyte hit_gap;                   // 攻撃間隔時間

    public      ACT_IKARI_TGT       ikari_tgt;                  // 怒りのたまる対象
    public      short               ikari;                      // 怒り

    public      ACT_GUARD_MUKOU     guard_mukou;                // ガード不可

	public		short[]				hit;						// 攻撃判定データID
	public		short[]				fly;						// 吹き飛ばし関連のデータID。

	// エフェクト再生関連
	public		short[]				eff_play;					// エフェクト再生ID

    // 音再生ツール
    public ACT_SE_ID hit_se;
    /// <summary>
    /// se_id and se_frame each carry their own count in the stream, and nothing in this class
    /// requires the two arrays to have the same length.
    /// </summary>
    public ACT_SE_ID[] se_id;
    public short[] se_frame;

    // カメラ移動
    public ACT_CAMERA camera;
    public sbyte camera_wait;

    // カメラ追従
    public ACT_ADD_CAMERA camera_add;
    public sbyte camera_add_wait;

    // カメラ追従(ヒット時)
    public ACT_ADD_CAMERA camera_hit_add;
    public sbyte camera_hit_add_wait;

    /// <summary>
    /// Leaves every array null, so calling TextWrite before TextRead or the full constructor throws
    /// at hit.Length.
    /// </summary>
    public ActAttackData()
    {
    }

    /// <summary>
    /// Stores the array references that are passed in, so later changes to the caller's arrays also
    /// show up in this object.
    /// </summary>
    public ActAttackData(
        short _sp, 
        sbyte _hit_count, 
        sbyte _hit_gap, 
        ACT_IKARI_TGT _ikari_tgt, 
        short _ikari, 
        ACT_GUARD_MUKOU _guard_mukou, 
        short[] _hit, 
        short[] _fly, 
        short[] _eff_play, 
        ACT_SE_ID _hit_se, 
        ACT_SE_ID[] _se_id, 
        short[] _se_frame, 
        ACT_CAMERA _camera, 
        sbyte _camera_wait, 
        ACT_ADD_CAMERA _camera_add, 
        sbyte _camera_add_wait, 
        ACT_ADD_CAMERA _camera_hit_add, 
        sbyte _camera_hit_add_wait)
    {
        sp = _sp;
        hit_count = _hit_count;
        hit_gap = _hit_gap;
        ikari_tgt = _ikari_tgt;
        ikari = _ikari;
        guard_mukou = _guard_mukou;
        hit = _hit;
        fly = _fly;
        eff_play = _eff_play;
        hit_se = _hit_se;
        se_id = _se_id;
        se_frame = _se_frame;
        camera = _camera;
        camera_wait = _camera_wait;
        camera_add = _camera_add;
        camera_add_wait = _camera_add_wait;
        camera_hit_add = _camera_hit_add;
        camera_hit_add_wait = _camera_hit_add_wait;
    }

    /// <summary>
    /// Writes the scalar header, then five count-prefixed arrays (hit, fly, eff_play, se_id,
    /// se_frame), with hit_se placed just before se_id, and finally the three camera enum and wait
    /// pairs.
    /// </summary>
    public override void TextWrite(TextWriter tw)
    {
        tw.WriteInt16(sp);

        tw.WriteSByte(hit_count);
        tw.WriteSByte(hit_gap);

        tw.WriteSByte((sbyte)(ikari_tgt));
        tw.WriteInt16(ikari);

        tw.WriteSByte((sbyte)(guard_mukou));

        // Array counts in this class are Int32, unlike the byte counts in the AI classes, so the
        // 255 limit does not apply here; TextRead must use ReadInt32 at the same positions.
        tw.WriteInt32(hit.Length);
        for (int i = 0; i < hit.Length; ++i)
        {
            tw.WriteInt16(hit[i]);
        }
        tw.WriteInt32(fly.Length);
        for (int i = 0; i < fly.Length; ++i)
        {
            tw.WriteInt16(fly[i]);
        }
        tw.WriteInt32(eff_play.Length);
        for (int i = 0; i < eff_play.Length; ++i)
        {
            tw.WriteInt16(eff_play[i]);
        }

        // hit_se and each se_id entry are narrowed to Int16, while the camera enums below are
        // written as Int32.
        tw.WriteInt16((short)hit_se);
        tw.WriteInt32(se_id.Length);
        for (int i = 0; i < se_id.Length; ++i)
        {
            tw.WriteInt16((short)se_id[i]);
        }
        tw.WriteInt32(se_frame.Length);
        for (int i = 0; i < se_frame.Length; ++i)
        {
            tw.WriteInt16(se_frame[i]);
        }

        tw.WriteInt32((Int32)camera);
        tw.WriteSByte(camera_wait);

        tw.WriteInt32((Int32)camera_add);
        tw.WriteSByte(camera_add_wait);

        tw.WriteInt32((Int32)camera_hit_add);
        tw.WriteSByte(camera_hit_add_wait);
    }

    /// <summary>
    /// Allocates new arrays on every call and replaces any that were there before; num is reused
    /// for each count in turn.
    /// </summary>
    public override void TextRead(TextReader tr)
    {
        int num = 0;

        sp = (short)(tr.ReadInt16());

        hit_count = (sbyte)(tr.ReadSByte());
        hit_gap = (sbyte)(tr.ReadSByte());

        ikari_tgt = (ACT_IKARI_TGT)(tr.ReadSByte());
        ikari = (short)(tr.ReadInt16());

        guard_mukou = (ACT_GUARD_MUKOU)(tr.ReadSByte());

        // A negative count from a corrupted stream makes the array allocation throw
        // OverflowException before any element is read.
        num = (int)(tr.ReadInt32());
        hit = new short[num];
        for (int i = 0; i < num; ++i)
        {
            hit[i] = (short)(tr.ReadInt16());
        }
        num = (int)(tr.ReadInt32());
        fly = new short[num];
        for (int i = 0; i < num; ++i)
        {
            fly[i] = (short)(tr.ReadInt16());
        }
        num = (int)(tr.ReadInt32());
        eff_play = new short[num];
        for (int i = 0; i < num; ++i)
        {
            eff_play[i] = (short)(tr.ReadInt16());
        }


        hit_se = (ACT_SE_ID)(tr.ReadInt16());
        num = (int)(tr.ReadInt32());
        se_id = new ACT_SE_ID[num];
        for (int i = 0; i < num; ++i)
        {
            se_id[i] = (ACT_SE_ID)(tr.ReadInt16());
        }
        num = (int)(tr.ReadInt32());
        se_frame = new short[num];
        for (int i = 0; i < num; ++i)
        {
            se_frame[i] = (short)(tr.ReadInt16());
        }


        camera = (ACT_CAMERA)(tr.ReadInt32());
        camera_wait = (sbyte)(tr.ReadSByte());


        camera_add = (ACT_ADD_CAMERA)(tr.ReadInt32());
        camera_add_wait = (sbyte)(tr.ReadSByte());


        camera_hit_add = (ACT_ADD_CAMERA)(tr.ReadInt32());
        camera_hit_add_wait = (sbyte)(tr.ReadSByte());

    }

}

/// <summary>
/// In-memory record of one effect instance in play. eff_play_id, eff_idx and eff_uniq use -1 to
/// mean unset, as Clear shows.
/// </summary>
public class ActEffPlayStock
{
    public ACT_CHARA_TYPE chara_type;

	public		int						eff_play_id;	// 生成したID 同じIDを持つ同じモーションで再生の競合を避けるために消せないフラグを付ける
	public		ACT_EFFECT				eff_id;			// 発生させるエフェクトID
	public		ACT_EFF_PLAY_STATE		state;
	public		float					frame;
	public		int						eff_idx;		// 敵AIのEX　攻撃を発動した時に消すときに使った
	public		int						eff_uniq;
	public		Vector3					global_pos;		//ビームの表示に使用

    public int mot_state; // 現在のモーションステートID

    public ACT_BUKI_ENC enchant;             // 付与している武器属性

    public int ench_sc_flag; // エフェクトの武器属性によるスケール変更フラグ(0:なし 1:最初) 

    public ACT_NODE force_node;

    /// <summary>
    /// Resets only the playback identity and progress: the three ids go to -1, eff_id and state go
    /// to NONE, and frame goes to 0. chara_type, global_pos, mot_state, enchant, ench_sc_flag and
    /// force_node keep their old values, so a caller that reuses a stock has to set those itself.
    /// </summary>
    public void Clear()
    {
        eff_play_id = -1;
        eff_id = ACT_EFFECT.NONE;
        state = ACT_EFF_PLAY_STATE.NONE;
        frame = 0.0f;
        eff_idx = -1;
        eff_uniq = -1;
    }
}

/// <summary>
/// Parameters for starting one effect: which effect to play, the node it attaches to and the frame
/// window, local offset, rotation and scale, playback speed, fade, and three byte flags.
/// </summary>
[Serializable()]
public class ActEffectPlayData : ActBinaryData {
	public 		ACT_EFFECT			eff_id;						// エフェクトID
    public      ACT_EFFECT          eff_r;                      // REメモリ量が違う場合相当のEff id

    public      ACT_NODE            eff_node;                   // ノード番号
	public		ACT_NODE_TYPE			eff_node_type;				// ノード発生タイプ
	public		short					eff_start_frame;			// 発生開始フレーム
	public		short					eff_end_frame;				// 発生終了フレーム
	public		float					off_x;						// ローカルオフセット
	public		float					off_y;						// ローカルオフセット
	public		float					off_z;						// ローカルオフセット
	public		float					global_z;					// z( glbal )ギャラの長さと太さが変わるビーム用				// キャラのローカルオフセット
	public		ACT_EFF_ROT_TYPE		rot_type;					// 回転のタイプ
	public		float					rx;							// ローカル回転x
	public		float					ry;							// ローカル回転y
	public		float					rz;							// ローカル回転z
	public		float					sx;							// ローカルスケールx
	public		float					sy;							// ローカルスケールy
	public		float					sz;							// ローカルスケールz
	public		float					speed;						// 再生速度
	/// <summary>
	/// A byte flag; it is written and read with WriteByte/ReadByte, unlike the sbyte fields
	/// elsewhere.
	/// </summary>
	public		byte					force;						// 既に再生中であっても、強制的に再生する。

	public		float					fade;						// ローカルフェード（フレーム数)（0.0〜1.0で１、１以上で完全にフェードアウトするとき用）

	public		byte					no_chara_scale;				// キャラの大きさに影響を受けない。
	public		byte					slow_off;					// スローに影響を受けない。

    public ActEffectPlayData()
    {
    }

    /// <summary>
    /// Copies each argument into its field, in the same order as the stream layout.
    /// </summary>
    public ActEffectPlayData(
        ACT_EFFECT _eff_id, 
        ACT_EFFECT _eff_r, 
        ACT_NODE _eff_node, 
        ACT_NODE_TYPE _eff_node_type, 
        short _eff_start_frame, 
        short _eff_end_frame, 
        float _off_x, 
        float _off_y, 
        float _off_z, 
        float _global_z, 
        ACT_EFF_ROT_TYPE _rot_type, 
        float _rx, 
        float _ry, 
        float _rz, 
        float _sx, 
        float _sy, 
        float _sz, 
        float _speed, 
        byte _force, 
        float _fade, 
        byte _no_chara_scale, 
        byte _slow_off)
    {
        eff_id = _eff_id;
        eff_r = _eff_r;
        eff_node = _eff_node;
        eff_node_type = _eff_node_type;
        eff_start_frame = _eff_start_frame;
        eff_end_frame = _eff_end_frame;
        off_x = _off_x;
        off_y = _off_y;
        off_z = _off_z;
        global_z = _global_z;
        rot_type = _rot_type;
        rx = _rx;
        ry = _ry;
        rz = _rz;
        sx = _sx;
        sy = _sy;
        sz = _sz;
        speed = _speed;
        force = _force;
        fade = _fade;
        no_chara_scale = _no_chara_scale;
        slow_off = _slow_off;
    }

    /// <summary>
    /// Writes eff_id and eff_r as Int16, the node and node type as sbyte, the frames as Int16, then
    /// the offsets, global_z, rot_type as Int32, rotation, scale, speed, force, fade and the two
    /// byte flags.
    /// </summary>
    public override void TextWrite(TextWriter tw)
    {
        tw.WriteInt16((short)(eff_id));
        tw.WriteInt16((short)(eff_r));
        
        tw.WriteSByte((sbyte)(eff_node));
        tw.WriteSByte((sbyte)(eff_node_type));
        tw.WriteInt16(eff_start_frame);
        tw.WriteInt16(eff_end_frame);
        
        tw.WriteFloat(off_x);
        tw.WriteFloat(off_y);
        tw.WriteFloat(off_z);
        tw.WriteFloat(global_z);
        
        // rot_type takes a full Int32, while the two node enums above take a single sbyte each.
        tw.WriteInt32((Int32)(rot_type));
        tw.WriteFloat(rx);
        tw.WriteFloat(ry);
        tw.WriteFloat(rz);
        tw.WriteFloat(sx);
        tw.WriteFloat(sy);
        tw.WriteFloat(sz);
        
        tw.WriteFloat(speed);
        tw.WriteByte(force);
        tw.WriteFloat(fade);
        
        tw.WriteByte(no_chara_scale);
        tw.WriteByte(slow_off);
    }

    /// <summary>
    /// Mirrors TextWrite field by field; force, no_chara_scale and slow_off are read as unsigned
    /// bytes, which matches how they were written.
    /// </summary>
    public override void TextRead(TextReader tr)
    {
        eff_id = (ACT_EFFECT)(tr.ReadInt16());
        eff_r = (ACT_EFFECT)(tr.ReadInt16());
        
        eff_node = (ACT_NODE)(tr.ReadSByte());
        eff_node_type = (ACT_NODE_TYPE)(tr.ReadSByte());
        eff_start_frame = (short)(tr.ReadInt16());
        eff_end_frame = (short)(tr.ReadInt16());
        
        off_x = (float)(tr.ReadFloat());
        off_y = (float)(tr.ReadFloat());
        off_z = (float)(tr.ReadFloat());
        global_z = (float)(tr.ReadFloat());
        
        rot_type = (ACT_EFF_ROT_TYPE)(tr.ReadInt32());
        rx = (float)(tr.ReadFloat());
        ry = (float)(tr.ReadFloat());
        rz = (float)(tr.ReadFloat());
        sx = (float)(tr.ReadFloat());
        sy = (float)(tr.ReadFloat());
        sz = (float)(tr.ReadFloat());
        
        speed = (float)(tr.ReadFloat());
        force = (byte)(tr.ReadByte());
        fade = (float)(tr.ReadFloat());
        
        no_chara_scale = (byte)(tr.ReadByte());
        slow_off = (byte)(tr.ReadByte());
    }

}

//-----------------------------------------------
//
// ステータス変化データ
//
//-----------------------------------------------
[Serializable()]
public class ActStatusChangeData {

	/// <summary>
	/// Unlike the ActBinaryData classes, this record has no TextWrite/TextRead; its values come
	/// only through the constructor or by direct assignment.
	/// </summary>
	public		short					damage_gap;					// ダメージ間隔(フレーム)

	public		short					time;						// 継続時間(フレーム)０で無限
	public		short					wait_time;					// 最初に重ねるときのウエイト時間

	// アイコン
	public		ACT_ST_ICON_TYPE	type;					// アイコンタイプ
	public		ACT_STATUS_CHANGE_MOJI		moji;						// 文字の種類

	// エフェクト
	public		short					eff;						// 持続エフェクトID

	// アクション
	public		short					at_id;						// 持続アクションID
	public		short					hit_id;						// 被攻撃アクションID

	// 特殊ステータス
	public		ACT_ST_SPECIAL		special;					// 特殊ステータス
	public		float					val;						// 特殊ステータス値

    //吹き飛ばし
    public      short       fly_id;
    public      short       fly_at_id;

    public ActStatusChangeData()
    {
    }

    /// <summary>
    /// Copies each argument into the field of the same name.
    /// </summary>
    public ActStatusChangeData(
        short _damage_gap, 
        short _time, 
        short _wait_time, 
        ACT_ST_ICON_TYPE _type, 
        ACT_STATUS_CHANGE_MOJI _moji, 
        short _eff, 
        short _at_id, 
        short _hit_id, 
        ACT_ST_SPECIAL _special, 
        float _val, 
        short _fly_id, 
        short _fly_at_id)
    {
        damage_gap = _damage_gap;
        time = _time;
        wait_time = _wait_time;
        type = _type;
        moji = _moji;
        eff = _eff;
        at_id = _at_id;
        hit_id = _hit_id;
        special = _special;
        val = _val;
        fly_id = _fly_id;
        fly_at_id = _fly_at_id;
    }

}

/// <summary>
/// ステータスエフェクト発動状態
/// </summary>
public class ActStatusPlayData
{
    /// <summary>
    /// The parameterless constructor sets nothing, so id starts at the enum's zero value and every
    /// counter starts at 0 until the caller fills them in.
    /// </summary>
    public ACT_STATUS_CHANGE id;          // 状態異常ID
    public float time;                  // 時間
    public float gap_count;             // 経過カウント
    public int eff_play_idx;            // エフェクトID
    public float bust_rate;             // バースト率（待ち時間の間隔（）
    public float wait_time;            // 待ち時間のカウンタ

	// コンストラクタ
	public ActStatusPlayData()
	{
	}
}

//===============================================
//
// 制御された時の状態
//
//===============================================

//-----------------------------------------------
// 移動型
//-----------------------------------------------
public class ActManipulateMove
{
	public		MANI_MOVE_TYPE		type;		// 方法
	public		float				speed;		// 移動速度
	public		Vector3				tgt_pos;	// 向かう先のポジション
	public		float				rot_y;		// 方向先 y
	public		int					next_state;	// 移動後のステート

	public		Vector3				hosei_pos;	// 積み上げ位置

	// コンストラクタ
	public ActManipulateMove()
	{
		// Calls Init, so a new instance and a reset instance start from the same values.
		Init();
	}

	// 初期化
	public void Init()
	{
		// Returns every field to its starting value: type NONE, zero speed and rotation,
		// next_state 0, and both vectors at the origin.
		type       = MANI_MOVE_TYPE.NONE;
		speed      = 0.0f;
		// Set works on the stored Vector3 in place because tgt_pos is a field; on a property it
		// would only change a copy.
		tgt_pos.Set( 0.0f, 0.0f, 0.0f );
		rot_y      = 0.0f;
		next_state = 0;
		hosei_pos.Set( 0.0f, 0.0f, 0.0f );
	}

}

//-----------------------------------------------
// 攻撃型
//-----------------------------------------------
public class ActManipulateAttack
{
	public		int					type;			// 攻撃方法
	public		int					next_state;		// 攻撃後のステート
	public		float				rot_y;			// 方向先 y
	public		float				pad_rot_y;		// PAD_DIR_NORMAL時にA回転が有効か
	public		int					wait_time;		// 攻撃待ち時間
	public		int					attack_uniq;	// 攻撃ユニーク
	/// <summary>
	/// Has a fixed size of 10; the constructor allocates it and Init clears it.
	/// </summary>
	public		int[]				hanyou;			// 汎用 逆輸入

	// コンストラクタ
	public ActManipulateAttack()
	{
		// The array is allocated before Init because Init writes indices 0 to 9 into it. Init
		// never reallocates it, so the same array object stays in place across resets.
		hanyou = new int[10];

		Init();
	}

	// 初期化
	public void Init()
	{
		// type uses -1 to mean no attack, while the other fields reset to zero.
		type        = -1;
		next_state  = 0;
		rot_y       = 0.0f;
		pad_rot_y   = 0.0f;
		wait_time   = 0;
		attack_uniq = 0;

		// The bound 10 is written out here and in the allocation above, so resizing hanyou means
		// changing both places.
		for( int i = 0; i < 10; i++ ) {
			hanyou[i] = 0;
		}
	}

}

/// <summary>
/// 行動データ(旧ver)
/// </summary>
[Serializable()]
public class ActAiMoveData : ActBinaryData {
	public		short				think_time;		// 考えている時間
	public		ACT_AI_TGT_TYPE		tgt_id;			// ターゲティングタイプ
	public		short				move;			// 移動アクションID
	public		short				action;			// 攻撃アクションID
	/// <summary>
	/// Stored as sbyte, so it is limited to -128..127.
	/// </summary>
	public		sbyte				kakuritu;		// 確率

    public ActAiMoveData()
    {
    }

    /// <summary>
    /// Copies each argument into the field of the same name.
    /// </summary>
    public ActAiMoveData(short _think_time, ACT_AI_TGT_TYPE _tgt_id, short _move, short _action, sbyte _kakuritu)
    {
        think_time = _think_time;
        tgt_id = _tgt_id;
        move = _move;
        action = _action;
        kakuritu = _kakuritu;
    }

    /// <summary>
    /// Writes think_time, tgt_id (as sbyte), move, action and kakuritu in that order, with no
    /// length prefix. TextRead must consume exactly these five values.
    /// </summary>
    public override void TextWrite(TextWriter tw)
    {
        tw.WriteInt16(think_time);
        tw.WriteSByte((sbyte)(tgt_id));
        tw.WriteInt16(move);
        tw.WriteInt16(action);
        tw.WriteSByte(kakuritu);
    }

    public override void TextRead(TextReader tr)
    {
        think_time = (short)(tr.ReadInt16());
        tgt_id = (ACT_AI_TGT_TYPE)(tr.ReadSByte());
        move = (short)(tr.ReadInt16());
        action = (short)(tr.ReadInt16());
        kakuritu = (sbyte)(tr.ReadSByte());
    }
}
/// <summary>
/// Groups a distance value with a list of moves. For kyori 5.0 and two moves, the stream holds 5.0,
/// then the count 2, then the five fields of the first move, followed by the five fields of the
/// second.
/// </summary>
[Serializable()]
public class ActAiKyoriMoveData : ActBinaryData {
    public ActAiMoveData[] action_data;
    public float kyori;

    public ActAiKyoriMoveData()
    {
    }

    public ActAiKyoriMoveData(float _kyori, ActAiMoveData[] _action_data)
    {
        kyori = _kyori;
        action_data = _action_data;
    }

    public override void TextWrite(TextWriter tw)
    {
        tw.WriteFloat(kyori);
        // A one-byte count, so action_data must hold at most 255 entries and must not be null.
        tw.WriteByte((byte)(action_data.Length));
        for (int i = 0; i < action_data.Length; ++i)
        {
            // Each element writes its fields directly after the previous one with no per-element
            // size, so reading depends on every ActAiMoveData consuming exactly what it wrote.
            action_data[i].TextWrite(tw);
        }
    }

    /// <summary>
    /// The array slots start out null, so each element is created before its own TextRead fills it.
    /// </summary>
    public override void TextRead(TextReader tr)
    {
        int num = 0;
        kyori = (float)(tr.ReadFloat());
        num = (int)(tr.ReadByte());
        action_data = new ActAiMoveData[num];
        for (int i = 0; i < num; ++i)
        {
            action_data[i] = new ActAiMoveData();
            action_data[i].TextRead(tr);
        }
    }
}

/// <summary>
/// The outer level of the move tables: a count-prefixed list of distance groups, each of which
/// holds a count-prefixed list of moves.
/// </summary>
[Serializable()]
public class ActAiKyoriMoveSetData : ActBinaryData {
    public ActAiKyoriMoveData[] kyori_data;

    public ActAiKyoriMoveSetData()
    {
    }

    public ActAiKyoriMoveSetData(ActAiKyoriMoveData[] _kyori_data)
    {
        kyori_data = _kyori_data;
    }

    public override void TextWrite(TextWriter tw)
    {
        // A one-byte count, so there can be at most 255 distance groups.
        tw.WriteByte((byte)(kyori_data.Length));
        for (int i = 0; i < kyori_data.Length; ++i)
        {
            kyori_data[i].TextWrite(tw);
        }
    }

    /// <summary>
    /// Creates and reads each distance group in turn, which in turn reads that group's moves.
    /// </summary>
    public override void TextRead(TextReader tr)
    {
        int num = 0;
        num = (int)(tr.ReadByte());
        kyori_data = new ActAiKyoriMoveData[num];
        for (int i = 0; i < num; ++i)
        {
            kyori_data[i] = new ActAiKyoriMoveData();
            kyori_data[i].TextRead(tr);
        }
    }
}

/// <summary>
/// ロック行動データ
/// </summary>
[Serializable()]
public class ActAiLockData : ActBinaryData
{
    /// <summary>
    /// Same layout as ActAiMoveData without the move field, so the two streams differ by one Int16
    /// per entry and cannot be read in place of each other.
    /// </summary>
    public short think_time;		// 考えている時間
    public ACT_AI_TGT_TYPE tgt_id;			// ターゲティングタイプ
    public short action;			// 攻撃アクションID
    public sbyte kakuritu;		// 確率

    public ActAiLockData()
    {
    }

    /// <summary>
    /// Copies each argument into the field of the same name.
    /// </summary>
    public ActAiLockData(short _think_time, ACT_AI_TGT_TYPE _tgt_id, short _action, sbyte _kakuritu)
    {
        think_time = _think_time;
        tgt_id = _tgt_id;
        action = _action;
        kakuritu = _kakuritu;
    }

    /// <summary>
    /// Writes think_time, tgt_id as sbyte, action and kakuritu, and TextRead reads them back in
    /// that order.
    /// </summary>
    public override void TextWrite(TextWriter tw)
    {
        tw.WriteInt16(think_time);
        tw.WriteSByte((sbyte)(tgt_id));
        tw.WriteInt16(action);
        tw.WriteSByte(kakuritu);
    }

    public override void TextRead(TextReader tr)
    {
        think_time = (short)(tr.ReadInt16());
        tgt_id = (ACT_AI_TGT_TYPE)(tr.ReadSByte());
        action = (short)(tr.ReadInt16());
        kakuritu = (sbyte)(tr.ReadSByte());
    }
}

/// <summary>
/// The lock version of ActAiKyoriMoveData: a distance, followed by a byte-count list of
/// ActAiLockData.
/// </summary>
[Serializable()]
public class ActAiKyoriLockData : ActBinaryData
{
    /// <summary>
    /// Declared before kyori, but kyori is the value written and read first.
    /// </summary>
    public ActAiLockData[] action_data;
	public		float							kyori;

    public ActAiKyoriLockData()
    {
    }

    public ActAiKyoriLockData(float _kyori, ActAiLockData[] _action_data)
    {
        kyori = _kyori;
        action_data = _action_data;
    }

    public override void TextWrite(TextWriter tw)
    {
        tw.WriteFloat(kyori);
        // A one-byte count, so at most 255 lock entries, and action_data must not be null.
        tw.WriteByte((byte)(action_data.Length));
        for (int i = 0; i < action_data.Length; ++i)
        {
            action_data[i].TextWrite(tw);
        }
    }

    /// <summary>
    /// Reads kyori, then the count, then creates and fills each entry in order.
    /// </summary>
    public override void TextRead(TextReader tr)
    {
        int num = 0;
        kyori = (float)(tr.ReadFloat());
        num = (int)(tr.ReadByte());
        action_data = new ActAiLockData[num];
        for (int i = 0; i < num; ++i)
        {
            action_data[i] = new ActAiLockData();
            action_data[i].TextRead(tr);
        }
    }
}

/// <summary>
/// A count-prefixed list of lock distance groups, nesting the same way as ActAiKyoriMoveSetData.
/// </summary>
[Serializable()]
public class ActAiKyoriLockSetData : ActBinaryData
{
    public ActAiKyoriLockData[] kyori_data;

    public ActAiKyoriLockSetData()
    {
    }

    public ActAiKyoriLockSetData(ActAiKyoriLockData[] _kyori_data)
    {
        kyori_data = _kyori_data;
    }

    public override void TextWrite(TextWriter tw)
    {
        // A one-byte count, so there can be at most 255 groups.
        tw.WriteByte((byte)(kyori_data.Length));
        for (int i = 0; i < kyori_data.Length; ++i)
        {
            kyori_data[i].TextWrite(tw);
        }
    }

    /// <summary>
    /// Creates and reads each group, and each group then reads its own lock entries.
    /// </summary>
    public override void TextRead(TextReader tr)
    {
        int num = 0;
        num = (int)(tr.ReadByte());
        kyori_data = new ActAiKyoriLockData[num];
        for (int i = 0; i < num; ++i)
        {
            kyori_data[i] = new ActAiKyoriLockData();
            kyori_data[i].TextRead(tr);
        }
    }
}

/// <summary>
/// ex行動データ
/// </summary>
[Serializable()]
public class ActAiActExData
{
    /// <summary>
    /// No ActBinaryData base and no TextWrite/TextRead, so this record is only built through its
    /// constructors.
    /// </summary>
    public ACT_AI_TGT_TYPE tgt_id;			// ターゲティングタイプ
    public short move;			// 移動アクションID
    public short action;			// 攻撃アクションID
    public short tunagi_frame;	// つなぎのフレーム数

    public ActAiActExData()
    {
    }

    public ActAiActExData(ACT_AI_TGT_TYPE _tgt_id, short _move, short _action, short _tunagi_frame)
    {
        tgt_id = _tgt_id;
        move = _move;
        action = _action;
        tunagi_frame = _tunagi_frame;
    }
};

/// <summary>
/// ex行動データ
/// </summary>
[Serializable()]
public class ActAiExData
{
    /// <summary>
    /// A plain array holder with no stream methods of its own.
    /// </summary>
    public ActAiActExData[] action_data;

    public ActAiExData()
    {
    }

    public ActAiExData(ActAiActExData[] _action_data)
    {
        action_data = _action_data;
    }
};

/// <summary>
/// やられ行動データ
/// </summary>
[Serializable()]
public class ActAiEnYarareActData : ActBinaryData {
    /// <summary>
    /// One candidate reaction: an action id paired with a kakuritu value, written as Int16 then
    /// sbyte.
    /// </summary>
    public short action;	    // 攻撃アクションID
    public sbyte kakuritu;		// 確率

    public ActAiEnYarareActData()
    {
    }

    /// <summary>
    /// Copies both arguments into their fields.
    /// </summary>
    public ActAiEnYarareActData(short _action, sbyte _kakuritu)
    {
        action = _action;
        kakuritu = _kakuritu;
    }

    public override void TextWrite(TextWriter tw)
    {
        tw.WriteInt16(action);
        tw.WriteSByte(kakuritu);
    }

    public override void TextRead(TextReader tr)
    {
        action = (short)(tr.ReadInt16());
        kakuritu = (sbyte)(tr.ReadSByte());
    }
}

/// <summary>
/// A byte-count list of ActAiEnYarareActData entries.
/// </summary>
[Serializable()]
public class ActAiEnYarareData : ActBinaryData
{
	public ActAiEnYarareActData[] act_data;

    public ActAiEnYarareData()
    {
    }

    public ActAiEnYarareData(ActAiEnYarareActData[] _act_data)
    {
        act_data = _act_data;
    }

    public override void TextWrite(TextWriter tw)
    {
        // A one-byte count, so at most 255 entries, and act_data must not be null.
        tw.WriteByte((byte)(act_data.Length));
        for (int i = 0; i < act_data.Length; ++i)
        {
            act_data[i].TextWrite(tw);
        }
    }

    public override void TextRead(TextReader tr)
    {
        // A count of 0 leaves act_data as an empty array.
        int num = (int)(tr.ReadByte());
        act_data = new ActAiEnYarareActData[num];
        for (int i = 0; i < num; ++i)
        {
            act_data[i] = new ActAiEnYarareActData();
            act_data[i].TextRead(tr);
        }
    }
}

/// <summary>
/// 敵行動データ
/// </summary>
[Serializable()]
public class ActAiEnData : ActBinaryData {

    /// <summary>
    /// An enemy's full AI table: level, base parameters, attribute and status resistances, move
    /// tables by distance, EX ids, HP actions, and reaction tables.
    /// </summary>
    public short job_id;                                        // JOB_ID。ENデータにも固有に必要なのでいれておく
    public byte level;                                          // Lv
    /// <summary>
    /// Serialized through its own TextWrite/TextRead in the middle of this record, so its layout
    /// changes the position of every field after it.
    /// </summary>
    public ActParamData base_param;							    // パラメータ
    public byte hp_up;                                          // HP上昇率
    public short[] attribute_week;	                            // 属性を受けるダメージ割合(戦闘用)
    public short[] st_durability;                               // ステータス耐久値(戦闘用)


    public ActAiKyoriMoveData[] kyori_data;                     // 距離データ
    public ACT_EN_AI_EX[] ex_id;						        // EX攻撃
    public short[] hp_act;    						            // HPアクション
    public short[] yarare_mot_state;                            // やられ時のモーションステート ※最初は共通ステートでやられモーションを使用し、のちに敵職ごとに変更を可能にする
    public ActAiEnYarareData[] yarare;                          // やられ時の相手の距離

    /// <summary>
    /// Leaves base_param and every array null; TextWrite then throws at base_param until TextRead
    /// or the full constructor sets them.
    /// </summary>
    public ActAiEnData()
    {
    }

    /// <summary>
    /// Stores the argument references as they are, so the arrays and base_param are shared with the
    /// caller.
    /// </summary>
    public ActAiEnData(short _job_id, byte _level, ActParamData _base_param, byte _hp_up, short[] _attribute_week, short[] _st_durability, ActAiKyoriMoveData[] _kyori_data, ACT_EN_AI_EX[] _ex_id, short[] _hp_act, short[] _yarare_mot_state, ActAiEnYarareData[] _yarare)
    {
        job_id = _job_id;
        level = _level;
        base_param = _base_param;
        hp_up = _hp_up;
        attribute_week = _attribute_week;
        st_durability = _st_durability;
        kyori_data = _kyori_data;
        ex_id = _ex_id;
        hp_act = _hp_act;
        yarare_mot_state = _yarare_mot_state;
        yarare = _yarare;
    }

    /// <summary>
    /// Writes job_id, level, base_param, hp_up, and then seven count-prefixed lists in field order,
    /// each one with a one-byte count, so every list must hold at most 255 entries.
    /// </summary>
    public override void TextWrite(TextWriter tw)
    {
        tw.WriteInt16(job_id);
        tw.WriteByte(level);

        // base_param must be non-null at this point.
        base_param.TextWrite(tw);

        tw.WriteByte(hp_up);

        tw.WriteByte((byte)(attribute_week.Length));
        for (int i = 0; i < attribute_week.Length; ++i)
        {
            tw.WriteInt16(attribute_week[i]);
        }

        tw.WriteByte((byte)(st_durability.Length));
        for (int i = 0; i < st_durability.Length; ++i)
        {
            tw.WriteInt16(st_durability[i]);
        }

        // Each distance group writes its own nested count and moves, so this list has a variable
        // length in the stream.
        tw.WriteByte((byte)(kyori_data.Length));
        for (int i = 0; i < kyori_data.Length; ++i)
        {
            kyori_data[i].TextWrite(tw);
        }

        tw.WriteByte((byte)(ex_id.Length));
        for (int i = 0; i < ex_id.Length; ++i)
        {
            // ex_id entries are narrowed to Int16, and TextRead reads them back as Int16.
            tw.WriteInt16((short)(ex_id[i]));
        }

        tw.WriteByte((byte)(hp_act.Length));
        for (int i = 0; i < hp_act.Length; ++i)
        {
            tw.WriteInt16(hp_act[i]);
        }

        tw.WriteByte((byte)(yarare_mot_state.Length));
        for (int i = 0; i < yarare_mot_state.Length; ++i)
        {
            tw.WriteInt16(yarare_mot_state[i]);
        }

        // The reaction tables come last, and each one writes its own count-prefixed list.
        tw.WriteByte((byte)(yarare.Length));
        for (int i = 0; i < yarare.Length; ++i)
        {
            yarare[i].TextWrite(tw);
        }

    }

    /// <summary>
    /// Reads every part in the order TextWrite wrote it, allocating a new array for each count.
    /// </summary>
    public override void TextRead(TextReader tr)
    {
        int num = 0;

        job_id = (short)(tr.ReadInt16());
        level = (byte)(tr.ReadByte());

        // Replaces any existing base_param with a fresh object before reading into it.
        base_param = new ActParamData();
        base_param.TextRead(tr);

        hp_up = (byte)(tr.ReadByte());

        // Each list's count is a single byte, so each list here can hold 0 to 255 entries.
        num = (int)(tr.ReadByte());
        attribute_week = new short[num];
        for (int i = 0; i < num; ++i)
        {
            attribute_week[i] = (short)(tr.ReadInt16());
        }

        num = (int)(tr.ReadByte());
        st_durability = new short[num];
        for (int i = 0; i < num; ++i)
        {
            st_durability[i] = (short)(tr.ReadInt16());
        }
        
        num = (int)(tr.ReadByte());
        kyori_data = new ActAiKyoriMoveData[num];
        for (int i = 0; i < num; ++i)
        {
            // Each group is created before it reads itself, since the new array's slots start
            // null.
            kyori_data[i] = new ActAiKyoriMoveData();
            kyori_data[i].TextRead(tr);
        }

        num = (int)(tr.ReadByte());
        ex_id = new ACT_EN_AI_EX[num];
        for (int i = 0; i < num; ++i)
        {
            ex_id[i] = (ACT_EN_AI_EX)(tr.ReadInt16());
        }

        num = (int)(tr.ReadByte());
        hp_act = new short[num];
        for (int i = 0; i < num; ++i)
        {
            hp_act[i] = (short)(tr.ReadInt16());
        }

        num = (int)(tr.ReadByte());
        yarare_mot_state = new short[num];
        for (int i = 0; i < num; ++i)
        {
            yarare_mot_state[i] = (short)(tr.ReadInt16());
        }

        num = (int)(tr.ReadByte());
        yarare = new ActAiEnYarareData[num];
        for (int i = 0; i < num; ++i)
        {
            // Each reaction table reads its own one-byte count and entries.
            yarare[i] = new ActAiEnYarareData();
            yarare[i].TextRead(tr);
        }
    }
}
