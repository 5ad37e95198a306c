/*
 * Keeps the camera anchor on the ground height and inside a four-sided movable area.
 * SetCameraMoveArea turns grid bounds into diamond corners, and SetDiamond stores them as edges.
 * CheckInDiamond then tests each frame's move from the previous position. It projects the point
 * back across any edge it crossed, and restores the previous position when correction fails.
 */
using UnityEngine;

public partial class CityCameraCollision : MonoBehaviour {
	/// <summary>
	/// A 2D edge: origin plus direction, with the end point at origin + direction.
	/// </summary>
	public struct Segment{
		public Vector2 origin;
		public Vector2 direction;
	}

	/// <summary>
	/// Four edges, closed so that edge 3 ends at the start of edge 0.
	/// </summary>
	Segment[] m_Diamond;

	Vector3 m_BeforePosition;
	bool m_IsMoveAreaSet = false;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		//カメラの高度調整
		SetCameraHeight();
	}
	public void SetCameraHeight(){
		Vector3 position = transform.position;
		position.y = CityArea.GetHeight(position);
		// A negative height result leaves the position unchanged.
		if(position.y >= 0){
			transform.position = position;
		}
	}

	//カメラの移動地点補正
	public void SetCameraMoveArea(SIM_CityValidSize valid_size){
		//ゲームシステムのマス目から移動限界地点の頂点座標抽出処理
		int[,] st = new int[4,2]{
			{valid_size.town_x0, valid_size.town_y1},
			{valid_size.town_x1, valid_size.town_y1},
			{valid_size.town_x1, valid_size.town_y0},
			{valid_size.town_x0, valid_size.town_y0}
		};
		Vector2[] vec = new Vector2[4];
		// The corners are turned by the same -45° about Y used by ReturnNormalSettings, then
		// flattened to X and Z.
		Quaternion q = Quaternion.Euler(0, -45, 0);
		for(int no=0; no<4; no++){
			Vector3 unit = q * CityArea.GetPosition(st[no, 0], st[no, 1]);
			vec[no] = new Vector2(unit.x, unit.z);
		}
		SetDiamond(vec);
	}

	//カメラの移動地点補正
	public void SetDiamond(Vector2[] vertex){
		m_Diamond = new Segment[4];
		Vector2[] pos = new Vector2[5];
		for(int i=0; i<4; i++){
			pos[i] = vertex[i];
		}
		pos[4] = pos[0];//終点を始点と同じにしておく

		for(int i=0; i<4; i++){
			m_Diamond[i].origin = pos[i];
			m_Diamond[i].direction = pos[i+1] - pos[i];
		}
		// Starts movement tracking from the current position, so the first check does not treat it
		// as a jump.
		m_BeforePosition = transform.localPosition;
		m_IsMoveAreaSet = true;
	}
	//移動限界値確認
	public void CheckInDiamond(){
		// Until a move area is set, no limit is applied.
		if(!m_IsMoveAreaSet){ return; }

		Segment segment = new Segment();
		segment.origin.x = transform.localPosition.x;	
		segment.origin.y = transform.localPosition.z;
		segment.direction.x = m_BeforePosition.x;
		segment.direction.y = m_BeforePosition.z;
		segment.direction -= segment.origin;
		if(segment.direction.sqrMagnitude <= 0.0f){ return; }

		int cnt = 0;
		bool retry = true;
		while(retry){
			retry = false;
			for(int no=0; no<4; no++){
				//反対側にいる場合は確定で必要ないかも
				Vector2 tmp = segment.origin - m_Diamond[no].origin;
				// A negative cross product means the point is on the inner side of this edge,
				// which is skipped.
				if(Cross(m_Diamond[no].direction, tmp) < 0){ continue; }
				
				if(CheckSegmentIntersection(segment, m_Diamond[no])){
					//交点を求める処理
					Vector2 intersection = Vector2.zero;
					// A second point on the perpendicular to the edge, so the line intersection
					// gives the foot of the perpendicular from the point.
					Vector2 p2 = new Vector2(segment.origin.x + m_Diamond[no].direction.y, segment.origin.y - m_Diamond[no].direction.x);
					bool ret = LineIntersection(m_Diamond[no].origin, m_Diamond[no].origin + m_Diamond[no].direction,
					                   segment.origin, p2, ref intersection);	
					//交点位置
					if(ret){
						Vector2 dif = intersection - segment.origin;

						Vector2 vec = (intersection - segment.origin).normalized;
						// Moves 0.01 beyond the foot of the perpendicular, to land just inside the
						// edge.
						Vector2 pos = segment.origin + vec * (dif.magnitude + 0.01f);
						transform.localPosition = new Vector3(pos.x, transform.localPosition.y, pos.y);

						segment.origin.x = transform.localPosition.x;
						segment.origin.y = transform.localPosition.z;
						segment.direction.x = m_BeforePosition.x;
						segment.direction.y = m_BeforePosition.z;
						segment.direction -= segment.origin;

						cnt++;
						// After ten corrections the previous position is restored and the loop
						// ends.
						if(cnt >= 10){
							transform.localPosition = m_BeforePosition;
							break;
						}
						retry = true;
						break;
					}
				}
			}
		}
		// If the point is still outside but the previous one was inside, the move is undone.
		if(!CheckPointInDiamond(segment.origin) && CheckPointInDiamond(new Vector2(m_BeforePosition.x, m_BeforePosition.z))){
			transform.localPosition = m_BeforePosition;
		}
		m_BeforePosition = transform.localPosition;
	}

	//線分の交差判定
	public bool CheckSegmentIntersection(Segment s1, Segment s2){
		return LineSegmentIntersection(s1.origin, s1.origin + s1.direction, 
		                               s2.origin, s2.origin + s2.direction);
	}
	//線分の交差判定
	bool LineSegmentIntersection(Vector2 p1, Vector2 p2, Vector2 p3, Vector2 p4){
		float c1 = p2.x - p1.x;
		float c2 = p2.y - p1.y;
		float c3 = p4.x - p3.x;
		float c4 = p4.y - p3.y;
		
		// The 2D cross product of the two directions. Zero means the lines are parallel.
		float deno = c1 * c4 - c2 * c3;
		//直線が平衡である場合は交差しない
		if(deno == 0.0f){ return false; } 
		
		float c5 = p3.x - p1.x;
		float c6 = p3.y - p1.y;
		
		// ua and ub are the parameters along each segment. Both must lie in [0, 1], end points
		// included.
		float ua = (c5 * c4 - c6 * c3) / deno;
		if(ua < 0.0f || 1 < ua) return false;
		
		float ub = (c5 * c2 - c6 * c1) / deno;
		if(ub < 0.0f || 1 < ub) return false;
		
		return true;	
	}
	
	//外積を求める関数
	public float Cross(Vector2 v1, Vector2 v2){
		// Positive when v2 turns counterclockwise from v1.
		return v1.x * v2.y - v2.x * v1.y;
	}
	
	//ひし形内部にいるかどうか
	bool CheckPointInDiamond(Vector2 pos){
		for(int no=0; no<4; no++){
			Vector2 vec = pos - m_Diamond[no].origin;
			
			// Inside means strictly inner on all four edges, so a point on an edge counts as
			// outside.
			if(Cross(m_Diamond[no].direction, vec) >= 0.0f) return false;
		}
		return true;
	}
}
