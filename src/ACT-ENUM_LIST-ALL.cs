/*
 * Declares the numeric identifiers shared by the action code: two ordered priority ladders (EN and
 * PL), a passive-trigger kind, result codes and payment kinds for the resurrection screen, every
 * player skill slot, and every particle effect. After each enum's first member no value is set
 * explicitly, so each member is its predecessor plus one and every number follows from declaration
 * order alone. The two large lists start at -1, so their first real entry is 0 and their closing
 * MAX equals the count of entries from 0 upward. Inserting a member anywhere but just before MAX
 * renumbers every member after it. The using region is empty because plain enums need no imports.
 */
#region using 


#endregion

// ================================================================================================================================
public enum ACT_PRIO_EN : sbyte
{
	/// <summary>
	/// Backed by sbyte, so values must stay within -128 to 127; here NONE is 0, IDLE 1 and so on up
	/// to APPEAR 7, leaving MAX at 8, the count of members before it.
	/// </summary>
	NONE = 0,
	IDLE,		// アイドル
	MOVE,		// 移動
	ATTACK,		// アタック
	GUARD,		// ガード
	DAMAGE,		// ダメージ
	/// <summary>
	/// DAMAGE_ATK is 6 and exists only in this ladder; in ACT_PRIO_PL the value 6 is MAX, so
	/// casting between the two enums is only meaningful for 0 through 5.
	/// </summary>
	DAMAGE_ATK,	// ダメージ・アタック
	APPEAR,		// 出現
	MAX,
}

public enum ACT_PRIO_PL : sbyte
{
	/// <summary>
	/// Same order as ACT_PRIO_EN up to DAMAGE, so values 0 to 5 name the same level in both, and
	/// MAX here is 6.
	/// </summary>
	NONE = 0,
	IDLE,		// アイドル
	MOVE,		// 移動
	ATTACK,		// アタック
	GUARD,		// ガード
	DAMAGE,		// ダメージ
	MAX,
}

public enum ACT_PSV_TYPE : sbyte
{
	/// <summary>
	/// No MAX member, so START (1) is the highest value and there is no count to bound a loop with.
	/// </summary>
	NONE = 0,
	START,
}

// ================================================================================================================================
public enum ACT_RES_RESURRECTION : int	// 蘇生画面
{
	/// <summary>
	/// Values run 0 to 9 in declaration order: FRIEND_REQ 1, MYSELF_REQ 2, FRIEND_OK 3, MYSELF_OK
	/// 4, the three FRIEND_NG variants 5 to 7 and the two MYSELF_NG variants 8 and 9, so requests
	/// and successes for both sides interleave.
	/// </summary>
	NONE = 0,
	FRIEND_REQ,		// 蘇生依頼 (パーティ内)
	MYSELF_REQ,		// 蘇生依頼 (自分が死んだとき)
	FRIEND_OK,		// 蘇生実行 (パーティ内))
	MYSELF_OK,		// 蘇生実行 (復活キャンセル押下後の復活やられもの)
	FRIEND_NG_ALREADY,//蘇生不発 (蘇生が完了していた)
	FRIEND_NG_EXIT,	// 蘇生不発 (蘇生依頼を送ったが、依頼を送った相手がいなかった)
	FRIEND_NG,		// 蘇生不発 (嘆願再送没)
	MYSELF_NG_ALREADY,// 蘇生キャンセル (蘇生が完了していた)
	MYSELF_NG,	// 蘇生キャンセル (実行確認没)
}

public enum ACT_RES_RESURRECTION_TYPE : int {
	/// <summary>
	/// TYPE_CP is 0, so a field of this type that was never assigned reads as TYPE_CP; TYPE_POTION
	/// is 1.
	/// </summary>
	TYPE_CP = 0,		// CP払って蘇生
	TYPE_POTION,		// 復活草で蘇生
}


// ================================================================================================================================
public enum ACT_PL_SKILL : int	// パラメータで参照する
{
	/// <summary>
	/// Because NONE is -1, the first warrior entry is 0, so default(ACT_PL_SKILL), the value of an
	/// unassigned field, is WARRI_01_ATTACK01 and not NONE.
	/// </summary>
	NONE = -1,

	/*	戦士	*/
	WARRI_01_ATTACK01,					// ：通常攻撃
	WARRI_01_ATTACK02,					// ：アサルトクロー
	WARRI_01_ATTACK03,					// ：パワーアップ（攻撃）
	WARRI_01_ATTACK04,					// ：パワー・エクステンド
	WARRI_01_ATTACK05,					// ：バックステップ
	WARRI_01_ATTACK06,					// ：居合
	WARRI_01_ATTACK07,					// ：神速
	WARRI_01_ATTACK08,					// ：トルネードスラッガー
	WARRI_01_ATTACK09,					// ：五月雨切り
	WARRI_01_ATTACK10,					// ：気合斬り
	WARRI_01_ATTACK11,					// ：葛葉斬り
	WARRI_01_ATTACK12,					// ：絶花斬り
	WARRI_01_ATTACK13,					// ：水連斬月
	WARRI_01_ATTACK14,					// ：フールズラッシュ
	WARRI_01_ATTACK15,					// ：タウント
	WARRI_01_ATTACK16,					// ：ムーンブレード
	WARRI_01_ATTACK17,					// ：烈風刃
	WARRI_01_ATTACK18,					// ：烈風旋風刃
	WARRI_01_ATTACK19,					// ：バーサーク
	WARRI_01_ATTACK20,					// ：地雷崩撃
	/// <summary>
	/// Each class block closes with a PASSIVE entry; the warrior attacks 01 to 20 take values 0 to
	/// 19, and this one is 20.
	/// </summary>
	WARRI_01_PASSIVE,					// ：バーサーク
	
	/*	ヒーラ	*/
	HEALR_01_ATTACK01,					// ：通常攻撃
	HEALR_01_ATTACK02,					// ：挑発
	HEALR_01_ATTACK03,					// ：英雄の加護
	HEALR_01_ATTACK04,					// ：アップドレイン
	HEALR_01_ATTACK05,					// ：プラズマストライク
	HEALR_01_ATTACK06,					// ：シールドアタック
	HEALR_01_ATTACK07,					// ：フレイムオーラ
	HEALR_01_ATTACK08,					// ：ヘヴンブレイド
	HEALR_01_ATTACK09,					// ：マジックフィールド
	HEALR_01_ATTACK10,					// ：ムーンセイバー
	HEALR_01_ATTACK11,					// ：ホーリーレイン
	HEALR_01_ATTACK12,					// ：ウルメイルガード
	HEALR_01_ATTACK13,					// ：ムーンセイバーⅡ
	HEALR_01_ATTACK14,					// ：グランドヒール
	HEALR_01_ATTACK15,					// ：エルメイアガード
	HEALR_01_ATTACK16,					// ：ウルメイルアブソーブ
	HEALR_01_ATTACK17,					// ：ゴスペルレイン
	HEALR_01_ATTACK18,					// ：アークブレイド
	HEALR_01_ATTACK19,					// ：ムーンセイバーⅢ
	HEALR_01_ATTACK20,					// ：リザレクション
	/// <summary>
	/// Healer attacks 01 to 20 are 21 to 40, and this passive is 41.
	/// </summary>
	HEALR_01_PASSIVE,					// ：ライトヒール
	
	/*	魔法	*/
	MAGIC_01_ATTACK01,					// ：雷の補助
	MAGIC_01_ATTACK02,					// ：炎の補助
	MAGIC_01_ATTACK03,					// ：氷の補助
	MAGIC_01_ATTACK04,					// ：魔法効果拡大
	MAGIC_01_ATTACK05,					// ：属性付与
	MAGIC_01_ATTACK06,					// ：魔法解除
	MAGIC_01_ATTACK07,					// ：風の補助
	MAGIC_01_ATTACK08,					// ：魔法増幅
	MAGIC_01_ATTACK09,					// ：タフネス
	MAGIC_01_ATTACK10,					// ：クレリックアタック
	MAGIC_01_ATTACK11,					// ：魔法効果拡大Ⅱ
	MAGIC_01_ATTACK12,					// ：神速の顕現
	MAGIC_01_ATTACK13,					// ：エレメントルーラー
	MAGIC_01_ATTACK14,					// ：エンチャントヴェール
	MAGIC_01_ATTACK15,					// ：フォースブレイク
	MAGIC_01_ATTACK16,					// ：属性付与Ⅱ
	MAGIC_01_ATTACK17,					// ：エレメンタルアタック
	MAGIC_01_ATTACK18,					// ：タフネスⅡ
	MAGIC_01_ATTACK19,					// ：属性付与Ⅲ
	MAGIC_01_ATTACK20,					// ：徹底抗戦
	MAGIC_01_ATTACK21,					// ：マナキャノン
	MAGIC_01_ATTACK22,					// ：魔力開放
	/// <summary>
	/// Magic has 22 attacks (42 to 63), so this passive is 64; because block lengths differ (21,
	/// 21, 23, 22 and 21 entries including passives), a block's first value cannot be derived from
	/// the class position times a fixed stride.
	/// </summary>
	MAGIC_01_PASSIVE,					// ：シュバルツバルト（装備ブースト効果）
	
	/*	忍者	*/
	NINJA_01_ATTACK01,					// ：通常攻撃
	NINJA_01_ATTACK02,					// ：回避アップ
	NINJA_01_ATTACK03,					// ：バリエラアップ
	NINJA_01_ATTACK04,					// ：魔法回避アップ
	NINJA_01_ATTACK05,					// ：煙遁の術
	NINJA_01_ATTACK06,					// ：討入寸前
	NINJA_01_ATTACK07,					// ：手裏剣乱れ撃ち
	NINJA_01_ATTACK08,					// ：隠遁状態
	NINJA_01_ATTACK09,					// ：ヒラメキ
	NINJA_01_ATTACK10,					// ：燕返し
	NINJA_01_ATTACK11,					// ：居合い抜き
	NINJA_01_ATTACK12,					// ：忍法巻き撒き菱
	NINJA_01_ATTACK13,					// ：ベアトリクスの雫
	NINJA_01_ATTACK14,					// ：苦無
	NINJA_01_ATTACK15,					// ：無限影分身
	NINJA_01_ATTACK16,					// ：捨て身の一撃
	NINJA_01_ATTACK17,					// ：不意打ち
	NINJA_01_ATTACK18,					// ：着火刀
	NINJA_01_ATTACK19,					// ：死体跡形
	NINJA_01_ATTACK20,					// ：傷みの刃
	NINJA_01_ATTACK21,					// ：逆位置の太陽
	/// <summary>
	/// Ninja attacks 01 to 21 are 65 to 85, and this passive is 86.
	/// </summary>
	NINJA_01_PASSIVE,					// ：回避＆魔法回避アップ
	
	/*	重戦士	*/
	HEAVW_01_ATTACK01,					// ：通常攻撃
	HEAVW_01_ATTACK02,					// ：タウント
	HEAVW_01_ATTACK03,					// ：ガードⅣ
	HEAVW_01_ATTACK04,					// ：アピールアップ
	HEAVW_01_ATTACK05,					// ：エントリウォール
	HEAVW_01_ATTACK06,					// ：気力奪取
	HEAVW_01_ATTACK07,					// ：フールズセイントガード
	HEAVW_01_ATTACK08,					// ：ウルティマウォール
	HEAVW_01_ATTACK09,					// ：カウンター
	HEAVW_01_ATTACK10,					// ：サーペントファング
	HEAVW_01_ATTACK11,					// ：アーマーブレイク
	HEAVW_01_ATTACK12,					// ：エクステンドカウンター
	HEAVW_01_ATTACK13,					// ：中断の一撃
	HEAVW_01_ATTACK14,					// ：フォースフィールド
	HEAVW_01_ATTACK15,					// ：戦闘態勢
	HEAVW_01_ATTACK16,					// ：影の返し
	HEAVW_01_ATTACK17,					// ：パーフェクトカウンター
	HEAVW_01_ATTACK18,					// ：中断の突き
	HEAVW_01_ATTACK19,					// ：完全守護
	HEAVW_01_ATTACK20,					// ：鎧砕き
	
	/// <summary>
	/// Heavy attacks 01 to 20 are 87 to 106; the blank line above does not affect numbering, so
	/// this passive is 107.
	/// </summary>
	HEAVW_01_PASSIVE,					// ：ガードアップ
	
	/*	共通：アイテム	*/
	COMMON_ITEM_USE01,				// アイテム：キュアポーション
	/// <summary>
	/// Item entries run from USE01 = 108 to USE14 = 121, so USEn equals 107 + n while nothing is
	/// inserted earlier in the list.
	/// </summary>
	COMMON_ITEM_USE02,				// アイテム：ハイキュアポーション
	COMMON_ITEM_USE03,				// アイテム：エリキュアポーション
	COMMON_ITEM_USE04,				// アイテム：フルキュアポーション
	COMMON_ITEM_USE05,				// アイテム：リジェネポーション
	COMMON_ITEM_USE06,				// アイテム：リジェネポーションⅡ
	COMMON_ITEM_USE07,				// アイテム：リジェネポーションⅢ
	COMMON_ITEM_USE08,				// アイテム：マジセントポーション
	COMMON_ITEM_USE09,				// アイテム：マジセントポーションⅡ
	COMMON_ITEM_USE10,				// アイテム：リフレッシュポーション
	COMMON_ITEM_USE11,				// アイテム：解毒薬
	COMMON_ITEM_USE12,				// アイテム：復活草
	COMMON_ITEM_USE13,				// アイテム：影の粒
	COMMON_ITEM_USE14,				// アイテム：しのびいしのつぶて（回避タイミング）
	
	/* 共通：継承　*/
	INHERIT_WARRI01,				// 剛腕
	/// <summary>
	/// The inherit entries span 122 (INHERIT_WARRI01) to 134 (INHERIT_NINJA02), grouped by class
	/// name rather than by the order of the class blocks above.
	/// </summary>
	INHERIT_WARRI02,				// 武者震
	INHERIT_WARRI03,				// 剣聖
	INHERIT_HEAVW01,				// オーラガード
	INHERIT_HEAVW02,				// サイコ・ブレイク
	INHERIT_HEAVW03,				// 堅牢
	INHERIT_HEAVW04,				// 重厚
	INHERIT_MAGIC01,				// 魔導士の加護
	INHERIT_HEALR01,				// 女神の加護
	INHERIT_HEALR02,				// デリュージョン
	INHERIT_HEALR03,				// カーネーション
	INHERIT_NINJA01,				// しのびいしのつぶて
	INHERIT_NINJA02,				// 忍
	
	/// <summary>
	/// Value 135, placed after the inherit entries, outside any class block.
	/// </summary>
	COMMON_HEAL01,					// 共通自回復スキル（自然回復と見せかけて実はスキル実行）
	
	/// <summary>
	/// These sit after the common entries, not in the warrior block, so they are 136 to 145; the
	/// numeric suffix does not track the value (ATTACK20 is 19, ATTACK91 is 136), and a range test
	/// over the warrior block (0 to 20) misses them.
	/// </summary>
	WARRI_01_ATTACK91,		// 戦士：連撃
	WARRI_01_ATTACK92,		// 戦士：強斬り
	WARRI_01_ATTACK93,		// 戦士：強突き
	WARRI_01_ATTACK94,		// 戦士：しのぽん斬り
	WARRI_01_ATTACK95,		// 戦士：気合斬り改
	WARRI_01_ATTACK96,		// 戦士：15連☆ブッ刺し
	WARRI_01_ATTACK97,		// 戦士：真！ブッ刺し☆
	WARRI_01_ATTACK98,		// 戦士：居合縦横無尽斬り
	WARRI_01_ATTACK99,		// 戦士：ロマンは作るモノ
	WARRI_01_ATTACK100,		// 戦士：俺の閃光……絶滅さああああん！
	
	/// <summary>
	/// NO_SET is 146 and differs from NONE (-1); MAX is 147 and counts every value from 0 through
	/// NO_SET, so NO_SET is inside that range, and any entry added before it shifts both.
	/// </summary>
	NO_SET,
	MAX,
};




// ================================================================================================================================
// スキル：エフェクト enum
// ================================================================================================================================
public enum ACT_PTC : int
{
	/// <summary>
	/// NONE is -1, so the first effect is 0 and default(ACT_PTC) is EFF_ACT_BG_BOSSDOOR_01 rather
	/// than NONE.
	/// </summary>
	NONE = -1,
	
	// ================================================================================
	EFF_ACT_BG_BOSSDOOR_01,
	/// <summary>
	/// Doors come in base and _T pairs from 01 (0 and 1) to 07 (12 and 13), so door n is 2(n-1) and
	/// its _T partner is 2n-1, as long as the pairs stay adjacent.
	/// </summary>
	EFF_ACT_BG_BOSSDOOR_01_T,
	EFF_ACT_BG_BOSSDOOR_02,
	EFF_ACT_BG_BOSSDOOR_02_T,
	EFF_ACT_BG_BOSSDOOR_03,
	EFF_ACT_BG_BOSSDOOR_03_T,
	EFF_ACT_BG_BOSSDOOR_04,
	EFF_ACT_BG_BOSSDOOR_04_T,
	EFF_ACT_BG_BOSSDOOR_05,
	EFF_ACT_BG_BOSSDOOR_05_T,
	EFF_ACT_BG_BOSSDOOR_06,
	EFF_ACT_BG_BOSSDOOR_06_T,
	EFF_ACT_BG_BOSSDOOR_07,
	EFF_ACT_BG_BOSSDOOR_07_T,
	
	/// <summary>
	/// Starts at 14, straight after the seventh door pair.
	/// </summary>
	EFF_ACT_BG_CAUTIONDARK,
	EFF_ACT_BG_CAUTIONFIRE,
	EFF_ACT_BG_CAUTIONHOLY,
	EFF_ACT_BG_CAUTIONICE,
	EFF_ACT_BG_CAUTIONPOISON,
	EFF_ACT_BG_CAUTIONTHUNDER,
	EFF_ACT_BG_CAUTIONWATER,
	EFF_ACT_BG_CAUTIONWIND,
	EFF_ACT_BG_DOORSMOKE,
	EFF_ACT_BG_EXITMAIN,
	
	EFF_ACT_BG_HEALSTONE,
	EFF_ACT_BG_POISONFLOOR,
	EFF_ACT_BG_STAGETHUNDER,
	EFF_ACT_BG_TARGET,
	EFF_ACT_BG_TREASUREBIG,
	EFF_ACT_BG_TREASUREMID,
	
	/// <summary>
	/// Entries are grouped by prefix (BG, BS, CH, CM, MG) and sorted by name within each prefix;
	/// inserting a new effect at its sorted place renumbers everything after it. BS begins here at
	/// 30.
	/// </summary>
	EFF_ACT_BS_AREAICE,
	EFF_ACT_BS_AREAPOISON,
	EFF_ACT_BS_BEAMDARK,
	EFF_ACT_BS_BEAMFIRE,
	EFF_ACT_BS_BEAMHOLY,
	EFF_ACT_BS_BEAMICE,
	EFF_ACT_BS_BEAMPOISON,
	EFF_ACT_BS_BEAMTHUNDER,
	EFF_ACT_BS_BOMBWATER,
	EFF_ACT_BS_BOSSBUFF,
	EFF_ACT_BS_BOSSISLAND,
	EFF_ACT_BS_BOSSSHIELD,
	EFF_ACT_BS_BOSSTHUNDER,
	EFF_ACT_BS_CHARGEDARK,
	EFF_ACT_BS_CHARGEFIRE,
	EFF_ACT_BS_CHARGEHOLY,
	EFF_ACT_BS_CHARGEICE,
	EFF_ACT_BS_CHARGEPHYSIC,
	EFF_ACT_BS_CHARGEPOISON,
	EFF_ACT_BS_CHARGETHUNDER,
	EFF_ACT_BS_CHARGEWATER,
	EFF_ACT_BS_CHARGEWIND,
	EFF_ACT_BS_DARKARROW,
	EFF_ACT_BS_DARKGAIZER,
	
	EFF_ACT_BS_DRAGONATK_NL,
	EFF_ACT_BS_DRAGONATK_NR,
	EFF_ACT_BS_DRAGONATK_RL,
	EFF_ACT_BS_DRAGONATK_RR,
	EFF_ACT_BS_DRAGONATK_TA,
	EFF_ACT_BS_DRAGONATK_TL,
	EFF_ACT_BS_DRAGONATK_TR,
	EFF_ACT_BS_DRAGONLASER_FIRE,
	EFF_ACT_BS_DRAGONLASER_ICE,
	EFF_ACT_BS_DRAGONLASER_POISON,
	EFF_ACT_BS_DRAGONWIND,
	
	EFF_ACT_BS_DULLAAURA_A,
	EFF_ACT_BS_ELECTRICHARGE,
	EFF_ACT_BS_ELECTRIFICATION_L,
	EFF_ACT_BS_ELECTRIFICATION_S,
	EFF_ACT_BS_ENERGYBURN,
	EFF_ACT_BS_HANDTHUNDER,
	EFF_ACT_BS_HOMINGDARK,
	EFF_ACT_BS_HOMINGFIRE,
	EFF_ACT_BS_HOMINGHOLY,
	EFF_ACT_BS_HOMINGICE,
	EFF_ACT_BS_HOMINGPOISON,
	EFF_ACT_BS_HOMINGTHUNDER,
	EFF_ACT_BS_ICEISLAND,
	EFF_ACT_BS_MINOAURA_A,
	EFF_ACT_BS_MINOAURA_B,
	EFF_ACT_BS_PUNCHHIT,
	EFF_ACT_BS_REDEYE,
	EFF_ACT_BS_RIZAURA_A,
	EFF_ACT_BS_STONEATTACK,
	EFF_ACT_BS_STONEHIT,
	EFF_ACT_BS_STONEMODEL,
	EFF_ACT_BS_STONESHADOW,
	EFF_ACT_BS_TITANAURA,
	
	/// <summary>
	/// The CH group begins at 88.
	/// </summary>
	EFF_ACT_CH_ANGRYISLAND,
	EFF_ACT_CH_ARROWLINE,
	EFF_ACT_CH_BOMBFIRE,
	EFF_ACT_CH_BOMBICE,
	EFF_ACT_CH_BOMBPOISON,
	EFF_ACT_CH_DRAGONSLASH,
	EFF_ACT_CH_DUSH,
	EFF_ACT_CH_ESCAPESMOKE,
	EFF_ACT_CH_FRONTATTACK,
	EFF_ACT_CH_FRONTATTACK_BS,
	
	EFF_ACT_CH_GOLEMFIRE,
	EFF_ACT_CH_GOLEMICE,
	EFF_ACT_CH_GROUNDHIT,
	EFF_ACT_CH_GROUNDSHAKE,
	EFF_ACT_CH_HORIZONSLASH,
	EFF_ACT_CH_HORIZONSLASH_R,
	EFF_ACT_CH_JUMPSLASH,
	EFF_ACT_CH_JUMPSLASH_R,
	EFF_ACT_CH_KUNAI,
	EFF_ACT_CH_PLAYERDETH,
	
	EFF_ACT_CH_POISONBREATH,
	EFF_ACT_CH_REVIVALFIGTER,
	EFF_ACT_CH_REVIVALHEAL,
	EFF_ACT_CH_REVIVALHEAVY,
	EFF_ACT_CH_REVIVALMAGIC,
	EFF_ACT_CH_REVIVALNINJA,
	EFF_ACT_CH_RIPPLE,
	EFF_ACT_CH_SHADOWBALL,
	EFF_ACT_CH_SHADOWHIT,
	EFF_ACT_CH_SMOKEPARALYZ,
	
	EFF_ACT_CH_SMOKEPOISON,
	EFF_ACT_CH_SONICWAVE_L,
	EFF_ACT_CH_SONICWAVE_S,
	EFF_ACT_CH_STANDBY,
	EFF_ACT_CH_TORNADO,
	EFF_ACT_CH_TORNADOLOOP,
	EFF_ACT_CH_TORNADOLOOP_R,
	EFF_ACT_CH_TORNADO_R,
	EFF_ACT_CH_TRAPBOMB,
	EFF_ACT_CH_TRAPBOMHIT,
	
	EFF_ACT_CH_TRAPPARAHIT,
	EFF_ACT_CH_TRAPPARALYZ,
	EFF_ACT_CH_WARCRY,
	
	/// <summary>
	/// The CM group begins at 131.
	/// </summary>
	EFF_ACT_CM_BOSSDEAD,
	EFF_ACT_CM_CASTDARK,
	EFF_ACT_CM_CASTFIRE,
	EFF_ACT_CM_CASTHOLY,
	EFF_ACT_CM_CASTICE,
	EFF_ACT_CM_CASTLIGHT,
	EFF_ACT_CM_CASTPOISON,
	EFF_ACT_CM_CASTTHUNDER,
	EFF_ACT_CM_CASTWIND,
	
	EFF_ACT_CM_CRITICALHIT,
	EFF_ACT_CM_DAMAGECURSE,
	EFF_ACT_CM_DAMAGEDARK,
	EFF_ACT_CM_DAMAGEFIRE,
	EFF_ACT_CM_DAMAGEHOLY,
	EFF_ACT_CM_DAMAGEICE,
	EFF_ACT_CM_DAMAGELIGHT,
	EFF_ACT_CM_DAMAGEPARALYZ,
	EFF_ACT_CM_DAMAGEPOISON,
	EFF_ACT_CM_DAMAGESLEEP,
	
	EFF_ACT_CM_DAMAGETHUNDER,
	EFF_ACT_CM_DAMAGEWIND,
	EFF_ACT_CM_DOTCURSE,
	EFF_ACT_CM_DOTFIRE,
	EFF_ACT_CM_DOTICE,
	EFF_ACT_CM_DOTICECAGE,
	EFF_ACT_CM_DOTICECAGEEND,
	EFF_ACT_CM_DOTPARALYZ,
	EFF_ACT_CM_DOTPOISON,
	EFF_ACT_CM_DOTSLEEP,
	EFF_ACT_CM_DOTSTOP,
	EFF_ACT_CM_DOTSTUN,
	EFF_ACT_CM_ENCFIRE_AX,
	EFF_ACT_CM_ENCFIRE_BL,
	EFF_ACT_CM_ENCFIRE_SW,
	EFF_ACT_CM_ENCHOLY_AX,
	
	EFF_ACT_CM_ENCHOLY_BL,
	EFF_ACT_CM_ENCHOLY_SW,
	EFF_ACT_CM_ENCICE_AX,
	EFF_ACT_CM_ENCICE_BL,
	EFF_ACT_CM_ENCICE_SW,
	EFF_ACT_CM_ENCTHUNDER_AX,
	EFF_ACT_CM_ENCTHUNDER_BL,
	EFF_ACT_CM_ENCTHUNDER_SW,
	EFF_ACT_CM_ENCWIND_AX,
	EFF_ACT_CM_ENCWIND_BL,
	EFF_ACT_CM_ENCWIND_SW,
	EFF_ACT_CM_ENEMYDEAD,
	EFF_ACT_CM_FIND,
	EFF_ACT_CM_GROUNDWIND,
	EFF_ACT_CM_GUARD,
	
	EFF_ACT_CM_GUARDABSORB,
	EFF_ACT_CM_GUARDBACK,
	EFF_ACT_CM_GUARDCOUNTER,
	EFF_ACT_CM_GUARDREFLECT,
	EFF_ACT_CM_HITEFF_L,
	EFF_ACT_CM_HITEFF_S,
	EFF_ACT_CM_HITPUNCH_L,
	EFF_ACT_CM_HITPUNCH_S,
	EFF_ACT_CM_ITEMGET,
	EFF_ACT_CM_KICKKISEKI,
	EFF_ACT_CM_KICKROT,
	EFF_ACT_CM_ROTATTACK_L,
	EFF_ACT_CM_ROTATTACK_S,
	EFF_ACT_CM_ROTFIRE,
	EFF_ACT_CM_ROTHOLY,
	EFF_ACT_CM_ROTICE,
	EFF_ACT_CM_ROTTHUNDER,
	EFF_ACT_CM_ROTWIND,
	EFF_ACT_CM_SENPUUKEN,
	EFF_ACT_CM_SHIELDATTACK,
	EFF_ACT_CM_SMOKE,
	
	EFF_ACT_CM_STATUSBUFF,
	EFF_ACT_CM_STATUSDEBUFF,
	EFF_ACT_CM_SUMMON_A,
	EFF_ACT_CM_SUMMON_BOSS,
	EFF_ACT_CM_SUPERGUARD,
	EFF_ACT_CM_THRUSTATTACK,
	EFF_ACT_CM_THRUSTFIRE,
	EFF_ACT_CM_THRUSTHOLY,
	EFF_ACT_CM_THRUSTICE,
	EFF_ACT_CM_THRUSTTHUNDER,
	EFF_ACT_CM_THRUSTWIND,
	EFF_ACT_CM_UDEWABLUE_L,
	EFF_ACT_CM_UDEWABLUE_M,
	EFF_ACT_CM_UDEWABLUE_S,
	EFF_ACT_CM_UDEWAGREEN_L,
	EFF_ACT_CM_UDEWAGREEN_M,
	EFF_ACT_CM_UDEWAGREEN_S,
	
	EFF_ACT_CM_UDEWARAINBOW_L,
	EFF_ACT_CM_UDEWARAINBOW_M,
	EFF_ACT_CM_UDEWARAINBOW_S,
	EFF_ACT_CM_UDEWARED_L,
	EFF_ACT_CM_UDEWARED_M,
	EFF_ACT_CM_UDEWARED_S,
	EFF_ACT_CM_UDEWAYELLOW_L,
	EFF_ACT_CM_UDEWAYELLOW_M,
	EFF_ACT_CM_UDEWAYELLOW_S,
	EFF_ACT_CM_WPFIRE,
	EFF_ACT_CM_WPHOLY,
	EFF_ACT_CM_WPICE,
	EFF_ACT_CM_WPKISEKI_L,
	EFF_ACT_CM_WPKISEKI_S,
	EFF_ACT_CM_WPTHUNDER,
	EFF_ACT_CM_WPWIND,
	
	/// <summary>
	/// The MG group begins at 235.
	/// </summary>
	EFF_ACT_MG_BLIZZARD,
	EFF_ACT_MG_CURE,
	EFF_ACT_MG_CUREAREA,
	EFF_ACT_MG_DARKBALL_L,
	EFF_ACT_MG_DARKBALL_M,
	EFF_ACT_MG_DARKBALL_S,
	EFF_ACT_MG_FILLFIRE,
	
	EFF_ACT_MG_FILLFIREEND,
	EFF_ACT_MG_FILLHOLY,
	EFF_ACT_MG_FILLHOLYEND,
	EFF_ACT_MG_FILLICE,
	EFF_ACT_MG_FILLICEEND,
	EFF_ACT_MG_FILLTHUNDER,
	EFF_ACT_MG_FILLTHUNDEREND,
	EFF_ACT_MG_FIREBALL_L,
	EFF_ACT_MG_FIREBALL_M,
	EFF_ACT_MG_FIREBALL_S,
	EFF_ACT_MG_FIREWAVE,
	EFF_ACT_MG_GRAVITYWAVE,
	EFF_ACT_MG_GRAVITYWAVESP,
	EFF_ACT_MG_GROUNDTHUNDER,
	EFF_ACT_MG_HEALAREA,
	EFF_ACT_MG_HEALING,
	
	EFF_ACT_MG_HEALONTIME,
	EFF_ACT_MG_HEALSMALL,
	EFF_ACT_MG_HEROICAURA,
	EFF_ACT_MG_HOLYARROW,
	EFF_ACT_MG_HOLYGAIZER,
	EFF_ACT_MG_ICEBALL_L,
	EFF_ACT_MG_ICEBALL_M,
	EFF_ACT_MG_ICEBALL_S,
	EFF_ACT_MG_LIGHTBALL_L,
	EFF_ACT_MG_LIGHTBALL_M,
	EFF_ACT_MG_LIGHTBALL_S,
	EFF_ACT_MG_MAGICSHIELD_A,
	EFF_ACT_MG_MAGICSHIELD_B,
	EFF_ACT_MG_METEORHIT,
	EFF_ACT_MG_METEORSTRIKE,
	EFF_ACT_MG_POISONBALL_L,
	
	EFF_ACT_MG_POISONBALL_M,
	EFF_ACT_MG_POISONBALL_S,
	EFF_ACT_MG_SACREDARROW,
	EFF_ACT_MG_SHIELDAURA,
	EFF_ACT_MG_THUNDERBALL_L,
	EFF_ACT_MG_THUNDERBALL_M,
	EFF_ACT_MG_THUNDERBALL_S,
	EFF_ACT_MG_WARPIN,
	EFF_ACT_MG_WARPOUT,
	EFF_ACT_MG_WATERBALL_L,
	
	EFF_ACT_MG_WATERBALL_M,
	EFF_ACT_MG_WATERBALL_S,
	EFF_ACT_MG_WINDBALL_L,
	EFF_ACT_MG_WINDBALL_M,
	EFF_ACT_MG_WINDBALL_S,
	
	
	/// <summary>
	/// MAX is 289, one past EFF_ACT_MG_WINDBALL_S at 288, so it equals the number of effects from 0
	/// upward.
	/// </summary>
	MAX,
};
