/*
 * Page states run in order from START to END, and MAX after them equals 9.
 */
using UnityEngine;

public enum MY_PAGE_STATE
{
	START,
	REQ_WAIT,
	INPUT_WAIT,
	REGIST_WAIT,
	MY_PAGE,
	GO_TO_SCENE,
	SAFARI_WAIT,

	ERROR,
	END,
	MAX,
}
