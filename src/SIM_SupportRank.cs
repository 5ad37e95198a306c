/*
 * Holds a user ID and a Param array of rank, rate and point range; TYPE.MAX equals 3, the count of
 * the members before it.
 */
using UnityEngine;

public class SIM_SupportRank 
{
	public enum TYPE
	{
		PRODUCTION,
		MILITARY,
		BUILD,
		MAX
	}
	
	public struct Param
	{
		public int rank;
		public float rate;
		public int user_point;
		public int rank_start_point;
		public int rank_end_point;
	}
	
	public int user_id;
	public Param[] param;
}
