/*
 * Runs one frame of the locally controlled player, turning pad state into move and attack requests
 * that are queued as events through CActEventMgr and then applied to this character. Exec takes
 * one branch per call: a timed model stop, the DEAD, VANISH or RESURRECTION countdowns, or normal
 * play. In the non-normal branches it replaces input with the idle request from ExecNoKeyMove.
 * ExecKeyMove and ExecKeyAttack fill the shared m_mani_move and m_mani_attack, ExecEventMove and
 * ExecEventAttack marshal them into events, and Exec resets both after normal play so that each
 * request is used once.
 */
using UnityEngine;
using System.Runtime.InteropServices;

/////////////////////////////////////////////////////////////////////////////
// 自プレイヤクラス.

/// <summary>
/// Player.
/// </summary>
public class CActPlayerSelf : CActPlayer
{
	/// <summary>
	/// Initializes a new instance of the <see cref="CActPlayerSelf"/> class.
	/// </summary>
	/// <param name='idx'>
	/// Index.
	/// </param>
	public CActPlayerSelf( int idx ) : base( idx )
	{
		m_index = idx;
	}

	/// <summary>
	/// Exec.
	/// </summary>
	public override void Exec( bool force_move_lock)
	{
		// Looks up the table entry for the current motion state. Its priority decides next_lock,
		// and GetNextMotionState gives the state forced once a vanish or resurrection motion ends;
		// NONE means no forced change.
		ActMotionPlayerState pl_state = ActLoadData.GetActMotionPlayerState((ACT_MOTION_PL_STATE)m_motion_state);
		ACT_MOTION_PL_STATE next_state = ACT_MOTION_PL_STATE.NONE;
		FORCE_LOCK next_lock = FORCE_LOCK.OFF;
		if (pl_state != null){
			if((sbyte)pl_state.m_enumPriority < 5){
				next_lock = FORCE_LOCK.ON;
			}
			next_state = pl_state.GetNextMotionState((ACT_PL_JOB)m_job);
		}

		ExeStatusChange();
		ExeEnchant();

		// m_mot_stop_time counts down in seconds by Time.deltaTime, unlike the per-call status
		// counters below. While it is positive it freezes the model and skips every other update,
		// including damage.
		if (m_mot_stop_time > 0.0f){
			m_mot_stop_time -= Time.deltaTime;
			ExecModel(FORCE_LOCK.STOP);
		}else if(m_st_change_time[ (int)ACT_STATUS_CHANGE.DEAD ] > 0){
			m_st_change_time[ (int)ACT_STATUS_CHANGE.DEAD ]--;
			ExecDamage();
			// Dead, vanished and resurrecting players ignore the pad. ExecNoKeyMove builds an idle
			// request at the current position, and that request is still passed to ExecEventMove
			// and ExecManiMove.
			ExecNoKeyMove(ref m_mani_move);
			ExecEventMove(m_mani_move);
			ExecManiMove(m_mani_move,FORCE_LOCK.STOP);
			ExecModel(FORCE_LOCK.STOP);
		}else if(m_st_change_time[ (int)ACT_STATUS_CHANGE.VANISH ] > 0){
			m_st_change_time[ (int)ACT_STATUS_CHANGE.VANISH ]--;				// 消失カウント
			ExecNoKeyMove(ref m_mani_move);
			ExecEventMove(m_mani_move);
			ExecManiMove(m_mani_move,next_lock);

			// Here the model lock follows the table priority, so an entry with priority 5 or more
			// lets the model run unlocked.
			ExecModel(next_lock);
			ExecDamage();
			// When the current motion finishes and the table names a follow-up state, the player
			// is forced into that state; this is how the vanish and resurrection sequences
			// advance.
			if (m_model.IsMotionEnd() && next_state != ACT_MOTION_PL_STATE.NONE){
				SetForceActMotionState(next_state);
			}
		}else if(m_st_change_time[ (int)ACT_STATUS_CHANGE.RESURRECTION ] > 0){
			m_st_change_time[ (int)ACT_STATUS_CHANGE.RESURRECTION ]--;		// 蘇生カウント
			ExecNoKeyMove(ref m_mani_move);
			ExecEventMove(m_mani_move);
			ExecManiMove(m_mani_move, next_lock);

			ExecModel(next_lock);
			ExecDamage();
			if (m_model.IsMotionEnd() && next_state != ACT_MOTION_PL_STATE.NONE){
				SetForceActMotionState(next_state);
			}
		}else {
			// キー入力が来てない場合は移動処理しない処理を追加
			if (!force_move_lock){
				// Order matters here: the pad is read into the shared requests, the requests are
				// queued as events, and only then are they applied locally, so the queued and
				// applied data match for this frame.
				ExecKeyMove( ref m_mani_move );
				ExecKeyAttack( ref m_mani_attack );
				ExecEventMove( m_mani_move );
				ExecEventAttack( m_mani_attack );
				ExecManiMove( m_mani_move, FORCE_LOCK.OFF );
				ExecManiAttack( m_mani_attack );
			}else{
				// With force_move_lock set, no attack is read, and the idle move request is
				// applied but not queued, because ExecEventMove is not called on this path.
				ExecNoKeyMove( ref m_mani_move );
				ExecManiMove( m_mani_move, FORCE_LOCK.OFF );
			}
			// キー入力が来てなくても状態変化は処理
			ExecDamage();
			ExecModel(FORCE_LOCK.OFF);
			ExeMotionState();
			ExeSP();
			ExeSkill();
			// バフ更新.
			ExecCharge();
			ExecGuard();

			// Both requests are reset after normal play so a consumed request is not applied again
			// on the next call. The other branches leave them as ExecNoKeyMove filled them.
			m_mani_move.Init();
			m_mani_attack.Init();
		}
	}

	/// <summary>
	/// Execs the key move.
	/// </summary>
	public void ExecKeyMove( ref ActManipulateMove p_mani_move )
	{
		// Starts from a cleared request each call, so nothing from the previous frame carries
		// over.
		p_mani_move.Init();

		ActPlayerData act_pl_data = ActLoadData.GetActPlayerData((ACT_PL_JOB)m_job);

		// 0071969: [Animation CL60]ダッシュの移動速度を上げたい
		float new_rot = ActDef.m_act_pad.pad_rot_pow;

		// Speed is the job's table move speed plus the debug addition, scaled by 0.0005 and then
		// by the pad's pad_rot_pow. For example, 200 with no addition and a power of 1 gives 0.1.
		float move_speed = (act_pl_data.m_numMoveSpeed + ActMain.DBGPRM.ADD_PLAYER_SPEED) * 0.001f * 0.5f;
		move_speed *= new_rot;

		float camera_angle_y = Camera.main.transform.localEulerAngles.y;

		// 0119456: 2D仕様へ変更
		// パッドが倒されているか？
		if (ActDef.m_act_pad.pad_rot_flag){
			// The requested heading is the camera yaw plus the pad angle, so stick directions are
			// relative to the main camera. With the pad released it is just the camera yaw, but
			// the idle branch below replaces it with m_rot_y.
			p_mani_move.rot_y = camera_angle_y + ActDef.m_act_pad.pad_rot;
		}else{
			p_mani_move.rot_y = camera_angle_y;
		}

		// 0086338: [5.綜p]ハングオーバー 右後ろ移動でライニングが切れる
		// 0117480: ターゲット移動中の後方移動ボタンの追加
		if (ActDef.m_act_pad.pad_rot_flag){
			p_mani_move.type = MANI_MOVE_TYPE.RUN;
			// スクロールバトル用
			if (ActMain.m_camera.m_target_chara != null){
				if ( ActDef.m_act_pad.now[2] && ActDef.m_act_pad.now[0] )
				{
					p_mani_move.type = MANI_MOVE_TYPE.RUN_LEFT;
				}
				else if ( ActDef.m_act_pad.now[2] && ActDef.m_act_pad.now[1] )
				{
					p_mani_move.type = MANI_MOVE_TYPE.RUN_RIGHT;
				}
				else if ( ActDef.m_act_pad.now[3] && ActDef.m_act_pad.now[0] )
				{
					p_mani_move.type = MANI_MOVE_TYPE.RUN_LEFT;
				}
				else if ( ActDef.m_act_pad.now[3] && ActDef.m_act_pad.now[1] )
				{
					p_mani_move.type = MANI_MOVE_TYPE.RUN_RIGHT;
				}
				else if ( ActDef.m_act_pad.now[0] )
				{
					p_mani_move.type = MANI_MOVE_TYPE.RUN_LEFT;
				}
				else if ( ActDef.m_act_pad.now[1] )
				{
					p_mani_move.type = MANI_MOVE_TYPE.RUN_RIGHT;
				}
				// 0130378: 後方移動入力時にモーションを後方に変更
				else if ( ActDef.m_act_pad.now[3] )
				{
					p_mani_move.type = MANI_MOVE_TYPE.RUN_BACK;
				}
				else
				{
					p_mani_move.type = MANI_MOVE_TYPE.RUN;
				}
		
			}

		}

		// ２D仕様へ修正
		if (p_mani_move.rot_y > 180.0f){
			p_mani_move.rot_y -= 360.0f;
		}else if (p_mani_move.rot_y < -180.0f){
			p_mani_move.rot_y += 360.0f;
		}

		// 0125660: [5.0具] 移動に関わるモーションタイプ
		//  溜め歩き・ランはモーションタイプを付ける御
		if (ActDef.m_act_pad.pad_rot_flag ){
			// A move made during a charge walk or just-charge motion becomes CHARGE_RUN when
			// IsChargeRun agrees, replacing any run type chosen above.
			if (m_motion_state == (int)ACT_MOTION_PL_STATE.CHARGE_WALK
				|| m_motion_state == (int)ACT_MOTION_PL_STATE.CHARGE_WALK_ARMOR
				|| m_motion_state == (int)ACT_MOTION_PL_STATE.CHARGE_JUST
			   ){
				if (IsChargeRun() == true){
					p_mani_move.type = MANI_MOVE_TYPE.CHARGE_RUN;
				}
			}
			p_mani_move.speed = move_speed;

			// The target point is one unit from the model along the current facing m_rot_y, not
			// along the new heading. With m_rot_y at 90 it is the position plus one on x.
			p_mani_move.tgt_pos = m_model.m_pos;
			float sin = ActDef.ActSin( ActDef.DEGtoRAD( m_rot_y ) );
			float cos = ActDef.ActCos( ActDef.DEGtoRAD( m_rot_y ) );
			p_mani_move.tgt_pos.x += sin;
			p_mani_move.tgt_pos.z += cos;

			p_mani_move.hosei_pos = m_model.m_pos;

			p_mani_move.next_state = (byte)ACT_MOTION_PL_STATE.WALK;
		}else{
			// With the pad released, the request matches the idle stand request that ExecNoKeyMove
			// builds.
			p_mani_move.type = MANI_MOVE_TYPE.IDLE;
			p_mani_move.speed = 0.0f;
			p_mani_move.tgt_pos = m_model.m_pos;
			p_mani_move.rot_y = m_rot_y;
			p_mani_move.hosei_pos = m_model.m_pos;

			p_mani_move.next_state = (byte)ACT_MOTION_PL_STATE.STAND;
		}
	}

	/// <summary>
	/// Execs the key move.
	/// </summary>
	public void ExecNoKeyMove( ref ActManipulateMove p_mani_move )
	{
		// Builds an idle request that keeps the model's position and facing, has zero speed and
		// asks for STAND. Exec uses it whenever pad input must be ignored.
		p_mani_move.Init();

		p_mani_move.type = MANI_MOVE_TYPE.IDLE;
		p_mani_move.speed = 0.0f;
		p_mani_move.tgt_pos = m_model.m_pos;
		p_mani_move.rot_y = m_rot_y;
		p_mani_move.hosei_pos = m_model.m_pos;

		p_mani_move.next_state = (byte)ACT_MOTION_PL_STATE.STAND;
	}

	/// <summary>
	/// Execs the key attack.
	/// </summary>
	public void ExecKeyAttack( ref ActManipulateAttack p_mani_attack )
	{
		p_mani_attack.Init();

		// スキルボタン
		ActPlayerSkillData[] data = new ActPlayerSkillData[4];
		// Loads skill data for the four equipped slots; each entry's loop flag is read below. Slot
		// i is fired by pad button 4+i and produces attack type i.
		for ( int i = 0; i < 4; i++ )
		{
			data[i] = ActLoadData.GetActPlayerSkillData( m_skill_id[i] );
		}

		// 連射フラグ
		bool rensha_flag = false;

		// 0075948: 連射設定なくす
		// 連射設定
		if ( data[0].loop == 1 )
		{
			// チャージ中だったら、なにもしない。溜まってないので、出さない。
			if ( ActDef.m_act_pad.now[4]
				 && m_motion_state != (int)ACT_MOTION_PL_STATE.ATTACK_CHARGE		// 溜めモーション
				 && m_motion_state != (int)ACT_MOTION_PL_STATE.ATTACK_CHARGE_MAX	// 溜め完了モーション
				 && m_motion_state != (int)ACT_MOTION_PL_STATE.ATTACK_CHARGE_END	// 溜め攻撃終了モーション
				 && m_motion_state != (int)ACT_MOTION_PL_STATE.ATTACK_CHARGE_MAX_END_DOWN	// 溜めダウン終了モーション

				 && m_motion_state != (int)ACT_MOTION_PL_STATE.ATTACK_CHARGE2		// 溜めモーション
				 && m_motion_state != (int)ACT_MOTION_PL_STATE.ATTACK_CHARGE2_MAX	// 溜め完了モーション
				 && m_motion_state != (int)ACT_MOTION_PL_STATE.ATTACK_CHARGE2_END	// 溜め攻撃終了モーション
				 && m_motion_state != (int)ACT_MOTION_PL_STATE.ATTACK_CHARGE2_MAX_END_DOWN	// 溜めダウン終了モーション

				 && m_motion_state != (int)ACT_MOTION_PL_STATE.ATTACK_CHARGE3		// 溜めモーション
				 && m_motion_state != (int)ACT_MOTION_PL_STATE.ATTACK_CHARGE3_MAX	//  溜め完了モーション
				 && m_motion_state != (int)ACT_MOTION_PL_STATE.ATTACK_CHARGE3_END	// 溜め攻撃終了モーション
				 && m_motion_state != (int)ACT_MOTION_PL_STATE.ATTACK_CHARGE3_MAX_END_DOWN

				 && m_motion_state != (int)ACT_MOTION_PL_STATE.CHARGE_WALK
				 && m_motion_state != (int)ACT_MOTION_PL_STATE.CHARGE_WALK_ARMOR
				 && m_motion_state != (int)ACT_MOTION_PL_STATE.ATTACK_CHARGE4		// 溜めモーション
				 && m_motion_state != (int)ACT_MOTION_PL_STATE.ATTACK_CHARGE4_MAX	// 溜め完了モーション
				 && m_motion_state != (int)ACT_MOTION_PL_STATE.ATTACK_CHARGE4_END	// 溜め攻撃終了モーション
				 && m_motion_state != (int)ACT_MOTION_PL_STATE.CHARGE_JUST
			   )
			{
				// A looping skill fires on every call while its button is held, but not during any
				// charge, charge-end, charge walk or just-charge motion.
				p_mani_attack.type = 0;
				p_mani_attack.rot_y = m_rot_y;
				p_mani_attack.pad_rot_y = GetPadRotY( ref p_mani_attack.hanyou[1] );
			}
		}else{
			if (rensha_flag){
				if (ActDef.m_act_pad.now[4]){
					p_mani_attack.type = 0;
					p_mani_attack.rot_y = m_rot_y;
					p_mani_attack.pad_rot_y = GetPadRotY( ref p_mani_attack.hanyou[1] );
				}
			}else{
				// A non-looping skill fires only on the press edge push[4], giving one request per
				// press.
				if ( ActDef.m_act_pad.push[4] ){
					p_mani_attack.type = 0;
					p_mani_attack.rot_y = m_rot_y;
					p_mani_attack.pad_rot_y = GetPadRotY( ref p_mani_attack.hanyou[1] );
				}
			}
		}
		// Slots 1 to 3 repeat the same rules with buttons 5 to 7. Each later slot overwrites type,
		// so when several buttons qualify in one call the highest slot wins.
		if ( data[1].loop == 1 )
		{
			// チャージ中だったら、なにもしない。溜まってないので、出さない。
			if ( ActDef.m_act_pad.now[5]
				 && m_motion_state != (int)ACT_MOTION_PL_STATE.ATTACK_CHARGE
				 && m_motion_state != (int)ACT_MOTION_PL_STATE.ATTACK_CHARGE_MAX
				 && m_motion_state != (int)ACT_MOTION_PL_STATE.ATTACK_CHARGE_END
				 && m_motion_state != (int)ACT_MOTION_PL_STATE.ATTACK_CHARGE_MAX_END_DOWN
				 && m_motion_state != (int)ACT_MOTION_PL_STATE.ATTACK_CHARGE2
				 && m_motion_state != (int)ACT_MOTION_PL_STATE.ATTACK_CHARGE2_MAX
				 && m_motion_state != (int)ACT_MOTION_PL_STATE.ATTACK_CHARGE2_END
				 && m_motion_state != (int)ACT_MOTION_PL_STATE.ATTACK_CHARGE2_MAX_END_DOWN
				 && m_motion_state != (int)ACT_MOTION_PL_STATE.ATTACK_CHARGE3		// 溜めモーション
				 && m_motion_state != (int)ACT_MOTION_PL_STATE.ATTACK_CHARGE3_MAX//  溜め完了モーション
				 && m_motion_state != (int)ACT_MOTION_PL_STATE.ATTACK_CHARGE3_END	// 溜め攻撃終了モーション
				 && m_motion_state != (int)ACT_MOTION_PL_STATE.ATTACK_CHARGE3_MAX_END_DOWN

				 && m_motion_state != (int)ACT_MOTION_PL_STATE.CHARGE_WALK
				 && m_motion_state != (int)ACT_MOTION_PL_STATE.CHARGE_WALK_ARMOR
				 && m_motion_state != (int)ACT_MOTION_PL_STATE.ATTACK_CHARGE4		// 溜めモーション
				 && m_motion_state != (int)ACT_MOTION_PL_STATE.ATTACK_CHARGE4_MAX	// 溜め完了モーション
				 && m_motion_state != (int)ACT_MOTION_PL_STATE.ATTACK_CHARGE4_END	// 溜め攻撃終了モーション
				 && m_motion_state != (int)ACT_MOTION_PL_STATE.CHARGE_JUST
			   )
			{
				p_mani_attack.type = 1;
				p_mani_attack.rot_y = m_rot_y;
				p_mani_attack.pad_rot_y = GetPadRotY( ref p_mani_attack.hanyou[1] );
			}
		}else{
			if (rensha_flag){
				if (ActDef.m_act_pad.now[5]){
					p_mani_attack.type = 1;
					p_mani_attack.rot_y = m_rot_y;
					p_mani_attack.pad_rot_y = GetPadRotY( ref p_mani_attack.hanyou[1] );
				}
			}else{
				if ( ActDef.m_act_pad.push[5] ){
					p_mani_attack.type = 1;
					p_mani_attack.rot_y = m_rot_y;
					p_mani_attack.pad_rot_y = GetPadRotY( ref p_mani_attack.hanyou[1] );
				}
			}
		}
		if ( data[2].loop == 1 )
		{
			// チャージ中だったら、なにもしない。溜まってないので、出さない。
			if ( ActDef.m_act_pad.now[6]
				 && m_motion_state != (int)ACT_MOTION_PL_STATE.ATTACK_CHARGE
				 && m_motion_state != (int)ACT_MOTION_PL_STATE.ATTACK_CHARGE_MAX
				 && m_motion_state != (int)ACT_MOTION_PL_STATE.ATTACK_CHARGE_END
				 && m_motion_state != (int)ACT_MOTION_PL_STATE.ATTACK_CHARGE_MAX_END_DOWN
				 && m_motion_state != (int)ACT_MOTION_PL_STATE.ATTACK_CHARGE2
				 && m_motion_state != (int)ACT_MOTION_PL_STATE.ATTACK_CHARGE2_MAX
				 && m_motion_state != (int)ACT_MOTION_PL_STATE.ATTACK_CHARGE2_END
				 && m_motion_state != (int)ACT_MOTION_PL_STATE.ATTACK_CHARGE2_MAX_END_DOWN
				 && m_motion_state != (int)ACT_MOTION_PL_STATE.ATTACK_CHARGE3		// 溜めモーション
				 && m_motion_state != (int)ACT_MOTION_PL_STATE.ATTACK_CHARGE3_MAX//  溜め完了モーション
				 && m_motion_state != (int)ACT_MOTION_PL_STATE.ATTACK_CHARGE3_END	// 溜め攻撃終了モーション
				 && m_motion_state != (int)ACT_MOTION_PL_STATE.ATTACK_CHARGE3_MAX_END_DOWN

				 && m_motion_state != (int)ACT_MOTION_PL_STATE.CHARGE_WALK
				 && m_motion_state != (int)ACT_MOTION_PL_STATE.CHARGE_WALK_ARMOR
				 && m_motion_state != (int)ACT_MOTION_PL_STATE.ATTACK_CHARGE4		// 溜めモーション
				 && m_motion_state != (int)ACT_MOTION_PL_STATE.ATTACK_CHARGE4_MAX	// 溜め完了モーション
				 && m_motion_state != (int)ACT_MOTION_PL_STATE.ATTACK_CHARGE4_END	// 溜め攻撃終了モーション
				 && m_motion_state != (int)ACT_MOTION_PL_STATE.CHARGE_JUST
			   )
			{
				p_mani_attack.type = 2;
				p_mani_attack.rot_y = m_rot_y;
				p_mani_attack.pad_rot_y = GetPadRotY( ref p_mani_attack.hanyou[1] );
			}
		}else{
			if (rensha_flag){
				if (ActDef.m_act_pad.now[6]){
					p_mani_attack.type = 2;
					p_mani_attack.rot_y = m_rot_y;
					p_mani_attack.pad_rot_y = GetPadRotY( ref p_mani_attack.hanyou[1] );
				}
			}else{
				if ( ActDef.m_act_pad.push[6] ){
					p_mani_attack.type = 2;
					p_mani_attack.rot_y = m_rot_y;
					p_mani_attack.pad_rot_y = GetPadRotY( ref p_mani_attack.hanyou[1] );
				}
			}
		}
		if ( data[3].loop == 1 )
		{
			// チャージ中だったら、なにもしない。溜まってないので、出さない。
			if ( ActDef.m_act_pad.now[7]
				 && m_motion_state != (int)ACT_MOTION_PL_STATE.ATTACK_CHARGE
				 && m_motion_state != (int)ACT_MOTION_PL_STATE.ATTACK_CHARGE_MAX
				 && m_motion_state != (int)ACT_MOTION_PL_STATE.ATTACK_CHARGE_END
				 && m_motion_state != (int)ACT_MOTION_PL_STATE.ATTACK_CHARGE_MAX_END_DOWN
				 && m_motion_state != (int)ACT_MOTION_PL_STATE.ATTACK_CHARGE2
				 && m_motion_state != (int)ACT_MOTION_PL_STATE.ATTACK_CHARGE2_MAX
				 && m_motion_state != (int)ACT_MOTION_PL_STATE.ATTACK_CHARGE2_END
				 && m_motion_state != (int)ACT_MOTION_PL_STATE.ATTACK_CHARGE2_MAX_END_DOWN
				 && m_motion_state != (int)ACT_MOTION_PL_STATE.ATTACK_CHARGE3		// 溜めモーション
				 && m_motion_state != (int)ACT_MOTION_PL_STATE.ATTACK_CHARGE3_MAX//  溜め完了モーション
				 && m_motion_state != (int)ACT_MOTION_PL_STATE.ATTACK_CHARGE3_END	// 溜め攻撃終了モーション
				 && m_motion_state != (int)ACT_MOTION_PL_STATE.ATTACK_CHARGE3_MAX_END_DOWN

				 && m_motion_state != (int)ACT_MOTION_PL_STATE.CHARGE_WALK
				 && m_motion_state != (int)ACT_MOTION_PL_STATE.CHARGE_WALK_ARMOR
				 && m_motion_state != (int)ACT_MOTION_PL_STATE.ATTACK_CHARGE4		// 溜めモーション
				 && m_motion_state != (int)ACT_MOTION_PL_STATE.ATTACK_CHARGE4_MAX	// 溜め完了モーション
				 && m_motion_state != (int)ACT_MOTION_PL_STATE.ATTACK_CHARGE4_END	// 溜め攻撃終了モーション
				 && m_motion_state != (int)ACT_MOTION_PL_STATE.CHARGE_JUST
			   )
			{
				p_mani_attack.type = 3;
				p_mani_attack.rot_y = m_rot_y;
				p_mani_attack.pad_rot_y = GetPadRotY( ref p_mani_attack.hanyou[1] );
			}
		}else{
			if (rensha_flag){
				if (ActDef.m_act_pad.now[7]){
					p_mani_attack.type = 3;
					p_mani_attack.rot_y = m_rot_y;
					p_mani_attack.pad_rot_y = GetPadRotY( ref p_mani_attack.hanyou[1] );
				}
			}else{
				if ( ActDef.m_act_pad.push[7] ){
					p_mani_attack.type = 3;
					p_mani_attack.rot_y = m_rot_y;
					p_mani_attack.pad_rot_y = GetPadRotY( ref p_mani_attack.hanyou[1] );
				}
			}
		}

		// クールダウン中だったら、攻撃中止.
		if ( p_mani_attack.type == 0
			 || p_mani_attack.type == 1
			 || p_mani_attack.type == 2
			 || p_mani_attack.type == 3
		   )
		{
			// A slot that is still cooling down cancels its attack by setting type to -1, which
			// ExecEventAttack skips. The charge-release types set below are assigned after this
			// check, so they bypass it.
			if ( m_cool_down_timer[p_mani_attack.type] > 0 )
			{
				p_mani_attack.type = -1;
			}
		}


		// ハングオーバー特殊ボタン対応.
		if ( m_motion_state == (int)ACT_MOTION_PL_STATE.ATTACK_CHARGE
			 || m_motion_state == (int)ACT_MOTION_PL_STATE.ATTACK_CHARGE_MAX
			 || m_motion_state == (int)ACT_MOTION_PL_STATE.ATTACK_CHARGE_MAX_END_DOWN
		   )
		{
			// SPがなくなった場合は、強制攻撃終了.
			if ( m_sp <= 0 ){
				// While a charge motion is active, the matching release attack is requested when
				// SP has run out or when all four skill buttons are up. The release types are 5, 6
				// and 7 for the three charge families.
				p_mani_attack.type = 5;
				p_mani_attack.rot_y = m_rot_y;
				p_mani_attack.pad_rot_y = GetPadRotY( ref p_mani_attack.hanyou[1] );
			}else if (!ActDef.m_act_pad.now[4] && !ActDef.m_act_pad.now[5] && !ActDef.m_act_pad.now[6] && !ActDef.m_act_pad.now[7]){
				p_mani_attack.type = 5;
				p_mani_attack.rot_y = m_rot_y;
				p_mani_attack.pad_rot_y = GetPadRotY( ref p_mani_attack.hanyou[1] );
			}
		}else if ( m_motion_state == (int)ACT_MOTION_PL_STATE.ATTACK_CHARGE2
				   || m_motion_state == (int)ACT_MOTION_PL_STATE.ATTACK_CHARGE2_MAX
				   || m_motion_state == (int)ACT_MOTION_PL_STATE.ATTACK_CHARGE2_MAX_END_DOWN
				 )
		{
			// SPがなくなった場合は、強制攻撃終了.
			if ( m_sp <= 0 )
			{
				p_mani_attack.type = 6;
				p_mani_attack.rot_y = m_rot_y;
				p_mani_attack.pad_rot_y = GetPadRotY( ref p_mani_attack.hanyou[1] );
			}else if (!ActDef.m_act_pad.now[4] && !ActDef.m_act_pad.now[5] && !ActDef.m_act_pad.now[6] && !ActDef.m_act_pad.now[7]){
				p_mani_attack.type = 6;
				p_mani_attack.rot_y = m_rot_y;
				p_mani_attack.pad_rot_y = GetPadRotY( ref p_mani_attack.hanyou[1] );
			}
		}else if ( m_motion_state == (int)ACT_MOTION_PL_STATE.ATTACK_CHARGE3
				   || m_motion_state == (int)ACT_MOTION_PL_STATE.ATTACK_CHARGE3_MAX
				   || m_motion_state == (int)ACT_MOTION_PL_STATE.ATTACK_CHARGE3_MAX_END_DOWN
				 )
		{
			// SPがなくなった場合は、強制攻撃終了.
			if ( m_sp <= 0 )
			{
				p_mani_attack.type = 7;
				p_mani_attack.rot_y = m_rot_y;
				p_mani_attack.pad_rot_y = GetPadRotY( ref p_mani_attack.hanyou[1] );
			}else if (!ActDef.m_act_pad.now[4] && !ActDef.m_act_pad.now[5] && !ActDef.m_act_pad.now[6] && !ActDef.m_act_pad.now[7]){
				p_mani_attack.type = 7;
				p_mani_attack.rot_y = m_rot_y;
				p_mani_attack.pad_rot_y = GetPadRotY( ref p_mani_attack.hanyou[1] );
			}
		}
		// とりあえず、ジャスチャージもいれちゃった.
		else if ( m_motion_state == (int)ACT_MOTION_PL_STATE.CHARGE_WALK
				   || m_motion_state == (int)ACT_MOTION_PL_STATE.CHARGE_WALK_ARMOR
				   || m_motion_state == (int)ACT_MOTION_PL_STATE.CHARGE_JUST
				 )
		{
			// SPがなくなった場合は、強制攻撃終了.
			if ( m_sp <= 0 )
			{
				// Charge walk and just charge end with a type that GetChargeEndManiAttackType
				// picks from m_charge_pow and m_lv. If a skill button is still held but all four
				// direction buttons are up, type 8 is requested instead.
				p_mani_attack.type = (int)GetChargeEndManiAttackType(m_charge_pow,m_lv);
				p_mani_attack.rot_y = m_rot_y;
				p_mani_attack.pad_rot_y = GetPadRotY( ref p_mani_attack.hanyou[1] );
			}else if (!ActDef.m_act_pad.now[4] && !ActDef.m_act_pad.now[5] && !ActDef.m_act_pad.now[6] && !ActDef.m_act_pad.now[7]){
				p_mani_attack.type = (int)GetChargeEndManiAttackType(m_charge_pow,m_lv);
				p_mani_attack.rot_y = m_rot_y;
				p_mani_attack.pad_rot_y = GetPadRotY( ref p_mani_attack.hanyou[1] );
			}else if (!ActDef.m_act_pad.now[2] && !ActDef.m_act_pad.now[3] && !ActDef.m_act_pad.now[0] && !ActDef.m_act_pad.now[1]){
			// 0119456: 2D仕様へ変更
			// 移動キーが離れた場合もキャンセル
				p_mani_attack.type = 8;
				p_mani_attack.rot_y = m_rot_y;
				p_mani_attack.pad_rot_y = GetPadRotY( ref p_mani_attack.hanyou[1] );
			}
		}

		// A camera target is used only when both its type and its index are set. It is stored in
		// the m_tgt_attack fields and packed into hanyou[2] to hanyou[4]; otherwise all of these
		// become NONE or -1, even when no attack was requested.
		if ( ActMain.m_camera.m_target_chara_type != ACT_CHARA_TYPE.NONE
			 && ActMain.m_camera.m_target_chara_idx != -1 )
		{
			m_tgt_attack_chara_type = ActMain.m_camera.m_target_chara_type;
			m_tgt_attack_chara_idx = ActMain.m_camera.m_target_chara_idx;
			m_tgt_attack_chara_node = ActMain.m_camera.m_target_chara_node;

			p_mani_attack.hanyou[ 2 ] = (int)m_tgt_attack_chara_type;
			p_mani_attack.hanyou[ 3 ] = m_tgt_attack_chara_idx;
			// The node is cast through sbyte so that ExecEventAttack can restore it with the same
			// cast, keeping negative values intact.
			p_mani_attack.hanyou[ 4 ] = (sbyte)m_tgt_attack_chara_node;
		}else{
			m_tgt_attack_chara_type = ACT_CHARA_TYPE.NONE;
			m_tgt_attack_chara_idx = -1;
			m_tgt_attack_chara_node = ACT_NODE.NONE;
			p_mani_attack.hanyou[ 2 ] = -1;
			p_mani_attack.hanyou[ 3 ] = -1;
			p_mani_attack.hanyou[ 4 ] = -1;
		}
	}
	
	/// <summary>
	/// Execs the move event.
	/// </summary>
	public void ExecEventMove( ActManipulateMove mani_move )
	{
		// Move events are throttled. After a send the timer is set to 3, so the next three calls
		// only count down and every fourth call sends.
		if ( m_move_send_timer > 0 ){
			m_move_send_timer--;
			return;
		}

		ActEventBase data;
		data = new ActEventBase();
		data.id			= ACT_EVENT.MOVE;
		data.flag		= ACT_EVENT_FLAG.SEND;
		data.send_player_id	= ActDef.m_self_id;
		data.unique_id	= 12;
		
		// 予め構造体のサイズを取得しておく
		int event_size = CActEventMgr.s_act_event_size_tbl[ (byte)data.id ];

		// 構造体サイズ分の領域をアンマネージドで確保する
		System.IntPtr ptr = Marshal.AllocHGlobal( event_size );

		// ADV送信データ
		ActEvent_MOVE adv_data;
		// The payload is marshalled into an unmanaged buffer sized from the manager's per-event
		// size table, indexed by event id. It copies the move request's type, target, speed,
		// heading and hosei_pos.
		adv_data = new ActEvent_MOVE();
		adv_data.chara_type		= ACT_CHARA_TYPE.PLAYER;
		adv_data.chara_idx		= m_index;
		adv_data.move_type		= mani_move.type;
		adv_data.tgt_pos		= mani_move.tgt_pos;
		adv_data.speed			= mani_move.speed;
		adv_data.rot_y			= mani_move.rot_y;
		adv_data.hosei_pos		= mani_move.hosei_pos;

		// テスト
		// 0123748: アクションデバック.追加要素.
		if ( ActMain.m_dummy_event )
		{
			// When ActMain.m_dummy_event is set, the event is labelled as sent by player 1 for
			// character 1 instead of this player.
			data.send_player_id	= 1;
			adv_data.chara_idx	= 1;
		}

		// 構造体をアンマネージド領域にコピーする
		Marshal.StructureToPtr( adv_data, ptr, false );
		
		// スタックに積む
		CActEventMgr.PushEvent( data, ptr );
		
		// アンマネージド領域の開放
        if( System.IntPtr.Zero != ptr )
        {
			Marshal.FreeHGlobal( ptr );
		}

		m_move_send_timer = 3;
	}

	/// <summary>
	/// Execs the event attack.
	/// </summary>
	public void ExecEventAttack( ActManipulateAttack mani_attack )
	{
		// Attack events are not throttled: every call with a requested attack queues one, and type
		// -1 queues nothing.
		if ( mani_attack.type == -1 ){
			return;
		}

		ActEventBase data;
		data = new ActEventBase();
		data.id			= ACT_EVENT.ATTACK;
		data.flag		= ACT_EVENT_FLAG.SEND;
		data.send_player_id	= ActDef.m_self_id;
		data.unique_id	= 10;
		
		// 予め構造体のサイズを取得しておく
		int event_size = CActEventMgr.s_act_event_size_tbl[ (byte)data.id ];

		// 構造体サイズ分の領域をアンマネージドで確保する
		System.IntPtr ptr = Marshal.AllocHGlobal( event_size );
		
		// ADV送信データ
		ActEvent_ATTACK adv_data;
		adv_data = new ActEvent_ATTACK();
		adv_data.chara_type		= ACT_CHARA_TYPE.PLAYER;
		adv_data.chara_idx		= m_index;
		adv_data.attack_type	= mani_attack.type;
		adv_data.rot_y			= mani_attack.rot_y;
		adv_data.pad_rot_y		= mani_attack.pad_rot_y;
		// Unpacks the extra slots in hanyou. hanyou[1] is the value GetPadRotY wrote and goes to
		// pad_rot_nutral, and hanyou[2] to hanyou[4] hold the target packed by ExecKeyAttack.
		adv_data.pad_rot_nutral	= (byte)mani_attack.hanyou[1];
		adv_data.tgt_chara_type	= (ACT_CHARA_TYPE)mani_attack.hanyou[2];
		adv_data.tgt_chara_idx	= mani_attack.hanyou[3];
		adv_data.tgt_chara_node	= (ACT_NODE)(sbyte)mani_attack.hanyou[4];

		// テスト
		// 0123748: アクションデバック.追加要素.
		if ( ActMain.m_dummy_event )
		{
			// Applies the same dummy-event substitution as ExecEventMove.
			data.send_player_id	= 1;
			adv_data.chara_idx	= 1;
		}

		// 構造体をアンマネージド領域にコピーする
		Marshal.StructureToPtr( adv_data, ptr, false );
		
		// スタックに積む
		CActEventMgr.PushEvent( data, ptr );
		
		// アンマネージド領域の開放
		if( System.IntPtr.Zero != ptr )
		{
			Marshal.FreeHGlobal( ptr );
		}
	}
}
