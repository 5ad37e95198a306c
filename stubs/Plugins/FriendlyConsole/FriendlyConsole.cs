// Stand-in for the FriendlyConsole on-screen log console, which SkitNetwork and SkitParser name as their Debug:
// this player has no screen, so a message is shown nowhere.
public static class FriendlyConsole
{
	public static void LogWarning( object message )
	{
	}
}
