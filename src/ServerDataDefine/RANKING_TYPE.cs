namespace ServerDataDefine
{
	/// <summary>
	/// ランキング種別 (サーバへ送る type). 0:同盟, 1:総合, 6/7:アリーナ(今週/先週), 9/10:イベント/国家 は各画面が数値で持つ
	/// </summary>
	public enum RANKING_TYPE
	{
		ATTACK			= 2,	// 攻撃
		DEFENSE			= 3,	// 防衛
		RAID_TOTAL		= 11,	// 討伐(累計)
		RAID_LASTWEEK	= 12,	// 討伐(先週)
	}
}
