/// <summary>
/// Quest treasure IDs; the number after the name in each comment is a quantity.
/// </summary>
public class QuestTreasureDef
{
	public const int PROOF_OF_THE_KING = 1000;	//征王の証
	public const int AREA_RELEASE_2 = 1001;		//解放の地二
	public const int AREA_RELEASE_3 = 1002;		//解放の地三
	public const int DRAGON_BALL = 2000;		//龍珠の欠片	数量4000
	public const int A_PIECE_OF_MAP = 3000;		//地図の欠片	500 or 1000
	public const int SMALL_GOLD = 4000;			//小さな金塊	4000
}
