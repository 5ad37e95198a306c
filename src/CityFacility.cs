/*
 * Keeps every placed city facility as a Data record, builds and swaps each record's 3D model,
 * level icon, construction workers, smoke and touch-reward icon, and runs the server round trips
 * for level-up, rebuild, demolition and obstacle removal. Add creates a record and hands it to
 * ChangeModel, which either puts up a construction placeholder with its effects or loads the
 * finished model through SetModel, then refreshes the icon with SetLevelIcon. Each frame,
 * LateUpdate places level icons in screen space and steps each record's touch-icon state machine;
 * OnRenderObject applies queued material tints. The server coroutines and the *_dlgt callbacks
 * share the m_NetAccess and m_NetAccessError flags, and each coroutine waits on that one pair, so
 * they assume one request in flight at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// 施設クラス
/// </summary>
public class CityFacility : MonoBehaviour
{
	#region CONST_FIELD
	/// <summary>
	/// Name fragments searched for inside material names in OnRenderObject; a material whose name
	/// contains either fragment receives the tint color.
	/// </summary>
	private static readonly string m_OpaqueMaterial = "cty_tex_opaque";
	private static readonly string m_AlphaMaterial = "cty_tex_alpha";
	#endregion

	#region ENUM
	/// <summary>
	/// 施設管理ステータス
	/// </summary>
	public enum STATUS : short
	{
		STATUS_NORMAL = 0,		// 通常
		STATUS_LEVEL_UP,		// レベルアップ
		STATUS_EX_BUILD,		// 改築
		STATUS_DESTROY,			// 解体（イベントによる施設の増減）
		STATUS_LEAVE,			// 撤去
		STATUS_STEALTH,			// City.SetStealthCheckFacility から参照する
		STATUS_USE_MOVE_MODE,	// 施設移動モードで参照するダミー
		STATUS_MAX
	}
	#endregion

	#region FIELD
	/// <summary>
	/// Every placed facility record. Add appends to it and Remove deletes from it, so an index
	/// returned by Add points at a different record once an earlier entry has been removed.
	/// </summary>
	private List<Data> m_DataList;

	/// <summary>
	/// Prefab cloned by Add for each facility that shows a level icon; the clone is parented under
	/// m_FacilityLevelIconsParent.
	/// </summary>
	public GameObject m_LevelIconObject = null;
	/// <summary>
	/// Its camera projects facility positions to the screen in LateUpdate and is the look-at target
	/// for the construction worker sprites.
	/// </summary>
	public GameObject m_CameraObject = null;
	public GameObject m_FacilitiesParent = null;
	public GameObject m_FacilityLevelIconsParent = null;
	public GameObject m_TouchActionIconPrefab = null;		// タッチアクションアイコン
	public GameObject m_TouchActionCrystalPrefab = null;	// タッチアクションアイコン（クリスタル）
	/// <summary>
	/// When false, LateUpdate deactivates level icons and hides touch icons, and a pending touch
	/// icon waits in TAIS_MAKE; SetDisplayFacilityLevelIcon toggles it.
	/// </summary>
	public bool m_LevelIconDisplay = true;
	public CityHumanManager m_HumanManager;

	// サーバ通信中であることを示す
	bool m_NetAccess = false;	// サーバ通信中
	/// <summary>
	/// A coroutine raises m_NetAccess right after sending a request and clears m_NetAccessError;
	/// the matching *_dlgt callback sets the error flag on a transport or game error and then drops
	/// m_NetAccess. The coroutine yields every frame until m_NetAccess drops and applies its change
	/// only when the error flag is still false.
	/// </summary>
	bool m_NetAccessError = false;	// エラーになったのでおとなしくしててねフラグ.

	//--------------------------------
	// キャッシュ
	private bool m_IsControlCity = false;
	/// <summary>
	/// The City on this same GameObject, cached in Awake; it supplies the dialog window, the sub
	/// mode and the crystal counter.
	/// </summary>
	private City m_City = null;
	/// <summary>
	/// The CityArea on this same GameObject, used for grid occupancy checks and neighbour lookups.
	/// </summary>
	private CityArea m_Area = null;
	//- - - - 
	private SIM_CityTileLeave m_TileLeaveData;
	#endregion


	#region MANAGE_FIELD
	/// <summary>
	/// 施設データ管理
	/// </summary>
	public class Data
	{
		/// <summary>
		/// Tile id used with AppGlobal.GetCityTileType; ChangeModel replaces it with
		/// rebuild_after_tile when a rebuild starts.
		/// </summary>
		public short m_Id;			// 施設ID
		/// <summary>
		/// Level 0 marks a freshly rebuilt tile: ChangeModel sets it on rebuild, and
		/// GetTouchActionObject and StartLevelUp_Coroutine then resolve the pre-rebuild tile
		/// instead.
		/// </summary>
		public short m_Level;		// レベル
		public STATUS m_Status;		// 状態（レベルアップ後等）
		public short m_ChipSize;	// チップサイズ
		/// <summary>
		/// Set by ChangeModel as tile height × 0.01; LateUpdate raises the level icon's anchor by
		/// this amount.
		/// </summary>
		public float m_Height;		// 施設の高さ
		public GameObject m_Object;	// オブジェクト
		public GameObject m_IconObject;		// アイコンのオブジェクト
		/// <summary>
		/// The tile type from the last ChangeModel; LateUpdate and SetLevelIcon read this cached
		/// copy instead of looking up m_Id again.
		/// </summary>
		public CityTileDataBase.Type m_TileType;	// 施設の種類バックアップ用
		public AudioSource m_PlaySE = null;		// 建設中のSE
		/// <summary>
		/// Matched by GetData(long), by the worker-house bonus and by the neighbour de-duplication
		/// in GetTouchCrystal.
		/// </summary>
		public long m_UniqueId;	// UniqueID
		public GameObject m_TouchActionIconObject;	// タッチアクションアイコンのオブジェクト
		public TOUCH_ACTION_ICON_STATUS m_TouchActionIconStatus = TOUCH_ACTION_ICON_STATUS.TAIS_NONE;	// タッチアクションアイコンの状態
		public byte m_AnimationPattern;		// 道路アニメーションのパターン
		public byte m_Item;		// トレジャーのアイテム(0：通常,1:監獄)

		/// <summary>
		/// Grid x in [0] and grid z in [1].
		/// </summary>
		public short[] m_Position = new short[2];	// 左下の座標
		/// <summary>
		/// A server time checked with ServerWebAccessMain.GetSecondsRemaining; -1 means no touch
		/// reward is pending, and TAIS_DESTROY resets it to -1 once the time has passed.
		/// </summary>
		public long m_TouchEnableTime = -1;	// タッチ到達時刻
		public long m_TouchFullTime = -1;	// 満杯時刻

		/// <summary>
		/// Keeps workers and sound from being added twice; DestroyBuildEffect returns at once while
		/// it is false.
		/// </summary>
		public bool m_DisplayBuildEffect;	// 建設中かどうか
	}
	#endregion

	#region ACCESSOR
	/// <summary>
	/// 主にセーブ用
	/// </summary>
	public List<Data> DataList
	{
		// Returns the live list, so a caller that adds or removes entries changes this component's
		// own state.
		get
		{
			return m_DataList;
		}
	}
	#endregion

	#region MANAGE_METHOD
	/// <summary>
	/// Linear search; returns the first record with this unique id, or null.
	/// </summary>
	public Data GetData(long unique_id)
	{
		foreach(Data d in m_DataList)
		{
			if(d.m_UniqueId == unique_id)
			{
				return d;
			}
		}

		return null;
	}
	
	/// <summary>
	/// idに対応したデータの取得
	/// </summary>
	/// <param name="tile_id"></param>
	/// <returns></returns>
	public Data GetData(int tile_id)
	{
		// Matches the tile id, so when several facilities share one type the first in list order
		// is returned. An int argument selects this overload and a long selects the unique-id
		// overload.
		foreach(Data d in m_DataList)
		{
			if(d.m_Id == tile_id)
			{
				return d;
			}
		}

		return null;
	}

	/// <summary>
	/// 指定したIDに対応するリストを返す.
	/// </summary>
	/// <param name="tile_id"></param>
	/// <returns></returns>
	public List<Data> GetDataList(int tile_id)
	{
		// Builds a new list on each call; it is empty when nothing matches.
		List<Data> ret_list = new List<Data>();
		foreach(Data d in m_DataList)
		{
			if( d.m_Id == tile_id )
				ret_list.Add(d);
		}
		return ret_list;
	}
	
	/// <summary>
	/// 配列で指定した複数のIdと一致するものを取得する
	/// </summary>
	/// <param name="tile_id"></param>
	/// <returns></returns>
	public List<Data> GetDataList(int[] tile_id)
	{
		// Each record is tested against every entry of tile_id and added once per equal entry, so
		// the result follows record order, not id order.
		List<Data> ret_list = new List<Data>();
		foreach(Data data in m_DataList)
		{
			foreach(int id in tile_id)
			{
				if(data.m_Id == id)
				{
					ret_list.Add(data);
				}
			}
		}
		return ret_list;
	}

	/// <summary>
	/// Worker-house boost entries, null until SetWorkersHouseBoost is called.
	/// </summary>
	public WorkersHouseBoost[] m_WorkersHouseBoost = null;

	public void SetWorkersHouseBoost(WorkersHouseBoost[] workers_house)
	{
		// Fills a new array with each element's Clone() result and then puts it in place of the
		// previous array.
		WorkersHouseBoost[] clone_workers_house = new WorkersHouseBoost[workers_house.Length];
		for(int i = 0; i < workers_house.Length; i++)
		{
			clone_workers_house[i] = workers_house[i].Clone() as WorkersHouseBoost;
		}
		if(m_WorkersHouseBoost != null)
		{
			m_WorkersHouseBoost = null;
		}
		m_WorkersHouseBoost = clone_workers_house;
	}
	public WorkersHouseBoost GetWorkersHouseBoost(long unique_id)
	{
		// Array.Find returns null when no entry has this uniq_id.
		WorkersHouseBoost house = Array.Find<WorkersHouseBoost>(m_WorkersHouseBoost, (WorkersHouseBoost w) =>
		{
			return w.uniq_id == unique_id;
		});

		return house;
	}

	/// <summary>
	/// Adds up bonus_percent of every boost whose tile_uniq_ids contains the id; the inner break
	/// counts each boost at most once. Example: boosts of 10 and 5 both listing the id give 15.
	/// With no boost array the result is 0.
	/// </summary>
	public int GetWorkersHouseBoostBonusPercentage(long unique_id)
	{
		if(m_WorkersHouseBoost == null)
		{
			return 0;
		}

		int percentage = 0;
		foreach(WorkersHouseBoost whb in m_WorkersHouseBoost)
		{
			foreach(int id in whb.tile_uniq_ids)
			{
				if(id == unique_id)
				{
					percentage += whb.bonus_percent;
					break;
				}
			}
		}

		return percentage;
	}

	/// <summary>
	/// Static, so one array is shared by every CityFacility instance; StartDestroyRoad_Coroutine
	/// decrements an entry's count here directly.
	/// </summary>
	public static TileTypeCount[] m_TileTypeCount = null;
	public static void SetTileTypeCount(TileTypeCount[] tile_type_count)
	{
		TileTypeCount[] clone_array = new TileTypeCount[tile_type_count.Length];
		for(int i = 0; i < tile_type_count.Length; i++)
		{
			clone_array[i] = tile_type_count[i].Clone() as TileTypeCount;
		}
		if(m_TileTypeCount != null)
		{
			m_TileTypeCount = null;
		}
		m_TileTypeCount = clone_array;
	}
	/// <summary>
	/// Returns null when no entry has the id.
	/// </summary>
	public static TileTypeCount GetTileTypeCount(int id)
	{
		TileTypeCount tile = Array.Find<TileTypeCount>(m_TileTypeCount, (TileTypeCount t) =>
		{
			return t.id == id;
		});

		return tile;
	}

	// 道の接続位置の道の位置を求める.
	public static int CalculateRoadPosition(int x, int z)
	{
		// Packs a grid cell into one int as x*100+z; for example x=12, z=7 gives 1207. Two cells
		// map to distinct values only while z stays below 100.
		return x*100 + z;
	}
	#endregion

	#region MONOBEHAVIOUR_METHOD

	/// <summary>
	/// アウェイク
	/// </summary>
	void Awake()
	{
		// The lists are created in Awake, which runs before any Start, so Add or
		// ChangeMaterialType calls made from another component's Start find them ready.
		m_DataList = new List<Data>();
		m_DataList.Clear();
		m_ChangeMaterialList = new List<ChangeMaterialStatus>();
		m_ChangeMaterialList.Clear();

		// キャッシュ
		m_City = GetComponent<City>();
		// City and CityArea must sit on this same GameObject; otherwise these caches stay null.
		m_Area = GetComponent<CityArea>();
	}
	
	/// <summary>
	/// スタート
	/// </summary>
	void Start()
	{
		// Decided in Start, so an Add call made before this runs sees false and creates no level
		// icon.
		m_IsControlCity = SceneManager.GetCurrentSceneName() == "City";
	}

	/// <summary>
	/// アップデート
	/// </summary>
	void Update()
	{
	}

	/// <summary>
	/// 施設レベルアイコンの管理
	/// </summary>
	public void LateUpdate()
	{
		// Screen coordinates are mapped to a 960x640 reference and Max keeps the larger ratio; at
		// 1920x1080, w_scale is 0.5 and h_scale about 0.593, so scale is about 0.593.
		float w_scale = 960f / (float) AppGlobal.GetScreenWidth();
		float h_scale = 640f / (float) AppGlobal.GetScreenHeight();
		float scale = Mathf.Max(h_scale,w_scale);

		foreach(Data item in m_DataList)
		{
			CityTileDataBase.Type item_type = item.m_TileType;
			bool level_icon_create = true;
			// The while loop serves as a block that can be left with break: every path inside ends
			// in break, so it runs at most once per record.
			while(item.m_IconObject != null)
			{
				// Global visibility is applied first; when display is off the icon stays inactive
				// and no positioning is done.
				item.m_IconObject.SetActive(m_LevelIconDisplay);
				if(m_LevelIconDisplay == false)
				{
					break;
				}

				//道の場合と、監獄以外の障害物の場合はアイコン表示を行わない
				if(item_type.size_w == 1 && item_type.is_leave == 0 || item_type.is_leave != 0 && item.m_Level != 2 && item.m_Status != STATUS.STATUS_LEVEL_UP)
				{
					item.m_IconObject.SetActive(false);
					break;
				}

				// Only NORMAL, LEVEL_UP and EX_BUILD get a placed icon; DESTROY, LEAVE and every
				// other status hide it.
				switch(item.m_Status)
				{
					case STATUS.STATUS_NORMAL:
					case STATUS.STATUS_LEVEL_UP:
					case STATUS.STATUS_EX_BUILD:
					{
						level_icon_create = true;
						break;
					}
					default:
					{
						item.m_IconObject.SetActive(false);
						level_icon_create = false;
						break;
					}
				}
				if(level_icon_create == false)
					break;

				item.m_IconObject.SetActive(true);
				// Anchors the icon above the middle of the footprint: GetCenterPosition gives half
				// the chip size on each axis, and m_Height lifts it.
				Vector3 pos = item.m_Object.transform.position + GetCenterPosition(item.m_ChipSize);
				pos.y += item.m_Height;
				Vector3 target_pos = m_CameraObject.camera.WorldToScreenPoint(pos);
				// Moves the screen origin to the centre and then scales, keeping z as depth; at
				// 1920 width, a screen x of 1440 becomes (1440-960)×0.593 ≈ 284.
				item.m_IconObject.transform.position = new Vector3((target_pos.x - AppGlobal.GetScreenWidth()*0.5f) * scale, (target_pos.y - AppGlobal.GetScreenHeight()*0.5f) * scale, target_pos.z);
				break;
			}

			// Runs for every record, including those that have no level icon.
			TouchActionFacility(item, item_type);
		}
	}

	/// <summary>
	/// タッチアクションの施設
	/// </summary>
	/// <param name="item"></param>
	private void TouchActionFacility(Data item, CityTileDataBase.Type tile_type)
	{
		// Touch icon states go NONE → MAKE when the reward time arrives, MAKE → NORMAL in the same
		// frame through the goto, and FADE_OUT or ROLL_DOWN → DESTROY → NONE; GetTouchActionObject
		// sets FADE_OUT and ROLL_DOWN.
		if(item.m_TouchActionIconStatus == TOUCH_ACTION_ICON_STATUS.TAIS_NONE)
		{
			// Needs a touch-capable tile, a pending enable time and zero seconds remaining.
			if(tile_type.is_touch != 0 && item.m_TouchEnableTime != -1 && ServerWebAccessMain.GetSecondsRemaining(item.m_TouchEnableTime) == 0)
			{
				if(item.m_TouchActionIconObject != null)
				{
					// Any leftover icon is destroyed before a new one is made, so a record never
					// holds two.
					Destroy(item.m_TouchActionIconObject);
					item.m_TouchActionIconObject = null;
				}

				item.m_TouchActionIconObject = Instantiate(m_TouchActionIconPrefab) as GameObject;
				item.m_TouchActionIconObject.transform.parent = m_FacilityLevelIconsParent.transform;
				item.m_TouchActionIconStatus = TOUCH_ACTION_ICON_STATUS.TAIS_MAKE;
			}
		}
		if(item.m_TouchActionIconObject != null)
		{
			// A leftover object while the state is TAIS_NONE is not touched here.
			if(item.m_TouchActionIconStatus != TOUCH_ACTION_ICON_STATUS.TAIS_NONE)
			{
				// In every state, visibility follows the global display switch.
				item.m_TouchActionIconObject.SetActive(m_LevelIconDisplay);

				PackedSprite icon = item.m_TouchActionIconObject.GetComponent<PackedSprite>();
				Vector3 pos = Vector3.zero;
				switch(item.m_TouchActionIconStatus)
				{
					case TOUCH_ACTION_ICON_STATUS.TAIS_MAKE:
					{
						// With display off, break leaves the switch and skips the goto, so the
						// icon stays in TAIS_MAKE and is set up on a later frame once display is
						// on.
						if(m_LevelIconDisplay == false)
						{
							break;
						}
						int pattern = 0;
						// 11200 uses pattern 2, 10700 uses pattern 1 and every other id uses
						// pattern 0.
						switch(tile_type.id)	// アクション的にはIdの方が分かりやすいのでタイプではなくIdに形状を割り当てる.
						{
							case 11200:	pattern = 2; break;
							case 10700:	pattern = 1; break;
							default:	pattern = 0; break;
						}
						SpriteUtility.SetPattern(icon, pattern);
						icon.Hide(false);
						item.m_TouchActionIconStatus = TOUCH_ACTION_ICON_STATUS.TAIS_NORMAL;
					} goto case TOUCH_ACTION_ICON_STATUS.TAIS_NORMAL;

					// Follows the level icon, 30 units above it plus the sprite's offset; with no
					// level icon, pos stays at the origin and the renderer is turned off.
					case TOUCH_ACTION_ICON_STATUS.TAIS_NORMAL:
					{
						if(item.m_IconObject != null)
						{
							pos = item.m_IconObject.transform.position;
							pos.y += 30f;
							pos += icon.offset;
						}
						item.m_TouchActionIconObject.transform.position = pos;

						// The renderer is on only while the level icon is active in the hierarchy,
						// so the touch icon hides along with it.
						item.m_TouchActionIconObject.renderer.enabled = item.m_IconObject? item.m_IconObject.activeInHierarchy : false;
						break;
					}
					case TOUCH_ACTION_ICON_STATUS.TAIS_FADE_OUT:
					{
						pos = item.m_TouchActionIconObject.transform.position;
						Color color = icon.Color;
						// Alpha drops by 1.5 per second, so from full opacity the fade lasts about
						// 0.67 s while the icon rises at 50 units per second.
						color.a -= Time.deltaTime * 1.5f;
						if(color.a < 0f)
						{
							color.a = 0f;
							item.m_TouchActionIconStatus = TOUCH_ACTION_ICON_STATUS.TAIS_DESTROY;
						}
						icon.SetColor(color);

						pos.y += Time.deltaTime * 50f;
						item.m_TouchActionIconObject.transform.position = pos;
						break;
					}
					case TOUCH_ACTION_ICON_STATUS.TAIS_ROLL_DOWN:
					{
						// Only switches to DESTROY; the object is destroyed on the next frame.
						item.m_TouchActionIconStatus = TOUCH_ACTION_ICON_STATUS.TAIS_DESTROY;
						break;
					}
					case TOUCH_ACTION_ICON_STATUS.TAIS_DESTROY:
					{
						if(item.m_TouchActionIconObject != null)
						{
							Destroy(item.m_TouchActionIconObject);
							item.m_TouchActionIconObject = null;
						}
						item.m_TouchActionIconStatus = TOUCH_ACTION_ICON_STATUS.TAIS_NONE;
						// The enable time is cleared only if it has already arrived; a time that
						// is still in the future is kept, so a new icon is made once it arrives.
						if(ServerWebAccessMain.GetSecondsRemaining(item.m_TouchEnableTime) == 0)
						{
							item.m_TouchEnableTime = -1;
						}
						break;
					}
				}
			}
		}
	}
	#endregion

	#region GENERAL_METHOD
	/// <summary>
	/// アクティブの設定
	/// </summary>
	/// <param name="enable"></param>
	public void SetEnable(bool enable = true)
	{
		// Setting the component's enabled flag to false stops Unity from calling LateUpdate, which
		// halts icon positioning and touch icons.
		enabled = enable;
	}

	/// <summary>
	/// 指定した施設の中心点を返す
	/// </summary>
	/// <param name="chip_size"></param>
	/// <returns></returns>
	public static Vector3 GetCenterPosition(short chip_size)
	{
		// Half the chip size times one grid vector; for example chip size 3 gives 1.5 grids along
		// each axis of ONE_GRID_3D_SIZE.
		return CityArea.ONE_GRID_3D_SIZE * chip_size * 0.5f;
	}

	/// <summary>
	/// 追加（0プレイ時の施設配置用）
	/// </summary>
	/// <param name="grid_x"></param>
	/// <param name="grid_z"></param>
	/// <param name="id"></param>
	public int Add(int grid_x, int grid_z, int id, int level, bool build = false)
	{
		// Id 0 adds nothing and returns -1.
		if(id == 0)
		{
			return -1;
		}

		Data item = new Data();

		// 位置（タイルの左下の座標）
		item.m_Position[0] = (short) grid_x;
		item.m_Position[1] = (short) grid_z;

		// 施設ID
		item.m_Id = (short) id;
		item.m_Status = STATUS.STATUS_NORMAL;

		int icon_level = 0;
		// Id 10000, which StartDestroy treats as road, always gets level 1 whatever level is
		// passed.
		if(id == 10000)
		{
			item.m_Level = 1;
			icon_level = 1;
		}
		else
		{
			item.m_Level = (short) level;
			
			// icon_level serves only to pick the status: level 1 or lower gives 0 and
			// STATUS_LEVEL_UP, while level 3 gives 2 and stays NORMAL. With build false, SetModel
			// resets the status to NORMAL anyway.
			icon_level = level - 1;
			if(icon_level < 0)
			{
				icon_level = 0;	// マスタになるべくつじつまを合わす
			}
			if(icon_level == 0)
			{
				item.m_Status = STATUS.STATUS_LEVEL_UP;
			}
		}

		// 施設レベルアイコン
		CityTileDataBase.Type type = AppGlobal.GetCityTileType(id);
		// A level icon is made only outside tutorial king mode, in the City scene, and for a tile
		// whose category is not 1.
		if(AppGlobal.m_is_tutrial_king_mode == false && m_IsControlCity == true && type.category != 1)
		{
			// レベルアイコン表示
			GameObject level_icon_object = Instantiate(m_LevelIconObject) as GameObject;
			level_icon_object.transform.parent = m_FacilityLevelIconsParent.transform;
			item.m_IconObject = level_icon_object;
		}

		// モデルの表示
		Vector3 pos = CityArea.GetPosition(grid_x, grid_z);

		// ChangeModel runs before the record joins m_DataList, and its model position comes from
		// the lower-left grid cell.
		ChangeModel(item, pos, build);

		// 施設作リストに登録
		m_DataList.Add(item);

		// レベル管理インデックスを返す
		return m_DataList.Count - 1;
	}

	/// <summary>
	/// モデルの変更
	/// </summary>
	/// <param name="item"></param>
	/// <param name="build"></param>
	public void ChangeModel(Data item, bool build)
	{
		// Reuses the current model's position, so m_Object must already exist.
		ChangeModel(item,item.m_Object.transform.position,build);
	}

	public void ChangeModel(Data item, Vector3 pos, bool build)
	{
		// A rebuild with a target tile switches the id to that target, sets level 0 and keeps
		// EX_BUILD; without a target the record falls back to LEVEL_UP and is handled as a plain
		// level-up below.
		if(item.m_Status == STATUS.STATUS_EX_BUILD)
		{
			// 改築のときはレベル０にする
			CityTileDataBase.Type before_tile = AppGlobal.GetCityTileType(item.m_Id);
			
			if(before_tile.rebuild_after_tile != 0)
			{
				item.m_Id = (short) before_tile.rebuild_after_tile;

				item.m_Level = 0;
			}
			else
            {
				item.m_Status = STATUS.STATUS_LEVEL_UP;
			}
		}
		// The lookup runs after the id swap, so chip size and height belong to the new tile.
		CityTileDataBase.Type tile_type = AppGlobal.GetCityTileType(item.m_Id);
		item.m_ChipSize = (short)tile_type.size_w;
		item.m_Height = tile_type.height * 0.01f;

		if(item.m_Status == STATUS.STATUS_EX_BUILD)
		{
			// Registers the footprint in CityArea under this record's list index, so the record
			// must already be in DataList.
			m_Area.AddFacility(DataList.IndexOf(item),item.m_Position[0],item.m_Position[1]);
		}

		// 建設中かどうか
		bool display_build_effect = false;

		GameObject model = null;

		// セーブデータロード時や建設開始時の処理
		if(build)
		{
			// For EX_BUILD the old model is destroyed and replaced by a placeholder; other
			// statuses keep the existing model and get their effects attached to it.
			if(item.m_Object != null)
			{
				switch(item.m_Status)
				{
					case STATUS.STATUS_EX_BUILD:
					{
						// 改築
						Destroy(item.m_Object);
						item.m_DisplayBuildEffect = false;
						item.m_Object = null;
						break;
					}
					default:
					{
						// レベルアップ
						break;
					}
				}
			}

			if(item.m_Object == null)
			{
				// 工事の位置のモデル（道の表示サイズ変更）
				// モデルの参照元を共通化したため、改築でも工事のモデルを使用する仕様になった
				string model_name = "SIM/City/Tiles/cty_901_01_build";

				// Puts the chip size, as two digits, in place of "_01"; chip size 3 gives
				// "SIM/City/Tiles/cty_901_03_build".
				model_name = model_name.Replace("_01", "_" + item.m_ChipSize.ToString("d2"));
				model = Instantiate(ResourceManager.Load(model_name), pos, gameObject.transform.localRotation) as GameObject;
			}
			else
			{
				model = item.m_Object;
			}

			// 建設中エフェクト
			if(!item.m_DisplayBuildEffect
				&& UIInfoTimeFacility.GetTaskBuildExecNumber(item.m_Position[0], item.m_Position[1]) != 0
				)
			{
				// Reached only when effects are not showing yet and a build task exists for this
				// cell; smoke is then queued for any chip size of 1 or more.
				if(item.m_ChipSize >= 1)
				{
					display_build_effect = true;
				}
				// Obstacles (is_leave != 0) get workers and smoke but no construction sound.
				if(tile_type.is_leave == 0)
				{
					
					GameObject se_build = SEManager.LoadSeInstantiate("SE/AudioSources/SE_00_build");
					if(se_build != null)
					{
						se_build.transform.parent = model.transform;
						se_build.transform.localPosition = Vector3.zero;
						item.m_PlaySE = se_build.GetComponent<AudioSource>();
					}
				}

				// 作業員モデルのロード
				GameObject res = ResourceManager.Load("SIM/City/Sprites/CityHuman001") as GameObject;

				// 工事エフェクト　X
				float offset_pos = 0.5f * (0.42f + (item.m_ChipSize - 1) * 0.08f);
				// One worker per chip along x, spaced by offset_pos = 0.5×(0.42+(chip−1)×0.08);
				// chip size 2 gives 0.25, so workers stand at 0.25 and 0.5.
				for(int j = 0; j < item.m_ChipSize; j++)
				{
					Vector3 offset_pos_x = new Vector3(offset_pos * (j + 1), 0.0f + 0.15f, 0.0f);
					offset_pos_x.x += 0.0f;
					GameObject human_model_x = Instantiate(res, pos + offset_pos_x, gameObject.transform.localRotation) as GameObject;
					CityHuman human_x = human_model_x.GetComponent<CityHuman>();
					human_x.LookatCamera = m_CameraObject.GetComponent<Camera>();
					human_x.Sprite.PlayAnim("Work", UnityEngine.Random.Range(0, 10));
					human_model_x.transform.parent = model.transform;
				}

				// 工事エフェクト　Z
				for(int j = 0; j < item.m_ChipSize; j++)
				{
					// The z-axis row uses the same spacing, and a negative x scale mirrors these
					// sprites.
					Vector3 offset_pos_z = new Vector3(0.0f, 0.0f + 0.15f, offset_pos * (j + 1));
					offset_pos_z.z += 0.0f;
					GameObject human_model_z = Instantiate(res, pos + offset_pos_z, gameObject.transform.localRotation) as GameObject;
					CityHuman human_z = human_model_z.GetComponent<CityHuman>();
					human_z.Sprite.PlayAnim("Work", UnityEngine.Random.Range(0, 10));
					human_z.LookatCamera = m_CameraObject.GetComponent<Camera>();
					human_model_z.transform.parent = model.transform;
					Vector3 swap_scale = human_model_z.transform.localScale;
					swap_scale.x = swap_scale.x * -1;
					human_model_z.transform.localScale = swap_scale;
				}

				// Marks the effects as shown so that later ChangeModel calls do not duplicate
				// workers or sound.
				item.m_DisplayBuildEffect = true;
				res = null;
			}
		}

		// 通常時の処理（リロード時か、工事終わった後）
		else
		{
			// Loads the finished model; SetModel destroys the old one and sets NORMAL, which the
			// destroy check below may override.
			model = SetModel(item, pos, tile_type);

			item.m_DisplayBuildEffect = false;

			// 解体中
			SIM_CityTaskDestroy uift_task = UIInfoTimeFacility.GetDestroyTask(item.m_Position[0], item.m_Position[1]);
			// A pending destroy task at this cell puts the record back into DESTROY with smoke,
			// for example after a reload.
			if(uift_task != null)
			{
				display_build_effect = true;
				item.m_Status = STATUS.STATUS_DESTROY;
			}
		}

		// Both branches finish here: the model is parented under m_FacilitiesParent and the cached
		// tile type is updated.
		model.transform.parent = m_FacilitiesParent.transform;
		item.m_Object = model;
		item.m_TileType = tile_type;
		
		// 解体煙エフェクト
		if(display_build_effect)
		{
			// SetSmoke parents the effect under item.m_Object, which is why it runs after the
			// assignment above.
			SetSmoke(item);
		}
		
		// レベルアイコン設定
		SetLevelIcon(item);
	}

	/// モデルの設定
	/// レベル0の改築の場合は tile_type.id の値が 改築前(不良・損傷)になってる
	/// そのため、呼ばないように対処したが、今後別の施設でイベント中に建物変更する可能性もあるため、
	/// 改築後の施設IDを明示的に指定できるようにしておく
	public GameObject SetModel(Data item, Vector3 pos, CityTileDataBase.Type tile_type)
	{
		// Any existing model is destroyed first, so a record never has two models.
		if(item.m_Object != null)
		{
			Destroy(item.m_Object);
			item.m_DisplayBuildEffect = false;
			item.m_Object = null;
		}

		string model_file_name = tile_type.model;
		// A generic proxy prefab is instantiated, and the real model path is passed to it through
		// ModelName.
		GameObject res = ResourceManager.Load("SIM/City/Prefabs/ModelProxy") as GameObject;
		GameObject model = Instantiate(res) as GameObject;
		model.transform.position = pos;
		model.transform.localRotation = gameObject.transform.localRotation;
		CityFacilityModelProxy proxy = model.GetComponent<CityFacilityModelProxy>();
		proxy.ModelName = "SIM/City/Tiles/" + model_file_name;
		// Battle tiles with a non-zero level get RemoveEffect set on the proxy.
		if(tile_type.is_battle != 0 && item.m_Level != 0)
		{
			proxy.RemoveEffect = true;
		}
		CityFacilityVisibilityProxy facility_visibility = model.GetComponentInChildren<CityFacilityVisibilityProxy>();
		facility_visibility.Initialize(tile_type);
		// Always resets the status to NORMAL, so a caller that needs another status must set it
		// afterwards, as ChangeModel does for DESTROY.
		item.m_Status = CityFacility.STATUS.STATUS_NORMAL;
		return model;
	}
	
	public void SetLevelIcon(Data item)
	{
		// タイルの種類によっては、存在しない
		if(item.m_IconObject == null) { return; }

		// レベルアイコン設定
		CityTileDataBase.Type type = item.m_TileType;
		// Obstacles follow the is_leave branch; other tiles at or above lev_max with no rebuild
		// target show the crown, or none when lev_max ≤ 1; a NORMAL record shows level−1 as a
		// LEVEL_ICON index (level 3 → LI_03); anything else shows the build mark.
		int level;

		if(type.is_leave != 0)
		{
			if(item.m_Level == 2)
			{
				// 撤去後は撤去の王冠を出す
				level = (int)LEVEL_ICON.LI_LEAVE;
			}
			else if(item.m_Status == STATUS.STATUS_LEVEL_UP)
			{
				// レベル２への移行中は警報マークを出す
				level = (int)LEVEL_ICON.LI_BUILD;
			}
			else
			{
				// レベル１での未撤去はなし
				level = (int)LEVEL_ICON.LI_NONE;
			}
		}
		else if(item.m_Level >= type.lev_max && type.rebuild_after_tile == 0)
		{
			// 最上級レベルのアイコン
			// ※ 改築の場合は最上級レベルだがアイコンの該当ではない
			level = (type.lev_max <= 1) ? (int)LEVEL_ICON.LI_NONE : (int)LEVEL_ICON.LI_CROWN;
		}
		else if((int)item.m_Status == (int)STATUS.STATUS_NORMAL)
		{
			// 通常
			level = item.m_Level - 1;
		}
		else
		{
			// その他
			level = (int)LEVEL_ICON.LI_BUILD;
		}

		// Set receives the numeric LEVEL_ICON value.
		item.m_IconObject.GetComponent<CityFacilityLevelIcon>().Set(level);
	}
	
	/// <summary>
	/// 解体エフェクト名の取得
	/// </summary>
	/// <param name="item"></param>
	public string GetSmokeEffectName(Data item)
	{
		// The chip size is appended without padding, for example "eff_cty_dr_buildsmoke_2";
		// DestroySmoke finds it by prefix.
		return "eff_cty_dr_buildsmoke_" + item.m_ChipSize.ToString();
	}
	
	/// <param name="item"></param>
	public void SetSmoke(Data item)
	{
		// 工事エフェクト表示
		string effect = "SIM/City/BuildSmoke/" + GetSmokeEffectName(item);
		// Unity names a clone after its prefab with "(Clone)" appended, which is why later removal
		// matches by StartsWith.
		GameObject effect_object = Instantiate(ResourceManager.Load(effect)) as GameObject;
		effect_object.transform.parent = item.m_Object.transform;
		effect_object.transform.localPosition = Vector3.zero;
		effect_object.transform.localRotation = Quaternion.identity;
	}

	/// <summary>
	/// 建設終了あるいはキャンセル時に工事エフェクト削除
	/// </summary>
	/// <param name="item"></param>
	public void DestroySmoke(Data item)
	{
		DestroyObjectSpecificName(item, GetSmokeEffectName(item));
	}

	public void DestroyObjectSpecificName(Data item, string name)
	{
		// Children are collected first and destroyed afterwards, so the transform hierarchy is not
		// changed while it is being enumerated.
		List<GameObject> list = new List<GameObject>();
		
		foreach(Transform child in item.m_Object.transform)
		{
			if(child.gameObject.name.StartsWith(name))
			{
				list.Add(child.gameObject);
			}
		}

		foreach(GameObject go in list)
		{
			// Detaching removes the child from the hierarchy at once, although Destroy itself only
			// takes effect at the end of the frame.
			go.transform.parent = null;
			Destroy(go);
		}
	}

	/// <summary>
	/// 建設中エフェクト削除
	/// </summary>
	/// <param name="item"></param>
	public void DestroyBuildEffect(Data item)
	{
		// 施設データチェック
		if(item.m_DisplayBuildEffect == false) return;

		// 解体エフェクト削除
		DestroySmoke(item);

		// 電動ドリルの音を停止
		if(item.m_PlaySE)
		{
			// The sound is stopped, detached from the model and destroyed, and then the reference
			// is cleared.
			item.m_PlaySE.Stop();
			item.m_PlaySE.gameObject.transform.parent = null;
			Destroy(item.m_PlaySE.gameObject);
			item.m_PlaySE = null;
		}

		// 作業員削除
		DestroyObjectSpecificName(item, "CityHuman");

		// 建設中終了
		item.m_DisplayBuildEffect = false;
	}
	
	/// <summary>
	/// 削除
	/// </summary>
	/// <param name="no"></param>
	public void Remove(int no)
	{
		// Indexes the current list order.
		Remove(m_DataList[no]);
	}

	/// <summary>
	/// 削除
	/// </summary>
	/// <param name="item"></param>
	public void Remove(Data item)
	{
		// m_Object must be non-null; the record leaves m_DataList, but CityArea occupancy is not
		// touched here, so StartLeave and StartDestroyRoad_Coroutine call DeleteFacility first.
		item.m_Object.transform.parent = null;
		Destroy(item.m_Object);
		item.m_Object = null;

		RemoveIcon(item);

		// 施設リストから削除
		m_DataList.Remove(item);
	}

	/// <summary>
	/// 施設の上にあるアイコンを消去
	/// </summary>
	/// <param name="item"></param>
	public void RemoveIcon(Data item)
	{
		// 施設レベルアイコン
		if(item.m_IconObject == null) return;

		item.m_IconObject.transform.parent = null;
		Destroy(item.m_IconObject);
		item.m_IconObject = null;
	}

	/// <summary>
	/// 施設にあるレベルのアイコンを表示
	/// </summary>
	public void SetDisplayFacilityLevelIcon(bool sw)
	{
		// Takes effect on the next LateUpdate.
		m_LevelIconDisplay = sw;
	}
	#endregion

	#region ICOM_ENUM
	/// <summary>
	/// 施設レベルアイコンの種類
	/// </summary>
	public enum LEVEL_ICON : byte
	{
		/// <summary>
		/// Values 0 to 18 are the plain level icons used as level−1, followed by the crown, build,
		/// leave and none markers.
		/// </summary>
		LI_01 = 0,
		LI_02,
		LI_03,
		LI_04,
		LI_05,
		LI_06,
		LI_07,
		LI_08,
		LI_09,
		LI_10,
		LI_11,
		LI_12,
		LI_13,
		LI_14,
		LI_15,
		LI_16,
		LI_17,
		LI_18,
		LI_19,
		LI_CROWN,
		LI_BUILD,
		LI_LEAVE,
		LI_NONE,


	}
	#endregion

	#region MATERIAL_CONTROL
	/// <summary>
	/// 開放してないエリアにかかっている施設のマテリアルを暗くする処理.
	/// </summary>
	public enum MATERIAL_TYPE : byte
	{
		MT_NORMAL,	// 通常
		MT_DARK,	// 暗い
		MT_BLINK,	// 明るい

	}
	/// <summary>
	/// Queue of tint requests, flushed and cleared in OnRenderObject.
	/// </summary>
	private List<ChangeMaterialStatus> m_ChangeMaterialList = null;

	private class ChangeMaterialStatus
	{
		public GameObject go;
		public MATERIAL_TYPE type;
	}

	/// <summary>
	/// NORMAL gives white, DARK gives half grey and BLINK gives three-quarter grey, all fully
	/// opaque; any other value falls to white.
	/// </summary>
	public static Color GetColor(MATERIAL_TYPE type)
	{
		switch( type )
		{
			case MATERIAL_TYPE.MT_NORMAL:
			default:
				{
					return new Color( 1f, 1f, 1f, 1f );
				}

			case MATERIAL_TYPE.MT_DARK:
				return new Color( 0.5f, 0.5f, 0.5f, 1f );

			case MATERIAL_TYPE.MT_BLINK:
				return new Color(0.75f, 0.75f, 0.75f, 1f);
		}
	}

	/// <summary>
	/// Unity calls this after a camera renders; each queued request is applied once and the queue
	/// is then cleared, so a request must be queued again to be reapplied.
	/// </summary>
	void OnRenderObject()
	{
		if( m_ChangeMaterialList.Count == 0 )
		{
			return;
		}

		foreach(ChangeMaterialStatus ms in m_ChangeMaterialList)
		{
			// Destroyed GameObjects compare equal to null in Unity, so tint requests for removed
			// facilities are skipped.
			if(ms.go == null)
			{
				continue;
			}

			MATERIAL_TYPE type = ms.type;
			// With a proxy, the proxy applies the tint; otherwise the direct children's
			// MeshRenderers are tinted here.
			CityFacilityModelProxy proxy = ms.go.GetComponent<CityFacilityModelProxy>();
			if(proxy != null)
			{
				proxy.SetOpaqueMaterial(m_OpaqueMaterial, type);
				proxy.SetAlphaMaterial(m_AlphaMaterial, type);
				proxy.ApplyOverrideMaterial();
			}
			else
			{	// proxyで設定できなかったらmeshRendererから探してあげる
				// Only direct children are searched, not deeper descendants.
				foreach(Transform tr in ms.go.transform)
				{
					MeshRenderer meshRenderer = tr.gameObject.GetComponent<MeshRenderer>();
					if(meshRenderer == null)
					{
						continue;
					}

					// マテリアル設定をおこなう
					for(int i=0; i<meshRenderer.materials.Length; i++)
					{
						// Unity's renderer.materials returns per-renderer material instances, so
						// this tint affects only this object.
						Material mat = meshRenderer.materials[i];

						if(mat.name.IndexOf(m_OpaqueMaterial) >= 0)
						{
							mat.color = GetColor(type);
						}
						else if(mat.name.IndexOf(m_AlphaMaterial) >= 0)
						{
							mat.color = GetColor(type);
						}

					}

				}
			}
		}
		m_ChangeMaterialList.Clear();
	}

	public void ChangeMaterialType(GameObject go, MATERIAL_TYPE type)
	{
		ChangeMaterialStatus ms = new ChangeMaterialStatus();
		ms.go = go;
		ms.type = type;
		m_ChangeMaterialList.Add(ms);
	}

	public void SetMaterialInArea(int area_no, MATERIAL_TYPE type)
	{
		foreach(Data item in m_DataList)
		{
			// Area membership is decided by the lower-left cell alone, so a facility that spans an
			// area border follows its corner.
			if(CityAreaEx.GetNo(item.m_Position[0], item.m_Position[1]) == area_no)
			{
				ChangeMaterialType(item.m_Object, type);
			}
		}
	}

	public void InitializeMaterialAll()
	{
		foreach(Data item in m_DataList)
		{
			InitializeMaterial(item);
		}
	}

		
	/// <summary>
	/// 地面の暗さのマテリアルを設定する
	/// </summary>
	/// <param name="item"></param>
	public void InitializeMaterial(Data item)
	{
		// 地面エリアが解放されていないのであれば、地面の暗さを設定
		if( !CityAreaEx.IsOpen(item.m_Position[0], item.m_Position[1]) )
		{
			// Only the dark tint is queued here; a facility in an open area receives no request.
			ChangeMaterialType(item.m_Object, MATERIAL_TYPE.MT_DARK);
		}
	}
	#endregion

	#region TOUCH_ACTION ICON
	/// <summary>
	/// タッチアクションアイコンの状況
	/// </summary>
	public enum TOUCH_ACTION_ICON_STATUS : byte
	{
		TAIS_NONE,		// アイコンなし
		TAIS_MAKE,		// アイコン生成
		TAIS_NORMAL,	// アイコン通常
		TAIS_FADE_OUT,	// フェードアウト
		TAIS_DESTROY,	// アイコン破棄
		TAIS_ROLL_DOWN,	// ニコたん用
	}

	public enum TOUCH_ACTION_ICON_KIND : byte
	{
		CRYSTAL,	// アイテム
		CRYSTAL_RED,// アイテム
		ITEM,		// アイテム
		TREASURE,	// お宝
	}

	/// <summary>
	/// Grants a touch reward: it resolves the tile level, shows the crystal count under the touch
	/// icon, adds the crystals, plays a sound and starts the fade. m_TouchActionIconObject must
	/// exist.
	/// </summary>
	public void GetTouchActionObject(Data item)
	{
		int id = item.m_Id;
		int level = item.m_Level;

		// 改築前タイル対応
		if(level == 0)
		{// ゼロの時に見ない様に
			// A level 0 record (just rebuilt) is rated as its pre-rebuild tile; with no such tile,
			// no reward is given.
			CityTileDataBase.Type type = AppGlobal.GetCityRebuildBeforeTileType(id);
			if(type == null)
			{
				// ない
				return;
			}
			
			id = type.id;
			int build_count = UIInfoTimeFacility.GetTaskBuildExecNumber(item.m_Position[0], item.m_Position[1]);
			// Starts from lev_max and subtracts build_count−1; lev_max 5 with 2 build tasks gives
			// 4, while 0 or 1 tasks keep 5.
			level = type.lev_max;
			if(build_count > 0) {
				level -= build_count - 1;
			}
		}
		CityTileDataBase.Level tile_level = AppGlobal.GetCityTileLevel(id,level);
		GameObject crystal_go;
		SpriteText crystal_text;
		int touch_crystal;

		// Id 11200 grants nothing and switches to ROLL_DOWN, so LateUpdate removes its icon.
		if(item.m_Id == 11200)
		{
			// ニコたんはみらくるタップされない何故ならおうちにかえったから……
			City.SetExternalTransferMode();
			item.m_TouchActionIconStatus = TOUCH_ACTION_ICON_STATUS.TAIS_ROLL_DOWN;
			return;
		}

		// クリスタルの表示

		crystal_go = Instantiate(m_TouchActionCrystalPrefab) as GameObject;
		crystal_go.transform.parent = item.m_TouchActionIconObject.transform;
		crystal_go.transform.localPosition = new Vector3(12f, 16f, 0f);
		touch_crystal = GetTouchCrystal(item, tile_level);
		crystal_text = crystal_go.GetComponent<SpriteText>();
		crystal_text.Text = touch_crystal.ToString();

		// Id 10700 shows the count but adds nothing to the frame UI's crystals.
		if(item.m_Id != 10700)
		{
			m_City.FrameUI.AddCrystal(touch_crystal);
		}

		// クリスタルのゲット音鳴らす
		GameObject crystal_se = SEManager.LoadSeInstantiate("SE/AudioSources/SE_2D_030");
		if(crystal_se != null)
		{
			crystal_se.transform.parent = item.m_TouchActionIconObject.transform;
			crystal_se.transform.position = Vector3.zero;
		}

		// フラグを操作して、次のフレームで見えなくする
		item.m_TouchActionIconStatus = TOUCH_ACTION_ICON_STATUS.TAIS_FADE_OUT;
	}
	#endregion

	#region ROAD_PATTERN
	/// <summary>
	/// 道の接続方向の列挙.
	/// 通常の道+00、RCDの物は+01, BRCDの物は+02し、最後に最後に+03が四方の交差点と覚えた方がシンプル.
	/// </summary>
	public enum ROAD_CONNECT_DIRECTION : byte
	{
		RCD_W, RCD_S, RCD_E, RCD_N, RCD_NONE
	}
	/// <summary>
	/// 道のアニメーションパターンの設定
	/// </summary>
	byte[] ROAD_PATTERN_TO_NO = new byte[]{ 0, 4, 1, 9, 2, 6, 10, 13, 3, 8, 5, 12, 7, 11, 14, 15 };
	public void SetRoadPattern(Data item, byte road_pattern)
	{
		int no = -1;
		// Patterns of 16 and above are ignored; otherwise the table gives the animation number
		// stored on both the record and the proxy, which must be present.
		if(road_pattern >= ROAD_PATTERN_TO_NO.Length)
		{
			return;
		}

		no = ROAD_PATTERN_TO_NO[road_pattern];

		if(no == -1)
		{
			return;
		}
		item.m_AnimationPattern = (byte)no;
		CityFacilityModelProxy proxy = item.m_Object.GetComponent<CityFacilityModelProxy>();
		proxy.road_pattern = no;
	}
	#endregion

	#region ACTION
	/// <summary>
	/// ボタン1のモード
	/// </summary>
	public enum BUTTON1_MODE : byte
	{
		LEVEL_UP,
		EX_BUILD,
		DESTROY,
	}

	/// <summary>
	/// ボタン1（レベルアップ、改築、解体）のモードを返す
	/// </summary>
	/// <param name="item"></param>
	/// <returns></returns>
	public BUTTON1_MODE GetButton1Mode(Data item)
	{
		// レベルアップ以外使わないタイプ
		BUTTON1_MODE type = BUTTON1_MODE.LEVEL_UP;

		// Ids 3000 to 3040 always give DESTROY; any other tile at exactly lev_max with a rebuild
		// target gives EX_BUILD, so a lev_max 3 tile at level 3 rebuilds and at level 2 levels up.
		CityTileDataBase.Type tile_type = AppGlobal.GetCityTileType(item.m_Id);
		switch(item.m_Id)
		{
			case 3000:
			case 3010:
			case 3020:
			case 3030:
			case 3040:
			{
				type = BUTTON1_MODE.DESTROY;
				break;
			}

			default:
			{
				if(item.m_Level == tile_type.lev_max && tile_type.rebuild_after_tile != 0)
				{
					type = BUTTON1_MODE.EX_BUILD;
				}
				break;
			}
		}

		return type;
	}
	#endregion

	#region SERVER_ACCESS

	/// <summary>
	/// レベルアップ開始
	/// 鉱脈レベル２の場合は cp_use、ex_build の意味が少し変わるので注意
	/// </summary>
	/// <param name="item">施設のData</param>
	/// <param name="cp_use"></param>
	/// <param name="ex_build"></param>
	public void StartLevelUp(Data item, int cp_use = 0, int ex_build = 0)
	{
		// Starts the coroutine without waiting; the caller gets no result back.
		StartCoroutine(StartLevelUp_Coroutine(item, cp_use, ex_build));
	}

	/// <summary>
	/// レベルアップ
	/// </summary>
	/// <param name="item"></param>
	/// <param name="cp_use"></param>
	/// <param name="ex_build"></param>
	/// <returns></returns>
	public IEnumerator StartLevelUp_Coroutine(Data item, int cp_use, int ex_build)
	{
		CityTileDataBase.Type tile_type = AppGlobal.GetCityTileType(item.m_Id);
		CityTileDataBase.Type ex_type = null;

		// 改築OKなのかチェック
		if(ex_build != 0)
		{
			// ex_type is the tile the rebuild will produce.
			ex_type = AppGlobal.GetCityTileType(tile_type.rebuild_after_tile);

			// 事前に領域ガードしない
			CityFacility.STATUS old_item_status = item.m_Status;
			// Checks that a size_w square of the target tile fits at the same lower-left cell; the
			// record is STATUS_STEALTH only during CheckEmpty and is restored before anything else
			// reads it.
			item.m_Status = CityFacility.STATUS.STATUS_STEALTH;
			bool build_ok = m_Area.CheckEmpty(item.m_Position[0], item.m_Position[1], ex_type.size_w) == true;
			item.m_Status = old_item_status;

			if(build_ok == false)
			{
				// 改築不可
				string building_to_build_str = MLTable.GetString(53);

				// Shows an OK-only notice, waits for it to close and ends without a request.
				m_City.FrameUI.m_SimWindow.Open(building_to_build_str, GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK, false);
				m_City.FrameUI.m_SimWindow.SetOkButtonMethodToInvoke(null, string.Empty);
				m_City.FrameUI.m_SimWindow.SetCancelButtonMethodToInvoke(null, string.Empty);
				while(m_City.FrameUI.m_SimWindow.EndType == SimWindow.END_TYPE.NONE)
				{
					// Wait
					yield return null;
				}
				m_City.FrameUI.m_SimWindow.Close();
				yield break;
			}
		}

		string message;

		ushort index;

		if(ex_build == 0)
		{
			// Chooses a message for level-up or rebuild, with or without cp_use: ex_build 1 with
			// cp_use 1 gives 48, and both 0 gives 45.
			index = (cp_use == 0) ? (ushort)45 : (ushort)46;
		}
		else
		{
			index = (cp_use == 0) ? (ushort)47 : (ushort)48;
		}
		message = MLTable.GetString(index);
		// Placeholders are filled with the reserve price and the tile names before the
		// confirmation opens.
		message = message.Replace("[VALUE_01]", AppGlobal.ItemPrice.build_additional_reserve.ToString());
		if(ex_build != 0)
		{
			message = message.Replace("[SHISETSU_02]", ex_type.name);
		}
		m_City.FrameUI.m_SimWindow.Open(message.Replace("[SHISETSU_01]", tile_type.name),
		GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK_CANCEL, false);
		m_City.FrameUI.m_SimWindow.SetOkButtonMethodToInvoke(null, string.Empty);
		m_City.FrameUI.m_SimWindow.SetCancelButtonMethodToInvoke(null, string.Empty);
		while(m_City.FrameUI.m_SimWindow.EndType == SimWindow.END_TYPE.NONE)
		{
			//Wait
			yield return null;
		}
		// Any end type other than CANCEL proceeds with the request.
		if(m_City.FrameUI.m_SimWindow.EndType != SimWindow.END_TYPE.CANCEL)
		{
			int send_id = item.m_Id;
			int send_ex_build = ex_build;
			// A level 0 record with a pre-rebuild tile sends that tile's id with ex_build forced
			// to 1.
			if(item.m_Level == 0)
			{
				CityTileDataBase.Type before_tile = AppGlobal.GetCityRebuildBeforeTileType(item.m_Id);
				if(before_tile != null)
				{
					send_id = before_tile.id;
					send_ex_build = 1;
				}
			}
			SimIndicator.Start(true);
			ServerWebAccessMain.Wakeup();
			ServerWebRequest req = SimCityTileBuild.callDelegate(true, TileBuild_dlgt,
				AppGlobal.fieldID,
				item.m_Position[0],
				item.m_Position[1],
				send_id,
				cp_use,
				send_ex_build);
			ServerWebAccessMain.Request(req);
			m_NetAccess = true;
			m_NetAccessError = false;
			while(m_NetAccess == true)
			{
				// Wait
				yield return null;
			}
			if(m_NetAccessError == false)
			{
				// After success, ChangeModel with build true shows the placeholder; for EX_BUILD
				// it also swaps the id, sets level 0 and registers the footprint.
				item.m_Status = (ex_build != 0) ? CityFacility.STATUS.STATUS_EX_BUILD : CityFacility.STATUS.STATUS_LEVEL_UP;	// 改築 : レベルアップ

				ChangeModel(item, item.m_Object.transform.position, true);

				m_City.SetSubMode(City.EXEC_SUB_MODE.ESM_NORMAL);
			}
		}
		// The window closes whether the request was confirmed, cancelled or failed.
		m_City.FrameUI.m_SimWindow.Close();
	}

	/// <summary>
	/// 解体開始
	/// </summary>
	/// <param name="item"></param>
	public void StartDestroy(Data item)
	{
		// Id 10000 goes through the road API; every other id goes through the tile destroy
		// request.
		if(item.m_Id == 10000)
		{	// 道の時だけ違う処理
			StartCoroutine(StartDestroyRoad_Coroutine(item));
		}
		else
		{
			StartCoroutine(StartDestroy_Coroutine(item));
		}
	}

	/// <summary>
	/// 解体
	/// </summary>
	/// <param name="item"></param>
	/// <returns></returns>
	public IEnumerator StartDestroy_Coroutine(Data item)
	{
		// No confirmation dialog; on success the status becomes DESTROY and smoke is added to the
		// existing model.
		SimIndicator.Start(true);
		ServerWebAccessMain.Wakeup();
		ServerWebRequest req = SimCityTileDestroy.callDelegate(true, TileDestroy_dlgt,
			AppGlobal.fieldID,
			item.m_Position[0],
			item.m_Position[1]);
		ServerWebAccessMain.Request(req);
		m_NetAccess = true;
		m_NetAccessError = false;
		while(m_NetAccess == true)
		{
			// Wait
			yield return null;
		}
		if(m_NetAccessError == false)
		{
			item.m_Status = STATUS.STATUS_DESTROY;
			SetSmoke(item);
			m_City.SetSubMode(City.EXEC_SUB_MODE.ESM_NORMAL);
		}
	}

	/// <summary>
	/// 道の解体
	/// </summary>
	/// <param name="item"></param>
	/// <returns></returns>
	public IEnumerator StartDestroyRoad_Coroutine(Data item)
	{
		// The cell is packed with CalculateRoadPosition and sent as the only entry of the road
		// build call's second array, with null as the first.
		int[] road_tile = new int[1];
		road_tile[0] = CalculateRoadPosition(item.m_Position[0], item.m_Position[1]);

		SimIndicator.Start(true);
		ServerWebAccessMain.Wakeup();
		ServerWebRequest req = SimCityRoadBuild.callDelegate(true, RoadBuild_dlgt,
			AppGlobal.fieldID,
			null,
			road_tile);
		ServerWebAccessMain.Request(req);
		m_NetAccess = true;
		m_NetAccessError = false;
		while(m_NetAccess == true)
		{
			// Wait
			yield return null;
		}
		if(m_NetAccessError == false)
		{
			// Occupancy is cleared before Remove, and the shared road count drops by one.
			m_Area.DeleteFacility(item);
			Remove(item);
			GetTileTypeCount(10000).count--;
			m_City.SetSubMode(City.EXEC_SUB_MODE.ESM_NORMAL);
		}
	}
	/// <summary>
	/// 撤去開始
	/// </summary>
	/// <param name="item"></param>
	public void StartRemove(Data item, int cp_use = 0)
	{
		StartCoroutine(StartRemove_Coroutine(item, cp_use));
	}

	/// <summary>
	/// 撤去
	/// </summary>
	/// <param name="item"></param>
	/// <returns></returns>
	public IEnumerator StartRemove_Coroutine(Data item, int cp_use)
	{
		City.SetExternalTransferMode();

		// cp_use picks message 63; otherwise 62 is used.
		ushort index = (cp_use != 0) ? (ushort)63 : (ushort)62;
		string message = MLTable.GetString(index);
		message = message.Replace("[VALUE_01]", AppGlobal.ItemPrice.build_additional_reserve.ToString());


		m_City.FrameUI.m_SimWindow.Open(message.Replace("[SHOUGAIBUTU_01]", item.m_TileType.name),
			GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK_CANCEL, false);
		m_City.FrameUI.m_SimWindow.SetOkButtonMethodToInvoke(null, string.Empty);
		m_City.FrameUI.m_SimWindow.SetCancelButtonMethodToInvoke(null, string.Empty);

		while(m_City.FrameUI.m_SimWindow.EndType == SimWindow.END_TYPE.NONE)
		{
			//Wait
			yield return null;
		}

		//撤去
		if(m_City.FrameUI.m_SimWindow.EndType != SimWindow.END_TYPE.CANCEL)
		{
			SimIndicator.Start(true);
			ServerWebAccessMain.Wakeup();
			// Removal goes through the same tile build request, with the current id and ex_build
			// 0.
			ServerWebRequest req = SimCityTileBuild.callDelegate(true, TileBuild_dlgt,
				AppGlobal.fieldID,
				item.m_Position[0],
				item.m_Position[1],
				item.m_Id, //撤去の時はCity_tile.idを使用
				cp_use,//チケット使用フラグ
							
				0);
			ServerWebAccessMain.Request(req);
			m_NetAccess = true;
			m_NetAccessError = false;
			while(m_NetAccess == true)
			{
				// Wait
				yield return null;
			}
			if(m_NetAccessError == false)
			{
				// LEVEL_UP with build true keeps the current model and attaches workers and smoke
				// to it.
				item.m_Status = STATUS.STATUS_LEVEL_UP;
				ChangeModel(item, item.m_Object.transform.position, true);
				m_City.SetSubMode(City.EXEC_SUB_MODE.ESM_NORMAL);
				City.SetNormalMode();
			}
		}
		else
		{//撤去シーケンス抜けて通常モードに
			City.SetNormalMode();
		}
		m_City.FrameUI.m_SimWindow.Close();
	}

	/// <summary>
	/// 撤去終了
	/// </summary>
	/// <param name="item"></param>
	/// <returns></returns>
	public IEnumerator StartLeave(Data item)
	{
		// Returns an IEnumerator without starting it, so the caller must run it with
		// StartCoroutine.
		City.SetExternalTransferMode();

		SimIndicator.Start(true);
		ServerWebAccessMain.Wakeup();
		ServerWebRequest req = SimCityTileLeave.callDelegate(true, TileLeave_dlgt,
			AppGlobal.fieldID,
			item.m_Position[0],
			item.m_Position[1]);
		ServerWebAccessMain.Request(req);
		m_NetAccess = true;
		m_NetAccessError = false;
		while(m_NetAccess == true)
		{
			// Wait
			yield return null;
		}
		if(m_NetAccessError == false)
		{
			item.m_Status = STATUS.STATUS_LEAVE;

			GameObject obs_window_go = null;
			CityObstaclePresonRewardWindow obs_window;

			// 撤去後の画面更新
			switch (item.m_Id)
			{
				// Ids 3060 to 3100 show a series of prison reward windows filled from
				// m_TileLeaveData, each waited on until it is destroyed.
				case 3060:
				case 3070:
				case 3080:
				case 3090:
				case 3100:
				{
					MakePrisonRewardWindow(out obs_window_go, out obs_window);
					obs_window.Setup(CityObstaclePresonRewardWindow.DisplayType.ADD_FACILITY,
															item.m_Id, m_TileLeaveData);
					obs_window_go.transform.parent = transform;
					m_City.SetSubMode(City.EXEC_SUB_MODE.ESM_NORMAL, obs_window_go);

					// The loop ends when the window destroys itself, because a destroyed
					// GameObject compares equal to null.
					while(obs_window_go != null)
					{
						yield return null;
					}

					// A second window is shown only when tile_release_complete_list has entries.
					if(m_TileLeaveData.tile_release_complete_list.Length > 0)
					{
						MakePrisonRewardWindow(out obs_window_go, out obs_window);
						obs_window.Setup(CityObstaclePresonRewardWindow.DisplayType.MAX_FACILITY,
																item.m_Id, m_TileLeaveData);
						obs_window_go.transform.parent = transform;

						m_City.SetSubMode(City.EXEC_SUB_MODE.ESM_NORMAL, obs_window_go);

						while(obs_window_go != null)
						{
							yield return null;
						}
					}

					obs_window_go = null;
					// A changed task limit shows ADD_SAME_BUILD; otherwise a non-empty
					// tile_release_list shows ADD_FORTRESS; otherwise obs_window_go stays null and
					// the shared wait below is skipped.
					if( m_TileLeaveData.task_old_limit != m_TileLeaveData.task_new_limit )
					{
						MakePrisonRewardWindow(out obs_window_go, out obs_window);
						obs_window.Setup(CityObstaclePresonRewardWindow.DisplayType.ADD_SAME_BUILD, item.m_Id, m_TileLeaveData );
					}else{
						if( m_TileLeaveData.tile_release_list.Length > 0 )
						{
							MakePrisonRewardWindow(out obs_window_go, out obs_window);
							obs_window.Setup(CityObstaclePresonRewardWindow.DisplayType.ADD_FORTRESS, item.m_Id, m_TileLeaveData );
						}
					}
					break;
				}

				default:
				{
					// Every other obstacle gets the generic reward window, which is given the
					// record.
					obs_window_go = Instantiate(ResourceManager.Load("SIM/City/Prefabs/ObstacleRewardWindow")) as GameObject;
					CityObstacleRewardWindow reward_window = obs_window_go.GetComponent<CityObstacleRewardWindow>();
					reward_window.Obstacle = item;
					break;
				}
			}
			//-----
			m_TileLeaveData = null;
			// The last window from either branch is parented and waited on here.
			if(obs_window_go != null)
			{
				obs_window_go.transform.parent = transform;
				m_City.SetSubMode(City.EXEC_SUB_MODE.ESM_NORMAL, obs_window_go);

				//-----
				while(obs_window_go != null)
				{
					yield return null;
				}
			}

			// 地面領域をフリーにする
			// 施設を取り除いた状態で道路が有効かどうかチェックするために、マップから先に抜く
			m_Area.DeleteFacility(item);
			// The record is taken off the map first so that road validity is checked without it,
			// then removed, and the city reloads.
			Remove(item);

			City.Reload();
		}
		// Runs on both success and failure, returning the city to normal mode.
		City.SetNormalMode();
	}

	private void MakePrisonRewardWindow(out GameObject reward_go, out CityObstaclePresonRewardWindow prison_window)
	{
		reward_go = Instantiate(ResourceManager.Load("SIM/City/Prefabs/ObstaclePrisonRewardWindow")) as GameObject;
		prison_window = reward_go.GetComponent<CityObstaclePresonRewardWindow>();
	}


	public void PushLeaveOk()
	{
		m_City.FrameUI.m_SimWindow.Close();
	}
	#endregion

	#region CALLBACK
	/// <summary>
	/// Every callback follows one pattern: a transport error sets City mode EM_ERROR and the error
	/// flag; a non-zero res_code shows the error dialog and sets the flag; m_NetAccess is cleared
	/// last.
	/// </summary>
	private CIResponse TileBuild_dlgt(ServerWebRequest req )
	{
		SimCityTileBuild.Response res = new SimCityTileBuild.Response();
		if(!req.isDone || req.error != null)
		{	// 通信エラー
			m_City.Mode = City.EXEC_MODE.EM_ERROR;
			m_NetAccessError = true;
		}
		else
		{
			res.Parse(req.stReturn);
			if(res.res_code != 0)
			{	// ゲーム的なエラー
				m_City.DisplayErrorDialog(
						(CIResponse) res,
						City.EXEC_MODE.EM_BUILD
					);
				m_NetAccessError = true;
			}
		}
		// Cleared after the error flag is final, so the waiting coroutine reads the right outcome
		// when it resumes.
		m_NetAccess = false;

		return (CIResponse) res;
	}

	private CIResponse TileDestroy_dlgt(ServerWebRequest req )
	{
		SimCityTileDestroy.Response res = new SimCityTileDestroy.Response();
		if(!req.isDone || req.error != null)
		{	// 通信エラー
			m_City.Mode = City.EXEC_MODE.EM_ERROR;
			m_NetAccessError = true;
		}
		else
		{
			res.Parse(req.stReturn);
			if(res.res_code != 0)
			{	// ゲーム的なエラー
				m_City.DisplayErrorDialog(
						(CIResponse) res,
						false,
						City.EXEC_MODE.EM_DESTROY
					);
				m_NetAccessError = true;
			}
		}
		m_NetAccess = false;

		return (CIResponse) res;
	}

	public CIResponse RoadBuild_dlgt(ServerWebRequest req )
	{
		SimCityRoadBuild.Response res = new SimCityRoadBuild.Response();
		if(!req.isDone || req.error != null)
		{	// 通信エラー
			m_City.Mode = City.EXEC_MODE.EM_ERROR;
			m_NetAccessError = true;
		}
		else
		{
			res.Parse(req.stReturn);
			if(res.res_code != 0)
			{	// ゲーム的なエラー
				m_City.DisplayErrorDialog(
						(CIResponse) res,
						false,
						City.EXEC_MODE.EM_DESTROY
					);
				m_NetAccessError = true;
			}
		}

		if(m_NetAccessError == false)
		{
			// Only on success are the road enable state and the pedestrian appear points refreshed
			// from the response.
			m_Area.SetRoadEnable(res.road.road_enable);
			m_HumanManager.InitializeAppearPoint();
		}

		m_NetAccess = false;

		return (CIResponse) res;
	}

	private CIResponse TileRemove_dlgt(ServerWebRequest req )
	{
		SimCityTileRemove.Response res = new SimCityTileRemove.Response();
		if(!req.isDone || req.error != null)
		{	// 通信エラー
			m_City.Mode = City.EXEC_MODE.EM_ERROR;
			m_NetAccessError = true;
		}
		else
		{
			res.Parse(req.stReturn);
			if(res.res_code != 0)
			{	// ゲーム的なエラー
				m_City.DisplayErrorDialog(
						(CIResponse) res,
						false,
						City.EXEC_MODE.EM_DESTROY
					);
				m_NetAccessError = true;
			}
		}
		m_NetAccess = false;

		return (CIResponse) res;
	}

	private CIResponse TileLeave_dlgt(ServerWebRequest req )
	{
		//データの初期化
		m_TileLeaveData = null;

		SimCityTileLeave.Response res = new SimCityTileLeave.Response();
		if(!req.isDone || req.error != null)
		{	// 通信エラー
			m_City.Mode = City.EXEC_MODE.EM_ERROR;
			m_NetAccessError = true;
		}
		else
		{
			res.Parse(req.stReturn);
			if(res.res_code != 0)
			{	// ゲーム的なエラー
				m_City.DisplayErrorDialog(
						(CIResponse) res,
						false,
						City.EXEC_MODE.EM_DESTROY
					);
				m_NetAccessError = true;
			}
			else
			{	// 正常終了
				m_TileLeaveData = res.m_Data;

				// A non-zero reload_flag reloads the city straight from the callback.
				if(m_TileLeaveData.reload_flag != 0)
				{
					City.Reload();
				}
			}
		}
		m_NetAccess = false;

		return (CIResponse) res;
	}

	// アクション先があったら、その施設のクリスタル獲得量のバイアス値を返す.
	private int GetTouchCrystal(Data item, CityTileDataBase.Level tile_level)
	{
		// Every bonus below is a percentage of the base ori_crystal, so the bonuses add to one
		// another instead of compounding.
		CityTileDataBase.Type item_type = AppGlobal.GetCityTileType(item.m_Id);
		if(item_type.is_touch == 0)
		{
			return 0;
		}

		int crystal = (int) tile_level.a_val;
		int ori_crystal = crystal;
		switch(item_type.id)
		{
			case 11200:
			return 0;

			case 11600:
				case 11610:
				case 11620:
				{
					// Holds the tapped tile plus each distinct neighbour found in the one-chip
					// ring around it. It has one slot per scanned cell plus one for the tapped
					// tile, so every distinct facility found fits.
					CityFacility.Data[] set_array = new CityFacility.Data[(item_type.size_w + 2) * (item_type.size_h + 2) + 1];
					// The tapped tile sits in slot 0, so the neighbour count starting at 1 never
					// counts it.
					set_array[0] = item;
					int data_num = 1;
					// Scans the footprint plus a one-cell ring; a 2x2 tile at (5,5) covers x 4 to
					// 7 and z 4 to 7, which is 16 cells.
					for( int i = item.m_Position[1]-1; i <= item.m_Position[1]+item_type.size_h; i++)
					{
						for(int j = item.m_Position[0] - 1; j <= item.m_Position[0] + item_type.size_w; j++ )
						{
							CityFacility.Data fac = m_Area.GetFacility(j, i);
							if( fac == null )	// 一応生きているかのチェック
							{
								continue;
							}
							int k;
							// A multi-chip neighbour fills several cells, so it is matched by
							// unique id and counted once.
							for( k = 0; k < data_num; k++ )
							{
								if( set_array[k].m_UniqueId == fac.m_UniqueId )
								{
									break;
								}
							}
							if( k == data_num )
							{
								set_array[data_num] = fac;
								data_num++;
							}
						}
					}

					int wh_num = 0;
					for(int i = 1; i < data_num; i++)
					{
                        switch (set_array[i].m_Id)
						{
							case 11600:
							case 11610:
							case 11620:
							wh_num++;
							break;
						}
					}
					// Adds 10% per matching neighbour; base 20 with two neighbours gives
					// 20×120/100 = 24, with integer division truncating.
					crystal = (ori_crystal * (100 + (wh_num * 10))) / 100;
					break;
				}
		}

		// Adjacency to an enabled road adds the a_val percentage of the road tile's level 1.
		if( m_Area.IsNextToRoadEnable(item) )
		{
			CityTileDataBase.Level road_tile_level = AppGlobal.GetCityTileLevel(10000, 1);
			crystal += (ori_crystal * ((int)road_tile_level.a_val)) / 100;
		}

		// 支援タイルによるボーナス
		float bonus_support_rate = m_City.SupportBonus.GetCrystalBonus( item.m_Id, true );
		// Base 20 at a 7.5 rate gives 1.5 + 0.005, which truncates to 1.
		crystal += (int)((float)ori_crystal * (bonus_support_rate * 0.01f) + 0.005f); // .005fは4捨5入の為の微調整

		// ワーカーズ・ハウスによるボーナス
		crystal += (ori_crystal * GetWorkersHouseBoostBonusPercentage(item.m_UniqueId)) /100;

		// 広場・劇場によるボーナス
		int[] support_id = { 11400, 11300 };
		// Supporting facilities of level 0, or whose area does not cover the tile, are skipped;
		// the a_val of each one left is summed and applied as a single percentage.
		List<Data> support_data = GetDataList(support_id);
		int support_bonus = 0;
		foreach(Data support in support_data)
		{
			if(support.m_Level == 0) { continue; }

			if(CityFacilityCollision.IsInArea(item, support) == false) { continue; }

			CityTileDataBase.Level support_tile_level = AppGlobal.GetCityTileLevel(support.m_Id, support.m_Level);
			support_bonus += (int)support_tile_level.a_val;
		}
		if(support_bonus > 0)
		{
			crystal += (ori_crystal * support_bonus) / 100;
		}

		return crystal;
	}
	#endregion
}
