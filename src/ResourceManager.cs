#define OVERWRITE_UNITY_DEBUG

using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Collections.Specialized;
using System.IO;

public class ResourceManager : MonoBehaviour
{
	#region member variables

	/// <summary>
	/// When true, Update calls debugDispBundle every frame.
	/// </summary>
	public bool											m_debugDispBundle;

	protected AssetBundle								m_streamedSceneBundle;

	/// <summary>
	/// Keyed by bundle name with BundleData values in XML order; loadAssetBundles also reads it
	/// with an int, which the OrderedDictionary int indexer treats as a position, not a key.
	/// </summary>
	protected OrderedDictionary							m_assetBundles = new OrderedDictionary();

	/// <summary>
	/// Bundle names that UnloadAssetBundleAll leaves loaded; filled from m_staticBundleName in
	/// Awake.
	/// </summary>
	protected HashSet<string>							m_staticBundles;

	/// <summary>
	/// The request in flight, kept so cancelLoadAssetBundleOne can dispose it; a later download
	/// overwrites it, so only the newest one can be cancelled.
	/// </summary>
	protected WWW										m_currentWWW;

	protected float										m_progress;

	protected int										m_totalNum;

	/// <summary>
	/// m_finishNum is also the position of the next bundle for loadAssetBundles, so a resumed pass
	/// starts at the bundle that was interrupted.
	/// </summary>
	protected int										m_finishNum;

	/// <summary>
	/// null after a successful step; any text marks a failure and stops the bulk loading loops.
	/// </summary>
	protected string									m_lastErrorMessage;

	/// <summary>
	/// Paths waiting for Update to unload them; loadAssetBundle waits until this queue is empty.
	/// </summary>
	protected Queue<string>								m_unloadRequest;

	protected	bool									m_useDynamicBundle;

	/// <summary>
	/// Checked by loadAssetBundles only between bundles, and reset when a pass starts.
	/// </summary>
	protected bool										m_cancelLoad;

	/// <summary>
	/// Set by cancelLoadAssetBundleOne and read by every waitWWW loop, so one cancel ends every
	/// wait currently running; the waiting coroutine resets it.
	/// </summary>
	protected bool										m_cancelWWW;

	/// <summary>
	/// Key removed by RemoveStreamedSceneBundle.
	/// </summary>
	public static readonly string						STREAMED_BUNDLE_NAME = "Scenes";

	protected static ResourceManager					m_instance;

	private static readonly string[]					m_staticBundleName =
	{
		"BGM"
	};

	#endregion member variables

	// インスタンス取得
	#region public instance access

	public static IEnumerator WaitWWW( WWW www )
	{
		// Returns the enumerator without starting it; the caller must run it, for example with
		// StartCoroutine.
		return	m_instance.waitWWW( www );
	}

	// バージョンxmlロード
	public static System.Collections.IEnumerator LoadVersionXML( bool is_ext )
	{
		return	m_instance.loadVersionXML( is_ext );
	}

	public static System.Collections.IEnumerator LoadAssets( )
	{
		return	m_instance.loadAssets( );
	}

	// 中断
	public static void PauseLoad()
	{
		m_instance.pauseLoad();
	}

	// 再開
	public static System.Collections.IEnumerator ResumeLoad()
	{
		return	m_instance.resumeLoad(  );
	}

	// cacheのdelete
	public static void CacheClear( )
	{
		Caching.CleanCache( );
	}

	// for asset check
	public	static System.Collections.IEnumerator LoadAssetsForTest(  )
	{
		return	m_instance.loadAssetsForTest(  );
	}

	public static void DebugDispBundle( float xx, float yy )
	{
		m_instance.debugDispBundle( xx, yy );
	}

	// assetをひとつロード
	public static System.Collections.IEnumerator LoadAssetBundleOne( string bundleName )
	{
		// An unknown name gives null, since the OrderedDictionary key indexer returns null for
		// missing keys, and nothing is loaded.
		BundleData bd	= m_instance.m_assetBundles[ bundleName ] as BundleData;
		if( bd != null )
		{
			yield return m_instance.StartCoroutine( m_instance.loadAssetBundleOne( bd ) );
		}
	}

	// assetをひとつロード
	public static System.Collections.IEnumerator LoadAssetBundleOne( BundleData bd )
	{
		yield return m_instance.StartCoroutine( m_instance.loadAssetBundleOne( bd ) );
	}

	// 進捗
	public static float GetProgress( )
	{
		return	m_instance.m_progress;
	}

	// エラーメッセージ
	public static string GetLastErrorMessage( )
	{
		// とりあえず返すものはなし
		if( m_instance.m_lastErrorMessage != null )
		{
			// The raw error text stays internal; callers get only the generic message from
			// ServerConst.
			return	ServerConst.GetUnknownErrorMessage();
		}
		else
		{
			return	null;
		}
	}

	// 全体数
	public static int GetTotalNum( )
	{
		return	m_instance.m_totalNum;
	}

	// 完了数
	public static int GetFinishNum( )
	{
		return	m_instance.m_finishNum;
	}

	public static IEnumerator LoadAssetBundle( string assetPath )
	{
		return	m_instance.loadAssetBundle( assetPath );
	}

	public static void UnloadAssetBundleRequest( string assetPath )
	{
		// Only queued here; Update performs the unload and keeps objects already loaded from the
		// bundle.
		m_instance.m_unloadRequest.Enqueue( assetPath );
	}

	public static void UnloadAssetBundleImm( string assetPath, bool unloadObjects=false )
	{
		m_instance.unloadAssetBundle( assetPath, unloadObjects );
	}


	public static bool IsStaticAssetBundle( string name )
	{
		return	m_instance.m_staticBundles.Contains( name );
	}

	/// <summary>
	/// Returns the live set, so changes made by callers alter what UnloadAssetBundleAll keeps.
	/// </summary>
	public static HashSet<string> GetStaticBundles()
	{
		return	m_instance.m_staticBundles;
	}

	public static void UnloadAssetBundleAll( bool unloadObjects )
	{
		foreach( BundleData bundle_data in m_instance.m_assetBundles.Values )
		{
			if( bundle_data != null )
			{
				// 静的に確保と指定されているバンドルはunloadしない
				if( IsStaticAssetBundle( bundle_data.name ) )
				{
					continue;
				}

				if( bundle_data.bundle != null )
				{
					bundle_data.bundle.Unload( unloadObjects );
					// Entries stay in the table with bundle null, so they can be loaded again.
					bundle_data.bundle = null;
				}
			}
		}
	}

	// 全てのBundleをunload
	public static void UnloadAssetBundleComplete( )
	{
		// Unlike UnloadAssetBundleAll, static bundles are included and loaded objects are always
		// destroyed.
		foreach( BundleData bundle_data in m_instance.m_assetBundles.Values )
		{
			if( bundle_data != null )
			{
				if( bundle_data.bundle != null )
				{
					bundle_data.bundle.Unload( true );
					bundle_data.bundle = null;
				}
			}
		}

		// 街共通アセット
		if( m_instance.m_streamedSceneBundle != null )
		{
			m_instance.m_streamedSceneBundle.Unload( true );
			m_instance.m_streamedSceneBundle = null;
		}
	}

	// 動的にバンドル作るかどうか
	public static bool IsUseDynamicBundle()
	{
		return	m_instance.m_useDynamicBundle;
	}

	public static OrderedDictionary GetAssetBundlesData()
	{
		return	m_instance.m_assetBundles;
	}

	// 街共通ファイルBundle生成->街共通アセットがBundle化されたらなくします
	public static void SetStreamedSceneBundle()
	{
	}

	// 街共通ファイルBundle削除--->街共通アセットがBundle化されたらなくします
	public static void RemoveStreamedSceneBundle()
	{
		m_instance.m_assetBundles.Remove( STREAMED_BUNDLE_NAME );
	}
	#endregion public

	// 実処理
	#region protected function

	protected IEnumerator waitWWW( WWW www )
	{
		while( m_cancelWWW == false && www.isDone == false && www.error == null )
		{
			m_progress	= www.progress;
			yield return null;
		}
	}

	protected IEnumerator waitCaching()
	{
		while( Caching.ready == false )
		{
			yield return null;
		}
	}

	// バージョンxmlロード
	protected System.Collections.IEnumerator loadVersionXML( bool is_ext )
	{
		string body_name	= string.Empty;
		if( is_ext )
		{
			body_name		= "version_ext";
		}
		else
		{
			body_name		= "version";
		}

		// With base B this yields B + version_assets.xml, or B + version_ext_assets.xml for the
		// extension list; getAssetBaseURL returns the same base for both.
		string url			= getAssetBaseURL( is_ext ) + body_name + getVersionSuffix() + ".xml";

		Debug.Log( "AB version text url="+url );

		// wwwでロード
		m_cancelWWW			= false;
		m_currentWWW		= new WWW( url );
		// The string form of StartCoroutine passes the single WWW argument to waitWWW.
		yield return StartCoroutine( "waitWWW", m_currentWWW );
		// The request was already disposed by cancelLoadAssetBundleOne, so it is only dropped
		// here, and m_lastErrorMessage keeps its previous value.
		if( m_cancelWWW )
		{
			m_cancelWWW		= false;
			m_currentWWW	= null;
			yield break;
		}

		// エラーがなければ解析
		if( m_currentWWW.error == null )
		{
			if( string.IsNullOrEmpty( m_currentWWW.text ) )
			{
				m_lastErrorMessage	= "loadVersion: WWW text null or empty";
				Debug.Log( "AB : version text load error0" );
			}
			else
			{
				parseVersionXML( m_currentWWW.text, is_ext );
				m_lastErrorMessage	= null;
			}
		}
		else
		{
			m_lastErrorMessage	= m_currentWWW.error;

			Debug.Log( "AB : version text load error1:"+m_lastErrorMessage );
		}

		// 破棄
		m_currentWWW.Dispose( );
		m_currentWWW		= null;
	}

	// assetファイルロード
	protected System.Collections.IEnumerator loadAssetBundles( )
	{
		// とりあえず実行できるようにする。
		m_cancelLoad		= false;

		// バンドル数
		int numBundles = m_assetBundles.Values.Count;

		// The count is taken once at the start; m_finishNum advances only after a successful,
		// uncancelled load, so a failed or paused bundle is retried by the next pass.
		while( m_finishNum < numBundles )
		{
			// The int argument selects by position in XML order.
			BundleData bd	= m_assetBundles[ m_finishNum ] as BundleData;

			// bundleひとつをロード
			yield return StartCoroutine( loadAssetBundleOne( bd ) );

			// エラーだったら終了
			if( m_lastErrorMessage != null )
			{
				yield break;
			}
			// Progress resets only after a successful bundle, which is then unloaded with its
			// objects, so this pass leaves bundles in the download cache rather than in memory.
			m_progress		= 0;

			// キャンセル
			if( m_cancelLoad )
			{
				yield break;
			}

			// とりあえずメモリから削除。
			unloadAssetBundle( bd.name, true );

			// 進捗要素
			m_finishNum++;
		}

		yield break;
	}

	// assetのロードとか余計な処理抜きのやつ
	protected System.Collections.IEnumerator loadAssets( )
	{
		// バンドル数
		m_totalNum			= m_assetBundles.Count;
		// 終了数
		m_finishNum			= 0;

		yield return StartCoroutine( loadAssetBundles( ) );
	}

	// 再開
	protected System.Collections.IEnumerator resumeLoad()
	{
		// Unlike loadAssets, this does not reset m_finishNum, so loading continues from the
		// interrupted bundle.
		yield return StartCoroutine( loadAssetBundles( )  );
	}

	// 中断
	protected void pauseLoad()
	{
		// Set before disposing so the running loadAssetBundles sees the cancel after its current
		// bundle ends.
		m_cancelLoad		= true;
		cancelLoadAssetBundleOne( );
	}

	// for debug、assetbundlesを片っ端からロードしてエラーがあったら表示する
	protected System.Collections.IEnumerator loadAssetsForTest(  )
	{
		// Independent of m_finishNum; stops at the first bundle that sets m_lastErrorMessage.
		foreach( BundleData bd in m_assetBundles.Values )
		{
			yield return StartCoroutine( loadAssetBundleOne( bd ) );
			if( m_lastErrorMessage != null )
			{
				break;
			}

			// とりあえずアンロード
			unloadAssetBundle( bd.name, true );
		}
	}

	// バージョン文字列解析、asset name取得
	protected void parseVersionXML( string text, bool is_ext )
	{
		XmlDocument xml = new XmlDocument( );
		// With no resolver, external DTDs or entities referenced by the text are not fetched.
		xml.XmlResolver = null;
		xml.LoadXml( text );
		XmlNodeList xnl = xml.SelectNodes( "/bundles/bundle" );
		foreach( XmlNode xn in xnl )
		{
			// いらないフラグがたってなければ
			if( xn.Attributes["ignore"].Value == "0" && xn.Attributes["noasset"].Value =="0" )
			{
				// Each bundle element needs ignore, noasset and ver attributes, and ver must parse
				// as int, or the exception ends parsing with earlier entries already stored.
				var bd			= new BundleData();
				bd.name			= xn.InnerText;
				bd.version		= int.Parse( xn.Attributes[ "ver" ].Value );
				bd.bundle		= null;
				bd.is_ext		= is_ext;
				// A repeated name replaces the earlier value but keeps its first position; parsing
				// the extension list after the main one appends its new names at the end.
				m_assetBundles[ bd.name ]	= bd;
			}
		}
	}

	protected static string getFileSuffix( )
	{
		string buff = string.Empty;


		// Shared by version and bundle URLs: the version file ends in _assets.xml and bundles in
		// _assets.unity3d.
		buff = "_assets";


		return buff;
	}
	protected static string path2BundleName( string path )
	{
		string[] path_buff = path.Split('/');
		// BGM stays BGM; SIM/UI gives SIM_UI; Cards/M gives Cards_M; Cards/L/S gives Cards_L_S;
		// Chara/A/B gives Chara. A path starting Cards/L needs a third segment.
		switch ( path_buff.Length )
		{
			case 0:
				return path;
			case 1:
				return path_buff[ 0 ];
			default:
				// カードの時は2個目のフォルダ名もつける Card/L/Sとか
				if ( path_buff[ 0 ] == "Cards" )
				{
					// もう一つ階層があるCards/L
					if ( path_buff[ 1 ] == "L" )
					{
						return path_buff[ 0 ] + "_" + path_buff[ 1 ] + "_" + path_buff[ 2 ];
					}
					else
					{
						return path_buff[ 0 ] + "_" + path_buff[ 1 ];
					}
				}
				else if ( path_buff[ 0 ] == "SIM" )
				{
					return path_buff[ 0 ] + "_" + path_buff[ 1 ];
				}
				else
				{
					return path_buff[ 0 ];
				}
		}
	}

	protected static string getAssetBaseURL( bool is_ext )
	{
		return ServerComWork.stBundleURLFull;
	}

	protected static string getAssetSuffix()
	{
		return getFileSuffix() + ".unity3d";
	}

	protected static string getVersionSuffix()
	{
		return	getFileSuffix();
	}

	protected static string getAssetURL( BundleData bd )
	{
		return getAssetBaseURL( bd.is_ext ) + bd.name + getAssetSuffix();
	}


	// assetOneロード
	protected System.Collections.IEnumerator loadAssetBundle( string assetPath )
	{
		// Waiting for Update to drain queued unloads keeps a pending request from unloading this
		// bundle right after it loads.
		while ( m_unloadRequest.Count > 0 )
		{
			yield return null;
		}
		// Unlike Load, the path is mapped as given, so pass a folder path such as SIM/UI, not an
		// asset path.
		string assetName	= path2BundleName( assetPath );
	
		// bundleデータ
		BundleData bd	= m_assetBundles[ assetName ] as BundleData;
		if( bd != null )
		{
			// 読み込み済みなら終了
			if( bd.bundle != null )
			{
				yield break;
			}

			// 今からloadする。
			yield return StartCoroutine( m_instance.loadAssetBundleOne( bd ) );
		}
	}
	
	// asset one ロード
	protected System.Collections.IEnumerator loadAssetBundleOne( BundleData bd )
	{
		string url		= getAssetURL( bd );
		// for bundle download cache
		
		m_cancelWWW			= false;
		// The same url and version reuse the cached copy instead of downloading again.
		WWW www				= WWW.LoadFromCacheOrDownload( url, bd.version );
		m_currentWWW		= www;
		yield return StartCoroutine( "waitCaching" );
		yield return StartCoroutine( "waitWWW", www );

		// After a cancel, the current WWW has already been disposed in cancelLoadAssetBundleOne,
		// so it is only cleared here.
		if( m_cancelWWW )
		{
			m_cancelWWW		= false;
			// If another download replaced m_currentWWW, the cancel disposed that one, not this
			// request, so this one is disposed here.
			if( m_currentWWW == www )
			{
				m_currentWWW	= null;
			}
			else
			{
				www.Dispose();
			}
			yield break;
		}

		// エラー確認
		if( www.error != null )
		{
			m_lastErrorMessage	= www.error;
		}
		else if( www.assetBundle == null )
		{
			// A finished request without error can still yield no bundle, and that also counts as
			// a failure.
			m_lastErrorMessage	= "loadAssets:" + bd.name + " error";
		}
		else
		{
			// エラーが無いので
			bd.bundle			= www.assetBundle;
			m_lastErrorMessage	= null;
		}

		// 破棄
		// ここでdisposeしないとキャンセル側でが問題
		www.Dispose();

		// Clears the shared slot only if no later download has taken it over.
		if( m_currentWWW == www )
		{
			m_currentWWW	= null;
		}
	}

	// WWW要求を止める
	protected void cancelLoadAssetBundleOne( )
	{
		// With nothing in flight the flag stays false, so a pause between bundles is seen only
		// through m_cancelLoad.
		if( m_currentWWW != null )
		{
			m_cancelWWW	= true;

			// dispose
			m_currentWWW.Dispose( );
		}
	}

	// 解放

	protected void unloadAssetBundle( string assetPath, bool unloadObjects )
	{
		// Unknown names and bundles not in memory are ignored; unloadObjects true also destroys
		// objects loaded from the bundle.
		string assetName	= path2BundleName( assetPath );

		// 読み込み済みかチェック
		if( m_assetBundles[ assetName ] != null )
		{
			BundleData bd	= m_assetBundles[ assetName ] as BundleData;
			if( bd != null )
			{
				if( bd.bundle != null )
				{
					bd.bundle.Unload( unloadObjects );
					bd.bundle = null;
				}
			}
		}
	}

	protected void debugDispBundle( float xx , float yy )
	{

	}

	#endregion protected function

	#region Unity function

	// インスタンス取得

	public static ResourceManager GetInstance()
	{
		return	m_instance;
	}

	// loadメソッド
	public static Object Load( string path )
	{
		// Finds the bundle from the asset's folder, then falls back to Resources.
		return	loadFromBundle( path );
	}
	public static Object Load( string path, System.Type type )
	{
		return	loadFromBundle( path, type );
	}


	// from bundle load
	protected static Object loadFromBundle( string path )
	{
		return loadFromBundle( path, typeof( Object ) );
	}

	private static bool findStringList( string[] array, string item )
	{
		bool r = false;
		// Linear scan using culture-aware CompareTo; a null item throws.
		for( int i = 0; i < array.Length; ++i )
		{
			if( item.CompareTo(array[i]) == 0 )
			{
				r = true;
				break;
			}
		}
		return r;
	}

	protected static Object loadFromBundle( string path, System.Type type )
	{
		var result		= (Object)null;

		// このpathからbundle名を特定する
		// 起動時にすでにロードしているバンドルから引っ張ってくる
		string dir      = Path.GetDirectoryName( path );

		// For SIM/UI/TutorialArrow the folder SIM/UI maps to bundle SIM_UI.
		string bundle_name = path2BundleName( dir );

		BundleData bd	= m_instance.m_assetBundles[ bundle_name ] as BundleData;
		if( bd != null )
		{
			// 読み込み済だったら
			if( bd.bundle != null )
			{
				AssetBundle buffbundle = bd.bundle;
				// If the bundle is in memory but lacks the asset, null is returned without trying
				// Resources.
				result = buffbundle.Load( path, type );

				string debugmessage = "asset path:"+path+" from:"+bundle_name;
				if ( result == null )
				{
					debugmessage += " fail.";
				}
				else
				{
					debugmessage += " success.";
				}
			}
			else
			{
				// not loaded
				result = loadFromResources( path, type );
			}
		}
		else
		{
			// Names absent from the version XML come from Resources, as do bundles that were never
			// loaded.
			result = loadFromResources( path, type );
		}

		return	result;
	}

	// 最終手段
	protected static Object loadFromResources( string path )
	{
		return	Resources.Load( path );
	}

	protected static Object loadFromResources( string path, System.Type type )
	{
		return	Resources.Load( path, type );
	}

	private void Awake()
	{
		// The static wrappers rely on this field, so calling them before Awake or after OnDestroy
		// throws on the null instance.
		m_instance						= this;

		// 静的にメモリ確保するバンドルをセット
		m_staticBundles					= new HashSet<string>();
		foreach( string name in m_staticBundleName )
		{
			m_staticBundles.Add( name );
		}

		m_streamedSceneBundle			= null;

		m_unloadRequest					= new Queue<string>();

		// assetswitchを使用するか。どうやらでーたどりぶんどるはユーザー定義名をつけられるらしい
		// まだ工事中
		m_useDynamicBundle				= true;

		// このままだとダウンロドがおわったとき困るので
		Caching.maximumAvailableDiskSpace = 1024 * 1024 * 1024; // 1GB
	}

	private void Update()
	{
		bool isReloadMaterials = false;
		// アンロード要求を実行
		while( m_unloadRequest.Count > 0 )
		{
			string reqPath = m_unloadRequest.Dequeue( );
			// Passing false keeps already-loaded objects alive; the single UnloadUnusedAssets call
			// afterwards frees what nothing references.
			unloadAssetBundle( reqPath, false );
			isReloadMaterials = true;
		}
		if( isReloadMaterials )
		{
			Resources.UnloadUnusedAssets( );
		}

		// asset情報表示テスト。カードときは気をつける
		// まだ工事中
		if( m_debugDispBundle )
		{
			debugDispBundle( 130, 300 );
		}
	}

	private void OnDestroy()
	{
		m_instance = null;
	}


	/// <summary>
	/// One version XML entry: name builds the URL, version goes to the download cache, is_ext
	/// records which list it came from, and bundle is null while not in memory.
	/// </summary>
	public class BundleData
	{
		public BundleData()
		{
			name	= string.Empty;
			version	= 0;
			bundle	= null;
		}

		public int version;

		public string name	= string.Empty;

		// bundle本体
		public AssetBundle bundle;

		public bool is_ext;
	}
	#endregion Unity function
}
