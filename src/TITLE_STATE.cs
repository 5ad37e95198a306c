/*
 * Title flow states run in order from START to END, and MAX equals 8.
 */
using UnityEngine;

public enum TITLE_STATE
{
	START,
	AUTH_WAIT,
	LOGIN_REQ,
	LOGIN_WAIT,

	GO_TO_SCENE,
	GO_TO_REGIST_NAME,

	ERROR,
	END,
	MAX,
}
