/// <summary>
/// NONE is 0, the sbyte default; SEND, at 1, is the only other value.
/// </summary>
public enum ACT_EVENT_FLAG : sbyte
{
	NONE = 0,
	SEND,		// 送信する
}
