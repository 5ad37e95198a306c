/// <summary>
/// Two negative sentinel codes, -1000 and -999, that no non-negative value can collide with.
/// </summary>
public enum AI_EX : int
{
	SFT = -1000,

	END = -999
};
