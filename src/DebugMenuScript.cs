/*
 * Draws an IMGUI debug panel with three pages, chosen by m_page: a main menu of toggles, a skill
 * editor and a parameter page. The skill editor works on a local copy of the local player's seven
 * skill slots. That copy is filled when the page opens and edited with buttons. It goes back to
 * the player, followed by ActMain.SetSendDebugSkillChange, only on OK; Cancel drops the edits.
 * EXIT disables the component, which stops OnGUI and hides the panel.
 */
using UnityEngine;

public class DebugMenuScript : MonoBehaviour
{
	public DBGMENU_PAGE m_page;

	public int m_change_skill;

	public ACT_PL_SKILL[] m_skill_stock;

	private void Start()
	{
		this.m_page = DBGMENU_PAGE.MENU;
		this.m_change_skill = 0;
		// Seven slots, matching the fixed bound of 7 in every loop that copies to or from the
		// player's m_skill_stock.
		this.m_skill_stock = new ACT_PL_SKILL[7];
	}

	private void Update()
	{
	}

	private void OnGUI()
	{
		if (this.m_page == DBGMENU_PAGE.MENU)
		{
			// vector is a layout cursor. Each menu row sits 40 px below the last, with its label
			// at the left and the On/Off buttons at +100 and +200.
			Vector2 vector = new Vector2(100f, 40f);
			GUI.Box(new Rect(vector.x, vector.y, (float)(Screen.width - 200), (float)(Screen.height - 200)), "Debug Menu");
			vector += new Vector2(10f, 40f);
			GUI.Label(new Rect(vector.x, vector.y + 20f, 150f, 40f), "Fog");
			if (GUI.Button(new Rect(vector.x + 100f, vector.y, 80f, 40f), "On"))
			{
				// The fog buttons only enable or disable the FogSettingCamera on the main camera.
				// If that component is absent, nothing happens.
				FogSettingCamera fogSettingCamera = Camera.main.GetComponent<FogSettingCamera>();
				if (fogSettingCamera)
				{
					fogSettingCamera.enabled = true;
				}
			}
			else if (GUI.Button(new Rect(vector.x + 200f, vector.y, 80f, 40f), "Off"))
			{
				FogSettingCamera fogSettingCamera2 = Camera.main.GetComponent<FogSettingCamera>();
				if (fogSettingCamera2)
				{
					fogSettingCamera2.enabled = false;
				}
			}
			vector += new Vector2(0f, 40f);
			GUI.Label(new Rect(vector.x, vector.y + 20f, 150f, 40f), "Stage");
			if (GUI.Button(new Rect(vector.x + 100f, vector.y, 80f, 40f), "On"))
			{
				// Toggles drawing of the stage entry picked by the current tower ID and m_kaisou.
				ActMain.m_stage.SetDrawFlag(ActMain.m_stage_set.GetTowerID(), ActMain.m_stage_set.m_kaisou, true);
			}
			else if (GUI.Button(new Rect(vector.x + 200f, vector.y, 80f, 40f), "Off"))
			{
				ActMain.m_stage.SetDrawFlag(ActMain.m_stage_set.GetTowerID(), ActMain.m_stage_set.m_kaisou, false);
			}
			vector += new Vector2(0f, 40f);
			GUI.Label(new Rect(vector.x, vector.y + 20f, 150f, 40f), "2D");
			if (GUI.Button(new Rect(vector.x + 100f, vector.y, 80f, 40f), "On"))
			{
				ActMain.m_ui.Set2dOn();
				// The FPS display is switched along with the 2D UI. The object named ActMain is
				// looked up by name on every click.
				GameObject gameObject = GameObject.Find("ActMain");
				if (gameObject != null)
				{
					gameObject.GetComponent<PerformanceScript>().FPSDisplayFlag = true;
				}
			}
			else if (GUI.Button(new Rect(vector.x + 200f, vector.y, 80f, 40f), "Off"))
			{
				ActMain.m_ui.Set2dOff();
				GameObject gameObject2 = GameObject.Find("ActMain");
				if (gameObject2 != null)
				{
					gameObject2.GetComponent<PerformanceScript>().FPSDisplayFlag = false;
				}
			}
			vector += new Vector2(0f, 40f);
			GUI.Label(new Rect(vector.x, vector.y + 20f, 150f, 40f), "EnemyAllDead");
			if (GUI.Button(new Rect(vector.x + 100f, vector.y, 80f, 40f), "On"))
			{
				ActMain.EnemyAllDeath();
			}
			vector += new Vector2(0f, 40f);
			GUI.Label(new Rect(vector.x, vector.y + 20f, 150f, 40f), "PlayerSkill");
			if (GUI.Button(new Rect(vector.x + 100f, vector.y, 80f, 40f), "On"))
			{
				this.m_page = DBGMENU_PAGE.PL_SKILL;
				// Takes a snapshot so that edits on the skill page can be cancelled without
				// touching the player.
				for (int i = 0; i < 7; i++)
				{
					this.m_skill_stock[i] = ActMain.m_player[ActDef.m_self_id].m_skill_stock[i];
				}
			}
			vector += new Vector2(0f, 40f);
			GUI.Label(new Rect(vector.x, vector.y + 20f, 150f, 40f), "PlayerParameter");
			if (GUI.Button(new Rect(vector.x + 100f, vector.y, 80f, 40f), "On"))
			{
				this.m_page = DBGMENU_PAGE.PL_PARAM;
			}
			// The EXIT button is placed 600 px right of and 100 px below the last row.
			vector += new Vector2(600f, 100f);
			if (GUI.Button(new Rect(vector.x, vector.y, 80f, 40f), "EXIT"))
			{
				base.enabled = false;
			}
		}
		else if (this.m_page == DBGMENU_PAGE.PL_SKILL)
		{
			Vector2 vector2 = new Vector2(100f, 20f);
			GUI.Box(new Rect(vector2.x, vector2.y, (float)(Screen.width - 100), (float)(Screen.height - 100)), "Debug Skill Change");
			vector2 += new Vector2(10f, 20f);
			if (GUI.Button(new Rect(vector2.x, vector2.y, 80f, 40f), "OK"))
			{
				this.m_page = DBGMENU_PAGE.MENU;
				for (int j = 0; j < 7; j++)
				{
					// Commits the edited copy to the player before announcing the change.
					ActMain.m_player[ActDef.m_self_id].m_skill_stock[j] = this.m_skill_stock[j];
				}
				ActMain.SetSendDebugSkillChange();
			}
			else if (GUI.Button(new Rect(vector2.x + 100f, vector2.y, 80f, 40f), "Cancel"))
			{
				this.m_page = DBGMENU_PAGE.MENU;
			}
			for (int k = 0; k < 7; k++)
			{
				// Lists the working copy, not the player's live slots, so it shows unsaved edits.
				GUI.Label(new Rect(vector2.x + 200f, vector2.y + (float)(k * 20), 300f, 40f), "SKILL" + k + " : " + this.m_skill_stock[k]);
			}
			vector2 += new Vector2(0f, 140f);
			GUI.Label(new Rect(vector2.x, vector2.y, 300f, 40f), "CHANGE : " + this.m_change_skill);
			vector2 += new Vector2(0f, 20f);
			for (int l = 0; l < 7; l++)
			{
				// Chooses which slot the next ATTCK button writes into.
				if (GUI.Button(new Rect(vector2.x + (float)(100 * l), vector2.y, 80f, 40f), "SKILL" + l))
				{
					this.m_change_skill = l;
				}
			}
			vector2 += new Vector2(0f, 80f);
			ACT_PL_SKILL act_PL_SKILL = ACT_PL_SKILL.NONE;
			ACT_PL_SKILL act_PL_SKILL2 = ACT_PL_SKILL.NONE;
			// Each listed job maps to a skill range, from its first attack up to but not including
			// its passive. Any other job leaves both bounds NONE, so the button loop below draws
			// nothing.
			switch ((ACT_PL_JOB)ActMain.m_player[ActDef.m_self_id].m_job)
			{
			case ACT_PL_JOB.WARRI_01:
				act_PL_SKILL = ACT_PL_SKILL.WARRI_01_ATTACK01;
				act_PL_SKILL2 = ACT_PL_SKILL.WARRI_01_PASSIVE;
				break;
			case ACT_PL_JOB.HEALR_01:
				act_PL_SKILL = ACT_PL_SKILL.HEALR_01_ATTACK01;
				act_PL_SKILL2 = ACT_PL_SKILL.HEALR_01_PASSIVE;
				break;
			case ACT_PL_JOB.MAGIC_01:
				act_PL_SKILL = ACT_PL_SKILL.MAGIC_01_ATTACK01;
				act_PL_SKILL2 = ACT_PL_SKILL.MAGIC_01_PASSIVE;
				break;
			case ACT_PL_JOB.NINJA_01:
				act_PL_SKILL = ACT_PL_SKILL.NINJA_01_ATTACK01;
				act_PL_SKILL2 = ACT_PL_SKILL.NINJA_01_PASSIVE;
				break;
			case ACT_PL_JOB.HEAVW_01:
				act_PL_SKILL = ACT_PL_SKILL.HEAVW_01_ATTACK01;
				act_PL_SKILL2 = ACT_PL_SKILL.HEAVW_01_PASSIVE;
				break;
			}
			// Buttons sit in a five-column grid, with num as the offset within the job's range.
			// For example, num 6 gives column 1 and row 1, drawn at +100, +60 and labelled ATTCK7.
			for (int m = (int)act_PL_SKILL; m < (int)act_PL_SKILL2; m++)
			{
				int num = m - (int)act_PL_SKILL;
				int num2 = num % 5;
				int num3 = num / 5;
				int num4 = num + 1;
				if (GUI.Button(new Rect(vector2.x + (float)(num2 * 100), vector2.y + (float)(num3 * 60), 80f, 40f), "ATTCK" + num4))
				{
					this.m_skill_stock[this.m_change_skill] = (ACT_PL_SKILL)m;
				}
			}
		}
		else if (this.m_page == DBGMENU_PAGE.PL_PARAM)
		{
			Vector2 vector3 = new Vector2(100f, 20f);
			// This page draws only a heading label.
			GUI.Label(new Rect(vector3.x, vector3.y + 20f, 150f, 40f), "PlayerParameter");
		}
	}
}
