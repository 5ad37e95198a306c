/// <summary>
/// Static holder for one shared ShopPackData field that any code can read or replace.
/// </summary>
public static class ShopContextScript
{
	public static ShopPackData data;
}
