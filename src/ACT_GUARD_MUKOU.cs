public enum ACT_GUARD_MUKOU : sbyte
{
	/// <summary>
	/// OFF is an attack that any guard stops. FLAG_2 also breaks a type 2 guard. WK is the weak
	/// flag that lets a boss keep its super armor.
	/// </summary>
	OFF = 0,
	WK,
	FLAG_2,
}
