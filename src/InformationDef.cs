/// <summary>
/// Integer identifiers for information entries: one value in the 10000s, a run from 12000 to 12022
/// and 99999 on its own. 12015 and 12016 are not defined. Many steps come in groups, such as a base
/// entry followed by its WAIT or FINISH entry. Being const, the values are compiled into every
/// caller, so changing one means rebuilding the code that uses it.
/// </summary>
public class InformationDef
{
	public const int INFO_ALLIANCE_JOIN				= 10009;	// アライアンス参加のお知らせ
	public const int INFO_BUILD_WOOD_LV1			= 12000;	// 建物建設1。木工所建設(1#233#3)
	public const int INFO_BUILD_WOOD_LV1_WAIT		= 12001;	// 建物建設2。木工所建設時間待ち(1#234#3)
	public const int INFO_BUILD_WOOD_LV1_QUEST_TUP	= 12002;	// 建物建設3。木工所建設クエスト到達(1#235#3)
	public const int INFO_BUILD_STONE_LV1			= 12003;	// 建物建設4。石切場建設(1#298#3)
	public const int INFO_BUILD_IRON_LV1			= 12004;	// 建物建設5。鉱山建設(1#299#3)
	public const int INFO_BUILD_STRAGE_LV1			= 12005;	// 建物建設6。蔵建設(1#300#3)
	public const int INFO_DESTRUCTION_DUST			= 12006;	// 施設解体
	public const int INFO_DESTRUCTION_DUST_WAIT		= 12007;	// 施設解体時間待ち
	public const int INFO_DESTRUCTION_DUST_FINISH	= 12008;	// 施設解体完了
	public const int INFO_BUILD_SUMMON_TOWER		= 12009;	// 建物建設6。召喚塔建設(1#300#3)
	public const int INFO_ORGANIZATION_OF_THE_UNIT	= 12010;	// ユニットの編成(0#131#2)
	public const int INFO_TUT_FIELD_MAP				= 12011;	// フィールドマップを見よう(0#126#2)
	public const int INFO_LAND_LV1					= 12012;	// 拡張工事1。整地(1#265#3)
	public const int INFO_LAND_LV1_WAIT				= 12013;	// 拡張工事開始
	public const int INFO_REPORT					= 12014;	// 拡張工事2。整地時間待ち(1#266#3)
	public const int INFO_GOTO_THE_DUNGEON			= 12017;	// 暗黒洞窟へGO!(0#226#3)
	public const int INFO_GOTO_THE_DUNGEON_NONE_CLEAR	= 12018;	// レポート確認(未クリア)(1#340#3)
	public const int INFO_GOTO_THE_DUNGEON_CLEAR		= 12019;	// レポート確認(クリア済み)(1#350#3)
	public const int INFO_GOTO_THE_DUNGEON_FINISH	= 12020;	// 暗黒洞窟へGO!完了(1#351#3)
	public const int INFO_GACHA_CLEAR_TICKET		= 12021;	// ガチャを引こう(1#371#2)
	public const int INFO_GACHA_CLEAR_TICKET_FINISH	= 12022;	// ガチャを引こう(1#372#2)
	public const int INFO_TGS_MESSAGE				= 99999;	// TGS開催のお知らせ
}
