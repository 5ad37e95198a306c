/*
 * Response holding a StSeq_MY_PAGE_READ in m_data. The constructor creates m_data, so it is not
 * null after construction, and sets res_code to ALL_GREEN.
 */
using UnityEngine;

public class StSeq_MY_PAGE_READ
{
	/// <summary>
	/// 現在のログインユーザーがmixi登録をしているのか否か
    /// </summary>
	public int		is_regist;

	/// <summary>
    /// mixiログイン用のGameCenter＿APIのリンク URL
	/// </summary>
	public string	login_url;
}

public class StSeqResponse_MY_PAGE_READ : CIResponse
{
	public StSeq_MY_PAGE_READ m_data;
	
	public StSeqResponse_MY_PAGE_READ() : base()
	{
		res_code = (int)RESULT_ERROR.ALL_GREEN;
		error = string.Empty;
		m_data = new StSeq_MY_PAGE_READ();
	}
}
