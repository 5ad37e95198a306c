/*
 * Holds a player character's tuning on top of the base character data: weapon and armor model
 * types, effect and enchant settings, scales, move speed, hit range and SP costs. TextWrite and
 * TextRead handle the base class first and then this class's fields in one fixed sequence. The
 * reader assumes exactly the order, widths and counts the writer emits, so the two methods must be
 * changed together.
 */
using System;

[Serializable]
public class ActPlayerData : ActCharacterBaseData{
  //--------------------------------------------------------------------------------
  // パラメータ
  //--------------------------------------------------------------------------------
  public ACT_PLAYER_MODEL	m_enumModelWeaponL;				//★左武器モデルデータタイプ
  public ACT_PLAYER_MODEL	m_enumModelWeaponR;				//★右武器モデルデータタイプ
  public ACT_PLAYER_MODEL	m_enumModelArmor;						//★防具モデルデータタイプ

  /// <summary>
  /// Unlike the model types, both effect-limit fields and the enchant type are saved by enum name
  /// and parsed back through ActLoadData.SetEnum, so their numeric values can change without
  /// touching saved data.
  /// </summary>
  public ACT_EFFECT_LIMIT	m_enumEffectLimit;						//★エフェクトのタイミング
  public ACT_EFFECT_LIMIT	m_enumEffectLimit_t;						//★エフェクトのタイミング

  public ACT_ENC_TYPE		m_enumEnchantType;					// エンチャントのERMタイプ
  
  public int m_numMoveSpeed;										// 移動速度
  public float m_numModelScale;										// モデルの大きさ
  public float m_numEffectScale;									// エフェクトの大きさ
  public float m_numEffectOffsetZ;									// エフェクトの位置補正
  public float m_numEnchantScale;									// オートエンチャントのスケール
  public float m_numCollisionHit;									// 当たり判定範囲　1.0
  
  public float m_numSpRecover; // SP回復率
  public float m_numSpCharge; // チャージ回復率
  /// <summary>
  /// The array length varies and is written before the elements so the reader can size the array.
  /// It must be non-null before TextWrite, because its Length is read there.
  /// </summary>
  public float[] m_numSpGuard; // ガードコスト
  
  public float numPushRadius;

  //--------------------------------------------------------------------------------
  //	コンストラクタ
  //-------------------------------------------------------------------------------- 
public ActPlayerData(){
}

/// <summary>
/// Parameter order differs from both field order and stream order. Push radius sits between enchant
/// scale and collision hit, and the guard cost array comes before the SP charge rate, so positional
/// callers must follow this list. The array is stored by reference, so later changes by the caller
/// show through.
/// </summary>
public ActPlayerData(
					 ACT_PLAYER_MODEL _enum_model_weapon_l,
					 ACT_PLAYER_MODEL _enum_model_weapon_r,
					 ACT_PLAYER_MODEL _enum_model_armor,
					 float _num_model_scale,
					 float _num_effect_scale,
					 float _num_effect_offset_z,
					 ACT_EFFECT_LIMIT	_enum_effect_limit,
					 ACT_EFFECT_LIMIT	_enum_effect_limit_t,
					 ACT_ENC_TYPE _enum_enchant_type,
					 float _num_enchant_scale,
					 float _num_push_radius,
					 float _num_collision_hit,
					 int _num_move_speed,
					 float _num_sp_recover,
					 float[] _num_sp_guard,
					 float _num_sp_charge
					 ){
  m_enumModelWeaponL = _enum_model_weapon_l;
  m_enumModelWeaponR = _enum_model_weapon_r;
  m_enumModelArmor	 = _enum_model_armor;

  m_enumEffectLimit	 = _enum_effect_limit;
  m_enumEffectLimit_t = _enum_effect_limit_t;
	
  m_enumEnchantType = _enum_enchant_type;
  	
  m_numMoveSpeed	 = _num_move_speed;
  m_numModelScale	 = _num_model_scale;
  m_numEffectScale	 = _num_effect_scale;
  m_numEffectOffsetZ = _num_effect_offset_z;
  m_numEnchantScale	 = _num_enchant_scale;
  m_numCollisionHit	 = _num_collision_hit;
  
  m_numSpRecover   = _num_sp_recover;
  m_numSpCharge    = _num_sp_charge;
  m_numSpGuard     = _num_sp_guard;
  
  numPushRadius = _num_push_radius;
}

//--------------------------------------------------------------------------------
//	データ書き込み
//-------------------------------------------------------------------------------- 
override public void TextWrite(TextWriter _text){
  base.TextWrite(_text);

  _text.WriteInt16((Int16)m_enumModelWeaponL);
  _text.WriteInt16((Int16)m_enumModelWeaponR);
  _text.WriteInt16((Int16)m_enumModelArmor);
  // Move speed is an int but written as Int16, so values outside -32768..32767 wrap; for example,
  // 40000 reads back as -25536.
  _text.WriteInt16((Int16)m_numMoveSpeed);
  // The count goes first and the costs come after the other floats: a three-entry guard array
  // writes 3 here, then its three costs further down.
  _text.WriteInt16((Int16)m_numSpGuard.Length);

  _text.WriteFloat(m_numModelScale);
  _text.WriteFloat(m_numEffectScale);
  _text.WriteFloat(m_numEffectOffsetZ);
  _text.WriteFloat(m_numEnchantScale);
  _text.WriteFloat(m_numCollisionHit);
  
  _text.WriteFloat(m_numSpRecover);
  _text.WriteFloat(m_numSpCharge);
  
  foreach( float cost in m_numSpGuard ){
    _text.WriteFloat(cost);
  }

  _text.WriteString(m_enumEffectLimit.ToString());
  _text.WriteString(m_enumEffectLimit_t.ToString());
  _text.WriteString(m_enumEnchantType.ToString());
  _text.WriteFloat(numPushRadius);
}

//--------------------------------------------------------------------------------
//	データ読み込み
//-------------------------------------------------------------------------------- 
override public void TextRead(TextReader _text){
  base.TextRead(_text);
	
  m_enumModelWeaponL = (ACT_PLAYER_MODEL)_text.ReadInt16();
  m_enumModelWeaponR = (ACT_PLAYER_MODEL)_text.ReadInt16();
  m_enumModelArmor = (ACT_PLAYER_MODEL)_text.ReadInt16();
  m_numMoveSpeed = _text.ReadInt16();
  // The array is allocated from the stored count; a count of 0 gives an empty array, and the loop
  // below then reads nothing.
  m_numSpGuard = new float[_text.ReadInt16()];
  
  m_numModelScale = _text.ReadFloat();
  m_numEffectScale = _text.ReadFloat();
  m_numEffectOffsetZ = _text.ReadFloat();
  m_numEnchantScale = _text.ReadFloat();
  m_numCollisionHit = _text.ReadFloat();
  
  m_numSpRecover = _text.ReadFloat();
  m_numSpCharge = _text.ReadFloat();
  for(int i = 0; i < m_numSpGuard.Length; ++i){
    m_numSpGuard[i] = _text.ReadFloat();
  }
  
  m_enumEffectLimit = ActLoadData.SetEnum(_text.ReadString(),ACT_EFFECT_LIMIT.NONE);
  m_enumEffectLimit_t = ActLoadData.SetEnum(_text.ReadString(),ACT_EFFECT_LIMIT.NONE);
  m_enumEnchantType = ActLoadData.SetEnum(_text.ReadString(),ACT_ENC_TYPE.BAR);
  numPushRadius = _text.ReadFloat();
  
}


}
