/// <summary>
/// Values of the user's flags sent at login.
/// </summary>
public static class CommonUserData
{
	public const int FLAG_STATUS_NON = 0;
}
