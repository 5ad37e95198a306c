/// <summary>
/// 文字列ID by subject. The code gives no number for these: they follow MLKey's.
/// </summary>
public class TextData
{
	public enum Global : ushort
	{
		COMPLETE_THANKS = 3581,
	}
	public enum Server : ushort
	{
		ER_RESPONSE = 3582,
	}
	public enum Poll : ushort
	{
		TITLE_FEED = 3583,
	}
}
