/*
 * Response with no payload, starting at ALL_GREEN with an empty error.
 */
using UnityEngine;

public class StSeqResponse_ACCOUNT_CHANGE : CIResponse
{
	public StSeqResponse_ACCOUNT_CHANGE() : base()
	{
		res_code = (int)RESULT_ERROR.ALL_GREEN;
		error = string.Empty;
	}
}
