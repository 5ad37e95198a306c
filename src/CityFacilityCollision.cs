/*
 * Tests whether two facilities on the tile grid sit too close to each other. The first facility
 * becomes an inclusive square the size of its chip. The second facility's chip size picks a table
 * of offset rectangles, which is shifted to its position. Any overlap between the square and a
 * shifted rectangle counts as a collision. A second facility with a chip size outside 1–4 never
 * collides.
 */
using UnityEngine;

public class CityFacilityCollision {
	private class RectI32 {
		public int x0;
		public int y0;
		public int x1;
		public int y1;
		public RectI32(int _x0, int _y0, int _x1, int _y1)
		{
			x0 = _x0;
			y0 = _y0;
			x1 = _x1;
			y1 = _y1;
		}

		public object Clone() {
			return this.MemberwiseClone();
		}

		/// <summary>
		/// Both bounds are inclusive and the tests use strict less-than, so rectangles that meet
		/// only along an edge cell still count as overlapping.
		/// </summary>
		public bool IsInArea(RectI32 rect) {
			if (x1 < rect.x0 || rect.x1 < x0) {
				return false;
			}
			if (y1 < rect.y0 || rect.y1 < y0) {
				return false;
			}
			return true;
		}
	}

	public CityFacilityCollision() {
		// nothing to do
	}

	private static RectI32[] RECT_1 = new RectI32[]{
		new RectI32(-1, -1, 1, 1)
	};

	/// <summary>
	/// Offsets are relative to the second facility's position and together form a stepped,
	/// cross-like clearance zone. For example, RECT_1 around a 1x1 facility at (x,z) covers
	/// x-1..x+1 and z-1..z+1, a 3x3 block.
	/// </summary>
	private static RectI32[] RECT_2 = new RectI32[]{
		new RectI32(-1, -2, 2, 3),
		new RectI32(-2, -1, 3, 2)
	};

	private static RectI32[] RECT_3 = new RectI32[]{
		new RectI32( 0, -3, 2, 5),
		new RectI32(-1, -2, 3, 4),
		new RectI32(-2, -1, 4, 3),
		new RectI32(-3,  0, 5, 2)
	};

	private static RectI32[] RECT_4 = new RectI32[]{
		new RectI32(-1, -4, 4, 7),
		new RectI32(-2, -3, 5, 6),
		new RectI32(-3, -2, 6, 5),
		new RectI32(-4, -1, 7, 4)
	};

	public static bool IsInArea(CityFacility.Data tile1, CityFacility.Data tile2) {
		// A size-2 facility at (5,7) gives the square (5,7)-(6,8).
		RectI32 r1 = new RectI32(tile1.m_Position[0], tile1.m_Position[1], 
			tile1.m_Position[0] + (tile1.m_ChipSize-1), tile1.m_Position[1] + (tile1.m_ChipSize-1));

		RectI32[] rects;
		switch (tile2.m_ChipSize) {
		case 1:
			rects = RECT_1;
			break;
		case 2:
			rects = RECT_2;
			break;
		case 3:
			rects = RECT_3;
			break;
		case 4:
			rects = RECT_4;
			break;
		default:
			return false;
		}

		int x = tile2.m_Position[0];
		int z = tile2.m_Position[1];
		foreach (RectI32 r2 in rects) {
			// The shared static tables are cloned before the offset is added so the originals are
			// never shifted.
			var r3 = r2.Clone() as RectI32;

			r3.x0 += x;
			r3.x1 += x;
			r3.y0 += z;
			r3.y1 += z;

			if (r1.IsInArea(r3) == true) {
				return true;
			}
		}

		return false;
	}
}
