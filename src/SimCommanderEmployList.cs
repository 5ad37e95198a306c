/*
 * Requests the commander hiring menu with an empty form and declares the data shapes for it.
 * SIM_CommanderEmploy holds one offered commander with its level, price and two int flags.
 * SIM_CommanderEmployList holds the resource totals, the array of offers and two counts.
 */
using UnityEngine;

public class SimCommanderEmployList
{
	// 隊員募集メニュー情報要求 //
	public static ServerWebRequest callDelegate( bool isTerminator, ServerWebRequest.ResponseDelegate dlgt )
	{
		string apiURL = ServerComWork.stBaseURL + "CommanderAddMenu.do";
		
		// 送信データの作製 //
		var headerForm = new WWWForm();

		// 送信後の処理を考慮して、引数で対応処理を渡しておく //
		var ret = new ServerWebRequest(
			apiURL,
			headerForm,
			ServerComWork.hsHeader,
			dlgt,
			ServerConst.RESPONSE_TYPE.SimCommanderEmployList,
			isTerminator,
			null, false );

		return ret;
	}
}


/// <summary>
/// 隊員募集隊員データ
/// </summary>
public class SIM_CommanderEmploy
{
	public SIM_Commander commander;
	public int n_id;
	public int level;
	public int price;
	public int is_already_same_commander;	//すでに同じ識別IDの指揮官有りか
	public int is_less_commander_point;		//指揮官ポイントが超過しているか
}

/// <summary>
/// 隊員募集隊員リストデータ
/// </summary>
public class SIM_CommanderEmployList
{
	public SIM_ResourceData resource;
	public SIM_CommanderEmploy[] commanders;
	public int exist_num;		// 所持数 //
	public int listup_num;		// 現在表示人数 //
}
