/*
 * Shows an item's level and experience before and after strengthening, with the changed values
 * marked in red using colour codes. A level-up is detected when the level changes, and it turns on
 * the level-up info. Both helper methods put a label text in front of the value. They show a fixed
 * text in place of the number once the level has reached its maximum.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Status/EquipStrength/ResultDialog")]
public class EquipStrengthResultDialog : CommonDialog
{
	public SpriteText textLevelBefore;
	public SpriteText textLevelAfter;
	public SpriteText textExpBefore;
	public SpriteText textExpAfter;
	public SpriteText textLevelUpInfo;

	public void OpenDialog(SIM_ItemList _data_before_item,SIM_ItemList _data_after_item)
	{
		// Any change in level counts as a level-up, in either direction.
		bool levelup = (_data_before_item.level != _data_after_item.level);

		// Level
		bool max_before = (_data_before_item.level >= _data_before_item.max_level);
		bool max_after = (_data_after_item.level >= _data_after_item.max_level);

		textLevelBefore.Text = CreateStringItemLevel(_data_before_item.level,max_before,false);
		textLevelAfter.Text = CreateStringItemLevel(_data_after_item.level,max_after,levelup);

		//EXP
		textExpBefore.Text = CreateStringItemExp(_data_before_item.exp,_data_before_item.next_exp,max_before,false,false);
		// For the after value, expup is always true, so the after experience number is red
		// whenever the item is not maxed.
		textExpAfter.Text = CreateStringItemExp(_data_after_item.exp,_data_after_item.next_exp,max_after,levelup,true);

		textLevelUpInfo.gameObject.SetActive(levelup);

		OpenDialog();
	}

	private string CreateStringItemLevel(int _num_level,bool _is_level_max,bool _is_levelup)
	{
		string return_string = MLTable.GetString(2258) + " ";

		if(_is_levelup)
		{
			// The colour code is placed before the value so that everything after it is drawn in
			// red.
			return_string += CommonMenuTextColor.GetColor(CommonMenuTextColor.FONT_COLOR.RED).ToString();
		}

		if (_is_level_max)
		{
			return_string += MLTable.GetString(2768);
		}
		else
		{
			return_string += _num_level.ToString();
		}

		return return_string;
	}

	private string CreateStringItemExp(int _num_exp,int _num_exp_max,bool _is_level_max,bool _is_levelup,bool _is_expup)
	{
		string return_string = MLTable.GetString(2468) + " ";

		// At maximum level, the experience fraction is replaced by the same fixed text used for
		// the level. It is red only on a level-up.
		if (_is_level_max)
		{
			if(_is_levelup)
			{
				return_string += CommonMenuTextColor.GetColor(CommonMenuTextColor.FONT_COLOR.RED).ToString();
			}
			return_string += MLTable.GetString(2768);
		}
		else
		{
			if(_is_expup)
			{
				return_string += CommonMenuTextColor.GetColor(CommonMenuTextColor.FONT_COLOR.RED).ToString();
			}

			// The white code makes the slash white, and a level-up then turns the maximum red
			// again. For example, going from level 3 at 40/100 to level 4 at 20/150 shows a red
			// 20, a white slash and a red 150.
			return_string += _num_exp.ToString() + CommonMenuTextColor.GetColor(CommonMenuTextColor.FONT_COLOR.WHITE).ToString() + "/";

			if(_is_levelup)
			{
				return_string += CommonMenuTextColor.GetColor(CommonMenuTextColor.FONT_COLOR.RED).ToString();
			}
			return_string += _num_exp_max.ToString();
		}
		return return_string;
	}

	#region CommonDialog
	public override void OpenDialogInitialize()
	{	// back delete
		// The back key closes the dialog while it is open.
		QuitManager.RegisterBackDelegate(CloseDialog);
	}

	public override void CloseDialogFinalize()
	{	// back delete
		QuitManager.UnregisterBackDelegate(CloseDialog);
	}
	#endregion
}
