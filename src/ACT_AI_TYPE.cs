/*
 * Serializable sbyte enum with NONE 0 as the default, then CLOSE 1 and LONG 2.
 */
using System;

[Serializable]
public enum ACT_AI_TYPE : sbyte
{
	NONE,
	CLOSE,
	LONG
}
