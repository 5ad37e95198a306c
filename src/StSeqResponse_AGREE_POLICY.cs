/*
 * Payload-free response, initialised to ALL_GREEN with an empty error string.
 */
using UnityEngine;

public class StSeqResponse_AGREE_POLICY : CIResponse
{
	public StSeqResponse_AGREE_POLICY() : base()
	{
		res_code = (int)RESULT_ERROR.ALL_GREEN;
		error = string.Empty;
	}
}
