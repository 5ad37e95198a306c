/*
 * Holds the state and shared per-frame logic of a fighting character (player, enemy, boss or stage
 * object): its motion model and shadow, movement with gravity and turning, a fixed pool of effect
 * slots, timed status changes, ailment buildup and damage calculation. A subclass supplies node
 * positions and rotations and the two IsCalc checks; InitBase and LoadBase prepare a character,
 * and IsLoadFinish reports when both models have loaded. Each frame, ExecBaseBefore copies the
 * model's facing into m_rot_y for Move to turn from, and ExecBaseAfter rebuilds the 29 rate slots
 * from the active entries in m_status_change, copies them into m_buff and decays ailment buildup.
 * LateExec then turns root-node motion into m_mot_speed and runs ExeEffectPlay, which starts,
 * moves and ends the effects queued in m_eff_stock by SetEffectPlay. CalcDamagePoint, CalcStParam
 * and SetStParam read m_buff and m_slot_data, so their results depend on ExecBaseAfter having run.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// A subclass must supply node position and rotation lookups, which ExeEffectPlay uses to attach
/// effects, plus the two IsCalc checks.
/// </summary>
public abstract class CActCharaBase
{
	/// <summary>
	/// Allocates every pooled array and record once; the methods in this class only reuse them.
	/// Sizes come from the static limits below and from fixed counts: 29 status rate slots, 10
	/// ailment buildups, and 4, 30, 5 and 2 damage records for players, enemies, bosses and stage.
	/// Scalars get neutral defaults here, but InitBase must still run before use, because it sets
	/// m_exist to ON and the hit radius to 1, and it marks every effect slot free.
	/// </summary>
	public CActCharaBase()
	{
		this.m_model = new CModelMotion();
		this.m_model_shadow = new CModel();
		if (ActMain.DBGPRM.DEBUG_SPHERE)
		{
			// Allocated only under the debug sphere flag; LoadBase and ReleaseBase check the same
			// flag before they touch this array.
			this.m_debug_sphere = new GameObject[CActCharaBase.DEBUG_SPHERE_MAX];
		}
		this.m_eff_stock = new ActEffPlayStock[CActCharaBase.ACT_EFF_PLAY_CHARA_MAX];
		for (int i = 0; i < CActCharaBase.ACT_EFF_PLAY_CHARA_MAX; i++)
		{
			this.m_eff_stock[i] = new ActEffPlayStock();
		}
		this.m_fly_idx = new int[CActCharaBase.ACT_CHARA_FLY_COUNT_MAX];
		this.m_status_change = new ActStatusPlayData[CActCharaBase.ACT_STATUS_COUNT_MAX];
		for (int i = 0; i < CActCharaBase.ACT_STATUS_COUNT_MAX; i++)
		{
			this.m_status_change[i] = new ActStatusPlayData();
			// NONE marks a free status slot; SetStatusChange looks for it, and ExecStatus and the
			// clear methods skip it.
			this.m_status_change[i].id = ACT_STATUS_CHANGE.NONE;
		}
		this.m_param = new ActParamData();
		this.m_st_change_time = new int[29];
		this.m_st_change_rate = new float[29];
		this.m_slot_data = new ActParamSlotData();
		this.m_buff = new ActParamBuffData();
		// One hit-tracking record for each possible attacker. SetDamageUniq indexes the player,
		// enemy and boss arrays by the attacker's index, uses only entry 0 of the stage array, and
		// gives all self-hits the single m_damage_my record.
		this.m_damage_pl = new ActDamageData[4];
		for (int i = 0; i < 4; i++)
		{
			this.m_damage_pl[i] = new ActDamageData();
		}
		this.m_damage_en = new ActDamageData[30];
		for (int i = 0; i < 30; i++)
		{
			this.m_damage_en[i] = new ActDamageData();
		}
		this.m_damage_enb = new ActDamageData[5];
		for (int i = 0; i < 5; i++)
		{
			this.m_damage_enb[i] = new ActDamageData();
		}
		this.m_damage_stg = new ActDamageData[2];
		for (int i = 0; i < 2; i++)
		{
			this.m_damage_stg[i] = new ActDamageData();
		}
		this.m_damage_my = new ActDamageData();
		this.m_mani_attack = new ActManipulateAttack();
		this.m_mani_move = new ActManipulateMove();
		this.m_attack_uniq_set = new int[CActCharaBase.ACT_ATTACK_JOB_SET_COUNT_MAX];
		this.m_st_change_rate = new float[29];
		// killer_hosei is indexed by enemy family in CalcDamagePoint, and ability is read slot by
		// slot by AddSelfCureProb and the methods that follow it; InitBase zeroes all three
		// arrays.
		this.m_slot_data.killer_hosei = new int[9];
		this.m_slot_data.enc_prob = new int[4];
		this.m_slot_data.ability = new int[7];
		this.m_damage_yuka_time = new float[2];
		// One accumulated buildup value per ACT_ST_PARAM, indexed by its int value; SetStParam
		// raises it, and ExecStParam decays it toward 0.
		this.m_st_param_damage = new float[10];
		this.m_exist = ACT_EXIST.NONE;
		this.m_chara_type = ACT_CHARA_TYPE.PLAYER;
		this.m_ai = 0;
		this.m_job = 0;
		this.m_index = 0;
		this.m_speed = 0f;
		this.m_speedv = Vector3.zero;
		this.m_air = 0;
		this.m_rot_y = 0f;
		this.m_mot_id = 0;
		this.m_tgt_pos = Vector3.zero;
		this.m_tgt_rot_y = 0f;
		this.m_motion_state = 0;
		this.m_next_motion_state = 0;
		this.m_attack_motion_state = 0;
		this.m_warikomi_motion_state = 0;
		this.m_hit_radius = 0f;
		this.m_hit_coli_pos = Vector3.zero;
		this.m_attack_uniq = 0;
		// -1 means no end frame is set.
		this.m_se_end_frame = -1;
		this.m_charge_pow = 0f;
		this.m_charge_state = ACT_CHARGE_STATE.NONE;
		this.m_draw_wait = 0;
		this.m_hp = 0;
		this.m_no_event_timer = 0;
		this.m_move_speed = Vector3.zero;
		this.m_mot_speed = Vector3.zero;
		this.m_mot_stop_time = 0f;
		this.m_no_gravity = false;
		this.m_chara_scale = 1f;
		this.m_no_chara_scale_trans = false;
		this.m_shadow_off = false;
		this.m_no_target_flag = false;
		// Move closes 60% of the remaining gap to m_tgt_rot_y on each call.
		this.m_angle_hosei_rate = 0.6f;
		this.m_no_coli = 0;
		this.m_muteki_flag = false;
		this.m_jimen_y = 0f;
	}

	/// <summary>
	/// Returns a node's world position, which ExeEffectPlay uses as the anchor for node-attached
	/// effects.
	/// </summary>
	public abstract Vector3 GetNodePos(ACT_NODE node);

	/// <summary>
	/// Returns a node's world rotation, which MATRIX and MATRIX_SET effects take as their base
	/// rotation.
	/// </summary>
	public abstract Quaternion GetNodeRotation(ACT_NODE node);

	public abstract bool IsCalc();

	public abstract bool IsCalc_live();

	/// <summary>
	/// Returns the localized enemy name for valid ids 0 to 33; other ids hit the break hook and
	/// return an empty string. string.Format with no arguments only turns doubled braces into
	/// single ones, and it throws a FormatException if the text holds a placeholder.
	/// </summary>
	public static string GetActEnemyDataName(ACT_EN_JOB act_en)
	{
		string result = string.Empty;
		if ((int)act_en < 0 || (int)act_en >= 34)
		{
			ActDef.DEBUG_BREAK();
			return result;
		}
		result = string.Format(MLTable.GetString(CActEnemyDataName.s_act_enemy_data_name_tbl[(int)act_en]), new object[0]);
		return result;
	}

	/// <summary>
	/// Does the same as GetActEnemyDataName for boss ids, with the valid range 0 to 11.
	/// </summary>
	public static string GetActEnemyBossDataName(ACT_ENB_JOB act_enb)
	{
		string result = string.Empty;
		if ((int)act_enb < 0 || (int)act_enb >= 12)
		{
			ActDef.DEBUG_BREAK();
			return result;
		}
		result = string.Format(MLTable.GetString(CActEnemyBossDataName.s_act_enemy_boss_data_name_tbl[(int)act_enb]), new object[0]);
		return result;
	}

	/// <summary>
	/// Returns fixed text and not a table lookup: "over" for ids outside 0 to 33 and "enemy_name"
	/// for all others.
	/// </summary>
	public string GetEnemyName(ACT_EN_JOB act_en)
	{
		if ((int)act_en < 0 || (int)act_en >= 34)
		{
			ActDef.DEBUG_BREAK();
			return "over";
		}
		return "enemy_name";
	}

	/// <summary>
	/// Returns "over" for boss ids outside 0 to 11 and "boss_name" for all others.
	/// </summary>
	public string GetEnemyBossName(ACT_ENB_JOB act_enb)
	{
		if ((int)act_enb < 0 || (int)act_enb >= 12)
		{
			ActDef.DEBUG_BREAK();
			return "over";
		}
		return "boss_name";
	}

	public static ActPlayerSkillIconData GetActPlayerSkillIconData(ACT_PL_SKILL skill_id)
	{
		// NONE is mapped to the first warrior skill's icon data, so NONE is never used as an index
		// into the table.
		if (skill_id == ACT_PL_SKILL.NONE)
		{
			skill_id = ACT_PL_SKILL.WARRI_01_ATTACK01;
		}
		return CActPlayerSkillIconData.s_ActPlayerSkillIconData[(int)skill_id];
	}

	/// <summary>
	/// Chooses the effect-play table by character type, and STAGE shares the enemy table.
	/// MY_PLAYER, MY_ENEMY, MY_ENEMY_BOSS and any other type return null, so the first
	/// SetEffectPlay overload maps the MY types to the owner's own type before it calls this
	/// method.
	/// </summary>
	public static ActEffectPlayData GetActEffectPlayData(ACT_CHARA_TYPE chara_type, int eff_play_id)
	{
		if (chara_type == ACT_CHARA_TYPE.PLAYER)
		{
			return ActLoadData.GetActEffectPlayPlayerData((ACT_EFFECT_PLAY_PL)eff_play_id);
		}
		if (chara_type == ACT_CHARA_TYPE.ENEMY || chara_type == ACT_CHARA_TYPE.STAGE)
		{
			return ActLoadData.GetActEffectPlayEnemyData((ACT_EFFECT_PLAY_EN)eff_play_id);
		}
		if (chara_type == ACT_CHARA_TYPE.ENEMY_BOSS)
		{
			return ActLoadData.GetActEffectPlayEnemyBossData((ACT_EFFECT_PLAY_ENB)eff_play_id);
		}
		return null;
	}

	/// <summary>
	/// Returns rot_y1 - rot_y2 in degrees, folded once into the range -180 to 180. Example: 170 and
	/// -170 give 340, which is folded to -20. Because only one 360 is applied, inputs more than 540
	/// degrees apart stay outside that range.
	/// </summary>
	public static float CalcKakudoGap(float rot_y1, float rot_y2)
	{
		float num = rot_y1 - rot_y2;
		if (num > 180f || num < -180f)
		{
			if (num >= 0f)
			{
				num -= 360f;
			}
			else
			{
				num += 360f;
			}
		}
		return num;
	}

	/// <summary>
	/// Returns the upward start speed that lands on tgt_pos while moving horizontally at speed
	/// under gravity grav: time = horizontal distance / speed, and vy = dy / time + grav * time /
	/// 2. Example: a distance of 10, speed 2, equal heights and grav 0.5 give time 5 and a result
	/// of 1.25. A speed of 0 returns 0 before any division.
	/// </summary>
	public static float CalcHoubutu(float speed, float grav, Vector3 my_pos, Vector3 tgt_pos)
	{
		if (speed == 0f)
		{
			ActDef.DEBUG_BREAK();
			return 0f;
		}
		Vector3 a = tgt_pos;
		Vector3 b = my_pos;
		a.y = 0f;
		b.y = 0f;
		float dist_xz = Vector3.Distance(a, b);
		float time = dist_xz / speed;
		return (tgt_pos.y - my_pos.y) / time + 0.5f * grav * time;
	}

	/// <summary>
	/// Tests a circle against an axis-aligned box in a 2D plane. The corners must come in the order
	/// CalcAttackColi builds: 1 top-left, 2 bottom-left, 3 bottom-right, 4 top-right, so x1 = x2,
	/// x3 = x4, y1 = y4, y2 = y3, and y1 &gt; y2. Example: a box from 0 to 2 on both axes and the
	/// centre (2.5, 1) with radius 1 has no corner inside the circle (the nearest is 1.118 away),
	/// but the right-edge test succeeds because |2 - 2.5| &lt; 1.
	/// </summary>
	public static bool CalcColiCircleBoxXY(float cx, float cy, float cr, float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4)
	{
		float dx = 0f;
		float dy = 0f;
		float dist_sq = 0f;
		float r_sq = 0f;
		float[] corner_x = new float[]
		{
			x1,
			x2,
			x3,
			x4
		};
		float[] corner_y = new float[]
		{
			y1,
			y2,
			y3,
			y4
		};
		// A corner strictly inside the circle is a hit; this catches circles that overlap only a
		// corner, which the edge tests below miss.
		for (int i = 0; i < 4; i++)
		{
			dx = cx - corner_x[i];
			dy = cy - corner_y[i];
			dist_sq = dx * dx + dy * dy;
			r_sq = cr * cr;
			if (dist_sq < r_sq)
			{
				return true;
			}
		}
		// The centre lies inside the box, with the edges inclusive.
		if (cx >= x1 && cx <= x3 && cy <= y1 && cy >= y2)
		{
			return true;
		}
		// The centre is beside the left edge (x1), strictly between its ends, and closer than the
		// radius.
		if (y1 > cy && y2 < cy && ActDef.ActAbsF(x1 - cx) < cr)
		{
			return true;
		}
		// The centre is beside the bottom edge (y2), strictly between x2 and x3.
		if (x2 < cx && x3 > cx && ActDef.ActAbsF(y2 - cy) < cr)
		{
			return true;
		}
		// The centre is beside the right edge (x3), strictly between y3 and y4.
		if (y4 > cy && y3 < cy && ActDef.ActAbsF(x3 - cx) < cr)
		{
			return true;
		}
		// The centre is beside the top edge (y1), strictly between x1 and x4.
		if (x1 < cx && x4 > cx && ActDef.ActAbsF(y1 - cy) < cr)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Tests whether a character at my_pos with radius my_radius is hit by one attack hit shape,
	/// and only within the frame window widened by the tuning offsets. A sphere (ENSYU) is a 3D
	/// distance test. Any other shape is a box that is not rotated, with width along world x and
	/// height along world z around pos_attack_coli, and it counts only while my_pos.y lies within
	/// y_min to y_max. out_huki_rot_y is written only when a sphere hits; a box hit leaves it
	/// unchanged.
	/// </summary>
	public static bool CalcAttackColi(ref float out_huki_rot_y, ActAttackHitData hit_data, float teki_frame, Vector3 pos_attack_coli, Vector3 my_pos, float my_radius, float at_radius_rate)
	{
		bool flag = false;
		if (teki_frame >= hit_data.start_f + ActMain.DBGPRM.HIT_ADD_START_FRAME && teki_frame <= hit_data.end_f + ActMain.DBGPRM.HIT_ADD_END_FRAME)
		{
			if ((sbyte)hit_data.katati == (sbyte)ACT_ATTACK_KATATI.ENSYU)
			{
				// The table radius is scaled by at_radius_rate, and then the tuning offset is
				// added.
				float radius = hit_data.radius * at_radius_rate + ActMain.DBGPRM.HIT_ADD_RADIUS;
				float dx = my_pos.x - pos_attack_coli.x;
				float dy = my_pos.y - pos_attack_coli.y;
				float dz = my_pos.z - pos_attack_coli.z;
				float dist_sq = dx * dx + dy * dy + dz * dz;
				float hit_dist_sq = (my_radius + radius) * (my_radius + radius);
				// Compares squared distances, which avoids a square root. A hit needs the centres
				// within the sum of both radii, and touching counts.
				if (dist_sq <= hit_dist_sq)
				{
					// Stores the direction from the attack centre to the target, from atan2 of the
					// x and z offsets and converted to degrees.
					out_huki_rot_y = ActDef.RADtoDEG(ActDef.ActATan2(dx, dz));
					flag = true;
				}
			}
			else
			{
				float width = hit_data.width;
				float height = hit_data.height;
				// The four corners are built in the order CalcColiCircleBoxXY expects, using the z
				// axis as its second axis.
				float x = pos_attack_coli.x - width * 0.5f;
				float y = pos_attack_coli.z + height * 0.5f;
				float x2 = pos_attack_coli.x - width * 0.5f;
				float y2 = pos_attack_coli.z - height * 0.5f;
				float x3 = pos_attack_coli.x + width * 0.5f;
				float y3 = pos_attack_coli.z - height * 0.5f;
				float x4 = pos_attack_coli.x + width * 0.5f;
				float y4 = pos_attack_coli.z + height * 0.5f;
				if (my_pos.y >= hit_data.y_min && my_pos.y <= hit_data.y_max)
				{
					flag = CActCharaBase.CalcColiCircleBoxXY(my_pos.x, my_pos.z, my_radius, x, y, x2, y2, x3, y3, x4, y4);
				}
			}
			if (flag)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Performs the same widened frame-window check as CalcAttackColi, without the shape test.
	/// </summary>
	public static bool CalcAttackFrame(ActAttackHitData hit_data, float teki_frame)
	{
		return teki_frame >= (float)(hit_data.start_f + ActMain.DBGPRM.HIT_ADD_START_FRAME) && teki_frame <= (float)(hit_data.end_f + ActMain.DBGPRM.HIT_ADD_END_FRAME);
	}

	/// <summary>
	/// Returns true for any count of 0 or more; id is not read.
	/// </summary>
	public static bool IsSkillItemType(ACT_MDL_ID id, int count)
	{
		return count >= 0;
	}

	/// <summary>
	/// Resets per-life state before a character is used. Rates go to the neutral value 1, buildups
	/// and slot bonuses go to 0, and every effect slot is marked free with -1. Status entries and
	/// damage records are not reset here.
	/// </summary>
	public void InitBase()
	{
		this.m_exist = ACT_EXIST.ON;
		this.m_hit_radius = 1f;
		this.m_no_event_timer = 0;
		this.m_mot_stop_time = 0f;
		this.m_no_coli = 0;
		this.m_no_gravity = false;
		this.m_muteki_flag = false;
		// ExecBaseAfter rebuilds these from the status entries on every frame; this only gives
		// neutral values until it runs.
		for (int i = 0; i < 29; i++)
		{
			this.m_st_change_rate[i] = 1f;
		}
		for (int i = 0; i < 9; i++)
		{
			this.m_slot_data.killer_hosei[i] = 0;
		}
		for (int i = 0; i < 4; i++)
		{
			this.m_slot_data.enc_prob[i] = 0;
		}
		for (int i = 0; i < 7; i++)
		{
			this.m_slot_data.ability[i] = 0;
		}
		for (int i = 0; i < 2; i++)
		{
			this.m_damage_yuka_time[i] = 0f;
		}
		for (int i = 0; i < 10; i++)
		{
			this.m_st_param_damage[i] = 0f;
		}
		for (int i = 0; i < CActCharaBase.ACT_EFF_PLAY_CHARA_MAX; i++)
		{
			// An eff_play_id of -1 is the free-slot marker that SetEffectPlay looks for and that
			// ExeEffectPlay skips.
			this.m_eff_stock[i].eff_play_id = -1;
		}
		this.m_draw_wait = 0;
	}

	/// <summary>
	/// Loads the character model and a shadow model, and parents the shadow to the character so
	/// that it follows it. The models may finish loading later, so callers must poll IsLoadFinish.
	/// </summary>
	public void LoadBase(ACT_MDL_ID mdl_id)
	{
		this.m_model.Load(mdl_id);
		this.m_model_shadow.LoadNoCharaController(ACT_MDL_ID.SHADOW);
		// m_model.m_mdl must already exist when Load returns, or this parenting fails.
		this.m_model_shadow.m_mdl.transform.parent = this.m_model.m_mdl.transform;
		if (ActMain.DBGPRM.DEBUG_SPHERE)
		{
			string filePath = ActLoadData.GetFilePath(ACT_MDL_ID.DEBUGSPHERE);
			GameObject o = ResourceManager.Load(filePath) as GameObject;
			for (int i = 0; i < CActCharaBase.DEBUG_SPHERE_MAX; i++)
			{
				if (o != null)
				{
					// The debug spheres are children of the model and start hidden at the origin;
					// a null prefab leaves its array entries null, which ReleaseBase skips.
					this.m_debug_sphere[i] = (UnityEngine.Object.Instantiate(o) as GameObject);
					this.m_debug_sphere[i].transform.parent = this.m_model.m_mdl.transform;
					this.m_debug_sphere[i].transform.position = Vector3.zero;
					this.m_debug_sphere[i].transform.rotation = Quaternion.identity;
					this.m_debug_sphere[i].renderer.enabled = false;
				}
			}
			o = null;
		}
	}

	/// <summary>
	/// Returns true only when both the character model and the shadow model report that they have
	/// finished loading.
	/// </summary>
	public virtual bool IsLoadFinish()
	{
		bool result = true;
		if (!this.m_model.IsLoadFinish())
		{
			result = false;
		}
		if (!this.m_model_shadow.IsLoadFinish())
		{
			result = false;
		}
		return result;
	}

	/// <summary>
	/// Cleans up both models and destroys any debug spheres that were created; the effects and
	/// status entries are not touched here.
	/// </summary>
	public void ReleaseBase()
	{
		this.m_model.Cleanup();
		this.m_model_shadow.Cleanup();
		if (ActMain.DBGPRM.DEBUG_SPHERE)
		{
			for (int i = 0; i < CActCharaBase.DEBUG_SPHERE_MAX; i++)
			{
				if (this.m_debug_sphere[i] != null)
				{
					UnityEngine.Object.Destroy(this.m_debug_sphere[i]);
				}
			}
		}
	}

	/// <summary>
	/// Copies the model's current facing into m_rot_y, so Move turns from the rotation that the
	/// model actually has this frame. The draw wait counts down to 0 and stops there.
	/// </summary>
	public virtual void ExecBaseBefore()
	{
		this.m_rot_y = this.m_model.m_rot_y;
		if (this.m_draw_wait > 0)
		{
			this.m_draw_wait--;
		}
	}

	/// <summary>
	/// Runs after the frame's logic. It rebuilds status rates, then buffs, then buildup decay;
	/// SetBuff must follow ExecStatus so that it copies this frame's rates. It also syncs the
	/// shadow's visibility and keeps the model from sinking below ground height.
	/// </summary>
	public void ExecBaseAfter()
	{
		this.ExecStatus();
		this.SetBuff();
		this.ExecStParam();
		this.m_model_shadow.m_renderer.enabled = !this.m_shadow_off;
		Vector3 position = this.m_model.m_mdl.transform.position;
		// The 0.1 margin ignores small dips. The position is snapped up to m_jimen_y, and m_pos
		// and m_hosei_pos are synced as well, so the pull toward m_hosei_pos in Move does not drag
		// the model back down.
		if (position.y < this.m_jimen_y - 0.1f)
		{
			position.y = this.m_jimen_y;
			this.m_model.m_mdl.transform.position = position;
			this.m_model.m_pos = position;
			this.m_hosei_pos = position;
		}
	}

	/// <summary>
	/// Turns the root node's animated travel into m_mot_speed, which Move adds to the next step,
	/// and then pins the animated nodes back over the model's origin in x and z, so the mesh does
	/// not drift away from the position that Move controls.
	/// </summary>
	public virtual void LateExec()
	{
		Matrix4x4 matrix4x = Matrix4x4.TRS(Vector3.zero, this.m_model.m_mdl.transform.rotation, Vector4.one);
		Vector3 localPosition = this.m_model.m_node_trans[0].localPosition;
		// This is the change of node 0's local position since the last call, rotated into world
		// space by the model's rotation.
		Vector3 b = matrix4x.MultiplyVector(localPosition - this.m_model.m_mot_local_pos);
		if (this.m_no_chara_scale_trans)
		{
			this.m_mot_speed = new Vector3(b.x, 0f, b.z);
			// The unpinned position is stored before pinning, so the next call measures only new
			// animated travel.
			this.m_model.m_mot_local_pos = localPosition;
			float y = this.m_model.m_node_trans[0].localPosition.y;
			float d = y / this.m_chara_scale;
			this.m_model.m_node_trans[0].localPosition = new Vector3(0f, y, 0f);
			this.m_model.m_node_trans[1].localPosition = new Vector3(0f, this.m_model.m_node_trans[1].localPosition.y - y + d, 0f);
		}
		else
		{
			// Motion travel is scaled by m_chara_scale, and only the horizontal part is kept;
			// vertical motion is left to gravity in Move.
			this.m_mot_speed = new Vector3(b.x * this.m_chara_scale, 0f, b.z * this.m_chara_scale);
			this.m_model.m_mot_local_pos = localPosition;
			this.m_model.m_node_trans[0].localPosition = new Vector3(0f, this.m_model.m_node_trans[0].localPosition.y, 0f);
			this.m_model.m_node_trans[1].localPosition = new Vector3(0f, this.m_model.m_node_trans[1].localPosition.y, 0f);
		}
		// Runs after the nodes are final for this frame, so node-attached effects follow the
		// current pose.
		this.ExeEffectPlay();
	}

	/// <summary>
	/// Rebuilds m_st_change_time and m_st_change_rate from scratch from the active status entries,
	/// so effects that stack combine in this order. Time slots are flags set to 1 while any
	/// matching entry is active. Rate slots 4 to 22 multiply from 1, and ailment enchant slots 23
	/// to 28 add from 0. Example: two attack-up entries with values 1.2 and 0.8 and a bust rate of
	/// 1 give slot 7 a value of 0.96.
	/// </summary>
	public void ExecStatus()
	{
		for (int i = 0; i < 29; i++)
		{
			this.m_st_change_time[i] = 0;
			this.m_st_change_rate[i] = 1f;
		}
		// The enchant slots are sums, not multipliers, so they must start at 0 and not at 1.
		this.m_st_change_rate[23] = 0f;
		this.m_st_change_rate[24] = 0f;
		this.m_st_change_rate[25] = 0f;
		this.m_st_change_rate[26] = 0f;
		this.m_st_change_rate[27] = 0f;
		this.m_st_change_rate[28] = 0f;
		for (int i = 0; i < CActCharaBase.ACT_STATUS_COUNT_MAX; i++)
		{
			if (this.m_status_change[i].id != ACT_STATUS_CHANGE.NONE)
			{
				ActStatusChangeData actStatusChangeData = ActLoadData.GetActStatusChangeData(this.m_status_change[i].id);
				switch (actStatusChangeData.special)
				{
				case ACT_ST_SPECIAL.NONE:
					break;
				case ACT_ST_SPECIAL.STOP:
					this.m_st_change_time[1] = 1;
					break;
				case ACT_ST_SPECIAL.STUN:
					this.m_st_change_time[2] = 1;
					break;
				case ACT_ST_SPECIAL.SLEEP:
					this.m_st_change_time[3] = 1;
					break;
				case ACT_ST_SPECIAL.SLOW:
					this.m_st_change_time[4] = 1;
					// Each multiplier is the table value scaled by that entry's bust rate.
					this.m_st_change_rate[4] *= actStatusChangeData.val * this.m_status_change[i].bust_rate;
					break;
				case ACT_ST_SPECIAL.MUTEKI:
					this.m_st_change_time[5] = 1;
					break;
				case ACT_ST_SPECIAL.PHY_AT_CHANGE:
					this.m_st_change_time[7] = 1;
					this.m_st_change_rate[7] *= actStatusChangeData.val * this.m_status_change[i].bust_rate;
					break;
				case ACT_ST_SPECIAL.PHY_DF_CHANGE:
					this.m_st_change_time[8] = 1;
					this.m_st_change_rate[8] *= actStatusChangeData.val * this.m_status_change[i].bust_rate;
					break;
				case ACT_ST_SPECIAL.MGC_AT_CHANGE:
					this.m_st_change_time[9] = 1;
					this.m_st_change_rate[9] *= actStatusChangeData.val * this.m_status_change[i].bust_rate;
					break;
				case ACT_ST_SPECIAL.MGC_DF_CHANGE:
					this.m_st_change_time[10] = 1;
					this.m_st_change_rate[10] *= actStatusChangeData.val * this.m_status_change[i].bust_rate;
					break;
				case ACT_ST_SPECIAL.CRITICAL_CHANGE:
					this.m_st_change_time[11] = 1;
					this.m_st_change_rate[11] *= actStatusChangeData.val * this.m_status_change[i].bust_rate;
					break;
				case ACT_ST_SPECIAL.S_ARMOR:
					this.m_st_change_time[12] = 1;
					break;
				// IKARI sets no slot.
				case ACT_ST_SPECIAL.IKARI:
					break;
				case ACT_ST_SPECIAL.KAIHUKU_CHANGE:
					this.m_st_change_time[14] = 1;
					// The heal and SP slots use the table value alone and ignore the bust rate.
					this.m_st_change_rate[14] *= actStatusChangeData.val;
					break;
				case ACT_ST_SPECIAL.SP_KEIGEN:
					this.m_st_change_time[15] = 1;
					this.m_st_change_rate[15] *= actStatusChangeData.val;
					break;
				case ACT_ST_SPECIAL.SP_SPEED:
					this.m_st_change_time[16] = 1;
					this.m_st_change_rate[16] *= actStatusChangeData.val;
					break;
				case ACT_ST_SPECIAL.ALL_AT_CHANGE:
					this.m_st_change_time[20] = 1;
					this.m_st_change_rate[20] *= actStatusChangeData.val * this.m_status_change[i].bust_rate;
					break;
				case ACT_ST_SPECIAL.ALL_DF_CHANGE:
					this.m_st_change_time[21] = 1;
					this.m_st_change_rate[21] *= actStatusChangeData.val * this.m_status_change[i].bust_rate;
					break;
				case ACT_ST_SPECIAL.ATTRI_CHANGE:
					this.m_st_change_time[22] = 1;
					this.m_st_change_rate[22] *= actStatusChangeData.val * this.m_status_change[i].bust_rate;
					break;
				case ACT_ST_SPECIAL.ENC_POISON:
					this.m_st_change_time[23] = 1;
					// The enchant amounts are added, so two poison enchants of 10 give slot 23 a
					// value of 20.
					this.m_st_change_rate[23] += actStatusChangeData.val * this.m_status_change[i].bust_rate;
					break;
				case ACT_ST_SPECIAL.ENC_PARALYSIS:
					this.m_st_change_time[24] = 1;
					this.m_st_change_rate[24] += actStatusChangeData.val * this.m_status_change[i].bust_rate;
					break;
				case ACT_ST_SPECIAL.ENC_FREEZE:
					this.m_st_change_time[25] = 1;
					this.m_st_change_rate[25] += actStatusChangeData.val * this.m_status_change[i].bust_rate;
					break;
				case ACT_ST_SPECIAL.ENC_STUN:
					this.m_st_change_time[26] = 1;
					this.m_st_change_rate[26] += actStatusChangeData.val * this.m_status_change[i].bust_rate;
					break;
				case ACT_ST_SPECIAL.ENC_SLEEP:
					this.m_st_change_time[27] = 1;
					this.m_st_change_rate[27] += actStatusChangeData.val * this.m_status_change[i].bust_rate;
					break;
				case ACT_ST_SPECIAL.ENC_BURN:
					this.m_st_change_time[28] = 1;
					this.m_st_change_rate[28] += actStatusChangeData.val * this.m_status_change[i].bust_rate;
					break;
				case ACT_ST_SPECIAL.ARMOR_CHANGE:
					this.m_st_change_time[13] = 1;
					// Slot 13 starts at 1 from the reset loop and is added to; SetBuff truncates
					// it to an int as armor_buff.
					this.m_st_change_rate[13] += actStatusChangeData.val;
					break;
				default:
					ActDef.DEBUG_BREAK();
					break;
				}
			}
		}
	}

	/// <summary>
	/// Decays each accumulated buildup by its recover rate per second, with 0 as the floor.
	/// Example: a recover of 10 at 60 fps removes about 0.167 per frame.
	/// </summary>
	public void ExecStParam()
	{
		ActStParamData st_param = this.m_slot_data.st_param;
		for (int i = 0; i < 10; i++)
		{
			this.m_st_param_damage[i] -= (float)st_param.recover[i] * Time.deltaTime;
			if (this.m_st_param_damage[i] < 0f)
			{
				this.m_st_param_damage[i] = 0f;
			}
		}
	}

	/// <summary>
	/// Predicts whether a hit of strength val would trigger an ailment or reaction, and returns 1
	/// if so and 0 if not, without changing any state. It returns 0 when that ailment's status
	/// change is already active (see IsStParam), so an active ailment cannot be stacked.
	/// </summary>
	public byte CalcStParam(ACT_ST_PARAM st_param_id, int val, bool s_armor, bool is_no_damage)
	{
		byte result = 0;
		if (st_param_id == ACT_ST_PARAM.NONE)
		{
			return 0;
		}
		if (this.IsStParam(st_param_id))
		{
			return 0;
		}
		ActStParamData st_param = this.m_slot_data.st_param;
		// Stagger, flinch and knockback do not build up; a single hit triggers them when its
		// value, after super armor and the armor buff are subtracted, is strictly above the
		// durability. Example: durability 50, val 70 and super armor 30 leave 40, which is no
		// reaction.
		if (st_param_id == ACT_ST_PARAM.STAGGER || st_param_id == ACT_ST_PARAM.FLINCH || st_param_id == ACT_ST_PARAM.KB)
		{
			if (s_armor && ActMain.CTLPRM != null)
			{
				val -= ActMain.CTLPRM.SUPER_ARMOR_STAGGER;
			}
			val -= this.m_buff.armor_buff;
			if (st_param.durability[(int)st_param_id] < val)
			{
				result = 1;
			}
		}
		else
		{
			// Buildup adds to what is already stored. The durability is a percentage of
			// resistance, so durability 30 and val 200 add 140, which reaches the threshold of 100
			// on its own.
			float num = this.m_st_param_damage[(int)st_param_id] + (1f - (float)st_param.durability[(int)st_param_id] * 0.01f) * (float)val;
			// Player characters ignore a hit outright when its value is below their durability.
			if (this.m_chara_type == ACT_CHARA_TYPE.PLAYER && (float)st_param.durability[(int)st_param_id] > (float)val)
			{
				num = 0f;
			}
			if (is_no_damage)
			{
				num = 0f;
			}
			// Bosses need a buildup of 300, and all other types need 100.
			if (this.m_chara_type == ACT_CHARA_TYPE.ENEMY_BOSS)
			{
				if (num >= 300f)
				{
					result = 1;
				}
			}
			else if (num >= 100f)
			{
				result = 1;
			}
		}
		return result;
	}

	/// <summary>
	/// Returns true if the status change that matches this ailment for the character's type is
	/// active. Stagger, flinch and knockback, and characters of other types, map to NONE and always
	/// return false.
	/// </summary>
	public bool IsStParam(ACT_ST_PARAM st_param_id)
	{
		ACT_STATUS_CHANGE act_STATUS_CHANGE = ACT_STATUS_CHANGE.NONE;
		switch (this.m_chara_type)
		{
		case ACT_CHARA_TYPE.PLAYER:
			switch (st_param_id)
			{
			case ACT_ST_PARAM.STAGGER:
				break;
			case ACT_ST_PARAM.POISON:
				act_STATUS_CHANGE = ACT_STATUS_CHANGE.PL_ST_DMG_POISUN;
				break;
			case ACT_ST_PARAM.FLINCH:
				break;
			case ACT_ST_PARAM.PARALYSIS:
				act_STATUS_CHANGE = ACT_STATUS_CHANGE.PL_ST_DMG_PARALYSIS;
				break;
			case ACT_ST_PARAM.FREEZE:
				act_STATUS_CHANGE = ACT_STATUS_CHANGE.PL_ST_DMG_FREEZE;
				break;
			case ACT_ST_PARAM.STUN:
				act_STATUS_CHANGE = ACT_STATUS_CHANGE.PL_ST_DMG_STUN;
				break;
			case ACT_ST_PARAM.SLEEP:
				act_STATUS_CHANGE = ACT_STATUS_CHANGE.PL_ST_DMG_SLEEP;
				break;
			case ACT_ST_PARAM.BURN:
				act_STATUS_CHANGE = ACT_STATUS_CHANGE.PL_ST_DMG_BURN;
				break;
			case ACT_ST_PARAM.KB:
				break;
			case ACT_ST_PARAM.CURSE:
				act_STATUS_CHANGE = ACT_STATUS_CHANGE.PL_ST_DMG_CURSE;
				break;
			default:
				ActDef.DEBUG_BREAK();
				break;
			}
			break;
		case ACT_CHARA_TYPE.ENEMY:
			switch (st_param_id)
			{
			case ACT_ST_PARAM.STAGGER:
				break;
			case ACT_ST_PARAM.POISON:
				act_STATUS_CHANGE = ACT_STATUS_CHANGE.EN_ST_DMG_POISUN;
				break;
			case ACT_ST_PARAM.FLINCH:
				break;
			case ACT_ST_PARAM.PARALYSIS:
				act_STATUS_CHANGE = ACT_STATUS_CHANGE.EN_ST_DMG_PARALYSIS;
				break;
			case ACT_ST_PARAM.FREEZE:
				act_STATUS_CHANGE = ACT_STATUS_CHANGE.EN_ST_DMG_FREEZE;
				break;
			case ACT_ST_PARAM.STUN:
				act_STATUS_CHANGE = ACT_STATUS_CHANGE.EN_ST_DMG_STUN;
				break;
			case ACT_ST_PARAM.SLEEP:
				act_STATUS_CHANGE = ACT_STATUS_CHANGE.EN_ST_DMG_SLEEP;
				break;
			case ACT_ST_PARAM.BURN:
				act_STATUS_CHANGE = ACT_STATUS_CHANGE.EN_ST_DMG_BURN;
				break;
			case ACT_ST_PARAM.KB:
				break;
			case ACT_ST_PARAM.CURSE:
				act_STATUS_CHANGE = ACT_STATUS_CHANGE.EN_ST_DMG_CURSE;
				break;
			default:
				ActDef.DEBUG_BREAK();
				break;
			}
			break;
		case ACT_CHARA_TYPE.ENEMY_BOSS:
			switch (st_param_id)
			{
			case ACT_ST_PARAM.STAGGER:
				break;
			case ACT_ST_PARAM.POISON:
				act_STATUS_CHANGE = ACT_STATUS_CHANGE.ENB_ST_DMG_POISUN;
				break;
			case ACT_ST_PARAM.FLINCH:
				break;
			case ACT_ST_PARAM.PARALYSIS:
				act_STATUS_CHANGE = ACT_STATUS_CHANGE.ENB_ST_DMG_PARALYSIS;
				break;
			case ACT_ST_PARAM.FREEZE:
				act_STATUS_CHANGE = ACT_STATUS_CHANGE.ENB_ST_DMG_FREEZE;
				break;
			case ACT_ST_PARAM.STUN:
				act_STATUS_CHANGE = ACT_STATUS_CHANGE.ENB_ST_DMG_STUN;
				break;
			case ACT_ST_PARAM.SLEEP:
				act_STATUS_CHANGE = ACT_STATUS_CHANGE.ENB_ST_DMG_SLEEP;
				break;
			case ACT_ST_PARAM.BURN:
				act_STATUS_CHANGE = ACT_STATUS_CHANGE.ENB_ST_DMG_BURN;
				break;
			case ACT_ST_PARAM.KB:
				break;
			case ACT_ST_PARAM.CURSE:
				act_STATUS_CHANGE = ACT_STATUS_CHANGE.ENB_ST_DMG_CURSE;
				break;
			default:
				ActDef.DEBUG_BREAK();
				break;
			}
			break;
		}
		if (act_STATUS_CHANGE != ACT_STATUS_CHANGE.NONE)
		{
			for (int i = 0; i < CActCharaBase.ACT_STATUS_COUNT_MAX; i++)
			{
				if (act_STATUS_CHANGE == this.m_status_change[i].id)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Adds a hit's buildup for st_param_id and returns the amount added, truncated to an int. When
	/// result_st_param_id is not NONE, it also clears that buildup and applies the matching ailment
	/// status. A forced test parameter overrides both ids and sets val to 200. It returns 0 and
	/// adds nothing while the ailment is already active.
	/// </summary>
	public int SetStParam(ACT_ST_PARAM result_st_param_id, ACT_ST_PARAM st_param_id, int val)
	{
		int num = 0;
		if (ActMain.DBGPRM.HIT_FORCE_ST_PARAM != ACT_ST_PARAM.NONE)
		{
			result_st_param_id = ActMain.DBGPRM.HIT_FORCE_ST_PARAM;
			st_param_id = ActMain.DBGPRM.HIT_FORCE_ST_PARAM;
			val = 200;
		}
		if (st_param_id == ACT_ST_PARAM.NONE)
		{
			return 0;
		}
		if (this.IsStParam(st_param_id))
		{
			return 0;
		}
		ActStParamData st_param = this.m_slot_data.st_param;
		// Uses the same formula as CalcStParam, including the player immunity when durability is
		// greater than val.
		float num2 = (1f - (float)st_param.durability[(int)st_param_id] * 0.01f) * (float)val;
		if (this.m_chara_type == ACT_CHARA_TYPE.PLAYER && (float)st_param.durability[(int)st_param_id] > (float)val)
		{
			num2 = 0f;
		}
		num = (int)num2;
		this.m_st_param_damage[(int)st_param_id] += num2;
		// Reaching the threshold clears the buildup even when no result is given, so buildup does
		// not carry past one trigger.
		if (this.m_chara_type == ACT_CHARA_TYPE.ENEMY_BOSS)
		{
			if (this.m_st_param_damage[(int)st_param_id] >= 300f)
			{
				this.m_st_param_damage[(int)st_param_id] = 0f;
			}
		}
		else if (this.m_st_param_damage[(int)st_param_id] >= 100f)
		{
			this.m_st_param_damage[(int)st_param_id] = 0f;
		}
		// The status is applied with bust rate 1 and change_flag false, so it lasts the status
		// table's own duration (the 0 passed as change_time is ignored).
		if (result_st_param_id != ACT_ST_PARAM.NONE)
		{
			this.m_st_param_damage[(int)st_param_id] = 0f;
			bool is_max_count = false;
			float bust_rate = 0f;
			switch (this.m_chara_type)
			{
			case ACT_CHARA_TYPE.PLAYER:
				switch (result_st_param_id)
				{
				case ACT_ST_PARAM.STAGGER:
					break;
				case ACT_ST_PARAM.POISON:
					this.SetStatusChange(ACT_STATUS_CHANGE.PL_ST_DMG_POISUN, this.m_chara_type, 1f, is_max_count, bust_rate);
					break;
				case ACT_ST_PARAM.FLINCH:
					break;
				case ACT_ST_PARAM.PARALYSIS:
					this.SetStatusChange(ACT_STATUS_CHANGE.PL_ST_DMG_PARALYSIS, this.m_chara_type, 1f, is_max_count, bust_rate);
					break;
				case ACT_ST_PARAM.FREEZE:
					this.SetStatusChange(ACT_STATUS_CHANGE.PL_ST_DMG_FREEZE, this.m_chara_type, 1f, is_max_count, bust_rate);
					break;
				case ACT_ST_PARAM.STUN:
					this.SetStatusChange(ACT_STATUS_CHANGE.PL_ST_DMG_STUN, this.m_chara_type, 1f, is_max_count, bust_rate);
					break;
				case ACT_ST_PARAM.SLEEP:
					this.SetStatusChange(ACT_STATUS_CHANGE.PL_ST_DMG_SLEEP, this.m_chara_type, 1f, is_max_count, bust_rate);
					break;
				case ACT_ST_PARAM.BURN:
					this.SetStatusChange(ACT_STATUS_CHANGE.PL_ST_DMG_BURN, this.m_chara_type, 1f, is_max_count, bust_rate);
					break;
				case ACT_ST_PARAM.KB:
					break;
				case ACT_ST_PARAM.CURSE:
					this.SetStatusChange(ACT_STATUS_CHANGE.PL_ST_DMG_CURSE, this.m_chara_type, 1f, is_max_count, bust_rate);
					break;
				default:
					ActDef.DEBUG_BREAK();
					break;
				}
				break;
			case ACT_CHARA_TYPE.ENEMY:
				switch (result_st_param_id)
				{
				case ACT_ST_PARAM.STAGGER:
					break;
				case ACT_ST_PARAM.POISON:
					this.SetStatusChange(ACT_STATUS_CHANGE.EN_ST_DMG_POISUN, this.m_chara_type, 1f, is_max_count, bust_rate);
					break;
				case ACT_ST_PARAM.FLINCH:
					break;
				case ACT_ST_PARAM.PARALYSIS:
					this.SetStatusChange(ACT_STATUS_CHANGE.EN_ST_DMG_PARALYSIS, this.m_chara_type, 1f, is_max_count, bust_rate);
					break;
				case ACT_ST_PARAM.FREEZE:
					this.SetStatusChange(ACT_STATUS_CHANGE.EN_ST_DMG_FREEZE, this.m_chara_type, 1f, is_max_count, bust_rate);
					break;
				case ACT_ST_PARAM.STUN:
					this.SetStatusChange(ACT_STATUS_CHANGE.EN_ST_DMG_STUN, this.m_chara_type, 1f, is_max_count, bust_rate);
					break;
				case ACT_ST_PARAM.SLEEP:
					this.SetStatusChange(ACT_STATUS_CHANGE.EN_ST_DMG_SLEEP, this.m_chara_type, 1f, is_max_count, bust_rate);
					break;
				case ACT_ST_PARAM.BURN:
					this.SetStatusChange(ACT_STATUS_CHANGE.EN_ST_DMG_BURN, this.m_chara_type, 1f, is_max_count, bust_rate);
					break;
				case ACT_ST_PARAM.KB:
					break;
				case ACT_ST_PARAM.CURSE:
					this.SetStatusChange(ACT_STATUS_CHANGE.EN_ST_DMG_CURSE, this.m_chara_type, 1f, is_max_count, bust_rate);
					break;
				default:
					ActDef.DEBUG_BREAK();
					break;
				}
				break;
			case ACT_CHARA_TYPE.ENEMY_BOSS:
				switch (result_st_param_id)
				{
				case ACT_ST_PARAM.STAGGER:
					break;
				case ACT_ST_PARAM.POISON:
					this.SetStatusChange(ACT_STATUS_CHANGE.ENB_ST_DMG_POISUN, this.m_chara_type, 1f, is_max_count, bust_rate);
					break;
				case ACT_ST_PARAM.FLINCH:
					break;
				case ACT_ST_PARAM.PARALYSIS:
					this.SetStatusChange(ACT_STATUS_CHANGE.ENB_ST_DMG_PARALYSIS, this.m_chara_type, 1f, is_max_count, bust_rate);
					break;
				case ACT_ST_PARAM.FREEZE:
					this.SetStatusChange(ACT_STATUS_CHANGE.ENB_ST_DMG_FREEZE, this.m_chara_type, 1f, is_max_count, bust_rate);
					break;
				case ACT_ST_PARAM.STUN:
					this.SetStatusChange(ACT_STATUS_CHANGE.ENB_ST_DMG_STUN, this.m_chara_type, 1f, is_max_count, bust_rate);
					break;
				case ACT_ST_PARAM.SLEEP:
					this.SetStatusChange(ACT_STATUS_CHANGE.ENB_ST_DMG_SLEEP, this.m_chara_type, 1f, is_max_count, bust_rate);
					break;
				case ACT_ST_PARAM.BURN:
					this.SetStatusChange(ACT_STATUS_CHANGE.ENB_ST_DMG_BURN, this.m_chara_type, 1f, is_max_count, bust_rate);
					break;
				case ACT_ST_PARAM.KB:
					break;
				case ACT_ST_PARAM.CURSE:
					this.SetStatusChange(ACT_STATUS_CHANGE.ENB_ST_DMG_CURSE, this.m_chara_type, 1f, is_max_count, bust_rate);
					break;
				default:
					ActDef.DEBUG_BREAK();
					break;
				}
				break;
			default:
				ActDef.DEBUG_BREAK();
				break;
			}
		}
		return num;
	}

	/// <summary>
	/// Builds this frame's m_move_speed from four parts: a 5% pull toward m_hosei_pos, steering
	/// toward m_tgt_pos (unless move_lock is set), the braked velocity m_speedv with gravity, and
	/// the motion travel from LateExec. It also turns m_rot_y toward m_tgt_rot_y unless ang_lock is
	/// set, and it handles landing. It returns SETTI on the landing frame, NONE otherwise, and NONE
	/// always for STOP.
	/// </summary>
	public ACT_MOVE Move(int ang_lock, int move_lock, int kosi_coli, MANI_MOVE_TYPE move_type)
	{
		ACT_MOVE result = ACT_MOVE.NONE;
		this.m_move_speed = Vector3.zero;
		// The pull closes 5% of the gap each call, which eases the model back to the corrected
		// position.
		this.m_move_speed += (this.m_hosei_pos - this.m_model.m_mdl.transform.position) * 0.05f;
		if (move_lock == 0)
		{
			Vector3 vector = this.m_tgt_pos - this.m_model.m_pos;
			float num = Vector3.Distance(this.m_tgt_pos, this.m_model.m_pos);
			// Steering runs only while the target is at least one step away, which avoids
			// overshooting and normalizing a zero vector.
			if (num > 0f && num >= this.m_speed)
			{
				Vector3 vector2 = Vector3.Normalize(vector);
				Vector3 vector3 = vector2 * this.m_speed;
				// The side steps rotate the step 90 degrees in the XZ plane: toward a target along
				// (0, 0, 1), WALK_LEFT gives (1, 0, 0) and WALK_RIGHT gives (-1, 0, 0), while
				// WALK_BACK negates it.
				if (move_type == MANI_MOVE_TYPE.WALK_LEFT)
				{
					float num2 = -1f;
					float num3 = 0f;
					float num4 = vector3.x * num3 - vector3.z * num2;
					float num5 = vector3.x * num2 + vector3.z * num3;
					vector3.x = num4;
					vector3.z = num5;
				}
				else if (move_type == MANI_MOVE_TYPE.WALK_RIGHT)
				{
					float num6 = 1f;
					float num7 = 0f;
					float num8 = vector3.x * num7 - vector3.z * num6;
					float num9 = vector3.x * num6 + vector3.z * num7;
					vector3.x = num8;
					vector3.z = num9;
				}
				else if (move_type == MANI_MOVE_TYPE.WALK_BACK)
				{
					float num10 = 0f;
					float num11 = -1f;
					float num12 = vector3.x * num11 - vector3.z * num10;
					float num13 = vector3.x * num10 + vector3.z * num11;
					vector3.x = num12;
					vector3.z = num13;
				}
				// The slow rate in slot 4 scales steering; it is 1 when no slow is active.
				vector3 *= this.m_st_change_rate[4];
				vector3.y = 0f;
				// m_speed is per 1/60 second, so deltaTime * 60 keeps the distance covered per
				// second the same at other frame rates.
				this.m_move_speed += vector3 * Time.deltaTime * 60f;
			}
		}
		// Air and ground use different brake factors on horizontal velocity, and both apply
		// gravity per second.
		if (this.m_air == 1)
		{
			this.m_speedv.x = this.m_speedv.x * CActCharaBase.AIR_SPEED_BRAKE;
			this.m_speedv.z = this.m_speedv.z * CActCharaBase.AIR_SPEED_BRAKE;
			this.m_speedv.y = this.m_speedv.y - CActCharaBase.GRAVITY * Time.deltaTime;
		}
		else
		{
			this.m_speedv.x = this.m_speedv.x * CActCharaBase.SPEED_BRAKE;
			this.m_speedv.y = this.m_speedv.y - CActCharaBase.GRAVITY * Time.deltaTime;
			this.m_speedv.z = this.m_speedv.z * CActCharaBase.SPEED_BRAKE;
		}
		// A grounded controller cancels only downward velocity, so a jump that has just started is
		// kept.
		if (this.m_model.m_chara_controller.isGrounded && this.m_speedv.y < 0f)
		{
			this.m_speedv.y = 0f;
		}
		if (this.m_no_gravity)
		{
			this.m_speedv.y = 0f;
		}
		this.m_move_speed += this.m_speedv;
		this.m_move_speed += this.m_mot_speed;
		if (ang_lock == 0)
		{
			// When the gap is more than 180 degrees, m_rot_y is shifted by 360 so that it turns
			// the short way. Example: rot 170 and target -170 shift rot to -190, and the 0.6 rate
			// then moves it to -178.
			float num14 = this.m_tgt_rot_y - this.m_rot_y;
			if (num14 > 180f || num14 < -180f)
			{
				if (this.m_rot_y >= 0f)
				{
					this.m_rot_y -= 360f;
				}
				else
				{
					this.m_rot_y += 360f;
				}
			}
			this.m_rot_y += (this.m_tgt_rot_y - this.m_rot_y) * this.m_angle_hosei_rate;
		}
		// StageColli always returns NONE, so this only clears the result before the landing check.
		result = this.StageColli();
		if (this.m_air == 1)
		{
			bool flag = false;
			flag = this.m_model.m_chara_controller.isGrounded;
			// A character that is still rising is not treated as landed, even if the controller
			// reports ground.
			if (this.m_speedv.y > 0f)
			{
				flag = false;
			}
			// Under STOP a grounded airborne character loses its fall speed and bounce speed but
			// stays in the air state.
			if (move_type == MANI_MOVE_TYPE.STOP)
			{
				if (flag)
				{
					this.m_speedv.y = 0f;
					this.m_speedv.x = this.m_speedv.x * CActCharaBase.HANEKAERI_BRAKE;
					this.m_speedv.z = this.m_speedv.z * CActCharaBase.HANEKAERI_BRAKE;
				}
			}
			else if (flag)
			{
				// Landing leaves the air state and zeroes vertical velocity; the bounce brake
				// damps the horizontal velocity.
				this.m_air = 0;
				this.m_model.m_pos.y = 0f;
				this.m_speedv.y = 0f;
				result = ACT_MOVE.SETTI;
				this.m_speedv.x = this.m_speedv.x * CActCharaBase.HANEKAERI_BRAKE;
				this.m_speedv.z = this.m_speedv.z * CActCharaBase.HANEKAERI_BRAKE;
			}
		}
		if (move_type == MANI_MOVE_TYPE.STOP)
		{
			result = ACT_MOVE.NONE;
		}
		return result;
	}

	/// <summary>
	/// Returns NONE; Move relies only on its NONE return.
	/// </summary>
	public ACT_MOVE StageColli()
	{
		ACT_MOVE result = ACT_MOVE.NONE;
		return result;
	}

	/// <summary>
	/// Claims the first free effect slot for effect-play id _eff_play and returns its index, or -1
	/// if no slot is free or the id has no data. The effect is not created here; ExeEffectPlay
	/// creates it once the slot's frame reaches the start frame. STAGE is stored as ENEMY, and the
	/// MY types are stored as the owner's own type.
	/// </summary>
	public int SetEffectPlay(int _eff_play, ACT_CHARA_TYPE chara_type, int mot_state, Vector3 g_pos, ACT_NODE force_node)
	{
		int result = -1;
		for (int i = 0; i < CActCharaBase.ACT_EFF_PLAY_CHARA_MAX; i++)
		{
			if (this.m_eff_stock[i].eff_play_id == -1)
			{
				if (chara_type == ACT_CHARA_TYPE.STAGE)
				{
					chara_type = ACT_CHARA_TYPE.ENEMY;
				}
				if (chara_type == ACT_CHARA_TYPE.MY_PLAYER || chara_type == ACT_CHARA_TYPE.MY_ENEMY || chara_type == ACT_CHARA_TYPE.MY_ENEMY_BOSS)
				{
					chara_type = this.m_chara_type;
				}
				ActEffectPlayData actEffectPlayData = CActCharaBase.GetActEffectPlayData(chara_type, _eff_play);
				// When no data is found, the slot stays free and the loop moves on to the next
				// free slot with the same lookup.
				if (actEffectPlayData != null)
				{
					ACT_EFFECT eff_id = actEffectPlayData.eff_id;
					this.m_eff_stock[i].eff_play_id = _eff_play;
					this.m_eff_stock[i].chara_type = chara_type;
					this.m_eff_stock[i].frame = 0f;
					this.m_eff_stock[i].state = ACT_EFF_PLAY_STATE.READY;
					this.m_eff_stock[i].eff_id = eff_id;
					this.m_eff_stock[i].eff_idx = -1;
					this.m_eff_stock[i].eff_uniq = -1;
					this.m_eff_stock[i].global_pos = g_pos;
					// This overload always stores FIRE with the enchant scale flag off, so
					// ExeEffectPlay sizes the effect by the normal effect scale.
					this.m_eff_stock[i].enchant = ACT_BUKI_ENC.FIRE;
					this.m_eff_stock[i].ench_sc_flag = 0;
					this.m_eff_stock[i].force_node = force_node;
					// A forced effect is stored with the ALL_OK motion state, so ClearEffectPlay
					// leaves it running across motion changes.
					if (actEffectPlayData.force == 1)
					{
						this.m_eff_stock[i].mot_state = CActCharaBase.ACT_MOT_EFF_PLAY_ALL_OK;
					}
					else
					{
						this.m_eff_stock[i].mot_state = mot_state;
					}
					result = i;
					break;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Works like the first overload, but it takes an enchant and a scale flag, uses no global
	/// position or forced node, and does not remap the MY types, so those types find no data and
	/// return -1.
	/// </summary>
	public int SetEffectPlay(int eff_play, ACT_CHARA_TYPE chara_type, int mot_state, ACT_BUKI_ENC enchant, int ench_sc_flag)
	{
		for (int i = 0; i < CActCharaBase.ACT_EFF_PLAY_CHARA_MAX; i++)
		{
			if (this.m_eff_stock[i].eff_play_id == -1)
			{
				if (chara_type == ACT_CHARA_TYPE.STAGE)
				{
					chara_type = ACT_CHARA_TYPE.ENEMY;
				}
				ActEffectPlayData actEffectPlayData = CActCharaBase.GetActEffectPlayData(chara_type, eff_play);
				if (actEffectPlayData != null)
				{
					ACT_EFFECT eff_id = actEffectPlayData.eff_id;
					this.m_eff_stock[i].eff_play_id = eff_play;
					this.m_eff_stock[i].chara_type = chara_type;
					this.m_eff_stock[i].frame = 0f;
					this.m_eff_stock[i].state = ACT_EFF_PLAY_STATE.READY;
					this.m_eff_stock[i].eff_id = eff_id;
					this.m_eff_stock[i].eff_idx = -1;
					this.m_eff_stock[i].eff_uniq = -1;
					this.m_eff_stock[i].global_pos = Vector3.zero;
					this.m_eff_stock[i].enchant = enchant;
					this.m_eff_stock[i].ench_sc_flag = ench_sc_flag;
					this.m_eff_stock[i].force_node = ACT_NODE.NONE;
					if (actEffectPlayData.force == 1)
					{
						this.m_eff_stock[i].mot_state = CActCharaBase.ACT_MOT_EFF_PLAY_ALL_OK;
					}
					else
					{
						this.m_eff_stock[i].mot_state = mot_state;
					}
					return i;
				}
			}
		}
		return -1;
	}

	/// <summary>
	/// Computes an effect's world pose: out_pos is base_pos plus offset_pos rotated by offset_qua,
	/// and out_qua is base_qua times the table's Euler offset when rot_type is 0 or rotation is
	/// forced, or else base_qua alone. The callers pass the node pose as base_pos and base_qua, and
	/// the table offset with its rotation as offset_pos and offset_qua. Missing data leaves the
	/// origin and the identity rotation.
	/// </summary>
	public void CalcEffectPlayMatrix(ref Vector3 out_pos, ref Quaternion out_qua, int eff_play_id, Vector3 base_pos, Quaternion base_qua, Vector3 offset_pos, Quaternion offset_qua, float rot_y, int force, ACT_CHARA_TYPE chara_type)
	{
		out_pos = Vector3.zero;
		out_qua = Quaternion.identity;
		ActEffectPlayData actEffectPlayData = CActCharaBase.GetActEffectPlayData(chara_type, eff_play_id);
		if (actEffectPlayData != null)
		{
			Matrix4x4 matrix4x = Matrix4x4.identity;
			Matrix4x4 rhs = Matrix4x4.TRS(offset_pos, Quaternion.identity, Vector3.one);
			Matrix4x4 lhs = Matrix4x4.TRS(base_pos, offset_qua, Vector3.one);
			Quaternion quaternion = Quaternion.identity;
			if (actEffectPlayData.rot_type == 0 || force == CActCharaBase.FORCE_ROT_ON)
			{
				quaternion = Quaternion.Euler(actEffectPlayData.rx + ActMain.DBGPRM.EFFPL_ADD_OFS_RX, actEffectPlayData.ry + ActMain.DBGPRM.EFFPL_ADD_OFS_RY, actEffectPlayData.rz + ActMain.DBGPRM.EFFPL_ADD_OFS_RZ);
			}
			// The translation column of TRS(base_pos, offset_qua) * Translate(offset_pos) is
			// base_pos + offset_qua * offset_pos, which is read out below.
			matrix4x = lhs * rhs;
			Quaternion quaternion2 = base_qua * quaternion;
			out_pos = matrix4x.GetColumn(3);
			out_qua = quaternion2;
		}
	}

	/// <summary>
	/// Advances every used effect slot by one frame. A READY slot waits until its frame reaches the
	/// table's start frame and then creates the effect; a PLAY slot follows its anchor and ends at
	/// the end frame or when the effect manager reports it finished. Anchors: GLOBAL uses the
	/// stored global position; POS and POS_SET use a node's position with the character's yaw;
	/// MATRIX and MATRIX_SET use a node's full pose. The _SET variants are placed only once, at
	/// creation.
	/// </summary>
	public void ExeEffectPlay()
	{
		for (int i = 0; i < CActCharaBase.ACT_EFF_PLAY_CHARA_MAX; i++)
		{
			ActEffectPlayData actEffectPlayData = CActCharaBase.GetActEffectPlayData(this.m_eff_stock[i].chara_type, this.m_eff_stock[i].eff_play_id);
			if (actEffectPlayData != null)
			{
				// num is the motion playback rate that drives frame advance, num2 is the size
				// scale, and zp_hosei scales the push toward the camera; a table flag for no
				// character scale keeps them at 1, 1 and 0.
				float num = 1f;
				float num2 = 1f;
				float zp_hosei = 0f;
				ACT_NODE eff_node = actEffectPlayData.eff_node;
				if (this.m_eff_stock[i].force_node != ACT_NODE.NONE)
				{
					eff_node = this.m_eff_stock[i].force_node;
				}
				if (actEffectPlayData.no_chara_scale == 0)
				{
					switch (this.m_chara_type)
					{
					case ACT_CHARA_TYPE.PLAYER:
					{
						ActPlayerData actPlayerData = ActLoadData.GetActPlayerData((ACT_PL_JOB)this.m_job);
						if (this.m_eff_stock[i].ench_sc_flag == 1)
						{
							num2 = actPlayerData.m_numEnchantScale;
						}
						else
						{
							num2 = actPlayerData.m_numEffectScale;
						}
						zp_hosei = actPlayerData.m_numEffectOffsetZ;
						break;
					}
					case ACT_CHARA_TYPE.ENEMY:
					{
						ActEnemyData actEnemyData = ActLoadData.GetActEnemyData((ACT_EN_JOB)this.m_job);
						num2 = actEnemyData.eff_scale;
						ActMotionEnemyData actMotionEnemyData = ActLoadData.GetActMotionEnemyData((ACT_MOTION_EN_STATE)this.m_motion_state);
						// Enemy and boss motion speeds are stored per job as percentages, so 150
						// becomes 1.5; players keep 1.
						num = actMotionEnemyData.mot_speed[this.m_job] * 0.01f;
						zp_hosei = actEnemyData.eff_z;
						break;
					}
					case ACT_CHARA_TYPE.ENEMY_BOSS:
					{
						ActEnemyBossData actEnemyBossData = ActLoadData.GetActEnemyBossData((ACT_ENB_JOB)this.m_job);
						num2 = actEnemyBossData.eff_scale;
						ActMotionEnemyBossData actMotionEnemyBossData = ActLoadData.GetActMotionEnemyBossData((ACT_MOTION_ENB_STATE)this.m_motion_state);
						num = actMotionEnemyBossData.mot_speed[this.m_job] * 0.01f;
						zp_hosei = actEnemyBossData.eff_z;
						break;
					}
					}
				}
				if (this.m_eff_stock[i].state == ACT_EFF_PLAY_STATE.READY)
				{
					float num3 = 1f;
					int num4 = 0;
					// While slowed, the playback speed of new effects is scaled by the slow rate,
					// and effects flagged slow_off are dropped and never created.
					if (this.m_st_change_rate[4] < 1f)
					{
						num3 = this.m_st_change_rate[4];
						if (actEffectPlayData.slow_off == 1)
						{
							this.m_eff_stock[i].Clear();
							num4 = 1;
						}
					}
					if (num4 == 0 && this.m_eff_stock[i].frame >= (float)(actEffectPlayData.eff_start_frame + ActMain.DBGPRM.EFFPL_ADD_START_FRAME))
					{
						ACT_NODE_TYPE eff_node_type = actEffectPlayData.eff_node_type;
						if (eff_node_type != ACT_NODE_TYPE.GLOBAL)
						{
							if (eff_node_type != ACT_NODE_TYPE.POS && eff_node_type != ACT_NODE_TYPE.POS_SET)
							{
								if (eff_node_type != ACT_NODE_TYPE.MATRIX)
								{
									switch (eff_node_type)
									{
									case ACT_NODE_TYPE.MATRIX_SET:
									{
										Vector3 nodePos = this.GetNodePos(eff_node);
										// Moves the anchor along the camera-to-node direction by
										// global_z times zp_hosei, so a character with a zp_hosei
										// of 0 has no shift.
										Vector3 vector = nodePos - Camera.main.transform.position;
										Vector3 vector2 = vector.normalized * ((float)actEffectPlayData.global_z + ActMain.DBGPRM.EFF_ADD_GLOBAL_Z) * zp_hosei;
										nodePos += vector2;
										Quaternion nodeRotation = this.GetNodeRotation(eff_node);
										Vector3 base_pos = Vector3.zero;
										base_pos.Set(this.m_eff_stock[i].global_pos.x + (float)actEffectPlayData.off_x + ActMain.DBGPRM.EFFPL_ADD_OFS_X, this.m_eff_stock[i].global_pos.y + (float)actEffectPlayData.off_y + ActMain.DBGPRM.EFFPL_ADD_OFS_Y, this.m_eff_stock[i].global_pos.z + (float)actEffectPlayData.off_z + ActMain.DBGPRM.EFFPL_ADD_OFS_Z);
										Quaternion base_qua = nodeRotation;
										Vector3 vector3 = Vector3.zero;
										Quaternion identity = Quaternion.identity;
										this.CalcEffectPlayMatrix(ref vector3, ref identity, this.m_eff_stock[i].eff_play_id, nodePos, nodeRotation, base_pos, base_qua, 0f, CActCharaBase.FORCE_ROT_OFF, this.m_eff_stock[i].chara_type);
										CEffectManager.SetEffect(ref this.m_eff_stock[i].eff_idx, ref this.m_eff_stock[i].eff_uniq, this.m_eff_stock[i].eff_id, vector3, identity);
										Vector3 vector4 = Vector3.zero;
										float num5 = (float)actEffectPlayData.sx + ActMain.DBGPRM.EFFPL_ADD_OFS_SX;
										float num6 = (float)actEffectPlayData.sy + ActMain.DBGPRM.EFFPL_ADD_OFS_SY;
										float num7 = (float)actEffectPlayData.sz + ActMain.DBGPRM.EFFPL_ADD_OFS_SZ;
										// The table scale plus its tuning offset is multiplied by
										// the character's effect scale.
										vector4.Set(num5 * num2, num6 * num2, num7 * num2);
										CEffectManager.SetOffsetScale(this.m_eff_stock[i].eff_id, this.m_eff_stock[i].eff_idx, this.m_eff_stock[i].eff_uniq, vector4);
										CEffectManager.SetPlaySpeed(this.m_eff_stock[i].eff_id, this.m_eff_stock[i].eff_idx, this.m_eff_stock[i].eff_uniq, actEffectPlayData.speed * num3);
										break;
									}
									default:
										ActDef.DEBUG_BREAK();
										break;
									}
								}
								else
								{
									Vector3 nodePos = this.GetNodePos(eff_node);
									Vector3 vector = nodePos - Camera.main.transform.position;
									Vector3 vector5 = vector.normalized * ((float)actEffectPlayData.global_z + ActMain.DBGPRM.EFF_ADD_GLOBAL_Z) * zp_hosei;
									nodePos += vector5;
									Quaternion nodeRotation = this.GetNodeRotation(eff_node);
									Vector3 base_pos = Vector3.zero;
									base_pos.Set(this.m_eff_stock[i].global_pos.x + (float)actEffectPlayData.off_x + ActMain.DBGPRM.EFFPL_ADD_OFS_X, this.m_eff_stock[i].global_pos.y + (float)actEffectPlayData.off_y + ActMain.DBGPRM.EFFPL_ADD_OFS_Y, this.m_eff_stock[i].global_pos.z + (float)actEffectPlayData.off_z + ActMain.DBGPRM.EFFPL_ADD_OFS_Z);
									Quaternion base_qua = nodeRotation;
									Vector3 vector3 = Vector3.zero;
									Quaternion identity = Quaternion.identity;
									this.CalcEffectPlayMatrix(ref vector3, ref identity, this.m_eff_stock[i].eff_play_id, nodePos, nodeRotation, base_pos, base_qua, 0f, CActCharaBase.FORCE_ROT_OFF, this.m_eff_stock[i].chara_type);
									CEffectManager.SetEffect(ref this.m_eff_stock[i].eff_idx, ref this.m_eff_stock[i].eff_uniq, this.m_eff_stock[i].eff_id, vector3, identity);
									Vector3 vector4 = Vector3.zero;
									float num5 = (float)actEffectPlayData.sx + ActMain.DBGPRM.EFFPL_ADD_OFS_SX;
									float num6 = (float)actEffectPlayData.sy + ActMain.DBGPRM.EFFPL_ADD_OFS_SY;
									float num7 = (float)actEffectPlayData.sz + ActMain.DBGPRM.EFFPL_ADD_OFS_SZ;
									vector4.Set(num5 * num2, num6 * num2, num7 * num2);
									CEffectManager.SetOffsetScale(this.m_eff_stock[i].eff_id, this.m_eff_stock[i].eff_idx, this.m_eff_stock[i].eff_uniq, vector4);
									CEffectManager.SetPlaySpeed(this.m_eff_stock[i].eff_id, this.m_eff_stock[i].eff_idx, this.m_eff_stock[i].eff_uniq, actEffectPlayData.speed * num3);
								}
							}
							else
							{
								Vector3 nodePos = this.GetNodePos(eff_node);
								Vector3 vector = nodePos - Camera.main.transform.position;
								Vector3 vector6 = vector.normalized * ((float)actEffectPlayData.global_z + ActMain.DBGPRM.EFF_ADD_GLOBAL_Z) * zp_hosei;
								nodePos += vector6;
								Vector3 base_pos = Vector3.zero;
								base_pos.Set(this.m_eff_stock[i].global_pos.x + (float)actEffectPlayData.off_x + ActMain.DBGPRM.EFFPL_ADD_OFS_X, this.m_eff_stock[i].global_pos.y + (float)actEffectPlayData.off_y + ActMain.DBGPRM.EFFPL_ADD_OFS_Y, this.m_eff_stock[i].global_pos.z + (float)actEffectPlayData.off_z + ActMain.DBGPRM.EFFPL_ADD_OFS_Z);
								// Positional effects turn only with the character's yaw; the
								// offset is rotated by yaw plus 180 degrees, so table offsets are
								// measured from the character's back-facing frame.
								Quaternion base_qua = Quaternion.Euler(0f, this.m_rot_y, 0f);
								Quaternion offset_qua = Quaternion.Euler(0f, 180f + this.m_rot_y, 0f);
								Vector3 vector3 = Vector3.zero;
								Quaternion identity = Quaternion.identity;
								this.CalcEffectPlayMatrix(ref vector3, ref identity, this.m_eff_stock[i].eff_play_id, nodePos, offset_qua, base_pos, base_qua, this.m_rot_y, CActCharaBase.FORCE_ROT_OFF, this.m_eff_stock[i].chara_type);
								CEffectManager.SetEffect(ref this.m_eff_stock[i].eff_idx, ref this.m_eff_stock[i].eff_uniq, this.m_eff_stock[i].eff_id, vector3, identity);
								Vector3 vector4 = Vector3.zero;
								float num5 = (float)actEffectPlayData.sx + ActMain.DBGPRM.EFFPL_ADD_OFS_SX;
								float num6 = (float)actEffectPlayData.sy + ActMain.DBGPRM.EFFPL_ADD_OFS_SY;
								float num7 = (float)actEffectPlayData.sz + ActMain.DBGPRM.EFFPL_ADD_OFS_SZ;
								vector4.Set(num5 * num2, num6 * num2, num7 * num2);
								CEffectManager.SetOffsetScale(this.m_eff_stock[i].eff_id, this.m_eff_stock[i].eff_idx, this.m_eff_stock[i].eff_uniq, vector4);
								CEffectManager.SetPlaySpeed(this.m_eff_stock[i].eff_id, this.m_eff_stock[i].eff_idx, this.m_eff_stock[i].eff_uniq, actEffectPlayData.speed * num3);
							}
						}
						else
						{
							// Global effects sit at the stored position plus the table offset,
							// with no node and no rotation.
							Vector3 vector7 = Vector3.zero;
							vector7.Set(this.m_eff_stock[i].global_pos.x + (float)actEffectPlayData.off_x + ActMain.DBGPRM.EFFPL_ADD_OFS_X, this.m_eff_stock[i].global_pos.y + (float)actEffectPlayData.off_y + ActMain.DBGPRM.EFFPL_ADD_OFS_Y, this.m_eff_stock[i].global_pos.z + (float)actEffectPlayData.off_z + ActMain.DBGPRM.EFFPL_ADD_OFS_Z);
							Vector3 vector8 = Vector3.zero;
							Quaternion identity2 = Quaternion.identity;
							this.CalcEffectPlayMatrix(ref vector8, ref identity2, this.m_eff_stock[i].eff_play_id, Vector3.zero, Quaternion.identity, vector7, Quaternion.identity, 0f, CActCharaBase.FORCE_ROT_OFF, this.m_eff_stock[i].chara_type);
							CEffectManager.SetEffect(ref this.m_eff_stock[i].eff_idx, ref this.m_eff_stock[i].eff_uniq, this.m_eff_stock[i].eff_id, vector8, identity2);
							float sx = (float)actEffectPlayData.sx + ActMain.DBGPRM.EFFPL_ADD_OFS_SX;
							float sy = (float)actEffectPlayData.sy + ActMain.DBGPRM.EFFPL_ADD_OFS_SY;
							float sz = (float)actEffectPlayData.sz + ActMain.DBGPRM.EFFPL_ADD_OFS_SZ;
							Vector3 s = new Vector3(sx * num2, sy * num2, sz * num2);
							CEffectManager.SetOffsetScale(this.m_eff_stock[i].eff_id, this.m_eff_stock[i].eff_idx, this.m_eff_stock[i].eff_uniq, s);
							CEffectManager.SetPlaySpeed(this.m_eff_stock[i].eff_id, this.m_eff_stock[i].eff_idx, this.m_eff_stock[i].eff_uniq, actEffectPlayData.speed * num3);
						}
						// The slot enters PLAY in the same call, so the block below already
						// updates the new effect.
						this.m_eff_stock[i].state = ACT_EFF_PLAY_STATE.PLAY;
					}
				}
				if (this.m_eff_stock[i].state == ACT_EFF_PLAY_STATE.PLAY)
				{
					ACT_NODE_TYPE eff_node_type = actEffectPlayData.eff_node_type;
					if (eff_node_type != ACT_NODE_TYPE.GLOBAL)
					{
						if (eff_node_type != ACT_NODE_TYPE.POS)
						{
							if (eff_node_type != ACT_NODE_TYPE.MATRIX)
							{
								// POS_SET and MATRIX_SET effects are left where they were created;
								// other unknown anchor types hit the break hook.
								if (eff_node_type != ACT_NODE_TYPE.POS_SET)
								{
									if (eff_node_type != ACT_NODE_TYPE.MATRIX_SET)
									{
										ActDef.DEBUG_BREAK();
									}
								}
							}
							else
							{
								Vector3 nodePos = this.GetNodePos(eff_node);
								Vector3 vector = nodePos - Camera.main.transform.position;
								Vector3 vector9 = vector.normalized * ((float)actEffectPlayData.global_z + ActMain.DBGPRM.EFF_ADD_GLOBAL_Z) * zp_hosei;
								nodePos += vector9;
								Quaternion nodeRotation = this.GetNodeRotation(eff_node);
								Vector3 base_pos = Vector3.zero;
								base_pos.Set(this.m_eff_stock[i].global_pos.x + (float)actEffectPlayData.off_x + ActMain.DBGPRM.EFFPL_ADD_OFS_X, this.m_eff_stock[i].global_pos.y + (float)actEffectPlayData.off_y + ActMain.DBGPRM.EFFPL_ADD_OFS_Y, this.m_eff_stock[i].global_pos.z + (float)actEffectPlayData.off_z + ActMain.DBGPRM.EFFPL_ADD_OFS_Z);
								Quaternion base_qua = nodeRotation;
								Vector3 vector3 = Vector3.zero;
								Quaternion quaternion = Quaternion.identity;
								this.CalcEffectPlayMatrix(ref vector3, ref quaternion, this.m_eff_stock[i].eff_play_id, nodePos, nodeRotation, base_pos, base_qua, 0f, CActCharaBase.FORCE_ROT_OFF, this.m_eff_stock[i].chara_type);
								CEffectManager.SetPosRot(this.m_eff_stock[i].eff_id, this.m_eff_stock[i].eff_idx, this.m_eff_stock[i].eff_uniq, vector3, quaternion);
							}
						}
						else
						{
							Vector3 nodePos = this.GetNodePos(eff_node);
							Vector3 vector = nodePos - Camera.main.transform.position;
							Vector3 vector10 = vector.normalized * ((float)actEffectPlayData.global_z + ActMain.DBGPRM.EFF_ADD_GLOBAL_Z) * zp_hosei;
							nodePos += vector10;
							Vector3 base_pos = Vector3.zero;
							base_pos.Set(this.m_eff_stock[i].global_pos.x + (float)actEffectPlayData.off_x + ActMain.DBGPRM.EFFPL_ADD_OFS_X, this.m_eff_stock[i].global_pos.y + (float)actEffectPlayData.off_y + ActMain.DBGPRM.EFFPL_ADD_OFS_Y, this.m_eff_stock[i].global_pos.z + (float)actEffectPlayData.off_z + ActMain.DBGPRM.EFFPL_ADD_OFS_Z);
							Quaternion base_qua = Quaternion.Euler(0f, this.m_rot_y, 0f);
							Quaternion offset_qua = Quaternion.Euler(0f, 180f + this.m_rot_y, 0f);
							Vector3 vector3 = Vector3.zero;
							Quaternion quaternion = Quaternion.identity;
							this.CalcEffectPlayMatrix(ref vector3, ref quaternion, this.m_eff_stock[i].eff_play_id, nodePos, offset_qua, base_pos, base_qua, this.m_rot_y, CActCharaBase.FORCE_ROT_OFF, this.m_eff_stock[i].chara_type);
							CEffectManager.SetPosRot(this.m_eff_stock[i].eff_id, this.m_eff_stock[i].eff_idx, this.m_eff_stock[i].eff_uniq, vector3, quaternion);
						}
					}
					else
					{
						Vector3 vector11 = Vector3.zero;
						vector11.Set(this.m_eff_stock[i].global_pos.x + (float)actEffectPlayData.off_x + ActMain.DBGPRM.EFFPL_ADD_OFS_X, this.m_eff_stock[i].global_pos.y + (float)actEffectPlayData.off_y + ActMain.DBGPRM.EFFPL_ADD_OFS_Y, this.m_eff_stock[i].global_pos.z + (float)actEffectPlayData.off_z + ActMain.DBGPRM.EFFPL_ADD_OFS_Z);
						Vector3 vector12 = Vector3.zero;
						Quaternion quaternion2 = Quaternion.identity;
						this.CalcEffectPlayMatrix(ref vector12, ref quaternion2, this.m_eff_stock[i].eff_play_id, Vector3.zero, Quaternion.identity, vector11, Quaternion.identity, 0f, CActCharaBase.FORCE_ROT_OFF, this.m_eff_stock[i].chara_type);
						CEffectManager.SetPos(this.m_eff_stock[i].eff_id, this.m_eff_stock[i].eff_idx, this.m_eff_stock[i].eff_uniq, vector12);
					}
					int num8 = 0;
					// An end frame of 0 means the effect runs until the manager reports that it
					// has finished.
					if (actEffectPlayData.eff_end_frame != 0 && this.m_eff_stock[i].frame >= (float)(actEffectPlayData.eff_end_frame + ActMain.DBGPRM.EFFPL_ADD_END_FRAME))
					{
						// EndEffect is skipped if the effect has already ended, and the slot is
						// freed in either case.
						if (!CEffectManager.IsEndEffect(this.m_eff_stock[i].eff_id, this.m_eff_stock[i].eff_idx, this.m_eff_stock[i].eff_uniq))
						{
							CEffectManager.EndEffect(this.m_eff_stock[i].eff_id, this.m_eff_stock[i].eff_idx, this.m_eff_stock[i].eff_uniq, actEffectPlayData.fade);
						}
						num8 = 1;
					}
					else if (CEffectManager.IsEndEffect(this.m_eff_stock[i].eff_id, this.m_eff_stock[i].eff_idx, this.m_eff_stock[i].eff_uniq))
					{
						num8 = 1;
					}
					if (num8 == 1)
					{
						this.m_eff_stock[i].Clear();
					}
				}
				// The frame counter stands still while the character is stopped, stunned or asleep
				// (time slots 1, 2 and 3).
				if (this.m_eff_stock[i].eff_play_id != -1 && this.m_st_change_time[2] <= 0 && this.m_st_change_time[1] <= 0 && this.m_st_change_time[3] <= 0)
				{
					float num9 = num;
					if (this.m_st_change_rate[4] < 1f)
					{
						num9 = this.m_st_change_rate[4] * num;
					}
					// The counter runs at 30 per second times the motion rate. Example: at 60 fps
					// and rate 1, it gains 0.5 per frame; with a slow of 0.5, it gains 0.25.
					this.m_eff_stock[i].frame += num9 * Time.deltaTime * 30f;
				}
			}
		}
	}

	/// <summary>
	/// Ends and frees every slot that holds this effect-play id, whatever character type it was
	/// queued under, using the table's fade time.
	/// </summary>
	public void EndEffectPlay(int eff_play_id)
	{
		for (int i = 0; i < CActCharaBase.ACT_EFF_PLAY_CHARA_MAX; i++)
		{
			if (this.m_eff_stock[i].eff_play_id == eff_play_id)
			{
				ActEffectPlayData actEffectPlayData = CActCharaBase.GetActEffectPlayData(this.m_eff_stock[i].chara_type, this.m_eff_stock[i].eff_play_id);
				if (actEffectPlayData != null)
				{
					CEffectManager.EndEffect(this.m_eff_stock[i].eff_id, this.m_eff_stock[i].eff_idx, this.m_eff_stock[i].eff_uniq, actEffectPlayData.fade);
					this.m_eff_stock[i].Clear();
				}
			}
		}
	}

	/// <summary>
	/// Ends and frees every slot whose data lookup succeeds; other slots are left as they are.
	/// </summary>
	public void EndEffectPlayAll()
	{
		for (int i = 0; i < CActCharaBase.ACT_EFF_PLAY_CHARA_MAX; i++)
		{
			ActEffectPlayData actEffectPlayData = CActCharaBase.GetActEffectPlayData(this.m_eff_stock[i].chara_type, this.m_eff_stock[i].eff_play_id);
			if (actEffectPlayData != null)
			{
				CEffectManager.EndEffect(this.m_eff_stock[i].eff_id, this.m_eff_stock[i].eff_idx, this.m_eff_stock[i].eff_uniq, actEffectPlayData.fade);
				this.m_eff_stock[i].Clear();
			}
		}
	}

	/// <summary>
	/// Ends every active status of the given special kind, and with it any effect that it owns,
	/// then resets the entry to free. The rates are not recomputed until the next ExecStatus.
	/// </summary>
	public void EndStatusChangeType(ACT_ST_SPECIAL special)
	{
		for (int i = 0; i < CActCharaBase.ACT_STATUS_COUNT_MAX; i++)
		{
			if (this.m_status_change[i].id != ACT_STATUS_CHANGE.NONE)
			{
				ActStatusChangeData actStatusChangeData = ActLoadData.GetActStatusChangeData(this.m_status_change[i].id);
				if (actStatusChangeData.special == special)
				{
					int eff_play_idx = this.m_status_change[i].eff_play_idx;
					if (eff_play_idx != -1)
					{
						// The effect slot may already be free if the effect ended on its own;
						// EndEffect is skipped then, but the slot is cleared regardless.
						if (this.m_eff_stock[eff_play_idx].eff_play_id != -1)
						{
							float fade = 0f;
							ActEffectPlayData actEffectPlayData = CActCharaBase.GetActEffectPlayData(this.m_chara_type, this.m_eff_stock[eff_play_idx].eff_play_id);
							if (actEffectPlayData != null)
							{
								fade = actEffectPlayData.fade;
							}
							CEffectManager.EndEffect(this.m_eff_stock[eff_play_idx].eff_id, this.m_eff_stock[eff_play_idx].eff_idx, this.m_eff_stock[eff_play_idx].eff_uniq, fade);
						}
						this.m_eff_stock[eff_play_idx].Clear();
					}
					this.m_status_change[i].id = ACT_STATUS_CHANGE.NONE;
					this.m_status_change[i].time = 0f;
					this.m_status_change[i].wait_time = 0f;
					this.m_status_change[i].gap_count = 0f;
					this.m_status_change[i].eff_play_idx = -1;
				}
			}
		}
	}

	/// <summary>
	/// Ends the status in slot idx, which must be 0 to 29, and its effect; a free slot is left
	/// untouched.
	/// </summary>
	public void EndStatusChange(int idx)
	{
		if (this.m_status_change[idx].id != ACT_STATUS_CHANGE.NONE)
		{
			int eff_play_idx = this.m_status_change[idx].eff_play_idx;
			if (eff_play_idx != -1)
			{
				if (this.m_eff_stock[eff_play_idx].eff_play_id != -1)
				{
					float fade = 0f;
					ActEffectPlayData actEffectPlayData = CActCharaBase.GetActEffectPlayData(this.m_chara_type, this.m_eff_stock[eff_play_idx].eff_play_id);
					if (actEffectPlayData != null)
					{
						fade = actEffectPlayData.fade;
					}
					CEffectManager.EndEffect(this.m_eff_stock[eff_play_idx].eff_id, this.m_eff_stock[eff_play_idx].eff_idx, this.m_eff_stock[eff_play_idx].eff_uniq, fade);
				}
				this.m_eff_stock[eff_play_idx].Clear();
			}
			this.m_status_change[idx].id = ACT_STATUS_CHANGE.NONE;
			this.m_status_change[idx].time = 0f;
			this.m_status_change[idx].wait_time = 0f;
			this.m_status_change[idx].gap_count = 0f;
			this.m_status_change[idx].eff_play_idx = -1;
		}
	}

	/// <summary>
	/// Ends every status entry, then resets all time slots to 0 and all rates to 1. ExecStatus sets
	/// the enchant slots 23 to 28 back to 0 when it next rebuilds them.
	/// </summary>
	public void StatusChangeAllClear()
	{
		for (int i = 0; i < CActCharaBase.ACT_STATUS_COUNT_MAX; i++)
		{
			this.EndStatusChange(i);
		}
		for (int i = 0; i < 29; i++)
		{
			this.m_st_change_time[i] = 0;
			this.m_st_change_rate[i] = 1f;
		}
	}

	/// <summary>
	/// Ends only the status entries whose icon type is an ailment or a reduction (poison,
	/// paralysis, sleep, freeze, curse, stun, burn, anger, capture, stop and the three downs);
	/// increases and the plus types are kept. All rate slots are then reset to neutral, as in
	/// StatusChangeAllClear.
	/// </summary>
	public void StatusChangeDownClear()
	{
		for (int i = 0; i < CActCharaBase.ACT_STATUS_COUNT_MAX; i++)
		{
			if (this.m_status_change[i].id != ACT_STATUS_CHANGE.NONE)
			{
				ActStatusChangeData actStatusChangeData = ActLoadData.GetActStatusChangeData(this.m_status_change[i].id);
				bool flag = false;
				switch (actStatusChangeData.type)
				{
				case ACT_ST_ICON_TYPE.NONE:
					break;
				case ACT_ST_ICON_TYPE.POISON:
					flag = true;
					break;
				case ACT_ST_ICON_TYPE.PARALYSIS:
					flag = true;
					break;
				case ACT_ST_ICON_TYPE.SLEEP:
					flag = true;
					break;
				case ACT_ST_ICON_TYPE.FREEZE:
					flag = true;
					break;
				case ACT_ST_ICON_TYPE.CURSE:
					flag = true;
					break;
				case ACT_ST_ICON_TYPE.STUN:
					flag = true;
					break;
				case ACT_ST_ICON_TYPE.BURN:
					flag = true;
					break;
				case ACT_ST_ICON_TYPE.ANGER:
					flag = true;
					break;
				case ACT_ST_ICON_TYPE.CAPTURE:
					flag = true;
					break;
				case ACT_ST_ICON_TYPE.STOP:
					flag = true;
					break;
				case ACT_ST_ICON_TYPE.AT_UP:
					break;
				case ACT_ST_ICON_TYPE.DF_UP:
					break;
				case ACT_ST_ICON_TYPE.MV_UP:
					break;
				case ACT_ST_ICON_TYPE.AT_DOWN:
					flag = true;
					break;
				case ACT_ST_ICON_TYPE.DF_DOWN:
					flag = true;
					break;
				case ACT_ST_ICON_TYPE.MV_DOWN:
					flag = true;
					break;
				case ACT_ST_ICON_TYPE.HPSP_PLUS:
					break;
				case ACT_ST_ICON_TYPE.DF_PLUS:
					break;
				default:
					ActDef.DEBUG_BREAK();
					break;
				}
				if (flag)
				{
					this.EndStatusChange(i);
				}
			}
		}
		for (int i = 0; i < 29; i++)
		{
			this.m_st_change_time[i] = 0;
			this.m_st_change_rate[i] = 1f;
		}
	}

	/// <summary>
	/// Applies status id to this character and returns the slot used, or -1. Reapplying an active
	/// id refreshes it in place: its timer, bust rate and wait time are reset, its effect is
	/// restarted from frame 0 instead of being created again, and the floating text is shown again.
	/// When change_flag is set, change_time replaces the table's duration.
	/// </summary>
	public int SetStatusChange(ACT_STATUS_CHANGE id, ACT_CHARA_TYPE chara_type, float bust_rate, bool change_flag, float change_time)
	{
		if (id == ACT_STATUS_CHANGE.NONE)
		{
			return -1;
		}
		int num = -1;
		int num2 = 0;
		int eff_play_idx = -1;
		ActStatusChangeData actStatusChangeData = ActLoadData.GetActStatusChangeData(id);
		// Stagger, flinch and knockback are reactions, not stored statuses; they hit the break
		// hook and return -1.
		if (actStatusChangeData.special == ACT_ST_SPECIAL.STAGGER || actStatusChangeData.special == ACT_ST_SPECIAL.FLINCH || actStatusChangeData.special == ACT_ST_SPECIAL.KB)
		{
			ActDef.DEBUG_BREAK();
		}
		else if (id == ACT_STATUS_CHANGE.PL_CLEAR_DEBUFF)
		{
			this.StatusChangeDownClear();
			ActMain.m_ui.SetStatusChangeMoji(this.m_model.m_pos, actStatusChangeData.moji);
		}
		else
		{
			for (int i = 0; i < CActCharaBase.ACT_STATUS_COUNT_MAX; i++)
			{
				// An existing entry with the same id is preferred anywhere in the table; otherwise
				// the first empty slot is used.
				if (this.m_status_change[i].id == id)
				{
					num = i;
					num2 = 1;
					eff_play_idx = this.m_status_change[num].eff_play_idx;
					break;
				}
				if (this.m_status_change[i].id == ACT_STATUS_CHANGE.NONE && num == -1)
				{
					num = i;
				}
			}
			// When all 30 slots hold other statuses, nothing is applied and -1 is returned after
			// the break hook.
			if (num != -1)
			{
				this.m_status_change[num].id = id;
				this.m_status_change[num].time = actStatusChangeData.time;
				this.m_status_change[num].gap_count = 0f;
				this.m_status_change[num].eff_play_idx = -1;
				this.m_status_change[num].bust_rate = bust_rate;
				this.m_status_change[num].wait_time = actStatusChangeData.wait_time;
				if (change_flag)
				{
					this.m_status_change[num].time = change_time;
				}
				ActMain.m_ui.SetStatusChangeMoji(this.m_model.m_pos, actStatusChangeData.moji);
				if (actStatusChangeData.eff != -1)
				{
					// A new entry, or a refreshed one whose effect was not created, gets a new
					// effect-play slot; this can itself be -1 if the effect pool is full.
					if (num2 == 0 || eff_play_idx == -1)
					{
						this.m_status_change[num].eff_play_idx = this.SetEffectPlay((int)actStatusChangeData.eff, chara_type, CActCharaBase.ACT_MOT_EFF_PLAY_ALL_OK, Vector3.zero, ACT_NODE.NONE);
					}
					else
					{
						this.m_status_change[num].eff_play_idx = eff_play_idx;
						this.m_eff_stock[eff_play_idx].frame = 0f;
					}
				}
			}
			else
			{
				ActDef.DEBUG_BREAK();
			}
		}
		return num;
	}

	/// <summary>
	/// Ends and frees every effect slot that is tied to a motion, meaning any mot_state other than
	/// ALL_OK; forced effects and status effects, which use ALL_OK, survive.
	/// </summary>
	public void ClearEffectPlay()
	{
		for (int i = 0; i < CActCharaBase.ACT_EFF_PLAY_CHARA_MAX; i++)
		{
			if (this.m_eff_stock[i].mot_state != CActCharaBase.ACT_MOT_EFF_PLAY_ALL_OK)
			{
				if (this.m_eff_stock[i].eff_play_id != -1)
				{
					float fade = 0f;
					ActEffectPlayData actEffectPlayData = CActCharaBase.GetActEffectPlayData(this.m_chara_type, this.m_eff_stock[i].eff_play_id);
					if (actEffectPlayData != null)
					{
						fade = actEffectPlayData.fade;
					}
					CEffectManager.EndEffect(this.m_eff_stock[i].eff_id, this.m_eff_stock[i].eff_idx, this.m_eff_stock[i].eff_uniq, fade);
				}
				this.m_eff_stock[i].Clear();
			}
		}
	}

	/// <summary>
	/// Computes the damage of one hit as a base amount and a separate random part, plus the damage
	/// type. The attack's front or back multiplier scales attack power minus 90% of defence, and a
	/// critical multiplies that by 2.5. Then it adds status resistance for self-hits, element bonus
	/// and weakness, and a clamp to plus or minus 9999. Example: attack 100, defence 50 and
	/// multiplier 1 give 100 * (1 - 0.45) = 55, and the random part is 5.5 minus a roll from 0 to
	/// 10.
	/// </summary>
	public void CalcDamagePoint(ref ACT_DAMAGE_TYPE out_damage_type, ref int out_damage, ref int out_damage_rand, ActDamageCalcAtData calc_at_data, ActDamageCalcDfData calc_df_data)
	{
		float num = 0f;
		float num2 = 0f;
		out_damage = 0;
		out_damage_rand = 0;
		out_damage_type = ACT_DAMAGE_TYPE.MISS;
		ACT_AT_DAMAGE_TYPE at_damage_type = calc_at_data.hit_data.at_damage_type;
		float num3;
		// front_damage and back_damage are multipliers for where the hit lands; GetFrontBackType
		// chooses between them.
		if (calc_at_data.fb_type == ACT_FB_TYPE.FRONT)
		{
			num3 = calc_at_data.hit_data.front_damage;
		}
		else
		{
			num3 = calc_at_data.hit_data.back_damage;
		}
		// An integer-typed attack skill replaces the hit multiplier with a percentage of it: 150
		// makes 1.0 into 1.5.
		if (calc_at_data.skill_change_tgt == ACT_SKILL_CHANGE_TGT.ATTACK && calc_at_data.skill_num_type == ACT_SKILL_NUM_TYPE.SEISUU)
		{
			num3 *= (float)calc_at_data.skill_effect * 0.01f;
		}
		float num4 = (float)calc_at_data.param.hit;
		float num5 = (float)calc_df_data.param.dodge;
		// The critical chance in percent is scaled by the crit buff; an integer critical skill
		// sets it outright.
		float num6 = (float)calc_at_data.param.critical * calc_at_data.buff_data.cr_buff;
		if (calc_at_data.skill_change_tgt == ACT_SKILL_CHANGE_TGT.CRITICAL && calc_at_data.skill_num_type == ACT_SKILL_NUM_TYPE.SEISUU)
		{
			num6 = (float)calc_at_data.skill_effect;
		}
		int num7 = ActDef.ACT_RAND_I() % 100;
		float num8 = 1f;
		bool flag = false;
		// A character hitting itself (the MY types) never scores a critical.
		if (calc_at_data.hit_chara_type != ACT_CHARA_TYPE.MY_PLAYER && calc_at_data.hit_chara_type != ACT_CHARA_TYPE.MY_ENEMY && calc_at_data.hit_chara_type != ACT_CHARA_TYPE.MY_ENEMY_BOSS && (float)num7 < num6)
		{
			num8 = 2.5f;
			flag = true;
		}
		// The hit rate is hit minus dodge plus 50, clamped to 5 to 100 when a player is hit and to
		// 50 to 100 otherwise.
		float num9 = num4 - num5 + 50f;
		if (calc_at_data.hit_chara_type == ACT_CHARA_TYPE.PLAYER)
		{
			num9 = ActDef.Clampf(num9, 5f, 100f);
		}
		else
		{
			num9 = ActDef.Clampf(num9, 50f, 100f);
		}
		int num10 = ActDef.ACT_RAND_I() % 100;
		num4 = 100f;
		// num10 is set to 0 here, and num9 is at least 5, so the hit branch below is taken
		// whenever the KAWARIMI branch is not.
		num10 = 0;
		int num11 = ActDef.ACT_RAND_I() % 100;
		int num12 = 0;
		if (this.m_chara_type == ACT_CHARA_TYPE.PLAYER && this.m_job == 0)
		{
			num12 = 0;
		}
		float num13 = 1f;
		// The killer bonus adds the attacker's percentage for the target's family: 20 makes the
		// multiplier 1.2.
		if (calc_at_data.family != ACT_EN_FAMILY.NONE)
		{
			num13 += (float)calc_at_data.slot_data.killer_hosei[(int)calc_at_data.family] * 0.01f;
		}
		if (num11 < num12 && calc_at_data.hit_data.no_kawarimi == 0)
		{
			out_damage_type = ACT_DAMAGE_TYPE.KAWARIMI;
		}
		else if (num10 < num9 || calc_at_data.hit_data.damage_hit == ACT_DAMAGE_HIT.FORCE_HIT || calc_at_data.hit_data.damage_hit == ACT_DAMAGE_HIT.FORCE_HIT_MUTEKI)
		{
			float num14 = 0f;
			float num15 = 0f;
			if (at_damage_type == ACT_AT_DAMAGE_TYPE.PHYSICAL)
			{
				// Physical and no-guard physical use the same attack and defence, and each
				// combines base stat, weapon and gear bonuses with the physical and all-round
				// buffs.
				num14 = ((float)calc_at_data.param.physical_at + calc_at_data.buff_data.at_buki + calc_at_data.buff_data.at_soubi) * calc_at_data.buff_data.phy_at_buff * num13 * calc_at_data.bust_rate * calc_at_data.buff_data.all_at_buff;
				num15 = ((float)calc_df_data.param.physical_df + calc_df_data.buff_data.df_tate + calc_df_data.buff_data.df_soubi) * calc_df_data.buff_data.phy_df_buff * calc_df_data.buff_data.all_df_buff;
			}
			else if (at_damage_type == ACT_AT_DAMAGE_TYPE.MAGIC)
			{
				num14 = ((float)calc_at_data.param.magic_at + calc_at_data.buff_data.at_buki + calc_at_data.buff_data.at_soubi) * calc_at_data.buff_data.mgc_at_buff * num13 * calc_at_data.bust_rate * calc_at_data.buff_data.all_at_buff;
				num15 = ((float)calc_df_data.param.magic_df + calc_df_data.buff_data.df_tate + calc_df_data.buff_data.df_soubi) * calc_df_data.buff_data.mgc_df_buff * calc_df_data.buff_data.all_df_buff;
			}
			else if (at_damage_type == ACT_AT_DAMAGE_TYPE.HEAL)
			{
				num14 = ((float)calc_at_data.param.magic_at + calc_at_data.buff_data.at_buki + calc_at_data.buff_data.at_soubi) * calc_at_data.buff_data.hl_buff * calc_at_data.bust_rate;
				num15 = 0f;
			}
			else if (at_damage_type == ACT_AT_DAMAGE_TYPE.NOGRD_PHYSICAL)
			{
				num14 = ((float)calc_at_data.param.physical_at + calc_at_data.buff_data.at_buki + calc_at_data.buff_data.at_soubi) * calc_at_data.buff_data.phy_at_buff * num13 * calc_at_data.bust_rate * calc_at_data.buff_data.all_at_buff;
				num15 = ((float)calc_df_data.param.physical_df + calc_df_data.buff_data.df_tate + calc_df_data.buff_data.df_soubi) * calc_df_data.buff_data.phy_df_buff * calc_df_data.buff_data.all_df_buff;
			}
			else if (at_damage_type != ACT_AT_DAMAGE_TYPE.LOST_HP && at_damage_type != ACT_AT_DAMAGE_TYPE.LOST_PERSENT_HP_GOD)
			{
				ActDef.DEBUG_BREAK();
			}
			// Healing uses the magic attack with no defence and is raised by the hp_rcv
			// percentage.
			if (at_damage_type == ACT_AT_DAMAGE_TYPE.HEAL)
			{
				float num16 = 1f + calc_at_data.hp_rcv * 0.01f;
				num = num14 * (1f - num15 * 0.9f / num14) * num3 * num16;
				num2 = num * 0.1f;
				out_damage_type = ACT_DAMAGE_TYPE.NORMAL;
			}
			else if (at_damage_type == ACT_AT_DAMAGE_TYPE.LOST_HP)
			{
				// LOST_HP deals the multiplier itself as fixed damage, with a random part of 10%
				// of it minus a roll below 20% of it (at least 1).
				num = num3;
				int num17 = (int)(num3 * 0.2f);
				if (num17 <= 0)
				{
					num17 = 1;
				}
				num2 = num3 * 0.1f - (float)(ActDef.ACT_RAND_I() % num17);
				out_damage_type = ACT_DAMAGE_TYPE.NORMAL;
			}
			else if (at_damage_type == ACT_AT_DAMAGE_TYPE.LOST_PERSENT_HP_GOD)
			{
				// LOST_PERSENT_HP_GOD deals the given percentage of the target's HP: hp 2000 and
				// 10 give 200.
				num = calc_df_data.param.hp * num3 * 0.01f;
				num2 = 0f;
				out_damage_type = ACT_DAMAGE_TYPE.NORMAL;
			}
			else
			{
				// When defence is higher than attack, the damage drops to 5% of attack times the
				// multiplier and the critical. Example: attack 40 and multiplier 1 give 2.
				if (num14 < num15)
				{
					num = num14 * num3 * num8 * 0.05f;
					if (num < 0f)
					{
						num = 1f;
					}
					// The random range is at least 1, so the modulo below never divides by 0.
					int num18 = (int)(num14 * num3 * num8 * 0.05f * 0.2f);
					if (num18 <= 0)
					{
						num18 = 1;
					}
					num2 = num14 * num3 * 0.05f * 0.1f - (float)(ActDef.ACT_RAND_I() % num18);
					out_damage_type = ACT_DAMAGE_TYPE.NORMAL;
				}
				else
				{
					// An attack power of 0 or below leaves the damage at 0 but still counts as a
					// NORMAL hit.
					if (num14 > 0f)
					{
						num = num14 * (1f - num15 * 0.9f / num14) * num3 * num8;
						int num19 = (int)(num * 0.2f);
						if (num19 <= 0)
						{
							num19 = 1;
						}
						num2 = num * 0.1f - (float)(ActDef.ACT_RAND_I() % num19);
					}
					out_damage_type = ACT_DAMAGE_TYPE.NORMAL;
				}
				if (at_damage_type == ACT_AT_DAMAGE_TYPE.NOGRD_PHYSICAL)
				{
					// No-guard damage is multiplied by one more than the number of distinct status
					// icon types on the character whose damage this method computes, so three
					// kinds give 4x.
					int statusIconTypeCount = this.GetStatusIconTypeCount();
					num *= (float)(statusIconTypeCount + 1);
				}
				// A roll that would be critical is reported only if it did damage.
				if (flag && num != 0f)
				{
					out_damage_type = ACT_DAMAGE_TYPE.CRITICAL;
				}
			}
			float num20 = 0f;
			// When the attacker hits itself with poison or burn, that ailment's durability
			// percentage lowers both parts: 40 leaves 60%.
			if (calc_at_data.hit_chara_type == ACT_CHARA_TYPE.MY_PLAYER || calc_at_data.hit_chara_type == ACT_CHARA_TYPE.MY_ENEMY || calc_at_data.hit_chara_type == ACT_CHARA_TYPE.MY_ENEMY_BOSS)
			{
				if (calc_at_data.hit_data.status1 == ACT_ST_PARAM.POISON || calc_at_data.hit_data.status2 == ACT_ST_PARAM.POISON)
				{
					num20 = (float)calc_df_data.slot_data.st_param.durability[1];
				}
				else if (calc_at_data.hit_data.status1 == ACT_ST_PARAM.BURN || calc_at_data.hit_data.status2 == ACT_ST_PARAM.BURN)
				{
					num20 = (float)calc_df_data.slot_data.st_param.durability[7];
				}
			}
			float num21 = (100f - num20) / 100f;
			num *= num21;
			num2 *= num21;
		}
		int num22 = 0;
		// A hit with an element gets an extra of damage times (the attacker's element bonus times
		// the element buff, plus the target's weakness, plus the hit's own element value times the
		// buff) / 200. Example: 55 with 20, 20 and 60 gives 27. Any weakness above 0 turns NORMAL
		// into WEEK and CRITICAL into WEEK_CRITICAL.
		if (calc_at_data.hit_data.attri != ACT_ATTRIBUTE.NONE)
		{
			int attri = (int)calc_at_data.hit_data.attri;
			int num23 = (int)((float)calc_at_data.hit_data.attri_val * calc_at_data.buff_data.attri_buff);
			num22 = (int)(num * ((float)calc_at_data.slot_data.attribute.add_val[attri] * calc_at_data.buff_data.attri_buff + (float)calc_df_data.slot_data.attribute.week_val[attri] + (float)num23) / 200f);
			if (calc_df_data.slot_data.attribute.week_val[attri] > 0)
			{
				if (out_damage_type == ACT_DAMAGE_TYPE.CRITICAL)
				{
					out_damage_type = ACT_DAMAGE_TYPE.WEEK_CRITICAL;
				}
				else if (out_damage_type == ACT_DAMAGE_TYPE.NORMAL)
				{
					out_damage_type = ACT_DAMAGE_TYPE.WEEK;
				}
			}
		}
		else
		{
			// Without an element on the hit, the attacker's gear elements are used: each of the
			// four elements gets its own extra by the same formula, the largest one is used, and
			// the weakness of that element decides the WEEK upgrade.
			bool flag2 = false;
			int num24 = -1;
			int num25 = 0;
			for (int i = 0; i < 4; i++)
			{
				if (calc_at_data.slot_data.attribute.add_val[i] > 0)
				{
					flag2 = true;
					if (num24 == -1 || (float)num25 < (float)calc_at_data.slot_data.attribute.add_val[i] * calc_at_data.buff_data.attri_buff)
					{
						num24 = i;
						num25 = (int)((float)calc_at_data.slot_data.attribute.add_val[i] * calc_at_data.buff_data.attri_buff);
					}
				}
			}
			if (flag2)
			{
				int[] array = new int[4];
				for (int j = 0; j < 4; j++)
				{
					array[j] = (int)(num * ((float)calc_at_data.slot_data.attribute.add_val[j] * calc_at_data.buff_data.attri_buff + (float)calc_df_data.slot_data.attribute.week_val[j]) / 200f);
				}
				num22 = array[0];
				bool flag3 = true;
				int num26 = -1;
				int num27 = 0;
				for (int k = 0; k < 4; k++)
				{
					if (num26 == -1 || num27 < array[k])
					{
						num26 = k;
						num27 = array[k];
					}
					if (num22 != array[k])
					{
						flag3 = false;
					}
				}
				if (flag3)
				{
					num22 = num27;
				}
				else
				{
					num22 = num27;
				}
				if (calc_df_data.slot_data.attribute.week_val[num26] > 0)
				{
					if (out_damage_type == ACT_DAMAGE_TYPE.CRITICAL)
					{
						out_damage_type = ACT_DAMAGE_TYPE.WEEK_CRITICAL;
					}
					else if (out_damage_type == ACT_DAMAGE_TYPE.NORMAL)
					{
						out_damage_type = ACT_DAMAGE_TYPE.WEEK;
					}
				}
			}
		}
		if (calc_at_data.hit_chara_type == ACT_CHARA_TYPE.PLAYER || calc_at_data.hit_chara_type == ACT_CHARA_TYPE.MY_PLAYER)
		{
			// For the listed hit ids hitting a player, the damage becomes minus hp_auto, so the
			// hit heals by that amount with no random part.
			if (calc_at_data.hit_id == 426 || calc_at_data.hit_id == 451 || calc_at_data.hit_id == 452 || calc_at_data.hit_id == 453 || calc_at_data.hit_id == 454 || calc_at_data.hit_id == 455)
			{
				num = (float)(-(float)calc_at_data.hp_auto);
				num2 = 0f;
			}
		}
		// The element extra varies randomly between 90% and 109% before it is added to the base
		// damage.
		num22 = (int)((float)num22 * (0.9f + (float)(ActDef.ACT_RAND_I() % 20) * 0.01f));
		num += (float)num22;
		// The sum of both parts is clamped to plus or minus 9999, and the random part is dropped
		// when clamped.
		if (num + num2 > 9999f)
		{
			num = 9999f;
			num2 = 0f;
		}
		else if (num + num2 < -9999f)
		{
			num = -9999f;
			num2 = 0f;
		}
		out_damage = (int)num;
		out_damage_rand = (int)num2;
	}

	/// <summary>
	/// Copies this frame's rate slots into m_buff, which CalcDamagePoint, CalcStParam and
	/// CalcAttackStParamVal read. The gear and weapon bonuses are zeroed here; the enchant and
	/// armor amounts are truncated to ints.
	/// </summary>
	public void SetBuff()
	{
		this.m_buff.at_buki = 0f;
		this.m_buff.at_soubi = 0f;
		this.m_buff.df_tate = 0f;
		this.m_buff.df_soubi = 0f;
		this.m_buff.phy_at_buff = this.m_st_change_rate[7];
		this.m_buff.phy_df_buff = this.m_st_change_rate[8];
		this.m_buff.mgc_at_buff = this.m_st_change_rate[9];
		this.m_buff.mgc_df_buff = this.m_st_change_rate[10];
		this.m_buff.cr_buff = this.m_st_change_rate[11];
		this.m_buff.hl_buff = this.m_st_change_rate[14];
		this.m_buff.sp_speed = this.m_st_change_rate[16];
		this.m_buff.sp_keigen = this.m_st_change_rate[15];
		this.m_buff.all_at_buff = this.m_st_change_rate[20];
		this.m_buff.all_df_buff = this.m_st_change_rate[21];
		this.m_buff.attri_buff = this.m_st_change_rate[22];
		this.m_buff.enc_poison = (int)this.m_st_change_rate[23];
		this.m_buff.enc_paralysis = (int)this.m_st_change_rate[24];
		this.m_buff.enc_sleep = (int)this.m_st_change_rate[27];
		this.m_buff.enc_freeze = (int)this.m_st_change_rate[25];
		this.m_buff.enc_stun = (int)this.m_st_change_rate[26];
		this.m_buff.enc_burn = (int)this.m_st_change_rate[28];
		this.m_buff.armor_buff = (int)this.m_st_change_rate[13];
	}

	/// <summary>
	/// Counts how many of the first 18 icon types have at least one active status; CalcDamagePoint
	/// uses this for no-guard hits.
	/// </summary>
	public int GetStatusIconTypeCount()
	{
		int num = 0;
		for (int i = 0; i < 18; i++)
		{
			if (this.GetStatusIconCount((ACT_ST_ICON_TYPE)i) > 0)
			{
				num++;
			}
		}
		return num;
	}

	/// <summary>
	/// Counts the status entries whose table type matches; a lookup that returns null, such as for
	/// a free slot if NONE has no data, is skipped.
	/// </summary>
	public int GetStatusIconCount(ACT_ST_ICON_TYPE icon_type)
	{
		int num = 0;
		for (int i = 0; i < CActCharaBase.ACT_STATUS_COUNT_MAX; i++)
		{
			ActStatusChangeData actStatusChangeData = ActLoadData.GetActStatusChangeData(this.m_status_change[i].id);
			if (actStatusChangeData != null)
			{
				if (actStatusChangeData.type == icon_type)
				{
					num++;
				}
			}
		}
		return num;
	}

	/// <summary>
	/// Chooses the attack table by owner type, and STAGE and MY_ENEMY share the enemy table. Any
	/// other type hits the break hook and falls back to the enemy table.
	/// </summary>
	public static ActAttackData GetActAttackData(ACT_CHARA_TYPE owner_type, int at_id)
	{
		if (owner_type == ACT_CHARA_TYPE.ENEMY || owner_type == ACT_CHARA_TYPE.STAGE || owner_type == ACT_CHARA_TYPE.MY_ENEMY)
		{
			return ActLoadData.GetActAttackEnemyData((ACT_ATTACK_EN)at_id);
		}
		if (owner_type == ACT_CHARA_TYPE.ENEMY_BOSS || owner_type == ACT_CHARA_TYPE.MY_ENEMY_BOSS)
		{
			return ActLoadData.GetActAttackEnemyBossData((ACT_ATTACK_ENB)at_id);
		}
		if (owner_type == ACT_CHARA_TYPE.PLAYER || owner_type == ACT_CHARA_TYPE.MY_PLAYER)
		{
			return ActLoadData.GetActAttackPlayerData((ACT_ATTACK_PL)at_id);
		}
		ActDef.DEBUG_BREAK();
		return ActLoadData.GetActAttackEnemyData((ACT_ATTACK_EN)at_id);
	}

	/// <summary>
	/// Chooses the attack hit table with the same type routing and fallback as GetActAttackData.
	/// </summary>
	public static ActAttackHitData GetActAttackHitData(ACT_CHARA_TYPE owner_type, int at_hit_id)
	{
		if (owner_type == ACT_CHARA_TYPE.ENEMY || owner_type == ACT_CHARA_TYPE.STAGE || owner_type == ACT_CHARA_TYPE.MY_ENEMY)
		{
			return ActLoadData.GetActAttackEnemyHitData((ACT_ATTACK_EN_HIT)at_hit_id);
		}
		if (owner_type == ACT_CHARA_TYPE.ENEMY_BOSS || owner_type == ACT_CHARA_TYPE.MY_ENEMY_BOSS)
		{
			return ActLoadData.GetActAttackEnemyBossHitData((ACT_ATTACK_ENB_HIT)at_hit_id);
		}
		if (owner_type == ACT_CHARA_TYPE.PLAYER || owner_type == ACT_CHARA_TYPE.MY_PLAYER)
		{
			return ActLoadData.GetActAttackPlayerHitData((ACT_ATTACK_PL_HIT)at_hit_id);
		}
		ActDef.DEBUG_BREAK();
		return ActLoadData.GetActAttackEnemyHitData((ACT_ATTACK_EN_HIT)at_hit_id);
	}

	/// <summary>
	/// Records that this character was hit by an attack: the attacker's record counts repeated hits
	/// from the same attack_uniq and restarts at 1 for a new one. The record's timer is set to the
	/// attack's hit_gap. damage_chara_idx must be valid for the chosen array.
	/// </summary>
	public void SetDamageUniq(ActAttackData at_data, ActAttackHitData hit_data, ACT_CHARA_TYPE damage_chara_type, int damage_chara_idx, int attack_uniq)
	{
		switch (damage_chara_type)
		{
		case ACT_CHARA_TYPE.PLAYER:
			if (this.m_damage_pl[damage_chara_idx].attack_uniq == attack_uniq)
			{
				this.m_damage_pl[damage_chara_idx].count++;
			}
			else
			{
				this.m_damage_pl[damage_chara_idx].count = 1;
			}
			this.m_damage_pl[damage_chara_idx].attack_uniq = attack_uniq;
			this.m_damage_pl[damage_chara_idx].timer = at_data.hit_gap;
			break;
		case ACT_CHARA_TYPE.ENEMY:
			if (this.m_damage_en[damage_chara_idx].attack_uniq == attack_uniq)
			{
				this.m_damage_en[damage_chara_idx].count++;
			}
			else
			{
				this.m_damage_en[damage_chara_idx].count = 1;
			}
			this.m_damage_en[damage_chara_idx].attack_uniq = attack_uniq;
			this.m_damage_en[damage_chara_idx].timer = at_data.hit_gap;
			break;
		case ACT_CHARA_TYPE.ENEMY_BOSS:
			if (this.m_damage_enb[damage_chara_idx].attack_uniq == attack_uniq)
			{
				this.m_damage_enb[damage_chara_idx].count++;
			}
			else
			{
				this.m_damage_enb[damage_chara_idx].count = 1;
			}
			this.m_damage_enb[damage_chara_idx].attack_uniq = attack_uniq;
			this.m_damage_enb[damage_chara_idx].timer = at_data.hit_gap;
			break;
		case ACT_CHARA_TYPE.STAGE:
			if (this.m_damage_stg[0].attack_uniq == attack_uniq)
			{
				this.m_damage_stg[0].count++;
			}
			else
			{
				this.m_damage_stg[0].count = 1;
			}
			this.m_damage_stg[0].attack_uniq = attack_uniq;
			this.m_damage_stg[0].timer = at_data.hit_gap;
			break;
		case ACT_CHARA_TYPE.MY_PLAYER:
		case ACT_CHARA_TYPE.MY_ENEMY:
		case ACT_CHARA_TYPE.MY_ENEMY_BOSS:
			if (this.m_damage_my.attack_uniq == attack_uniq)
			{
				this.m_damage_my.count++;
			}
			else
			{
				this.m_damage_my.count = 1;
			}
			this.m_damage_my.attack_uniq = attack_uniq;
			this.m_damage_my.timer = at_data.hit_gap;
			break;
		default:
			ActDef.DEBUG_BREAK();
			break;
		}
	}

	/// <summary>
	/// Returns ability slot 0 as a raw number, without percent scaling.
	/// </summary>
	public float AddSelfCureProb()
	{
		return (float)this.m_slot_data.ability[0];
	}

	/// <summary>
	/// Ability slot 2 is a percentage cut: 25 gives a rate of 0.75.
	/// </summary>
	public float GetEnagySaveRate()
	{
		return 1f - (float)this.m_slot_data.ability[2] * 0.01f;
	}

	/// <summary>
	/// Ability slots 3 to 5 are returned as fractions: 10 gives 0.1.
	/// </summary>
	public float AddBaseBustRate()
	{
		return (float)this.m_slot_data.ability[3] * 0.01f;
	}

	public float AddExtraBustRate()
	{
		return (float)this.m_slot_data.ability[4] * 0.01f;
	}

	public float AddPassiveBustRate()
	{
		return (float)this.m_slot_data.ability[5] * 0.01f;
	}

	/// <summary>
	/// Returns ability slot 6 as a raw number.
	/// </summary>
	public float AddSabotageProb()
	{
		return (float)this.m_slot_data.ability[6];
	}

	/// <summary>
	/// Returns BACK when the two angles are less than 90 degrees apart, and FRONT otherwise.
	/// Example: 0 and 30 give a gap of -30, which is BACK.
	/// </summary>
	public ACT_FB_TYPE GetFrontBackType(float my_rot_y, float hukitobi_rot_y)
	{
		float num = CActCharaBase.CalcKakudoGap(my_rot_y, hukitobi_rot_y);
		if (num < 90f && num > -90f)
		{
			return ACT_FB_TYPE.BACK;
		}
		return ACT_FB_TYPE.FRONT;
	}

	/// <summary>
	/// Gives each new attack a new id, which SetDamageUniq uses to tell repeated hits of one attack
	/// from a new attack.
	/// </summary>
	public int SetAttackUniqInc()
	{
		this.m_attack_uniq++;
		return this.m_attack_uniq;
	}

	/// <summary>
	/// Teleports the character: the model, m_pos, the correction target and both angles are all set
	/// together, so neither the pull in Move nor the turn moves it away again.
	/// </summary>
	public virtual void Event_SET_POS(ActEventBase ev_base, ActEvent_SET_POS data)
	{
		this.m_move_speed = Vector3.zero;
		this.m_model.m_pos = data.pos;
		this.m_model.m_mdl.transform.position = data.pos;
		this.m_model.m_rot_y = data.rot_y;
		this.m_hosei_pos = data.pos;
		this.m_tgt_rot_y = data.rot_y;
		this.m_rot_y = data.rot_y;
	}

	/// <summary>
	/// Freezes motion on this character and also on the character it hit, when that one is a
	/// player, enemy or boss; stage targets only stop this character.
	/// </summary>
	public void SetHitStop(float stop_time, ACT_CHARA_TYPE damage_chara_type, int damage_chara_idx)
	{
		this.m_mot_stop_time = stop_time;
		switch (damage_chara_type)
		{
		case ACT_CHARA_TYPE.PLAYER:
			ActMain.m_player[damage_chara_idx].m_mot_stop_time = stop_time;
			break;
		case ACT_CHARA_TYPE.ENEMY:
			ActMain.m_enemy[damage_chara_idx].m_mot_stop_time = stop_time;
			break;
		case ACT_CHARA_TYPE.ENEMY_BOSS:
			ActMain.m_boss[damage_chara_idx].m_mot_stop_time = stop_time;
			break;
		}
	}

	/// <summary>
	/// Maps an ailment or reaction to the matching boss chance id; NONE gives NONE.
	/// </summary>
	public ACT_CHANCE_BOSS_ID ChangeStatus2ChanceId(ACT_ST_PARAM st_param)
	{
		ACT_CHANCE_BOSS_ID result = ACT_CHANCE_BOSS_ID.NONE;
		switch (st_param)
		{
		case ACT_ST_PARAM.NONE:
			break;
		case ACT_ST_PARAM.STAGGER:
			result = ACT_CHANCE_BOSS_ID.STAGGER;
			break;
		case ACT_ST_PARAM.POISON:
			result = ACT_CHANCE_BOSS_ID.POISON;
			break;
		case ACT_ST_PARAM.FLINCH:
			result = ACT_CHANCE_BOSS_ID.FLINCH;
			break;
		case ACT_ST_PARAM.PARALYSIS:
			result = ACT_CHANCE_BOSS_ID.PARALYSIS;
			break;
		case ACT_ST_PARAM.FREEZE:
			result = ACT_CHANCE_BOSS_ID.FREEZE;
			break;
		case ACT_ST_PARAM.STUN:
			result = ACT_CHANCE_BOSS_ID.STUN;
			break;
		case ACT_ST_PARAM.SLEEP:
			result = ACT_CHANCE_BOSS_ID.SLEEP;
			break;
		case ACT_ST_PARAM.BURN:
			result = ACT_CHANCE_BOSS_ID.BURN;
			break;
		case ACT_ST_PARAM.KB:
			result = ACT_CHANCE_BOSS_ID.KB;
			break;
		case ACT_ST_PARAM.CURSE:
			result = ACT_CHANCE_BOSS_ID.CURSE;
			break;
		default:
			ActDef.DEBUG_BREAK();
			break;
		}
		return result;
	}

	/// <summary>
	/// Maps an element to the matching boss chance id; NONE gives NONE, and unknown values hit the
	/// break hook.
	/// </summary>
	public ACT_CHANCE_BOSS_ID ChangeAttribute2ChanceId(ACT_ATTRIBUTE attri)
	{
		ACT_CHANCE_BOSS_ID result = ACT_CHANCE_BOSS_ID.NONE;
		switch (attri)
		{
		case ACT_ATTRIBUTE.NONE:
			break;
		case ACT_ATTRIBUTE.FIRE:
			result = ACT_CHANCE_BOSS_ID.FIRE;
			break;
		case ACT_ATTRIBUTE.WATER:
			result = ACT_CHANCE_BOSS_ID.WATER;
			break;
		case ACT_ATTRIBUTE.WIND:
			result = ACT_CHANCE_BOSS_ID.WIND;
			break;
		case ACT_ATTRIBUTE.THUNDER:
			result = ACT_CHANCE_BOSS_ID.THUNDER;
			break;
		default:
			ActDef.DEBUG_BREAK();
			break;
		}
		return result;
	}

	/// <summary>
	/// Returns the skill's percentage as a multiplier (150 gives 1.5) only for an integer-typed
	/// skill aimed at this same ailment or reaction; all other cases give 1.
	/// </summary>
	public float CalcSkillChangeStParamRate(ACT_ST_PARAM st_param, ACT_SKILL_CHANGE_TGT skill_change_tgt, ACT_SKILL_NUM_TYPE skill_num_type, int skill_effect)
	{
		float result = 1f;
		if (skill_num_type == ACT_SKILL_NUM_TYPE.SEISUU)
		{
			switch (skill_change_tgt)
			{
			case ACT_SKILL_CHANGE_TGT.STAGGER:
				if (st_param == ACT_ST_PARAM.STAGGER)
				{
					result = (float)skill_effect * 0.01f;
				}
				break;
			case ACT_SKILL_CHANGE_TGT.POISON:
				if (st_param == ACT_ST_PARAM.POISON)
				{
					result = (float)skill_effect * 0.01f;
				}
				break;
			case ACT_SKILL_CHANGE_TGT.FLINCH:
				if (st_param == ACT_ST_PARAM.FLINCH)
				{
					result = (float)skill_effect * 0.01f;
				}
				break;
			case ACT_SKILL_CHANGE_TGT.PARALYSIS:
				if (st_param == ACT_ST_PARAM.PARALYSIS)
				{
					result = (float)skill_effect * 0.01f;
				}
				break;
			case ACT_SKILL_CHANGE_TGT.FREEZE:
				if (st_param == ACT_ST_PARAM.FREEZE)
				{
					result = (float)skill_effect * 0.01f;
				}
				break;
			case ACT_SKILL_CHANGE_TGT.STUN:
				if (st_param == ACT_ST_PARAM.STUN)
				{
					result = (float)skill_effect * 0.01f;
				}
				break;
			case ACT_SKILL_CHANGE_TGT.SLEEP:
				if (st_param == ACT_ST_PARAM.SLEEP)
				{
					result = (float)skill_effect * 0.01f;
				}
				break;
			case ACT_SKILL_CHANGE_TGT.BURN:
				if (st_param == ACT_ST_PARAM.BURN)
				{
					result = (float)skill_effect * 0.01f;
				}
				break;
			case ACT_SKILL_CHANGE_TGT.KB:
				if (st_param == ACT_ST_PARAM.KB)
				{
					result = (float)skill_effect * 0.01f;
				}
				break;
			case ACT_SKILL_CHANGE_TGT.CURSE:
				if (st_param == ACT_ST_PARAM.CURSE)
				{
					result = (float)skill_effect * 0.01f;
				}
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Adds up how strongly an attack applies one ailment: the attacker's own ailment attack value
	/// (except for player attacks on players), the hit's status values for any slot naming this
	/// ailment, and the attacker's enchant buff for it. Example: an enemy attack of 10, a hit
	/// status of 30 and an enchant of 5 give 45.
	/// </summary>
	public static int CalcAttackStParamVal(ACT_CHARA_TYPE my_chara_type, ACT_ST_PARAM st_param, ACT_CHARA_TYPE atk_chara_type, int atk_chara_idx, ActAttackHitData hit_data)
	{
		int num = 0;
		CActCharaBase cActCharaBase = null;
		switch (atk_chara_type)
		{
		case ACT_CHARA_TYPE.PLAYER:
			if (my_chara_type != ACT_CHARA_TYPE.PLAYER)
			{
				num += (int)ActMain.m_player[atk_chara_idx].m_slot_data.st_param.attack[(int)st_param];
				cActCharaBase = ActMain.m_player[atk_chara_idx];
			}
			break;
		case ACT_CHARA_TYPE.ENEMY:
			cActCharaBase = ActMain.m_enemy[atk_chara_idx];
			num += (int)ActMain.m_enemy[atk_chara_idx].m_slot_data.st_param.attack[(int)st_param];
			break;
		case ACT_CHARA_TYPE.ENEMY_BOSS:
			cActCharaBase = ActMain.m_boss[atk_chara_idx];
			num += (int)ActMain.m_boss[atk_chara_idx].m_slot_data.st_param.attack[(int)st_param];
			break;
		}
		if (hit_data.status1 == st_param)
		{
			num += (int)hit_data.status_val1;
		}
		if (hit_data.status2 == st_param)
		{
			num += (int)hit_data.status_val2;
		}
		if (cActCharaBase != null)
		{
			switch (st_param)
			{
			case ACT_ST_PARAM.POISON:
				num += cActCharaBase.m_buff.enc_poison;
				break;
			case ACT_ST_PARAM.PARALYSIS:
				num += cActCharaBase.m_buff.enc_paralysis;
				break;
			case ACT_ST_PARAM.FREEZE:
				num += cActCharaBase.m_buff.enc_freeze;
				break;
			case ACT_ST_PARAM.STUN:
				num += cActCharaBase.m_buff.enc_stun;
				break;
			case ACT_ST_PARAM.SLEEP:
				num += cActCharaBase.m_buff.enc_sleep;
				break;
			case ACT_ST_PARAM.BURN:
				num += cActCharaBase.m_buff.enc_burn;
				break;
			}
		}
		return num;
	}

	/// <summary>
	/// Reduces a renderer with several materials to a single copy of the chosen one; with one
	/// material, or an index out of range, it does nothing. The copy is made before the loop
	/// destroys the renderer's materials.
	/// </summary>
	public static void SelectMaterial(ref Renderer _renderer, int _index_materials)
	{
		int num = _renderer.materials.Length;
		if (num > 1 && _index_materials < num)
		{
			Material material = new Material(_renderer.materials[_index_materials]);
			for (int i = num - 1; i >= 0; i--)
			{
				UnityEngine.Object.Destroy(_renderer.materials[i]);
			}
			Material[] array = _renderer.materials;
			Array.Resize<Material>(ref array, 1);
			array[0] = material;
			_renderer.materials = array;
		}
	}

	/// <summary>
	/// Adds a motion state once, skipping values below 0 and states already in the list.
	/// </summary>
	public static void AddActMotionStateList<_ACT_MOTION_STATE>(ref List<_ACT_MOTION_STATE> _list_motion, _ACT_MOTION_STATE _enum_motion_state)
	{
		int num = Convert.ToInt32(_enum_motion_state);
		if (num >= 0 && !_list_motion.Contains(_enum_motion_state))
		{
			_list_motion.Add(_enum_motion_state);
		}
	}

	/// <summary>
	/// Adds _num_size to the key's count, creating the key if it is missing; returns true only when
	/// the key was new.
	/// </summary>
	public static bool AddCountDictionary<_KEY_ENUM>(ref Dictionary<_KEY_ENUM, int> _dic_base, _KEY_ENUM _enum_candidate, int _num_size)
	{
		if (_dic_base.ContainsKey(_enum_candidate))
		{
			_dic_base[_enum_candidate] += _num_size;
		}
		else
		{
			_dic_base.Add(_enum_candidate, _num_size);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Merges the candidate counts into the base: each key keeps the larger of the two counts, and
	/// keys present only in the candidate are copied in.
	/// </summary>
	public static void ComparisonCountDictionary<_KEY_ENUM>(ref Dictionary<_KEY_ENUM, int> _dic_base, ref Dictionary<_KEY_ENUM, int> _dic_candidate)
	{
		foreach (KeyValuePair<_KEY_ENUM, int> current in _dic_candidate)
		{
			if (_dic_base.ContainsKey(current.Key))
			{
				if (_dic_base[current.Key] < current.Value)
				{
					_dic_base[current.Key] = current.Value;
				}
			}
			else
			{
				_dic_base.Add(current.Key, current.Value);
			}
		}
	}

	public static int DEBUG_SPHERE_MAX = 5;

	/// <summary>
	/// This is the size of the per-character effect pool; SetEffectPlay returns -1 once all of its
	/// slots are used.
	/// </summary>
	public static int ACT_EFF_PLAY_CHARA_MAX = 32;

	public static int DAMAGE_YUKA_TIME = 60;

	/// <summary>
	/// A mot_state of -1 marks an effect that ClearEffectPlay keeps across motion changes.
	/// </summary>
	public static int ACT_MOT_EFF_PLAY_ALL_OK = -1;

	public static int ACT_BOSS_BUKI_MAX = 4;

	public static int ACT_ENB_THINK_ATK_PAC_MAX = 18;

	public static int ACT_ENB_THINK_ATK_COUNT_MAX = 10;

	public static int ACT_NO_EVENT_TIME = 300;

	public static int ACT_ATTACK_BOSS_CHECK_TIME = 60;

	public static int ACT_EFFECT_PLAY_PL_COUNT_MAX = 10;

	public static int ACT_EFFECT_PLAY_EN_COUNT_MAX = 8;

	public static int ACT_EFFECT_PLAY_ENB_COUNT_MAX = 12;

	public static int ACT_CHARA_FLY_COUNT_MAX = 5;

	/// <summary>
	/// This is the number of status slots per character, which limits how many different statuses
	/// can be active at once.
	/// </summary>
	public static int ACT_STATUS_COUNT_MAX = 30;

	public static int ACT_AI_EX_COUNT_MAX = 3;

	public static int ACT_AI_ACT_COUNT_MAX = 5;

	public static int ACT_AI_ACT_EX_COUNT_MAX = 5;

	public static int ACT_AI_ACT_EX_BOSS_COUNT_MAX = 10;

	public static int ACT_FLY_CNT_PL_EN_MAX = 10;

	public static int ACT_FLY_CNT_ENB_MAX = 100;

	public static int ACT_ENB_PARTS_MAX = 4;

	public static int ACT_ATTACK_JOB_SET_COUNT_MAX = 5;

	public static int ACT_PASSIVE_COUNT_MAX = 2;

	public static int ACT_SKILL_ATTACK_MAX = 10;

	public static int ACT_SKILL_NEXT_ATTACK_MAX = 2;

	public static int ACT_PL_AT_LV_COUNT_MAX = 2;

	public static int ACT_AI_YARARE_ATK_MAX = 2;

	public static int ACT_AI_YARARE_MOT_MAX = 2;

	public static int ACT_CHANCE_BOSS_COUNT = 3;

	public static int ACT_TARGET_NODE_MAX = 3;

	/// <summary>
	/// Velocity units per second taken from m_speedv.y while gravity applies.
	/// </summary>
	public static float GRAVITY = 0.5f;

	/// <summary>
	/// Horizontal velocity factor per Move call on the ground; in the air the weaker
	/// AIR_SPEED_BRAKE applies instead.
	/// </summary>
	public static float SPEED_BRAKE = 0.9f;

	public static float AIR_SPEED_BRAKE = 0.98f;

	/// <summary>
	/// Extra horizontal damping applied on touching ground from the air.
	/// </summary>
	public static float HANEKAERI_BRAKE = 0.6f;

	/// <summary>
	/// Values for the force argument of CalcEffectPlayMatrix; ON applies the table rotation even
	/// when rot_type is not 0.
	/// </summary>
	public static int FORCE_ROT_OFF = 0;

	public static int FORCE_ROT_ON = 1;

	public static int ACT_ENCH_SCALE_OFF = 0;

	public static int ACT_ENCH_SCALE_ON = 1;

	public static int ACT_GAME_OVER_OFF = ActDef.ACT_GAME_OVER_OFF;

	public static int ACT_MAX_PL = ActDef.ACT_MAX_PL;

	public static int ACT_MAX_ENEMY = ActDef.ACT_MAX_ENEMY;

	public static int ACT_MAX_ENEMY_BOSS = ActDef.ACT_MAX_ENEMY_BOSS;

	public static int ACT_ENEMY_MONSTER_MAX = ActDef.ACT_ENEMY_MONSTER_MAX;

	public static int ACT_ENEMY_BOSS_MONSTER_MAX = ActDef.ACT_ENEMY_BOSS_MONSTER_MAX;

	public static int ACT_SKILL_STOCK_MAX = (int)ACT_SKILL_STOCK.MAX;

	public static int ACT_SKILL_WAKU_MAX = (int)ACT_SKILL_WAKU.MAX;

	public static int ACT_FLY_IDX_NONE = -1;

	public static int ACT_MOT_EFF_PLAY_NONE = -1;

	public static int ACT_MOT_EN_YARARE_NONE = -1;

	public static ACT_GUARD_MUKOU ACT_IGNORFE_GUARD = ACT_GUARD_MUKOU.WK;

	/// <summary>
	/// Codes of an enemy AI's actions that are no attack: nothing, a move (ActEnMove) or the start
	/// of an extended AI sequence. A move of ACT_MOTION_EN_COMBO_CANCEL is no move.
	/// </summary>
	public static int ACT_MOTION_EN_NONE = (int)ACT_MOTION_EN_STATE.NONE;

	public static int ACT_MOTION_EN_COMBO_CANCEL = (int)ACT_MOTION_EN_STATE.NONE;

	public static int ACT_MOTION_EN_RUN = (int)ActEnMove.RUN;

	public static int ACT_MOTION_EN_WALK_FRONT = (int)ActEnMove.WALK_FRONT;

	public static int ACT_MOTION_EN_WALK_BACK = (int)ActEnMove.WALK_BACK;

	public static int ACT_MOTION_EN_WALK_LEFT = (int)ActEnMove.WALK_LEFT;

	public static int ACT_MOTION_EN_WALK_RIGHT = (int)ActEnMove.WALK_RIGHT;

	public static int ACT_AI_EX_ACT_00 = (int)ActEnMove.HP_EXPLAY_00;

	public static int ACT_AI_EX_ACT_01 = (int)ActEnMove.HP_EXPLAY_01;

	public static int ACT_AI_EX_ACT_02 = (int)ActEnMove.HP_EXPLAY_02;

	/// <summary>
	/// HP rates (HP over max HP) at which an enemy's HP actions start.
	/// </summary>
	public static float ACT_ENEMY_HP_100 = 1.0f;

	public static float ACT_ENEMY_HP_75 = 0.75f;

	public static float ACT_ENEMY_HP_50 = 0.5f;

	public static float ACT_ENEMY_HP_25 = 0.25f;

	public static float ACT_ENEMY_HP_10 = 0.1f;

	/// <summary>
	/// Slots of m_st_change_time, which follows ACT_ST_SPECIAL: while a character is stopped it is
	/// not pushed out of another.
	/// </summary>
	public enum STATE_CHANGE_TIME
	{
		COLLI_INSIDE = (int)ACT_ST_SPECIAL.STOP,
	}

	public GameObject[] m_debug_sphere;

	public static bool m_load_exit_flag;

	public CModelMotion m_model;

	public CModel m_model_shadow;

	public ActManipulateMove m_mani_move;

	public ActManipulateAttack m_mani_attack;

	public ACT_EXIST m_exist;

	public ACT_CHARA_TYPE m_chara_type;

	public int m_index;

	public int m_ai;

	public int m_job;

	/// <summary>
	/// Correction target that Move pulls the model toward by 5% of the gap per call; ExecBaseAfter
	/// and Event_SET_POS keep it in sync.
	/// </summary>
	public Vector3 m_hosei_pos;

	public float m_speed;

	public Vector3 m_speedv;

	/// <summary>
	/// 1 while airborne; Move clears it on landing.
	/// </summary>
	public int m_air;

	public float m_rot_y;

	public int m_mot_id;

	public Vector3 m_tgt_pos;

	public float m_tgt_rot_y;

	public int m_motion_state;

	public int m_next_motion_state;

	public int m_attack_motion_state;

	public int m_attack_combo1_motion_state;

	public int m_warikomi_motion_state;

	public float m_hit_radius;

	public Vector3 m_hit_coli_pos;

	/// <summary>
	/// Last attack id issued by SetAttackUniqInc.
	/// </summary>
	public int m_attack_uniq;

	public int[] m_attack_uniq_set;

	public int m_se_end_frame;

	public float m_charge_pow;

	public ACT_CHARGE_STATE m_charge_state;

	/// <summary>
	/// Per-slot flags, 1 while a status of that kind is active; ExecStatus rebuilds them on every
	/// call.
	/// </summary>
	public int[] m_st_change_time;

	/// <summary>
	/// Per-slot multipliers (neutral 1) or, for slots 23 to 28, sums (neutral 0); ExecStatus
	/// rebuilds them and SetBuff copies them out.
	/// </summary>
	public float[] m_st_change_rate;

	public int m_hp;

	public int m_no_event_timer;

	public int m_no_event_atk_timer;

	/// <summary>
	/// Frames left before drawing; ExecBaseBefore counts it down to 0.
	/// </summary>
	public int m_draw_wait;

	/// <summary>
	/// Velocity that Move built for this frame.
	/// </summary>
	public Vector3 m_move_speed;

	/// <summary>
	/// Horizontal travel of the root node in the last LateExec, which Move adds to the next step.
	/// </summary>
	public Vector3 m_mot_speed;

	public float[] m_damage_yuka_time;

	/// <summary>
	/// Hit-stop time set by SetHitStop on both characters.
	/// </summary>
	public float m_mot_stop_time;

	public bool m_no_gravity;

	public float m_chara_scale;

	public bool m_no_chara_scale_trans;

	public bool m_shadow_off;

	public bool m_no_target_flag;

	public float m_angle_hosei_rate = 0.6f;

	public int m_no_coli;

	public bool m_muteki_flag;

	/// <summary>
	/// Ground height that ExecBaseAfter keeps the model from sinking more than 0.1 below.
	/// </summary>
	public float m_jimen_y;

	/// <summary>
	/// Pool of effect slots, free when eff_play_id is -1.
	/// </summary>
	public ActEffPlayStock[] m_eff_stock;

	public int[] m_fly_idx;

	/// <summary>
	/// Active statuses, free when id is NONE; entries own an effect slot through eff_play_idx.
	/// </summary>
	public ActStatusPlayData[] m_status_change;

	public ActDamageData[] m_damage_pl;

	public ActDamageData[] m_damage_en;

	public ActDamageData[] m_damage_enb;

	public ActDamageData[] m_damage_stg;

	public ActDamageData m_damage_my;

	public ActParamData m_param;

	public ActParamBuffData m_buff;

	public ActParamSlotData m_slot_data;

	/// <summary>
	/// Ailment buildup per ACT_ST_PARAM; it is reset when it reaches 100 (300 for bosses).
	/// </summary>
	public float[] m_st_param_damage;
}
