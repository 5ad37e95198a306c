/// <summary>
/// Shared gacha types: a card's rarity value and the five element kinds.
/// </summary>
public class GachaSceneDef
{
	public class CardDesc
	{
		public int m_Rarity;
	}

	public enum Element
	{
		Electric = 0,
		Fire = 1,
		Ice = 2,
		Stone = 3,
		Whirlwind = 4,
	}
}
