/*
 * Names one stage slot by battle side and a position number.
 */
using UnityEngine;
using static Report;

namespace AnimLog
{
	public class StagePosition
	{
		public BTL_SIDE_KIND m_Side;
		public int m_Pos;
	};
};
