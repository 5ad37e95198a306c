/// <summary>
/// States for the job-decision and ID-entry flows; values are implicit from 0, so reordering
/// entries renumbers them.
/// </summary>
internal enum JOB_DECIDE_STATE : int
{
	WAIT = 0,
	JOB_DECISION_WAIT,
	ERROR,
}

internal enum KCID_ENTRY_STATE : int
{
	IDLE = 0,
	NEXT_CHECK,
	NEXT_CREATE,
	WAIT_CHECK,
	WAIT_CREATE,
	KCID_CHECK_INIT,
	KCID_CREATE_INIT,
	KCID_CHECK,
	KCID_CREATE,
	KCID_RECOMMEND,
	AUTH_REQ,
	AUTH_WAIT,
	OK_WAIT_SUCCESS,
	OK_WAIT_FAILED,
	NEXT,
	END,
	ERROR,
	KCID_EXIST_ERROR,
	RETURN_FADE_OUT,
	RETURN_FADE_OUT_WAIT,
	RETURN_FADE_IN,
}
