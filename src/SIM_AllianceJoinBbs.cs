/*
 * Holds the join board's thread list, where each thread also carries an alliance name and an
 * alliance flag, and builds it from a decoded reply. Parse(dict) creates a fresh
 * SIM_AllianceJoinBbs, reads is_leader and sizes threads from the "threads" list. It then passes
 * each entry to Parse(dict, out thread). Any missing key throws KeyNotFoundException from the
 * dictionary indexer.
 */
using UnityEngine;
using System.Collections.Generic;

public class SIM_AllianceJoinBbs
{
	public class	Thread
	{
		public int 		thread_id; // 掲示板ID
		public string	subject; // 件名
		public int		response_count; // 返信数
		public long 	update_tm; // 最終更新日時(unix time)
		public string	update_user_name; // ユーザー名
		public string	alliance_name; //掲示板作成時のアライアンス
		public long 	create_tm; // 掲示板作成日時(unix time)
		public string	create_user_name; // ユーザー名
		public int		del_enable_flg; // 掲示板削除可能フラグ
		public int		alliance_enable_flg; // 掲示板アライアンス関連フラグ
	}

	public Thread[]	threads;
	public int		is_leader;
}

public class SimAllianceJoinBbsResponse : CIResponse
{
	public SIM_AllianceJoinBbs data;

	public SimAllianceJoinBbsResponse()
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
		out SIM_AllianceJoinBbs.Thread threads
	)
	{
		threads = new SIM_AllianceJoinBbs.Thread();

		threads.thread_id			=		System.Convert.ToInt32(dict["thread_id"]);
		threads.subject				=	System.Convert.ToString(dict["subject"]);
		threads.response_count		=		System.Convert.ToInt32(dict["response_count"]);
		threads.update_tm			=		System.Convert.ToInt64(dict["update_tm"]);
		threads.update_user_name	=	System.Convert.ToString(dict["update_user_name"]);
		// The field alliance_name is filled from the reply key "update_alliance_name", not
		// "alliance_name", so renaming either side breaks the link.
		threads.alliance_name		=	System.Convert.ToString(dict["update_alliance_name"]);
		threads.create_tm			=		System.Convert.ToInt64(dict["create_tm"]);
		threads.create_user_name	=	System.Convert.ToString(dict["create_user_name"]);
		threads.del_enable_flg		=		System.Convert.ToInt32(dict["del_enable_flg"]);
		threads.alliance_enable_flg	=		System.Convert.ToInt32(dict["alliance_enable_flg"]);
	}

	/** WebAPIから来たレスポンスを解析 */
	public void
		Parse(
		Dictionary<string, object> dict
	)
	{
		data = new SIM_AllianceJoinBbs();

		data.is_leader		= System.Convert.ToInt32(dict["is_leader"]);
		List<object> lst_t	= dict["threads"] as List<object>;
		int count_t			= lst_t.Count;
		// An empty "threads" list gives a zero-length array, not null, so callers can loop over it
		// without a null check.
		data.threads		= new SIM_AllianceJoinBbs.Thread[count_t];

		for (int i = 0; i < count_t; i++)
		{
			Dictionary<string, object> chage_dict = lst_t[i] as Dictionary<string, object>;
			Parse(chage_dict, out data.threads[i]);
		}
	}
}
