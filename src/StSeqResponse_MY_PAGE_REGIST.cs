/*
 * Response whose m_data, a StSeq_MY_PAGE_REGIST with is_regist and login_url, is created in the
 * constructor along with ALL_GREEN.
 */
using UnityEngine;

public class StSeq_MY_PAGE_REGIST
{
	// 現在のログインユーザーがmixi登録をしているのか否か
	public int		is_regist;

	// mixiログイン用のGameCenter＿APIのリンク URL
	public string	login_url;
}

public class StSeqResponse_MY_PAGE_REGIST : CIResponse
{
	public StSeq_MY_PAGE_REGIST m_data;
	
	public StSeqResponse_MY_PAGE_REGIST() : base()
	{
		res_code = (int)RESULT_ERROR.ALL_GREEN;
		error = string.Empty;
		m_data = new StSeq_MY_PAGE_REGIST();
	}
}
