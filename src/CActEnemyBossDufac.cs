/*
 * Runs a companion boss that is either attached to a face-position object or fighting on its own.
 * In the DULLA phase it has no gravity, cannot be targeted, is invulnerable and runs no AI, and
 * each LateExec snaps it to that object. When a forced change to MOVE02 finishes, it switches to
 * the DUFAC phase and runs the common think, move and attack AI. A change to EMOTION01 or DEAD
 * sends it back to DULLA. A DEAD request is turned into EMOTION02 while ActMain.m_boss[0] still
 * has HP.
 */
using UnityEngine;

// ドゥルラ
// ドゥファック召喚、ドゥルラ戦闘切り替え
public class CActEnemyBossDufac : CActEnemyBoss
{
	/// <summary>
	/// DULLA means attached and passive; DUFAC means fighting. It starts in DULLA.
	/// </summary>
	public ACT_DUFAC_PHASE 	m_phase;
	/// <summary>
	/// Found by name in Init and read every LateExec while in the DULLA phase.
	/// </summary>
	public GameObject		m_face_pos_obj; // 顔位置のオブジェクト
	public CActEnemyBoss	m_dulla;

// ---------------------------------------------------------------------------------
// コンストラクタ
// ---------------------------------------------------------------------------------
	public CActEnemyBossDufac( ACT_ENB_AI _ai, int idx ) : base( _ai, idx )
	{
		m_hp_state = ACT_AI_HP.OK;
		m_shoukan_timer = 0;
		m_phase = ACT_DUFAC_PHASE.DULLA;
		m_index = idx;
	}

// ---------------------------------------------------------------------------------
// 初期化
// ---------------------------------------------------------------------------------
	public override void Init( int id, float _x, float _y, float _z, float _rot_y ) 
	{
		base.Init( id, _x, _y, _z, _rot_y );
		m_hp_state = ACT_AI_HP.OK;
		m_shoukan_timer = 0;
		m_phase = ACT_DUFAC_PHASE.DULLA;
		m_shoukan_idx = 0;

		// ノンヴェラスが生成されるまではすべてのAIをストップ
		m_no_gravity = true;

		m_model.m_mdl.layer = 14;
		m_shadow_off = true;

		// 標的ターゲットフラグ
		m_no_target_flag = true;

		// Invulnerable from the start; this is cleared only when a change to MOVE02 completes.
		m_muteki_flag = true;

		// Reads slot 0 of ActMain.m_boss, so that boss must already exist when this Init runs.
		m_dulla = ActMain.m_boss[ 0 ] ;

		// This object must exist in the scene, because LateExec reads its transform without a null
		// check.
		m_face_pos_obj = GameObject.Find("Export:tcl_face_pos") ;
	}
	
// ---------------------------------------------------------------------------------
// AI稼動
// ---------------------------------------------------------------------------------
	public override void ExecAi()
	{
		// While attached, no think, move or attack requests are made at all.
		if( m_phase == ACT_DUFAC_PHASE.DULLA ) {
			return ;
		}

		// 思考AI
		ExecComAiThink();

		// 移動AIを動かす
		ExecComAiMove( ref m_mani_move );
		if( m_sync_attack_state == ACT_SYNC_ATTACK_STATE.NONE ) {
			ActMotionEnemyBossState state = ActLoadData.GetActMotionEnemyBossState( (ACT_MOTION_ENB_STATE)m_motion_state );
			// A new attack is chosen only when the current motion's priority is at or below MOVE
			// and no attack request is pending (type -1).
			if( state.prio <= ACT_PRIO_EN.MOVE && m_mani_attack_req.type == -1 ) {
				ExecComAiAttackMove( ref m_mani_attack_req );
			}
		}

		// 移動攻撃同期が整ったら先行で移動
		ExecEventMove( m_mani_move );

		// 攻撃AIを動かす
		if( m_sync_attack_state == ACT_SYNC_ATTACK_STATE.OK ) {
			ExecEventAttack( m_mani_attack_req );
		}
	}

// ---------------------------------------------------------------------------------
// ドゥファック仕事
// ---------------------------------------------------------------------------------
	public override void Exec( int calc_pl_idx )
	{
		// 親の仕事
		base.Exec( calc_pl_idx );
	}

// ---------------------------------------------------------------------------------
// ドゥファック仕事(LateUpdate相当)
// ---------------------------------------------------------------------------------
	public override void LateExec()
	{
		// 親の仕事
		base.LateExec();

		// This runs after base.LateExec, so it overrides the animated pose. The model is placed 3
		// units below the face point (a face at y = 10 puts the model at y = 7), and nodes 0 and 1
		// take the face object's world position and rotation.
		if( m_phase == ACT_DUFAC_PHASE.DULLA ) {
			Vector3 dufac_pos = m_face_pos_obj.transform.position ;
			dufac_pos.y -= 3.0f;

			m_model.m_pos = dufac_pos ;
			m_model.m_mdl.transform.position = dufac_pos;
			m_model.m_node_trans[ 1 ].position = m_face_pos_obj.transform.position;
			m_model.m_node_trans[ 1 ].rotation = m_face_pos_obj.transform.rotation;
			m_model.m_node_trans[ 0 ].position = m_face_pos_obj.transform.position;
			m_model.m_node_trans[ 0 ].rotation = m_face_pos_obj.transform.rotation;
		}
	}

// ---------------------------------------------------------------------------------
// 強制モーション変更前に呼ばれる
// ---------------------------------------------------------------------------------
	public override ACT_MOTION_ENB_STATE CalcActMotionChangeBefore( ACT_MOTION_ENB_STATE mot_state ) 
	{
		// デバック(同期アタック)
		CalcSyncEnd();

		// 親の仕事
		mot_state = base.CalcActMotionChangeBefore( mot_state );

		// If the boss is already in DEAD with no HP left, its HP is refilled to m_param.hp.
		if (m_motion_state == (int)ACT_MOTION_ENB_STATE.DEAD && m_hp <= 0) {
			m_hp = m_param.hp;
		}
		// ドゥルラが生きている間は倒れない
		if (mot_state == ACT_MOTION_ENB_STATE.DEAD && ActMain.m_boss[ 0 ].m_hp > 0) {
			// While slot 0 still has HP, a DEAD request becomes EMOTION02 and the boss turns
			// invulnerable, so it can only fall once slot 0 is at zero HP.
			mot_state = ACT_MOTION_ENB_STATE.EMOTION02;
			m_muteki_flag = true;
		}
		// Returning to DULLA lowers the character controller centre by 0.5 and decrements m_ai.
		// The MOVE02 branch below does the exact reverse, so the two must alternate or m_ai and
		// the centre will drift.
		if (m_motion_state == (int)ACT_MOTION_ENB_STATE.EMOTION01) {
			m_hp = m_param.hp;
			m_phase = ACT_DUFAC_PHASE.DULLA;
			m_no_gravity = true;
			m_no_target_flag = true;
			m_ai--;
			m_model.m_chara_controller.center = new Vector3(m_model.m_chara_controller.center.x, m_model.m_chara_controller.center.y - 0.5f, m_model.m_chara_controller.center.z);
		}
		return( mot_state );
	}

// ---------------------------------------------------------------------------------
// 強制モーション変更後に呼ばれる
// ---------------------------------------------------------------------------------
	public override void CalcActMotionChangeAfter()
	{

		// 親の仕事
		base.CalcActMotionChangeAfter();

		// Starts the DUFAC phase: the boss becomes vulnerable, targetable and subject to gravity,
		// and m_ai and the controller centre are both raised.
		if (m_motion_state == (int)ACT_MOTION_ENB_STATE.MOVE02) {
			m_muteki_flag = false;
			m_no_target_flag = false;
			m_phase = ACT_DUFAC_PHASE.DUFAC;
			m_no_gravity = false;
			m_ai++;
			m_model.m_chara_controller.center = new Vector3(m_model.m_chara_controller.center.x, m_model.m_chara_controller.center.y + 0.5f, m_model.m_chara_controller.center.z);
		}
		// Going back to DULLA after death makes LateExec start attaching the model to the face
		// point again.
		if (m_motion_state == (int)ACT_MOTION_ENB_STATE.DEAD) {
			m_phase = ACT_DUFAC_PHASE.DULLA;
		}
	}

	/// <summary>
	/// Passes the move straight to the base class.
	/// </summary>
	public override ACT_MOVE ExecManiMove( ActManipulateMove mani_move, FORCE_LOCK force_lock )
	{
		return( base.ExecManiMove( mani_move, force_lock ) );
	}

//--------------------------
// ダメージ・やられ
//--------------------------
	public override int SetDamageYarareBossMotion(ActEventBase ev_base, ActEvent_DAMAGE_BOSS data)
	{
		// Returns 0 without calling the base method, so no damage reaction motion is set here.
		return 0;
	}
}
