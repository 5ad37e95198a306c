/*
 * Drives a boss that fights in two areas and jumps between them on a computed arc. In PHASE_IN it
 * uses the common think, move and attack AI. In PHASE_OUT it circles the origin at radius 24 and
 * spends a limited number of attacks before asking for MOVE06. A forced change to MOVE06 starts a
 * jump (PHASE_IN_OUT or PHASE_OUT_IN): CalcActMotionChangeBefore solves for the flight time, Exec
 * advances m_jump_timer and places the model with CalcJumpPosition, ExecManiMove detects the
 * landing and forces MOVE04, and MOVE08 switches the phase. The boss in ActMain.m_boss[1] is
 * carried along through forced EMOTION01, EMOTION02 and DEAD motions.
 */
using UnityEngine;
using System.Runtime.InteropServices;

// ドゥルラ
// ドゥファック召喚、ドゥルラ戦闘切り替え
public class CActEnemyBossDulla : CActEnemyBoss
{
	/// <summary>
	/// Exec caps m_jump_timer at m_end_time + 1.0, so for up to one second past the computed flight
	/// time the arc stays at its end point.
	/// </summary>
	public static float ADD_JUMP_TIME = 1.0f;		// ジャンプが終了した、というタイミングに余裕を持たせる時間
	/// <summary>
	/// Horizontal radius from the origin that CalcJumpPosition will not let a jump pass; it matches
	/// the 26-unit distance of the outer points.
	/// </summary>
	public static float LIMIT_LEN = 26.0f;			// リミット位置距離
	/// <summary>
	/// Number of xyz triples in s_jump_out_pos that CalcAiOutPosIdx scans.
	/// </summary>
	public static int OUT_POS_MAX = 4;		//ドゥルラの位置数

	/// <summary>
	/// Read in Init from boss[0].y of the placement. Every jump target, floor clamp and circling
	/// height is offset by it.
	/// </summary>
	public float DULLA_BASE_Y = 0.0f;	// ドゥルラの原点（配置データから読み込む）
	public ACT_DULLA_PHASE m_phase;
	/// <summary>
	/// Twice the shared gravity. Like the launch speeds below, it is scaled by 60 when the jump arc
	/// is computed.
	/// </summary>
	public float DULLA_GRAVITY = CActCharaBase.GRAVITY * 2;
	public float JUMP_IN_VY = 0.3f;
	/// <summary>
	/// Per-frame launch speeds; jumping out uses 0.4 × 60 = 24 units per second, jumping in uses
	/// 0.3 × 60 = 18.
	/// </summary>
	public float JUMP_OUT_VY = 0.4f;
	/// <summary>
	/// Circling radius and height above DULLA_BASE_Y used by ExecAiMoveDullaOut in the outer phase.
	/// </summary>
	public float OUT_RADIUS = 24.0f;
	public float OUT_Y = 2.0f;
	/// <summary>
	/// Landing point for the jump back in; DULLA_BASE_Y is added to its y when it is used as a jump
	/// target.
	/// </summary>
	public Vector3 JUMP_IN_POS = new Vector3(0, 0, 0);

	/// <summary>
	/// Jump state. It is set when a forced change to MOVE06 happens and then read each frame by
	/// Exec and ExecAiMoveDullaJump.
	/// </summary>
	public Vector3 m_jump_tgt_pos;
	public Vector3 m_jump_start_pos;
	public Vector3 m_jump_now_speed;
	public float m_jump_timer;
	public float m_jump_speed;
	public float m_jump_total_time;

	/// <summary>
	/// Countdown between outer-phase attacks, reset to between 1.00 and 1.99 seconds after each
	/// one.
	/// </summary>
	public float m_think_atk_timer;
	/// <summary>
	/// Set to 6 on reaching the outer area; each request whose hanyou[2] is greater than 0 spends
	/// one.
	/// </summary>
	public int m_out_atk_count;

	/// <summary>
	/// Layer 12 from Init and layer 19 once a forced change to MOVE04 happens.
	/// </summary>
	public GameObject m_out_col;
	/// <summary>
	/// Four xyz triples, each at height 2 and 26 units from the origin along an axis; index i reads
	/// elements i*3 to i*3+2.
	/// </summary>
	public float[] s_jump_out_pos = {
		0,2,26,
		0,2,-26,
		26,2,0,
		-26,2,0
	};
	/// <summary>
	/// -1 means no point has been chosen yet, in which case jump code falls back to the first
	/// triple.
	/// </summary>
	public int m_out_pos_idx;
	public float m_jump_vy;
	/// <summary>
	/// Flight time solved at takeoff; landing detection also treats the jump as over once
	/// m_jump_timer passes it.
	/// </summary>
	public float m_end_time;
// ---------------------------------------------------------------------------------
// コンストラクタ
// ---------------------------------------------------------------------------------
	public CActEnemyBossDulla( ACT_ENB_AI _ai, int idx ) : base( _ai, idx )
	{
		// Init assigns these same values again after base.Init.
		m_hp_state = ACT_AI_HP.OK;
		m_shoukan_timer = 0;
		m_phase = ACT_DULLA_PHASE.PHASE_IN;
		m_index = idx;

		m_jump_tgt_pos = Vector3.zero;
		m_jump_start_pos = Vector3.zero;
		m_jump_now_speed = Vector3.zero;
		m_jump_timer = 0.0f;
		m_jump_speed = 0.0f;
		m_jump_total_time = 0.0f;
		m_think_atk_timer = 0;
		m_out_atk_count = 0;
		m_out_pos_idx = -1;
		m_jump_vy = 0.0f;
		m_end_time = 0;
	}

	public void SetDullaLayer(int layer)
	{
	}
// ---------------------------------------------------------------------------------
// 初期化
// ---------------------------------------------------------------------------------
	public override void Init( int id, float _x, float _y, float _z, float _rot_y ) 
	{
		base.Init( id, _x, _y, _z, _rot_y );
		m_hp_state = ACT_AI_HP.OK;
		m_shoukan_timer = 0;
		m_phase = ACT_DULLA_PHASE.PHASE_IN;
		m_shoukan_idx = 0;

		m_jump_tgt_pos = Vector3.zero;
		m_jump_start_pos = Vector3.zero;
		m_jump_now_speed = Vector3.zero;
		m_jump_timer = 0.0f;
		m_jump_speed = 0.0f;
		m_no_gravity = true;
		m_jump_total_time = 0.0f;
		m_think_atk_timer = 0;
		m_out_atk_count = 0;
		m_out_pos_idx = -1;
		m_jump_vy = 0.0f;
		m_end_time = 0;

		// Starts on layer 19; it moves to 14 on a MOVE04 landing or when a jump back in finishes.
		m_model.m_mdl.layer = 19;

		// エンカウント用コリジョンのIDセット
		m_out_col = GameObject.Find("stg_out_col");
		m_angle_hosei_rate = 0.2f;

		if( m_out_col != null ) {
			m_out_col.layer = 12;	// 普段は落ちる（集音器呼びを防ぐため）
		} else {
			ActDef.DEBUG_BREAK();
		}

		ActTowerData tower = ActLoadData.GetActTowerData(ActMain.m_stage_set.GetTowerID());
		ActStageData stage = ActLoadData.GetActStageData(tower.stage_id[ActMain.m_stage_set.m_kaisou]);
		ActPlacementData place = ActLoadData.GetActPlacementData( stage.placement_id );
		// Uses the same tower, stage for the current floor, and placement lookup as the per-frame
		// Exec of the fixed boss in this document.
		DULLA_BASE_Y = place.boss[0].y;
	}
	
// ---------------------------------------------------------------------------------
// AI稼動
// ---------------------------------------------------------------------------------
	public override void ExecAi()
	{
		// Inner area: the common AI is used, plus special handling for takeoff.
		if( m_phase == ACT_DULLA_PHASE.PHASE_IN ) {
			// 思考AI
			ExecComAiThink();

			// 移動AIを動かす
			ExecComAiMove( ref m_mani_move );

			// During MOVE06 the move request faces the chosen outer point and targets it. For
			// example, index 2 gives (26, 2 + DULLA_BASE_Y, 0). The boss is also kept invulnerable
			// while taking off.
			if( m_motion_state == (int)ACT_MOTION_ENB_STATE.MOVE06 ) {
				if( m_out_pos_idx != -1 ) {
					float ax = s_jump_out_pos[ m_out_pos_idx*3+0 ]-m_model.m_pos.x;
					float az = s_jump_out_pos[ m_out_pos_idx*3+2 ]-m_model.m_pos.z;
					m_mani_move.rot_y = ActDef.RADtoDEG( ActDef.ActATan2( ax, az ) );
					m_mani_move.tgt_pos = new Vector3( s_jump_out_pos[ m_out_pos_idx*3+0 ], s_jump_out_pos[ m_out_pos_idx*3+1 ] + DULLA_BASE_Y, s_jump_out_pos[ m_out_pos_idx*3+2 ] );
				}
				m_muteki_flag = true;	// 無敵にしておかないと体力無敵でやられモーション発生
			}

			//　攻撃AIを動かす
			if( m_sync_attack_state == ACT_SYNC_ATTACK_STATE.NONE ) {
				ActMotionEnemyBossState state = ActLoadData.GetActMotionEnemyBossState( (ACT_MOTION_ENB_STATE)m_motion_state );
				if( state.prio <= ACT_PRIO_EN.MOVE && m_mani_attack_req.type == -1 ) {
					ExecComAiAttackMove( ref m_mani_attack_req );
					// For EMOTION02, 03 and 04, the nearest outer index is stored plus one so that
					// 0 can mean "none"; ExecManiAttack subtracts one into m_out_pos_idx. For
					// example, nearest index 0 is sent as 1.
					if( m_mani_attack_req.type == (int)ACT_MOTION_ENB_STATE.EMOTION02 || 
						m_mani_attack_req.type == (int)ACT_MOTION_ENB_STATE.EMOTION03 ||
						m_mani_attack_req.type == (int)ACT_MOTION_ENB_STATE.EMOTION04 ) {
						m_mani_attack_req.hanyou[ 3 ] = CalcAiOutPosIdx() + 1;
					}
				}
			}

			// 移動攻撃同期が整ったら先行で移動
			ExecEventMove( m_mani_move );

			// 攻撃AIを動かす
			if( m_sync_attack_state == ACT_SYNC_ATTACK_STATE.OK ) {
				ExecEventAttack( m_mani_attack_req );
			}

		} else if( m_phase == ACT_DULLA_PHASE.PHASE_IN_OUT || m_phase == ACT_DULLA_PHASE.PHASE_OUT_IN ) {
			// While jumping, only the scripted move is sent and no attacks are chosen.
			ExecAiMoveDullaJump( ref m_mani_move );

			// 移動攻撃同期が整ったら先行で移動
			ExecEventMove( m_mani_move );
		} else if( m_phase == ACT_DULLA_PHASE.PHASE_OUT ) {
			// なし（常に誰かを狙い続ける）
			ExecAiMoveDullaOut( ref m_mani_move );

			// MOVE06 here is the takeoff back inward; invulnerability is kept on until the jump
			// ends.
			if( m_motion_state == (int)ACT_MOTION_ENB_STATE.MOVE06 ) {
				m_muteki_flag = true;	// 無敵にしておかないと体力無敵でやられモーション発生
			}

			//　攻撃AIを動かす
			if( m_sync_attack_state == ACT_SYNC_ATTACK_STATE.NONE ) {
				ActMotionEnemyBossState state = ActLoadData.GetActMotionEnemyBossState( (ACT_MOTION_ENB_STATE)m_motion_state );
				if( state.prio <= ACT_PRIO_EN.MOVE && m_mani_attack_req.type == -1 ) {
					// The outer area uses its own limited attack picker instead of the common one.
					ExecAiAttackOut( ref m_mani_attack_req );
				}
			}

			// 移動攻撃同期が整ったら先行で移動
			ExecEventMove( m_mani_move );

			// 攻撃AIを動かす
			if( m_sync_attack_state == ACT_SYNC_ATTACK_STATE.OK ) {
				ExecEventAttack( m_mani_attack_req );
			}
		}
	}

// ---------------------------------------------------------------------------------
// ドゥルラ仕事
// ---------------------------------------------------------------------------------
	public override void Exec( int calc_pl_idx )
	{
		// 親の仕事
		base.Exec( calc_pl_idx );

		// After base.Exec, the jump position is computed from elapsed time and written into the
		// transform, m_pos, m_vec_pos and m_tgt_pos, which overrides whatever the base movement
		// did.
		if( m_phase == ACT_DULLA_PHASE.PHASE_IN_OUT || m_phase == ACT_DULLA_PHASE.PHASE_OUT_IN ) {
			m_jump_timer += Time.deltaTime;
			if( m_jump_timer > m_end_time + ADD_JUMP_TIME ) {	// ちょっと余裕を持たせて、生成などで時間を潰させる
				m_jump_timer = m_end_time + ADD_JUMP_TIME;
			}
			if( m_phase == ACT_DULLA_PHASE.PHASE_IN_OUT ) {
				m_jump_vy = JUMP_OUT_VY;
			} else {
				m_jump_vy = JUMP_IN_VY;
			}

			Vector3 out_pos = Vector3.zero;
			CalcJumpPosition( ref out_pos, ref m_jump_now_speed, m_jump_tgt_pos, m_jump_start_pos, m_jump_timer, m_jump_speed, m_jump_vy );

			// On the way down while jumping out, the height is kept at or above DULLA_BASE_Y + 2,
			// the height of the outer points, so the boss lands at that level.
			if( m_phase == ACT_DULLA_PHASE.PHASE_IN_OUT && m_jump_now_speed.y < 0 ) {
				if( out_pos.y < DULLA_BASE_Y + s_jump_out_pos[ 1 ] ) {
					out_pos.y = DULLA_BASE_Y + s_jump_out_pos[ 1 ];
				}
			}

			m_model.m_mdl.transform.position = out_pos;
			m_model.m_pos = out_pos;
			m_model.m_vec_pos = out_pos;
			m_tgt_pos = out_pos;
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

		// Once dead with no HP, a DEAD event for boss index 0 is marshalled into an unmanaged
		// buffer and pushed. The boss is then marked END, and Event_DEAD runs locally, which also
		// ends the companion.
		if( m_motion_state == (int)ACT_MOTION_ENB_STATE.DEAD && m_hp <= 0 ) {
			// ドゥルラの退場処理
			ActEventBase ev_base;
			ev_base = new ActEventBase();
			ev_base.id = ACT_EVENT.DEAD;
			ev_base.flag = ACT_EVENT_FLAG.SEND;
			ev_base.send_player_id = ActDef.m_self_id;
			ev_base.unique_id = (byte)uEVENT_JOB_IDX.DEAD_ENEMY;

			// The buffer size comes from the event manager's size table, indexed by the event id.
			int size = CActEventMgr.s_act_event_size_tbl[ (byte)ev_base.id ];
			System.IntPtr ev_data = System.Runtime.InteropServices.Marshal.AllocHGlobal( size );

			ActEvent_DEAD data;
			data = new ActEvent_DEAD();
			data.chara_type = ACT_CHARA_TYPE.ENEMY_BOSS;
			data.chara_idx = 0;

			Marshal.StructureToPtr( (System.Object)data, ev_data, false );
			CActEventMgr.PushEvent( ev_base, ev_data );

			if( System.IntPtr.Zero != ev_data ) {
				Marshal.FreeHGlobal( ev_data );
			}

			m_exist = ACT_EXIST.END;

			Event_DEAD( data );
		}

		// ダメージ・死亡も強制段取り変更なので（再生成時は解除する
		if( mot_state != ACT_MOTION_ENB_STATE.DEAD ) {
			// Landing (MOVE04) turns gravity back on and moves the model to layer 14 and the
			// collision object to layer 19.
			if( m_motion_state == (int)ACT_MOTION_ENB_STATE.MOVE04 ) {
				m_no_gravity = false;
				m_model.m_mdl.layer = 14;
				m_out_col.layer = 19;
			}
			// Takeoff flips the phase according to the side the boss is leaving, then sets up the
			// jump.
			if( m_motion_state == (int)ACT_MOTION_ENB_STATE.MOVE06 ) {
				if( m_phase == ACT_DULLA_PHASE.PHASE_IN ) {
					m_phase = ACT_DULLA_PHASE.PHASE_IN_OUT;
					m_model.m_mdl.layer = 19;
					m_jump_vy = JUMP_OUT_VY;
				} else if( m_phase == ACT_DULLA_PHASE.PHASE_OUT ) {
					m_phase = ACT_DULLA_PHASE.PHASE_OUT_IN;
					m_jump_vy = JUMP_IN_VY;
				}
				m_air = 1;

				if( m_phase == ACT_DULLA_PHASE.PHASE_IN_OUT ) {
					if( m_out_pos_idx != -1 ) {
						m_jump_tgt_pos = new Vector3( s_jump_out_pos[ m_out_pos_idx*3+0 ], s_jump_out_pos[ m_out_pos_idx*3+1 ] + DULLA_BASE_Y, s_jump_out_pos[ m_out_pos_idx*3+2 ] );
					} else {
						m_jump_tgt_pos = new Vector3( s_jump_out_pos[ 0 ], s_jump_out_pos[ 1 ] + DULLA_BASE_Y, s_jump_out_pos[ 2 ] );
					}
				} else {
					m_jump_tgt_pos = JUMP_IN_POS;
					m_jump_tgt_pos.y += DULLA_BASE_Y;
				}

				m_jump_start_pos = m_model.m_pos;
				m_jump_timer = 0.0f;

				var grav = DULLA_GRAVITY * 60;
				var tgt_y = m_jump_tgt_pos.y;
				var now_y = m_jump_start_pos.y;
				var now_speed = m_jump_vy * 60;

				// Solves y0 + v·t − g·t²/2 = target y for its later root, t = (v + √(v² − 2g·Δy))
				// / g. With Δy = 0 this gives t = 2v/g, or 48/g when jumping out.
				float lv_temp = now_speed * now_speed - 2 * grav * ( tgt_y - now_y );
				// A negative value means the target is above the arc's peak; 1.0 is then used, so
				// the square root is 1.
				if( lv_temp < 0.0f )
				{
					ActDef.DEBUG_BREAK();
					lv_temp = 1.0f;
				}

				float time = ( now_speed + ActDef.ActSqrt( lv_temp ) ) / grav ;
				m_end_time = time;
				// The horizontal speed is the full 3D start-to-target distance divided by the
				// flight time. For example, a jump from the origin to (26, 2, 0) covers about
				// 26.08 units.
				m_jump_speed = ( m_jump_tgt_pos - m_jump_start_pos ).magnitude / time ;

				m_jump_total_time = time;

				m_no_gravity = false;
				m_speedv.y = m_jump_vy;
				// Set to 1 for the flight and cleared to 0 when MOVE08 completes.
				m_no_coli = 1;

			}
			// If the current motion is EMOTION02 or EMOTION03 and the requested motion is not
			// DEAD, MOVE02 is returned instead.
			if (m_motion_state == (int)ACT_MOTION_ENB_STATE.EMOTION02 || m_motion_state == (int)ACT_MOTION_ENB_STATE.EMOTION03) {
				mot_state = ACT_MOTION_ENB_STATE.MOVE02;
			}
		}
		// Once a jump back in has left MOVE05 and MOVE06, the boss returns to PHASE_IN and becomes
		// vulnerable. If it is more than 10 units horizontally from JUMP_IN_POS (squared distance
		// over 100), it is placed at JUMP_IN_POS as stored.
		if( m_phase == ACT_DULLA_PHASE.PHASE_OUT_IN && 
			m_motion_state != (int)ACT_MOTION_ENB_STATE.MOVE06 &&
			m_motion_state != (int)ACT_MOTION_ENB_STATE.MOVE05
			)
		{
			m_muteki_flag = false;
			m_phase = ACT_DULLA_PHASE.PHASE_IN;

			float len_x = JUMP_IN_POS.x - m_model.m_pos.x;
			float len_z = JUMP_IN_POS.z - m_model.m_pos.z;
			float len_dist2 = len_x * len_x + len_z * len_z;
			float limit = 10.0f;
			if( len_dist2 > limit * limit ) {
				// 10M以上離れていたら着地位置へ戻す
				m_model.m_pos = JUMP_IN_POS;
				m_model.m_vec_pos = JUMP_IN_POS;
				m_model.m_mdl.transform.position = JUMP_IN_POS;
			}
		}

		return( mot_state );
	}

// ---------------------------------------------------------------------------------
// 強制モーション変更後に呼ばれる
// ---------------------------------------------------------------------------------
	public override void CalcActMotionChangeAfter()
	{
		if( m_motion_state == (int)ACT_MOTION_ENB_STATE.EMOTION02 ||
			m_motion_state == (int)ACT_MOTION_ENB_STATE.EMOTION03 ) {
			// 攻撃中にアクションパターンを変更するとダメージ判定が残るので封じる
			m_ai_hp_action_lock = true;
		}
		// 親の仕事
		base.CalcActMotionChangeAfter();

		if( m_motion_state == (int)ACT_MOTION_ENB_STATE.DEAD )
		{
			// Death is passed on to the companion in slot 1.
			ActMain.m_boss[ 1 ].SetForceActMotionState( ACT_MOTION_ENB_STATE.DEAD );
		} else if( m_motion_state == (int)ACT_MOTION_ENB_STATE.MOVE06 ) {
			// Leaving the inner area, the boss faces the chosen point and takes the companion with
			// it via EMOTION01. From any other phase, the companion is sent EMOTION02.
			if( m_phase == ACT_DULLA_PHASE.PHASE_IN ) {
				if( m_out_pos_idx != -1 ) {
					float ax = s_jump_out_pos[ m_out_pos_idx*3+0 ]-m_model.m_pos.x;
					float az = s_jump_out_pos[ m_out_pos_idx*3+2 ]-m_model.m_pos.z;
					m_rot_y = ActDef.RADtoDEG( ActDef.ActATan2( ax, az ) );
					m_tgt_rot_y = m_rot_y;
					m_model.m_rot_y = m_rot_y;
				}
				// ドゥファックも一緒に連れて行く
				ActMain.m_boss[ 1 ].m_model.m_pos = m_model.m_pos;
				ActMain.m_boss[ 1 ].m_tgt_pos = m_tgt_pos;
				ActMain.m_boss[ 1 ].SetForceActMotionState( ACT_MOTION_ENB_STATE.EMOTION01 );
			} else {
				ActMain.m_boss[ 1 ].SetForceActMotionState( ACT_MOTION_ENB_STATE.EMOTION02 );
			}
		} else if( m_motion_state == (int)ACT_MOTION_ENB_STATE.MOVE08 ) {
			// MOVE08 ends a jump. Arriving outside grants 6 attacks. Arriving inside restores
			// layer 14, clears the HP action lock and pattern, and raises m_ai once the HP state
			// is LESS01 or worse.
			m_muteki_flag = false;
			if( m_phase == ACT_DULLA_PHASE.PHASE_IN_OUT ) {
				m_phase = ACT_DULLA_PHASE.PHASE_OUT;

				m_out_atk_count = 6;
			} else if( m_phase == ACT_DULLA_PHASE.PHASE_OUT_IN ) {
				m_phase = ACT_DULLA_PHASE.PHASE_IN;
				m_model.m_mdl.layer = 14;
				m_ai_hp_action_lock = false;
				m_ai_hp_action = 0;	// とりあえず攻撃させなくする
				m_ai_hp_action_mot = ACT_MOTION_ENB_STATE.NONE;
				if( m_hp_state >= ACT_AI_HP.LESS01 ) {
					m_ai++;
				}
			}
			m_no_coli = 0;
		}
	}

	// ドゥルラ外場での移動量設定
	public void ExecAiMoveDullaJump( ref ActManipulateMove p_mani_move ) 
	{
		// RUN at speed 0 only sets the heading toward the target; the position comes from the arc.
		p_mani_move.Init();
		p_mani_move.type = MANI_MOVE_TYPE.RUN;
		p_mani_move.speed = 0;

		// これをやらないとスペキュラでジャンプの後にカーソルが円形になるなんて現象が起こる（移動0=タイム暗転は影響なさそう）
		float ax = m_jump_tgt_pos.x - m_model.m_pos.x;
		float az = m_jump_tgt_pos.z - m_model.m_pos.z;
		p_mani_move.rot_y = ActDef.RADtoDEG( ActDef.ActATan2( ax, az ) );

		// While airborne (MOVE05), the target is the arc point at the current timer, with the same
		// outward floor clamp as Exec. Otherwise the request targets the jump's end point and the
		// stored vertical speed is cleared.
		if( m_motion_state == (int)ACT_MOTION_ENB_STATE.MOVE05 ) {
			if( m_phase == ACT_DULLA_PHASE.PHASE_IN_OUT ) {
				m_jump_vy = JUMP_OUT_VY;
			} else {
				m_jump_vy = JUMP_IN_VY;
			}
			CalcJumpPosition( ref p_mani_move.tgt_pos, ref m_jump_now_speed, m_jump_tgt_pos, m_jump_start_pos, m_jump_timer, m_jump_speed, m_jump_vy );

			if( m_phase == ACT_DULLA_PHASE.PHASE_IN_OUT && m_jump_now_speed.y < 0 ) {
				if( p_mani_move.tgt_pos.y < DULLA_BASE_Y + s_jump_out_pos[ 1 ] ) {
					p_mani_move.tgt_pos.y = DULLA_BASE_Y + s_jump_out_pos[ 1 ];
				}
			}
		} else {
			p_mani_move.tgt_pos = m_jump_tgt_pos;
			m_jump_now_speed = Vector3.zero;
		}

		p_mani_move.hosei_pos = p_mani_move.tgt_pos;
	}
	// ドゥルラ外場での移動量設定
	public void ExecAiMoveDullaOut( ref ActManipulateMove p_mani_move ) 
	{
		ActEnemyBossData data = ActLoadData.GetActEnemyBossData( (ACT_ENB_JOB)m_job );
		p_mani_move.Init();
		p_mani_move.type = MANI_MOVE_TYPE.RUN;
		p_mani_move.speed = data.speed;

		float cx = m_model.m_pos.x;
		float cz = m_model.m_pos.z;
		// Targets a point 5 degrees further around the ring, at radius 24, while facing 90 degrees
		// from the radial angle. For example, a radial angle of 0 gives about (2.09, DULLA_BASE_Y
		// + 2, 23.91).
		float rot_y = ActDef.RADtoDEG( ActDef.ActATan2( cx, cz ) );
		float sc_x = ActDef.ActSin( ActDef.DEGtoRAD( rot_y + 5 ) );
		float sc_z = ActDef.ActCos( ActDef.DEGtoRAD( rot_y + 5 ) );
		p_mani_move.tgt_pos = new Vector3( sc_x * OUT_RADIUS, DULLA_BASE_Y + OUT_Y, sc_z * OUT_RADIUS );
		p_mani_move.rot_y = rot_y + 90;
		p_mani_move.hosei_pos = m_model.m_pos;
	}
	public void ExecAiAttackOut( ref ActManipulateAttack p_mani_attack )
	{
		p_mani_attack.Init();
		// Attacks are only picked from MOVE03 or IDLE01.
		if( m_motion_state == (int)ACT_MOTION_ENB_STATE.MOVE03 || m_motion_state == (int)ACT_MOTION_ENB_STATE.IDLE01 ) {
			if( p_mani_attack.type == -1 ) {
				if( m_think_atk_timer > 0 ) {
					m_think_atk_timer -= Time.deltaTime;
				} else {
					// Attacks continue while some remain and the companion is not invulnerable.
					// Otherwise the boss requests MOVE06 to jump back in.
					if( m_out_atk_count > 0 && ActMain.m_boss[ 1 ].m_muteki_flag == false ) {
						p_mani_attack.type = CalcThinkAttackId( (ACT_ENB_AI)m_ai, 0 );
						// ACT_RAND_I() % 100 gives 0 to 99, so the wait is 1.00 to 1.99 seconds.
						m_think_atk_timer = 1.0f + ActDef.ACT_RAND_I() % 100 * 0.01f;
						m_sync_attack_state = ACT_SYNC_ATTACK_STATE.READY;
						// Both branches bump the attack id, mark this player's slot as agreed, and
						// set the state to READY, so the request goes through the same sync path.
						m_attack_uniq++;
						p_mani_attack.attack_uniq = m_attack_uniq;
						m_sync_attack_ok[ ActDef.m_self_id ] = m_attack_uniq;
						p_mani_attack.hanyou[ 2 ] = 1;	// 残攻撃回数を消費
					} else {
						p_mani_attack.type = (int)ACT_MOTION_ENB_STATE.MOVE06;
						m_sync_attack_state = ACT_SYNC_ATTACK_STATE.READY;
						m_attack_uniq++;
						p_mani_attack.attack_uniq = m_attack_uniq;
						m_sync_attack_ok[ ActDef.m_self_id ] = m_attack_uniq;
					}
				}
			}
		}
	}

	// マニピュレート移動はここに最後に送られる処理
	public override ACT_MOVE ExecManiMove( ActManipulateMove mani_move, FORCE_LOCK force_lock )
	{
		bool is_force_pos = false;
		// If the boss sinks more than 1 unit below DULLA_BASE_Y while jumping or finishing a jump,
		// it is placed at the jump's destination raised by 0.5 and the request is aimed there.
		if( m_motion_state == (int)ACT_MOTION_ENB_STATE.MOVE05 ||
			m_motion_state == (int)ACT_MOTION_ENB_STATE.MOVE08 ) {
			if( m_model.m_pos.y < DULLA_BASE_Y - 1.0f ) {
				Vector3 pos = Vector3.zero;
				if( m_phase == ACT_DULLA_PHASE.PHASE_IN_OUT ) {
					if( m_out_pos_idx != -1 ) {
						pos = new Vector3( s_jump_out_pos[ m_out_pos_idx*3+0 ], s_jump_out_pos[ m_out_pos_idx*3+1 ] + DULLA_BASE_Y, s_jump_out_pos[ m_out_pos_idx*3+2 ] );
					} else {
						pos = new Vector3( s_jump_out_pos[ 0 ], s_jump_out_pos[ 1 ] + DULLA_BASE_Y, s_jump_out_pos[ 2 ] );
					}
				} else {
					pos = JUMP_IN_POS;
					pos.y += DULLA_BASE_Y;
				}

				// どこかで座標が補正されてしまうので、ここで変更
				pos.y += 0.5f;

				m_model.m_pos = pos;
				m_model.m_vec_pos = pos;
				m_model.m_mdl.transform.position = pos;

				mani_move.hosei_pos = pos;
				mani_move.tgt_pos = pos;
				is_force_pos = true;
			}
		}


		// Vertical speed is sampled before the base move. A landing counts if the boss was falling
		// and then hit something, was placed by the branch above, or has run past its flight time,
		// and it only ends MOVE05 by forcing MOVE04.
		bool is_hit_gound = false;
		if( m_speedv.y < 0 ) {
			is_hit_gound = true;
		}
		ACT_MOVE ret_mani = base.ExecManiMove( mani_move, force_lock );
		if( is_hit_gound ) {
			if( ret_mani == ACT_MOVE.HIT || is_force_pos == true || m_jump_timer > m_end_time ) {
				if( m_motion_state == (int)ACT_MOTION_ENB_STATE.MOVE05 ) {
					if( m_phase == ACT_DULLA_PHASE.PHASE_OUT_IN ) {
						float len_x = JUMP_IN_POS.x - m_model.m_pos.x;
						float len_z = JUMP_IN_POS.z - m_model.m_pos.z;
						float len_dist2 = len_x * len_x + len_z * len_z;
						float limit = 10.0f;
						if( len_dist2 > limit * limit ) {
							// 10M以上離れていたら着地位置へ戻す
							m_model.m_pos = JUMP_IN_POS;
							m_model.m_vec_pos = JUMP_IN_POS;
							m_model.m_mdl.transform.position = JUMP_IN_POS;
						}
					}
					m_jump_now_speed = Vector3.zero;
					SetForceActMotionState( ACT_MOTION_ENB_STATE.MOVE04 );
				}
			}
		}
		return ret_mani;
	}

//--------------------------
// ダメージ・やられ
//--------------------------
	public override int SetDamageYarareBossMotion(ActEventBase ev_base, ActEvent_DAMAGE_BOSS data)
	{
		return 0;
	}

	// ダミーを防ぐため、残攻撃回数などを減らす
	// 思考ターゲットもダミー防止に必ず設定しておく
	public override void ExecManiAttack( ActManipulateAttack mani_attack )
	{
		// Applies a request's counters here, whatever its source: a positive hanyou[2] spends one
		// outer attack, and a positive hanyou[3] minus one becomes the target outer point.
		if( mani_attack.type != -1 ) {
			if( mani_attack.hanyou[ 2 ] > 0 ) {
				m_out_atk_count--;
			}
			if( mani_attack.hanyou[ 3 ] > 0 ) {
				m_out_pos_idx = mani_attack.hanyou[ 3 ] - 1;
			}
		}

		base.ExecManiAttack( mani_attack );
	}

	/// <summary>
	/// Closed-form arc. Height is y0 + v·t − g·t²/2, with v and g scaled by 60. Horizontal motion
	/// runs along the start-to-target direction at the given speed, is kept within radius LIMIT_LEN
	/// of the origin, and the height never drops below DULLA_BASE_Y. At t = 0 it returns the start
	/// point unless that point is outside the radius.
	/// </summary>
	public void CalcJumpPosition( ref Vector3 out_pos, ref Vector3 out_speed, Vector3 tgt_pos, Vector3 start_pos, float t, float speed, float speed_y )
	{
		float grav = DULLA_GRAVITY * 60;
		float now_speed = speed_y * 60;

		float now_x = start_pos.x;
		float now_y = start_pos.y;
		float now_z = start_pos.z;

		float dist_x = tgt_pos.x - start_pos.x;
		float dist_z = tgt_pos.z - start_pos.z;
		float rot_y = ActDef.RADtoDEG( ActDef.ActATan2( dist_z, dist_x ) );

		float speed_y2 = now_speed - grav * t;
		float pos_y = -0.5f * grav * t * t + now_speed * t + now_y;

		float sin = ActDef.ActSin( ActDef.DEGtoRAD( rot_y ) );
		float cos = ActDef.ActCos( ActDef.DEGtoRAD( rot_y ) );

		float speed_x = speed * cos;
		float speed_z = speed * sin;
		float pos_x = speed_x * t + now_x;
		float pos_z = speed_z * t + now_z;

		float len2 = pos_x*pos_x + pos_z*pos_z;
		// The clamp places the point at radius 26 along the travel direction, not the position's
		// direction. For example, a jump straight along +x from the origin that reaches x = 30 is
		// set to x = 26.
		if( len2 >= LIMIT_LEN*LIMIT_LEN ) {
			// 行き過ぎた場合、もうちょっと抑えることが出来る・どのみち落下後の処理で戻される
			pos_x = LIMIT_LEN * cos;
			pos_z = LIMIT_LEN * sin;
		}

		if( pos_y < DULLA_BASE_Y ) {
			pos_y = DULLA_BASE_Y;
		}

		out_pos.Set( pos_x, pos_y, pos_z );
		out_speed.Set( speed_x, speed_y2, speed_z );
	}

// ---------------------------------------------------------------------------------
// AI死亡演出
// ---------------------------------------------------------------------------------
	public override void Event_DEAD( ActEvent_DEAD ev_data )
	{
		// Ending this boss also ends the companion in slot 1.
		base.Event_DEAD( ev_data );

		// ドゥファック側もイベント終了させる
		ActMain.m_boss[ 1 ].Event_DEAD( ev_data );
	}

	/// <summary>
	/// Returns the outer point nearest the boss by horizontal squared distance, and on a tie keeps
	/// the lower index. It cannot return -1 because OUT_POS_MAX is positive. For example, from (20,
	/// y, 5), index 2 scores 36 + 25 = 61 and wins.
	/// </summary>
	public int CalcAiOutPosIdx()
	{
		float len = 0.0f;
		int idx = -1;

		for( int i = 0; i < OUT_POS_MAX; i++ ) {
			float tgt_x = s_jump_out_pos[ i*3+0 ];
			float tgt_z = s_jump_out_pos[ i*3+2 ];
			float dist_x = tgt_x - m_model.m_pos.x;
			float dist_z = tgt_z - m_model.m_pos.z;
			float dist_len = dist_x*dist_x + dist_z*dist_z;
			if( idx == -1 ) {
				len = dist_len;
				idx = i;
			} else if( dist_len < len ) {
				len = dist_len;
				idx = i;
			}
		}
		return idx;
	}
}
