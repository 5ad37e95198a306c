/// <summary>
/// Pairs a tile id with a float percentage.
/// </summary>
public struct SupportCrystalBonus
{
	public int tile_id;

	public float percentage;
}
