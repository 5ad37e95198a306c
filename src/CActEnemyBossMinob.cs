/*
 * Drives a boss with the shared AI loop and no hit reaction of its own. Each frame ExecAi plans
 * movement, plans an attack only when the current motion's priority allows it and no request is
 * pending, then runs both. Death is finalized in CalcActMotionChangeBefore once HP is gone and the
 * boss is back in IDLE1.
 */
using System;

public class CActEnemyBossMinob : CActEnemyBoss
{
	public ACT_MINOB_PHASE m_phase;
	public CActEnemyBossMinob(ACT_ENB_AI _ai, int idx)
		: base(_ai, idx)
	{
		this.m_hp_state = ACT_AI_HP.OK;
		this.m_shoukan_timer = 0;
		this.m_phase = ACT_MINOB_PHASE.PHASE_1;
		this.m_index = idx;
	}
	public override void Init(int id, float _x, float _y, float _z, float _rot_y)
	{
		base.Init(id, _x, _y, _z, _rot_y);
		this.m_hp_state = ACT_AI_HP.OK;
		this.m_shoukan_timer = 0;
		this.m_phase = ACT_MINOB_PHASE.PHASE_1;
		this.m_shoukan_idx = 0;
	}
	public override void ExecAi()
	{
		this.ExecComAiThink();
		this.ExecComAiMove(ref this.m_mani_move);
		if(this.m_sync_attack_state == ACT_SYNC_ATTACK_STATE.NONE){
			ActMotionEnemyBossState ms = ActLoadData.GetActMotionEnemyBossState((ACT_MOTION_ENB_STATE)this.m_motion_state);
			// type -1 marks an empty request, so a pending attack is never replaced.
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
		// The check runs even when the base call returned DEAD. It builds a DEAD event and
		// marshals it into unmanaged memory sized from the event table, pushes it and frees the
		// buffer. It then sets m_exist to END and applies the same data locally through
		// Event_DEAD.
		if(this.m_motion_state == (int)ACT_MOTION_ENB_STATE.IDLE1){
			if(this.m_hp <= 0){
				ActEventBase ebase = new ActEventBase();
				ebase.id = ACT_EVENT.DEAD;
				ebase.flag = ACT_EVENT_FLAG.SEND;
				ebase.send_player_id = ActDef.m_self_id;
				ebase.unique_id = 10;
				int size = CActEventMgr.s_act_event_size_tbl[(byte)ebase.id];
				System.IntPtr dtmp = System.Runtime.InteropServices.Marshal.AllocHGlobal(size);
				ActEvent_DEAD data = new ActEvent_DEAD();
				data.chara_type = ACT_CHARA_TYPE.ENEMY_BOSS;
				data.chara_idx = 0;
				System.Runtime.InteropServices.Marshal.StructureToPtr(data, dtmp, false);
				CActEventMgr.PushEvent(ebase, dtmp);
				if(System.IntPtr.Zero != dtmp){
					System.Runtime.InteropServices.Marshal.FreeHGlobal(dtmp);
				}
				this.m_exist = ACT_EXIST.END;
				this.Event_DEAD(data);
			}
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
	public override System.Int32 SetDamageYarareBossMotion(ActEventBase ev_base, ActEvent_DAMAGE_BOSS data)
	{
		return 0;
	}
}
