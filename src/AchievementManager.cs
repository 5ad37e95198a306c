using UnityEngine;

/// <summary>
/// アチーブメント分野。
/// </summary>
public enum AchievementCategory : int
{
    /// <summary>
    /// The order here matches the groups in AchievementID, and MAX (14) is the category count.
    /// </summary>
    PRODUCT,
    CAPACITY,
    DIPLOMACY,
    MAIL,
    AUCTION1,
    AUCTION2,
    POINT,
    MONSTER1,
    MONSTER2,
    MONSTER3,
    PACK1,
    PACK2,
    DUNGEON,
    QUEST,

    MAX
}

/// <summary>
/// アチーブメントＩＤ。
/// </summary>
public enum AchievementID : int
{

	// ここから依頼品目符

            acv_2product_1copper,					// 訓練された依頼品目C
            /// <summary>
            /// Each group holds four ranks in the order C, S, G, R (0..3), so an ID equals category
            /// * 4 + rank. For example, DUNGEON is 12, so acv_1action_1copper_dungeon is 48.
            /// </summary>
            acv_2product_2silver,					// 訓練された依頼品目S
            acv_2product_3gold,						// 訓練された依頼品目G
            acv_2product_4special,					// 訓練された依頼品目R
            //　ここからは保管能力

            acv_2product_1copper_storage,			// 訓練された保管能力C
            acv_2product_2silver_storage,			// 訓練された保管能力S
            acv_2product_3gold_storage,				// 訓練された保管能力G
            acv_2product_4special_storage,			// 訓練された保管能力R

	// ここから外交担当

            acv_4diplomacy_1copper_alliance,		// 訓練された外交担当C
            acv_4diplomacy_2silver_alliance,		// 訓練された外交担当S
            acv_4diplomacy_3gold_alliance,			// 訓練された外交担当G
            acv_4diplomacy_4special_alliance,		// 訓練された外交担当R
            //　ここから伝書

            acv_4diplomacy_1copper_mail,			// 訓練された伝書C
            acv_4diplomacy_2silver_mail,			// 訓練された伝書S
            acv_4diplomacy_3gold_mail,				// 訓練された伝書G
            acv_4diplomacy_4special_mail,			// 訓練された伝書R

	// ここから取引

            acv_6special_1copper_sell,				// 訓練された取引C
            acv_6special_2silver_sell,				// 訓練された取引S
            acv_6special_3gold_sell,				// 訓練された取引G
            acv_6special_4special_sell,				// 訓練された取引R
            //　ここから競売

            acv_6special_1copper_buy,				// 訓練された競売C
            acv_6special_2silver_buy,				// 訓練された競売S
            acv_6special_3gold_buy,					// 訓練された競売G
            acv_6special_4special_buy,				// 訓練された競売R

	// ここから行動点

            acv_1action_1copper_point,				// 訓練された行動点C
            acv_1action_2silver_point,				// 訓練された行動点S
            acv_1action_3gold_point,				// 訓練された行動点G
            acv_1action_4special_point,				// 訓練された行動点R

	// ここから合成

            acv_5war_1copper_gousei,				// 訓練された合成C
            acv_5war_2silver_gousei,				// 訓練された合成S
            acv_5war_3gold_gousei,					// 訓練された合成G
            acv_5war_4special_gousei,				// 訓練された合成R
            //　ここから特殊技能

            acv_5war_1copper_monslv,				// 訓練された特殊技能C
            acv_5war_2silver_monslv,				// 訓練された特殊技能S
            acv_5war_3gold_monslv,					// 訓練された特殊技能G
            acv_5war_4special_monslv,				// 訓練された特殊技能R
            //　ここから経験

            acv_5war_1copper_sr,					// 訓練された経験C
            acv_5war_2silver_sr,					// 訓練された経験S
            acv_5war_3gold_sr,						// 訓練された経験G
            acv_5war_4special_sr,					// 訓練された経験R
            //　ここから開拓ポイント

            acv_6special_1copper_pack,				// 訓練された開拓ポイントC
            acv_6special_2silver_pack,				// 訓練された開拓ポイントS
            acv_6special_3gold_pack,				// 訓練された開拓ポイントG
            acv_6special_4special_pack,				// 訓練された開拓ポイントR
            //　ここから投資

            acv_6special_1copper_goldp,				// 訓練された投資C
            acv_6special_2silver_goldp,				// 訓練された投資S
            acv_6special_3gold_goldp,				// 訓練された投資G
            acv_6special_4special_goldp,			// 訓練された投資R

	// ここから冒険

            acv_1action_1copper_dungeon,			// 訓練された冒険C
            acv_1action_2silver_dungeon,			// 訓練された冒険S
            acv_1action_3gold_dungeon,				// 訓練された冒険G
            acv_1action_4special_dungeon,			// 訓練された冒険R

	// ここから行政長

            acv_3government_1copper_quest,			// 訓練された行政長C
            acv_3government_2silver_quest,			// 訓練された行政長S
            acv_3government_3gold_quest,			// 訓練された行政長G
            /// <summary>
            /// This is the last ID (55, which is 14 * 4 - 1). Entries are implicit, so inserting
            /// one renumbers everything after it.
            /// </summary>
            acv_3government_4special_quest			// 訓練された行政長R


}
