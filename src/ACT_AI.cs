/*
 * Serializable sbyte enum where MAIN 0 is the default, SUB is 1, and MAX 2 counts them.
 */
using System;

[Serializable]
public enum ACT_AI : sbyte
{
	MAIN,
	SUB,
	MAX
}
