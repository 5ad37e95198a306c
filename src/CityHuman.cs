/*
 * Moves one pedestrian sprite cell by cell along road facilities (id 10000) and turns it toward
 * the camera. The walk step runs as a small state machine. Status 0 places the human on its start
 * cell, 1 picks a neighbouring road cell, 2 moves toward that cell each frame, and 3 ends the
 * walk. A bad start cell, a dead end or reaching an appear point removes the human through the
 * CityHumanManager on its parent, which must exist.
 */
using UnityEngine;

public class CityHuman : MonoBehaviour {

	public enum ACTION {
		BUILD,
		WALK,
	}

	public CityArea m_Area;
	private Camera m_LookatCamera;
	public bool m_LookXY;
	public float m_MoveSpeed = 0.25f;
	public ACTION m_Action;
	private int m_ActionStatus;
	private float m_DefaultScale;
	private PackedSprite m_Sprite;
	private CityHumanManager.GridPoint m_Position;
	private CityHumanManager.GridPoint m_MoveVector;
	private CityHumanManager.GridPoint m_MoveTarget;

	public Camera LookatCamera {
		set { m_LookatCamera = value;}
	}

	public PackedSprite Sprite {
		get { return m_Sprite; }
	}

	/// <summary>
	/// The setter copies the coordinates into this human's own GridPoint, so later moves never
	/// change the caller's point, such as a shared base point.
	/// </summary>
	public CityHumanManager.GridPoint Position {
		get { return m_Position; }
		set {
			m_Position.x = value.x;
			m_Position.z = value.z;
		}
	}

	void Awake() {
		m_Sprite = GetComponent<PackedSprite>();
		m_DefaultScale = transform.localScale.x;
		m_Position = new CityHumanManager.GridPoint();
		m_MoveVector = new CityHumanManager.GridPoint();
		m_MoveTarget = new CityHumanManager.GridPoint();
	}

	// Use this for initialization
	void Start () {
    }
	
	// Update is called once per frame
	void Update () {

		UpdateAction();

		if (m_LookatCamera != null) {
			Vector3 r = m_LookatCamera.transform.eulerAngles;
			// With m_LookXY the sprite also tilts with the camera's pitch; otherwise it only turns
			// about the vertical axis. Subtracting 360 degrees leaves the angle unchanged.
			float nextRotation = m_LookXY ? r.x - 360f : 0f;
			transform.rotation = Quaternion.Euler(nextRotation, r.y - 360f, 0);
		}
	}

	public void UpdateAction() {
		switch (m_Action) {
			case ACTION.BUILD:
				break;
			case ACTION.WALK:
				UpdateActionWalk();
				break;
		}
	}

	private void UpdateActionWalk() {
		switch (m_ActionStatus) {
			case 0:
				{
					CityFacility.Data f = m_Area.GetFacility(m_Position.x, m_Position.z);
					// The start cell must be a road or a facility with a nonzero
					// m_AnimationPattern; otherwise the human is removed at once.
					if (f == null || (f.m_Id != 10000 && f.m_AnimationPattern == 0)) {
						DestroyHuman();
					} else {
						Vector3 p = GetRoadGridPosition(m_Position.x, m_Position.z);
						// Raised 0.15 above the cell position.
						p.y += 0.15f;
						transform.position = p;
						m_ActionStatus = 1;
					}
				}
				break;
			case 1:
			case 2:
				{
					// Status 1 chooses a new target once per leg, and status 2 keeps walking
					// toward it.
					if (m_ActionStatus == 1) {
						if (SearchTargetPoint() == false) {
							DestroyHuman();
							break;
						}
						m_ActionStatus = 2;
					}
					Vector3 t = GetRoadGridPosition(m_MoveTarget.x, m_MoveTarget.z);

					Vector3 v = t - transform.position;
					v.y = 0f;

					float distance = m_MoveSpeed * Time.deltaTime;
					Vector3 m = v.normalized * distance;

					transform.position += m;

					// Arrival counts once the remaining distance is under one frame's step. The
					// position is not snapped to the target.
					if (v.sqrMagnitude < distance * distance) {
						// A target that is a manager appear point ends the walk at status 3. Any
						// other target becomes the current cell, and a new leg starts.
						if(this.transform.parent.gameObject.GetComponent<CityHumanManager>().IsAppearPoint(m_MoveTarget.x, m_MoveTarget.z) != false) {
							m_ActionStatus = 3;

						} else {
							m_Position.x = m_MoveTarget.x;
							m_Position.z = m_MoveTarget.z;
							m_ActionStatus = 1;
						}
					}
				}
				break;
			case 3:
				DestroyHuman();
				break;
		}
	}

	/// <summary>
	/// Makes a weighted random choice among the up to four neighbouring road cells. Before the
	/// first move each cell weighs 25. After that, straight ahead weighs 50, a side turn 20 and a
	/// reversal 10. With straight, turn and back available, the running totals are 50, 70 and 80; a
	/// roll of 60 picks the turn. Returns false when no neighbour is a road.
	/// </summary>
	private bool SearchTargetPoint() {
		CityFacility.Data[] fs = new CityFacility.Data[4];
		fs[0] = m_Area.GetFacility(m_Position.x, m_Position.z + 1);
		fs[1] = m_Area.GetFacility(m_Position.x, m_Position.z - 1);
		fs[2] = m_Area.GetFacility(m_Position.x - 1, m_Position.z);
		fs[3] = m_Area.GetFacility(m_Position.x + 1, m_Position.z);


		int count = 0;
		int[] indexs = new int[4];
		int[] percents = new int[4];
		int target = 0;
		for (int i=0; i<4; ++i) {
			if (fs[i] == null) {
				continue;
			}
			if (fs[i].m_Id != 10000) {
				continue;
			}

			int p;
			if (m_MoveVector.x == 0 && m_MoveVector.z == 0) {
				// 移動ベクトルが０なのでまだ配置されていない	-> 歩きやすい
				p = 25;
			} else {
				CityHumanManager.GridPoint v = new CityHumanManager.GridPoint();
				v.x = (short)(fs[i].m_Position[0] - m_Position.x);
				v.z = (short)(fs[i].m_Position[1] - m_Position.z);
				if (m_MoveVector.x == v.x && m_MoveVector.z == v.z) {
					// 直進			-> 歩きやすい
					p = 50;
				} else if (m_MoveVector.x == -v.x && m_MoveVector.z == -v.z) {
					// 反転			-> 歩きにくい
					p = 10;
				} else {
					// 適当に左右を歩く -> 普通
					p = 20;
				}
			}


			target += p;
			percents[count] = target;
			indexs[count] = i;
			++count;
		}

		if (count == 0) {
			return false;
		}

		int index = 0;
		// The integer Random.Range excludes its maximum, so ran is always below the last running
		// total and some entry always matches.
		int ran = UnityEngine.Random.Range(0, target);
		for (int i=0; i<count; ++i) {
			if (ran < percents[i]) {
				index = i;
				break;
			}
		}

		CityFacility.Data n = fs[indexs[index]];
		m_MoveTarget.x = n.m_Position[0];
		m_MoveTarget.z = n.m_Position[1];

		CityHumanManager.GridPoint r = new CityHumanManager.GridPoint();
		r.x = (short)(m_MoveTarget.x - m_Position.x);
		r.z = (short)(m_MoveTarget.z - m_Position.z);
		// The sprite changes only when the direction changes. It is mirrored for +x or -z and
		// plays Walkback for +x or +z. So +x gives a mirrored Walkback, -z a mirrored Walkfront,
		// -x a plain Walkfront and +z a plain Walkback.
		if (r.x != m_MoveVector.x || r.z != m_MoveVector.z) {
			// 座標の移動ベクトルが同じでなければ移動アニメを変更する
			float sx;
			if (r.x > 0 || r.z < 0) {
				sx = -m_DefaultScale;
			} else {
				sx = m_DefaultScale;
			}

			transform.localScale = new Vector3(sx, m_DefaultScale, 1f);

			if (r.x > 0 || r.z > 0) {
				m_Sprite.PlayAnim("Walkback");
			} else {
				m_Sprite.PlayAnim("Walkfront");
			}

			m_MoveVector.x = r.x;
			m_MoveVector.z = r.z;
		}

		return true;
	}


	private Vector3 GetRoadGridPosition(int grid_x, int grid_z) {
		Vector3 p = CityArea.GetPosition(grid_x, grid_z);
		// Shifts the grid position by 0.25 on x and z.
		p.x += 0.25f;
		p.z += 0.25f;
		return p;
	}

	/// <summary>
	/// Removal goes through the manager so that its slot and per-floor count are freed.
	/// </summary>
	public void DestroyHuman() {
		this.transform.parent.gameObject.GetComponent<CityHumanManager>().DestroyHuman(this);
	}
}
