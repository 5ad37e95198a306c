/// <summary>
/// Debug menu pages numbered 0 to 2, with MAX at 3.
/// </summary>
public enum DBGMENU_PAGE : int
{
	MENU = 0,
	PL_SKILL,
	PL_PARAM,	

	MAX,
}
