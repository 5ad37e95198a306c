/*
 * Static helpers that build display strings for player level, player experience and item level. A
 * colour code is prefixed when a value changed, and a localized MAX text is shown at the cap.
 */
using UnityEngine;

//----------------------------------------------------------
// ActUIDefault
//----------------------------------------------------------
#region ActUIDefault

/// <summary>
/// ActUIDefault
/// </summary>
[AddComponentMenu("Scripts/ActUI/Default")]
public class ActUIDefault : MonoBehaviour
{
    #region Event
    //-----------------------------------------------------------
    /// <summary>
    /// PlayerLevelの文字列作成
    /// </summary>
    public static string MakeString_PlayerLevel(int _num_level, bool _is_level_up)
    {
        string string_work = string.Empty;

        // レベル
        if (_is_level_up != false)
        {
            string_work += CommonMenuTextColor.GetColor(
                CommonMenuTextColor.FONT_COLOR.DUMMY_FF3F3F
            ).ToString();	// 紅
        }

        // 99 is treated as the cap: level 12 gives "12" and level 99 gives a space plus the MAX
        // text, and either is placed at [VAL] in the template.
        if (_num_level < 99)
        {
            string_work += _num_level.ToString();
        }
        else
        {
            string_work += " " + MLTable.GetString(2768);	// 「MAX」の文字
        }

        return MLTable.GetString(2218).Replace("[VAL]", string_work);
    }

    /// <summary>
    /// PlayerExpの文字列作成
    /// </summary>
    public static string MakeString_PlayerExp(int _num_exp, int _num_exp_max, int _num_level, bool _is_exp_up)
    {
        string string_work = string.Empty;

        // 経験値
        if (_is_exp_up != false)
        {
            string_work += CommonMenuTextColor.GetColor(
                CommonMenuTextColor.FONT_COLOR.DUMMY_FF3F3F
            ).ToString();	// 紅
        }

        if (_num_level < 99)
        {
            // Below 99, 40 of 100 gives "40", a white colour code, then "/100", so only the
            // current value takes the highlight colour. The result is not wrapped in a template.
            string_work += (
                _num_exp.ToString()
                + CommonMenuTextColor.GetColor(CommonMenuTextColor.FONT_COLOR.WHITE).ToString()
                + "/" + _num_exp_max.ToString()
            );
        }
        else
        {
            string_work += MLTable.GetString(2768);	// 「MAX」の文字
        }

        return string_work;
    }

    //-----------------------------------------------------------
    /// <summary>
    /// MakeString_ItemLevelの文字列作成
    /// </summary>
    public static string MakeString_ItemLevel(int _num_level, int _num_max_level)
    {
        string string_work = MLTable.GetString(2258) + " ";

        // Level 3 of 5 gives the label followed by "3/5". Any level at or above the maximum shows
        // the MAX text in the highlight colour.
        if (_num_level < _num_max_level)
        {
            string_work += _num_level.ToString() + "/" + _num_max_level.ToString();
        }
        else
        {
            string_work += (
                CommonMenuTextColor.GetColor(
                    CommonMenuTextColor.FONT_COLOR.DUMMY_FF3F3F
                ).ToString()
                + MLTable.GetString(2768)		// 「MAX」の文字
            );
        }

        return string_work;
    }
    #endregion Event
}

#endregion ActUIDefault
