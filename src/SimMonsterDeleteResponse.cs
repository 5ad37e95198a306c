/*
 * Wraps a monster deletion reply: Parse hands the dictionary to
 * ServerUtility.Parse_SIM_MonsterDelete, which fills data through an out parameter.
 */
using System.Collections.Generic;


public class SimMonsterDeleteResponse : CIResponse
{
	public SIM_MonsterDelete data;
	
	public SimMonsterDeleteResponse() : base()
	{
		res_code = 0;
		error = string.Empty;
	}
	public void Parse (Dictionary<string, object> dict ) {
        ServerUtility.Parse_SIM_MonsterDelete( dict, out data );
	}
}
