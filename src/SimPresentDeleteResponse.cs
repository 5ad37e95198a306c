/*
 * Reads a present deletion reply: Parse copies the telop list into a string array of the same
 * length on a new SIM_DeleteResponse and always returns true.
 */
using System.Collections.Generic;

public class SIM_DeleteResponse
{
	public string[] telop; //フォロー
}

public class SimPresentDeleteResponse : CIResponse
{
	public SIM_DeleteResponse m_data;
	
	public SimPresentDeleteResponse() : base()
	{
		res_code = 0;
		error = string.Empty;
	}
	
	public bool Parse (Dictionary<string, object> dict ) {
		m_data = new SIM_DeleteResponse();
		
		// A missing telop key throws, and a value that is not a List<object> makes telopList null
		// so the Count read throws.
		List<object> telopList = dict["telop"] as List<object>;
		m_data.telop = new string[telopList.Count];
		
		for(int i = 0; i < telopList.Count; i++)
		{
			// Entries that are not strings become null rather than being converted.
			m_data.telop[i] = telopList[i] as string;
		}
		
		return true;
	}
}
