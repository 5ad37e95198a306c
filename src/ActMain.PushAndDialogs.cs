/*
 * Pushes overlapping players, enemies and bosses apart on the XZ plane, and opens and closes the
 * in-battle dialogs for friend revival, leaving, chat and errors. CalsCharacterPush walks every
 * live pair and picks push factors from loaded data, CalcPushSize and boss motion locks. It passes
 * them to CalcCharacterBossPush, which splits a boss into its oidasi parts, or straight to
 * CalcCharacterPushBase, which moves both models. The revive dialogs share state through
 * ActDef.act_sim_data: OpenDialogFriendRevival records the target, and the close and finishing
 * methods read and reset res_resurrection.
 */
using UnityEngine;

public partial class ActMain : MonoBehaviour
{
	/// <summary>
	/// Only horizontal distance counts. Each character moves along the line between the two by half
	/// the overlap times its own push factor, with a vertical speed the caller supplies. Example:
	/// num_length 1.0 and num_radius_length 1.2 give an overlap of 0.2. With push factors of 0.3
	/// each, both move 0.2 × 0.5 × 0.3 = 0.03, character1 away from character2 and character2 the
	/// opposite way.
	/// </summary>
	protected void CalcCharacterPushBase(CActCharaBase _character1, Vector3 _position1, float _num_radius1, float _num_push1, float _num_move_y1,
										 CActCharaBase _character2, Vector3 _position2, float _num_radius2, float _num_push2, float _num_move_y2)
	{
		float num_x = _position1.x - _position2.x;
		float num_z = _position1.z - _position2.z;

		float num_radius = _num_radius1 + _num_radius2;
		float num_length = ActDef.ActSqrt(num_x * num_x + num_z * num_z);
		float num_radius_length = ActDef.ActSqrt(num_radius * num_radius);
		// A zero distance is skipped because the direction would divide by zero, and pairs at or
		// beyond the combined radius are left alone.
		if (0.0f < num_length && num_length < num_radius_length){
			float num_xx = num_x / num_length;
			float num_zz = num_z / num_length;
			float num_length_length = num_radius_length - num_length;

			float num_push1 = num_length_length * 0.5f * _num_push1;
			float num_push2 = num_length_length * 0.5f * _num_push2;
			
			// m_move_speed is overwritten, not added to, before Exec hands it to each model.
			_character1.m_move_speed.Set((num_push1 * num_xx), _num_move_y1, (num_push1 * num_zz));
			_character2.m_move_speed.Set((-num_push2 * num_xx), _num_move_y2, (-num_push2 * num_zz));

			_character1.m_model.Exec(_character1.m_move_speed);
			_character2.m_model.Exec(_character2.m_move_speed);
		}
	}
	
	protected void CalcCharacterBossPush(CActCharaBase _character1, float _num_radius1, float _num_push1,
										 CActEnemyBoss _character2, float _num_push2)
	{
		float num_push1 = 0.0f;
		float num_push2 = 0.0f;

		// The boss gets the usual downward speed unless m_no_gravity is set, in which case its
		// vertical speed is zero.
		float num_grav2 = -CActCharaBase.GRAVITY;

		if (_character2.m_no_gravity == true)
		{
			num_grav2 = 0.0f;
		}
		
		// While a side's COLLI_INSIDE timer is still positive, that side gets push factor zero and
		// does not move.
		if (_character1.m_st_change_time[(int)CActCharaBase.STATE_CHANGE_TIME.COLLI_INSIDE] <= 0)
		{
			num_push1 = _num_push1;
		}
		
		if (_character2.m_st_change_time[(int)CActCharaBase.STATE_CHANGE_TIME.COLLI_INSIDE] <= 0)
		{
			num_push2 = _num_push2;
		}

		ActEnemyBossData dat = ActLoadData.GetActEnemyBossData((ACT_ENB_JOB)(int)_character2.m_job);

		// Each oidasi part acts as its own circle at its node's position with its own radius, so
		// one boss can push from several points. Parts whose node reads -1 as a signed byte are
		// skipped.
		for (int ii = dat.oidasi.Length - 1; ii >= 0; ii--)
		{
			ActEnemyBossParts part = dat.oidasi[ii];

			if ((sbyte)part.node != -1)
			{
				CalcCharacterPushBase(_character1, _character1.m_model.m_kosi_pos, _num_radius1, num_push1, -CActCharaBase.GRAVITY,
									  _character2, _character2.GetNodePos(part.node), part.radius, num_push2, num_grav2);
			}
		}
	}
	
	private void CalsCharacterPush()
	{
		// Each pair is visited once: the inner loops only go to lower indices, so two given
		// players are pushed against each other a single time per call.
		for (int ip = m_player.Length - 1; ip >= 0; ip--)
		{
			CActPlayer player_calc = m_player[ip];
			
			if ((player_calc != null)&&(player_calc.IsCalc() == true)&&(player_calc.m_no_coli == 0))
			{
				for (int ip2 = ip - 1; ip2 >= 0; ip2--)
				{
					CActPlayer player = m_player[ip2];
					
					if ((player != null)&&(player.IsCalc() == true)&&(player.m_no_coli == 0))
					{
						// Player-to-player pushes start at 0.3 each, and CalcPushSize then adjusts
						// both factors by reference.
						float numPushPL = 0.3f;
						float numPushedPL = 0.3f;
						CalcPushSize(ref numPushPL, ref numPushedPL, player_calc, player, 0.5f);
					
						CalcCharacterPushBase(player_calc, player_calc.m_model.m_kosi_pos, player_calc.numPushRadius, numPushPL, -CActCharaBase.GRAVITY,
											  player, player.m_model.m_kosi_pos, player.numPushRadius, numPushedPL, -CActCharaBase.GRAVITY);
					}
				}
				
				for (int ipen = m_enemy.Length - 1; ipen >= 0; ipen--)
				{
					CActEnemy enemy = m_enemy[ipen];
					
					if ((enemy != null)&&(enemy.IsCalc() == true)&&(enemy.m_no_coli == 0))
					{
						ActEnemyData data_enemy = ActLoadData.GetActEnemyData((ACT_EN_JOB)(int)enemy.m_job);
						
						// Player-to-enemy factors start from the values loaded for that enemy's
						// job.
						float numPushPL = data_enemy.numPushPL;
						float numPushedPL = data_enemy.numPushedPL;
						CalcPushSize(ref numPushPL, ref numPushedPL, player_calc, enemy, 1.0f);
					
						CalcCharacterPushBase(player_calc, player_calc.m_model.m_kosi_pos, player_calc.numPushRadius, numPushPL, -CActCharaBase.GRAVITY,
											  enemy, enemy.m_model.m_kosi_pos, enemy.numPushRadius, numPushedPL, -CActCharaBase.GRAVITY);
					}
				}
				
				// Dead players are not pushed against bosses, and bosses with no HP are skipped as
				// well.
				if (player_calc.m_hp > 0)
				{
					for (int ipb = m_boss.Length - 1; ipb >= 0; ipb--)
					{
						CActEnemyBoss enb = m_boss[ipb];
						
						if ((enb != null)&&(enb.IsCalc() == true)&&(enb.m_no_coli == 0)&&(enb.m_hp > 0))
						{
							ActEnemyBossData data_enb = ActLoadData.GetActEnemyBossData((ACT_ENB_JOB)(int)enb.m_job);
							
							float numPushPL = data_enb.numPushPL;
							float numPushedPL = data_enb.numPushedPL;
							
							ActMotionEnemyBossData data_mot = ActLoadData.GetActMotionEnemyBossData((ACT_MOTION_ENB_STATE)enb.m_motion_state);
							
							// When the boss's current motion locks oidasi, the player is pushed
							// with 0.5 and the boss factor is zero, so the boss holds still.
							// Otherwise CalcPushSize adjusts the loaded factors.
							if (data_mot.lock_data[(int)enb.m_job].oidasi_lock != 0)
							{
								numPushPL = 0.5f;
								numPushedPL = 0.0f;
							}
							else
							{
								CalcPushSize(ref numPushPL, ref numPushedPL, player_calc, enb, 1.0f);
							}
					
							CalcCharacterBossPush(player_calc, player_calc.numPushRadius, numPushPL, enb, numPushedPL);
						}
					}
				}
			}
		}
		
		for (int ie = m_enemy.Length - 1; ie >= 0; ie--)
		{
			CActEnemy enemy_calc = m_enemy[ie];
			
			if ((enemy_calc != null)&&(enemy_calc.IsCalc() == true)&&(enemy_calc.m_no_coli == 0))
			{
				for (int ie2 = ie - 1; ie2 >= 0; ie2--)
				{
					CActEnemy enemy2 = m_enemy[ie2];
					
					if ((enemy2 != null)&&(enemy2.IsCalc() == true)&&(enemy2.m_no_coli == 0))
					{
						// Enemies push each other with factors starting at 1.0.
						float numPushPL = 1.0f;
						float numPushedPL = 1.0f;
						CalcPushSize(ref numPushPL, ref numPushedPL, enemy_calc, enemy2, 1.0f);
					
						CalcCharacterPushBase(enemy_calc, enemy_calc.m_model.m_kosi_pos, enemy_calc.numPushRadius, numPushPL, -CActCharaBase.GRAVITY,
											  enemy2, enemy2.m_model.m_kosi_pos, enemy2.numPushRadius, numPushedPL, -CActCharaBase.GRAVITY);
					}
				}
				
				if (enemy_calc.m_hp > 0)
				{
					for (int ie2 = m_boss.Length - 1; ie2 >= 0; ie2--)
					{
						CActEnemyBoss next_boss = m_boss[ie2];
						
						if ((next_boss != null)&&(next_boss.IsCalc() == true)&&(next_boss.m_no_coli == 0)&&(next_boss.m_hp > 0))
						{
							ActEnemyData data_enemy = ActLoadData.GetActEnemyData((ACT_EN_JOB)(int)enemy_calc.m_job);
						
							// The enemy moves by its job's numPushedENB while the boss factor
							// stays 0.0, so an enemy never shifts a boss.
							float numPushedPL = data_enemy.numPushedENB;
							float numPushedENB = 0.0f;					
						
							CalcCharacterBossPush(enemy_calc, enemy_calc.numPushRadius, numPushedPL, next_boss, numPushedENB);
						}
					}
				}
			}
		}
	}

	public static bool OpenDialogFriendRevival(int _player_ui_index)
	{
		// Each dialog opener first closes whatever dialog is open.
		ActMain.CloseDialog();

		int player_index = CActMainUI.GetPlayerIndex(_player_ui_index);

		// A negative index means the UI slot maps to no player, and the method returns false.
		if (player_index >= 0)
		{
			ACT_WINDOW_TYPE win_type;
			ACT_WND_STATE state;
			
			// Window A is used while the local player's shutugeki count is positive, window B
			// otherwise.
			if (ActDef.act_sim_data.shutugeki[ActDef.m_self_id] > 0)
			{
				win_type = ACT_WINDOW_TYPE.REVIVE_FRIEND_A; 
				state = ACT_WND_STATE.REVIVE_FRIEND_A;
			}
			else
			{
				win_type = ACT_WINDOW_TYPE.REVIVE_FRIEND_B;
				state = ACT_WND_STATE.REVIVE_FRIEND_B;
			}

			if (OpenDialog(win_type, state, player_index,
						   new CActMainUI.OnCloseDialog(OnCloseDialogFriendRevivalWait)) == true)
			{
				ActMain.m_ui.CloseReviveButton(_player_ui_index);

				// Both indices are kept for OnCloseDialogFriendRevivalWait and
				// CloseDialogFriendRevivalTry, which read them later.
				ActDef.act_sim_data.res_resurrection_idx = player_index;
				ActDef.act_sim_data.res_resurrection_no = _player_ui_index;

				return true;
			}

		}


		return false;
		
	}

	public static void CloseDialogFriendRevivalTry()
	{
		// A request is sent only when no resurrection is in progress. FRIEND_REQ then blocks
		// repeats until a finishing dialog resets the state to NONE.
		ActMain.CloseDialog(new CActMainUI.OnCloseDialog(OnCloseDialogFriendRevivalWait));

		if (ActDef.act_sim_data.res_resurrection == ACT_RES_RESURRECTION.NONE)
		{
			ActDef.act_sim_data.res_resurrection = ACT_RES_RESURRECTION.FRIEND_REQ;
			// In no-server mode only the local state changes. Otherwise the server gets the world
			// and user IDs of the recorded target player.
			if (!ActDef.act_load_param.no_server_mode)
			{
                int _world_id = ActDef.act_load_param.player[ActDef.act_sim_data.res_resurrection_idx].world_id;
				int _user_id = ActDef.act_load_param.player[ActDef.act_sim_data.res_resurrection_idx].user_id;
				NetActMng.SetResurrection(_world_id, _user_id, 1);
			}
		}
	}
	
	protected static void OnCloseDialogFriendRevivalWait()
	{
		// The revive button returns only if the recorded UI slot is still marked as waiting to
		// continue.
		if (m_continue_wait[ActDef.act_sim_data.res_resurrection_no] != 0)
		{
			ActMain.m_ui.SetReviveButton(ActDef.act_sim_data.res_resurrection_no);
		}
		
		ActMain.ChangeWndState(ACT_WND_STATE.NONE);
	}

	public static bool OpenDialogFinishingRevival()
	{
		ActMain.CloseDialog();
		
		if (OpenDialog(ACT_WINDOW_TYPE.REVIVE_FRIEND_D, ACT_WND_STATE.REVIVE_FRIEND_D, ActDef.act_sim_data.res_resurrection_idx,
					   new CActMainUI.OnCloseDialog(OnCloseDialog)) == true)
		{
			// Resetting to NONE lets CloseDialogFriendRevivalTry send a new request.
			ActDef.act_sim_data.res_resurrection = ACT_RES_RESURRECTION.NONE;
			
			return true;
		}

		return false;
	}
	
	public static bool OpenDialogFinishingSecede()
	{
		ActMain.CloseDialog();
		
		if (OpenDialog(ACT_WINDOW_TYPE.REVIVE_FRIEND_C, ACT_WND_STATE.REVIVE_FRIEND_C, ActDef.act_sim_data.res_resurrection_idx,
					   new CActMainUI.OnCloseDialog(OnCloseDialog)) == true)
		{
			ActDef.act_sim_data.res_resurrection = ACT_RES_RESURRECTION.NONE;
			
			return true;
		}

		return false;
	}

	public static bool OpenDialogCheckMySecede()
	{
		ActMain.CloseDialog();
		
		return OpenDialog(ACT_WINDOW_TYPE.EXIT, ACT_WND_STATE.EXIT, ActDef.m_self_id, new CActMainUI.OnCloseDialog(OnCloseDialog));
	}

	public static bool OpenDialogSimpleChat()
	{
		ActMain.CloseDialog();
		
		return OpenDialog(ACT_WINDOW_TYPE.CHAT, ACT_WND_STATE.CHAT, ActDef.m_self_id, new CActMainUI.OnCloseDialog(OnCloseDialog));
	}

	public static bool OpenDialogErrorInfo()
	{
		ActMain.CloseDialog();
		
		// In RELEASE mode no error dialog is shown, though any open dialog has already been
		// closed.
		if (m_error_mode == ACT_MODE.RELEASE)
		{
			return false;
		}

		return OpenDialog(ACT_WINDOW_TYPE.ERROR, ACT_WND_STATE.ERROR, 0, new CActMainUI.OnCloseDialog(OnCloseDialogErrorInfo));
	}

	protected static void OnCloseDialogErrorInfo()
	{
		// Raises m_error_ok_flag once the error dialog closes.
		m_error_ok_flag = true;
	}

}
