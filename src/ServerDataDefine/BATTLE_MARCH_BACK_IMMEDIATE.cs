namespace ServerDataDefine
{
	/// <summary>
	/// 即時帰還ボタン (is_button). NONE:ボタンなし
	/// </summary>
	public enum BATTLE_MARCH_BACK_IMMEDIATE
	{
		NONE			= 0,
	}
}
