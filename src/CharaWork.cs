/// <summary>
/// キャラクター情報
/// </summary>
public class CharaWork
{
	/// <summary>
	/// Base jobs by the server's job numbers (ActplayJobDef): the knight is the heavy warrior, the
	/// monk the ninja.
	/// </summary>
	public enum BASEJOB
	{
		WARRIOR	= ActplayJobDef.SWORDMAN,	// 戦士
		KNIGHT	= ActplayJobDef.WARRIOR,	// 重戦士
		MAGI	= ActplayJobDef.MAGE,		// 魔法使い
		HEALER	= ActplayJobDef.CRELIC,		// ヒーラー
		MONK	= ActplayJobDef.NINJA,		// 忍者
	}
}
