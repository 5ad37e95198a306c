/*
 * Internal code kinds for parsing battle reports, with NULL first at 0.
 */
namespace ReportParseBattleBase
{
    internal enum CODE_TYPE
    {
        NULL,
        STRING,
        TURN,
        M_SMN,
        C_SKL,
        C_BUFF,
        M_SKL,
        M_DMG,
        M_RDMG,
        M_HEL,
        M_BUFF,
        M_WSKL_BK,
        M_MISS,
        M_KILL,
        M_WAIT,
        M_FAIL,
        M_STN,
        BTL_END,
        STRING_SMN,
        /// <summary>
        /// NUM_CODE is 19, the number of codes declared above it.
        /// </summary>
        NUM_CODE
    };
}
