/*
 * Holds one page of an alliance board thread and fills it from a decoded reply dictionary.
 * Parse(dict) reads the thread id, subject and paging numbers. It then builds the messages array
 * from the "messages" list, calling Parse(dict, out message) for each entry in list order. Numbers
 * pass through System.Convert, so a value too large for int throws OverflowException, and a
 * missing key throws KeyNotFoundException.
 */
using UnityEngine;
using System.Collections.Generic;

public class SIM_AllianceBbsThread
{
	public class	Message
	{
		public int		msg_idt;
		public int 		seq;
		public string	body;
		public long 	create_tm;
		public int		create_user_id;
		public string	create_user_name;
		public int		del_enable_flg;
	}

	public int			thread_id;
	public string		subject;
	public int			page_current;
	public int			page_max;
	public Message[]	messages;
}

public class SimAllianceBbsThreadResponse : CIResponse 
{
	public SIM_AllianceBbsThread data;

	public SimAllianceBbsThreadResponse()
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
		out SIM_AllianceBbsThread.Message message
	)
	{

		message					= new SIM_AllianceBbsThread.Message();

		message.msg_idt			= System.Convert.ToInt32(dict["msg_idt"]);
		message.seq				= System.Convert.ToInt32(dict["seq"]);
		message.body			= System.Convert.ToString(dict["body"]);
		message.create_tm		= System.Convert.ToInt64(dict["create_tm"]);
		message.create_user_id	= System.Convert.ToInt32(dict["create_user_id"]); 
		message.create_user_name= System.Convert.ToString(dict["create_user_name"]);
		message.del_enable_flg	= System.Convert.ToInt32(dict["del_enable_flg"]);
	
	}
		
	/** WebAPIから来たレスポンスを解析 */
	public void
		Parse(
		Dictionary<string, object> dict
	)
	{

		// Each call replaces data with a new object, so a second Parse discards the earlier page
		// rather than merging into it.
		data					= new SIM_AllianceBbsThread();

		data.thread_id			= System.Convert.ToInt32(dict["thread_id"]);
		data.subject			= System.Convert.ToString(dict["subject"]);
		data.page_current		= System.Convert.ToInt32(dict["page_current"]); 
		data.page_max			= System.Convert.ToInt32(dict["page_max"]);
		List<object> lst_t		= dict["messages"] as List<object>;
		int count_t				= lst_t.Count;
		// Messages keep the server's list order: entry i of "messages" becomes messages[i].
		data.messages			= new SIM_AllianceBbsThread.Message[count_t];

		for (int i = 0; i < count_t; i++)
		{
			Dictionary<string, object> chage_dict = lst_t[i] as Dictionary<string, object>;
			// The out argument fills the array slot directly, so the array must exist before this
			// loop runs.
			Parse(chage_dict, out data.messages[i]);
		}
	}
}
