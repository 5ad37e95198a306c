/*
 * Reads the multi-present confirmation reply into SIM_PresentMultiGetConfirm: three text fields
 * and four integers, each taken by exact key through System.Convert.
 */
using System.Collections.Generic;

public class SIM_PresentMultiGetConfirm
{
	public string	confirm_desc;		//報酬数説明文
	public string	prize_desc;			//報酬説明文
	public string   not_prize_str;		//受取対象外メール
	public int		monster_over_num;	//必要モンスター数オーバー数
	public int		is_monster_capacity_max;	//モンスター保持数Max
	public int		item_over_num;		//必要アイテム数オーバー数
	public int		is_item_capacity_max;		//アイテム保持数Max
}


public class SimPresentMultiGetConfirmResponse : CIResponse
{
	public SIM_PresentMultiGetConfirm data;
	
	public SimPresentMultiGetConfirmResponse() : base()
	{
		res_code = 0;
		error = string.Empty;
	}
	
	public void Parse (Dictionary<string, object> dict ) {
        
		// A missing key throws after data has been replaced, leaving the later fields at their
		// defaults; null values become an empty string or 0.
		data = new SIM_PresentMultiGetConfirm();
		
		data.confirm_desc = System.Convert.ToString( dict["confirm_desc"] );
		data.prize_desc = System.Convert.ToString( dict["prize_desc"] );
		data.not_prize_str = System.Convert.ToString( dict["not_prize_str"] );
		
		data.monster_over_num = System.Convert.ToInt32( dict["monster_over_num"] );
		data.is_monster_capacity_max = System.Convert.ToInt32( dict["is_monster_capacity_max"] );
		data.item_over_num = System.Convert.ToInt32( dict["item_over_num"] );
		data.is_item_capacity_max = System.Convert.ToInt32( dict["is_item_capacity_max"] );	
	}
}
