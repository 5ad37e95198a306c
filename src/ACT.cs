/*
 * Declares the enumerations shared by the game's action code: player AI and job kinds, player
 * levels and models, body and weapon attach nodes, movement results, state steps, ability
 * parameters and two placement lists. There are no methods or state here, and each type is a list
 * of named integer constants. Most lists are numbered implicitly and end with a MAX member whose
 * value equals the count of real members before it, so MAX can size an array or bound a loop.
 * Where NONE = -1 is present, it marks "no selection" without taking a valid index. Because
 * numbering follows position, inserting or reordering a member shifts every later value, and any
 * stored or cast number then names a different member.
 */
using UnityEngine;
using System;

[Serializable]
public enum ACT_PL_AI {
    WARRI_01 = 0,
    WARRI_02 = 1,
    WARRI_03 = 2,
    HEALR_01 = 3,
    HEALR_02 = 4,
    HEALR_03 = 5,
    MAGIC_01 = 6,
    MAGIC_02 = 7,
    MAGIC_03 = 8,
    NINJA_01 = 9,
    NINJA_02 = 10,
    NINJA_03 = 11,
    SMRAI_01 = 12,
    SMRAI_02 = 13,
    SMRAI_03 = 14,
    TEST_PLAYER = 15,
    MAX = 16
}

[Serializable]
public enum ACT_NEXT_IN_STATE {
    PREV_KAISOU,
    PREV_KAISOU_EVENT_END,
    FADE_OUT,
    FADE_IN,
    OK
}

[Serializable]
public enum ACT_NODE : sbyte {
    NONE = -1,
    VECTOR = 0,
    HARA = 1,
    KOSI = 2,
    MUNE = 3,
    BUKI_L = 4,
    BUKI_R = 5,
    BUKI_TOP = 6,
    BUKI_L_TOP = 7,
    BUKI_R_TOP = 8,
    MODEL_BUKI_TOP = 9,
    CENTER = 10,
    KAO = 11,
    KAO2 = 12,
    TE_L = 13,
    TE_R = 14,
    TE_FL = 15,
    TE_FR = 16,
    FTE_L = 17,
    FTE_R = 18,
    ASI_L = 19,
    ASI_R = 20,
    TOE_L = 21,
    TOE_R = 22,
    CAU_C = 23,
    CAU_E = 24,
    CAU_F = 25,
    CAU_G = 26,
    CAU_TOP = 27,
    HAS_L = 28,
    HAS_R = 29,
    NEED = 30,
    ARROW_ROT = 31,
    BUKI_TOP_1 = 32,
    BUKI_TOP_2 = 33,
    BUKI_TOP_3 = 34,
    BUKI_TOP_4 = 35,
    GLOBAL = 36,
    ENCH_EFF_L = 37,
    ENCH_EFF_R = 38,
    RING = 39,
    FOLLOW_EFF = 40,
    HAS_A_R = 41,
    HAS_A_L = 42,
    HAS_B_R = 43,
    HAS_B_L = 44,
    BUKI_MID = 45,
    KUBI = 46,
    KAO_KOSI = 47,
    TE_L_H = 48,
    TE_R_H = 49,
    ASI_L_H = 50,
    ASI_R_H = 51,
    MAX = 52,
    /// <summary>
    /// Other names of nodes above, for the places a model names differently: DEF is NONE, the node
    /// that is not there.
    /// </summary>
    DEF = NONE,
    /// <summary>
    /// Each alias repeats an existing value: JIMEN is 0, POS_POS is 10, HEAD and ATAMA are both 11,
    /// and UP is 12. MAX stays 52 only because every alias has an explicit initializer; an alias
    /// without one would take the next value after the member before it. Since the values are
    /// shared, turning a value back into a name, as ToString does, can give either the alias or the
    /// first name, so compare members by value, not by string.
    /// </summary>
    JIMEN = VECTOR,
    POS_POS = CENTER,
    HEAD = KAO,
    ATAMA = KAO,
    UP = KAO2,
}

[Serializable]
public enum ACT_NODE_TYPE : sbyte {
    GLOBAL,
    POS,
    MATRIX,
    POS_SET,
    MATRIX_SET
}

[Serializable]
public enum ACT_PL_JOB {
    NONE = -1,
    NINJA_01,
    WARRI_01,
    HEALR_01,
    HEAVW_01,
    MAGIC_01,
    MAX
}

[Serializable]
public enum ACT_PLAYER_STATE : sbyte {
    NONE,
    NOW,
    CLEAR,
    MAX
}

[Serializable]
public enum ACT_PLAYER_LEVEL {
    NONE = -1,
    NINJA_01_LV01,
    HEALR_01_LV01,
    MAGIC_01_LV99,
    HEAVW_01_LV50,
    MAGIC_01_LV01,
    WARRI_01_LV99,
    WARRI_01_LV01,
    KING,
    NINJA_01_LV50,
    HEALR_01_LV50,
    HEAVW_01_LV99,
    MAGIC_01_LV50,
    HEAVW_01_LV01,
    WARRI_01_LV50,
    NINJA_01_LV99,
    HEALR_01_LV99,
    MAX
}

[Serializable]
public enum ACT_MOVE : sbyte {
    NONE,
    SETTI,
    KABE_LEFT,
    KABE_RIGHT,
    KABE_TOP,
    KABE_BOTTOM,
    ESCAPE,
    ERR_FRONT,
    ERR_BACK,
    ERR_LEFT,
    ERR_RIGHT,
    WALLHIT_FORWARD,
    WALLHIT_BACK,
    WALLHIT_LEFT,
    WALLHIT_RIGHT,
    WALLHIT_LEFTUP,
    HIT,
}

[Serializable]
public enum ACT_PLAYER_MODEL {
    NONE = -1,
    MAGE_WEAPON,
    CRELIC_WEAPON,
    SWORDMAN_SHIELD,
    WARRIOR_ARMOR,
    WARRIOR_WEAPON,
    MAGE_ARMOR,
    CRELIC_ARMOR,
    SWORDMAN_ARMOR,
    NINJA_WEAPON,
    SWORDMAN_WEAPON,
    NINJA_ARMOR,
    MAX
}

[Serializable]
public enum ACT_PLACEMENT : short {
    NONE = -1,
    TWR_1_LV1_STAGE_1, TWR_1_LV1_STAGE_2, TWR_1_LV1_STAGE_3,
    TWR_2_LV1_STAGE_1, TWR_2_LV1_STAGE_2, TWR_2_LV1_STAGE_3,
    TWR_3_LV1_STAGE_1, TWR_3_LV1_STAGE_2, TWR_3_LV1_STAGE_3,
    TWR_4_LV1_STAGE_1, TWR_4_LV1_STAGE_2, TWR_4_LV1_STAGE_3,
    TWR_5_LV1_STAGE_1, TWR_5_LV1_STAGE_2, TWR_5_LV1_STAGE_3,
    TWR_6_LV1_STAGE_1, TWR_6_LV1_STAGE_2, TWR_6_LV1_STAGE_3,
    TWR_7_LV1_STAGE_1, TWR_7_LV1_STAGE_2, TWR_7_LV1_STAGE_3,

    TWR_1_LV2_STAGE_1, TWR_1_LV2_STAGE_2, TWR_1_LV2_STAGE_3, TWR_1_LV2_STAGE_4, TWR_1_LV2_STAGE_5,
    TWR_2_LV2_STAGE_1, TWR_2_LV2_STAGE_2, TWR_2_LV2_STAGE_3, TWR_2_LV2_STAGE_4, TWR_2_LV2_STAGE_5,
    TWR_3_LV2_STAGE_1, TWR_3_LV2_STAGE_2, TWR_3_LV2_STAGE_3, TWR_3_LV2_STAGE_4, TWR_3_LV2_STAGE_5,
    TWR_4_LV2_STAGE_1, TWR_4_LV2_STAGE_2, TWR_4_LV2_STAGE_3, TWR_4_LV2_STAGE_4, TWR_4_LV2_STAGE_5,
    /// <summary>
    /// The TGS floors sit between LV2 towers 4 and 5, so no single formula turns tower and stage
    /// into a value. For example, TWR_4_LV2_STAGE_5 is 40, but TWR_5_LV2_STAGE_1 is 45, not 41.
    /// </summary>
    TGS_1F, TGS_2F, TGS_3F, TGS_4F,

    TWR_5_LV2_STAGE_1, TWR_5_LV2_STAGE_2, TWR_5_LV2_STAGE_3, TWR_5_LV2_STAGE_4, TWR_5_LV2_STAGE_5,
    TWR_6_LV2_STAGE_1, TWR_6_LV2_STAGE_2, TWR_6_LV2_STAGE_3, TWR_6_LV2_STAGE_4, TWR_6_LV2_STAGE_5,
    TWR_7_LV2_STAGE_1, TWR_7_LV2_STAGE_2, TWR_7_LV2_STAGE_3, TWR_7_LV2_STAGE_4, TWR_7_LV2_STAGE_5,

    TWR_1_LV3_STAGE_1, TWR_1_LV3_STAGE_2, TWR_1_LV3_STAGE_3, TWR_1_LV3_STAGE_4, TWR_1_LV3_STAGE_5, TWR_1_LV3_STAGE_6,
    TWR_2_LV3_STAGE_1, TWR_2_LV3_STAGE_2, TWR_2_LV3_STAGE_3, TWR_2_LV3_STAGE_4, TWR_2_LV3_STAGE_5, TWR_2_LV3_STAGE_6,
    TWR_3_LV3_STAGE_1, TWR_3_LV3_STAGE_2, TWR_3_LV3_STAGE_3, TWR_3_LV3_STAGE_4, TWR_3_LV3_STAGE_5, TWR_3_LV3_STAGE_6,
    TWR_4_LV3_STAGE_1, TWR_4_LV3_STAGE_2, TWR_4_LV3_STAGE_3, TWR_4_LV3_STAGE_4, TWR_4_LV3_STAGE_5, TWR_4_LV3_STAGE_6,
    TWR_5_LV3_STAGE_1, TWR_5_LV3_STAGE_2, TWR_5_LV3_STAGE_3, TWR_5_LV3_STAGE_4, TWR_5_LV3_STAGE_5, TWR_5_LV3_STAGE_6,
    TWR_6_LV3_STAGE_1, TWR_6_LV3_STAGE_2, TWR_6_LV3_STAGE_3, TWR_6_LV3_STAGE_4, TWR_6_LV3_STAGE_5, TWR_6_LV3_STAGE_6,
    TWR_7_LV3_STAGE_1, TWR_7_LV3_STAGE_2, TWR_7_LV3_STAGE_3, TWR_7_LV3_STAGE_4, TWR_7_LV3_STAGE_5, TWR_7_LV3_STAGE_6,
    TWR_8_LV3_STAGE_1, TWR_8_LV3_STAGE_2, TWR_8_LV3_STAGE_3, TWR_8_LV3_STAGE_4, TWR_8_LV3_STAGE_5, TWR_8_LV3_STAGE_6,

    /// <summary>
    /// The TWR_0 LV1 stages are 108 to 110, TWR_0_LV2_STAGE_1 is 111, and the R entries are 112 to
    /// 114.
    /// </summary>
    TWR_0_LV1_STAGE_1,
    TWR_0_LV1_STAGE_2,
    TWR_0_LV1_STAGE_3,

    TWR_0_LV2_STAGE_1,

    TWR_R1_STAGE_1,
    TWR_R2_STAGE_1,
    TWR_R3_STAGE_1,

    /// <summary>
    /// The GOT stages take 115 to 130 (five, five and six per level), and SDK follows at 131 to
    /// 144.
    /// </summary>
    TWR_GOT_LV1_STAGE_1, TWR_GOT_LV1_STAGE_2, TWR_GOT_LV1_STAGE_3, TWR_GOT_LV1_STAGE_4, TWR_GOT_LV1_STAGE_5,
    TWR_GOT_LV2_STAGE_1, TWR_GOT_LV2_STAGE_2, TWR_GOT_LV2_STAGE_3, TWR_GOT_LV2_STAGE_4, TWR_GOT_LV2_STAGE_5,
    TWR_GOT_LV3_STAGE_1, TWR_GOT_LV3_STAGE_2, TWR_GOT_LV3_STAGE_3, TWR_GOT_LV3_STAGE_4, TWR_GOT_LV3_STAGE_5, TWR_GOT_LV3_STAGE_6,

    TWR_SDK_LV1_STAGE_1, TWR_SDK_LV1_STAGE_2, TWR_SDK_LV1_STAGE_3,
    TWR_SDK_LV2_STAGE_1, TWR_SDK_LV2_STAGE_2, TWR_SDK_LV2_STAGE_3, TWR_SDK_LV2_STAGE_4, TWR_SDK_LV2_STAGE_5,
    TWR_SDK_LV3_STAGE_1, TWR_SDK_LV3_STAGE_2, TWR_SDK_LV3_STAGE_3, TWR_SDK_LV3_STAGE_4, TWR_SDK_LV3_STAGE_5, TWR_SDK_LV3_STAGE_6,

    /// <summary>
    /// The NGZ entries, 145 to 153, skip stage numbers; LV1, for example, has only stages 2 and 3.
    /// Code that walks stage numbers cannot assume stage 1 exists in every group.
    /// </summary>
    TWR_NGZ_LV1_STAGE_2, TWR_NGZ_LV1_STAGE_3,
    TWR_NGZ_LV2_STAGE_2, TWR_NGZ_LV2_STAGE_4, TWR_NGZ_LV2_STAGE_5,
    TWR_NGZ_LV3_STAGE_3, TWR_NGZ_LV3_STAGE_4, TWR_NGZ_LV3_STAGE_5, TWR_NGZ_LV3_STAGE_6,
    MAX
}


[Serializable]
public enum ACT_PLACEMENT_EN : short {
    NONE = -1,
    TWR_1_LV1_STAGE_1_1, TWR_1_LV1_STAGE_2_1, TWR_1_LV1_STAGE_3_1,
    TWR_2_LV1_STAGE_1_1, TWR_2_LV1_STAGE_2_1, TWR_2_LV1_STAGE_3_1, TWR_2_LV1_STAGE_3_2,
    TWR_3_LV1_STAGE_1_1, TWR_3_LV1_STAGE_2_1, TWR_3_LV1_STAGE_2_2, TWR_3_LV1_STAGE_3_1, TWR_3_LV1_STAGE_3_2,
    TWR_4_LV1_STAGE_1_1, TWR_4_LV1_STAGE_2_1, TWR_4_LV1_STAGE_2_2, TWR_4_LV1_STAGE_3_1, TWR_4_LV1_STAGE_3_2, TWR_4_LV1_STAGE_3_3,
    TWR_5_LV1_STAGE_1_1, TWR_5_LV1_STAGE_2_1, TWR_5_LV1_STAGE_3_1, TWR_5_LV1_STAGE_3_2, TWR_5_LV1_STAGE_3_3,
    TWR_6_LV1_STAGE_1_1, TWR_6_LV1_STAGE_2_1, TWR_6_LV1_STAGE_3_1,
    TWR_7_LV1_STAGE_1_1, TWR_7_LV1_STAGE_2_1, TWR_7_LV1_STAGE_3_1,

    TWR_1_LV2_STAGE_1_1, TWR_1_LV2_STAGE_2_1, TWR_1_LV2_STAGE_3_1, TWR_1_LV2_STAGE_4_1, TWR_1_LV2_STAGE_5_1,
    TWR_2_LV2_STAGE_1_1, TWR_2_LV2_STAGE_2_1, TWR_2_LV2_STAGE_3_1, TWR_2_LV2_STAGE_4_1, TWR_2_LV2_STAGE_4_2, TWR_2_LV2_STAGE_5_1, TWR_2_LV2_STAGE_5_2,
    TWR_3_LV2_STAGE_1_1, TWR_3_LV2_STAGE_2_1, TWR_3_LV2_STAGE_3_1, TWR_3_LV2_STAGE_3_2, TWR_3_LV2_STAGE_4_1, TWR_3_LV2_STAGE_4_2, TWR_3_LV2_STAGE_5_1, TWR_3_LV2_STAGE_5_2,
    TWR_4_LV2_STAGE_1_1, TWR_4_LV2_STAGE_2_1, TWR_4_LV2_STAGE_2_2, TWR_4_LV2_STAGE_3_1, TWR_4_LV2_STAGE_4_1, TWR_4_LV2_STAGE_4_2, TWR_4_LV2_STAGE_4_3, TWR_4_LV2_STAGE_5_1, TWR_4_LV2_STAGE_5_2,

    TWR_5_LV2_STAGE_1_1, TWR_5_LV2_STAGE_2_1, TWR_5_LV2_STAGE_3_1, TWR_5_LV2_STAGE_4_1, TWR_5_LV2_STAGE_4_2, TWR_5_LV2_STAGE_4_3, TWR_5_LV2_STAGE_5_1, TWR_5_LV2_STAGE_5_2, TWR_5_LV2_STAGE_5_3,
    TWR_6_LV2_STAGE_1_1, TWR_6_LV2_STAGE_2_1, TWR_6_LV2_STAGE_3_1, TWR_6_LV2_STAGE_4_1, TWR_6_LV2_STAGE_5_1,
    TWR_7_LV2_STAGE_1_1, TWR_7_LV2_STAGE_2_1, TWR_7_LV2_STAGE_3_1, TWR_7_LV2_STAGE_4_1, TWR_7_LV2_STAGE_5_1, TWR_7_LV2_STAGE_5_2, TWR_7_LV2_STAGE_5_3,

    TWR_1_LV3_STAGE_1_1, TWR_1_LV3_STAGE_1_2,
    TWR_1_LV3_STAGE_2_1, TWR_1_LV3_STAGE_2_2,
    TWR_1_LV3_STAGE_3_1, TWR_1_LV3_STAGE_3_2,
    TWR_1_LV3_STAGE_4_1, TWR_1_LV3_STAGE_4_2,
    TWR_1_LV3_STAGE_5_1, TWR_1_LV3_STAGE_5_2,
    TWR_1_LV3_STAGE_6_1, TWR_1_LV3_STAGE_6_2,

    TWR_2_LV3_STAGE_1_1, TWR_2_LV3_STAGE_1_2,
    TWR_2_LV3_STAGE_2_1, TWR_2_LV3_STAGE_2_2,
    TWR_2_LV3_STAGE_3_1, TWR_2_LV3_STAGE_3_2,
    TWR_2_LV3_STAGE_4_1, TWR_2_LV3_STAGE_4_2,
    TWR_2_LV3_STAGE_5_1, TWR_2_LV3_STAGE_5_2,
    TWR_2_LV3_STAGE_6_1, TWR_2_LV3_STAGE_6_2,

    TWR_3_LV3_STAGE_1_1, TWR_3_LV3_STAGE_1_2,
    TWR_3_LV3_STAGE_2_1, TWR_3_LV3_STAGE_2_2,
    TWR_3_LV3_STAGE_3_1, TWR_3_LV3_STAGE_3_2,
    TWR_3_LV3_STAGE_4_1, TWR_3_LV3_STAGE_4_2,
    TWR_3_LV3_STAGE_5_1, TWR_3_LV3_STAGE_5_2,
    TWR_3_LV3_STAGE_6_1, TWR_3_LV3_STAGE_6_2, TWR_3_LV3_STAGE_6_3,

    TWR_4_LV3_STAGE_1_1, TWR_4_LV3_STAGE_1_2,
    TWR_4_LV3_STAGE_2_1, TWR_4_LV3_STAGE_2_2,
    TWR_4_LV3_STAGE_3_1, TWR_4_LV3_STAGE_3_2,
    TWR_4_LV3_STAGE_4_1, TWR_4_LV3_STAGE_4_2,
    TWR_4_LV3_STAGE_5_1, TWR_4_LV3_STAGE_5_2,
    TWR_4_LV3_STAGE_6_1, TWR_4_LV3_STAGE_6_2, TWR_4_LV3_STAGE_6_3,

    TWR_5_LV3_STAGE_1_1, TWR_5_LV3_STAGE_1_2,
    TWR_5_LV3_STAGE_2_1, TWR_5_LV3_STAGE_2_2,
    TWR_5_LV3_STAGE_3_1, TWR_5_LV3_STAGE_3_2,
    TWR_5_LV3_STAGE_4_1, TWR_5_LV3_STAGE_4_2,
    TWR_5_LV3_STAGE_5_1, TWR_5_LV3_STAGE_5_2,
    TWR_5_LV3_STAGE_6_1, TWR_5_LV3_STAGE_6_2, TWR_5_LV3_STAGE_6_3,

    TWR_6_LV3_STAGE_1_1, TWR_6_LV3_STAGE_1_2,
    TWR_6_LV3_STAGE_2_1, TWR_6_LV3_STAGE_2_2,
    TWR_6_LV3_STAGE_3_1, TWR_6_LV3_STAGE_3_2,
    TWR_6_LV3_STAGE_4_1, TWR_6_LV3_STAGE_4_2,
    TWR_6_LV3_STAGE_5_1, TWR_6_LV3_STAGE_5_2,
    TWR_6_LV3_STAGE_6_1,

    TWR_7_LV3_STAGE_1_1, TWR_7_LV3_STAGE_1_2,
    TWR_7_LV3_STAGE_2_1, TWR_7_LV3_STAGE_2_2,
    TWR_7_LV3_STAGE_3_1, TWR_7_LV3_STAGE_3_2,
    TWR_7_LV3_STAGE_4_1, TWR_7_LV3_STAGE_4_2,
    TWR_7_LV3_STAGE_5_1, TWR_7_LV3_STAGE_5_2,
    TWR_7_LV3_STAGE_6_1, TWR_7_LV3_STAGE_6_2, TWR_7_LV3_STAGE_6_3,

    TWR_8_LV3_STAGE_1_1, TWR_8_LV3_STAGE_1_2,
    TWR_8_LV3_STAGE_2_1, TWR_8_LV3_STAGE_2_2,
    TWR_8_LV3_STAGE_3_1, TWR_8_LV3_STAGE_3_2,
    TWR_8_LV3_STAGE_4_1, TWR_8_LV3_STAGE_4_2,
    TWR_8_LV3_STAGE_5_1, TWR_8_LV3_STAGE_5_2,
    TWR_8_LV3_STAGE_6_1, TWR_8_LV3_STAGE_6_2,

    TWR_0_LV1_STAGE_1_1,
    TWR_0_LV1_STAGE_2_1,
    TWR_0_LV1_STAGE_3_1,

    TWR_0_LV2_STAGE_1_1,

    /// <summary>
    /// The TGS entries here come after the TWR_0 entries and take 182 to 186, a different position
    /// from the one they hold in ACT_PLACEMENT.
    /// </summary>
    TGS_STAGE_1_1,
    TGS_STAGE_2_1,
    TGS_STAGE_3_1,
    TGS_STAGE_4_1,
    TGS_STAGE_4_2,

    TWR_GOT_LV1_STAGE_1_1,
    TWR_GOT_LV1_STAGE_2_1,
    TWR_GOT_LV1_STAGE_2_2,
    TWR_GOT_LV1_STAGE_3_1,
    TWR_GOT_LV1_STAGE_4_1,
    TWR_GOT_LV1_STAGE_4_2,
    TWR_GOT_LV1_STAGE_4_3,
    TWR_GOT_LV1_STAGE_5_1,
    TWR_GOT_LV1_STAGE_5_2,

    TWR_GOT_LV2_STAGE_1_1,
    TWR_GOT_LV2_STAGE_2_1,
    TWR_GOT_LV2_STAGE_2_2,
    TWR_GOT_LV2_STAGE_3_1,
    TWR_GOT_LV2_STAGE_4_1,
    TWR_GOT_LV2_STAGE_4_2,
    TWR_GOT_LV2_STAGE_4_3,
    TWR_GOT_LV2_STAGE_5_1,
    TWR_GOT_LV2_STAGE_5_2,

    TWR_GOT_LV3_STAGE_1_1,
    TWR_GOT_LV3_STAGE_1_2,
    TWR_GOT_LV3_STAGE_2_1,
    TWR_GOT_LV3_STAGE_2_2,
    TWR_GOT_LV3_STAGE_3_1,
    TWR_GOT_LV3_STAGE_3_2,
    TWR_GOT_LV3_STAGE_4_1,
    TWR_GOT_LV3_STAGE_4_2,
    TWR_GOT_LV3_STAGE_5_1,
    TWR_GOT_LV3_STAGE_5_2,
    TWR_GOT_LV3_STAGE_6_1,
    TWR_GOT_LV3_STAGE_6_2,
    TWR_GOT_LV3_STAGE_6_3,

    TWR_SDK_LV1_STAGE_1_1,
    TWR_SDK_LV1_STAGE_2_1,
    TWR_SDK_LV1_STAGE_3_1,
    TWR_SDK_LV1_STAGE_3_2,
    TWR_SDK_LV1_STAGE_3_3,

    TWR_SDK_LV2_STAGE_1_1,
    TWR_SDK_LV2_STAGE_2_1,
    TWR_SDK_LV2_STAGE_3_1,
    TWR_SDK_LV2_STAGE_4_1,
    TWR_SDK_LV2_STAGE_4_2,
    TWR_SDK_LV2_STAGE_4_3,
    TWR_SDK_LV2_STAGE_5_1,
    TWR_SDK_LV2_STAGE_5_2,
    TWR_SDK_LV2_STAGE_5_3,

    TWR_SDK_LV3_STAGE_1_1,
    TWR_SDK_LV3_STAGE_1_2,
    TWR_SDK_LV3_STAGE_2_1,
    TWR_SDK_LV3_STAGE_2_2,
    TWR_SDK_LV3_STAGE_3_1,
    TWR_SDK_LV3_STAGE_3_2,
    TWR_SDK_LV3_STAGE_4_1,
    TWR_SDK_LV3_STAGE_4_2,
    TWR_SDK_LV3_STAGE_5_1,
    TWR_SDK_LV3_STAGE_5_2,
    TWR_SDK_LV3_STAGE_6_1,
    TWR_SDK_LV3_STAGE_6_2,
    TWR_SDK_LV3_STAGE_6_3,

    /// <summary>
    /// The NGZ entries take 245 to 265, and their stage sets differ from those in ACT_PLACEMENT:
    /// LV1 here has stages 4 and 5, while ACT_PLACEMENT lists LV1 stages 2 and 3.
    /// </summary>
    TWR_NGZ_LV1_STAGE_4_1, TWR_NGZ_LV1_STAGE_4_2,
    TWR_NGZ_LV1_STAGE_5_1, TWR_NGZ_LV1_STAGE_5_2,

    TWR_NGZ_LV2_STAGE_2_1, TWR_NGZ_LV2_STAGE_2_2,
    TWR_NGZ_LV2_STAGE_4_1, TWR_NGZ_LV2_STAGE_4_2, TWR_NGZ_LV2_STAGE_4_3,
    TWR_NGZ_LV2_STAGE_5_1, TWR_NGZ_LV2_STAGE_5_2, TWR_NGZ_LV2_STAGE_5_3,

    TWR_NGZ_LV3_STAGE_3_1, TWR_NGZ_LV3_STAGE_3_2,
    TWR_NGZ_LV3_STAGE_4_1, TWR_NGZ_LV3_STAGE_4_2,
    TWR_NGZ_LV3_STAGE_5_1, TWR_NGZ_LV3_STAGE_5_2,
    TWR_NGZ_LV3_STAGE_6_1, TWR_NGZ_LV3_STAGE_6_2, TWR_NGZ_LV3_STAGE_6_3,
    MAX
}

[Serializable]
public enum ACT_PARAM_ABL : sbyte {
    SELF_CURE,
    DRAIN,
    ENAGY_SAVE,
    BASE_BUST,
    EXTRA_BUST,
    PASSIVE_BUST,
    SABOTAGE,
    MAX
}
