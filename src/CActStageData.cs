/// <summary>
/// Holds stage layout records. ActTakaraData is a plain record of position, Y rotation and one
/// byte, with no read or write code of its own. ActHealStoneData and ActStageData extend
/// ActBinaryData and override TextWrite and TextRead. Each TextRead must consume fields in exactly
/// the order and width its TextWrite emits them, because the stream carries no field names or tags.
/// ActStageData writes its scalar fields, then a heal stone count, then passes the same writer or
/// reader to each ActHealStoneData in turn, so the stone records follow the stage header back to
/// back.
/// </summary>
[System.Serializable()]
public class ActTakaraData {
	public float x;				//	X座標
	public float y;				//	Y座標
	public float z;				//	Z座標
	public float rot_y;			//	Y軸回転
	public byte kakuritu;		//	宝箱確率

	public ActTakaraData() {}
	public ActTakaraData( float _x, float _y, float _z, float _rot_y, byte _kakuritu ) {
		x = _x;						//	X座標
		y = _y;						//	Y座標
		z = _z;						//	Z座標
		rot_y = _rot_y;				//	Y軸回転
		kakuritu = _kakuritu;		//	宝箱確率
	}
}

[System.Serializable()]
public class ActHealStoneData : ActBinaryData {
	public byte flag;
	public float x;
	public float y;
	public float z;

	public ActHealStoneData() {}
	public ActHealStoneData( byte _flag, float _x, float _y, float _z ) {
		flag = _flag;
		x = _x;
		y = _y;
		z = _z;
	}

	/// <summary>
	/// Writes flag, then x, y and z, and TextRead reads them back in the same order. Changing
	/// either side alone shifts every later field in the stream, including the stones that follow.
	/// </summary>
	public override void TextWrite( TextWriter tw ) {
		tw.WriteByte( flag );
		tw.WriteFloat( x );
		tw.WriteFloat( y );
		tw.WriteFloat( z );
	}

	public override void TextRead( TextReader tr ) {
		flag = tr.ReadByte();
		x = tr.ReadFloat();
		y = tr.ReadFloat();
		z = tr.ReadFloat();
	}
}

[System.Serializable()]
public class ActStageData : ActBinaryData {
	public ACT_PLACEMENT placement_id;				//	配置ID
	public ACT_CAMERA camera;						//	攻撃用カメラアニメ
	public ACT_CAMERA enshutu_camera;				//	演出専用カメラアニメ
	public float cam_ofs_x;							//	カメラ座標
	public float cam_ofs_y;
	public float cam_ofs_z;
	public float cam_ofs_ang;						//	カメラ角度
	public ACT_EFFECT door_effect;					//	扉エフェクト
	public ACT_ENSHUTU_CAMERA enshutu;				//	開幕演出アニメ
	public BGMManager.RequestID bgm;				//	ステージで使用するBGM
	/// <summary>
	/// TextWrite reads heal_stone.Length, so this field must be set before writing, even if only to
	/// an empty array. TextRead always replaces it with a new array.
	/// </summary>
	public ActHealStoneData[] heal_stone;	//	ヒールストーン配置情報

	public ActStageData() {}
	public ActStageData( ACT_PLACEMENT _placement_id,				//	配置ID
						 ACT_CAMERA _camera,						//	攻撃用カメラアニメ
						 ACT_CAMERA _enshutu_camera,				//	演出専用カメラアニメ
						 float _cam_ofs_x,							//	カメラ座標
						 float _cam_ofs_y,
						 float _cam_ofs_z,
						 float _cam_ofs_ang,						//	カメラ角度
						 ACT_EFFECT _door_effect,					//	扉エフェクト
						 ACT_ENSHUTU_CAMERA _enshutu,				//	開幕演出アニメ
						 BGMManager.RequestID _bgm,	//	ステージで使用するBGM
						 ActHealStoneData[] _heal_stone
					) {
		placement_id = _placement_id;				//	配置ID
		camera = _camera;							//	攻撃用カメラアニメ
		enshutu_camera = _enshutu_camera;			//	演出専用カメラアニメ
		cam_ofs_x = _cam_ofs_x;						//	カメラ座標
		cam_ofs_y = _cam_ofs_y;
		cam_ofs_z = _cam_ofs_z;
		cam_ofs_ang = _cam_ofs_ang;					//	カメラ角度
		door_effect = _door_effect;					//	扉エフェクト
		enshutu = _enshutu;							//	開幕演出アニメ
		bgm = _bgm;		//	ステージで使用するBGM
		heal_stone = _heal_stone;					//	ヒールストーン配置情報
	}

	public override void TextWrite( TextWriter tw ) {
		// placement_id and door_effect are written and read as 16-bit shorts, so only values
		// within short range come back unchanged. The camera fields and bgm use 32 bits.
		tw.WriteInt16( (short)placement_id );				//	配置ID
		tw.WriteInt32( (int)camera );						//	攻撃用カメラアニメ
		tw.WriteInt32( (int)enshutu_camera );				//	演出専用カメラアニメ
		tw.WriteFloat( cam_ofs_x );							//	カメラオフセット
		tw.WriteFloat( cam_ofs_y );
		tw.WriteFloat( cam_ofs_z );
		tw.WriteFloat( cam_ofs_ang );						//	カメラオフセット角度
		tw.WriteInt16( (short)door_effect );				//	扉エフェクト
		// enshutu is stored in one signed byte, so only values from -128 to 127 survive the round
		// trip.
		tw.WriteSByte( (sbyte)enshutu );					//	開幕演出アニメ
		tw.WriteInt32( (int)bgm );		//	ステージで使用するBGM
		// ヒールストーン
		tw.WriteInt32( heal_stone.Length );
		for ( int i=0;i<heal_stone.Length;i++ ) {
			heal_stone[i].TextWrite( tw );
		}
	}

	public override void TextRead( TextReader tr ) {
		int num = 0;

		placement_id = (ACT_PLACEMENT)tr.ReadInt16();					//	配置ID
		camera = (ACT_CAMERA)tr.ReadInt32();							//	攻撃用カメラアニメ
		enshutu_camera = (ACT_CAMERA)tr.ReadInt32();					//	演出専用カメラアニメ
		cam_ofs_x = tr.ReadFloat();									//	カメラオフセット
		cam_ofs_y = tr.ReadFloat();
		cam_ofs_z = tr.ReadFloat();
		cam_ofs_ang = tr.ReadFloat();									//	カメラオフセット角度
		door_effect = (ACT_EFFECT)tr.ReadInt16();						//	扉エフェクト
		enshutu = (ACT_ENSHUTU_CAMERA)tr.ReadSByte();					//	開幕演出アニメ
		bgm = (BGMManager.RequestID)tr.ReadInt32();		//	ステージで使用するBGM
		// ヒールストーン
		num = tr.ReadInt32();
		// A count of 0 gives an empty array rather than null, so a stage read with no stones can
		// be written again. A negative count makes the array creation throw.
		heal_stone = new ActHealStoneData[ num ];
		for ( int i=0;i<num;i++ ) {
			heal_stone[i] = new ActHealStoneData();
			heal_stone[i].TextRead( tr );
		}
	}
}
