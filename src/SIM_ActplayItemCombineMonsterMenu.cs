using UnityEngine;

public class SimActplayItemCombineMonsterMenu : MonoBehaviour
{
	/// <summary>
	/// Posts to the MonsterMenu endpoint with the CombineMenu response type; a negative item_id sends an
	/// empty form.
	/// </summary>
	public static ServerWebRequest callDelegate( bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int item_id)
	{
		string url = ServerComWork.stBaseURL + "ActplayItemCombineMonsterMenu.do";
		
		WWWForm form = new WWWForm();
		if( item_id >= 0 ) {
			form.AddField("item_id",item_id);
		}
		
		ServerWebRequest sw_req = new ServerWebRequest( url, form, ServerComWork.hsHeader,
			dlgt, ServerConst.RESPONSE_TYPE.SimActplayItemCombineMenu,
			isTerminator: isTerminator );
		return sw_req;
	}
}

/// <summary>
/// The Japanese field comments read: chosen weapon id, its serial id, monster of the weapon being
/// combined into, monster of the weapon combining, and main monsters of weapons in the monster
/// list.
/// </summary>
public class SIM_ActplayItemCombineMonsterMenu {
	public int item_id;						// 選択した武器のID
	public long item_uniq_id;				// 選択した武器の通しID
	public long monster_a_uniq_id;			// 合成される側の武器のモンスター
	public long monster_b_uniq_id;			// 合成する側の武器のモンスター
	public SIM_Monster[] monsters;			// モンスターリストに入った武器のメインモンスター
};
