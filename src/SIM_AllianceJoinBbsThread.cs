/*
 * Holds one page of a join board thread, whose messages also name the poster's alliance, and fills
 * it from a decoded reply. Parse(dict) reads thread_id, subject, page_current and page_max,
 * allocates messages to the length of the "messages" list, and calls Parse(dict, out message) for
 * each entry in order. Values go through System.Convert, so a number outside int range throws
 * OverflowException.
 */
using UnityEngine;
using System.Collections.Generic;

public class SIM_AllianceJoinBbsThread
{
	public class	Message
	{
		public int		msg_id;
		public int 		seq;
		public string	body;
		public long 	create_tm;
		public int		create_user_id;
		public string	create_user_name;
		public int		create_alliance_id;
		public string	create_alliance_name;
		public int		del_enable_flg;
		public int		alliance_enable_flg;
	}

	public int			thread_id;
	public string		subject;
	public int			page_current;
	public int			page_max;
	public Message[]	messages;
}

public class SimAllianceJoinBbsThreadResponse : CIResponse 
{
	public SIM_AllianceJoinBbsThread data;

	public SimAllianceJoinBbsThreadResponse()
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
		out SIM_AllianceJoinBbsThread.Message message
	)
	{

		message						= new SIM_AllianceJoinBbsThread.Message();

		// This reply's message id key is "msg_id", while SIM_AllianceBbsThread reads "msg_idt", so
		// the two message parsers expect different dictionaries.
		message.msg_id				= System.Convert.ToInt32(dict["msg_id"]);
		message.seq					= System.Convert.ToInt32(dict["seq"]);
		message.body				= System.Convert.ToString(dict["body"]);
		message.create_tm			= System.Convert.ToInt64(dict["create_tm"]);
		message.create_user_id		= System.Convert.ToInt32(dict["create_user_id"]); 
		message.create_user_name	= System.Convert.ToString(dict["create_user_name"]);
		message.create_alliance_id	= System.Convert.ToInt32(dict["create_alliance_id"]);
		message.create_alliance_name= System.Convert.ToString(dict["create_alliance_name"]);
		message.del_enable_flg		= System.Convert.ToInt32(dict["del_enable_flg"]);
		message.alliance_enable_flg	= System.Convert.ToInt32(dict["alliance_enable_flg"]);
	
	}
		
	/** WebAPIから来たレスポンスを解析 */
	public void
		Parse(
		Dictionary<string, object> dict
	)
	{

		// data is replaced on each call, so a reused response object holds only the latest page.
		data						= new SIM_AllianceJoinBbsThread();

		data.thread_id				= System.Convert.ToInt32(dict["thread_id"]);
		data.subject				= System.Convert.ToString(dict["subject"]);
		data.page_current			= System.Convert.ToInt32(dict["page_current"]); 
		data.page_max				= System.Convert.ToInt32(dict["page_max"]);
		List<object> lst_t			= dict["messages"] as List<object>;
		int count_t					= lst_t.Count;
		data.messages				= new SIM_AllianceJoinBbsThread.Message[count_t];

		for (int i = 0; i < count_t; i++)
		{
			// If an entry is not a Dictionary<string, object>, chage_dict is null and the first
			// indexer read in the called Parse throws NullReferenceException.
			Dictionary<string, object> chage_dict = lst_t[i] as Dictionary<string, object>;
			Parse(chage_dict, out data.messages[i]);
		}
	}
}
