/*
 * Holds an alliance board's thread list and builds it from a decoded reply dictionary. The
 * one-argument Parse creates a fresh SIM_AllianceBbs, reads is_leader, and sizes the threads array
 * from the reply's "threads" list. It then hands each entry to the two-argument Parse, which
 * builds one Thread. Every key is read through the dictionary indexer, so a missing key throws
 * KeyNotFoundException.
 */
using UnityEngine;
using System.Collections.Generic;

public class SIM_AllianceBbs
{
	public class	Thread
	{
		public int 		thread_id; // 掲示板ID
		public string	subject; // 件名
		public int		response_count; // 返信数
		public long 	update_tm; // 最終更新日時(unix time)
		public string	update_user_name; // ユーザー名
		public long 	create_tm; // 掲示板作成日時(unix time)
		public string	create_user_name; // ユーザー名
		public int		del_enable_flg; // 掲示板削除可能フラグ
	}

	public Thread[]	threads;
	public int		is_leader;
}

public class SimAllianceBbsResponse : CIResponse
{
	public SIM_AllianceBbs data;

	public SimAllianceBbsResponse()
	{
		res_code	= 0;
		error		= string.Empty;
	}

	//----
	//---- dict>-->data
	//----
	/** WebAPIから来たレスポンスを解析 */
	public void
		Parse(
		Dictionary<string, object> dict,
		out SIM_AllianceBbs.Thread threads
	)
	{
		threads = new SIM_AllianceBbs.Thread();

		threads.thread_id			=		System.Convert.ToInt32(dict["thread_id"]);
		threads.subject				=	System.Convert.ToString(dict["subject"]);
		threads.response_count		=		System.Convert.ToInt32(dict["response_count"]);
		threads.update_tm			=		System.Convert.ToInt64(dict["update_tm"]);
		threads.update_user_name	=	System.Convert.ToString(dict["update_user_name"]);
		threads.create_tm			=		System.Convert.ToInt64(dict["create_tm"]);
		threads.create_user_name	=	System.Convert.ToString(dict["create_user_name"]);
		threads.del_enable_flg		=		System.Convert.ToInt32(dict["del_enable_flg"]);
	}

	/** WebAPIから来たレスポンスを解析 */
	public void
		Parse(
		Dictionary<string, object> dict
	)
	{
		data = new SIM_AllianceBbs();

		data.is_leader		= System.Convert.ToInt32(dict["is_leader"]);
		// If "threads" is absent the indexer throws; if it is present but not a List<object>,
		// lst_t is null and the Count read throws.
		List<object> lst_t	= dict["threads"] as List<object>;
		int count_t			= lst_t.Count;
		// The array length follows the list, so a list of 3 entries gives threads[0..2], and an
		// empty list gives a zero-length array rather than null.
		data.threads		= new SIM_AllianceBbs.Thread[count_t];

		for (int i = 0; i < count_t; i++)
		{
			Dictionary<string, object> chage_dict = lst_t[i] as Dictionary<string, object>;
			// The out argument writes straight into slot i, which is why the array is allocated
			// before the loop.
			Parse(chage_dict, out data.threads[i]);
		}
	}
}
