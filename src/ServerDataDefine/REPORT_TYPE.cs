namespace ServerDataDefine
{
	/// <summary>
	/// レポート種別 (1:攻撃, 2:防衛, 3:アライアンス活動)
	/// </summary>
	public enum REPORT_TYPE
	{
		DEFENSE			= 2,
	}
}
