/////////////////////////////////////////////////////////////////////////////////////////////////////////////
// スキルセット実行
using System.Collections.Generic;
using UnityEngine;

public class SimActplaySkillSetExec 
{
	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, 
				int[] skillTypes, int[] skillIds)
	{
		string url = ServerComWork.stBaseURL + "ActplaySkillSetExec.do";
		
		WWWForm wwwForm = new WWWForm();
		
		// Slots are numbered from 1, e.g. types {2,3} and ids {10,11} give skill_1_type=2,
		// skill_1_id=10, skill_2_type=3 and skill_2_id=11; skillIds must be at least as long as
		// skillTypes or the indexing throws.
		int	_sc = (int)skillTypes.Length;
		for( int ii = 0, _jj = 1; ii < _sc; ii++, _jj++ ){
			wwwForm.AddField ("skill_"+(_jj)+"_type", skillTypes[ii]);
			wwwForm.AddField ("skill_"+(_jj)+"_id"  , skillIds[ii]);
		}

		ServerWebRequest ret = new ServerWebRequest(url, wwwForm, ServerComWork.hsHeader,
													dlgt, ServerConst.RESPONSE_TYPE.SimActplaySkillSetExec, isTerminator);
		
		return ret;
	}
}


public class SimActplaySkillSetExecResponse : CIResponse
{
	public SimActplaySkillSetExecResponse()
	{
		this.res_code = 0;
		this.error = string.Empty;
	}
	/// <summary>
	/// Reads no keys and returns true for any input.
	/// </summary>
	public bool Parse(Dictionary<string, object> dict)
	{
		return true;
	}

}
