/*
 * Holds the settings for one flying attack and the live state of one projectile in flight.
 * ActAttackFlyData stores model, effect, motion, homing, explosion and sound settings. TextWrite
 * streams them as a fixed sequence of typed values, and TextRead rebuilds them by reading in
 * exactly the same order. ActFlyData tracks a projectile's position, velocity, timers, owner and
 * target, and its effect instance. DispOff ends the effect, hides the collider and renderer, and
 * resets the flag to NONE.
 */
using System;
using System.IO;
using UnityEngine;

//////////////////////////////
// [ 攻撃飛ばしデータ＆ハンドル ]
//////////////////////////////
[System.Serializable]
public class ActAttackFlyData : ActBinaryData {
    /// <summary>
    /// Fields are public and the class is Serializable, so each one can be set from data. Every
    /// field is written by TextWrite and read back by TextRead.
    /// </summary>
    public ACT_MDL_ID mdl;
    public ACT_EFFECT eff_id;       // 攻撃当たったエフェクト
    public ACT_EFFECT eff_r;        // 攻撃裏面エフェクト
    public ACT_NODE eff_node;
    public ACT_NODE_TYPE eff_node_type;
    public float eff_fade;          // 攻撃終了時のエフェクトフェードアウトタイム
    public float eff_speed;        	// 攻撃エフェクトのスピード

    public float	global_z;		// 武器や飛び道具の原点補正

    public ACT_EFF_ROT_TYPE rot_type;
    public float rx;
    public float ry;
    public float rz;
    public float mx;            // 移動方向ベクトル　→	　F:前進　/ R:横軸 / U:方向ベクトル(上向き)
    public float my;
    public float mz;
    public float px;            // 初期の移動直進ベクトルに加える手動の加速度
    public float py;
    public float pz;
    public ACT_FLY_TYPE fly_type;
    public float tate;
    public float yoko;
    public float takasa;
    public float ax;            // 自動旋回加速度って事？ー＞ｙ方向での角度の値に加える度数
    public float ay;
    public float az;
    public float add_ang;
    public float tx;
    public float ty;
    public float tz;
    public float mdl_sx;
    public float mdl_sy;
    public float mdl_sz;
    public float eff_sx;
    public float eff_sy;
    public float eff_sz;
    public short life;          // 飛翔時間、-1で無限
    public short wait;
    public ACT_NODE wait_node;
    public ACT_NODE_TYPE node_type;
    public short wait_draw_off;
    /// <summary>
    /// Signed byte, so the stored range is -128 to 127.
    /// </summary>
    public sbyte hit_count;
    public sbyte no_kabe_coli;
    public short bom_at_id;     // 爆発した場合での効果範囲
    public ACT_BOM_TYPE bom_type;

    public byte ho_frame;
    public float ho_kaku;       // 追尾角度（x方向、モバイルならyにも対応 .iphone）
    public byte ho_wait;        // 追尾開始時間
    public byte ho_frame_y;
    public float ho_kaku_y;     // Y方向追尾角度
    public byte ho_wait_y;      // Y方向追尾開始時間

    public byte coli;
    public ACT_SE_ID bom_se;    // 攻撃が終了した場合に再生される効果音ならコレ
    /// <summary>
    /// Each entry is written as a 16-bit value, so the ID values must fit in Int16.
    /// </summary>
    public ACT_SE_ID[] se_id;   // 飛び回っている最中に再生し続ける効果音ならコレ
    /// <summary>
    /// Written with a one-byte length prefix, like se_id, so each array must hold at most 255
    /// entries to survive a write and read.
    /// </summary>
    public byte[] se_frame;

    /// <summary>
    /// Leaves every field at its default, with both sound arrays null. Call TextRead or assign the
    /// arrays before calling TextWrite, because TextWrite reads their Length.
    /// </summary>
    public ActAttackFlyData() {
    }
    /// <summary>
    /// Copies each argument into the field of the same name. The two arrays keep the caller's
    /// references, so later changes to them show up here.
    /// </summary>
    public ActAttackFlyData( // コンストラクタ
            ACT_MDL_ID   _mdl,
    		ACT_EFFECT   _eff_id,
    		ACT_EFFECT   _eff_r,
    		ACT_NODE     _eff_node,
    		ACT_NODE_TYPE _eff_node_type,
			float        _eff_fade,
        	float        _eff_speed,
        	float        _global_z,
    		ACT_EFF_ROT_TYPE _rot_type,
			float        _rx,
			float        _ry,
			float        _rz,
			float        _mx,
			float        _my,
			float        _mz,
			float        _px,
			float        _py,
			float        _pz,
			ACT_FLY_TYPE _fly_type,
			float        _tate,
			float        _yoko,
			float        _takasa,
			float        _ax,
			float        _ay,
			float        _az,
			float        _add_ang,
			float        _tx,
			float        _ty,
			float        _tz,
			float        _mdl_sx,
			float        _mdl_sy,
			float        _mdl_sz,
			float        _eff_sx,
			float        _eff_sy,
			float        _eff_sz,
			short         _life,
			short         _wait,
			ACT_NODE      _wait_node,
			ACT_NODE_TYPE _node_type,
			short         _wait_draw_off,
			sbyte         _hit_count,
			sbyte         _no_kabe_coli,
			short         _bom_at_id,
			ACT_BOM_TYPE  _bom_type,
			byte          _ho_frame,
			float         _ho_kaku,
			byte          _ho_wait,
			byte          _ho_frame_y,
			float         _ho_kaku_y,
			byte          _ho_wait_y,
			byte          _coli,
			ACT_SE_ID     _bom_se,
			ACT_SE_ID[]   _se_id,
			byte[]        _se_frame
    ) {
		    mdl         = _mdl;
		    eff_id      = _eff_id;
		    eff_r       = _eff_r;
		    eff_node    = _eff_node;
		    eff_node_type = _eff_node_type;
		    eff_fade    = _eff_fade;
		    eff_speed   = _eff_speed;
		    global_z    = _global_z;
		    rot_type    = _rot_type;
		    rx          = _rx;
		    ry          = _ry;
		    rz          = _rz;
		    mx          = _mx;
		    my          = _my;
		    mz          = _mz;
		    px          = _px;
		    py          = _py;
		    pz          = _pz;
		    fly_type    = _fly_type;
		    tate        = _tate;
		    yoko        = _yoko;
		    takasa      = _takasa;
		    ax          = _ax;
		    ay          = _ay;
		    az          = _az;
		    add_ang     = _add_ang;
		    tx          = _tx;
		    ty          = _ty;
		    tz          = _tz;
		    mdl_sx      = _mdl_sx;
		    mdl_sy      = _mdl_sy;
		    mdl_sz      = _mdl_sz;
		    eff_sx      = _eff_sx;
		    eff_sy      = _eff_sy;
		    eff_sz      = _eff_sz;
		    life        = _life;
		    wait        = _wait;
		    wait_node   = _wait_node;
		    node_type   = _node_type;
		    wait_draw_off = _wait_draw_off;
		    hit_count   = _hit_count;
		    no_kabe_coli = _no_kabe_coli;
		    bom_at_id   = _bom_at_id;
		    bom_type    = _bom_type;
		    ho_frame    = _ho_frame;
		    ho_kaku     = _ho_kaku;
		    ho_wait     = _ho_wait;
		    ho_frame_y  = _ho_frame_y;
		    ho_kaku_y   = _ho_kaku_y;
		    ho_wait_y   = _ho_wait_y;
		    coli        = _coli;
		    bom_se      = _bom_se;
		    se_id       = _se_id;
		    se_frame    = _se_frame;
    }

	/// <summary>
	/// The order and width of each call here define the stored layout. Any field that is added,
	/// moved or widened must get the same change in TextRead.
	/// </summary>
	public override void TextWrite( TextWriter tw ) {
		// Model, effect and sound IDs are narrowed to 16 bits. Node, node type and fly type are
		// narrowed to 8 bits. An enum value outside those ranges is truncated when written.
		tw.WriteInt16( (Int16) mdl );
		tw.WriteInt16( (Int16) eff_id );
		tw.WriteInt16( (Int16) eff_r );
		tw.WriteSByte( (SByte) eff_node );
		tw.WriteSByte( (SByte) eff_node_type );
	    tw.WriteFloat( eff_fade );
		tw.WriteFloat( eff_speed );
		tw.WriteFloat( global_z );
		// rot_type takes a full 32 bits, unlike the other enums, and bom_type below does the same.
		// TextRead reads both with ReadInt32 to match.
		tw.WriteInt32( (Int32) rot_type );
		tw.WriteFloat( rx );
		tw.WriteFloat( ry );
		tw.WriteFloat( rz );
		tw.WriteFloat( mx );
		tw.WriteFloat( my );
		tw.WriteFloat( mz );
		tw.WriteFloat( px );
		tw.WriteFloat( py );
		tw.WriteFloat( pz );
		tw.WriteSByte( (SByte) fly_type );
		tw.WriteFloat( tate );
		tw.WriteFloat( yoko );
		tw.WriteFloat( takasa );
		tw.WriteFloat( ax );
		tw.WriteFloat( ay );
		tw.WriteFloat( az );
		tw.WriteFloat( add_ang );
		tw.WriteFloat( tx );
		tw.WriteFloat( ty );
		tw.WriteFloat( tz );
		tw.WriteFloat( mdl_sx );
		tw.WriteFloat( mdl_sy );
		tw.WriteFloat( mdl_sz );
		tw.WriteFloat( eff_sx );
		tw.WriteFloat( eff_sy );
		tw.WriteFloat( eff_sz );
		// life is stored as a 16-bit count; its comment says -1 means it never runs out.
		tw.WriteInt16( life );
		tw.WriteInt16( wait );
		tw.WriteSByte( (SByte) wait_node );
		tw.WriteSByte( (SByte) node_type );
		tw.WriteInt16( wait_draw_off );
		tw.WriteSByte( hit_count );
		tw.WriteSByte( no_kabe_coli );
		tw.WriteInt16( bom_at_id );
		tw.WriteInt32( (Int32) bom_type );
		tw.WriteByte( ho_frame );
		tw.WriteFloat( ho_kaku );
		tw.WriteByte( ho_wait );
		tw.WriteByte( ho_frame_y );
		tw.WriteFloat( ho_kaku_y );
		tw.WriteByte( ho_wait_y );
		tw.WriteByte( coli );
		tw.WriteInt16( (Int16) bom_se );
		
		// One-byte count followed by that many 16-bit IDs. For example, two sounds write 2, then
		// two Int16 values, which is 5 bytes in all.
		tw.WriteByte( (Byte) this.se_id.Length );
		for( int i=0; i < this.se_id.Length; i++ ){
			tw.WriteInt16( (Int16) this.se_id[i] );
		}
		// The frame list gets its own count, so se_frame need not match se_id in length.
		tw.WriteByte( (Byte) this.se_frame.Length );
		for( int i=0; i < this.se_frame.Length; i++ ) {
			tw.WriteByte( this.se_frame[i] );
		}
	}
	
	/// <summary>
	/// Mirrors TextWrite step by step. Reading a value of the wrong width shifts every later field,
	/// so the two methods must change together.
	/// </summary>
	public override void TextRead( TextReader tr ) {
		// Shared by both arrays. It holds the count for se_id first, then is overwritten with the
		// count for se_frame.
		int len = 0;
		
		mdl         = (ACT_MDL_ID)tr.ReadInt16();
		eff_id      = (ACT_EFFECT)tr.ReadInt16();
		eff_r       = (ACT_EFFECT)tr.ReadInt16();
	    eff_node    = (ACT_NODE)tr.ReadSByte();
	    eff_node_type    = (ACT_NODE_TYPE)tr.ReadSByte();
	    eff_fade    = tr.ReadFloat();
		eff_speed   = tr.ReadFloat();
		global_z   = tr.ReadFloat();
	    rot_type    = (ACT_EFF_ROT_TYPE)tr.ReadInt32();
	    rx          = tr.ReadFloat();
	    ry          = tr.ReadFloat();
	    rz          = tr.ReadFloat();
	    mx          = tr.ReadFloat();
	    my          = tr.ReadFloat();
	    mz          = tr.ReadFloat();
	    px          = tr.ReadFloat();
	    py          = tr.ReadFloat();
	    pz          = tr.ReadFloat();
	    fly_type    = (ACT_FLY_TYPE)tr.ReadSByte();
	    tate        = tr.ReadFloat();
	    yoko        = tr.ReadFloat();
	    takasa      = tr.ReadFloat();
	    ax          = tr.ReadFloat();
	    ay          = tr.ReadFloat();
	    az          = tr.ReadFloat();
	    add_ang     = tr.ReadFloat();
	    tx          = tr.ReadFloat();
	    ty          = tr.ReadFloat();
	    tz          = tr.ReadFloat();
	    mdl_sx      = tr.ReadFloat();
	    mdl_sy      = tr.ReadFloat();
	    mdl_sz      = tr.ReadFloat();
	    eff_sx      = tr.ReadFloat();
	    eff_sy      = tr.ReadFloat();
	    eff_sz      = tr.ReadFloat();
	    life        = tr.ReadInt16();
	    wait        = (short)tr.ReadInt16();
	    wait_node   = (ACT_NODE)tr.ReadSByte();
	    node_type   = (ACT_NODE_TYPE)tr.ReadSByte();
	    wait_draw_off = (short)tr.ReadInt16();
	    hit_count   = (sbyte)tr.ReadSByte();
	    no_kabe_coli = (sbyte)tr.ReadSByte();
	    bom_at_id    = (short)tr.ReadInt16();
	    bom_type    = (ACT_BOM_TYPE)tr.ReadInt32();
	    ho_frame    = tr.ReadByte();
	    ho_kaku     = tr.ReadFloat();
	    ho_wait     = tr.ReadByte();
	    ho_frame_y  = tr.ReadByte();
	    ho_kaku_y   = tr.ReadFloat();
	    ho_wait_y   = tr.ReadByte();
	    coli        = tr.ReadByte();
	    bom_se      = (ACT_SE_ID)tr.ReadInt16();
	    // The byte count sets the array size. A count of zero gives an empty array, not null, so a
	    // later TextWrite still works.
	    len 	    = tr.ReadByte();
	    se_id       = new ACT_SE_ID[ len ];
	    for( int i=0; i < len; i++ ) {
			se_id[i]    = (ACT_SE_ID)tr.ReadInt16();
		}
		len             = tr.ReadByte();
	    se_frame    = new byte[ len ];
		for( int i=0; i < len; i++ ) {
		    se_frame[i] = tr.ReadByte();
	    }
	}
}


// 飛び道具け自動追尾
public class ActFlyData {
	/// <summary>
	/// Not touched by DispOff.
	/// </summary>
	public GameObject[] m_debug_sphere; // デバッグっすこ
	/// <summary>
	/// Collider object that DispOff deactivates. It is left in place, not destroyed.
	/// </summary>
	public GameObject m_col_obj;
    /// <summary>
    /// DispOff sets this to NONE, which marks the slot as no longer in flight.
    /// </summary>
    public ACT_FLY_FLAG flag;       // フラグ
    public int fly_id;              // ID
    public CModel mdl;              // CModel
    public ACT_EFFECT eff_id;       // 飛んでる最中のエフェクトID
    /// <summary>
    /// eff_idx and eff_uniq, together with eff_id, identify one effect instance in CEffectManager.
    /// All three are passed as a group to IsEndEffect and EndEffect.
    /// </summary>
    public int eff_idx;
    public int eff_uniq;
    /// <summary>
    /// Type and index identify the character that owns the projectile. The tgt_ pair below
    /// identifies the target the same way.
    /// </summary>
    public ACT_CHARA_TYPE owner_type;
    public int owner_idx;
    public ACT_CHARA_TYPE tgt_chara_type;
    public int tgt_chara_idx;

    /// <summary>
    /// Held as a float here, while the data class stores life as a short.
    /// </summary>
    public float life;
    public float wait_time;
    public Vector3 pos;
    public Vector3 speed;
    public Vector3 accel;
    public Quaternion qua;
    public float rot_y;
    public float rot_x;
    public float scale;
    public int attack_id;
    public int attack_uniq;
    public float frame;
    public int hit_count;
    public int mot_state;

    /// <summary>
    /// The horizontal and vertical homing timers are separate, matching the ho_ and ho_*_y settings
    /// in ActAttackFlyData.
    /// </summary>
    public float homing_time;   // 追尾時間
    public float homing_wait;   // 追尾開始時間
    public float homing_time_y;
    public float homing_wait_y;
    public int se_end_frame;
    public int item_stock_idx; // らすこみ id
    public ACT_PL_SKILL skill_id; // FOOT_QUICK とかの確認じゃ。

	public ActFlyData() {}
    
    /// <summary>
    /// Hides the projectile without releasing it. The effect is ended, the collider deactivated and
    /// the renderer disabled, but mdl and the collider stay assigned. _num_fade_time is used only
    /// as the effect's fade-out time.
    /// </summary>
    public void DispOff( float _num_fade_time ) {
	    // A projectile with no effect skips CEffectManager entirely.
	    if ( !(this.eff_id == ACT_EFFECT.NONE) ) {
			// EndEffect runs only while the effect is still playing, so calling DispOff twice does
			// not end the same effect twice.
			if ( !CEffectManager.IsEndEffect( this.eff_id, this.eff_idx, this.eff_uniq )) {
	            CEffectManager.EndEffect( this.eff_id, this.eff_idx, this.eff_uniq, _num_fade_time );
	        }
		}

        // Either object may be absent, and each is checked for null before use.
        if( m_col_obj != null ){ m_col_obj.SetActive( false ); }
        
        if( this.mdl != null ) {
            if( this.mdl.m_renderer != null ) this.mdl.m_renderer.enabled = false;
        }
        
        // Cleared last, after the effect, collider and renderer have been shut off.
        flag = ACT_FLY_FLAG.NONE;
    }
}
