/*
 * Serializable sbyte enum of five entries numbered 0 to 4, with MAX as 5.
 */
using System;

[Serializable]
public enum ACT_AI_TGT_TYPE : sbyte
{
	IKARI,
	CLOSE,
	FAR,
	RANDOM,
	RANDOM_NOT_TGT,
	MAX
}
