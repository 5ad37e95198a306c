// Stand-in for the EZ GUI plugin: the easing kinds scroll animations are named by.
public class EZAnimation
{
	public enum EASING_TYPE
	{
		Default,
		NONE,
		Linear
	}
}
