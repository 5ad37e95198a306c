/*
 * Internal three-step state: WAIT, NEXT and END, valued 0 to 2.
 */
using UnityEngine;

internal enum OPENING_RING_STATE{
	WAIT,
	NEXT,
	END,
}
