/*
 * Payload-free response that starts at ALL_GREEN with an empty error.
 */
using UnityEngine;

public class StSeqResponse_OTHER_ACCOUNT_UPDATE : CIResponse
{
	public StSeqResponse_OTHER_ACCOUNT_UPDATE() : base()
	{
		res_code = (int)RESULT_ERROR.ALL_GREEN;
		error = string.Empty;
	}
}
