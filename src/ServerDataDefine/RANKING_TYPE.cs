namespace ServerDataDefine
{
	/// <summary>
	/// ランキング種別 (サーバへ送る type). 0:同盟, 1:総合, 6/7:アリーナ(今週/先週), 9/10:イベント/国家 は各画面が数値で持つ
	/// </summary>
	public enum RANKING_TYPE
	{
		ATTACK			= 2,	// 攻撃
		DEFENSE			= 3,	// 防衛
		RAID_TOTAL		= 4,	// 討伐(累計)
		RAID_LASTWEEK	= 5,	// 討伐(先週)
	}
}
