/*
 * Response carrying a kcid string array, which the constructor sets to null.
 */
using UnityEngine;

public class StSeqResponse_KCID_RECOMMEND : CIResponse
{
	/// KCID
	public string[] kcid;
		
	public StSeqResponse_KCID_RECOMMEND() : base()
	{
		res_code = (int)RESULT_ERROR.ALL_GREEN;
		error = string.Empty;
		kcid = null;
	}
}
