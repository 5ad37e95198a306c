public enum FORCE_LOCK : int
{
	OFF = 0,
	ON,
	STOP,
	HARD_STOP,
	FORCE,
}
