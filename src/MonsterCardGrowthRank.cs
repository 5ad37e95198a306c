/*
 * Grades a growth value into a letter rank for each parameter. GetIndex divides the raw value by
 * 1000 and walks that parameter's row of four descending thresholds, returning the first column
 * the value reaches. GetText maps that index to S, A, B, C or D, and a value below every threshold
 * lands on D.
 */
using UnityEngine;

public class MonsterCardGrowthRank
{
    public enum Param
    {
        Attack          ,   // UÜ—Í
        Defense         ,   // –hŒä—Í
        Intelligence    ,   // ’mÌ
        Agility         ,   // ‘‘§“x
        Siege               // UŒ‚–hŒä—Í
    }

    public static int PARAM_NUM = 5;

    /// <summary>
    /// Rows are indexed by (int)Param, so the enum order must match the row order, and the columns
    /// are the S to C cut-offs. Example: Attack with up 5000 gives 5.0, which misses 8.0 and 6.0
    /// and meets 4.5, so the index is 2 and the rank is B.
    /// </summary>
    static readonly float[,] c_ParamThresholdArray = new float[,] {
        { 8.0f  , 6.0f  , 4.5f  , 3.0f  },  // UÜ—Í
        { 4.5f  , 3.5f  , 2.5f  , 1.5f  },  // –hŒä—Í
        { 0.7f  , 0.45f , 0.25f , 0.1f  },  // ’mÌ
        { 0.55f , 0.5f  , 0.45f , 0.4f  },  // ‘‘§“x
        { 0.85f , 0.55f , 0.3f  , 0.1f  }   // UŒ‚–hŒä—Í
    };

    static readonly string[] c_ParamRankTextArray = new string[] {
        "S",
        "A",
        "B",
        "C",
        "D"
    };

    //--------------------------------------------------------------------------------------------------
    //  ‹@”\‡Œ^—p
    //--------------------------------------------------------------------------------------------------

    // ƒp[ƒNƒ‰ƒ[ƒ^‚Ì–¼‘O‚ð•Ô‚·
    public static string GetName( Param param )
    {
        switch( param )
        {
            case Param.Attack       : return MLTable.GetString(3163);   // UÜ—Í
            case Param.Defense      : return MLTable.GetString(3164);   // –hŒä—Í
            case Param.Intelligence : return MLTable.GetString(3165);   // ’mÌ
            case Param.Agility      : return MLTable.GetString(3166);   // ‘‘§“x
            case Param.Siege        : return MLTable.GetString(3167);   // UŒ‚–hŒä—Í
        }

        // Reached only for a value outside the five enum members.
        return string.Empty;
    }

    // €‹Œ^‚ðŽg‚Á‚½i-hŒt”‚°Z‚Àj
    public static int GetIndex( Param param, int up )
    {
        float value = (float)up / 1000.0f;

        // ƒeƒZƒ‹‚Ì”‚ðŽæ“¾
        int size = c_ParamThresholdArray.GetLength(1);
        for( int i=0; i<size; ++i )
        {
            if( value >= c_ParamThresholdArray[(int)param, i] )
            {
                return i;
            }
        }

        return c_ParamRankTextArray.Length-1;
    }

    // ƒeƒLƒXƒg‚eŒŸõ
    public static string GetText( Param param, int up )
    {
        int index = GetIndex( param, up );

        return c_ParamRankTextArray[index];
    }
}
