/*
 * Holds the client's connection state in static fields and builds from it the URLs that requests
 * use. CreateHeader reads the stored world, credentials, server type and language through
 * UserPreferences, looks up the matching ServerPreferences.Settings, and fills the auth URL and
 * the language-dependent operation URLs. After login, SetAuthInfo fills the session base URL and
 * IDs. It reuses stPrefixURL, so CreateHeader has to run first. UserPreferences wraps PlayerPrefs
 * keys with defaults, ServerConst holds result codes and the request type enum, CIResponse carries
 * a result code and message, and ServerPreferences keeps one Settings entry per Type.
 */
using System.Collections;
using UnityEngine;


/// <summary>
/// 通信処理関連クラス
/// </summary>
public class ServerComWork
{
	/***** サーバ関連 *****/
	/// <summary>
	/// プロキシ
	/// </summary>
	public const int						HttpProxyPort = 8080;
	/// <summary>
	/// ユーザエージェント
	/// </summary>
	public const string						UserAgent = "DORBETOR Web Client for KC2-Android-Qi360 2012";
	/// <summary>
	/// フォルダSuffix
	/// </summary>
	public const string						stServerSuffix = "/socialsv/";

	// operation domain containts suffix
	protected const string					m_infoSuffix				= "client/";
	/// <summary>
	/// SetOperateDomainInfo appends these suffixes after the language folder, so help for language
	/// index 1 becomes op domain + "en/" + "client/help".
	/// </summary>
	protected const string					m_helpSuffix				= "client/help";
	protected const string					m_creditSuffix				= "client/staffroll";
	/// <summary>
	/// This suffix is the one placed before the language folder: mp domain + "magnapedia/" + "en/".
	/// </summary>
	protected const string					m_magnaSuffix				= "magnapedia/";
	protected const string					m_useragreeSuffix			= "client/useragreement";
	protected const string					m_newsSuffix				= "client/news";
	public const string						stKCTimeZone				= "Asia/Tokyo";

	/// <summary>
	/// This array is indexed by (int)MLTable.Language, so its order must match that enum and
	/// m_langLocale. With nine entries, any language value outside 0..8 throws
	/// IndexOutOfRangeException in SetOperateDomainInfo.
	/// </summary>
	protected static readonly string[]		m_langPrefix = 
	{
		"jp/",
		"en/",
		"sc/",
		"tc/",
		"kr/",
		"fr/",
		"de/",
		"es/",
		"pr/",
	};
	
	/// <summary>
	/// This array runs parallel to m_langPrefix by index. Index 1 gives folder "en/" and locale
	/// "en_US", and index 2 gives "sc/" and "zh_CN".
	/// </summary>
	protected static readonly string[]		m_langLocale = 
	{
		"ja_JP",
		"en_US",
		"zh_CN",
		"zh_TW",
		"ko_KR",
		"fr_FR",
		"de_DE",
		"es_ES",
		"pt_BR",		
	};


	/// <summary>
	/// プレフィッススURL
	/// </summary>
	public static string					stPrefixURL					= string.Empty;
	/// <summary>
	/// 認証方法プレフィックスURL
	/// </summary>
	public static string					stPrefixAuthURL				= string.Empty;
	/// <summary>
	/// プロキシ
	/// </summary>
	public static string					HttpProxyAddr				= string.Empty;
	/// <summary>
	/// 認証ホスト
	/// </summary>
	public static string					stAuthHost					= string.Empty;
	/// <summary>
	/// ホスト情報文字列
	/// </summary>
	public static string					stHostIdentifier			= string.Empty;
	/// <summary>
	/// URLエンコーディングするか
	/// </summary>
	public static bool						IsURLEncoding				= false;
	/// <summary>
	/// ビルドバージョンを含めるフラグ(SER5_5_1_108)
	/// </summary>
	public static bool						bBuildVersion				= true;
	/// <summary>
	/// 認証URL
	/// </summary>
	public static string					stAuthURL					= string.Empty;
	/// <summary>
	/// 基本URL
	/// </summary>
	public static string					stBaseURL					= string.Empty;
	/// <summary>
	/// 接続先FQDN
	/// </summary>
	public static string					stActFqdn					= string.Empty;
	/// <summary>
	/// 接続時のFQDN
	/// </summary>
	public static string					stSimFqdn					= string.Empty;
	/// <summary>
	/// 接続ポート
	/// </summary>
	public static string					stActPort					= string.Empty;
	/// <summary>
	/// バンドルURL
	/// </summary>
	public static string					stBundleURL					= string.Empty;
	/// <summary>
	/// バンドルURLフルパス
	/// </summary>
	public static string					stBundleURLFull				= string.Empty;
	/// <summary>
	/// 運用ドメイン
	/// </summary>
	public static string					stOpURL						= string.Empty;
	/// <summary>
	/// ヘルプURL
	/// </summary>
	public static string					stHelpURL					= string.Empty;
	/// <summary>
	/// ロケール
	/// </summary>
	public static string					stLocale					= string.Empty;
	/// <summary>
	/// マグナ言語URL
	/// </summary>
	public static string					stMagnaURL					= string.Empty;
	/// <summary>
	/// クレジットURL
	/// </summary>
	public static string					stCreditURL					= string.Empty;
	/// <summary>
	/// 利用規約URL
	/// </summary>
	public static string					stUseragreeURL				= string.Empty;
	/// <summary>
	/// お知らせURL
	/// </summary>
	public static string					stNewsURL					= string.Empty;
	/// <summary>
	/// タイムアウト
	/// </summary>
	public static int						iTimeout					= 48000;
	/// <summary>
	/// バッファサイズ
	/// </summary>
	public static int						iBufferSize					= 1024;
	/// <summary>
	/// Expect:100continue利用フラグ、ヘッダ設定、更新する場合は、有効化しないとだめ
	/// </summary>
	public static bool						bExpect100ContinueFlg		= false;
	/// <summary>
	/// ユーザ認識ID
	/// </summary>
	public static string					stKCID						= string.Empty;
	/// <summary>
	/// パスワード
	/// </summary>
	public static string					stPassword					= string.Empty;
	/// <summary>
	/// ワールドID
	/// </summary>
	public static int						worldID						= 1;
	/// <summary>
	/// シリアルID
	/// </summary>
	public static string					serialID					= string.Empty;
	/// <summary>
	/// ユーザID
	/// </summary>
	public static int						userID						= 0;
	/// <summary>
	/// 接続時の回線種別
	/// </summary>
	public static int						connectType					= 1;
	/// <summary>
	/// CreateHeader reads world, credentials, server type and language through this shared
	/// instance.
	/// </summary>
	public static UserPreferences			UserPrefs					= new UserPreferences();
	public static Hashtable					hsHeader					= new Hashtable();
	/// <summary>
	/// The constructor runs Init, so the settings table is filled as soon as the class is first
	/// used.
	/// </summary>
	public static ServerPreferences			ServerPrefs					= new ServerPreferences();
	/// <summary>
	/// This holds LORMENIA only until CreateHeader overwrites it with the type returned by
	/// UserPrefs.
	/// </summary>
	public static ServerPreferences.Type	ServerPrefsType				= ServerPreferences.Type.LORMENIA;

	/// <summary>
	/// サーバヘッダー作成
	/// </summary>
	public static void CreateHeader()
	{		
		// Each getter reads PlayerPrefs and falls back to the UserPreferences field default when
		// the key is absent, for example world 0 and empty KCID and password.
		worldID						= UserPrefs.GetWorldID();
		stKCID						= UserPrefs.GetKCID();
		stPassword					= UserPrefs.GetPassword();
		// The type has to be assigned before GetSettings below and before SetOperateDomainInfo,
		// because both index the settings table with this static.
		ServerPrefsType				= UserPrefs.GetServerPrefsType();

		// GetSettings indexes the array directly. Type.MAX is outside its length and throws, and
		// an empty slot would return null and fail on the next line.
		ServerPreferences.Settings	settings = ServerPrefs.GetSettings(ServerPrefsType);

		stPrefixURL					= settings.m_prefix;
		stPrefixAuthURL				= settings.m_authPrefix;
		HttpProxyAddr				= settings.m_proxy;
		stAuthHost					= settings.m_auth;
		IsURLEncoding				= settings.m_encoding;
		
		// This is the enum name, for example "RELEASE".
		stHostIdentifier			= ServerPrefsType.ToString();
		stAuthURL					= stPrefixAuthURL + stAuthHost + stServerSuffix;

		// This must come after the ServerPrefsType assignment, since SetOperateDomainInfo looks up
		// settings with that static rather than with a parameter.
		SetOperateDomainInfo( UserPrefs.GetLanguage() );

		// userID stays -1 until SetAuthInfo stores the id returned by login. connectType is reset
		// to 1 on every call.
		userID						= -1;
		connectType					= 1;
	}

	/// <summary>
	/// セッションに必要な情報を設定する
	/// </summary>
	public static void SetAuthInfo( int userId , string simFqdn , string actFqdn , string actPort , string serial )
	{
		// Only the sim FQDN goes into stBaseURL, as stPrefixURL + simFqdn + "/socialsv/". If
		// CreateHeader has not run, stPrefixURL is still empty and the URL starts with the bare
		// host.
		userID								= userId;
		stBaseURL							= stPrefixURL + simFqdn + stServerSuffix;
		
		stSimFqdn							= simFqdn;
		stActFqdn							= actFqdn;
		stActPort							= actPort;
		serialID							= serial;

		// This is called last, after every session field above is assigned.
		LormeniaNoahHandler.GetInstance().OnLogin();
	}
	
	//--------------------------------
	
	public static void SetOperateDomainInfo( MLTable.Language lng )
	{
		// This can be called on its own after a language change. It recomputes every
		// language-dependent URL from the current ServerPrefsType entry.
		ServerPreferences.Settings	settings = ServerPrefs.GetSettings(ServerPrefsType);
		string lngPath = m_langPrefix[ (int)lng ];

		// For language index 1 this gives op domain + "en/" + "client/". The next lines follow the
		// same pattern except the magna URL.
		stOpURL				= settings.m_opDomain + lngPath + m_infoSuffix;
		stHelpURL			= settings.m_opDomain + lngPath + m_helpSuffix;
		stCreditURL			= settings.m_opDomain + lngPath + m_creditSuffix;
		stMagnaURL			= settings.m_mpDomain + m_magnaSuffix + lngPath;
		stUseragreeURL		= settings.m_opDomain + lngPath + m_useragreeSuffix;
		stNewsURL			= settings.m_opDomain + lngPath + m_newsSuffix;
		// The locale comes from the parallel table at the same index as lngPath.
		stLocale			= m_langLocale[ (int)lng ];
	}
	
	/// <summary>
	/// This is a thin wrapper over PlayerPrefs. The fields below serve only as defaults passed to
	/// PlayerPrefs.Get*, and setters write PlayerPrefs without updating them. Setters do not flush
	/// to disk, so Save has to be called to do that.
	/// </summary>
	public class UserPreferences
	{
		public const string			m_keyKCID					= "KCID";
		public const string			m_keyPassword				= "Password";
		public const string			m_keyUUID					= "UUID";
		public const string			m_keyLanguage				= "Language";
		public const string			m_keyDeviceType				= "DeviceType";
		public const string			m_keyReadedPolicy			= "ReadedPolicy";
		public const string			m_keyFirstSequence			= "FirstSequence";
		public const string			m_keyWorldID				= "WorldID";
		public const string			m_keyWorldName				= "WorldName";
		public const string			m_keyVolumeMaster			= "VolumeMaster";
		public const string			m_keyVolumeSE				= "VolumeSE";
		public const string			m_keyVolumeBGM				= "VolumeBGM";
		public const string			m_keyPushSettings			= "PushSettings";
		public const string			m_keySynAnimPlayFlag		= "SynAnimPlayFlag";
		public const string			m_keyCardPackDrawAnimPlayFlag
																= "CardPackDrawAnimPlayFlag";
		/// <summary>
		/// The stored key string differs from the constant's name. Existing saved data lives under
		/// these strings, so changing any value here loses the stored setting.
		/// </summary>
		public const string			m_keyCardLoadingLoadFirst	= "CardLoadingFadeFirst";
		public const string			m_keyUsefulNotice			= "UsefulNotice";
		public const string			m_keyDispSimpleMap			= "DispSimpleMap";
		public const string			m_keyServerPrefsType		= "ServerPrefsType";
		/// <summary>
		/// The stored key is the literal "Season1", not the word SeasonName.
		/// </summary>
		public const string			m_keySeasonName				= "Season1";
		public const string			m_keyNoahReviewDisplayCount	= "NoahReviewDisplayCount";
		public const string			m_keyCustomServerPrefix		= "CustomServerPrefix";
		public const string			m_keyCustomServerAuthPrefix	= "CustomServerAuthPrefix";
		public const string			m_keyCustomServerAddr		= "CustomServerAddr";
		public const string			m_keyCustomBundleVersion	= "CustomBundleVersion";
		public const string			m_keyAnimationLogSpeed		= "AnimationLogSpeed";
		/// <summary>
		/// The three push flags share one int stored under PushSettings: Enemy is bit value 1,
		/// Resource 2 and Login 4.
		/// </summary>
		public const int			PushMask_Enemy				= 1 << 0;
		public const int			PushMask_Resource			= 1 << 1;
		public const int			PushMask_Login				= 1 << 2;

		public int					m_device_type				= 0;
		public int 					m_readedPolicy				= 0;
		public int					m_firstSequence				= 0;		
		public string				m_kcID						= string.Empty;
		public string				m_password					= string.Empty;
		public string				m_uuid						= string.Empty;			
		public int					m_language					= -1;
		public int					m_worldID					= 0;
		public string				m_worldName					= string.Empty;
		public string				m_seasonName				= string.Empty;
		public float				m_volumeMaster				= 0.5f;
		public float				m_volumeSE					= 0.5f;
		public float				m_volumeBGM					= 0.5f;
		public int					m_pushSettings				= 0;
		public int					m_synAnimPlayFlag			= 1;
		public int					m_cardPackDrawAnimPlayFlag	= 1;
		public int					m_cardLoadingLoadFirst		= 1;
		public int					m_usefulNotice				= 1;
		public int					m_dispSimpleMap				= 0;
		/// <summary>
		/// This is the default server type as an int, but GetServerPrefsType does not read it.
		/// </summary>
		public int					m_serverPrefsType			= (int)ServerPreferences.Type.LORMENIA;
		public int					m_noahReviewDisplayCount	= 0;
		public string				m_customServerPrefix		= "http://";
		public string				m_customServerAuthPrefix	= "http://";
		public string				m_customServerAddr			= "10.25.160.21";
		public string				m_customBundleVersion		= BuildTime.LORMENIA_BUNDLE_VERSION;
		public int					m_animationLogSpeed			= 0;

		/// <summary>
		/// constructor.
		/// </summary>
		public UserPreferences()
		{
			// The constructor repeats the initializers so credentials start empty.
			m_kcID = string.Empty;
			m_password = string.Empty;
		}
		public int GetReadedPolicy() 
		{ 
			// PlayerPrefs.GetInt returns the second argument when the key has never been set, so
			// the default here is 0.
			return PlayerPrefs.GetInt(m_keyReadedPolicy, m_readedPolicy);
		}
		public void SetReadedPolicy(int value)
		{
			PlayerPrefs.SetInt(m_keyReadedPolicy, value);
		}
	
		public int GetFirstSequence() 
		{ 
			return PlayerPrefs.GetInt( m_keyFirstSequence, m_firstSequence ); 
		}		
		public void SetFirstSequence( int value ) 
		{ 
			PlayerPrefs.SetInt( m_keyFirstSequence, value );
		}

		public	string GetKCID() 
		{ 
			return PlayerPrefs.GetString( m_keyKCID, m_kcID );
		}
		public void SetKCID( string str )
		{
			PlayerPrefs.SetString( m_keyKCID, str );
		}
		public string GetPassword() 
		{
			return PlayerPrefs.GetString( m_keyPassword, m_password );
		}
		public void SetPassword( string str )
		{
			PlayerPrefs.SetString( m_keyPassword, str );
		}
		public string GetUUID( )
		{
			return PlayerPrefs.GetString( m_keyUUID, m_uuid );
		}
		// we should not call save every time.
		public void SetUUID(string str )
		{
			PlayerPrefs.SetString( m_keyUUID, str ); 
		}
		public MLTable.Language GetLanguage() 
		{ 
			// When no language is stored, this falls back to AppGlobal's default. The stored int
			// is cast straight to the enum, and SetOperateDomainInfo then uses it as an array
			// index.
			return (MLTable.Language)PlayerPrefs.GetInt( m_keyLanguage, AppGlobal.GetSystem2GameDefLanguage() ); 
		}
		public void SetLanguage( MLTable.Language lng )
		{
			PlayerPrefs.SetInt( m_keyLanguage, (int)lng );
		}
		public int GetDeviceType() 
		{ 
			return PlayerPrefs.GetInt(m_keyDeviceType, m_device_type); 
		}
		public void SetDeviceType()
		{
			int type = 0;
			PlayerPrefs.SetInt(m_keyDeviceType, type);
		}
		/// <summary>
		/// This returns true when the stored device type is one of the three listed values, or when
		/// SystemInfo.systemMemorySize (in MB) is 512 or less. For example, type 0 on a 2048 MB
		/// device gives false, and type 0 on 512 MB gives true.
		/// </summary>
		public bool IsLowMemory()
		{
			int type = GetDeviceType();
			if (type == 204 ||
				type == 102 ||
				type == 300) {
				return true;
			}

			if (SystemInfo.systemMemorySize <= 512) {
				return true;
			}

			return false;
		}
		public int GetWorldID() 
		{ 
			return PlayerPrefs.GetInt( m_keyWorldID, m_worldID ); 
		}
		public void SetWorldID( int id )
		{
			PlayerPrefs.SetInt( m_keyWorldID, id );
		}
		public string GetWorldName() 
		{ 
			return PlayerPrefs.GetString( m_keyWorldName, m_worldName ); 
		}
		public void SetWorldName( string name )
		{
			PlayerPrefs.SetString( m_keyWorldName, name );
		}
		public string GetSeasonName() 
		{ 
			return PlayerPrefs.GetString( m_keySeasonName, m_seasonName ); 
		}
		public void SetSeasonName( string season_name )
		{
			PlayerPrefs.SetString( m_keySeasonName, season_name );
		}
		public float GetVolumeMaster()
		{
			return PlayerPrefs.GetFloat( m_keyVolumeMaster, m_volumeMaster );
		}
		public void SetVolumeMaster( float vol )
		{
			PlayerPrefs.SetFloat( m_keyVolumeMaster, vol );
		}
		public float GetVolumeSE()
		{
			return PlayerPrefs.GetFloat( m_keyVolumeSE, m_volumeSE );
		}
		public void SetVolumeSE( float vol )
		{
			PlayerPrefs.SetFloat( m_keyVolumeSE, vol );
		}
		public float GetVolumeBGM()
		{
			return PlayerPrefs.GetFloat( m_keyVolumeBGM, m_volumeBGM );
		}
		public void SetVolumeBGM( float vol )
		{
			PlayerPrefs.SetFloat( m_keyVolumeBGM, vol );
		}
		public int GetPushSettings() 
		{ 
			return PlayerPrefs.GetInt(m_keyPushSettings, m_pushSettings); 
		}
		// Push設定の変更フォーム用、共通処理
		public void SetPush( bool on, int bitmask )
		{
			// This is a read-modify-write: clear the masked bits, then set them when on. For
			// example, stored 5 (Enemy and Login) with SetPush(false, 4) gives 5 & ~4 = 1, and
			// SetPush(true, 2) then gives 1 | 2 = 3.
			int push_settings = GetPushSettings();
			push_settings &= ~bitmask;
			push_settings |= on ? bitmask : 0;

			PlayerPrefs.SetInt(m_keyPushSettings, push_settings);
		}
		public bool GetPush( int bitmask )
		{
			int push_settings = GetPushSettings();
			// For a mask with several bits, this yields true if any one of them is set.
			return (push_settings & bitmask) != 0 ? true : false;
		}
		public bool GetPushEnemy()
		{
			return GetPush( PushMask_Enemy );
		}
		public void SetPushEnemy( bool on )
		{
			SetPush( on, PushMask_Enemy );
		}
		public bool GetPushResource()
		{
			return GetPush( PushMask_Resource );
		}
		public void SetPushResource( bool on )
		{
			SetPush( on, PushMask_Resource );
		}
		public bool GetPushLogin()
		{
			return GetPush( PushMask_Login );
		}
		public void SetPushLogin( bool on )
		{
			SetPush( on, PushMask_Login );
		}

		public bool GetSynAnimPlayFlag()
		{
			// Only a stored value of exactly 1 counts as on, so 0, 2 or -1 all read as false. The
			// other flag getters below follow the same rule.
			int is_play_anim = PlayerPrefs.GetInt(m_keySynAnimPlayFlag, m_synAnimPlayFlag);
			return is_play_anim == 1 ? true : false;
		}
		public void SetSynAnimPlayFlag(bool is_play_anim)
		{
			PlayerPrefs.SetInt(m_keySynAnimPlayFlag, is_play_anim ? 1 : 0);
		}

		/// <summary>
		/// カード引き演出のオンオフ設定
		/// </summary>
		public bool GetCardPackDrawAnimPlayFlag()
		{
			int is_play_anim = PlayerPrefs.GetInt(m_keyCardPackDrawAnimPlayFlag, m_cardPackDrawAnimPlayFlag);
			return is_play_anim == 1 ? true : false;
		}
		public void SetCardPackDrawAnimPlayFlag(bool is_play_anim)
		{
			PlayerPrefs.SetInt(m_keyCardPackDrawAnimPlayFlag, is_play_anim ? 1 : 0);
		}

		/// <summary>
		/// カード画像フェードを優先するか否か
		/// </summary>
		public bool GetCardLoadingLoadFirst()
		{
			int is_performance_first = PlayerPrefs.GetInt(m_keyCardLoadingLoadFirst, m_cardLoadingLoadFirst);
			return is_performance_first == 1 ? true : false;
		}
		public void SetCardLoadingLoadFirst(bool is_performance_first)
		{
			PlayerPrefs.SetInt(m_keyCardLoadingLoadFirst, is_performance_first ? 1 : 0);
		}

		public int GetUsefulNotice() 
		{ 
			return PlayerPrefs.GetInt(m_keyUsefulNotice, m_usefulNotice); 
		}
		public void SetUsefulNotice( int f )
		{
			PlayerPrefs.SetInt( m_keyUsefulNotice, f );
		}
		/// <summary>
		/// シンプルマップ表示フラグ
		/// </summary>
		public int GetDispSimpleMap() 
		{ 
			return PlayerPrefs.GetInt(m_keyDispSimpleMap, m_dispSimpleMap); 
		}
		/// <summary>
		/// シンプルマップ表示フラグ
		/// </summary>
		public void SetDispSimpleMap( int f )
		{
			PlayerPrefs.SetInt( m_keyDispSimpleMap, f );
		}
		public int GetNoahReviewDisplayCount() 
		{ 
			return PlayerPrefs.GetInt(m_keyNoahReviewDisplayCount, m_noahReviewDisplayCount); 
		}
		public void SetNoahReviewDisplayCount( int f )
		{
			PlayerPrefs.SetInt( m_keyNoahReviewDisplayCount, f );
		}
		/// <summary>
		/// 戦闘ログ速度
		/// </summary>
		public int GetAnimationLogSpeed()
		{
			return PlayerPrefs.GetInt(m_keyAnimationLogSpeed, m_animationLogSpeed);
		}
		/// <summary>
		/// 戦闘ログ速度
		/// </summary>
		public void SetAnimationLogSpeed(int f)
		{
			PlayerPrefs.SetInt(m_keyAnimationLogSpeed, f);
		}
		public ServerPreferences.Type GetServerPrefsType()
		{
			// This returns the RELEASE constant without reading m_keyServerPrefsType, so
			// CreateHeader selects the RELEASE settings entry.
			return ServerPreferences.Type.RELEASE;
		}
		public void SetServerPrefsType( ServerPreferences.Type type )
		{
			PlayerPrefs.SetInt( m_keyServerPrefsType, (int)type );
		}
		/// <summary>
		/// カスタムサーバ：ドメインプレフィックス
		/// </summary>
		public string GetCustomServerPrefix()
		{
			return string.Empty;
		}
		public void SetCustomServerPrefix( string str )
		{
			PlayerPrefs.SetString( m_keyCustomServerPrefix, str );
		}
		/// <summary>
		/// カスタムサーバ：認証ドメインプレフィックス
		/// </summary>
		public string GetCustomServerAuthPrefix()
		{
			return string.Empty;
		}
		public void SetCustomServerAuthPrefix( string str )
		{
			PlayerPrefs.SetString( m_keyCustomServerAuthPrefix, str );
		}
		/// <summary>
		/// カスタムサーバ：ホスト名
		/// </summary>
		public string GetCustomServerAddr()
		{
			return string.Empty;
		}
		public void SetCustomServerAddr( string str )
		{
			PlayerPrefs.SetString( m_keyCustomServerAddr, str );
		}
		/// <summary>
		/// カスタムサーバ：バンドルバージョン
		/// </summary>
		public string GetCustomBundleVersion()
		{
			return string.Empty;
		}
		public void SetCustomBundleVersion( string str )
		{
			PlayerPrefs.SetString( m_keyCustomBundleVersion, str );			
		}
		/// <summary>
		/// clear presis keys
		/// </summary>
		public void Clear()
		{
			// This removes only the credential, first-sequence, UUID and review-count keys;
			// volumes, language, push and other settings stay. It does not call Save, and it also
			// calls BundleInfo.DeleteUUID.
			PlayerPrefs.DeleteKey( m_keyKCID );
			PlayerPrefs.DeleteKey( m_keyPassword );
			PlayerPrefs.DeleteKey( m_keyFirstSequence );
			PlayerPrefs.DeleteKey( m_keyUUID );
			PlayerPrefs.DeleteKey( m_keyNoahReviewDisplayCount );

			BundleInfo.DeleteUUID();
		}
		public void Save()
		{
			// This flushes all pending PlayerPrefs writes to persistent storage.
			PlayerPrefs.Save();	
		}


	}
}


/// <summary>
/// サーバ通信で使用する定数
/// </summary>
public class ServerConst
{
	/// <summary>
	/// Zero means success, and RES_SUCCEED and ERROR_CODE.NONE/SUCCESS are aliases of it.
	/// </summary>
	public const int COMPLETE_CODE				=  0;
	/// <summary>
	/// GetUnknownErrorCode returns this value, which pairs with GetUnknownErrorMessage.
	/// </summary>
	public const int UNKNOWN_CODE				= -5;
	public const string UNKNOWN_MESSAGE			= "A connection error occurred"; 
	public const int RES_SUCCEED				= COMPLETE_CODE;

	/// <summary>
	/// res_code の値 (CheckResultCode の戻り値と比べるので int 定数)
	/// </summary>
	public static class ERROR_CODE
	{
		public const int NONE					= COMPLETE_CODE;
		public const int SUCCESS				= COMPLETE_CODE;
	}

	/// <summary>
	/// Members take implicit values in declaration order, starting with UNKNOWN = 0. Inserting a
	/// member anywhere but the end shifts the number of every later member.
	/// </summary>
	public enum RESPONSE_TYPE
	{
		UNKNOWN,
		DebugAuth,
		BasePlayerLogin,
		BasePlayerLogout,
		SimGotoCity,
		SimCityTileBuild,
		SimCityTileMove,
		SimCityTileTouch,
		SimCityTileDestroy,
		SimCityTileRemove,
		SimCityTileLeave,
		SimCityTileDetail,
		SimCityTileAreaSet,
		SimCityAreaOpen,
		SimCityRoadBuild,
		SimCityBuildImmediate,
		SimCityWorkersHouse,
		SimMonsterLairBattle,
		SimFieldMap,
		SimFieldMapDetail,
		SimFieldBookmarkDelete,
		SimRuinsCheck,
		SimFortressBuild,
		SimShopPackGacha,
		SimShopPackGachaExec,
		SimShopPackGachaList,
		SimMonsterDelete,
		SimUnitTaskView,
		SimReportUserReportList,
		SimReportBattleDetail,
		SimUnitEditStarter,
		SimUnitEditUpdater,
		SimUnitEditSkillUpdater,
		SimQuestStarter,
		SimQuestUpdater,
		SimSupportStarter,
		SimSupportUpdater,
		SimSupportRank,
		SimMailStarter,
		SimMailUpdater,
		SimSkitStarter,
		SimCommanderEmployList,
		SimCommanderEmployAdd,
		SimCommanderEmployDetail,
		SimFieldMonsterView,
		SimFieldBattleMarchConfirm,
		SimFieldBattleMarch,
		SimActUIResult,
		SimShopSpecialSelect,
		SimShopSpecialPurchase,
		SimAuctionMonsterSellList,
		SimAuctionBid,
		SimAuctionImediateKnockDown,
		SimAuctionBiddingList,
		SimAuctionUserMonster,
		SimAuctionSell,
		SimAuctionSellCancel,
		SimAuctionCommissionFee,
		SimPresentList,
		SimPresentGetConfirm,
		SimPresentGet,
		SimRankingList,
		SimRuinsList,
		SimRuinsHelpReq,
		SimRuinsGetPrize,
		SimAlliance,
		SimAllianceMember,
		SimAllianceManage,
		SimAllianceBBSJoinReq,
		SimAllianceBBSJoinReqAccept,
		SimAllianceBBSJoinReqDeny,
		SimAllianceBBSJoinReqCancel,
		SimAllianceJoinReq,
		SimAllianceJoinReqCancel,
		SimAllianceLeaveReq,
		SimAllianceLeaveReqCancel,
		SimAllianceJoinReqAccept,
		SimAllianceJoinReqDeny,
		SimAllianceLeaveReqAccept,
		SimAllianceLeaveReqDeny,
		SimAllianceLeaderMenu,
		SimAllianceLeaderChangeReq,
		SimAllianceSubleaderMenu,
		SimAllianceSubleaderSet,
		SimAllianceSubleaderClear,
		SimAllianceMemberBanishMenu,
		SimAllianceMemberBanishExec,
		SimAllianceRecruit,
		SimAllianceManageDungeon,
		SimAllianceManageDungeonRelease,
		SimAllianceManageSlave,
		SimAllianceManageSlaveRelease,
		SimAllianceNameChange,
		SimAllianceCommentSet,
		SimAllianceBbs,
		SimAllianceBbsNewThread,
		SimAllianceBbsThread,
		SimAllianceBbsRes,
		SimAllianceBbsDeleteMessage,
		SimAllianceBbsDeleteThread,
		SimAllianceJoinBbs,
		SimAllianceJoinBbsNewThread,
		SimAllianceJoinBbsThread,
		SimAllianceJoinBbsRes,
		SimAllianceJoinBbsDeleteMessage,
		SimAllianceJoinBbsDeleteThread,
		SimAllianceJoinBbsTranslate,
		SimAllianceWorldBbs,
		SimAllianceWorldBbsNewThread,
		SimAllianceWorldBbsThread,
		SimAllianceWorldBbsRes,
		SimAllianceWorldBbsDeleteMessage,
		SimAllianceWorldBbsDeleteThread,
		SimAllianceWorldBbsTranslate,
		SimAllianceWorldBbsReport,
		SimAllianceJoinBbs_BbsJoinManage,
		SimAllianceJoinBbs_BbsJoinRelease,
		SimAllianceJoinBbs_BbsJoinList,
		SimCPShopSelect,
		SimCPShopExec,
		SimShopPackCollection,
		SimShopPackHistory,
		SimAllianceReportList,
		ActionStarter,
		SimUserProfile,
		SimAllianceInviteReq,
		SimAllianceInviteReqCancel,
		SimAllianceInviteReqAccept,
		SimAllianceInviteReqDeny,
		SimProfileTerritory,
		HomeSelect,
		SimJobSelectList,
		SimJobSelect,
		SimJobRebirth,
		EnterArea,
		SimReportUserReportLook,
		SimAllianceDonate,
		RegistAccount,
		RegistUser,
		SimFieldBookmarkRegist,
		WorldList,
		WorldSelect,
		SimReportAllianceReportLook,
		SimCastleBesieged,
		SimTrade,
		SimActplayTop,
		SimActplayInventory,
		SimActplayItemEquipSet,
		SimActplayItemEquipMenu,
		SimActplaySkillSetMenu,
		SimActplaySkillSetExec,
		SimActplayJobChangeMenu,
		SimActplayJobChangeExec,
		SimActplayItemSell,
		SimActplayItemCombineMenu,
		SimActplayItemCombineGemSet,
		ShowPolicy,
		AgreePolicy,
		KCIDInput,
		Auth,
		OpeningPack,
		JobDecision,
		SimUserProfileItem,
		SimMakeCastle,
		SimBallista,
		LoginBonus,
		PasswordChange,
		PasswordReissue,
		AccountChange,
		MailAddressEdit,
		OpeningActplay,
		MyPageRead,
		MyPageRegist,
		SimAllianceBbsTranslate,
		SimCpProductListApple,
		SimCpBuyApple,
		SimCpPoolAddApple,
		SimSendFeed,
		SeqStartupCheck,
		SimPresentMultiGetConfirm,
		SimPresentMultiGet,
		SimProfileUserSetting,
		SimArena,
		SimArenaDuelList,
		SimArenaBattle,
		SimArenaReportBattleDetail,
		SimArenaReportList,
		SimArenaPrize,
		PushNotificationUpdate,
		PushNotificationManage,
		KCIDRecommend,
		SimPresentDelete,
		SimCommanderEmploymentList,
		SimCommanderEmploymentExec,
		SimHistoryBookDetail,
		SimEpiloguePlay,
		SimAllianceRegionList,
		SimAllianceNationList,
		SimAllianceNationRegist,
		SimArenaDuelEntry,
		SimArenaRaidList,
		SimArenaRaidBattle,
		SimArenaRaidReportList,
		SimArenaRaidReportBattleDetail,
		SimShopPackGachaBoxList,
		SimShopPackGachaBoxUpdateList,
		SimArenaExamList,
		SimArenaExamBattle,
		SimArenaExamReportList,
		SimArenaExamReportBattleDetail,
		SimArenaUnitEntry,
		SimArenaNoReadNum,
		SimArenaDebrisRaidList,
		SimArenaDebrisRaidBattle,
		SimArenaDebrisRaidReportList,
		SimArenaDebrisRaidReportBattleDetail,
		SimExecutiveEmployList,
		SimExecutiveEmployAdd,
		SimExecutiveEmployDel,
	}

	public static int GetUnknownErrorCode()
	{
		return UNKNOWN_CODE;
	}

	public static string GetUnknownErrorMessage()
	{
		// The text is looked up in the localization table. The English constant is returned when
		// the lookup yields null or an empty string.
		string message = MLTable.GetString(814);

		if (message == null || message.Length <= 0)
		{
			return UNKNOWN_MESSAGE;
		}
		
		return message;
	}
}


/// <summary>
/// レスポンス系クラス
/// </summary>
public class CIResponse
{
	/// <summary>
	/// A new response reads as success with no error text.
	/// </summary>
	public int								res_code			= 0;
	public string							error				= string.Empty;
	/// <summary>
	/// Left unassigned, this is RESPONSE_TYPE.UNKNOWN, the enum's zero value.
	/// </summary>
	public ServerConst.RESPONSE_TYPE		type;

	/// <summary>
	/// レスポンス系クラス
	/// </summary>
	public CIResponse()
	{
		res_code				= ServerConst.COMPLETE_CODE;
		error					= string.Empty;
	}
	/// <summary>
	/// レスポンス系クラス
	/// </summary>
	public CIResponse( int rcode, string emes)
	{
		res_code				= rcode;
		error					= emes;
	}
}

public class CIResponseEX : CIResponse
{
	public CIResponseEX() : base()
	{
	}
	
	/// <summary>
	/// The body is empty, so a subclass that does not override Parse ignores the dictionary.
	/// </summary>
	public virtual void Parse(System.Collections.Generic.Dictionary<string,object> _dic)
	{
	}
}


/// <summary>
/// サーバ システム設定 ( サーバ接続先に関する設定 )
/// - 各プラットフォーム(iOS, Android など) のサーバ接続先を管理する
///
/// [編集者様へ] このファイルを編集する際は ServerPrefsType や ServerPrefs.Settings 等に関係する
///            プログラムソースがあるかもしれませんので、プログラマにご確認ください。
/// </summary>
public class ServerPreferences
{
	/// <summary>
	/// The table is indexed by (int)Type and sized by Type.MAX.
	/// </summary>
	protected Settings[]		m_settings;

	//-- prefix at android, external release(PRODUCTION)
	protected readonly string	m_opDomain		= "http://info.game-portal.example/";
	/// <summary>
	/// Only the SITETEST entry uses the two test domains; every other entry uses m_opDomain and
	/// m_mpDomain.
	/// </summary>
	protected readonly string	m_opTestDomain	= "http://infocheck.game-portal.example/";
	// --prefix at android, external release with magna
	protected readonly string	m_mpDomain		= "http://p.game-portal.example/";	
	protected readonly string	m_mpTestDomain	= "http://ptest.game-portal.example/";	
	

	public ServerPreferences()
	{
		// Init runs here, so GetSettings works as soon as an instance exists.
		Init();
	}
	
	public void Init()
	{
		// Every slot from NONE through CUSTOM is filled below, and MAX only sets the length. A new
		// Type member needs its own entry here, or GetSettings returns null for it.
		m_settings = new Settings[ (int)Type.MAX ];

		// The arguments are: base prefix, auth prefix, host, proxy, op domain, mp domain, URL
		// encoding. The proxy is empty and encoding is false in every entry.
		m_settings[ (int)Type.NONE ]
				= new Settings(	"http://", "http://", "10.25.160.21", string.Empty	,m_opDomain ,m_mpDomain , false );
		m_settings[ (int)Type.LOCALTEST ]
				= new Settings(	"http://", "http://", "localhost:8080", string.Empty		,m_opDomain ,m_mpDomain , false );
		m_settings[ (int)Type.LORMENIA ]
				= new Settings(	"http://", "http://", "10.25.160.21", string.Empty			,m_opDomain ,m_mpDomain , false );
		m_settings[ (int)Type.LORMENIA2 ]
				= new Settings(	"http://", "http://", "10.25.160.25", string.Empty			,m_opDomain ,m_mpDomain , false );
		// リリース環境
		m_settings[ (int)Type.RELEASE ]
				= new Settings(	"http://", "https://", "common.game-portal.example", string.Empty	,m_opDomain ,m_mpDomain , false );
		// The RELEASE, STAGING, CHECK, SITETEST and PAYTEST entries use https only for the auth
		// prefix. The session base URL built in SetAuthInfo still uses http.
		m_settings[ (int)Type.STAGING ]
				= new Settings(	"http://", "https://", "stg-01.game-portal.example", string.Empty	,m_opDomain ,m_mpDomain , false );
		m_settings[ (int)Type.CHECK ]
				= new Settings(	"http://", "https://", "stg-02.game-portal.example", string.Empty	,m_opDomain ,m_mpDomain , false );
		m_settings[ (int)Type.VELMERIA ]
				= new Settings(	"http://", "http://", "10.25.25.34:8080", string.Empty		,m_opDomain ,m_mpDomain , false );
		m_settings[ (int)Type.RENVETOR ] 
				= new Settings(	"http://", "http://", "10.25.26.154:8080", string.Empty		,m_opDomain ,m_mpDomain , false );
		m_settings[ (int)Type.TGS ]
				= new Settings(	"http://", "http://", "203.0.113.10", string.Empty		,m_opDomain ,m_mpDomain , false );
		// stg-01のデバッグメニューはテストマーク付き情報サーバへそそげ
		m_settings[ (int)Type.SITETEST ]
				= new Settings(	"http://", "https://", "stg-01.game-portal.example", string.Empty	,m_opTestDomain ,m_mpTestDomain , false );
		m_settings[ (int)Type.PAYTEST ]
				= new Settings(	"http://", "https://", "stg-03.game-portal.example", string.Empty	,m_opDomain ,m_mpDomain , false );
		m_settings[ (int)Type.CUSTOM ]
				= new Settings(	"http://", "http://", "10.25.160.21", string.Empty			,m_opDomain ,m_mpDomain , false );
	}

	public Settings GetSettings( Type type )
	{
		return m_settings[ (int)type ];
	}
	/// <summary>
	/// This mutates the shared Settings object in place; proxy, op and mp domains are left as they
	/// were. Statics built earlier keep their old values until CreateHeader runs again.
	/// </summary>
	public void OverwriteSetting( Type type, string prefix, string authPrefix, string auth )
	{
		Settings settings = m_settings[ (int)type ];
		settings.m_prefix = prefix;
		settings.m_authPrefix = authPrefix;
		settings.m_auth = auth;
	}
	
	/// <summary>
	/// This is a reference type, so GetSettings returns the very instance stored in the table, and
	/// changes to it affect every holder.
	/// </summary>
	public class Settings
	{
		public string 	m_prefix		= string.Empty;
		public string 	m_authPrefix	= string.Empty;
		public string 	m_auth			= string.Empty;
		public string 	m_proxy			= string.Empty;
		public string 	m_opDomain		= string.Empty;
		public string 	m_mpDomain		= string.Empty;
		/// <summary>
		/// CreateHeader copies this into IsURLEncoding.
		/// </summary>
		public bool		m_encoding;
		
		public Settings(	string prefix,
							string authPrefix,
							string auth,
							string proxy,
							string op_domain,
							string mp_domain,
							bool enc )
		{
			m_prefix		= prefix;
			m_authPrefix	= authPrefix;
			m_auth			= auth;
			m_proxy			= proxy;
			m_opDomain		= op_domain;
			m_mpDomain		= mp_domain;
			m_encoding		= enc;
		}
	}

	/// <summary>
	/// Values index the settings table, from NONE = 0 up to MAX, which equals the number of
	/// entries. New members belong before MAX.
	/// </summary>
	public enum Type
	{
		NONE			= 0,
		LOCALTEST,
		LORMENIA,
		LORMENIA2,
		RELEASE,
		STAGING,
		CHECK,
		VELMERIA,
		RENVETOR,
		TGS,
		SITETEST,
		PAYTEST,
		CUSTOM,
		MAX,
	}
}
