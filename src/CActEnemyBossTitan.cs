/*
 * Drives a stationary boss whose behavior is split into phases. While no side is set, ExecAi rolls
 * left or right, sends the roll as a HANYOU event and also applies it locally; Event_HANYOU stores
 * the side once. HP thresholds from the AI data move the boss from PHASE_1 into a PHASE_2 for that
 * side and then into PHASE_3. Each step sets m_ai to an offset from the starting AI. In PHASE_2 an
 * attack request can start a charge phase that counts charge moves until a cancel request returns
 * it to PHASE_2. Outside four attack motions, its facing and position are re-pinned from the stage
 * placement data.
 */
using System;
using UnityEngine;

public class CActEnemyBossTitan : CActEnemyBoss
{
	/// <summary>
	/// A charge is cancelled once this many charge moves have been counted.
	/// </summary>
	public static int TITAN_CHARGE_COUNT_MAX = 5;
	public ACT_TITAN_PHASE m_phase;
	public int m_charge_count;
	/// <summary>
	/// AI id given at construction; phase changes set m_ai to this plus 1, 2 or 3.
	/// </summary>
	public int m_start_ai;
	/// <summary>
	/// While this stays NONE, ExecAi sends a new side event every frame.
	/// </summary>
	public TITAN_LR_SIDE m_lr;
	public CActEnemyBossTitan(ACT_ENB_AI _ai, int idx)
		: base(_ai, idx)
	{
		this.m_hp_state = ACT_AI_HP.OK;
		this.m_shoukan_timer = 0;
		this.m_phase = ACT_TITAN_PHASE.PHASE_1;
		this.m_index = idx;
		this.m_start_ai = (int)_ai;
		this.m_lr = TITAN_LR_SIDE.NONE;
	}
	public override void Init(int id, float _x, float _y, float _z, float _rot_y)
	{
		base.Init(id, _x, _y, _z, _rot_y);
		this.m_hp_state = ACT_AI_HP.OK;
		this.m_shoukan_timer = 0;
		this.m_phase = ACT_TITAN_PHASE.PHASE_1;
		this.m_shoukan_idx = -1;
		this.m_no_gravity = true;
		this.m_charge_count = 0;
		this.m_shadow_off = true;
		this.m_lr = TITAN_LR_SIDE.NONE;
	}
	public override void ExecAi()
	{
		if(this.m_lr == TITAN_LR_SIDE.NONE){
			ActEventBase ebase;
			ebase = new ActEventBase();
			ebase.id = ACT_EVENT.HANYOU;
			ebase.flag = ACT_EVENT_FLAG.SEND;
			ebase.send_player_id = ActDef.m_self_id;
			ebase.unique_id = 12;
			int size = CActEventMgr.s_act_event_size_tbl[(byte)ebase.id];
			System.IntPtr dtmp = System.Runtime.InteropServices.Marshal.AllocHGlobal(size);
			ActEvent_HANYOU data;
			data = new ActEvent_HANYOU();
			data.type = ACT_EVENT_HANYOU_TYPE.BOSS_TITAN_LR;
			int hanyou = ActDef.ACT_RAND_I() % 2;
			data.hanyou = hanyou;
			System.Runtime.InteropServices.Marshal.StructureToPtr(data, dtmp, false);
			CActEventMgr.PushEvent(ebase, dtmp);
			if(System.IntPtr.Zero != dtmp){
				System.Runtime.InteropServices.Marshal.FreeHGlobal(dtmp);
			}
			// The event is pushed to the event manager and also applied locally right away.
			ActMain.Event_HANYOU(ebase, data);
		}
		this.ExecAiMove(ref this.m_mani_move);
		// Attacks are planned only while the extra-play state is PLAY. The lock step runs first,
		// so a charge cancel chosen by ExecAiAttack overwrites its type.
		if(this.m_sync_attack_state == ACT_SYNC_ATTACK_STATE.NONE && this.m_ai_ex_play == ACT_EX_PLAY_STATE.PLAY){
			this.ExecComAiAttackLock(ref this.m_mani_attack_req);
			this.ExecAiAttack(ref this.m_mani_attack_req);
		}
		this.ExecEventMove(this.m_mani_move);
		if(this.m_sync_attack_state == ACT_SYNC_ATTACK_STATE.EXEC){
			this.ExecEventAttack(this.m_mani_attack_req);
		}
	}
	/// <summary>
	/// Picks the idle move type by phase and feeds back the model's own rotation and position, so
	/// the boss stays in place. The charge phases match no case, so the type stays as Init left it.
	/// </summary>
	public void ExecAiMove(ref ActManipulateMove p_mani_move)
	{
		p_mani_move.Init();
		switch(this.m_phase){
			case ACT_TITAN_PHASE.PHASE_1:
				this.m_mani_move.type = MANI_MOVE_TYPE.IDLE;
				break;
			case ACT_TITAN_PHASE.PHASE_2_L:
				this.m_mani_move.type = MANI_MOVE_TYPE.IDLE2;
				break;
			case ACT_TITAN_PHASE.PHASE_2_R:
				this.m_mani_move.type = MANI_MOVE_TYPE.IDLE3;
				break;
			case ACT_TITAN_PHASE.PHASE_3:
				this.m_mani_move.type = MANI_MOVE_TYPE.IDLE;
				break;
		}
		this.m_mani_move.rot_y = this.m_model.m_rot_y;
		this.m_mani_move.hosei_pos = this.m_model.m_pos;
	}
	public void ExecAiAttack(ref ActManipulateAttack p_mani_attack)
	{
		// A charge is cancelled when the count reaches TITAN_CHARGE_COUNT_MAX, the stage has no
		// enemies left, or CheckHp reports anything but OK.
		if(this.m_phase == ACT_TITAN_PHASE.PHASE_CHARGE_L ||
			 this.m_phase == ACT_TITAN_PHASE.PHASE_CHARGE_R){
			bool isCancel = false;
			if(this.m_charge_count >= CActEnemyBossTitan.TITAN_CHARGE_COUNT_MAX){
				isCancel = true;
			}
			int ecount = ActMain.m_stage.GetStageEnemyCount();
			if(ecount <= 0){
				isCancel = true;
			}
			ACT_AI_HP hp_check = this.CheckHp();
			if(hp_check != ACT_AI_HP.OK){
				isCancel = true;
			}
			if(isCancel){
				if(this.m_phase == ACT_TITAN_PHASE.PHASE_CHARGE_L){
					// The cancel attack id is a base per side plus the charge count; left with 2
					// charges gives 55 + 2 = 57. hanyou[3] = 2 makes ExecManiAttack return the
					// phase to PHASE_2.
					p_mani_attack.type = 55 + this.m_charge_count;
				}
				else{
					p_mani_attack.type = 61 + this.m_charge_count;
				}
				p_mani_attack.hanyou[3] = 2;
				p_mani_attack.hanyou[2] = this.m_tgt_player_id;
				// Marks the attack READY under a fresh unique id and records this player's own
				// entry for it in m_sync_attack_ok.
				this.m_sync_attack_state = ACT_SYNC_ATTACK_STATE.READY;
				this.m_attack_uniq++;
				p_mani_attack.attack_uniq = this.m_attack_uniq;
				this.m_sync_attack_ok[ActDef.m_self_id] = this.m_attack_uniq;
			}
		}
	}
	public override void ExecComAiAttackLock_HpAttack(ref ActManipulateAttack p_mani_attack, ACT_AI_HP check_hp)
	{
		ActAiEnbData aied = ActLoadData.GetActEnemyBossAiData((ACT_ENB_AI)this.m_ai);
		// Only the HP action entry -982 is handled. With enemies still on the stage, attack 89 is
		// chosen for the left side and 91 otherwise. With none left, PHASE_2_L and PHASE_2_R
		// request 15 or 25 with hanyou[3] = 1, which starts a charge. Any other phase takes a
		// thinking pick.
		if(aied.hp_act[(int)check_hp] == -982){
			int ecount = ActMain.m_stage.GetStageEnemyCount();
			if(ecount != 0){
				if(this.m_phase == ACT_TITAN_PHASE.PHASE_2_L){
					p_mani_attack.type = 89;
				}
				else{
					p_mani_attack.type = 91;
				}
				p_mani_attack.hanyou[0] = 0;
			}
			else if(this.m_phase == ACT_TITAN_PHASE.PHASE_2_L){
				p_mani_attack.type = 15;
				p_mani_attack.hanyou[3] = 1;
			}
			else if(this.m_phase == ACT_TITAN_PHASE.PHASE_2_R){
				p_mani_attack.type = 25;
				p_mani_attack.hanyou[3] = 1;
			}
			else{
				p_mani_attack.type = this.CalcThinkAttackId((ACT_ENB_AI)this.m_ai, 4);
				p_mani_attack.hanyou[0] = 0;
			}
		}
	}
	public override void Exec(int calc_pl_idx)
	{
		// Before the base update, facing is reset every frame to the first boss entry of the
		// placement for the current tower, with the stage chosen by m_kaisou.
		ActTowerData td = ActLoadData.GetActTowerData(ActMain.m_stage_set.GetTowerID());
		ActStageData sd = ActLoadData.GetActStageData(td.stage_id[ActMain.m_stage_set.m_kaisou]);
		ActPlacementData pd = ActLoadData.GetActPlacementData(sd.placement_id);
		this.m_rot_y = pd.boss[0].ang;
		this.m_tgt_rot_y = pd.boss[0].ang;
		this.m_model.m_rot_y = pd.boss[0].ang;
		base.Exec(calc_pl_idx);
	}
	public override void LateExec()
	{
		// Only the four listed attack motions get the base late update; in every other motion,
		// motion-driven speed is zeroed and only effects are played.
		if(this.m_motion_state == (int)ACT_MOTION_ENB_STATE.ATTACK_0301 ||
			 this.m_motion_state == (int)ACT_MOTION_ENB_STATE.ATTACK_0302 ||
			 this.m_motion_state == (int)ACT_MOTION_ENB_STATE.ATTACK_0401 ||
			 this.m_motion_state == (int)ACT_MOTION_ENB_STATE.ATTACK_0402){
			base.LateExec();
		}
		else{
			this.m_mot_speed = Vector3.zero;
			this.ExeEffectPlay();
		}
	}
	public override ACT_MOTION_ENB_STATE CalcActMotionChangeBefore(ACT_MOTION_ENB_STATE mot_state)
	{
		this.CalcSyncEnd();
		// State 0 becomes the side's own idle motion in PHASE_2, so the default idle matches the
		// side.
		if((int)mot_state == 0){
			if(this.m_phase == ACT_TITAN_PHASE.PHASE_2_L){
				mot_state = ACT_MOTION_ENB_STATE.IDLE02;
			}
			else if(this.m_phase == ACT_TITAN_PHASE.PHASE_2_R){
				mot_state = ACT_MOTION_ENB_STATE.IDLE03;
			}
		}
		// Any of the three start states is remapped by phase: STUN_ST in PHASE_2_L, NUMB_ST in
		// PHASE_2_R, and CHANCE_ST otherwise.
		if(mot_state == ACT_MOTION_ENB_STATE.CHANCE_ST ||
			 mot_state == ACT_MOTION_ENB_STATE.STUN_ST ||
			 mot_state == ACT_MOTION_ENB_STATE.NUMB_ST){
			if(this.m_phase == ACT_TITAN_PHASE.PHASE_2_L){
				mot_state = ACT_MOTION_ENB_STATE.STUN_ST;
			}
			else if(this.m_phase == ACT_TITAN_PHASE.PHASE_2_R){
				mot_state = ACT_MOTION_ENB_STATE.NUMB_ST;
			}
			else{
				mot_state = ACT_MOTION_ENB_STATE.CHANCE_ST;
			}
		}
		mot_state = base.CalcActMotionChangeBefore(mot_state);
		// Counted after the base call on the current motion; each change made while in a charge
		// move adds one, and ExecAiAttack compares the total with the maximum.
		if(this.m_motion_state == (int)ACT_MOTION_ENB_STATE.CHARGE_MOVE  ||
			 this.m_motion_state == (int)ACT_MOTION_ENB_STATE.CHARGE_MOVE2){
			this.m_charge_count++;
		}
		return mot_state;
	}
	public override void CalcActMotionChangeAfter()
	{
		base.CalcActMotionChangeAfter();
		// Outside the four attack motions the model is snapped on every change: to (11, y, -11) on
		// the left side, to (-11, y, -11) on the right, or to the placement point otherwise. y
		// always comes from the placement.
		if(this.m_motion_state != (int)ACT_MOTION_ENB_STATE.ATTACK_0301 &&
			 this.m_motion_state != (int)ACT_MOTION_ENB_STATE.ATTACK_0302 &&
			 this.m_motion_state != (int)ACT_MOTION_ENB_STATE.ATTACK_0401 &&
			 this.m_motion_state != (int)ACT_MOTION_ENB_STATE.ATTACK_0402){
			ActTowerData td = ActLoadData.GetActTowerData(ActMain.m_stage_set.GetTowerID());
			ActStageData sd = ActLoadData.GetActStageData(td.stage_id[ActMain.m_stage_set.m_kaisou]);
			ActPlacementData pd = ActLoadData.GetActPlacementData(sd.placement_id);
			Vector3 pos = Vector3.zero;
			if(this.m_phase == ACT_TITAN_PHASE.PHASE_2_L ||
				 this.m_phase == ACT_TITAN_PHASE.PHASE_CHARGE_L){
				pos = new Vector3(11f, pd.boss[0].y, (-11f));
			}
			else if(this.m_phase == ACT_TITAN_PHASE.PHASE_2_R ||
				 this.m_phase == ACT_TITAN_PHASE.PHASE_CHARGE_R){
				pos = new Vector3((-11f), pd.boss[0].y, (-11f));
			}
			else{
				pos = new Vector3(pd.boss[0].x, pd.boss[0].y, pd.boss[0].z);
			}
			this.m_model.m_pos = pos;
			this.m_model.m_vec_pos = pos;
			this.m_model.m_mdl.transform.position = pos;
		}
	}
	public override ACT_MOVE ExecManiMove(ActManipulateMove mani_move, FORCE_LOCK force_lock)
	{
		return base.ExecManiMove(mani_move, force_lock);
	}
	public override void ExecManiAttack(ActManipulateAttack mani_attack)
	{
		ActAiEnbData aied = ActLoadData.GetActEnemyBossAiData((ACT_ENB_AI)this.m_ai);
		if(mani_attack.type != -1){
			this.m_think_player_id = mani_attack.hanyou[2];
			// hanyou[3] = 1 starts a charge. The PHASE_2 side switches to its charge phase, the
			// count resets to 0, the timer is set to 2, and the summon index is read from
			// hp_shoukan_idx at position hanyou[0].
			if(mani_attack.hanyou[3] == 1){
				if(this.m_phase == ACT_TITAN_PHASE.PHASE_2_L){
					this.m_phase = ACT_TITAN_PHASE.PHASE_CHARGE_L;
				}
				else if(this.m_phase == ACT_TITAN_PHASE.PHASE_2_R){
					this.m_phase = ACT_TITAN_PHASE.PHASE_CHARGE_R;
				}
				this.m_shoukan_timer = 2f;
				this.m_charge_count = 0;
				int attack_index = mani_attack.hanyou[0];
				this.m_shoukan_idx = aied.hp_shoukan_idx[attack_index];
			}
			else if(mani_attack.hanyou[3] == 2){
				// hanyou[3] = 2 ends a charge. The phase returns to PHASE_2, the request type is
				// played as an interrupt motion, and the stored request is cleared.
				if(this.m_phase == ACT_TITAN_PHASE.PHASE_CHARGE_L){
					this.m_phase = ACT_TITAN_PHASE.PHASE_2_L;
				}
				else if(this.m_phase == ACT_TITAN_PHASE.PHASE_CHARGE_R){
					this.m_phase = ACT_TITAN_PHASE.PHASE_2_R;
				}
				this.SetWarikomiMotionState((ACT_MOTION_ENB_STATE)mani_attack.type);
				this.m_mani_attack_req.Init();
			}
		}
		base.ExecManiAttack(mani_attack);
	}
	public override System.Int32 SetDamageYarareBossMotion(ActEventBase ev_base, ActEvent_DAMAGE_BOSS data)
	{
		// Phase changes happen only when HP has crossed a threshold and the boss is in none of the
		// motions listed by IsYarareMotion.
		ACT_AI_HP hp_check = this.CheckHp();
		if(hp_check != ACT_AI_HP.OK){
			if(!this.IsYarareMotion()){
				ActAiEnbData aied = ActLoadData.GetActEnemyBossAiData((ACT_ENB_AI)this.m_ai);
				// Entry -984 acts only from PHASE_1. A LEFT side goes to PHASE_2_L with AI start +
				// 1 and MOVE01; any other side goes to PHASE_2_R with start + 2 and MOVE02.
				if(aied.hp_act[(int)hp_check] == -984){
					if(this.m_phase == ACT_TITAN_PHASE.PHASE_1){
						if(this.m_lr == TITAN_LR_SIDE.LEFT){
							this.m_phase = ACT_TITAN_PHASE.PHASE_2_L;
							this.m_ai = this.m_start_ai + 1;
							this.m_hp_state = hp_check;
							this.SetForceActMotionState((ACT_MOTION_ENB_STATE)ACT_MOTION_ENB_STATE.MOVE01);
						}
						else{
							this.m_phase = ACT_TITAN_PHASE.PHASE_2_R;
							this.m_hp_state = hp_check;
							this.m_ai = this.m_start_ai + 2;
							this.SetForceActMotionState((ACT_MOTION_ENB_STATE)ACT_MOTION_ENB_STATE.MOVE02);
						}
						return 1;
					}
				}
				else if(aied.hp_act[(int)hp_check] == -983){
					// Entry -983 moves any non-charge phase to PHASE_3 with AI start + 3. It plays
					// MOVE03 when coming from PHASE_2_L and MOVE04 otherwise.
					if(this.m_phase != ACT_TITAN_PHASE.PHASE_CHARGE_L &&
						 this.m_phase != ACT_TITAN_PHASE.PHASE_CHARGE_R){
						if(this.m_phase == ACT_TITAN_PHASE.PHASE_2_L){
							this.m_hp_state = hp_check;
							this.m_phase = ACT_TITAN_PHASE.PHASE_3;
							this.m_ai = this.m_start_ai + 3;
							this.SetForceActMotionState((ACT_MOTION_ENB_STATE)ACT_MOTION_ENB_STATE.MOVE03);
						}
						else{
							this.m_hp_state = hp_check;
							this.m_phase = ACT_TITAN_PHASE.PHASE_3;
							this.m_ai = this.m_start_ai + 3;
							this.SetForceActMotionState((ACT_MOTION_ENB_STATE)ACT_MOTION_ENB_STATE.MOVE04);
						}
						return 1;
					}
				}
			}
		}
		return 0;
	}
	/// <summary>
	/// Lists the attack, charge and charge-attack motions during which SetDamageYarareBossMotion
	/// makes no phase change.
	/// </summary>
	public override System.Boolean IsYarareMotion()
	{
		if(this.m_motion_state == (int)ACT_MOTION_ENB_STATE.ATTACK_1501 ||
			 this.m_motion_state == (int)ACT_MOTION_ENB_STATE.ATTACK_1502 ||
			 this.m_motion_state == (int)ACT_MOTION_ENB_STATE.ATTACK_1601 ||
			 this.m_motion_state == (int)ACT_MOTION_ENB_STATE.ATTACK_1602 ||
			 this.m_motion_state == (int)ACT_MOTION_ENB_STATE.ATTACK_1201 ||
			 this.m_motion_state == (int)ACT_MOTION_ENB_STATE.ATTACK_1202 ||
			 this.m_motion_state == (int)ACT_MOTION_ENB_STATE.ATTACK_0301 ||
			 this.m_motion_state == (int)ACT_MOTION_ENB_STATE.ATTACK_0302 ||
			 this.m_motion_state == (int)ACT_MOTION_ENB_STATE.ATTACK_0401 ||
			 this.m_motion_state == (int)ACT_MOTION_ENB_STATE.ATTACK_0402 ||
			 this.m_motion_state == (int)ACT_MOTION_ENB_STATE.CHARGE_MOVE ||
			 this.m_motion_state == (int)ACT_MOTION_ENB_STATE.CHARGE_ATTACK ||
			 this.m_motion_state == (int)ACT_MOTION_ENB_STATE.CHARGE_MOVE2 ||
			 this.m_motion_state == (int)ACT_MOTION_ENB_STATE.CHARGE_ATTACK2 ||
			 this.m_motion_state == (int)ACT_MOTION_ENB_STATE.CHARGE_ATTACK_SINGLE ||
			 this.m_motion_state == (int)ACT_MOTION_ENB_STATE.CHARGE_ATTACK_WALL ||
			 this.m_motion_state == (int)ACT_MOTION_ENB_STATE.CHARGE_ATTACK_PARTY ||
			 this.m_motion_state == (int)ACT_MOTION_ENB_STATE.CHARGE_ATTACK_ALL ||
			 this.m_motion_state == (int)ACT_MOTION_ENB_STATE.ATTACK_3301 ||
			 this.m_motion_state == (int)ACT_MOTION_ENB_STATE.ATTACK_3302 ||
			 this.m_motion_state == (int)ACT_MOTION_ENB_STATE.ATTACK_3401 ||
			 this.m_motion_state == (int)ACT_MOTION_ENB_STATE.ATTACK_3402){
			return true;
		}
		return false;
	}
	public override void Event_HANYOU(ActEventBase ev_base, ActEvent_HANYOU data)
	{
		if(data.type == ACT_EVENT_HANYOU_TYPE.BOSS_TITAN_LR){
			// The side is taken only from the first event. A second one, or any other HANYOU type,
			// triggers DEBUG_BREAK.
			if(this.m_lr == TITAN_LR_SIDE.NONE){
				this.m_lr = (TITAN_LR_SIDE)data.hanyou;
			}
			else{
				ActDef.DEBUG_BREAK();
			}
		}
		else{
			ActDef.DEBUG_BREAK();
		}
	}
}
