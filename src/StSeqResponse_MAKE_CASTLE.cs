/*
 * Response with no data fields, starting at ALL_GREEN with an empty error.
 */
using UnityEngine;

public class StSeqResponse_MAKE_CASTLE : CIResponse
{
	public StSeqResponse_MAKE_CASTLE() : base()
	{
		res_code = (int)RESULT_ERROR.ALL_GREEN;
		error = string.Empty;
	}
}
