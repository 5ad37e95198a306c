/*
 * Drives a boss that starts with gravity disabled and its model on layer 19, and gets gravity back
 * and moves to layer 14 once its motion reaches ST_ATTACK_02_END. Its AI loop plans a new attack
 * only when the current motion's priority allows it and no request is pending.
 * SetDamageYarareBossMotion returns 0 for every hit.
 */
using System;

public class CActEnemyBossGredm : CActEnemyBoss
{
	public ACT_GREDM_PHASE m_phase;
	public CActEnemyBossGredm(ACT_ENB_AI _ai, int idx)
		: base(_ai, idx)
	{
		this.m_hp_state = ACT_AI_HP.OK;
		this.m_shoukan_timer = 0;
		this.m_phase = ACT_GREDM_PHASE.PHASE_1;
		this.m_index = idx;
	}
	public override void Init(System.Int32 id, System.Single _x, System.Single _y, System.Single _z, System.Single _rot_y)
	{
		base.Init(id, _x, _y, _z, _rot_y);
		this.m_no_gravity = true;
		this.m_model.m_mdl.layer = 19;
		this.m_hp_state = ACT_AI_HP.OK;
		this.m_shoukan_timer = 0;
		this.m_phase = ACT_GREDM_PHASE.PHASE_1;
		this.m_shoukan_idx = 0;
	}
	public override void ExecAi()
	{
		this.ExecComAiThink();
		this.ExecComAiMove(ref this.m_mani_move);
		if(this.m_sync_attack_state == ACT_SYNC_ATTACK_STATE.NONE){
			ActMotionEnemyBossState ms = ActLoadData.GetActMotionEnemyBossState((ACT_MOTION_ENB_STATE)this.m_motion_state);
			if(ms.prio <= ACT_PRIO_EN.MOVE && this.m_mani_attack_req.type == -1){
				this.ExecComAiAttackMove(ref this.m_mani_attack_req);
			}
		}
		this.ExecEventMove(this.m_mani_move);
		if(this.m_sync_attack_state == ACT_SYNC_ATTACK_STATE.EXEC){
			this.ExecEventAttack(this.m_mani_attack_req);
		}
	}
	public override void Exec(System.Int32 calc_pl_idx)
	{
		base.Exec(calc_pl_idx);
	}
	public override ACT_MOTION_ENB_STATE CalcActMotionChangeBefore(ACT_MOTION_ENB_STATE mot_state)
	{
		this.CalcSyncEnd();
		mot_state = base.CalcActMotionChangeBefore(mot_state);
		// The check is skipped when the base call turned the next state into DEAD, and it reads
		// the current state in m_motion_state rather than the incoming one.
		if(mot_state != ACT_MOTION_ENB_STATE.DEAD && this.m_motion_state == (int)ACT_MOTION_ENB_STATE.ST_ATTACK_02_END){
			this.m_no_gravity = false;
			this.m_model.m_mdl.layer = 14;
		}
		return mot_state;
	}
	public override void CalcActMotionChangeAfter()
	{
		base.CalcActMotionChangeAfter();
	}
	public override ACT_MOVE ExecManiMove(ActManipulateMove mani_move, FORCE_LOCK force_lock)
	{
		return base.ExecManiMove(mani_move, force_lock);
	}
	/// <summary>
	/// No boss-specific hit reaction; every call returns 0.
	/// </summary>
	public override System.Int32 SetDamageYarareBossMotion(ActEventBase ev_base, ActEvent_DAMAGE_BOSS data)
	{
		return 0;
	}
}
