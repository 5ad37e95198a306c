/*
 * Holds int counters or flags for many notice kinds, an Info array of id, type, priority and
 * message entries, and two nested groups of ranking and new-arrival ints.
 */
using UnityEngine;

public class SIM_News
{
	public class Info
	{
		public long id;
		public int type;
		public int priority;
		public string message;

		/// <summary>
		/// Returns a shallow copy typed as object. The message string reference is shared, and
		/// because C# strings are immutable, neither copy can change it in place.
		/// </summary>
		public object Clone()
		{
			return base.MemberwiseClone();
		}
	}

	public class Ranking
	{
		public int type;
		public int rank;
	}

	public class NewArrivals
	{
		public int news;
		public int pack;
		public int shop;
		public int unit;
	}

	public int cp_end;
	public int cp_end_material;
	public int cp_end_costup;
	public int cp_end_battle;
	public int cp_end_gameplus;
	public int mail;
	public int friend;
	public int report;
	public int bbs;
	public int join_bbs;
	public int world_bbs;
	public int alliance;
	public int enemy;
	public int present;
	public int ruins;
	public int is_clear_ruins;
	public int ruins_alliance;
	public int is_clear_ruins_alliance;
	public int support;
	public int chat;
	public int arena;
	public int debris_arena;
	public int bbs_req;
	public int castle_levelup;
	public SIM_News.Info[] info;
}
