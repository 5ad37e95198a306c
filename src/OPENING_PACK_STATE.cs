/*
 * Internal steps: two request-wait pairs, fades around a movie wait, then END and ERROR.
 */
using UnityEngine;

internal enum OPENING_PACK_STATE{
	WAIT,
	REQ_1,
	REQ_WAIT_1,
	REQ_2,
	REQ_WAIT_2,
	FADE_OUT_1,
	MOVIE_WAIT,
	FADE_OUT_2,
	END,
	ERROR,
}
