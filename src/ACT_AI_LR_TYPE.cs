/*
 * Serializable sbyte sides with LEFT 0, RIGHT 1 and NONE -1, while MAX 2 counts the sides.
 */
using System;

[Serializable]
public enum ACT_AI_LR_TYPE : sbyte
{
	MAX = 2,
	LEFT = 0,
	RIGHT = 1,
	NONE = -1
}
