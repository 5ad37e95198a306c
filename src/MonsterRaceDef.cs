/// <summary>
/// Race IDs run from 0 to 8; MAX is the count, for sizing arrays and bounding loops.
/// </summary>
public class MonsterRaceDef
{
	public const int INSECT    = 0;	// 昆虫族
	public const int BEAST     = 1;	// 獣族
	public const int DEMIHUMAN = 2;	// 亜人族
	public const int UNDEAD    = 3;	// アンデッド族
	public const int SPIRIT    = 4;	// 幻霊族
	public const int CRYPTID   = 5;	// 未確認
	public const int GIANT     = 6;	// 巨人族
	public const int DEVIL     = 7;	// 悪魔族
	public const int DRAGON    = 8;	// 竜族
	public const int MAX       = 9;	// 制限数
}
