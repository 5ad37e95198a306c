/// <summary>
/// Only OFF is declared, at 0, which is the sbyte default.
/// </summary>
public enum ACT_FORCE_KEY_ROT : sbyte
{
	OFF = 0,
}
