/*
 * Shared quest enums for icons, prizes, a radio button group and window items.
 */
using System;

namespace QuestCommonDefine
{
	public enum Icon
	{
		City,
		Common,
		Flag,
		Magic,
	}

	public enum Prize
	{
		Wood,
		Stone,
		Iron,
		Crystal,
		Dp,
		Cp,
		Reign,
		Others,
		/// <summary>
		/// Num is 8, the number of prize members declared above it.
		/// </summary>
		Num,
	}

	public enum RadioButtonGroup
	{
		PanelTabs = 10000,
	}

	public enum WindowItem
	{
		Title,
		Progress,
		Line0,
		Reward,
		Line1,
		Limit,
		Line2,
		Receive,
		Special,
		Content,
	}
}
