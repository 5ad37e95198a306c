/*
 * Response without data fields, starting at ALL_GREEN with an empty error.
 */
using UnityEngine;

public class StSeqResponse_JOB_DECISION : CIResponse
{
	public StSeqResponse_JOB_DECISION() : base()
	{
		res_code = (int)RESULT_ERROR.ALL_GREEN;
		error = string.Empty;
	}
}
