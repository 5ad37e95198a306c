/*
 * Response with no payload, initialised to ALL_GREEN and an empty error.
 */
using UnityEngine;

public class StSeqResponse_OPENING_ACT_PLAY : CIResponse
{
	public StSeqResponse_OPENING_ACT_PLAY() : base()
	{
		res_code = (int)RESULT_ERROR.ALL_GREEN;
		error = string.Empty;
	}
}
