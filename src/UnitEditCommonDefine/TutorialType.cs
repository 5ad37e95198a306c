namespace UnitEditCommonDefine
{
	/// <summary>
	/// TutorialInfo.Mode values: 0 is no tutorial, 8 the synthesis tutorial.
	/// </summary>
	public static class TutorialType
	{
		public const int None = 0;
		public const int TypeSynth = 8;
	}
}
