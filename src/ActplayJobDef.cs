// Actの仕事
public class ActplayJobDef
{
	/// <summary>
	/// Job ids run consecutively from 1 to 6; none of them is 0.
	/// </summary>
	public const int SWORDMAN = 1;
	public const int WARRIOR = 2;
	public const int MAGE = 3;
	public const int CRELIC = 4;
	public const int NINJA = 5;
	public const int SWORDMAN_KING = 6;
}
