/// <summary>
/// Text ids of the battle animation log's messages; the same texts the report's text log uses.
/// </summary>
public static class MessageID
{
	public const ushort MESSAGE_COMMAND_COMMAND		= 3255;	// C-SKL
	public const ushort MESSAGE_COMMAND_SKILL		= 3257;	// M-SKL
	public const ushort MESSAGE_COMMAND_DAMAGE		= 3258;	// M-DMG
	public const ushort MESSAGE_COMMAND_DAMAGE_ESP	= 3259;	// M-RDMG
	public const ushort MESSAGE_COMMAND_HEAL2		= 3260;	// M-HEL
	public const ushort EFFECT_HEAL_STR				= 3279;	// M-BUFF kind 1
	public const ushort EFFECT_DAMAGE_BUFF_STR		= 3280;	// M-BUFF kind 6
	public const ushort MESSAGE_COMMAND_WSKLBK		= 3285;	// M-WSKL_BK
	public const ushort MESSAGE_COMMAND_DIE			= 3287;	// M-KILL
	public const ushort MESSAGE_COMMAND_FAIL		= 3289;	// M-FAIL
	public const ushort MESSAGE_OTHER_MEDALWEALTH	= 3296;
}
