/// <summary>
/// Values run 0 for NONE through 28 for ENC_BURN, so MAX is 29 and the type is sbyte. The six ENC_
/// entries take 23 to 28, and inserting above them renumbers every later entry.
/// </summary>
public enum ACT_ST_SPECIAL : sbyte                      // ステータス特殊効果 (SIK_SELECT.GetSpecial)
{
    NONE,               // 何もしない。
    STOP,               // いてつくはどう等、行動を停止する
    STUN,               // 麻痺
    SLEEP,              // 睡眠
    SLOW,               // スロウ
    MUTEKI,             // 行動可制御時に無敵
    IKARI,              // 怒りゲージ上昇▲
    PHY_AT_CHANGE,      // 物理攻撃力変更▲
    PHY_DF_CHANGE,      // 物理防御力変更▲
    MGC_AT_CHANGE,      // 魔法攻撃力変更▲
    MGC_DF_CHANGE,      // 魔法防御力変更▲
    CRITICAL_CHANGE,    // クリティカル率変更▲
    S_ARMOR,            // スーパーアーマー
    ARMOR_CHANGE,       // 属性耐性変更▲ 
    KAIHUKU_CHANGE,     // 回復量変更▲
    SP_KEIGEN,          // SP消費量変更▲
    SP_SPEED,           // SP消費速度変更▲
    TAKARA,             // 取得アイテム数100%以下に変更▲
    TAKARA_100,         // 取得アイテム数100%以上に変更▲
    HP_KAIHUKU,         // HP回復:フォラン機能
    ALL_AT_CHANGE,          // 全攻撃力変更▲
    ALL_DF_CHANGE,          // 全防御力変更▲   
    ATTRI_CHANGE,           // 属性変更 

    /// <summary>
    /// The trailing "no." figures are not this enum's values. ENC_POISON is 23 here.
    /// </summary>
    ENC_POISON,             // 変換効果（付属性毒＃18160）      no.88
    ENC_PARALYSIS,          // 変換効果（付属性麻痺＃18170）    no.89
    ENC_FREEZE,             // 変換効果（付属性氷結＃18190）    no.90
    ENC_STUN,               // 変換効果（付属性スタン＃18200）  no.91
    ENC_SLEEP,              // 変換効果（付属性眠り＃18210）    no.92
    ENC_BURN,               // 変換効果（付属性火傷＃18180）    no.93

    MAX,
    /// <summary>
    /// Other names of the effects above: NUMB is STUN, NOSPEED is SLOW, SELFAID is MUTEKI and ARMOR
    /// is S_ARMOR. STAGGER, FLINCH and KB follow MAX: they are reactions that a status change data
    /// names and are compared, never used as an index.
    /// </summary>
    NUMB = STUN,
    NOSPEED = SLOW,
    SELFAID = MUTEKI,
    ARMOR = S_ARMOR,
    STAGGER = MAX + 1,
    FLINCH,
    KB,
}

/// <summary>
/// スキル対象
/// </summary>
public enum ACT_TGT : sbyte
{
    NONE=0,
    MYSELF,
    TEKI_ALL,
    MIKATA_ALL,
    OTHER,
}

/// <summary>
/// 戦闘アイコン
/// </summary>
public enum ACT_ST_ICON_TYPE : sbyte
{
	/// <summary>
	/// NONE is -1 so that 0 can be the first real icon. The values are set explicitly, and MAX
	/// follows HPSP_PLUS, making it 18, the number of real icons.
	/// </summary>
	NONE			= -1,
	POISON			= 0,
	PARALYSIS		= 1,
	SLEEP			= 2,
	FREEZE			= 3,
	CURSE			= 4,
	STUN			= 5,
	BURN			= 6,
	ANGER			= 7,
	CAPTURE			= 8,
	STOP			= 9,
	AT_UP			= 10,
	DF_UP			= 11,
	MV_UP			= 12,
	AT_DOWN			= 13,
	DF_DOWN			= 14,
	MV_DOWN			= 15,
    DF_PLUS         = 16,
    HPSP_PLUS       = 17,

	MAX
}

/// <summary>
/// スキル種別情報
/// </summary>
public enum ACT_SKILL_TYPE
{
	/// <summary>
	/// The values are implicit: NONE is 0, SKILL is 1 and ITEM is 2.
	/// </summary>
	NONE = 0,
	SKILL,
	ITEM,
}

/// <summary>
/// スキル枠
/// </summary>
public enum ACT_SKILL_WAKU
{
    /// <summary>回避ボタン</summary>
    KAIHI   = -1000,

	NONE	= -1,
	/// <summary>
	/// MARU to SIKAKU are 0 to 3, so MAX is 4. A slot value can index a four-entry array only after
	/// NONE and KAIHI are excluded.
	/// </summary>
	MARU,
	BATU,
	SANKAKU,
	SIKAKU,
	MAX
}

/// <summary>
/// スキルストック
/// </summary>
public enum ACT_SKILL_STOCK : int
{
	/// <summary>
	/// SKILL_0 to SKILL_6 are 0 to 6, and MAX is 7, the number of stock entries.
	/// </summary>
	NONE	= -1,
	SKILL_0,
	SKILL_1,
	SKILL_2,
	SKILL_3,
	SKILL_4,
	SKILL_5,
	SKILL_6,
	MAX
}

/// <summary>
/// スキル枠カウンタ色
/// </summary>
public enum ACT_SK_ICN_COL
{
	/// <summary>
	/// The colours run 0 to 6, with MAX as 7.
	/// </summary>
	GREEN = 0,
	RED,
	BLUE,
	PURPLE,
	YELLOW,
	GLAY,
	GOLD,

	MAX
}


/// <summary>
/// 状態異常とステータス異常
/// </summary>
public enum ACT_STATUS_CHANGE : short
{
    /// <summary>
    /// NONE is -1 and STATUS_CLEAR is 0. Every later value up to LAST_STAND3 is implicit, so the
    /// trailing numbers in the comments below go stale if an entry is inserted or removed above them.
    /// </summary>
    NONE = -1,
    STATUS_CLEAR,					// 状態異常解除 0
    FIRE_DOT,						// 炎属性スリップダメージ 1
    DOKU_DOT,						// 腐食属性スリップダメージ 2
    STUN,							// スタン状態 3
    NUMBNESS,						// 麻痺状態 4
    SLOW,							// 機動力低下状態 5
    
    PASSIVE_WARRI_01,				// ファイティング 1式 6
    PASSIVE_WARRI_02,				// シールドアーツ 16式 7
    PASSIVE_WARRI_03,				// パワーアーツ 17式 8
    PASSIVE_MAGIC_01,				// ディレイ減少 9
    PASSIVE_MAGIC_02,				// マナ効率上昇 10
    PASSIVE_HEALR_01,				// 歌唱改良 弱 11
    PASSIVE_HEALR_02,				// 歌唱改良 中 12
    PASSIVE_HEALR_03,				// 歌唱改良 強 13
    PASSIVE_NINJA_01,				// アサシネイト 1式 14	
    PASSIVE_NINJA_03,				// シャドウ 17式 15
    PASSIVE_HEAVW_01,		        // 水泡の幕 1式 16		
    PASSIVE_HEAVW_02,				// アイスアース 2式 17
    
    PASSIVE_WARRI_02_2,				// シールドアーツ_弱体 18
    PASSIVE_WARRI_03_2,				// パワーアーツ_弱体 19
    PASSIVE_MAGIC_02_2,				// マナ効率上昇_弱体 20
    PASSIVE_MAGIC_03,				// メディウム増幅 21
    PASSIVE_HEALR_02_2,				// 歌唱改良_弱体 22
    PASSIVE_NINJA_02,				// ボム威力増加 23
    PASSIVE_NINJA_02_2,			    // ボム威力増加_弱体 24
    PASSIVE_SMRAI_03,				// 被ダメージ軽減 25
    PASSIVE_SMRAI_03_2,				// 被ダメージ軽減_弱体 26
    
    PL_DOT_FIR,						// フレイムスパーク&フレイムウォール用スリップダメージ 27
    PL_DOT_GRAV,					// 重力場用スリップダメージ 28
    PL_ICE_SLOW,					// アイスアース用機動力低下状態 佐位設定用 29
    PL_ICE_STOP,					// いてつく波動用行動不能状態 パターン1- 弾け飛び時 30
    PL_ICE_STOP2,					// いてつく波動用行動不能状態 パターン2- 凍結封印時 31
    PL_KAG_STOP,					// カゲヌイの効果による行動不能状態 32
    
    PL_MAGIC_SHIELD,				// マジックシールド 33
    PL_PHYSICAL_SHIELD,				// プロテクトフィールド 34
    
    PL_ICE_SLOW_01,					// 凍結装備用移動速度低下状態 35
    PL_ICE_SLOW_02,					// 凍結ナックル用移動速度低下状態 36
    PL_ICE_SLOW_03,					// 凍結杖用移動速度低下状態 37
    PL_ICE_SLOW_04,					// 凍結刃物用用移動速度低下状態 38
    
    PL_MUTEKI,						// 無敵クリスタル用無敵判定 39
    
    SEISIN_TOUITSU,					// 精神統一 40
    
    ENC_FIRE,						// エンチャント2式用 炎属性 41
    ENC_ICE,						// エンチャント2式用 氷属性 42
    ENC_WATER,						// エンチャント2式用 水属性 43
    ENC_WIND,						// エンチャント2式用 風属性 44
    ENC_POISON,						// エンチャント2式用 毒属性 45
    ENC_THUNDER,					// エンチャント2式用 雷属性 46
    ENC_DARK,						// エンチャント2式用 闇属性 47
    ENC_HOLY,						// エンチャント2式用 光属性 48
    
    COMBO_SP_KEIGEN,				// コンボ 消費SP軽減 49
    COMBO_SP_SPEED,					// コンボ 持続SP消費軽減 50
    COMBO_PHY_AT_UP,				// コンボ 物理攻撃増加 51
    COMBO_PHY_DF_UP,				// コンボ 物理防御増加 52
    COMBO_PHY_DF_DOWN,				// コンボ 物理防御減少 53
    COMBO_MGC_AT_UP,				// コンボ 魔法攻撃増加 54
    COMBO_MGC_DF_DOWN,				// コンボ 魔法防御減少 55
    COMBO_HEAL_UP,					// コンボ 回復増加 56
    COMBO_CRITICAL,					// コンボ クリティカル増加 57
    
    VIC_SHOUT,						// ヴぉるてクライ用被攻撃増加 58
    PL_DOT_GRAV1,					// 重力場用スリップダメージ 59
    PL_DOT_GRAV2,					// 重力場用スリップダメージ 60
    HLR2_DF_UP01,					// #5633 追撃ヒール(後ろ向き時)・追撃ヒール(上向き時)用防御UP状態 61
    HLR2_DF_UP02,					// #5634 追撃ヒール(下向き時)用防御UP状態 62
    SAM3_AT_UP01,					// #5637 斬浪剣用攻撃UP状態 63
    WAR_LV20_SKL_DEFUP,				// #5871 LV20Skill用防御UP状態 64
    MAG_LV20_SKL_ATKUP,				// #5872 LV20Skill用攻撃UP状態 65
    FIRE_DOT_DRG,					// #6868 炎のド●ゴーレム 攻撃連続ヒット 66

    EDRG_SLOW_ICE,					// #6351 旋氷竜 ドラゴン攻撃  67
	RDRG_DOT_FIRE,					// #6449 ルドラ・ドラゴ 体 DOT 68

	SLOW_IMP,						// #5634 インプ用スロー状態 69
	SLOW_GHOST,						// #6987 ゴースト用スロー状態 70
	SLOW_GOBLO,						// #6989 ゴブリン用スロー状態 71
	SLOW_90,						// #6990 スロー移動速度 90% 状態  72
	SLOW_105,						// #6991 スロー移動速度 105% 状態  73
	SLOW_120,						// #6992 スロー移動速度 120% 状態  74
	SLOW_150,						// #6993 スロー移動速度 150% 状態  75
	SLOW_300,						// #6994 スロー移動速度  30% 状態  76

	/// <summary>
	/// This entry carries no number comment. Its implicit value is 77.
	/// </summary>
	MAG2_DOT_FIRE_TAME,				// #7285 灼火炎弾 タメを撃った時の着弾後DOT状態 

	GLIZM_IM02_01,					// #8257 ぐりじむ リビレガ攻撃状態  78
	GLIZM_IM02_02,					// #8258 ぐりじむ リビレガ攻撃状態  79
	GLIZM_DEFENSE_UP,				// #8260 防御UP状態	 				80

	MINOB_IM_ATKUP_01,				// #9589 ミノブ攻撃力UP用状態		81
	MINOB_IM_ATKUP_02,				// #9590 ミノブ攻撃力UP用状態		82

	PL_HOT,							// #9630 ヒーリング用状態							83
	PL_ENC_HOLY,					// #9632 エンチャント-光属性用状態					84

	HASTE,							// ステータス変動効果-加速用状態				85

	/// <summary>
	/// These ten entries, 86 to 95, keep the same order as ACT_ST_PARAM from STAGGER to CURSE. As a
	/// result, 86 plus an ACT_ST_PARAM value lands on the matching entry. For example, 86 + 3
	/// (PARALYSIS) is 89, PL_ST_DMG_PARALYSIS.
	/// </summary>
	PL_ST_DMG_STAGGER,              // 移動阻害変換効果(味方→敵)	連続※1状態 		86
	PL_ST_DMG_POISUN,               // 毒変換効果(味方→敵)			連続※1状態 		87
	PL_ST_DMG_FLINCH,               // 怯み変換効果(味方→敵)		連続※1状態 		88
	PL_ST_DMG_PARALYSIS,            // 麻痺変換効果(味方→敵)		連続※1状態 		89
	PL_ST_DMG_FREEZE,               // 氷結変換効果(味方→敵)		連続※1状態 		90
	PL_ST_DMG_STUN,                 // スタン変換効果(味方→敵)		連続※1状態  	91
	PL_ST_DMG_SLEEP,                // 睡眠変換効果(味方→敵)		連続※1状態  	92
	PL_ST_DMG_BURN,                 // 火傷変換効果(味方→敵)		連続※1状態  	93
	PL_ST_DMG_KB,                   // 吹飛変換効果(味方→敵)		連続※1状態  	94
	PL_ST_DMG_CURSE,                // 呪い変換効果(味方→敵)		連続※1状態  	95

	/// <summary>
	/// This block uses the same order as the PL_ST_DMG_ block and starts at 96. For example, 96 + 2
	/// (FLINCH) is 98, EN_ST_DMG_FLINCH.
	/// </summary>
	EN_ST_DMG_STAGGER,              // 移動阻害変換効果(敵→味方)	連続※1状態  	96
	EN_ST_DMG_POISUN,               // 毒変換効果(敵→味方)			連続※1状態  	97
	EN_ST_DMG_FLINCH,               // 怯み変換効果(敵→味方)		連続※1状態  	98
	EN_ST_DMG_PARALYSIS,            // 麻痺変換効果(敵→味方)		連続※1状態  	99
	EN_ST_DMG_FREEZE,               // 氷結変換効果(敵→味方)		連続※1状態  	100
	EN_ST_DMG_STUN,                 // スタン変換効果(敵→味方)		連続※1状態  	101
	EN_ST_DMG_SLEEP,                // 睡眠変換効果(敵→味方)		連続※1状態  	102
	EN_ST_DMG_BURN,                 // 火傷変換効果(敵→味方)		連続※1状態  	103
	EN_ST_DMG_KB,                   // 吹飛変換効果(敵→味方)		連続※1状態  	104
	EN_ST_DMG_CURSE,                // 呪い変換効果(敵→味方)		連続※1状態  	105

	/// <summary>
	/// This block uses the same order again and starts at 106. For example, 106 + 9 (CURSE) is 115,
	/// ENB_ST_DMG_CURSE.
	/// </summary>
	ENB_ST_DMG_STAGGER,             // 移動阻害変換効果(敵→味方：ブロック)	連続※1状態  	106
	ENB_ST_DMG_POISUN,              // 毒変換効果(敵→味方：ブロック)		連続※1状態  	107
	ENB_ST_DMG_FLINCH,              // 怯み変換効果(敵→味方：ブロック)		連続※1状態  	108
	ENB_ST_DMG_PARALYSIS,           // 麻痺変換効果(敵→味方：ブロック)		連続※1状態  	109
	ENB_ST_DMG_FREEZE,              // 氷結変換効果(敵→味方：ブロック)		連続※1状態  	110
	ENB_ST_DMG_STUN,                // スタン変換効果(敵→味方：ブロック)	連続※1状態  	111
	ENB_ST_DMG_SLEEP,               // 睡眠変換効果(敵→味方：ブロック)		連続※1状態 	112
	ENB_ST_DMG_BURN,                // 火傷変換効果(敵→味方：ブロック)		連続※1状態  	113
	ENB_ST_DMG_KB,                  // 吹飛変換効果(敵→味方：ブロック)		連続※1状態  	114
	ENB_ST_DMG_CURSE,               // 呪い変換効果(敵→味方：ブロック)		連続※1状態  	115

	/// <summary>
	/// This entry follows ENB_ST_DMG_CURSE, so its value is 116.
	/// </summary>
	PL_SP_RECOVERY_UP,              // マナプレートＤＨ(所持者) 持続１０秒状態 蓄力：SP回復速度蓄力値変動状態	
	                                //持続１０秒状態 持速UP：SP回復速度増加状態	持続１０秒状態 激流：SP回復速度増加中状態

	PL_DEFENSE_UP,                  // ジャストガード 防御UP状態(プレイヤー)  
	PL_ATTACK_UP,                   // 力脚り強化武器	攻撃UP状態(プレイヤー)  
	PL_ARMOR,                       // アーマーモンク モンク強化武器 肉体強化刃 木刀 斬鉄 護身刃 受刃 素振り ハンソウ上
                                    //斬鉄 護身刃 受刃 素振り ハンソウ上強打1上強打2上強打3 
	                                // パワーアーツ（発動時）	属性強撃MAX	スーパーアーマー状態	持続３秒	プレイヤー
                                    //長剣・短剣 レベル１１～２４	属性強撃MAX	アーマー状態	持続３秒	プレイヤー
	                                // 巨剣 傷つく王	無敵					

	PL_WAR_CRY_P,                   // ウォークライ発動中 威圧(大)状態(プレイヤー)  
	PL_WAR_CRY_PP,                  // ウォークライ発動中 威圧(小)状態(プレイヤー)  
	PL_CRITICAL_UP,                 // 必殺効果	クリティカル率UP状態	切疾篭手	百足割拳					
	PL_P_SHIELD,                    // プロテクトシールド（展開中）	物理攻撃ダメージ軽減	セキュリティコード ゼロ					

	PL_HLR_SP_RECOVERY,             // 魔法ヒーラー ベルント プレイヤー1体のSPを5秒間で一定量回復する（発動者が対象）
	PL_CRITICAL_NEEDLE,             // クリティカル発動後の約1秒間ダメージ＋50％

	// #21403 ここから /////////////////
	CMN_SP_ZERO,					// [実機追加]SPゼロ
	CMN_ATTACK_UP,					// [実機追加]武器のランク補正攻撃力
	CMN_DEFFENSE_UP,				// [実機追加]防寒着物理防御力上昇
	CMN_ATTACK_UP_BTL,				// [実機追加]専用装備攻撃力上昇 
	CMN_DEFFENSE_UP_BTL,			// [実機追加]専用防御力上昇 
	CMN_ENC_POISON,					// [実機追加]エンチャント-毒属性
	CMN_ENC_PARALYZE,				// [実機追加]エンチャント-麻痺属性
	CMN_ENC_SLEEP,					// [実機追加]エンチャント-睡眠属性
	CMN_ENC_FREEZE,					// [実機追加]エンチャント-氷結属性
	CMN_ENC_STUN,					// [実機追加]エンチャント-スタン属性
	CMN_ENC_BURN,					// [実機追加]エンチャント-火傷属性
	// #21403 ここまで /////////////////

	MAGIC_SP_ZERO,					// [実機]魔術師スキルノックバック
	PL_HLR_ATK_ENC,                 // #21446 ヒーラースキルデバフ付き攻撃後ノックバック無効化

	HP_AUTO_HOT,					// [実機]ヒーラースキル回復効果上昇 
	PL_WAR_COUNTER_MOJI,			// カウンター時の文字列用

	HP_AUTO01,						// 威圧の邪吟威圧文字用
	HP_AUTO02,						// 威圧の邪吟攻撃アップ文字用
	HP_AUTO03,						// 連撃、撃咬鉄騎文字用
	HP_AUTO04,						// 攻撃アップ文字用
	HP_AUTO05,						// ３ヒット文字用

	TITAN_ATKUP,					// 巨人用攻撃力アップ01(狂気)
	TITAN_ATKUP01,					// 巨人用攻撃力アップ01(亀裂)
	TITAN_ATKUP02,					// 巨人用攻撃力アップ02(亀裂)
	TITAN_ATKUP03,					// 巨人用攻撃力アップ03(亀裂)
	TITAN_ATKUP04,					// 巨人用攻撃力アップ04(亀裂)

	TITAN_PARA_UP01,				// 巨人用麻痺耐性アップ
	TITAN_PARA_UP02,				// 巨人用麻痺耐性アップ02
	TITAN_PARA_UP03,				// 巨人用麻痺耐性アップ03
	TITAN_PARA_UP04,				// 巨人用麻痺耐性アップ04
	TITAN_PARA_UP05,				// 巨人用麻痺耐性アップ05

	SLEEP,							// 睡眠
	NUMB,							// しびれ
	C_MIDOKU,						// 猛毒
	DAMAGE_FIRE,					// 炎ダメージ
	DAMAGE_G_FIRE,					// 炎ダメージ(大)
	DAMAGE_ICE,						// 氷ダメージ
	DAMAGE_G_ICE,					// 氷ダメージ(大)
	DAMAGE_SUMAKO,
	DAMAGE_G_SUMAKO,
	SOUMETSU,						// 掃滅
	DARUMA,							// だるま
	CRYSTAL,						// クリスタル
	COAT,							// コート
	SILVER,							// シルバー
	GOLD,							// ゴールド
	FACE,							// フェイス
	PL_CLEAR_DEBUFF,				// プレイヤー弱体解除
	PL_GHOST,						// プレイヤー幽霊
	LAST_STAND1,					// ラストスタンド1
	LAST_STAND2,					// ラストスタンド2
	LAST_STAND3,					// ラストスタンド3
	/// <summary>
	/// DEAD, VANISH and RESURRECTION index a player's m_st_change_time, not the status table: slots
	/// 17 to 19 (ACT_ST_SPECIAL's TAKARA, TAKARA_100 and HP_KAIHUKU), which no effect in ExecStatus
	/// sets. MAX still counts them.
	/// </summary>
	DEAD = 17,						// 死亡
	VANISH = 18,					// 消滅
	RESURRECTION = 19,				// 蘇生

	/// <summary>
	/// MAX counts every entry from STATUS_CLEAR on. It moves whenever an entry is added, so any
	/// array sized by it must grow with it.
	/// </summary>
	MAX = LAST_STAND3 + 4
}

/// <summary>
/// 戦闘状態の文字列表示
/// </summary>
public enum ACT_STATUS_CHANGE_MOJI : int
{
	/// <summary>
	/// NONE is -1 and ATTACK_DOWN is 0. MAX follows TRAP, making it 40.
	/// </summary>
	NONE = -1,
	ATTACK_DOWN,		// 攻撃力ダウン
	ATTACK_UP,			// 攻撃力アップ
	BLEED,				// 出血
	BURN,				// 火傷
	COUNTER_ATK,		// 反撃
	CRITICAL,			// 会心
	CRITICAL_UP,		// 会心アップ
	CURE,				// 治癒
	CURSE,				// 呪い
	DEFENSE_DOWN,		// 防御力ダウン
	DEFENSE_UP,			// 防御力アップ
	DISARM,				// 武装解除
	FEAR,				// 恐怖
	FREEZE,				// 凍結
	GUARD_BREAK,		// ガードブレイク
	HP_UP,				// HP増強
	INSTANT_CAST,		// インスタント
	MAX_HP_UP,			// 最大HPアップ
	MOVE_DOWN,			// 移動力ダウン
	NO_DAMAGE,			// ノーダメージ
	NO_MOVE,			// 行動不能
	PARALYSIS,			// 麻痺
	POISON,				// 毒
	RESIST_DOWN,		// 属性耐性ダウン
	RESIST_UP,			// 属性耐性アップ
	ROOT,				// 拘束
	SLEEP,				// 眠り
	SNARE,				// 束縛
	SP_RESOCOVERY_UP,	// SP回復力アップ
	SP_DOWN,			// SPダウン
	SP_UP,				// SPアップ
	SPEED_DOWN,			// 移動速度減少
	SPEED_UP,			// 移動速度増加
	STAMINA_DOWN,		// スタミナ減少1/3
	STAMINA_DOWN2,		// スタミナ減少1/2(#14668)
	STAMINA_DOWN3,		// スタミナ減少2倍(#14956)
	STUN,				// スタン
	TAUNT,				// 挑発
	TOLERANT_UP,		// ステータス異常抵抗率アップ
	TRAP,				// トラップ状態
	MAX
}

/// <summary>
/// ステータス異常時のパラメータ
/// ・ACT_SK_TABLEのStatucChangeTarget(ステータス変動効果)のenumと順番を同じにする必要がある。
/// </summary>
public enum ACT_ST_PARAM : int
{
	/// <summary>
	/// STAGGER to CURSE are 0 to 9, and MAX is 10. The three ST_DMG blocks of ACT_STATUS_CHANGE and
	/// the tail of ACT_SKILL_CHANGE_TGT repeat this order, so reordering here needs the same change
	/// there.
	/// </summary>
	NONE=-1,
	STAGGER,
	POISON,
	FLINCH,
	PARALYSIS,
	FREEZE,
	STUN,
	SLEEP,
	BURN,
	KB,
	CURSE,
	MAX
}

/// <summary>
/// スキル変動効果の対象
/// </summary>
public enum ACT_SKILL_CHANGE_TGT : sbyte
{
	/// <summary>
	/// Unlike most of these enums, NONE here is 0, not -1.
	/// </summary>
	NONE = 0,
	DAMAGE,					// ダメージ
	RANGE,					// 範囲
	CRITICAL,				// クリティカル
	STATUS_CHANGE_TIME,		// 状態変化時間
	/// <summary>
	/// STAGGER to CURSE follow ACT_ST_PARAM's order, shifted up by 5. For example, STAGGER is 5
	/// here and 0 there, and CURSE is 14 here and 9 there.
	/// </summary>
	STAGGER,
	POISON,
	FLINCH,
	PARALYSIS,
	FREEZE,
	STUN,
	SLEEP,
	BURN,
	KB,
	CURSE,
	ATTACK = DAMAGE,		// 攻撃力
	MINUS_ST = 16,			// ステータス異常低下
	ST_3 = 17,				// ステータス異常3
}

/// <summary>
/// スキルアイコンタイプ
/// </summary>
public enum ACT_SK_ICN_TYPE : int
{
	/// <summary>
	/// There is no explicit NONE, so 0 is a real icon type. MAX is 10.
	/// </summary>
	SKILL_PHYSICAL_ATK = 0,		//物理攻撃
	SKILL_MAGIC_ATK,			//魔法攻撃
	SKILL_KAIHI,				//回避
	SKILL_KYOUKA,				//強化
	SKILL_STATUS_CHANGE,		//状態変化
	SKILL_BOUGYO,				//防御
	ITEM_KAIHUKU,				//回復系アイテム
	ITEM_KYOUKA,				//強化系アイテム
	ITEM_ENCHANT,				//付属性付加系アイテム
	ITEM_WANA,					//罠系アイテム
    MAX
}

/// <summary>
/// スケジューラ状態
/// </summary>
public enum ACT_TIME_STATE : int
{
	/// <summary>
	/// The states run in order of time remaining, from NONE at 0 to END at 4.
	/// </summary>
	NONE,
	NOKORI_10_MIN,
	NOKORI_5_MIN,
	NOKORI_1_MIN,
	END
}

/// <summary>
/// Values are listed out of order but cover 0 to 7 once each, so they form a complete set of icon
/// indices. There is no MAX entry, so the count is the highest value plus one.
/// </summary>
public enum ACT_SK_ICN_WARRI  : int
{
	SONIC_WAVE	   = 6,	//ソニックウェーブアイコン番号
	HIROIC		   = 1,	//ヒロイックスラッシュ
	ROUND_SLASH    = 3,	//ラウンドスラッシュ
	SWORD_RUSH	   = 7,	//ソードラッシュアイコン番号
	PIANISSING	   = 2,	//ピアニッシングスラッシュ
	SHIELD_CHARGE  = 4,	//シールドチャージ
	COUNTER		   = 0,	//カウンター
	SHIELD_SMASH   = 5,	//シールドスマッシュ
}

public enum ACT_SK_ICN_MAGIC  : int
{
	/// <summary>
	/// The values cover 0 to 15 once each. The comments name the icon, which can differ from the
	/// member name.
	/// </summary>
	FIRE_BALL	   = 1,	/*アイコンナンバー;ファイヤーボール*/
	WATER_BALL	   = 4,	/*アイコンナンバー;ウォーターボール*/
	WIND_CUTTER	   = 12,	/*アイコンナンバー;ウィンドカッター*/
	THUNDER_BALL   = 8,	/*アイコンナンバー;サンダーボール*/
	SUMMON_16T	   = 0,	/*アイコンナンバー;メテオ*/
	FIRE_HUKI	   = 2,	/*アイコンナンバー;灼熱の息吹*/
	ICE_LANCE	   = 6,	/*アイコンナンバー;アイスランス*/
	WIND_HUKI	   = 14,	/*アイコンナンバー;周年の息吹*/
	THUNDER_AOE	   = 9,	/*アイコンナンバー;サンダーAOE*/
	FROST_ZERO	   = 5, /*アイコンナンバー;零度の集束*/
	THUNDER_KYOUKA = 10,	/*アイコンナンバー;サンダーZ*/
	CHARGE_LIGHT   = 11,	/*アイコンナンバー;吸収の光*/
	FROST_NOVA     = 7,	/*アイコンナンバー;フロストノヴァ*/
	WIND_KANTSUU   = 13,	/*アイコンナンバー;ストームウォール */
	METEO		   = 3,	/*アイコンナンバー;ライトニングブレード */
	SAND_STOM 	   = 15,	/*アイコンナンバー;アースランペイジ */
}

public enum ACT_SK_ICN_HEALR  : int
{
	/// <summary>
	/// The explicit values cover 0 to 5.
	/// </summary>
	HOLY_ARROW		= 1,	/*アイコンナンバー;突貫の光矢*/
	HUKITOBASHI		= 0,	/*アイコンナンバー;吹き飛ばし*/
	TGT_HEAL_AOR	= 2,	/*アイコンナンバー;ヒールアウト*/
	INSTANT_HEAL	= 3,	/*アイコンナンバー;インスタント*/
	INSTANT_HEAL_AOE= 4,	/*アイコンナンバー;インスタントAOE */
	TGT_HOT			= 5,	/*アイコンナンバー;テンダーハートアイコン*/
    /// <summary>
    /// POISON has no explicit value and follows TGT_HOT, so it is 6.
    /// </summary>
    POISON //行動不能リセットベンディスト（未実装のため移動しない）
};

public enum ACT_SK_ICN_NINJA  : int
{
	/// <summary>
	/// The values cover 0 to 9 once each.
	/// </summary>
	RENZOKU_KERI	= 5,	/*アイコンナンバー;連続蹴り*/
	RENZOKU_GIRI	= 8,	/*アイコンナンバー;連続斬り*/
	SIBIREDAMA		= 6,	/*アイコンナンバー;アイスボール*/
	DOTON			= 0,	/*アイコンナンバー;リゾーム形状*/
	KATON			= 1,	/*アイコンナンバー;火炎*/
	KUNAI			= 7,	/*アイコンナンバー;クナイ*/
	SLEEP_ATK		= 4,	/*アイコンナンバー;スリープAtk*/
	KYUUSYO			= 3,	/*アイコンナンバー;急所を突く*/
	KAGENUI			= 2,	/*アイコンナンバー;影縫い*/
	HUUTON			= 9, /*アイコンナンバー;ストリームアイコン*/
}

public enum ACT_SK_ICN_HEAVW  : int
{
	/// <summary>
	/// The values cover 0 to 8 once each.
	/// </summary>
	ZENPOU_HUKI		   = 1,	/*アイコンナンバー;ゼンポウ吹き飛ばし*/
	SHOUMEN_KAITEN	   = 3,	/*アイコンナンバー;反転ダメージ*/
	SHOUGEKIHA		   = 4,	/*アイコンナンバー;衝撃波アイコン*/
	LEAP_ATK		   = 0,	/*アイコンナンバー;水流アイコン*/
	KAITEN_ATK		   = 2,	/*アイコンナンバー;回転攻撃アイコン*/
	BASAKU			   = 5,	/*アイコンナンバー;場作成アイコン*/
	TAME_KAITEN_2	   = 6,	/*アイコンナンバー;ため回転（回転速度が遅いアイコン）*/
	TAME_KAITEN_3	   = 7,	/*アイコンナンバー;ため回転（回転速度が速いアイコン）*/
	TATAKITUKE_AOE	   = 8,	/*アイコンナンバー;めまんとりふと激流流*/
}

public enum ACT_SK_ICN_KYOUYUU	: int
{	
	/// <summary>
	/// The seventeen members cover 0 to 16 once each. ATTACK_UP and CRITICAL_UP are 0 and 3, though
	/// they are listed last.
	/// </summary>
	CASTTIME_ITTEIKAIJYO	= 2,		//詠唱時間一定解除
	OTAKEBI1				= 10,		//闘志の叫び上昇文字
	OTAKEBI2				= 11,		//闘志消費なしLv3
	OTAKEBI3				= 12,		//闘志上限20LV3
	SUPER_ARMAGH			= 15,		//スーパーアーマー状態化
	FULL_SWING				= 5,		//フルスイングアイコン
	KEMURI_DAMA				= 9,		//シックスイアイコン
	BAKUDANN				= 1,		//シックスイアイコン	
	KAIHUKU					= 6,		//即時回復アイコン
	KAIHUKU3				= 7,		//時限回復アイコン
	KAISHINN				= 8,		//時限会心率上昇アイコン
	KAIHI					= 16,		//続けて押せば回避するアイコン
	SHIELD_DEFENSE			= 14,		//防御力アップ下降無効化アイコン
	DEFENCE_UP				= 4,		//回避アップアイコン
	SEISHINNSYUTYUU			= 13,		//精神集中時	
	ATTACK_UP               = 0,
	CRITICAL_UP             = 3
}

public enum ACT_SKILL_MATOME_ANIM : int		//顔アイコンのアニメーションの見分け
{
	/// <summary>
	/// IN is 1 and OUT is 0, so the values also read as true and false.
	/// </summary>
	OUT		= 0,
	IN		= 1,
}

public enum ACT_SK_ICN_ITEM  : int
{
	/// <summary>
	/// The fourteen members cover 0 to 13 once each. PARALYZE and SIBIREWANA are separate indices,
	/// 8 and 10, despite sharing a comment.
	/// </summary>
	DEF_UP			= 4,	/*アイコンナンバー ＤＥＦ＿ＵＰ*/
	ATK_UP			= 1,	/*アイコンナンバー ＡＴＫ＿ＵＰ*/
	ATK_DEF_UP		= 0,	/*アイコンナンバー ＡＴＫ＿ＤＥＦ＿ＵＰ*/
	JIRAI			= 6,	/*アイコンナンバー 雷属性 */
	FREEZE			= 5,	/*アイコンナンバー 氷属性 */
	KAIHUKUYAKU		= 7,	/*アイコンナンバー 回復薬 */
	PARALYZE		= 8,	/*アイコンナンバー 麻痺 */
	POISON			= 9,	/*アイコンナンバー 毒 */
	SIBIREWANA		= 10,	/*アイコンナンバー 麻痺 */
	SLEEP			= 11,	/*アイコンナンバー 睡眠 */
	STAN			= 13,	/*アイコンナンバー スタン */
	ST_CLEAR		= 12,	/*アイコンナンバー 状態異常解除 */
	BURN			= 2,	/*アイコンナンバー 火傷 */
	CURSE			= 3,	/*アイコンナンバー 呪い */
}

public enum ACT_SKILL_SET_TYPE : sbyte
{
	/// <summary>
	/// TYPE_1 is 0 and TYPE_2 is 1, so TYPE_MAX is 2.
	/// </summary>
	TYPE_1,	//1列目の8つが変更対象のセット
	TYPE_2,	//2列目の残り7つが変更対象
	TYPE_MAX
}

public enum ACT_SKILL_NUM_TYPE : int
{
	/// <summary>
	/// PERCENTAGE is 0 and SEISUU is 1.
	/// </summary>
	PERCENTAGE,
	SEISUU,
	RATE_PER_HIT,
}

/// <summary>
/// 敵同期攻撃にて、ステート変更ロックを行う際の設定に使用する、ステート
/// </summary>
public enum ACT_SYNC_ATTACK_STATE : sbyte
{
	/// <summary>
	/// Values rise in the order of the handshake, from READY at 1 through END at 8.
	/// TGT_CHANGE_LOCK, at 9, sits outside that sequence.
	/// </summary>
	NONE				= 0,
	READY				,	//準備処理
	READY_WAIT			,	//待機受信
	READY_SEND_WAIT		,	//OK送信待ち
	READY_SEND_OK		,	//OK送信済み
	READY_OK			,	//待ち終える。
	ACT_END				,	//思考終了
	END_WAIT			,	//終了待機
	END					,	//終了
	TGT_CHANGE_LOCK		,	//フェイSPスキル発動中のターゲット動作
	/// <summary>
	/// OK and EXEC are other names of READY_OK: the wait is over and the attack runs.
	/// </summary>
	OK = READY_OK,
	EXEC = READY_OK,
}

//巨人用
public enum ACT_TITAN_PHASE : int
{
	/// <summary>
	/// PHASE_1 is 0, and the rest follow in order, with PHASE_CHARGE_R at 5.
	/// </summary>
	PHASE_1     = 0,	//起動０
	PHASE_2_L,			//起動１
	PHASE_2_R,			//起動２
	PHASE_3,			//起動２
	PHASE_CHARGE_L,		//起動１予備
	PHASE_CHARGE_R,		//起動２予備
}

//ステージの巨人用のインデックス
public enum ACT_STAGE : short
{
	/// <summary>
	/// Each value is a stage index. LV1 gives 3 stages for each of towers 1 to 7 (0 to 20). LV2
	/// gives 5 each (21 to 55). LV3 gives 6 each for towers 1 to 8 (56 to 103).
	/// </summary>
	NONE		= -1,
	TWR_1_LV1_STAGE_1	= 0	,
	TWR_1_LV1_STAGE_2		,
	TWR_1_LV1_STAGE_3		,
	TWR_2_LV1_STAGE_1		,
	TWR_2_LV1_STAGE_2		,
	TWR_2_LV1_STAGE_3		,
	TWR_3_LV1_STAGE_1		,
	TWR_3_LV1_STAGE_2		,
	TWR_3_LV1_STAGE_3		,
	TWR_4_LV1_STAGE_1		,
	TWR_4_LV1_STAGE_2		,
	TWR_4_LV1_STAGE_3		,
	TWR_5_LV1_STAGE_1		,
	TWR_5_LV1_STAGE_2		,
	TWR_5_LV1_STAGE_3		,
	TWR_6_LV1_STAGE_1		,
	TWR_6_LV1_STAGE_2		,
	TWR_6_LV1_STAGE_3		,
	TWR_7_LV1_STAGE_1		,
	TWR_7_LV1_STAGE_2		,
	TWR_7_LV1_STAGE_3		,
	TWR_1_LV2_STAGE_1		,
	TWR_1_LV2_STAGE_2		,
	TWR_1_LV2_STAGE_3		,
	TWR_1_LV2_STAGE_4		,
	TWR_1_LV2_STAGE_5		,
	TWR_2_LV2_STAGE_1		,
	TWR_2_LV2_STAGE_2		,
	TWR_2_LV2_STAGE_3		,
	TWR_2_LV2_STAGE_4		,
	TWR_2_LV2_STAGE_5		,
	TWR_3_LV2_STAGE_1		,
	TWR_3_LV2_STAGE_2		,
	TWR_3_LV2_STAGE_3		,
	TWR_3_LV2_STAGE_4		,
	TWR_3_LV2_STAGE_5		,
	TWR_4_LV2_STAGE_1		,
	TWR_4_LV2_STAGE_2		,
	TWR_4_LV2_STAGE_3		,
	TWR_4_LV2_STAGE_4		,
	TWR_4_LV2_STAGE_5		,
	TWR_5_LV2_STAGE_1		,
	TWR_5_LV2_STAGE_2		,
	TWR_5_LV2_STAGE_3		,
	TWR_5_LV2_STAGE_4		,
	TWR_5_LV2_STAGE_5		,
	TWR_6_LV2_STAGE_1		,
	TWR_6_LV2_STAGE_2		,
	TWR_6_LV2_STAGE_3		,
	TWR_6_LV2_STAGE_4		,
	TWR_6_LV2_STAGE_5		,
	TWR_7_LV2_STAGE_1		,
	TWR_7_LV2_STAGE_2		,
	TWR_7_LV2_STAGE_3		,
	TWR_7_LV2_STAGE_4		,
	TWR_7_LV2_STAGE_5		,
	TWR_1_LV3_STAGE_1		,
	TWR_1_LV3_STAGE_2		,
	TWR_1_LV3_STAGE_3		,
	TWR_1_LV3_STAGE_4		,
	TWR_1_LV3_STAGE_5		,
	TWR_1_LV3_STAGE_6		,
	TWR_2_LV3_STAGE_1		,
	TWR_2_LV3_STAGE_2		,
	TWR_2_LV3_STAGE_3		,
	TWR_2_LV3_STAGE_4		,
	TWR_2_LV3_STAGE_5		,
	TWR_2_LV3_STAGE_6		,
	TWR_3_LV3_STAGE_1		,
	TWR_3_LV3_STAGE_2		,
	TWR_3_LV3_STAGE_3		,
	TWR_3_LV3_STAGE_4		,
	TWR_3_LV3_STAGE_5		,
	TWR_3_LV3_STAGE_6		,
	TWR_4_LV3_STAGE_1		,
	TWR_4_LV3_STAGE_2		,
	TWR_4_LV3_STAGE_3		,
	TWR_4_LV3_STAGE_4		,
	TWR_4_LV3_STAGE_5		,
	TWR_4_LV3_STAGE_6		,
	TWR_5_LV3_STAGE_1		,
	TWR_5_LV3_STAGE_2		,
	TWR_5_LV3_STAGE_3		,
	TWR_5_LV3_STAGE_4		,
	TWR_5_LV3_STAGE_5		,
	TWR_5_LV3_STAGE_6		,
	TWR_6_LV3_STAGE_1		,
	TWR_6_LV3_STAGE_2		,
	TWR_6_LV3_STAGE_3		,
	TWR_6_LV3_STAGE_4		,
	TWR_6_LV3_STAGE_5		,
	TWR_6_LV3_STAGE_6		,
	TWR_7_LV3_STAGE_1		,
	TWR_7_LV3_STAGE_2		,
	TWR_7_LV3_STAGE_3		,
	TWR_7_LV3_STAGE_4		,
	TWR_7_LV3_STAGE_5		,
	TWR_7_LV3_STAGE_6		,
	TWR_8_LV3_STAGE_1		,
	TWR_8_LV3_STAGE_2		,
	TWR_8_LV3_STAGE_3		,
	TWR_8_LV3_STAGE_4		,
	TWR_8_LV3_STAGE_5		,
	TWR_8_LV3_STAGE_6		,
	/// <summary>
	/// Entries after the tower 8 block continue from 104. TWR_0_LV1_STAGE_1 is therefore 104, not
	/// 0, even though it is tower 0.
	/// </summary>
	TWR_0_LV1_STAGE_1		,
	TWR_0_LV1_STAGE_2		,
	TWR_0_LV1_STAGE_3		,
	TWR_0_LV2_STAGE_1		,
	TGS_1F		,
	TGS_2F		,
	TGS_3F		,
	TGS_4F		,
	TWR_R1_STAGE_1	,
	TWR_R2_STAGE_1	,
	TWR_R3_STAGE_1	,
	TWR_GOT_LV1_STAGE_1		,
	TWR_GOT_LV1_STAGE_2		,
	TWR_GOT_LV1_STAGE_3		,
	TWR_GOT_LV1_STAGE_4		,
	TWR_GOT_LV1_STAGE_5		,
	TWR_GOT_LV2_STAGE_1		,
	TWR_GOT_LV2_STAGE_2		,
	TWR_GOT_LV2_STAGE_3		,
	TWR_GOT_LV2_STAGE_4		,
	TWR_GOT_LV2_STAGE_5		,
	TWR_GOT_LV3_STAGE_1		,
	TWR_GOT_LV3_STAGE_2		,
	TWR_GOT_LV3_STAGE_3		,
	TWR_GOT_LV3_STAGE_4		,
	TWR_GOT_LV3_STAGE_5		,
	TWR_GOT_LV3_STAGE_6		,
	TWR_SDK_LV1_STAGE_1		,
	TWR_SDK_LV1_STAGE_2		,
	TWR_SDK_LV1_STAGE_3		,
	TWR_SDK_LV2_STAGE_1		,
	TWR_SDK_LV2_STAGE_2		,
	TWR_SDK_LV2_STAGE_3		,
	TWR_SDK_LV2_STAGE_4		,
	TWR_SDK_LV2_STAGE_5		,
	TWR_SDK_LV3_STAGE_1		,
	TWR_SDK_LV3_STAGE_2		,
	TWR_SDK_LV3_STAGE_3		,
	TWR_SDK_LV3_STAGE_4		,
	TWR_SDK_LV3_STAGE_5		,
	TWR_SDK_LV3_STAGE_6		,
	/// <summary>
	/// The NGZ entries skip stage numbers, so a stage name's digit does not give its offset. NGZ
	/// runs from 145 to 153.
	/// </summary>
	TWR_NGZ_LV1_STAGE_2		,
	TWR_NGZ_LV1_STAGE_3		,
	TWR_NGZ_LV2_STAGE_2		,
	TWR_NGZ_LV2_STAGE_4		,
	TWR_NGZ_LV2_STAGE_5		,
	TWR_NGZ_LV3_STAGE_3		,
	TWR_NGZ_LV3_STAGE_4		,
	TWR_NGZ_LV3_STAGE_5		,
	TWR_NGZ_LV3_STAGE_6		,
	
	/// <summary>
	/// MAX is 154, the total number of stages.
	/// </summary>
	MAX
}

/// <summary>
/// サウンドで使用する再生音声番号
/// SoundDefine.csから参照
/// </summary>
public enum ACT_SE_ID
{
	/// <summary>
	/// NONE is -1, so ACTSTAGESET is 0.
	/// </summary>
	NONE		= -1,		//ナッシング

	/// <summary>
	/// The number at the front of each comment is the value plus 8. For example, ACTSTAGESET is 0
	/// and carries 8, and VO_624 is 223 and carries 231.
	/// </summary>
	ACTSTAGESET		,		// 8ACT_SE_ACTSTAGESET
	JIN_001			,		// 9ACT_SE_JIN_001
	JIN_002			,		//10ACT_SE_JIN_002
	JIN_003			,		//11ACT_SE_JIN_003
	JIN_004			,		//12ACT_SE_JIN_004
	JIN_101			,		//13ACT_SE_JIN_101
	JIN_102			,		//14ACT_SE_JIN_102
	JIN_103			,		//15ACT_SE_JIN_103
	SE_001			,		//16ACT_SE_SE_001
	SE_002			,		//17ACT_SE_SE_002
	SE_007			,		//18ACT_SE_SE_007
	SE_00_BUILD		,		//19ACT_SE_SE_00_BUILD
	SE_00_CANCEL	,		//20ACT_SE_SE_00_CANCEL
	SE_00_CARD_SET_01						,//21ACT_SE_SE_00_CARD_SET_01
	SE_00_CLOSE		,		//22ACT_SE_SE_00_CLOSE
	SE_00_SELECT	,		//23ACT_SE_SE_00_SELECT
	SE_00_WINDOW	,		//24ACT_SE_SE_00_WINDOW
	SE_011			,		//25ACT_SE_SE_011
	SE_012			,		//26ACT_SE_SE_012
	SE_014			,		//27ACT_SE_SE_014
	SE_015			,		//28ACT_SE_SE_015
	SE_016			,		//29ACT_SE_SE_016
	SE_017			,		//30ACT_SE_SE_017
	SE_018			,		//31ACT_SE_SE_018
	SE_019			,		//32ACT_SE_SE_019
	SE_021			,		//33ACT_SE_SE_021
	SE_022			,		//34ACT_SE_SE_022
	SE_023			,		//35ACT_SE_SE_023
	SE_024			,		//36ACT_SE_SE_024
	SE_025			,		//37ACT_SE_SE_025
	SE_027			,		//38ACT_SE_SE_027
	SE_029			,		//39ACT_SE_SE_029
	SE_030			,		//40ACT_SE_SE_030
	SE_031			,		//41ACT_SE_SE_031
	SE_032			,		//42ACT_SE_SE_032
	SE_033			,		//43ACT_SE_SE_033
	SE_034			,		//44ACT_SE_SE_034
	SE_035			,		//45ACT_SE_SE_035
	SE_036			,		//46ACT_SE_SE_036
	SE_037			,		//47ACT_SE_SE_037
	SE_038			,		//48ACT_SE_SE_038
	SE_039			,		//49ACT_SE_SE_039
	SE_048			,		//50ACT_SE_SE_048
	SE_053			,		//51ACT_SE_SE_053
	SE_055			,		//52ACT_SE_SE_055
	SE_056			,		//53ACT_SE_SE_056
	SE_057			,		//54ACT_SE_SE_057
	SE_058			,		//55ACT_SE_SE_058
	SE_060			,		//56ACT_SE_SE_060
	SE_061			,		//57ACT_SE_SE_061
	SE_062			,		//58ACT_SE_SE_062
	SE_067			,		//59ACT_SE_SE_067
	SE_068			,		//60ACT_SE_SE_068
	SE_070			,		//61ACT_SE_SE_070
	SE_071			,		//62ACT_SE_SE_071
	SE_072			,		//63ACT_SE_SE_072
	SE_073			,		//64ACT_SE_SE_073
	SE_111			,		//65ACT_SE_SE_111
	SE_112			,		//66ACT_SE_SE_112
	SE_122			,		//67ACT_SE_SE_122
	SE_172			,		//68ACT_SE_SE_172
	SE_191			,		//69ACT_SE_SE_191
	SE_192			,		//70ACT_SE_SE_192
	SE_201			,		//71ACT_SE_SE_201
	SE_202			,		//72ACT_SE_SE_202
	SE_211			,		//73ACT_SE_SE_211
	SE_212			,		//74ACT_SE_SE_212
	SE_221			,		//75ACT_SE_SE_221
	SE_251			,		//76ACT_SE_SE_251
	SE_252			,		//77ACT_SE_SE_252
	SE_271			,		//78ACT_SE_SE_271
	SE_2D_007		,		//79ACT_SE_SE_2D_007
	SE_2D_016		,		//80ACT_SE_SE_2D_016
	SE_2D_018		,		//81ACT_SE_SE_2D_018
	SE_2D_019		,		//82ACT_SE_SE_2D_019
	SE_2D_022		,		//83ACT_SE_SE_2D_022
	SE_2D_023		,		//84ACT_SE_SE_2D_023
	SE_2D_024		,		//85ACT_SE_SE_2D_024
	SE_2D_027		,		//86ACT_SE_SE_2D_027
	SE_2D_029		,		//87ACT_SE_SE_2D_029
	SE_2D_030		,		//88ACT_SE_SE_2D_030
	SE_2D_038		,		//89ACT_SE_SE_2D_038
	SE_2D_039		,		//90ACT_SE_SE_2D_039
	SE_2D_057		,		//91ACT_SE_SE_2D_057
	SE_2D_058		,		//92ACT_SE_SE_2D_058
	SE_2D_060		,		//93ACT_SE_SE_2D_060
	SE_2D_062		,		//94ACT_SE_SE_2D_062
	SE_2D_070		,		//95ACT_SE_SE_2D_070
	SE_2D_1000		,		//96ACT_SE_SE_2D_1000
	SE_2D_1001		,		//97ACT_SE_SE_2D_1001
	SE_2D_111		,		//98ACT_SE_SE_2D_111
	SE_2D_112		,		//99ACT_SE_SE_2D_112
	SE_2D_122		,		//100ACT_SE_SE_2D_122
	SE_2D_192		,		//101ACT_SE_SE_2D_192
	SE_2D_211		,		//102ACT_SE_SE_2D_211
	SE_2D_221		,		//103ACT_SE_SE_2D_221
	SE_2D_300		,		//104ACT_SE_SE_2D_300
	SE_2D_310		,		//105ACT_SE_SE_2D_310
	SE_2D_311		,		//106ACT_SE_SE_2D_311
	SE_2D_320		,		//107ACT_SE_SE_2D_320
	SE_2D_340		,		//108ACT_SE_SE_2D_340
	SE_300			,		//109ACT_SE_SE_300
	SE_301			,		//110ACT_SE_SE_301
	SE_310			,		//111ACT_SE_SE_310
	SE_311			,		//112ACT_SE_SE_311
	SE_320			,		//113ACT_SE_SE_320
	SE_330			,		//114ACT_SE_SE_330
	SE_340			,		//115ACT_SE_SE_340
	SE_341			,		//116ACT_SE_SE_341
	SE_342			,		//117ACT_SE_SE_342
	SE_401			,		//118ACT_SE_SE_401
	SE_411			,		//119ACT_SE_SE_411
	SE_420			,		//120ACT_SE_SE_420
	SE_421			,		//121ACT_SE_SE_421
	SE_500			,		//122ACT_SE_SE_500
	VO_001			,		//123ACT_SE_VO_001
	VO_002			,		//124ACT_SE_VO_002
	VO_003			,		//125ACT_SE_VO_003
	VO_004			,		//126ACT_SE_VO_004
	VO_006			,		//127ACT_SE_VO_006
	VO_007			,		//128ACT_SE_VO_007
	VO_008			,		//129ACT_SE_VO_008
	VO_009			,		//130ACT_SE_VO_009
	VO_010			,		//131ACT_SE_VO_010
	VO_011			,		//132ACT_SE_VO_011
	VO_012			,		//133ACT_SE_VO_012
	VO_013			,		//134ACT_SE_VO_013
	VO_014			,		//135ACT_SE_VO_014
	VO_015			,		//136ACT_SE_VO_015
	VO_016			,		//137ACT_SE_VO_016
	VO_017			,		//138ACT_SE_VO_017
	VO_020			,		//139ACT_SE_VO_020
	VO_022			,		//140ACT_SE_VO_022
	VO_101			,		//141ACT_SE_VO_101
	VO_102			,		//142ACT_SE_VO_102
	VO_103			,		//143ACT_SE_VO_103
	VO_104			,		//144ACT_SE_VO_104
	VO_106			,		//145ACT_SE_VO_106
	VO_111			,		//146ACT_SE_VO_111
	VO_112			,		//147ACT_SE_VO_112
	VO_114			,		//148ACT_SE_VO_114
	VO_115			,		//149ACT_SE_VO_115
	VO_116			,		//150ACT_SE_VO_116
	VO_136			,		//151ACT_SE_VO_136
	VO_141			,		//152ACT_SE_VO_141
	VO_142			,		//153ACT_SE_VO_142
	VO_144			,		//154ACT_SE_VO_144
	VO_146			,		//155ACT_SE_VO_146
	VO_161			,		//156ACT_SE_VO_161
	VO_162			,		//157ACT_SE_VO_162
	VO_163			,		//158ACT_SE_VO_163
	VO_166			,		//159ACT_SE_VO_166
	VO_182			,		//160ACT_SE_VO_182
	VO_183			,		//161ACT_SE_VO_183
	VO_185			,		//162ACT_SE_VO_185
	VO_186			,		//163ACT_SE_VO_186
	VO_205			,		//164ACT_SE_VO_205
	VO_206			,		//165ACT_SE_VO_206
	VO_211			,		//166ACT_SE_VO_211
	VO_212			,		//167ACT_SE_VO_212
	VO_213			,		//168ACT_SE_VO_213
	VO_214			,		//169ACT_SE_VO_214
	VO_216			,		//170ACT_SE_VO_216
	VO_234			,		//171ACT_SE_VO_234
	VO_235			,		//172ACT_SE_VO_235
	VO_236			,		//173ACT_SE_VO_236
	VO_241			,		//174ACT_SE_VO_241
	VO_242			,		//175ACT_SE_VO_242
	VO_243			,		//176ACT_SE_VO_243
	VO_244			,		//177ACT_SE_VO_244
	VO_245			,		//178ACT_SE_VO_245
	VO_251			,		//179ACT_SE_VO_251
	VO_252			,		//180ACT_SE_VO_252
	VO_253			,		//181ACT_SE_VO_253
	VO_255			,		//182ACT_SE_VO_255
	VO_256			,		//183ACT_SE_VO_256
	VO_261			,		//184ACT_SE_VO_261
	VO_262			,		//185ACT_SE_VO_262
	VO_263			,		//186ACT_SE_VO_263
	VO_264			,		//187ACT_SE_VO_264
	VO_266			,		//188ACT_SE_VO_266
	VO_313			,		//189ACT_SE_VO_313
	VO_314			,		//190ACT_SE_VO_314
	VO_315			,		//191ACT_SE_VO_315
	VO_316			,		//192ACT_SE_VO_316
	VO_317			,		//193ACT_SE_VO_317
	VO_318			,		//194ACT_SE_VO_318
	VO_319			,		//195ACT_SE_VO_319
	VO_322			,		//196ACT_SE_VO_322
	VO_323			,		//197ACT_SE_VO_323
	VO_324			,		//198ACT_SE_VO_324
	VO_325			,		//199ACT_SE_VO_325
	VO_326			,		//200ACT_SE_VO_326
	VO_327			,		//201ACT_SE_VO_327
	VO_328			,		//202ACT_SE_VO_328
	VO_329			,		//203ACT_SE_VO_329
	VO_410			,		//204ACT_SE_VO_410
	VO_411			,		//205ACT_SE_VO_411
	VO_412			,		//206ACT_SE_VO_412
	VO_501			,		//207ACT_SE_VO_501
	VO_502			,		//208ACT_SE_VO_502
	VO_503			,		//209ACT_SE_VO_503
	VO_505			,		//210ACT_SE_VO_505
	VO_506			,		//211ACT_SE_VO_506
	VO_507			,		//212ACT_SE_VO_507
	VO_515			,		//213ACT_SE_VO_515
	VO_516			,		//214ACT_SE_VO_516
	VO_517			,		//215ACT_SE_VO_517
	VO_518			,		//216ACT_SE_VO_518
	VO_521			,		//217ACT_SE_VO_521
	VO_522			,		//218ACT_SE_VO_522
	VO_600			,		//219ACT_SE_VO_600
	VO_601			,		//220ACT_SE_VO_601
	VO_602			,		//221ACT_SE_VO_602
	VO_603			,		//222ACT_SE_VO_603
	VO_610			,		//223ACT_SE_VO_610
	VO_611			,		//224ACT_SE_VO_611
	VO_612			,		//225ACT_SE_VO_612
	VO_613			,		//226ACT_SE_VO_613
	VO_620			,		//227ACT_SE_VO_620
	VO_621			,		//228ACT_SE_VO_621
	VO_622			,		//229ACT_SE_VO_622
	VO_623			,		//230ACT_SE_VO_623
	VO_624			,		//231ACT_SE_VO_624

	/// <summary>
	/// MAX is 224. Inserting an entry shifts every later ID, so the sound data that uses these
	/// values must shift with it.
	/// </summary>
	MAX
}
