/*
 * Builds ActplayItemSell.do requests, with one overload taking several ids and one taking a single
 * id, and parses the reply into SIM_ActplayItemSell.
 */
using System.Collections.Generic;
using UnityEngine;

/********************************
*アクアイテムを売却する
********************************/
public class SimActplayItemSell : MonoBehaviour
{
	// アクアイテム売却 複数
	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt,
	                                            int[] item_id)
	{
		string url = ServerComWork.stBaseURL + "ActplayItemSell.do";
		
		WWWForm wwwForm = new WWWForm();

		//選択されたマテリアルを集める
		for(int i = 0; i < item_id.Length; i++) {
			// Ids of zero or below are skipped, and each kept id adds another field with the same
			// name "uniq_id", e.g. {5, 0, 9} gives uniq_id=5 and uniq_id=9; a null array throws on
			// Length.
			if( item_id[i] > 0 ) {
				wwwForm.AddField("uniq_id",item_id[i]);
			}
		}
		ServerWebRequest ret = new ServerWebRequest(url, wwwForm,ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimActplayItemSell,isTerminator);
		
		return ret;
	}
	// アクアイテム売却 単品
	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt,
	                                            int item_id)
	{
		string url = ServerComWork.stBaseURL + "ActplayItemSell.do";
		WWWForm wwwForm = new WWWForm();
		ServerWebRequest ret = new ServerWebRequest(url, wwwForm,ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimActplayItemSell,isTerminator);
		
		return ret;

	}
}

public class SIM_ActplayItemSell
{
	public int bay;	// アクターベイ数
}

public class SimActplayItemSellResponse : CIResponse
{
	public SIM_ActplayItemSell data;
	public SimActplayItemSellResponse()
	{
		this.res_code = 0;
		this.error = string.Empty;
	}
	public void Parse(Dictionary<string, object> dict)
	{
		data = new SIM_ActplayItemSell();
	}


}
