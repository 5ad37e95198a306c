/*
 * Builds a SIM_ActplayItemCombineMonsterMenu from a server reply dictionary. Each entry of the
 * optional "monsters" list goes through ServerUtility.Parse_SIM_Monster into an array of the same
 * size, and then four ids are read.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

/********************************
*キャラモン合成
*タイプ変更
********************************/

public class SimActplayItemCombineMonsterMenuResponse : CIResponse
{
	public SIM_ActplayItemCombineMonsterMenu data;
	public SimActplayItemCombineMonsterMenuResponse()
	{
		this.res_code = 0;
		this.error = string.Empty;
	}
	public void Parse(Dictionary<string, object> dict)
	{
		data = new SIM_ActplayItemCombineMonsterMenu();
		// If "monsters" is absent, data.monsters stays null.
		if(dict.ContainsKey("monsters"))
		{
			List<object> monsters;
			monsters = (List<object>) dict["monsters"];
			int count = (int) monsters.Count;
			data.monsters = new SIM_Monster[count];
			for(int ii = 0; ii < count; ii++)
			{
				Dictionary<string, object> _d_monsters;
				_d_monsters = (Dictionary<string, object>) monsters[ii];
				ServerUtility.Parse_SIM_Monster(_d_monsters, out data.monsters[ii]);
			}
		}
		// These four keys are read without a check, so a missing one throws KeyNotFoundException.
		data.item_id = System.Convert.ToInt32(dict["item_id"]);
		data.item_uniq_id = System.Convert.ToInt64(dict["item_uniq_id"]);
		data.monster_a_uniq_id = System.Convert.ToInt64(dict["monster_a_uniq_id"]);
		data.monster_b_uniq_id = System.Convert.ToInt64(dict["monster_b_uniq_id"]);
	}

}
