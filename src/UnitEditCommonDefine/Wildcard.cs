namespace UnitEditCommonDefine
{
	/// <summary>
	/// メッセージ中の置き換え文字列([MONSTER_01]等).
	/// </summary>
	public class Wildcard
	{
		/// <summary>
		/// Every string starts empty rather than null, so unset fields need no null check.
		/// </summary>
		public string monsterName1 = string.Empty;
		public string monsterName2 = string.Empty;
		public string skillName1 = string.Empty;
		public string skillName2 = string.Empty;
		public string value1 = string.Empty;
		public string value2 = string.Empty;
		public string value3 = string.Empty;
		public string value4 = string.Empty;
		public string value5 = string.Empty;
		public string cardNum = string.Empty;
		public string time = string.Empty;
		public bool retry;
	}
}
