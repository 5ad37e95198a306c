/*
 * Keeps a 64 by 64 grid of chips for a city map, converts between world positions and grid cells,
 * and records which facility occupies each cell. LoadGroundAndSetting must run first: it loads the
 * ground scene additively, then builds m_Chips, whose height levels come from raycasts against
 * that ground. Placement goes through CheckEmpty and AddFacility, which write the facility into
 * every chip of its square footprint. DeleteFacility and MoveFacility clear or rewrite those
 * chips, and road tiles (id 10000) refresh neighbour connection patterns through CityFacility.
 * SetRoadEnable fills bit rows that IsNextToRoadEnable tests.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CityArea : MonoBehaviour
{
	/// <summary>
	/// Both sizes evaluate to 64, so cell indices run 0..63; SetInvalidTile and SetRoadPattern
	/// hard-code 63 to match.
	/// </summary>
	public const int GRID_SIZE_X = ( 16 * 2 + 32 );	// マップグリッドサイズ
	public const int GRID_SIZE_Z = ( 16 * 2 + 32 );	// マップグリッドサイズ
	public const float GRID_HEIGHT_SIZE = 0.75f;	// マップグリッドの高さ単位
	public const float ONE_GRID_SIZE = 0.5f;
	public static Vector3 ONE_GRID_3D_SIZE{
		get{ return new Vector3(ONE_GRID_SIZE, 0.0f, ONE_GRID_SIZE); }
	}

	/// <summary>
	/// Bounds are inclusive on both axes.
	/// </summary>
	[System.Serializable]
	public class GridArea
	{
		public int sx;
		public int ex;
		public int sz;
		public int ez;
	};

	public class Chip
	{
		public short[] m_Position = new short[2];
		public short m_HeightLevel;
		public CityFacility.Data m_Facility;
		/// <summary>
		/// 100 is a free cell, 0 an unusable cell, a positive id the anchor cell of a facility and
		/// a negated id its other cells.
		/// </summary>
		public short m_FacilityId;

		public void Initialize(int x, int z, int tile_id=100)
		{
			m_Position[0] = (short)x;
			m_Position[1] = (short)z;
			m_Facility = null;
			m_FacilityId = (short)tile_id;
			// Truncates y / 0.75 + 0.8, so level n starts at y = n * 0.75 - 0.6: y = 0.6 gives
			// 1.6, level 1; a raycast miss (-1) gives -0.53, level 0. This raycasts, so ground
			// colliders must already exist.
			m_HeightLevel = (short)(CityArea.GetPosition(x, z).y / CityArea.GRID_HEIGHT_SIZE + 0.8f);
		}
	}


	/// <summary>
	/// Indexed [z, x]; null until LoadGroundAndSetting has run.
	/// </summary>
	public Chip[,] m_Chips;
	/// <summary>
	/// One ulong per grid row; column x is bit 63 - x.
	/// </summary>
	ulong[] m_RoadEnable;
	/// <summary>
	/// Same layout, with a bit set where the cell or one of its four neighbours is road-enabled.
	/// </summary>
	ulong[] m_RoadEnableJudge;
	Camera m_Camera3D;
	CityFacility m_Facility;

	bool m_IsLoaded = false;
	CityGround m_Ground = null;
	public	bool	IsLoaded	{ get{ return m_IsLoaded; } }
	public	CityGround Ground	{ get{ return m_Ground; } }

	void Awake()
	{
		// m_Camera3D stays null if neither the CityFacility camera nor an object named 3DCamera is
		// found.
		m_Facility = GetComponent< CityFacility >();
		if(m_Facility != null ){
			m_Camera3D = m_Facility.m_CameraObject.GetComponent< Camera >();
		}else{
			GameObject camera = GameObject.Find("3DCamera");
			if(camera != null ){
				m_Camera3D = camera.GetComponent<Camera>();
			}
		}
	}

	// Use this for initialization
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
	{

	}

	// 道展開可能フラグ設定
	public void SetRoadEnable(ulong[] road_enable)
	{
		m_RoadEnable = null;
		m_RoadEnableJudge = null;

		m_RoadEnable = new ulong[road_enable.Length];
		for( int i = 0 ; i < road_enable.Length ; i++ ){
			m_RoadEnable[i] = road_enable[i];
		}
		m_RoadEnableJudge = new ulong[road_enable.Length];
		for( int i = 0 ; i < road_enable.Length ; i++ ){
			ulong one = m_RoadEnable[i];
			// Each row spreads unshifted into the rows above and below, and shifted one column
			// each way into its own row; shifts drop edge bits instead of wrapping. Example: x = 5
			// in row 10 sets x = 5 in rows 9 to 11 and x = 4 and 6 in row 10.
			for( int j = i-1 ; j <= i+1 ; j++ ){
				if( j < 0 || road_enable.Length <= j ){ continue; }
				m_RoadEnableJudge[j] |= one;
			}
			m_RoadEnableJudge[i] |= (one<<1) | (one>>1);
		}
	}

	public bool IsNextToRoadEnable(CityFacility.Data data)
	{
		int StartZ = data.m_Position[1];
		int EndZ = StartZ + data.m_ChipSize - 1;
		int StartX = data.m_Position[0];
		int EndX = StartX + data.m_ChipSize - 1;

		// Column mask in m_RoadEnable's bit order; x & 63 keeps the shift in 0..63.
		ulong judge = 0;
		for( int x = StartX ; x <= EndX ; x++ ){
			judge |= (ulong)0x8000000000000000 >> (x & 63);
		}

		// A size 2 facility at (6, 10) hits the x = 6 bit of row 10 from the SetRoadEnable
		// example. Needs SetRoadEnable to have covered every footprint row.
		for( int z = StartZ ; z <= EndZ ; z++ ){
			if( (judge & m_RoadEnableJudge[z]) != 0 ){
				return true;
			}
		}
		return false;
	}

	// 地面ロード
	int	m_CastleLoadNo;
	/// <summary>
	/// Coroutine: waits for the additive scene load, then wires up the ground and builds the chips;
	/// IsLoaded turns true only at the end.
	/// </summary>
	public IEnumerator LoadGroundAndSetting(int field_type, SIM_CityValidSize valid_size, int level=0, int variation=0)
	{
		SIM_CityValidSize		crr = valid_size;
		if(field_type == 2) {
			// Picks the highest fully open floor from 4 down to 2, else 1; floors 2 and 3 open but
			// not 4 loads CityBase03. LoadCastleWall reuses this number.
			m_CastleLoadNo = 1;

			for (int ff=4; ff >= 2; ff--) {
				if (CityAreaEx.IsFloorAllOpen (ff)) {
					m_CastleLoadNo = ff;
					break;
				}
			}

			// Here the caller's valid_size is ignored and the town covers cells 5..62.
			crr = new SIM_CityValidSize ();
			crr.town_x0 = 5;
			crr.town_x1 = 62;
			crr.town_y0 = 5;
			crr.town_y1 = 62;
			AsyncOperation async_op = Application.LoadLevelAdditiveAsync("CityBase0" + m_CastleLoadNo.ToString());
			yield return async_op;
		}else{
			m_CastleLoadNo = -1;
			AsyncOperation async_op = Application.LoadLevelAdditiveAsync("Fort01_01");
			yield return async_op;
		}

		// 読み込んだカスタムデータを配置
		GameObject ground = GameObject.Find("Ground");
		// The block dereferences the found CityCameraCollision without a null test, so the loaded
		// scenes must contain one.
		if( (bool)ground ){
			ground.transform.parent = transform;
			m_Ground = ground.GetComponent< CityGround >();

			CityCameraCollision cameraCollision = FindObjectOfType(typeof(CityCameraCollision)) as CityCameraCollision;
            cameraCollision.transform.localPosition = m_Ground.m_InitializeCameraPosition;

			//	城ならベース
			if(field_type != 2){
                // Level 1, variation 0 gives SIM/City/Tiles/cty_801_01_base.
                string path = string.Format("SIM/City/Tiles/cty_80{0}_0{1}_base", level, variation+1);
				GameObject obj = Instantiate(ResourceManager.Load(path)) as GameObject;
				obj.transform.parent = ground.transform;
				obj.transform.localRotation = Quaternion.identity;
			}

			cameraCollision.SetCameraMoveArea(crr);
		}

		// 地面初期化
		m_Chips = new Chip[GRID_SIZE_Z, GRID_SIZE_X];
		for( int z = 0 ; z < GRID_SIZE_Z ; z++ ){
			for( int x = 0 ; x < GRID_SIZE_X ; x++ ){
				m_Chips[z,x] = new Chip();
				m_Chips[z,x].Initialize(x, z, 0);
			}
		}

		for( int z = crr.town_y0 ; z <= crr.town_y1 ; z++ ){
			for( int x = crr.town_x0 ; x <= crr.town_x1 ; x++ ){
				m_Chips[z,x].m_FacilityId = 100;
			}
		}

		if(field_type == 2) {
			// Runs after the town fill so its blocked lines override the 100 values.
			SetInvalidTile ();
		}

		m_IsLoaded = true;
	}

	// 城壁の種類(LoadCastleWallの引数).
	public static class WALL_TYPE
	{
		public const int WT_ODOKUMUSAA = 0;
		public const int WT_GARAN = 1;
		public const int WT_TUERUGI = 2;
	}

	public void LoadCastleWall(int wall_level)
	{
		// Floor 3 with wall_level 0 gives cty_043_01_wall.
		string path = "cty_04" + m_CastleLoadNo + "_0" + (wall_level + 1) + "_wall";
		GameObject obj = Instantiate(ResourceManager.Load("SIM/City/Tiles/" + path)) as GameObject;

		GameObject ground = GameObject.Find("Ground");
		if( (bool)ground ){
			obj.transform.parent = ground.transform;
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localRotation = Quaternion.identity;
		}
	}

	// 座標から地面グリッド座標を算出する
	public static void GetGridPosition(Vector3 pos, out int pos_x, out int pos_z)
	{
		float adjust = 1.0f / ONE_GRID_SIZE;
		// Inverse of GetPosition: x = 3.25 gives 19.251 * 2 = 38. Unclamped, so off-map positions
		// give indices outside 0..63.
		pos_x = (int)((pos.x + 0.001f + 16) * adjust);// 0.001fは0.5のグリッドの丸め込みを防ぐため
		pos_z = (int)((pos.z + 0.001f + 16) * adjust);// 16.0fは中央座標の補正値
	}

	public static void GetGridPosition(Vector3 pos, out int pos_x, out int pos_z, int size)
	{
		GetGridPosition (pos, out pos_x, out pos_z);
		// Keeps a size-square footprint inside the grid: size 3 limits indices to 0..61.
		pos_x = Mathf.Clamp (pos_x, 0, GRID_SIZE_X-size);
		pos_z = Mathf.Clamp (pos_z, 0, GRID_SIZE_Z-size);
	}

	// 地面グリッド座標からワールド座標を算出する（地面の高さ補正あり）
	public static Vector3 GetPosition(int grid_x, int grid_z)
	{
		Vector3 retval = new Vector3();
		// Returns the cell's low corner; height is sampled 0.25 inward at the cell centre, so cell
		// (0, 0) is at -16 and sampled at -15.75.
		retval.x = (grid_x * ONE_GRID_SIZE) - 16;// 16.0fは中央座標の補正値
		retval.z = (grid_z * ONE_GRID_SIZE) - 16;// 16.0fは中央座標の補正値
		retval.y = CityArea.GetHeight(new Vector3(retval.x+0.25f, 0, retval.z+0.25f));

		return retval;
	}

	// 地面の高さを取得する
	public static float GetHeight(Vector3 pos)
	{
		// Casts down from 10 units above pos on all layers; -1 when nothing is hit.
		Ray ray = new Ray(pos + Vector3.up*10f, Vector3.down);
		RaycastHit hit_info;
		if( Physics.Raycast(ray, out hit_info) ){
			return hit_info.point.y;
		}
		return -1.0f;
	}

	public short GetGridAreaHeightLevel(int sx, int ex, int sz, int ez)
	{
		// Returns -1 if any edge lies outside the grid, else the highest level in the rectangle;
		// the maximum starts at 0.
		if(sx < 0 || GRID_SIZE_X <= ex
		|| sz < 0 || GRID_SIZE_Z <= ez ){ return -1; }

		short high = 0;
		for ( int z = sz ; z <= ez ; z++ ){
			for ( int x = sx ; x <= ex ; x++ ) {
				if (m_Chips [z, x].m_HeightLevel > high) {
					high = m_Chips [z, x].m_HeightLevel;
				}
			}
		}
		return high;
	}

	public float GetGridAreaHeight(int sx, int ex, int sz, int ez)
	{
		return GetGridAreaHeightLevel (sx, ex, sz, ez) * GRID_HEIGHT_SIZE;
	}

	// スクリーン座標から地面座標を取得する
	public bool GetPositionFromScreen(Vector3 screen_pos, out Vector3 hit_position)
	{
		Ray ray = m_Camera3D.ScreenPointToRay(screen_pos);
		RaycastHit hit_info;
		// Mask 0x1000 limits hits to layer 12; needs the camera found in Awake.
		if(	Physics.Raycast( ray, out hit_info, Mathf.Infinity, 0x1000)){
			hit_position = hit_info.point;
			return true;
		}
		hit_position = Vector3.zero;
		return false;
	}

	// 施設情報登録チェック
	public bool CheckEmpty(int sx, int ex, int sz, int ez)
	{
		// A rectangle reaching outside the grid is not empty.
		if( sx < 0 || ex >= GRID_SIZE_X
		|| sz < 0 || ez >= GRID_SIZE_Z ){
			return false;
		}

		for( int z = sz ; z <= ez ; z++ ){
			for( int x = sx ; x <= ex ; x++ ){
				// Any id other than 100 blocks, including 0 cells with no facility, except chips
				// of a facility in STATUS_STEALTH, which count as free.
				if(m_Chips[z,x].m_FacilityId != 100){
					if(m_Chips[z,x].m_Facility == null){
						return false;
					}
					CityFacility.STATUS Status = m_Chips[z,x].m_Facility.m_Status;
					if( Status == CityFacility.STATUS.STATUS_STEALTH ){
						continue;
					}
					return false;

				}
			}
		}
		return true;
	}

	public bool CheckEmpty(int grid_x, int grid_z, int chip_size)
	{
		GridArea area = GetGridStartEndPosition(grid_x, grid_z, chip_size);
		return CheckEmpty(area.sx, area.ex, area.sz, area.ez);
	}

	public CityFacility.Data GetFacility(int grid_x, int grid_z)
	{
		// All footprint chips share the facility reference, so any of its cells finds it.
		if(m_Chips == null
		|| grid_x < 0 || grid_x >= GRID_SIZE_X
		|| grid_z < 0 || grid_z >= GRID_SIZE_Z ){
			return null;
		}
		return m_Chips[grid_z, grid_x].m_Facility;
	}
	public CityFacility.Data GetFacility(Vector3 pos)
	{
		int grid_x;
		int grid_z;
		GetGridPosition(pos, out grid_x, out grid_z);
		return GetFacility( grid_x, grid_z );
	}

	// 施設情報登録
	public bool AddFacility(Vector3 pos, int id, int level, bool build=false)
	{
		int grid_x;
		int grid_z;
		GetGridPosition(pos, out grid_x, out grid_z);
		return AddFacility(grid_x, grid_z, id, level, build);
	}

	public bool AddFacility(int grid_x, int grid_z, int id, int level, bool build=false)
	{
		// Id 0 only marks this one cell unusable; no facility is created.
		if(id == 0){
			SetTile(grid_x, grid_z, grid_x, grid_z, 0);
			return true;
		}

		CityTileDataBase.Type TypeData = AppGlobal.GetCityTileType(id);
		if(TypeData.model.Length == 0){
			return false;
		}
		if( CheckEmpty( grid_x, grid_z, TypeData.size_w ) == false ){ return false; }

		// Roads are always added with build false.
		int list_no = m_Facility.Add(grid_x, grid_z, id, level, (id == 10000) ? false : build);
		AddFacility(list_no, grid_x, grid_z);

		return true;
	}

	public void AddFacility(int list_no, int grid_x, int grid_z)
	{
		AddFacility( m_Facility.DataList[list_no], grid_x, grid_z);
	}

	public void AddFacility(CityFacility.Data facility, int grid_x, int grid_z)
	{
		GridArea area = GetGridStartEndPosition(grid_x, grid_z, facility.m_ChipSize);

		for( int z = area.sz ; z <= area.ez ; z++ ){
			for( int x = area.sx ; x <= area.ex ; x++ ){
				m_Chips[z,x].m_FacilityId = facility.m_Id;
				// Only (sx, ez) keeps the positive id, so scans like GetFacilityInArea see each
				// facility once. Size 2 at (10, 20): +id at (10, 21), -id at the other three.
				if(x != area.sx || z != area.ez){
					m_Chips[z,x].m_FacilityId *= -1;
				}
				m_Chips[z,x].m_Facility = facility;
			}
		}

		// SetRoadPattern ignores non-road cells, so refreshing all five is harmless.
		if(facility.m_Id == 10000){
			SetRoadPattern(grid_x, grid_z, CityFacility.ROAD_CONNECT_DIRECTION.RCD_NONE);
			SetRoadPattern(grid_x-1, grid_z, CityFacility.ROAD_CONNECT_DIRECTION.RCD_NONE);
			SetRoadPattern(grid_x+1, grid_z, CityFacility.ROAD_CONNECT_DIRECTION.RCD_NONE);
			SetRoadPattern(grid_x, grid_z-1, CityFacility.ROAD_CONNECT_DIRECTION.RCD_NONE);
			SetRoadPattern(grid_x, grid_z+1, CityFacility.ROAD_CONNECT_DIRECTION.RCD_NONE);
		}
	}

	public void DeleteFacility(CityFacility.Data facility)
	{
		GridArea area = GetGridStartEndPosition(facility.m_Position[0], facility.m_Position[1], facility.m_ChipSize);

		for( int z = area.sz ; z <= area.ez ; z++ ){
			for( int x = area.sx ; x <= area.ex ; x++ ){
				// Resets each chip to 100, clears its facility and re-reads its height.
				m_Chips[z,x].Initialize(x, z, 100);
			}
		}
		// This cell is no longer a road, so only the neighbours are refreshed.
		if(facility.m_Id == 10000){
			SetRoadPattern(facility.m_Position[0]-1, facility.m_Position[1], CityFacility.ROAD_CONNECT_DIRECTION.RCD_NONE);
			SetRoadPattern(facility.m_Position[0]+1, facility.m_Position[1], CityFacility.ROAD_CONNECT_DIRECTION.RCD_NONE);
			SetRoadPattern(facility.m_Position[0], facility.m_Position[1]-1, CityFacility.ROAD_CONNECT_DIRECTION.RCD_NONE);
			SetRoadPattern(facility.m_Position[0], facility.m_Position[1]+1, CityFacility.ROAD_CONNECT_DIRECTION.RCD_NONE);
		}
	}

	public void MoveFacility(CityFacility.Data facility, int grid_x, int grid_z)
	{
		// Clearing first lets old and new footprints overlap. The destination is not checked here.
		DeleteFacility(facility);
		facility.m_Position[0] = (short)grid_x;
		facility.m_Position[1] = (short)grid_z;
		AddFacility(facility, grid_x, grid_z);
	}

	public GridArea GetGridStartEndPosition(int grid_x, int grid_z, int grid_size)
	{
		// (10, 20, 3) gives x 10..12, z 20..22.
		GridArea area = new GridArea();
		area.sx = grid_x;
		area.ex = area.sx + grid_size -1;
		area.sz = grid_z;
		area.ez = area.sz + grid_size -1;

		return area;
	}

	// 開放前エリアのタイル情報設定
	public void SetInvalidTile()
	{
		// Blocks row and column 63, rows and columns 0..4, and two-cell L-shaped bands from 15, 33
		// and 45 to the far edges.
		SetTile(  0, 63,  63, 63, 0);
		SetTile( 63,  0,  63, 63, 0);
		SetTile(  0,  0,   4, 63, 0);
		SetTile(  0,  0,  63, 4, 0);

		SetTile( 45, 45,  46, 63, 0);
		SetTile( 45, 45,  63, 46, 0);
		SetTile( 33, 33,  34, 63, 0);
		SetTile( 33, 33,  63, 34, 0);
		SetTile( 15, 15,  16, 63, 0);
		SetTile( 15, 15,  63, 16, 0);
	}
	/// <summary>
	/// Argument order is (sx, sz, ex, ez), unlike CheckEmpty's (sx, ex, sz, ez); inclusive, with no
	/// bounds test.
	/// </summary>
	public void SetTile(int sx, int sz, int ex, int ez, int tile)
	{
		for( int z = sz ; z <= ez ; z++ ){
			for( int x = sx ; x <= ex ; x++ ){
				m_Chips[z,x].m_FacilityId = (short)tile;
			}
		}
	}

	// 道繋がり情報キャッシュ設定
	public void SetRoadPattern(int grid_x, int grid_z, CityFacility.ROAD_CONNECT_DIRECTION add_dir = CityFacility.ROAD_CONNECT_DIRECTION.RCD_NONE)
	{
		// Bits: 0x01 road at x-1, 0x04 at x+1, 0x08 at z-1, 0x02 at z+1, plus add_dir; left and
		// z+1 give 0x03.
		if(m_Chips[grid_z, grid_x].m_FacilityId != 10000){ return; }

		byte pattern = 0;
		if(grid_x > 0  && m_Chips[grid_z   , grid_x-1].m_FacilityId == 10000){ pattern += 0x01; }
		if(grid_x < 63 && m_Chips[grid_z   , grid_x+1].m_FacilityId == 10000){ pattern += 0x04; }
		if(grid_z > 0  && m_Chips[grid_z-1 , grid_x  ].m_FacilityId == 10000){ pattern += 0x08; }
		if(grid_z < 63 && m_Chips[grid_z+1 , grid_x  ].m_FacilityId == 10000){ pattern += 0x02; }
		if(add_dir != CityFacility.ROAD_CONNECT_DIRECTION.RCD_NONE ){ pattern += (byte)add_dir; }
		m_Facility.SetRoadPattern(m_Chips[grid_z, grid_x].m_Facility,  pattern);
	}

	public List< CityFacility.Data> GetFacilityInArea(int area_no, int tile_id = 0)
	{
		List< CityFacility.Data > retval = new List< CityFacility.Data >();

		SIM_CityArea area = AppGlobal.GetCityArea(area_no);

		for(int z = area.y ; z < area.y+area.h ; z++){
			for(int x = area.x ; x < area.x+area.w ; x++){
				int chip_tile_id = m_Chips[z, x].m_FacilityId;
				// Skipping negated ids, 100 and 0 leaves anchor cells only, so a facility is
				// listed once, only if its anchor is inside the half-open area; tile_id 0 accepts
				// any id.
				if( chip_tile_id < 0 || chip_tile_id == 100 || chip_tile_id == 0){
					continue;
				}
				if( tile_id != 0 && chip_tile_id != tile_id){
					continue;
				}
				retval.Add( m_Chips[z, x].m_Facility );
			}
		}

		return retval;
	}

	public static void GetCapacity(List< CityFacility.Data > list, out long wood, out long stone, out long iron, out int facility )
	{
		wood = 0; stone = 0; iron = 0; facility = 0;

		// Resource tiles add the a_val of their level index 0 data by id pair. facility is
		// overwritten each match, so it ends as the last match: any is_leave 0 tile, or a listed
		// id.
		foreach( CityFacility.Data data in list ){
			CityTileDataBase.Type typeData = AppGlobal.GetCityTileType(data.m_Id);
			if( typeData.category == 1 ){
				CityTileDataBase.Level levelData = AppGlobal.GetCityTileLevel(data.m_Id, 0);
				switch( data.m_Id ){
				case 1000:
				case 1010:
					wood += levelData.a_val;
					break;
				case 1100:
				case 1110:
					stone += levelData.a_val;
					break;
				case 1200:
				case 1210:
					iron += levelData.a_val;
					break;
				}
			}else if(typeData.is_leave == 0){
				facility = data.m_Id;
			}else{
				switch( data.m_Id ){
				case 3060:	// アコライトキャストルーム
				case 3070:	// インベスト協会
				case 3080:	// ダブル刻印屋
				case 3090:	// 連続刻印屋
				case 3100:	// 刻印室
					facility = data.m_Id;
					break;
				}
			}
		}
	}
}
