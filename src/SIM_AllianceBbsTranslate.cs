/*
 * Holds a translated message body; Parse creates a new SIM_AllianceBbsTranslate and copies the
 * "body" entry into it, throwing if that key is missing.
 */
using UnityEngine;
using System.Collections.Generic;

public class SIM_AllianceBbsTranslate
{
	public string	body;
}

public class SimAllianceBbsTranslateResponse : CIResponse
{
	public SIM_AllianceBbsTranslate data;

	public SimAllianceBbsTranslateResponse()
	{
		res_code	= 0;
		error		= string.Empty;
	}

	//----
	//---- dict>-->data
	//----
	/** WebAPIから来たレスポンスを解析 */
	public void
		Parse(
		Dictionary<string, object> dict
	)
	{
		data							= new SIM_AllianceBbsTranslate();
		data.body						= System.Convert.ToString(dict["body"]);
	}
}
