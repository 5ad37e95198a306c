/*
 * Keeps the boss fixed in place and facing a set direction while its attack AI runs. Init turns
 * off gravity, collision and the shadow, and moves the model to layer 19. Each ExecAi builds an
 * idle move request and dispatches an attack once the sync state allows it. Each Exec copies the
 * placement data's first boss angle into every rotation field. LateExec clears the root node's
 * horizontal offset in most motions, and the damage reaction override does nothing.
 */
using UnityEngine;

// ブルードラゴン
public class CActEnemyBossBlued : CActEnemyBoss
{
	public static float DRAGON_SHOUKAN_CLOSE_TIME = 1.0f;	// 召喚を閉じるまでのマージン時間

	/// <summary>
	/// Set to PHASE_1 in both the constructor and Init; nothing in this class moves it to another
	/// phase.
	/// </summary>
	public ACT_BLUED_PHASE m_phase;

// ---------------------------------------------------------------------------------
// コンストラクタ
// ---------------------------------------------------------------------------------
	public CActEnemyBossBlued( ACT_ENB_AI _ai, int idx ) : base( _ai, idx )
	{
		// Init assigns these same fields again after base.Init, so they are restored on every
		// reinitialisation.
		m_hp_state = ACT_AI_HP.OK;
		m_shoukan_timer = 0;
		m_phase = ACT_BLUED_PHASE.PHASE_1;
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
		m_phase = ACT_BLUED_PHASE.PHASE_1;
		m_shoukan_idx = -1;

		// ノンヴェラスが生成されるまではすべてのAIをストップ
		m_no_gravity = true;
		
		// ノン当たり
		m_no_colli = true;

		// 影も消す
		m_shadow_off = true;

		m_model.m_mdl.layer = 19;
	}
	
// ---------------------------------------------------------------------------------
// AI稼動
// ---------------------------------------------------------------------------------
	public override void ExecAi()
	{
		// 移動AIを動かす
		ExecAiMove( ref m_mani_move );

		// 攻撃AI
		if( m_sync_attack_state == ACT_SYNC_ATTACK_STATE.NONE && m_ai_ex_play == ACT_EX_PLAY_STATE.NONE ) {
			// A new locked attack request is only built when no synced attack is pending and no
			// ex-play is running, so a request that is already in flight is not replaced.
			ExecComAiAttackLock( ref m_mani_attack_req );
		}

		// 移動攻撃同期が整ったら一挙実行
		if( m_sync_attack_state == ACT_SYNC_ATTACK_STATE.OK ) {
			// Only the attack is dispatched here; the move request from ExecAiMove is prepared but
			// is not sent to ExecEventMove by this method.
			ExecEventAttack( m_mani_attack_req );
		}
	}

// ---------------------------------------------------------------------------------
// AI移動設定
// ---------------------------------------------------------------------------------
	public void ExecAiMove( ref ActManipulateMove p_mani_move ) 
	{
		// Builds a stay-put request: idle type, zero speed, the current rotation, and both target
		// and correction positions at the model's current position.
		p_mani_move.Init();
		p_mani_move.type = MANI_MOVE_TYPE.IDLE;
		p_mani_move.speed = 0;
		p_mani_move.rot_y = m_rot_y;
		p_mani_move.tgt_pos = m_model.m_pos;
		p_mani_move.hosei_pos = m_model.m_pos;
	}

// ---------------------------------------------------------------------------------
// ブルードラゴン仕事
// ---------------------------------------------------------------------------------
	public override void Exec( int calc_pl_idx )
	{
		// Resolves tower, then the stage for the current floor (m_kaisou, which must be a valid
		// index into stage_id), then the placement. It runs every frame, so any turn made since
		// the last frame is replaced by boss[0].ang before base.Exec runs.
		ActTowerData tower = ActLoadData.GetActTowerData(ActMain.m_stage_set.GetTowerID());
		ActStageData stage = ActLoadData.GetActStageData(tower.stage_id[ActMain.m_stage_set.m_kaisou]);
		ActPlacementData place = ActLoadData.GetActPlacementData( stage.placement_id );

		m_rot_y = place.boss[0].ang;
		m_tgt_rot_y = place.boss[0].ang;
		m_model.m_rot_y = place.boss[0].ang;

		// 親の仕事
		base.Exec( calc_pl_idx );
	}

// ---------------------------------------------------------------------------------
// ブルードラゴン仕事(LateUpdate相当)
// ---------------------------------------------------------------------------------
	public override void LateExec()
	{
		// Outside MOVE04 and MOVE10, node 0 keeps its animated height but its local x and z are
		// set to 0, so the body stays over its origin; in those two motions the horizontal offset
		// is left as animated.
		if( m_motion_state != (int)ACT_MOTION_ENB_STATE.MOVE04 &&
			m_motion_state != (int)ACT_MOTION_ENB_STATE.MOVE10 ) {
			m_model.m_node_trans[ 0 ].localPosition = new Vector3( 0, m_model.m_node_trans[ 0 ].localPosition.y, 0 );
		}
		// 親の仕事
		base.LateExec();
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

		// CalcSyncEnd runs before the base hook, and whatever state the base returns is passed
		// through unchanged.
		return( mot_state );
	}
	
// ---------------------------------------------------------------------------------
// 強制モーション変更後に呼ばれる
// ---------------------------------------------------------------------------------
	public override void CalcActMotionChangeAfter()
	{
		// 親の仕事
		base.CalcActMotionChangeAfter();
	}

	public override ACT_MOVE ExecManiMove( ActManipulateMove mani_move, FORCE_LOCK force_lock )
	{
		return( base.ExecManiMove( mani_move, force_lock ) );
	}

// ---------------------------------------------------------------------------------
// Manipulate Attack（ダミー防止に思考ターゲットは必ず設定する）
// ---------------------------------------------------------------------------------
	public override void ExecManiAttack( ActManipulateAttack mani_attack )
	{
		// Type -1 marks an empty request; for any real request, hanyou[2] is taken as the player
		// id to think about.
		if (mani_attack.type != -1) {
			m_think_player_id = mani_attack.hanyou[2];
		}

		base.ExecManiAttack( mani_attack );
	}

//--------------------------
// ダメージ・やられ
//--------------------------
	public override int SetDamageYarareBossMotion(ActEventBase ev_base, ActEvent_DAMAGE_BOSS data)
	{
		// Returns 0 without calling the base method, so this override sets no damage reaction
		// motion.
		return 0;
	}
}
