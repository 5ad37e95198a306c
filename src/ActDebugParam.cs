/*
 * Inspector-editable debug switches and tuning offsets for drawing, invincibility, effects, hits,
 * flight, sound tests and motion states. Apart from Start, no code here reads them.
 */
using UnityEngine;

public class ActDebugParam : MonoBehaviour {

	public bool DEBUG_DRAW_MOJI;
	public bool DEBUG_DRAW_MOJI_BOS_AI;
	public bool DEBUG_DRAW_CHARA_COLI;
	public bool DEBUG_DRAW_ATTACK_COLI;
	public int DEBUG_PLAYER_MUTEKI;
	public int DEBUG_ENEMY_MUTEKI;
	public bool SP_MUGEN = false;
	public bool DEBUG_EN_CONTROL;
	public int DEBUG_EN_CONTROL_IDX;
	public bool DEBUG_ENB_CONTROL;
	public int DEBUG_ENB_CONTROL_IDX;
	public bool DEBUG_SKILL_CHECK;
	public ACT_MOTION_PL_STATE MOT_PL_STATE = ACT_MOTION_PL_STATE.NONE;
	public ACT_MOTION_EN_STATE MOT_EN_STATE = ACT_MOTION_EN_STATE.NONE;
	public ACT_MOTION_ENB_STATE MOT_ENB_STATE = ACT_MOTION_ENB_STATE.NONE;

	public float EFFPL_ADD_OFS_X;
	public float EFFPL_ADD_OFS_Y;
	public float EFFPL_ADD_OFS_Z;
	public float EFFPL_ADD_OFS_RX;
	public float EFFPL_ADD_OFS_RY;
	public float EFFPL_ADD_OFS_RZ;
	public float EFFPL_ADD_OFS_SX;
	public float EFFPL_ADD_OFS_SY;
	public float EFFPL_ADD_OFS_SZ;
	public float EFFPL_ADD_START_FRAME = 0.0f;
	public float EFFPL_ADD_END_FRAME = 0.0f;

	public float EFF_ADD_SPEED;
	public float EFF_ADD_SCALE;
	public float EFF_ADD_GLOBAL_Z;

	public float HIT_ADD_OFS_X;
	public float HIT_ADD_OFS_Y;
	public float HIT_ADD_OFS_Z;
	public float HIT_ADD_TATE;
	public float HIT_ADD_YOKO;
	public float HIT_ADD_TAKASA;
	public float HIT_ADD_START_FRAME = 0.0f;
	public float HIT_ADD_END_FRAME = 0.0f;
	public float HIT_ADD_RADIUS = 0.0f;
	public int HIT_ADD_MOT_STOP = 0;
	/// <summary>
	/// ActCamera.Shake reads a HIT_CAMERA_SHAKE through ActMain.DBGPRM. Any value other than NONE
	/// replaces every requested shake type.
	/// </summary>
	public ACT_CAMERA_SHAKE HIT_CAMERA_SHAKE = ACT_CAMERA_SHAKE.NONE;

	public float FLY_ADD_TIME;
	public float FLY_ADD_ANG;
	public float FLY_ADD_TATE;
	public float FLY_ADD_YOKO;
	public float FLY_ADD_TAKASA;
	public float FLY_ADD_OFS_MX;
	public float FLY_ADD_OFS_MY;
	public float FLY_ADD_OFS_MZ;
	public float FLY_ADD_OFS_PX;
	public float FLY_ADD_OFS_PY;
	public float FLY_ADD_OFS_PZ;
	public float FLY_ADD_RX;
	public float FLY_ADD_RY;
	public float FLY_ADD_RZ;
	public float FLY_ADD_GX;
	public float FLY_ADD_GY;
	public float FLY_ADD_GZ;
	public float FLY_ADD_TGT_X;
	public float FLY_ADD_TGT_Y;
	public float FLY_ADD_TGT_Z;
	public float FLY_ADD_AX;
	public float FLY_ADD_AY;
	public float FLY_ADD_AZ;

	public bool SE_TEST_FLAG;
	/// <summary>
	/// Each SE_TEST slot pairs an id, defaulting to -1, with the frame field that follows it.
	/// </summary>
	public int SE_TEST_00 = -1;
	public int SE_TEST_FRM_00;
	public int SE_TEST_01 = -1;
	public int SE_TEST_FRM_01;
	public int SE_TEST_02 = -1;
	public int SE_TEST_FRM_02;
	public int SE_TEST_03 = -1;
	public int SE_TEST_FRM_03;
	public int SE_TEST_04 = -1;
	public int SE_TEST_FRM_04;
	public int SE_TEST_05 = -1;
	public int SE_TEST_FRM_05;
	public int SE_TEST_06 = -1;
	public int SE_TEST_FRM_06;
	public int SE_TEST_07 = -1;
	public int SE_TEST_FRM_07;

	public bool SOUND_SE_OFF;
	public bool SOUND_BGM_OFF;

	public float ADD_PLAYER_MOT_SPEED;
	public float ADD_PLAYER_SPEED;
	public bool ENB_EVENT_CHECK;
	public ACT_ST_PARAM HIT_FORCE_ST_PARAM = ACT_ST_PARAM.NONE;

	public bool DEBUG_SPHERE = false;


	// Use this for initialization
	public void Start () {
		// Resets the flag at start, so any value set in the inspector before play does not last.
		DEBUG_SPHERE = false;
	}
	
	// Update is called once per frame
	public void Update () {
	
	}
}
