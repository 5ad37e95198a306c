/*
 * Runs scene transitions as a state machine that advances at most one step per frame. A static
 * request stores the target scene. LateUpdate then queues the asset bundles that scenePreInvoke
 * names for that scene, may reload an empty base scene first, preloads the queued bundles and
 * loads the target. Seamless-list scenes are loaded additively into the base scene, and their
 * loose root objects are moved under a tagged root held in m_scenes so the next transition can
 * destroy them. Static members reach the component through m_instance, which Awake sets.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Only one instance is expected: Awake overwrites m_instance, so the last component to wake is the
/// one every static call uses.
/// </summary>
public class SceneManager :
		MonoBehaviour
{
	/// <summary>
	/// Stays null until Awake and again after OnDestroy; every static accessor dereferences it, so
	/// calling one outside that window throws NullReferenceException.
	/// </summary>
	protected static SceneManager m_instance = null;

	// NOTE:ベースシーンは空で良いので Include できれば Export 不要
	public static readonly string BASE_SCENE	= "SceneBase";
	/// <summary>
	/// Tag put on each seamless scene root; loadSeamlessPostProcess skips objects with it, so roots
	/// are never reparented under each other.
	/// </summary>
	public static readonly string SYSTEM_TAG	= "SceneLoader";
	/// <summary>
	/// Root objects with this tag survive seamless reparenting and are not destroyed along with the
	/// scene root.
	/// </summary>
	public static readonly string SOUND_TAG		= "SoundSystem";

	// NOTE:シーン遷移時に結合せず削除されないオブジェクト
	protected static readonly string[] m_ignoreObj	= new string[ 1 ]
	{
		"SceneTestControlBase",
	};

	/// <summary>
	/// Pairs a scene name with the root GameObject that loadSeamlessPostProcess fills with that
	/// scene's objects.
	/// </summary>
	public class SceneDesc
	{
		public string name			= string.Empty;
		public GameObject top		= null;

		public SceneDesc()
		{
			this.name = string.Empty;
			this.top  = null;
		}
	}

	/// <summary>
	/// Target of the latest request; it stays set after loading, so it equals m_currentScene once
	/// the state is back to NONE.
	/// </summary>
	protected string m_requestedScene			= string.Empty;
	/// <summary>
	/// Updated only when the actual load starts, not when the request is made, so during a
	/// transition it still names the previous scene.
	/// </summary>
	protected string m_currentScene				= string.Empty;
	/// <summary>
	/// Filled once from m_seamlessSceneName in Awake; membership decides between additive and full
	/// loading.
	/// </summary>
	protected HashSet<string> m_seamlessScene	= null;
	/// <summary>
	/// Filled by scenePreInvoke during PREPARE and drained by coPreloadBundle; duplicate names are
	/// not removed.
	/// </summary>
	protected Queue<string> m_bundleLoadQueue	= null;

	/// <summary>
	/// Holds at most the current seamless scene's root, because destroySeamlessScene clears it and
	/// the non-seamless paths clear it too.
	/// </summary>
	protected Dictionary<string, SceneDesc> m_scenes	= null;
	/// <summary>
	/// Steps in transition order: PREPARE, optionally PREPARE_LOAD while the base scene reloads,
	/// PRELOAD, PRELOAD_WAIT, then ADDING for seamless scenes only; NONE means idle.
	/// </summary>
	protected enum LoadState
	{
		NONE = 0,
		PREPARE,
		PREPARE_LOAD,
		PRELOAD,
		PRELOAD_WAIT,
		ADDING,
	}
	protected LoadState m_loadState = LoadState.NONE;
	/// <summary>
	/// Set true either by the coroutine after the queue empties or at once when dynamic bundles are
	/// off; PRELOAD_WAIT waits on it.
	/// </summary>
	protected bool m_isPreloadBundleLoaded = false;
	/// <summary>
	/// Polled in the ADDING state until isDone becomes true.
	/// </summary>
	protected AsyncOperation m_addAsync = null;

	/// <summary>
	/// Scenes loaded additively under a root; any name not listed here is loaded as a full scene.
	/// </summary>
	private static readonly string[] m_seamlessSceneName
		= new string[]
		{
			// コードに直書き
			"SceneTransition",
			"City",
			"Map",
			"FieldMapDetail",
			"UnitEdit",
			"Report",
			"ReportBattle",
			"AnimationLog",
			"Present",
			"Ranking",
			"AuctionTop",
			"ProfileTop",
			"ProfileHistory",
			"ProfileItem",
			"ProfileSettings",
			"ProfileTerritory",
			"Shop",
			"ShopCollection",
			"AllianceBBS_Content",
			"AllianceBBS_New",
			"AllianceBBS_Recruiting",
			"AllianceBBS_Select",
			"AllianceBBS_TOP",
			"AllianceBBS_Writing",
			"AllianceBoot",
			"AllianceReboot",
			"AllianceManage",
			"AllianceMember",
			"AllianceRequest",
			"AllianceTOP",
			"AllianceTOPOthers",
			"Mail",
			"CommanderEmployment",
			"ArenaTop",
			"DuelList",
			"RaidList",
			"DebrisRaidList",
			"ArenaPointShop",
			"TrialList",
			"Ruin",
			"AnimationArrangements",
		};



	////////////////////////////////////////////////////////////////////////////////

	/// <summary>
	/// デフォルトコンストラクタ
	/// </summary>
	public SceneManager()
	{
	}


	/// <summary>
	/// シーンロード
	/// 描画キャンセル予定
	/// </summary>
	/// <param name="sceneName">シーン名</param>
	public static void LoadLevel( string sceneName )
	{
		// Only records the request; the actual load starts in a later LateUpdate.
		m_instance.loadLevel( sceneName, false );

		// Receives the scene that was current before this request, because m_currentScene changes
		// only once LateUpdate starts the load.
		QuitManager.ChangeScene( m_instance.m_currentScene );
	}


	/// <summary>
	/// シーンロード
	/// スタックを辿ることを前提としてロードする
	/// QuitManager.ExecuteBack から呼ばれる想定
	/// </summary>
	/// <param name="sceneName">シーン名</param>
	public static void LoadLevelBack( string sceneName )
	{
		// Same request as LoadLevel without notifying QuitManager.
		m_instance.loadLevel( sceneName, false );
	}


	/// <summary>
	/// シーン Prefa を配置する GameObject を取得する
	/// UI などはこの配下に配置する
	/// </summary>
	/// <returns>GameObject</returns>
	public static GameObject GetSceneParent()
	{
		SceneDesc sd = null;

		// Returns null for a non-seamless current scene, because those paths clear m_scenes before
		// loading.
		if ( m_instance.m_scenes.TryGetValue( m_instance.m_currentScene, out sd ) == true )
		{
			return( sd.top );
		}

		return( null );
	}


	/// <summary>
	/// 現在のシーン名を取得する
	/// 読込中のシーン名は GetRequestedSceneName で取得が必要
	/// </summary>
	/// <returns>シーン名</returns>
	public static string GetCurrentSceneName()
	{
		// Lags behind GetRequestedSceneName while IsLoading is true.
		return( m_instance.m_currentScene );
	}


	/// <summary>
	/// ロード済シーン名を取得する
	/// 通常時は GetCurrentSceneName と同じとは限らない
	/// </summary>
	/// <returns>シーン名</returns>
	public static string GetRequestedSceneName()
	{
		return( m_instance.m_requestedScene );
	}


	/// <summary>
	/// GameObject を指定の親オブジェクトに配置する
	/// ユーティリティが欲しかっただけ
	/// </summary>
	/// <param name="gobj">ユーティリティ</param>
	public static void AppendSceneRoot( GameObject gobj )
	{
		// When the current scene has no root, the object is left where it is and nothing else
		// happens.
		GameObject go = GetSceneParent();
		if ( go != null )
		{
			gobj.transform.parent = go.transform;
		}
	}


	/// <summary>
	/// ロード中かチェックする
	/// </summary>
	/// <returns>true = ロード中</returns>
	public static bool IsLoading()
	{
		// True in every state except NONE, including PRELOAD_WAIT with a stalled preload.
		return( !( m_instance.m_loadState == LoadState.NONE ) );
	}


	/// <summary>
	/// シームレスシーンの情報を生成する
	/// </summary>
	protected void setupSeamlessSceneData()
	{
		// HashSet.Add ignores repeats, so duplicate names in the array would do no harm.
		foreach ( string sceneName in m_seamlessSceneName )
		{
			m_seamlessScene.Add( sceneName );
		}
	}


	/// <summary>
	/// ルートを破棄してシームレスシーンを解体する
	/// </summary>
	protected void destroySeamlessScene()
	{
		// Destroying a root also destroys every object reparented under it, so this removes the
		// whole previous seamless scene.
		foreach ( KeyValuePair< string, SceneDesc > pair in m_scenes )
		{
			GameObject.Destroy( pair.Value.top );
			// Clearing the reference before Clear leaves no SceneDesc pointing at the destroyed
			// object.
			pair.Value.top = null;
		}
		m_scenes.Clear();

		// Replaces the lightmaps with an empty array, so lighting from the removed scene is not
		// kept.
		LightmapData[] ldArray = new LightmapData[ 0 ];
		LightmapSettings.lightmaps = ldArray;
	}


	/// <summary>
	/// 事前に読み込む必要があるアセットバンドルを指定する
	/// </summary>
	protected void preloadAssetBundle()
	{
		if ( ResourceManager.IsUseDynamicBundle() == true )
		{
			// Called with false; the queued bundles are then loaded afresh by the coroutine.
			ResourceManager.UnloadAssetBundleAll( false );

			m_isPreloadBundleLoaded = false;
			// The coroutine runs on this MonoBehaviour across later frames, while this method
			// returns in the same frame.
			StartCoroutine( m_instance.coPreloadBundle() );
		}
		else
		{
			// Without dynamic bundles nothing is loaded and the queue is not drained here, so
			// PRELOAD_WAIT passes on the next frame.
			m_instance.m_isPreloadBundleLoaded = true;
		}

		// Set in both branches, so LateUpdate polls m_isPreloadBundleLoaded from the next frame
		// on.
		m_instance.m_loadState = LoadState.PRELOAD_WAIT;
	}


	/// <summary>
	/// 指定されたシーン名が SeamlessScene かチェック
	/// </summary>
	/// <param name="sceneName">シーン名</param>
	/// <returns>true = シームレス</returns>
	protected bool isSeamlessScene( string sceneName )
	{
		return( m_seamlessScene.Contains( sceneName ) );
	}


	/// <summary>
	/// 読込リクエスト
	/// </summary>
	/// <param name="sceneName">シーン名</param>
	/// <param name="useStack">スタックに積むか</param>
	protected void loadLevel( string sceneName, bool useStack )
	{
		// A second request before the first finishes overwrites the target and restarts from
		// PREPARE.
		m_instance.m_requestedScene = sceneName;
		m_instance.m_loadState = LoadState.PREPARE;

		if ( useStack == true )
		{
			// Both static entry points pass false, so this push is not reached from them.
			QuitManager.PushSceneStack( m_instance.m_currentScene );
		}
	}


	/// <summary>
	/// 読込前準備
	/// </summary>
	/// <param name="sceneName">シーン名</param>
	protected void loadSeamlessPrepare( string sceneName )
	{
		// Runs before the routing check because the bundle count it queues decides the path taken.
		m_instance.scenePreInvoke( sceneName );

		// Only a non-seamless scene with no bundles takes this shortcut. For example, a name with
		// no case in scenePreInvoke loads here in one frame. "logo" queues "Sequence" (count 1),
		// so it goes through the base scene and preload first, and only then is loaded in
		// PRELOAD_WAIT.
		if ( isSeamlessScene( sceneName ) == false && m_bundleLoadQueue.Count <= 0 )
		{
			// The old scene's roots go away with the full load, so only the dictionary entries are
			// dropped here.
			m_scenes.Clear ();
			m_currentScene = sceneName;
			m_loadState = LoadState.NONE;

			Application.LoadLevel( sceneName );
		}
		else
		{
			// 再ロードの場合は回避する
			if ( Application.loadedLevelName != BASE_SCENE )
			{
				// OnLevelWasLoaded moves PREPARE_LOAD to PRELOAD once the base scene has finished
				// loading.
				m_loadState = LoadState.PREPARE_LOAD;
				Application.LoadLevel( BASE_SCENE );
			}
			else
			{
				// Already in the base scene, so instead of reloading it the previous seamless
				// roots are destroyed by hand.
				destroySeamlessScene();
				m_loadState = LoadState.PRELOAD;
			}
		}
	}


	/// <summary>
	/// 読込対象にアセットバンドルを追加
	/// </summary>
	/// <param name="bundleName">アセットバンドル名</param>
	protected void requestBundle( string bundleName )
	{
		// The compare is case-insensitive: any casing of cards_l expands into the 14 names below
		// in place of one entry.
		if ( bundleName.ToLower () == "cards_l" )
		{
			// load時間短縮のためにカードを分割する
			m_bundleLoadQueue.Enqueue( "Cards_L_c200" );
			m_bundleLoadQueue.Enqueue( "Cards_L_c201" );
			m_bundleLoadQueue.Enqueue( "Cards_L_c202" );
			m_bundleLoadQueue.Enqueue( "Cards_L_c203" );
			m_bundleLoadQueue.Enqueue( "Cards_L_m100" );
			m_bundleLoadQueue.Enqueue( "Cards_L_m101" );
			m_bundleLoadQueue.Enqueue( "Cards_L_m102" );
			m_bundleLoadQueue.Enqueue( "Cards_L_m103" );
			m_bundleLoadQueue.Enqueue( "Cards_L_m104" );
			m_bundleLoadQueue.Enqueue( "Cards_L_m105" );
			m_bundleLoadQueue.Enqueue( "Cards_L_m106" );
			m_bundleLoadQueue.Enqueue( "Cards_L_m107" );
			m_bundleLoadQueue.Enqueue( "Cards_L_m108" );
			m_bundleLoadQueue.Enqueue( "Cards_L_mxxx" );
		}
		else
		{
			// All other names are queued as given; the queue keeps any repeat.
			m_bundleLoadQueue.Enqueue( bundleName );
		}
	}



	/// <summary>
	/// アセットバンドルロードコルーチン
	/// </summary>
	/// <returns></returns>
	protected IEnumerator coPreloadBundle()
	{
		// Loads one bundle at a time, in the order scenePreInvoke requested them. City queues 28
		// entries: 14 plain names plus 14 from the Cards_L expansion.
		while ( m_bundleLoadQueue.Count > 0 )
		{
			string name = m_bundleLoadQueue.Dequeue();

			// Waits for ResourceManager.LoadAssetBundle to finish before checking its error
			// message.
			yield return StartCoroutine( ResourceManager.LoadAssetBundle( name ) );

			string error = ResourceManager.GetLastErrorMessage();
			if ( string.IsNullOrEmpty(error) == false )
			{
				// On an error the rest of the queue stays unloaded and the flag stays false, so
				// LateUpdate keeps waiting in PRELOAD_WAIT.
				yield break;
			}
		}

		// Reached only after every queued bundle has loaded without an error message.
		m_isPreloadBundleLoaded = true;
	}


	/// <summary>
	/// シームレスシーン遷移処理
	/// 読込前処理
	/// </summary>
	/// <param name="sceneName">シーン名</param>
	protected void loadSeamlessPreProcess( string sceneName )
	{
		// Set before the root is added, so GetSceneParent finds this root once loading completes.
		m_currentScene = sceneName;

		// シーンルートを生成して保持
		GameObject gobj = new GameObject();
		// The root is named after the scene and tagged so that the reparenting pass skips it.
		gobj.name = sceneName;
		gobj.tag = SYSTEM_TAG;

		SceneDesc sd = new SceneDesc();
		sd.name = sceneName;
		sd.top = gobj;

		// Dictionary.Add throws on a name already present, so each seamless name can hold only one
		// root at a time.
		m_scenes.Add( sceneName, sd );

		// 読込開始
		m_addAsync = Application.LoadLevelAdditiveAsync( sceneName );
		// Next frames poll m_addAsync in LateUpdate.
		m_loadState = LoadState.ADDING;
	}


	/// <summary>
	/// シームレスシーン遷移処理
	/// 読込後処理
	/// </summary>
	/// <param name="sceneName">シーン名</param>
	protected void loadSeamlessPostProcess( string sceneName )
	{
		// Found through m_currentScene, which loadSeamlessPreProcess has already set to this
		// scene.
		GameObject 		sceneRootGo		= SceneManager.GetSceneParent();

		// シームレス化対策
		GameObject[] 	gameObjectArray	= FindObjectsOfType( typeof(GameObject) ) as GameObject[];
		// Scans every loaded GameObject, but only unparented ones that pass the tag and name
		// filters are moved.
		foreach ( GameObject gameObject in gameObjectArray )
		{
			// 親がいるものはスルー
			if ( gameObject.transform.parent != null )
			{
				continue;
			}

			// シーンタグが付いているものはスルー
			if ( gameObject.tag == SYSTEM_TAG )
			{
				continue;
			}

			// サウンドは事前に破棄しない
			if ( gameObject.tag == SOUND_TAG )
			{
				continue;
			}

			if ( gameObject.tag == "GlobalScript" )	// scene とは無関係のスクリプトがあるので、解体/結合の対象外
			{
				continue;
			}

			bool ignone = false;
			foreach ( string ignoreName in m_ignoreObj )
			{
				if ( gameObject.name == ignoreName )
				{
					ignone = true;
					break;
				}
			}
			if ( ignone == true )
			{
				continue;
			}

			// シーンルートへ引っ越し
			gameObject.transform.parent = sceneRootGo.transform;
		}

		// Ends the transition; IsLoading turns false from here.
		m_loadState = LoadState.NONE;
	}


	/// <summary>
	/// Awake event
	/// </summary>
	private void Awake()
	{
		// Must run before any static call; all collections are created here rather than in field
		// initialisers.
		m_instance		= this;
		m_scenes		= new Dictionary<string, SceneDesc>();
		m_seamlessScene	= new HashSet<string>();
		setupSeamlessSceneData();
		// Created after setupSeamlessSceneData; neither depends on the other.
		m_bundleLoadQueue = new Queue<string>();
	}


	/// <summary>
	/// Update event
	/// </summary>
	private void LateUpdate()
	{
		// Each case does one step and then waits for a later frame, so a seamless load takes
		// several frames at least.
		switch ( m_loadState )
		{
		// A request made during this frame is acted on at the end of the same frame.
		case LoadState.PREPARE:
			loadSeamlessPrepare( m_requestedScene );
			break;
		case LoadState.PRELOAD:
			preloadAssetBundle();
			break;
		// Also reached for non-seamless scenes that queued bundles, for example "logo" with
		// "Sequence".
		case LoadState.PRELOAD_WAIT:
			if ( m_isPreloadBundleLoaded == true )
			{
				if ( isSeamlessScene( m_requestedScene ) == true )
				{
					loadSeamlessPreProcess( m_requestedScene );
				}
				else
				{
					// Same full load as the shortcut in loadSeamlessPrepare, taken here after the
					// bundles are in.
					m_scenes.Clear();
					m_currentScene = m_requestedScene;
					Application.LoadLevel( m_requestedScene );

					m_loadState = LoadState.NONE;
				}
			}
			break;
		// Polled each frame until the additive load finishes.
		case LoadState.ADDING:
			if ( m_addAsync.isDone == true )
			{
				loadSeamlessPostProcess( m_requestedScene );
			}
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Acts only in PREPARE_LOAD; full loads started from other states have already set NONE and
	/// pass through unchanged.
	/// </summary>
	private void OnLevelWasLoaded( int level )
	{
		switch ( m_loadState )
		{
		case LoadState.PREPARE_LOAD:
			m_loadState = LoadState.PRELOAD;
			break;
		default:
			break;
		}
	}

	private void OnDestroy()
	{
		// Later static calls will throw until another instance wakes.
		m_instance = null;
	}



	/// <summary>
	/// 各シーンに入る前に呼んでおくもの
	/// </summary>
	/// <param name="sceneName"></param>
	protected void scenePreInvoke( string sceneName )
	{
		// Maps a scene name to the bundles it needs; names with no case queue nothing. Several
		// cases share one helper, such as the five Status scenes.
		switch ( sceneName )
		{
		case	"Shop":
		{
			preInvoke_Shop ();
			break;
		}

		case	"OpeningStart":
		{
			preInvoke_Opening ();
			break;
		}
		case	"OpeningMiddle":
		{
			preInvoke_Opening ();
			break;
		}
		case	"OpeningEnd":
		{
			preInvoke_Opening ();
			break;
		}

		case	"logo":
		{
			preInvoke_logo ();
			break;
		}

		case	"title":
		{
			preInvoke_title ();
			break;
		}

		case	"DungeonSelect":
		{
			preInvoke_DungeonSelect ();
			break;
		}

		case	"ActionResult":
		{
			preInvoke_ActionResult ();
			break;
		}

		case	"ActLoadData":
		{
			preInvoke_ActLoadData ();
			break;
		}

		case	"StatusTop":
		case	"StatusEquipStrength":
		case	"StatusItemEquip":
		case	"StatusWarehouse":
		case	"StatusSkillItemSet":
		{
			preInvoke_Status ();
			break;
		}

		case	"ActStgBase":
		{
			preInvoke_Act ();
			break;
		}
		case	"AllianceBBS_TOP":
		case	"AllianceBBS_Content":
		case	"AllianceBBS_New":
		case	"AllianceBBS_Select":
		case	"AllianceBBS_Writing":
		{
			preInvoke_AllianceBBS ();
			break;
		}
		case	"AllianceManage":
		case	"AllianceMember":
		case	"AllianceRequest":
		case	"AllianceTOP":
		case	"AllianceTOPOthers":
		{
			preInvoke_Alliance ();
			break;
		}
		case	"AnimationLog":
		{
			preInvoke_AnimationLog ();
			break;
		}
		case	"ArenaTop":
		{
			preInvoke_ArenaTop ();
			break;
		}

		case	"AuctionTop":
		{
			preInvoke_AuctionTop ();
			break;
		}

		case	"City":
		{
			preInvoke_City ();
			break;
		}

		case	"CommanderEmployment":
		{
			preInvoke_CommanderEmployment ();
			break;
		}

		case	"DuelList":
		{
			preInvoke_DuelList ();
			break;
		}

		case	"RaidList":
		{
			preInvoke_RaidList ();
			break;
		}

		case	"DebrisRaidList":
		{
			preInvoke_DebrisRaidList ();
			break;
		}

		case	"ArenaPointShop":
		{
			preInvoke_RaidShop ();
			break;
		}

		case	"TrialList":
		{
			preInvoke_TrialList ();
			break;
		}

		case	"FieldMapDetail":
		{
			preInvoke_FieldMapDetail ();
			break;
		}

		case	"Mail":
		{
			preInvoke_Mail ();
			break;
		}

		case	"ProfileHistory":
		case	"ProfileItem":
		case	"ProfileSettings":
		case	"ProfileTerritory":
		{
			preInvoke_Profile ();
			break;
		}

		case	"ProfileTop":
		{
			preInvoke_ProfileTop ();
			break;
		}
		case	"Present":
		{
			preInvoke_Present ();
			break;
		}

		case	"Ranking":
		{
			preInvoke_Ranking ();
			break;
		}

		case	"Report":
		{
			preInvoke_Report ();
			break;
		}

		case	"ReportBattle":
		{
			preInvoke_ReportBattle ();
			break;
		}

		case	"ShopCollection":
		{
			preInvoke_ShopCollection ();
			break;
		}


		case	"UnitTaskView":
		{
			preInvoke_UnitTaskView ();
			break;
		}
		case	"UnitEdit":
		{
			preInvoke_UnitEdit ();
			break;
		}

		case	"Map":
		{
			preInvoke_Map ();
			break;
		}

		case	"Chat":
		{
			preInvoke_Chat ();
			break;
		}

		case	"Language":
		{
			preInvoke_Language ();
			break;
		}

		case	"LoginBonus":
		{
			preInvoke_LoginBonus ();
			break;
		}

		case	"Ending01":
		case	"Ending02":
		case	"Ending03":
		{
			preInvoke_Ending();
			break;
		}

		case	"AllianceRoll":
		{
			preInvoke_AllianceRoll();
			break;
		}

		case	"MyPage":
		{
			preInvoke_MyPage();
			break;
		}
		
		case	"OpeningRing":
		{
			preInvoke_OpeningRing();
			break;
		}

		case	"JobSelect":
		{
			preInvoke_JobSelect();
			break;
		}
		case	"OpeningPack":
		{
			preInvoke_OpeningPack();
			break;
		}

		case	"WorldSelect":
		{
			preInvoke_WorldSelect();
			break;
		}
		case	"Ruin":
		{
			preInvole_Ruin();
			break;	
		}
		case	"AnimationArrangements":
		{
			preInvoke_AnimationArrangements();
			break;
		}
		default: break;
		}
	}

	/// <summary>
	/// Shop queues 23 entries: 9 plain names plus 14 from Cards_L.
	/// </summary>
	private void preInvoke_Shop()
	{
		m_instance.requestBundle( "Pack" );
		m_instance.requestBundle( "GachaEffect" );
		m_instance.requestBundle( "SIM_UI" );
		m_instance.requestBundle( "Cards_S" );
		m_instance.requestBundle( "Cards_L" );
		m_instance.requestBundle( "SE" );
		m_instance.requestBundle( "SIM_CPPurchase" );
		m_instance.requestBundle( "SIM_InfoWindow" );
		m_instance.requestBundle( "SIM_MonsterCardWindow" );
		m_instance.requestBundle( "SIM_Shop" );
	}

	private void preInvoke_Opening()
	{
		m_instance.requestBundle( "OpeningMovie" );
	}

	private void preInvoke_logo()
	{
		m_instance.requestBundle( "Sequence" );
	}

	private void preInvoke_title()
	{
		m_instance.requestBundle( "Sequence" );
	}

	private void preInvoke_Status()
	{
		m_instance.requestBundle( "SIM_UI" );
		m_instance.requestBundle( "Cards_Item" );
		m_instance.requestBundle( "SE" );
	}

	private void preInvoke_DungeonSelect()
	{
		m_instance.requestBundle( "SE" );
		m_instance.requestBundle( "ActTbl" );
		m_instance.requestBundle( "SIM_UI" );
		m_instance.requestBundle( "SIM_ActUI" );
	}

	private void preInvoke_ActionResult()
	{
		m_instance.requestBundle( "SIM_UI" );
		m_instance.requestBundle( "SE" );
		m_instance.requestBundle( "Cards_Item" );
		m_instance.requestBundle( "SIM_ActUI" );
	}

	private void preInvoke_ActLoadData()
	{
		m_instance.requestBundle( "ActTbl" );
	}

	private void preInvoke_Act()
	{
		m_instance.requestBundle( "Stages" );
		m_instance.requestBundle( "Effect" );
		m_instance.requestBundle( "Model" );
		m_instance.requestBundle( "Action" );
		m_instance.requestBundle( "ActTbl" );
		m_instance.requestBundle( "SE" );
	}
	
	private void preInvoke_AllianceBBS()
	{
		m_instance.requestBundle( "SIM_UI" );
		m_instance.requestBundle( "SIM_Alliance" );
	}

	private void preInvoke_Alliance()
	{
		m_instance.requestBundle( "SIM_UI" );
		m_instance.requestBundle( "SIM_Alliance" );
		m_instance.requestBundle( "NationalFlag" );
	}

	private void preInvoke_AnimationLog()
	{
		m_instance.requestBundle( "SIM_UI" );
		m_instance.requestBundle( "SIM_AnimationLog" );
		m_instance.requestBundle( "Cards_AnimationLog" );
		m_instance.requestBundle( "SE" );
		m_instance.requestBundle( "SIM_Report" );
	}

	private void preInvoke_ArenaTop()
	{
		m_instance.requestBundle( "SIM_UI" );
		m_instance.requestBundle( "SIM_Arena" );
		m_instance.requestBundle( "Cards_S" );
		m_instance.requestBundle( "SIM_Textures" );
	}

	private void preInvoke_AuctionTop()
	{
		m_instance.requestBundle( "SIM_UI" );
		m_instance.requestBundle( "SIM_Auction" );
		m_instance.requestBundle( "SIM_CardMini" );
		m_instance.requestBundle( "SIM_MonsterCardWindow" );
		m_instance.requestBundle( "Cards_Auction" );
		m_instance.requestBundle( "Cards_L" );
	}

	/// <summary>
	/// City queues the most of these helpers, 28 entries, because Cards_L adds 14.
	/// </summary>
	private void preInvoke_City()
	{
		m_instance.requestBundle( "SIM_UI" );
		m_instance.requestBundle( "SIM_City" );
		m_instance.requestBundle( "Cards_Frame" );
		m_instance.requestBundle( "Skit" );
		m_instance.requestBundle( "SE" );
		m_instance.requestBundle( "SIM_Alliance" );
		m_instance.requestBundle( "SIM_InfoWindow" );
		m_instance.requestBundle( "SIM_CommanderCardWindow" );
		m_instance.requestBundle( "SIM_MonsterCardWindow" );
		m_instance.requestBundle( "SIM_Quest" );
		m_instance.requestBundle( "SIM_Skit" );
		m_instance.requestBundle( "SIM_Support" );
		m_instance.requestBundle( "SIM_Map" );	// 出撃マップ一覧へ飛ぶので
		m_instance.requestBundle( "Cards_S" );
		m_instance.requestBundle( "Cards_L" );
	}

	/// <summary>
	/// Also queues SIM_City, like FieldMapDetail does.
	/// </summary>
	private void preInvoke_Map()
	{
		m_instance.requestBundle( "SIM_Map" );
		m_instance.requestBundle( "SIM_UI" );
		m_instance.requestBundle( "Cards_Frame" );
		m_instance.requestBundle( "SE" );
		m_instance.requestBundle( "Skit" );
		m_instance.requestBundle( "NationalFlag" );	// 進攻戦
		m_instance.requestBundle( "SIM_Quest" );
		m_instance.requestBundle( "SIM_Skit" );
		m_instance.requestBundle( "SIM_Support" );
		m_instance.requestBundle( "SIM_City" );	// カードリストは City にある
	}

	private void preInvoke_CommanderEmployment()
	{
		m_instance.requestBundle( "SIM_UI" );
		m_instance.requestBundle( "SIM_Commander" );
		m_instance.requestBundle( "SIM_CommanderCardWindow" );
		m_instance.requestBundle( "Cards_Frame" );
		m_instance.requestBundle( "Cards_L" );
	}

	private void preInvoke_DuelList()
	{
		m_instance.requestBundle( "SIM_UI" );
		m_instance.requestBundle( "SIM_Arena" );
		m_instance.requestBundle( "Cards_Frame" );
		m_instance.requestBundle( "Cards_S" );
		m_instance.requestBundle( "SIM_Textures" );
	}

	private void preInvoke_RaidList()
	{
		m_instance.requestBundle( "SIM_UI" );
		m_instance.requestBundle( "SIM_Arena" );
		m_instance.requestBundle( "Cards_Frame" );
		m_instance.requestBundle( "Cards_S" );
		m_instance.requestBundle( "SIM_Textures" );
		m_instance.requestBundle( "SIM_Map" );
	}

	private void preInvoke_DebrisRaidList()
	{
		m_instance.requestBundle( "SIM_UI" );
		m_instance.requestBundle( "SIM_Arena" );
		m_instance.requestBundle( "Cards_Frame" );
		m_instance.requestBundle( "Cards_S" );
		m_instance.requestBundle( "SIM_Textures" );
		m_instance.requestBundle( "SIM_Map" );
	}

	/// <summary>
	/// Used for the "ArenaPointShop" scene.
	/// </summary>
	private void preInvoke_RaidShop()
	{
		m_instance.requestBundle( "SE" );
		m_instance.requestBundle( "Cards_Auction" );
		m_instance.requestBundle( "Cards_Frame" );
		m_instance.requestBundle( "Cards_L" );
		m_instance.requestBundle( "SIM_CardMini" );
		m_instance.requestBundle( "SIM_CommanderCardWindow" );
		m_instance.requestBundle( "SIM_MonsterCardWindow" );
		m_instance.requestBundle( "SIM_Textures" );
		m_instance.requestBundle( "SIM_UI" );
	}

	private void preInvoke_TrialList()
	{
		m_instance.requestBundle( "SIM_UI" );
		m_instance.requestBundle( "SIM_Arena" );
		m_instance.requestBundle( "Cards_Frame" );
		m_instance.requestBundle( "Cards_S" );
		m_instance.requestBundle( "SIM_Textures" );
		m_instance.requestBundle( "SIM_Map" );
	}

	private void preInvoke_FieldMapDetail()
	{
		m_instance.requestBundle( "SIM_UI" );
		m_instance.requestBundle( "SIM_City" );
	}

	private void preInvoke_Mail()
	{
		m_instance.requestBundle( "SIM_UI" );
		m_instance.requestBundle( "SIM_Mail" );
	}

	/// <summary>
	/// Shared by the four Profile sub-scenes; ProfileTop has its own list.
	/// </summary>
	private void preInvoke_Profile()
	{
		m_instance.requestBundle( "SIM_UI" );
		m_instance.requestBundle( "SIM_Profile" );
		m_instance.requestBundle( "SIM_Shop" );	// CPショップへ遷移するため
	}

	private void preInvoke_ProfileTop()
	{
		m_instance.requestBundle( "SIM_UI" );
		m_instance.requestBundle( "NationalFlag" );
		m_instance.requestBundle( "SIM_Profile" );
		m_instance.requestBundle( "SIM_CPPurchase" );
	}

	private void preInvoke_Present()
	{
		m_instance.requestBundle( "Cards_Auction" );
		m_instance.requestBundle( "Cards_L" );
		m_instance.requestBundle( "SIM_UI" );
		m_instance.requestBundle( "SIM_Auction" );
		m_instance.requestBundle( "SIM_CardMini" );
		m_instance.requestBundle( "SIM_Present" );
		m_instance.requestBundle( "SIM_MonsterCardWindow" );
	}

	private void preInvoke_Ranking()
	{
		m_instance.requestBundle( "SIM_UI" );
		m_instance.requestBundle( "NationalFlag" );
		m_instance.requestBundle( "SIM_Textures" );
	}

	private void preInvoke_Report()
	{
		m_instance.requestBundle( "SIM_UI" );
		m_instance.requestBundle( "SIM_Report" );
		m_instance.requestBundle( "SIM_Textures" );
	}

	private void preInvoke_ReportBattle()
	{
		m_instance.requestBundle( "SIM_UI" );
		m_instance.requestBundle( "SIM_Report" );
		m_instance.requestBundle( "Cards_S" );
		m_instance.requestBundle( "NationalFlag" );
	}

	private void preInvoke_ShopCollection()
	{
		m_instance.requestBundle( "Cards_S" );
		m_instance.requestBundle( "Cards_L" );
		m_instance.requestBundle( "SIM_UI" );
		m_instance.requestBundle( "SIM_MonsterCardWindow" );
		m_instance.requestBundle( "SIM_Shop" );
	}

	private void preInvoke_UnitEdit()
	{
		m_instance.requestBundle( "CompositionEffect" );
		m_instance.requestBundle( "SIM_UI" );
		m_instance.requestBundle( "Cards_S" );
		m_instance.requestBundle( "Cards_L" );
		m_instance.requestBundle( "Cards_Frame" );
		m_instance.requestBundle( "SIM_CommanderCardWindow" );
		m_instance.requestBundle( "SIM_CPPurchase" );
		m_instance.requestBundle( "SIM_MonsterCardWindow" );
		m_instance.requestBundle( "SIM_UnitEdit" );
		m_instance.requestBundle( "SIM_Arena" );
	}

	private void preInvoke_Chat()
	{
		m_instance.requestBundle( "SIM_UI" );
	}

	private void preInvoke_UnitTaskView()
	{
		m_instance.requestBundle( "SIM_UI" );
	}

	private void preInvoke_Language()
	{
		m_instance.requestBundle( "Font" );
	}

	private void preInvoke_LoginBonus()
	{
		m_instance.requestBundle( "Sequence" );
	}

	private void preInvoke_Ending()
	{
		m_instance.requestBundle( "Ending" );
	}

	private void preInvoke_AllianceRoll()
	{
		m_instance.requestBundle( "Sequence" );
	}

	private void preInvoke_MyPage()
	{
		m_instance.requestBundle( "SIM_UI" );
	}

	private void preInvoke_OpeningRing()
	{
		m_instance.requestBundle( "Sequence" );
	}

	private void preInvoke_JobSelect()
	{
		m_instance.requestBundle( "ActTbl" );
		m_instance.requestBundle( "SE" );
	}

	private void preInvoke_OpeningPack()
	{
		m_instance.requestBundle( "GachaEffect" );
		m_instance.requestBundle( "SE" );
		m_instance.requestBundle( "SIM_UI" );
		m_instance.requestBundle( "Cards_S" );
		m_instance.requestBundle( "Cards_L" );
		m_instance.requestBundle( "SIM_MonsterCardWindow" );
		m_instance.requestBundle( "SIM_Shop" );
	}

	private void preInvoke_WorldSelect()
	{
		m_instance.requestBundle( "SE" );
	}

	/// <summary>
	/// Used for the "Ruin" scene, which is in the seamless list.
	/// </summary>
	private void preInvole_Ruin()
	{
		m_instance.requestBundle( "SIM_UI" );
		m_instance.requestBundle( "SIM_Ruin" );

	}

	/// <summary>
	/// Queues the same single bundle as preInvoke_Language.
	/// </summary>
	private void preInvoke_AnimationArrangements()
	{
		m_instance.requestBundle( "Font" );
	}
}
