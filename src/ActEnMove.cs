/// <summary>
/// Codes of an enemy AI's move and HP actions. The moves share the numbers of their motion
/// states in ACT_MOTION_EN_STATE; HP_EXPLAY_00 to 02 start the extended AI sequences 0 to 2 and
/// lie past every motion state; HP_NONE leaves an HP step without action.
/// </summary>
public enum ActEnMove : int
{
	HP_NONE			= -1,
	RUN				= (int)ACT_MOTION_EN_STATE.RUN,
	WALK_BACK		= (int)ACT_MOTION_EN_STATE.WALK_BACK,
	WALK_FRONT		= (int)ACT_MOTION_EN_STATE.WALK_FRONT,
	WALK_LEFT		= (int)ACT_MOTION_EN_STATE.WALK_LEFT,
	WALK_RIGHT		= (int)ACT_MOTION_EN_STATE.WALK_RIGHT,
	HP_EXPLAY_00	= 100,
	HP_EXPLAY_01,
	HP_EXPLAY_02,
}
