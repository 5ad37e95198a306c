/*
 * Serializable sbyte enum with CIRCLE 0 and BOX 1, and MAX 2 as their count.
 */
using System;

[Serializable]
public enum ACT_ATTACK_COLI_TYPE : sbyte
{
	CIRCLE,
	BOX,
	MAX
}
