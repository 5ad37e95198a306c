/*
 * Response with a user_id in m_data. Unlike the other payload responses here, the constructor
 * leaves m_data null.
 */
using UnityEngine;

public class StSeq_REGIST_USER
{
	public int user_id;
}

public class StSeqResponse_REGIST_USER : CIResponse
{
	public StSeq_REGIST_USER m_data;
	
	public StSeqResponse_REGIST_USER() : base()
	{
		res_code = (int)RESULT_ERROR.ALL_GREEN;
		error = string.Empty;
	}
}
