/*
 * Holds an array of Support entries, each naming a requesting user with a message and a Prize of
 * wood, stone, iron, crystal and dp amounts.
 */
using UnityEngine;

public class SIM_SupportData
{
	public class Support
	{
		public class Prize
		{
			public int wood;
			public int stone;
			public int iron;
			public int crystal;
			public int dp;
		}

		public int user_uniq_id;
		public int request_user_id;
		public string request_user_name;
		public int request_user_job_id;
		public string support_message;
		public Prize prize;
		public string support_prize_message;
	}

	public Support[] supports;
}
