/*
 * Two report display modes: RESULT is 0 and UNITINFO is 1.
 */
namespace ReportNS
{
	public enum SHOWMODE
	{
		RESULT,
		UNITINFO,
	}
}
