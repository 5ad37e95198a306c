/*
 * Two page fade kinds: SCREEN_FADE is 0 and MOJI_FADE is 1.
 */
using UnityEngine;

public enum PAGE_TYPE
{
	SCREEN_FADE,
	MOJI_FADE,
}
