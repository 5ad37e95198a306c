/// <summary>
/// Integer shop item identifiers, grouped by effect. Every value in the class is different from the
/// others, so any one of them can be told apart in a switch.
/// </summary>
public class ShopItemCatalogDef
{
	// 資源収集力増加
	public const int MATERIAL_ALL_BONUS    = 1041500;	// 資源収集力増加
	public const int WOOD_BONUS            = 1001500;	// 木材収集力増加
	public const int STONE_BONUS           = 1011500;	// 石材収集力増加
	public const int IRON_BONUS            = 1021500;	// 鉄収集力増加

	// 消費資源軽減
	public const int COST_BONUS_SET		   = 2005600;	// 6.消費資源軽減(横4)
	/// <summary>
	/// The five numbered entries rise by 100 from 2005100 to 2005500, and the set entry above them
	/// continues the run at 2005600.
	/// </summary>
	public const int COST_BONUS_1		   = 2005100;	// 1.消費資源軽減
	public const int COST_BONUS_2		   = 2005200;	// 2.消費資源軽減
	public const int COST_BONUS_3		   = 2005300;	// 3.消費資源軽減
	public const int COST_BONUS_4		   = 2005400;	// 4.消費資源軽減
	public const int COST_BONUS_5		   = 2005500;	// 5.消費資源軽減

	// 軍隊収容力増加
	public const int MONSTER_CAPACITY_UP   = 2010000;

	// 戦闘力増加
	public const int BATTLE_BONUS_SET	   = 3003000;	// 3.戦闘力増加(横1)
	/// <summary>
	/// The set entry declared above these two is 3003000, after attack at 3001000 and defense at
	/// 3002000.
	/// </summary>
	public const int ATTACK_BONUS		   = 3001000;	// 1.攻撃力増加
	public const int DEFENSE_BONUS		   = 3002000;	// 2.防御力増加

	// 経験値増加
	public const int EXP_BONUS			   = 3010000;
	public const int EXP_BONUS_COMMANDER   = 3010100;

	// ダンジョンチャレンジ増加
	public const int DUNGEON_CHALLENGE     = 5001000;

	public const int TICKET_STATUS_RESET = 16003000;		// ステータスリセットチケット

	public const int TICKET_BUILD_ADDITIONAL_RESERVE = 17000000;	// 建設予約追加チケット
	public const int TICKET_BUILD_FINISH_IMMEDIATE   = 18000000;	// 即時完了チケット
	public const int TICKET_BATTLE_RETURN_IMMEDIATE  = 18001000;	// 即時帰還チケット
}
