/*
 * Runs one frame of a player character whose move and attack requests arrive in m_mani_move and
 * m_mani_attack rather than from the local pad. It reads the current motion state's table entry
 * and runs status and enchant updates. It then takes exactly one branch, chosen by the first
 * nonzero counter among DEAD, VANISH and RESURRECTION. With no counter running, it applies both
 * requests, runs the normal per-frame updates and clears the requests.
 */
using UnityEngine;

/////////////////////////////////////////////////////////////////////////////
// 友達プレイヤクラス.

/// <summary>
/// Player.
/// </summary>
public class CActPlayerFriend : CActPlayer
{
	/// <summary>
	/// Initializes a new instance of the <see cref="CActPlayerFriend"/> class.
	/// </summary>
	/// <param name='idx'>
	/// Index.
	/// </param>
	public CActPlayerFriend( int idx ) : base( idx )
	{
		m_index = idx;
	}

	/// <summary>
	/// Exec.
	/// </summary>
	public override void Exec( bool force_move_lock )
	{
		ActMotionPlayerState pl_state = ActLoadData.GetActMotionPlayerState((ACT_MOTION_PL_STATE)m_motion_state);
		ACT_MOTION_PL_STATE next_state = ACT_MOTION_PL_STATE.NONE;
		FORCE_LOCK next_lock = FORCE_LOCK.OFF;
		if (pl_state != null){
			// Table entries with a priority below 5 lock movement during the vanish and
			// resurrection branches. A missing entry leaves NONE and OFF, so no forced transition
			// happens.
			if((sbyte)pl_state.m_enumPriority < 5){
				next_lock = FORCE_LOCK.ON;
			}
			next_state = pl_state.GetNextMotionState((ACT_PL_JOB)m_job);
		}

		ExeStatusChange();
		ExeEnchant();

		if (m_st_change_time[ (int)ACT_STATUS_CHANGE.DEAD ] > 0){
			m_st_change_time[ (int)ACT_STATUS_CHANGE.DEAD ]--;
			ExecDamage();
			// While dead, movement and the model run with STOP, and no motion-state, SP, skill or
			// buff update runs.
			ExecManiMove(m_mani_move,FORCE_LOCK.STOP);

			ExecModel(FORCE_LOCK.STOP);
		}else if(m_st_change_time[ (int)ACT_STATUS_CHANGE.VANISH ] > 0){
			m_st_change_time[ (int)ACT_STATUS_CHANGE.VANISH ]--;				// 消失カウント
			ExecManiMove(m_mani_move, next_lock);
			ExecModel(FORCE_LOCK.ON);
			ExecDamage();
			if (m_model.IsMotionEnd() && next_state != ACT_MOTION_PL_STATE.NONE){
				SetForceActMotionState(next_state);
			}
		}else if(m_st_change_time[ (int)ACT_STATUS_CHANGE.RESURRECTION ] > 0){
			m_st_change_time[ (int)ACT_STATUS_CHANGE.RESURRECTION ]--;		// 蘇生カウント
			ExecManiMove(m_mani_move, next_lock);
			ExecModel(FORCE_LOCK.ON);
			ExecDamage();
			if (m_model.IsMotionEnd() && next_state != ACT_MOTION_PL_STATE.NONE){
				SetForceActMotionState(next_state);
			}
		}else {
			// キー入力が来てない場合は移動処理しない処理を追加.
			if(!force_move_lock){
				ExecManiMove(m_mani_move, FORCE_LOCK.OFF);
				ExecManiAttack( m_mani_attack );
			}
			else{
				m_move_speed = Vector3.zero;
			}
			// キー入力が来てなくても状態変化は処理.
			ExecDamage();
			ExecModel(FORCE_LOCK.OFF);
			ExeMotionState();
			ExeSP();
			ExeSkill();
			// バフ更新.
			ExecCharge();
			ExecGuard();

			m_mani_move.Init();
			m_mani_attack.Init();
		}
	}

}
