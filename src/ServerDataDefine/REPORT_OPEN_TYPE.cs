namespace ServerDataDefine
{
	/// <summary>
	/// レポートの既読フラグ (open_flg). 読むとクライアントでも 1 を入れる
	/// </summary>
	public enum REPORT_OPEN_TYPE
	{
		OPEN			= 1,
	}
}
