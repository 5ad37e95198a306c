/*
 * Intersects the infinite lines through p1,p2 and p3,p4.
 */
using UnityEngine;

public partial class CityCameraCollision
{
	//直線の交点を求める(平行ならfalse)
	bool LineIntersection(Vector2 p1, Vector2 p2, Vector2 p3, Vector2 p4, ref Vector2 intersection){
		float c1 = p2.x - p1.x;
		float c2 = p2.y - p1.y;
		float c3 = p4.x - p3.x;
		float c4 = p4.y - p3.y;

		float deno = c1 * c4 - c2 * c3;
		if(deno == 0.0f){ return false; }

		// ua is the unclamped fraction along p1→p2. For (0,0)-(2,2) and (0,2)-(2,0), deno is -8,
		// ua is 0.5 and the point is (1,1).
		float ua = ((p3.x - p1.x) * c4 - (p3.y - p1.y) * c3) / deno;
		intersection = new Vector2(p1.x + ua * c1, p1.y + ua * c2);
		return true;
	}
}
