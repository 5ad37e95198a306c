/*
 * Acknowledges a present claim: Parse reads nothing from the dictionary and returns true.
 */
using System.Collections.Generic;


public class SimPresentGetResponse : CIResponse
{
	public SimPresentGetResponse() : base()
	{
		res_code = 0;
		error = string.Empty;
	}
	
	public bool Parse (Dictionary<string, object> dict ) {
		return true;
	}
}
