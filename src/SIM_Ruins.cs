/*
 * Holds a paged list of Ruin entries with counts, and a prize record with a ruins id, user, name,
 * level and prize string.
 */
using UnityEngine;

public class SIM_RuinsList
{
	public class Ruin
	{
		/// <summary>
		/// status の値. 塔アイコンの絵柄は BASIC/ATTACK:0, BROKEN:1, DESTROY:2, SPRING:3
		/// </summary>
		public enum STATUS
		{
			/// <summary>
			/// The members take implicit values 0 to 4 in this order, which is what the int status
			/// field holds; for example, (int)STATUS.STATUS_BROKEN is 2.
			/// </summary>
			STATUS_BASIC,
			STATUS_ATTACK,
			STATUS_BROKEN,
			STATUS_DESTROY,
			STATUS_SPRING,
		}

		public long ruins_id;
		public int user_id;
		public int field_id;
		public int field_lx;
		public int field_ly;
		public int field_type;
		public string field_name;
		public string name;
		public int status;
		public long discovery_tm;
		public long limit_tm;
		public int hp;
		public int hp_max;
		public int alliance_flg;
		public int alliance_id;
	}

	public int type;
	public int page;
	public int page_max;
	public int num_all;
	public int num_user;
	public int num_alliance;
	public SIM_RuinsList.Ruin[] ruins;
}

public class SIM_RuinsGetPrize
{
	public class Prize
	{
		public int type;
		public int id;
		public int num;
	}

	public int ruins_id;
	public int user_id;
	public string name;
	public int level;
	public string prize_str;
}
