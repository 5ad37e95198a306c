/*
 * One row in the commander card's command list. Set fills the row number, the command name and
 * whether the command is unlocked yet. TapDetail opens a description window for the same command.
 */
using UnityEngine;

[AddComponentMenu("")]
public class CommanderCardWindowListItemScript : MonoBehaviour
{
	public SpriteText m_TextNumber;
	public SystemText_Active2Script m_TextCommandName;
	public SpriteText m_TextState;

	protected SIM_Commander m_Commander;
	protected SIM_Commander.Command m_Command;

	public void Set(SIM_Commander commander, int index)
	{
		// The index is zero-based and padded with one "0", so index 0 shows "01". Index 9 would
		// show "010".
		m_TextNumber.Text = "0" + (index+1).ToString();

		m_Commander = commander;
		m_Command = commander.commands[index];
		// Without uniqData the commander counts as level 1.
		int level = 1;
		if(commander.uniqData != null)
		{
			level = commander.uniqData.level;
		}
		// A command counts as unlocked once its lv is at or below the commander's level. Otherwise
		// the state text shows the level it is released at.
		if(m_Command.lv <= level)
		{
			m_TextState.Text = MLTable.GetString(ML.MASTER_TEXT.COMMANDER_LEVEL_UP_US);
		} else
		{
			string pre = MLTable.GetString(ML.MASTER_TEXT.COMMANDER_STATE_DISPLAY_RELEASE_US);
			m_TextState.Text = pre.Replace("[VALUE_01]", m_Command.lv.ToString());
		}

		CommanderCommandDataBase.Command com = AppGlobal.GetCommanderCommand(m_Command.id);
		m_TextCommandName.Text = com.name;
	}

	public void TapDetail()
	{
		// Guards against a tap before Set has run.
		if(m_Commander == null || m_Command == null)
		{
			return;
		}
		
		GameObject obj = Instantiate(ResourceManager.Load("SIM/CommanderCardWindow/Prefabs/CommanderCardCommandContentWindowPrefab")) as GameObject;
		SceneManager.AppendSceneRoot(obj);
		// The window is placed at this item's z minus one, so its depth differs from the list's.
		obj.transform.position = new Vector3(0, 0, this.transform.position.z - 1f);
		CommanderCardCommandContentWindowScript com = obj.GetComponent<CommanderCardCommandContentWindowScript>();
		com.OpenWindow( m_Command );
	}
}
