/// <summary>
/// Place holders in the message texts, replaced by names and values.
/// </summary>
public static class STRING_COMMAND
{
	public const string MONSTER_01		= "[MONSTER_01]";
	public const string COMMANDER_01	= "[COMMANDER_01]";
	public const string COMMAND_01		= "[COMMAND_01]";
	public const string SKILL_01		= "[SKILL_01]";
	public const string KIND_01			= "[KIND_01]";
	public const string VALUE_01		= "[VALUE_01]";
}
