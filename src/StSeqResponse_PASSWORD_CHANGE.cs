/*
 * Response with no data fields, starting at ALL_GREEN with an empty error.
 */
using UnityEngine;

public class StSeqResponse_PASSWORD_CHANGE : CIResponse
{
	public StSeqResponse_PASSWORD_CHANGE() : base()
	{
		res_code = (int)RESULT_ERROR.ALL_GREEN;
		error = string.Empty;
	}
}
