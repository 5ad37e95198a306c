/*
 * Serializable sbyte kinds 0 to 2 plus NONE -1, where HP reuses MAX's value 3 and so compares
 * equal to it.
 */
using System;

[Serializable]
public enum ACT_AI_KYORI_TYPE : sbyte
{
	MAX = 3,
	CLOSE = 0,
	MIDDLE = 1,
	LONG = 2,
	NONE = -1,
	HP = ACT_AI_KYORI_TYPE.MAX
}
