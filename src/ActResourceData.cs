/*
 * Holds the resource names for one job: five folder or prefix strings, each paired with an array
 * of names, for models, particles, SE, motions and camera motions. TextWrite and TextRead move
 * these through a text stream in one fixed order, so the two methods must be changed together. The
 * getters build a full name by joining a prefix to the array entry picked by an enum value.
 */
using UnityEngine;

/// <summary>
/// 各ジョブのリソースデータ
/// 本来ならクラス継承を考えて内部をクラスのメンバ変数にすべきだが今回はリソースの数が多いので
/// プログラムし易さを優先させて配列でenditor側から設定を行えるようにを優先した。
/// </summary>
[System.Serializable]
public class ActResourceData : ActBinaryData
{
	//-------------------------------------------------------
	//フォルダ定義
	//-------------------------------------------------------
	//モデルフォルダ
	protected string		pathFolderModel;		
	//パーティクルフォルダ(かならず最後に'/'を入れておくこと)
	protected string		pathFolderParticle;
	//SE Cueフォルダ
	protected string		pathFolderSE;
	//モーションファイル共通の名前(モーション自体の名前の頭につける文字列)
	protected string		nameHeadMotion;
	//カメラモーションファイル共通の名前
	protected string		nameHeadCameraMotion;
	
	//-------------------------------------------------------
	//ファイル名定義
	//-------------------------------------------------------
	protected string[]		pathModel;
	/// <summary>
	/// Each array is indexed by the matching enum cast to int in the getters, so element order must
	/// follow that enum's order.
	/// </summary>
	protected string[]		pathParticle;
	protected string[]		pathSE;
	protected string[]		nameMotion;
	protected string[]		nameCameraMotion;
	
	//-------------------------------------------------------
	//バイナリ書き出し・読込
	//-------------------------------------------------------

	//enitor側から使わないので空のコンストラクタ
	public ActResourceData(){}

	/// <summary>
	/// The arrays are stored as given, not copied. The parameter order pairs each prefix with its
	/// array, and the last parameter is never read.
	/// </summary>
	public ActResourceData(
		string _folder_model		, string[] _model,
		string _head_motion			, string[] _motion,
		string _folder_ptc			, string[] _ptc,
		string _folder_se			, string[] _se,
		string _head_cam_motion		, string[] _cam_motion,
		object _dummy
		)
	{
		pathFolderModel			= _folder_model;
		pathFolderParticle		= _folder_ptc;
		pathFolderSE			= _folder_se;
		nameHeadMotion			= _head_motion;
		nameHeadCameraMotion	= _head_cam_motion;
		
		pathModel				= _model;
		nameMotion				= _motion;
		pathParticle			= _ptc;
		pathSE					= _se;
		nameCameraMotion		= _cam_motion;
	}
	
	/// <summary>
	/// The layout is five prefix strings, then five 16-bit counts, then the entries of each array.
	/// All counts come before any entries so the reader can size every array first. Each count is
	/// cast to short, so an array longer than 32767 would not be written as its real length.
	/// </summary>
	public override void TextWrite( TextWriter _text )
	{
		_text.WriteString( pathFolderModel );
		_text.WriteString( pathFolderParticle );
		_text.WriteString( pathFolderSE );
		_text.WriteString( nameHeadMotion );
		_text.WriteString( nameHeadCameraMotion );
		
		_text.WriteInt16( (short)pathModel.Length );
		_text.WriteInt16( (short)pathParticle.Length );
		_text.WriteInt16( (short)pathSE.Length );
		_text.WriteInt16( (short)nameMotion.Length );
		_text.WriteInt16( (short)nameCameraMotion.Length );
		
		foreach( string path in pathModel )
		{
			_text.WriteString( path );
		}
		foreach( string path in pathParticle )
		{
			_text.WriteString( path );
		}
		foreach( string path in pathSE )
		{
			_text.WriteString( path );
		}
		foreach( string path in nameMotion )
		{
			_text.WriteString( path );
		}
		
		foreach( string path in nameCameraMotion )
		{
			_text.WriteString( path );
		}
	}
	
	/// <summary>
	/// The reads mirror TextWrite step by step. Reading the counts in a different order would give
	/// the arrays the wrong sizes.
	/// </summary>
	public override void TextRead( TextReader _text )
	{
		pathFolderModel			= _text.ReadString();
		pathFolderParticle		= _text.ReadString();
		pathFolderSE			= _text.ReadString();
		nameHeadMotion			= _text.ReadString();
		nameHeadCameraMotion	= _text.ReadString();
		
		pathModel				= new string[ _text.ReadInt16() ];
		pathParticle			= new string[ _text.ReadInt16() ];
		pathSE					= new string[ _text.ReadInt16() ];
		nameMotion				= new string[ _text.ReadInt16() ];
		nameCameraMotion		= new string[ _text.ReadInt16() ];
		
		// The arrays are filled in the writer's order: model, particle, SE, motion, camera motion.
		for( int i = 0; i < pathModel.Length; i += 1 )
		{
			pathModel[i]	= _text.ReadString();
		}
		for( int i = 0; i < pathParticle.Length; i += 1 )
		{
			pathParticle[i]	= _text.ReadString();
		}
		for( int i = 0; i < pathSE.Length; i += 1 )
		{
			pathSE[i]		= _text.ReadString();
		}
		for( int i = 0; i < nameMotion.Length; i += 1 )
		{
			nameMotion[i]	= _text.ReadString();
		}
		for( int i = 0; i < nameCameraMotion.Length; i += 1 )
		{
			nameCameraMotion[i]	= _text.ReadString();
		}
	}
	
	//-------------------------------------------------------
	//Get系
	//-------------------------------------------------------

	public string GetPathModel	( ACT_MDL_ID _enum_id ){ return pathFolderModel		+ pathModel[(int)_enum_id];		}
	/// <summary>
	/// The getters add no separator. For example, a prefix "a_" and nameMotion[2] = "run" give
	/// "a_run" for enum value 2. An enum value past the array's end throws
	/// IndexOutOfRangeException.
	/// </summary>
	public string GetNameMotion	( ACT_MOT_ID _enum_id ){ return nameHeadMotion		+ nameMotion[(int)_enum_id];	}
	public string GetPathParticle(ACT_PTC    _enum_id ){ return pathFolderParticle	+ pathParticle[(int)_enum_id];	}
	public string GetPathSE		( ACT_SE_ID  _enum_id ){ return pathFolderSE		+ pathSE[(int)_enum_id];		}
	public string GetNameCameraMotion( ACT_CAM_MOT_ID _enum_id ){ return nameHeadCameraMotion + nameCameraMotion[(int)_enum_id]; }
}
