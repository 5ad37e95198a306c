/*
 * Drives a boss that adds a guard routine to the shared AI loop. When the planner picks attack
 * type 73, ExecAi rolls a guard loop count, a counter count and a counter type into the request.
 * ExecManiAttack copies them into the guard fields, and CalcActMotionChangeBefore spends the loop
 * count on each GUARD_1 change. SetDamageYarareBossMotion uses up the counter count on player
 * hits, so that WARIKOMI1 turns into a counter motion.
 */
using System;

public class CActEnemyBossGlizm : CActEnemyBoss
{
	public ACT_GLIZM_PHASE m_phase;
	public int m_guard_loop;
	public int m_guard_atk_count;
	public int m_guard_atk_type;
	public CActEnemyBossGlizm(ACT_ENB_AI _ai, int idx)
		: base(_ai, idx)
	{
		this.m_hp_state = ACT_AI_HP.OK;
		this.m_shoukan_timer = 0;
		this.m_phase = ACT_GLIZM_PHASE.PHASE_1;
		this.m_index = idx;
	}
	public override void Init(int id, System.Single _x, System.Single _y, System.Single _z, System.Single _rot_y)
	{
		base.Init(id, _x, _y, _z, _rot_y);
		this.m_hp_state = ACT_AI_HP.OK;
		this.m_shoukan_timer = 0;
		this.m_phase = ACT_GLIZM_PHASE.PHASE_1;
		this.m_shoukan_idx = 0;
		this.m_guard_loop = 0;
		this.m_guard_atk_count = 0;
		this.m_guard_atk_type = 0;
	}
	public override void ExecAi()
	{
		this.ExecComAiThink();
		this.ExecComAiMove(ref this.m_mani_move);
		if(this.m_sync_attack_state == ACT_SYNC_ATTACK_STATE.NONE){
			ActMotionEnemyBossState ms = ActLoadData.GetActMotionEnemyBossState((ACT_MOTION_ENB_STATE)this.m_motion_state);
			// type -1 marks an empty request, so planning never replaces a pending attack, and
			// nothing is planned while the current motion's priority is above MOVE.
			if(ms.prio <= ACT_PRIO_EN.MOVE && this.m_mani_attack_req.type == -1){
				this.ExecComAiAttackMove(ref this.m_mani_attack_req);
				if(this.m_mani_attack_req.type == 73){
					// For non-negative rolls this gives 2 to 5 loops, 0 to 3 counters and type 0
					// or 1; a raw roll of 7 gives 7 % 4 + 2 = 5 loops.
					this.m_mani_attack_req.hanyou[2] = ActDef.ACT_RAND_I() % 4 + 2;
					this.m_mani_attack_req.hanyou[3] = ActDef.ACT_RAND_I() % 4;
					this.m_mani_attack_req.hanyou[4] = ActDef.ACT_RAND_I() % 2;
				}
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
		if(mot_state == ACT_MOTION_ENB_STATE.DEAD){
		}
		else if(this.m_motion_state == (int)ACT_MOTION_ENB_STATE.IDLE1){
			// Death waits until the boss is back in IDLE1. The DEAD payload is marshalled into a
			// buffer sized from the event table, pushed, and the buffer freed, then the same data
			// is applied locally through Event_DEAD.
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
		else if(this.m_motion_state == (int)ACT_MOTION_ENB_STATE.WARIKOMI1){
			if(this.m_guard_atk_count <= 0){
				// Type 0 gives AT_MAN and type 1 the state right after it.
				mot_state = (ACT_MOTION_ENB_STATE)((ushort)ACT_MOTION_ENB_STATE.AT_MAN + (ushort)this.m_guard_atk_type);
			}
		}
		else if(this.m_motion_state == (int)ACT_MOTION_ENB_STATE.GUARD_1){
			// With 3 loops, the third GUARD_1 change brings the count to 0 and switches to
			// GUARD_END_1.
			this.m_guard_loop--;
			if(this.m_guard_loop <= 0){
				mot_state = ACT_MOTION_ENB_STATE.GUARD_END_1;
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
	public override void ExecManiAttack(ActManipulateAttack mani_attack)
	{
		if(mani_attack.type != -1){
			// Every non-empty request overwrites the guard fields with its hanyou slots 2 to 4.
			this.m_guard_loop = mani_attack.hanyou[2];
			this.m_guard_atk_count = mani_attack.hanyou[3];
			this.m_guard_atk_type = mani_attack.hanyou[4];
		}
		base.ExecManiAttack(mani_attack);
	}
	public override System.Int32 SetDamageYarareBossMotion(ActEventBase ev_base, ActEvent_DAMAGE_BOSS ev_data)
	{
		if(ev_data.damage_chara_type == ACT_CHARA_TYPE.PLAYER){
			// Only player hits during one of the four guard states are handled here: they force
			// GUARD_IT_1 and use up one counter, and everything else returns 0.
			if(this.m_motion_state == (int)ACT_MOTION_ENB_STATE.GUARD_ST_1 ||
				 this.m_motion_state == (int)ACT_MOTION_ENB_STATE.GUARD_1 ||
				 this.m_motion_state == (int)ACT_MOTION_ENB_STATE.GUARD_END_1 ||
				 this.m_motion_state == (int)ACT_MOTION_ENB_STATE.WARIKOMI1){
				this.SetForceActMotionState((ACT_MOTION_ENB_STATE)ACT_MOTION_ENB_STATE.GUARD_IT_1);
				this.m_guard_atk_count--;
				return 1;
			}
		}
		return 0;
	}
}
