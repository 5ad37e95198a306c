namespace UnitEditCommonDefine
{
	/// <summary>
	/// TutorialInfo.Mode: 3 is the unit setup tutorial (arrows shown).
	/// </summary>
	public enum TutorialMode
	{
		Indication = 3,
	};
}
