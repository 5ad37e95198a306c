// ACT ゲーム全体プロセスモード
public enum ACT_MODE
{
	/// <summary>
	/// NONE is 0, the default for an unset field; each later member counts up by one, so reordering
	/// renumbers them.
	/// </summary>
	NONE, 
	SYNC_INIT, 
	LOAD_SCENE_TBL_DATA, 
	LOAD_SCENE_2D, 
	LOAD, 
	LOAD_STAGE, 
	SYNC_START, 
	INIT, 
	FADE_IN, 
	BOSS_IN, 
	STAGE_START, 
	PLAY, 
	DOOR_OPEN_OUT, 
	DOOR_OPEN_IN, 
	DOOR_OPEN_IN_FADE_OUT, 
	DOOR_OPEN_IN_CAMERA, 
	SETUDAN_WAIT, 
	STAGE_CLEAR, 
	TOWER_CLEAR_WAIT, 
	STAGE_CLEAR_WAIT, 
	GAME_OVER_WAIT, 
	STAGE_FADE_OUT, 
	FADE_OUT, 
	RELEASE_STAGE, 
	RELEASE, 
	RELEASE_WAIT, 
	ERROR, 
}
