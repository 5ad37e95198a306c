/*
 * Spawns and tracks pedestrians, one HumanAppearData entry per floor, with floors numbered from 1.
 * Start creates a slot array of m_HumanMax for each entry, or disables the component when there is
 * no data. InitializeAppearPoint builds a floor-sorted list of road cells plus an index table.
 * While m_AutoAppear is set, Update runs CheckAppear for each floor. CityHuman calls back into
 * IsAppearPoint and DestroyHuman, and IsAppearPoint needs InitializeAppearPoint to have run first.
 */
using System.Collections.Generic;
using UnityEngine;

public class CityHumanManager : MonoBehaviour {

	/// <summary>
	/// Runtime state for one floor, paired by index with m_HumanAppearData.
	/// </summary>
	public class AppearData {
		public float m_TimeCount;	// 前回の発生からの時間
		public int m_HumanCount;	// 通行人の数
		public CityHuman[] m_Human; // 通行人を保存する配列
	}

	[System.Serializable]
	public class GridPoint {
		/// <summary>
		/// For listed road cells, floor holds 1..FLOOR_NUMBER.
		/// </summary>
		public int floor;
		public int x, z;
	}

	[System.Serializable]
	public class HumanAppearData {
		public GridPoint[] m_BasePoint;		// 出現場所（拠点）
		public int m_BasePercent;			// 拠点に出現する確率
		public int m_OtherPercent;			// 拠点以外の道から出現する確率
		public int m_HumanMax;				// 通行人を出現させて良い最大数
	}

	/// <summary>
	/// Sprite variants are loaded as CityHuman001 to CityHuman012.
	/// </summary>
	public const byte HUMAN_KIND = 12;
	public const byte FLOOR_NUMBER = 4;

	public Camera m_LookatCamera;
	public CityArea m_Area;
	public CityFacility m_Facility;
	public HumanAppearData[] m_HumanAppearData;
	private List<GridPoint> m_OtherAppearPoint;
	private short[] m_OtherAppearStartIndex;
	private AppearData[] m_AppearData;
	public bool m_AutoAppear = true; // チュートリアル判定

	public CityArea Area {
		get { return m_Area; }
	}

	// Use this for initialization
	void Start () {

		if (m_HumanAppearData == null || m_HumanAppearData.Length == 0) {
			enabled = false;
			return;
		}

		m_AppearData = new AppearData[m_HumanAppearData.Length];

		for (int i=0; i<m_AppearData.Length; ++i) {
			m_AppearData[i] = new AppearData();
			m_AppearData[i].m_Human = new CityHuman[m_HumanAppearData[i].m_HumanMax];
		}
	}

	/// <summary>
	/// Shifts every base point of the first entry along x by castle_type. The serialized points are
	/// edited in place, so a second call shifts them again.
	/// </summary>
	public void SetCastleBasePoint(int castle_type) {
		foreach (GridPoint gp in m_HumanAppearData[0].m_BasePoint) {
			gp.x += (short)castle_type;
		}
	}
	
	// Update is called once per frame
	void Update () {

		// チュートリアル判定
		if (m_AutoAppear) {
			// Floors are 1-based here, and CheckAppear subtracts 1 to index the arrays.
			for (int i=1; i<m_HumanAppearData.Length+1; ++i) {
				CheckAppear(i);
			}
		}
    }

	/// <summary>
	/// データベースを検査して、道施設から取得する事が出来る区域を取得する
	/// </summary>
	public void InitializeAppearPoint() {
		DestroyAppearPoint();

		m_OtherAppearPoint = new List<GridPoint>();
		m_OtherAppearPoint.Clear();

		foreach (CityFacility.Data data in m_Facility.DataList) {
			if (data.m_Id != 10000) {
				continue;
			}
			// A cell qualifies only if it is a road, its animation pattern is 1..4, and CityAreaEx
			// gives it a floor above 0.
			if (data.m_AnimationPattern < 1 || FLOOR_NUMBER < data.m_AnimationPattern) {
				continue;
			}

			GridPoint item = new GridPoint();
			item.x = data.m_Position[0];
			item.z = data.m_Position[1];

			int floor = CityAreaEx.GetFloorNo(item.x, item.z);
			if (floor <= 0) {
				continue;
			}
			item.floor = (byte)floor;

			m_OtherAppearPoint.Add(item);
		}

		// 該当マス数を計算
		m_OtherAppearPoint.Sort(
			(CityHumanManager.GridPoint a, CityHumanManager.GridPoint b) => {
				return ((int)a.floor - (int)b.floor);
			}
		);

		// After the sort by floor, per-floor counts become start offsets. Counts 3, 0, 2, 1 give
		// starts 0, 3, 3, 5 and a final entry of 6, so floor f's points lie at indices
		// [start[f-1], start[f]).
		int[] elems = new int[FLOOR_NUMBER];

		foreach(GridPoint gp in m_OtherAppearPoint) {
			++elems[gp.floor-1];
		}

		int ss = 0;
		m_OtherAppearStartIndex = new short[FLOOR_NUMBER+1];

		for (int floor = 0; floor < FLOOR_NUMBER; ++floor) {
			m_OtherAppearStartIndex[floor] = (short)ss;
			ss += elems[floor];
		}

		m_OtherAppearStartIndex[FLOOR_NUMBER] = (short)ss;
	}

	public void DestroyAppearPoint() {
		if (m_OtherAppearPoint != null) {
			m_OtherAppearPoint.Clear();
			m_OtherAppearPoint = null;
		}
	}

	/// <summary>
	/// Linear scan on x and z only; the floor is ignored.
	/// </summary>
	public bool IsAppearPoint(int grid_x, int grid_z) {
		foreach(GridPoint gp in m_OtherAppearPoint) {
			if (gp.x == grid_x) {
				if (gp.z == grid_z) {
					return true;
				}
			}
		}
		return false;
	}

	public void CheckAppear(int floor) {
		// まず一覧を作成しておいてから参照して人間(CityHuman)を発生させる
		int floorIndex = floor - 1;

		// この時間に発生させて良いかどうかの判断
		AppearData appear_data = this.m_AppearData[floorIndex];
		HumanAppearData human_appear_data = this.m_HumanAppearData[floorIndex];

		// A full floor returns before its timer advances.
		if (appear_data.m_HumanCount >= human_appear_data.m_HumanMax) {
			return;
		}

		bool isAppear = false;
		GridPoint appearPoint = new GridPoint();

		// 2 秒に一回判定する
		if (appear_data.m_TimeCount > 2f) {
			// A roll of 0–99 is made once more than 2 seconds have built up. With BasePercent 30
			// and OtherPercent 50, 0–29 spawns at a base point and 30–79 on a road cell of this
			// floor. 80–99 resets the timer. If the road roll finds no cells on the floor, nothing
			// spawns and the timer keeps running, so the roll repeats on the next frame.
			int dc = UnityEngine.Random.Range(0, 100);
			if (dc < human_appear_data.m_BasePercent) {
				// 拠点から湧く

				int n = UnityEngine.Random.Range(0, human_appear_data.m_BasePoint.Length);
				appearPoint = human_appear_data.m_BasePoint[n];
				isAppear = true;
			} else if (dc < human_appear_data.m_BasePercent + human_appear_data.m_OtherPercent) {
				if (this.m_OtherAppearPoint != null && m_OtherAppearStartIndex[floorIndex] != m_OtherAppearStartIndex[floorIndex+1]) {
					// The integer Random.Range excludes its maximum, so the index stays inside
					// this floor's slice.
					appearPoint = this.m_OtherAppearPoint[UnityEngine.Random.Range(m_OtherAppearStartIndex[floorIndex], m_OtherAppearStartIndex[floorIndex+1])];
					isAppear = true;
				}
			} else {
				appear_data.m_TimeCount = 0;
			}
		}

		if (isAppear != false) {
			// 見た目はランダムに選ぶ

			string resPath = "SIM/City/Sprites/CityHuman"  + Random.Range (1, HUMAN_KIND+1).ToString ("d3");
			// Random.Range(1, HUMAN_KIND+1) gives 1..12, formatted as three digits.
			GameObject go = (GameObject)MonoBehaviour.Instantiate(ResourceManager.Load(resPath));
			
			CityHuman human = go.GetComponent<CityHuman>();

			human.m_Area = m_Area;
			human.LookatCamera = this.m_LookatCamera;
			human.transform.parent = transform;
			
			human.m_Action = CityHuman.ACTION.WALK;
			// The Position setter copies the coordinates, so the base point itself is not moved by
			// walking.
			human.Position = appearPoint;

			// The human takes the first free slot.
			for (int i = 0; i < human_appear_data.m_HumanMax; i++) {
				if (appear_data.m_Human[i] == null) {
					appear_data.m_Human[i] = human;
					break;
				}
			}

			++appear_data.m_HumanCount;
			appear_data.m_TimeCount = 0;
		} else {
			appear_data.m_TimeCount += Time.deltaTime;
		}
	}

	/// <summary>
	/// Searches every floor's slots. A human found in no slot is neither destroyed nor counted.
	/// </summary>
	public void DestroyHuman(CityHuman human) {
		for (int floorIndex = 0; floorIndex < m_HumanAppearData.Length; ++floorIndex) {
			for (int i = 0; i < m_HumanAppearData[floorIndex].m_HumanMax; ++i) {
				if (m_AppearData[floorIndex].m_Human[i] == human) {
					Destroy(human.gameObject);
					m_AppearData[floorIndex].m_Human[i] = null;
					--m_AppearData[floorIndex].m_HumanCount;
					return;
				}
			}
		}
	}
}
