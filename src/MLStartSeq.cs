/// <summary>
/// 起動シーケンス.
/// </summary>
public class MLStartSeq
{
	/// <summary>
	/// The start_seq of the login reply, in the order the start-up runs; 6 is the opening pack's
	/// start (TitleControl). START_ERROR is none of the steps.
	/// </summary>
	public enum StSeq
	{
		START_ERROR = -1,
		TUTORIAL_SHOW_POLICY = 0,
		TUTORIAL_START,
		TUTORIAL_KCID,
		TUTORIAL_NAME,
		CREATE_HOME,
		CREATE_CASTLE,
		OPENING_PACK_START,
		OPENING_PACK,
		LOGIN_BONUS_START,
		LOGIN_BONUS,
	}
}
