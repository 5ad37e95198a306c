/*
 * Manages sound-effect objects: a fixed set of static effects loaded once, parented under the
 * manager and kept across scene loads, plus a dynamic name table. GetSEInstance looks a name up,
 * static table first, and sets the source volume from the three static volume factors.
 * LoadSeInstantiate makes an unparented copy of any prefab and scales that copy's volume. Most
 * static calls go through m_instance, which Awake sets.
 */
using UnityEngine;
using System.Collections.Generic;

/**
 * SEマネージャー
 */
public class SEManager : MonoBehaviour {

	//static.
	public static float m_Volume = 1.0f;
	/// <summary>
	/// The three volumes multiply; with master 0.5, SE 0.8 and volume 1.0, an effect plays at 0.4.
	/// Setup refreshes master and SE from user preferences.
	/// </summary>
	public static float m_MasterVolume = 1.0f;
	public static float m_SEVolume = 1.0f;


	//=============================================================================.
	// スタティック.
	//=============================================================================.

	//================================
	// オリジナルパス.
	//================================
	protected static readonly string m_sysPrefabPath = "SE/AudioSources/";

	//================================
	// データ.
	//================================
	/**
	 * 静的SE名.
	 */
	protected static readonly string[] m_staticSeName = {
		"SE_00_CANCEL",
		"SE_00_CLOSE",
		"SE_00_SELECT",
		"SE_00_WINDOW",
	};

	//================================
	// インスタンス.
	//================================
	/**
	 * インスタンス.
	 */
	protected static SEManager m_instance = null;

	/**
	 * 静的ソースのロード.
	 */
	public static void LoadStaticResources(){
		foreach( string seName in m_staticSeName ){
			// 既にある場合.
			if( m_instance.m_static.ContainsKey( seName ) == true ){
				// Names already loaded are skipped, so repeating the call instantiates only the
				// missing effects.
				continue;
			}

			GameObject obj = ResourceManager.Load( m_sysPrefabPath + seName ) as GameObject;
			obj = Object.Instantiate( obj ) as GameObject;

			AudioSource source = obj.GetComponent<AudioSource>();
			source.playOnAwake = false;
			source.Stop();

			// インスタンスにセット.
			m_instance.setInstance( obj, seName );
			// 追加.
			m_instance.m_static.Add( seName, obj );
		}
	}

	/**
	 * インスタンスの取得.
	 */
	public static GameObject GetSEInstance( string name ){
		GameObject retobj = null;
		// Static entries win when a name is in both tables; a name in neither returns null.
		if( m_instance.m_static.TryGetValue( name, out retobj ) == false ){
			if( m_instance.m_dynamic.TryGetValue( name, out retobj ) == false ){
				return null;
			}
		}

		if( retobj != null ){
			AudioSource src = retobj.GetComponent<AudioSource>();
			if( src != null ){
				// Overwrites the source volume rather than scaling it, unlike LoadSeInstantiate.
				src.volume = (m_MasterVolume * m_SEVolume * m_Volume);
			}
		}

		return retobj;
	}

	/**
	 * 静的リソースのアンロード.
	 */
	public static void UnloadStaticResources(){
		m_instance.m_static.Clear();
		// Destroys every child of the manager, which includes the static sources parented by
		// setInstance.
		foreach( Transform tran in m_instance.transform ){
			Object.Destroy( tran.gameObject );
		}
	}

	/**
	 * 動的リソースのアンロード.
	 */
	public static void UnloadDynamicResources(){
		// Only the table is cleared; no objects are destroyed here.
		m_instance.m_dynamic.Clear();
	}

	/**
	 * アンロード.
	 */
	public static void Unload(){
		UnloadStaticResources();
		UnloadDynamicResources();
	}
	
	public static GameObject LoadSeInstantiate(string prefab_path)
	{
		GameObject obj = ResourceManager.Load(prefab_path)as GameObject;
		obj = Object.Instantiate (obj)as GameObject;
		AudioSource source = obj.GetComponent<AudioSource>();
		if( source != null ){
			// Scales the copy's own volume, for example 0.8 × 0.5 × 1.0 × 1.0 = 0.4.
			source.volume = (source.volume*m_MasterVolume*m_SEVolume*m_Volume);
		}
		
		return obj;
	}
	
	public static void Setup()
	{
		m_MasterVolume = ServerComWork.UserPrefs.GetVolumeMaster();
		m_SEVolume = ServerComWork.UserPrefs.GetVolumeSE();
	}


	//=============================================================================.
	// メンバ変数.
	//=============================================================================.
	protected Dictionary<string, GameObject> m_static = null;
	protected Dictionary<string, GameObject> m_dynamic = null;
	protected List<string> m_req = null;

	//=============================================================================.
	// メンバ関数.
	//=============================================================================.
	protected void setInstance( GameObject obj, string name ){
		// 親にセット.
		obj.transform.parent = transform;

		// 分かりやすくするために名前を再設定.
		obj.name = name;

		// 他画面に行っても(単体が)生きていて欲しいのでセット.
		DontDestroyOnLoad( obj );
	}


	//=============================================================================.
	// MonoBehaviour.
	//=============================================================================.
	/**
	 * 初期化.
	 */
	private void Awake(){
		m_instance = this;

		// メンバ初期化.
		m_static = new Dictionary<string, GameObject>();
		m_dynamic = new Dictionary<string, GameObject>();
		m_req = new List<string>();
	}

	/**
	 * 開始.
	 */
	private void Start(){
	}

	/**
	 * 更新.
	 */
	private void Update(){
	}

	/**
	 * 破棄.
	 */
	private void OnDestroy(){
		// Destroys the static sources and clears both tables before the instance reference is
		// dropped.
		Unload();
		m_instance = null;
	}

	/// <summary>
	/// No clamping is applied; a new value takes effect the next time GetSEInstance or
	/// LoadSeInstantiate computes a volume.
	/// </summary>
	public static void SetVolume(float volume)
	{
		SEManager.m_Volume = volume;
	}

	public static void SetMasterVolume(float volume)
	{
		SEManager.m_MasterVolume = volume;
	}

	public static void SetSEVolume(float volume)
	{
		SEManager.m_SEVolume = volume;
	}
}
