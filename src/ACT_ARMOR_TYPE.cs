/*
 * Serializable sbyte enum where NONE is 0, so default values read as NONE.
 */
using System;

[Serializable]
public enum ACT_ARMOR_TYPE : sbyte
{
	NONE,
	BREAK_GUARD
}
