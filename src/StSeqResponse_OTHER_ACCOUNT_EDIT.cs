/*
 * Response whose m_data is built in the constructor. It holds type plus other_account and url, and
 * both strings start empty rather than null.
 */
using UnityEngine;

public class StSeq_OTHER_ACCOUNT_EDIT
{
	/// 連携サイトタイプ
	public int	type;
	
	/// 連携サイトユーザー名
	public string	other_account = string.Empty;
	
	/// URL
	public string	url = string.Empty;
}

public class StSeqResponse_OTHER_ACCOUNT_EDIT : CIResponse
{
	public StSeq_OTHER_ACCOUNT_EDIT m_data;
	
	public StSeqResponse_OTHER_ACCOUNT_EDIT() : base()
	{
		res_code = (int)RESULT_ERROR.ALL_GREEN;
		error = string.Empty;
		m_data = new StSeq_OTHER_ACCOUNT_EDIT();
	}
}
