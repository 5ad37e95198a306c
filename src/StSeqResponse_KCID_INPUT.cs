/*
 * Response with no payload, beginning at ALL_GREEN with an empty error.
 */
using UnityEngine;

public class StSeqResponse_KCID_INPUT : CIResponse
{
	public StSeqResponse_KCID_INPUT() : base()
	{
		res_code = (int)RESULT_ERROR.ALL_GREEN;
		error = string.Empty;
	}
}
