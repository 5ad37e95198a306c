/*
 * Test scene driver. Start builds a sample commander with fixed values and spawns both a card
 * window and a standalone card sprite for it. Tap builds a second sample and swaps it into the
 * window that Start opened, so Tap depends on Start having set m_Window. m_Sprite is kept but only
 * used in Start.
 */
using UnityEngine;

[AddComponentMenu("")]
public class CommanderCardWindowDevelopScript : MonoBehaviour
{
	public GameObject m_OpenWindowPrefab;
	public GameObject m_OpenSpritePrefab;

	private CommanderCardWindowScript m_Window;
	private CommanderCardWindowCardSpriteScript m_Sprite;

	void Start()
	{
		SIM_Commander commander = new SIM_Commander();
		// The same id that CommanderCardSpriteData falls back to when a card texture is missing.
		commander.c_id = 20000100;
		commander.name = "つのだ☆ひろ";
		commander.character = new SIM_Commander.Character();
		commander.character.beast 		= 1;
		commander.character.cryptid 	= 1;
		commander.character.demihuman 	= 1;
		commander.character.devil 		= 2;
		commander.character.dragon 		= 2;
		commander.character.giant 		= 2;
		commander.character.insect 		= 2;
		commander.character.spirit 		= 2;
		commander.character.undead 		= 0;
		commander.character.unknown		= 2;
		commander.character.angel		= 1;
		commander.layouts = new int[3] { 0,1,2 };
		commander.commands = new SIM_Commander.Command[5];
		for(int i=0;i<5;i++)
		{
			SIM_Commander.Command c = new SIM_Commander.Command();
			c.id = 100000;
			// The command levels are 1 to 5. With uniqData.level 3, the list item script marks
			// commands 1 to 3 as reached (lv <= level) and shows release levels 4 and 5 for the
			// rest.
			c.lv = i + 1;
			commander.commands[i] = c;
		}
		commander.uniqData = new SIM_Commander.UniqData();
		commander.uniqData.u_id = 1;
		commander.uniqData.exp = 100;
		commander.uniqData.exp_next = 200;
		commander.uniqData.level = 3;
		commander.uniqData.state = 1;

		GameObject obj = Instantiate(m_OpenWindowPrefab) as GameObject;
		m_Window = obj.GetComponent<CommanderCardWindowScript>();
		m_Window.OpenWindow(commander, null);

		GameObject obj2 = Instantiate(m_OpenSpritePrefab) as GameObject;
		m_Sprite = obj2.GetComponent<CommanderCardWindowCardSpriteScript>();
		m_Sprite.Initialize(commander);
	}

	void Tap()
	{
		SIM_Commander commander = new SIM_Commander();
		commander.c_id = 20000203;
		commander.name = "テスト";
		commander.character = new SIM_Commander.Character();
		commander.character.beast 		= 2;
		commander.character.cryptid 	= 2;
		commander.character.demihuman 	= 1;
		commander.character.devil 		= 0;
		commander.character.dragon 		= 1;
		commander.character.giant 		= 1;
		commander.character.insect 		= 2;
		commander.character.spirit 		= 2;
		commander.character.undead 		= 0;
		// The window has to cope with a different layout and command count from the Start sample
		// (four layouts, three commands).
		commander.layouts = new int[4] { 2,3,4,5 };
		commander.commands = new SIM_Commander.Command[3];
		for(int i=0;i<commander.commands.Length;i++)
		{
			SIM_Commander.Command c = new SIM_Commander.Command();
			c.id = 200000;
			// The levels are 0, 10 and 20. At level 10 the first two count as reached and the
			// third shows release level 20.
			c.lv = i * 10;
			commander.commands[i] = c;
		}
		commander.uniqData = new SIM_Commander.UniqData();
		commander.uniqData.u_id = 3;
		commander.uniqData.exp = 300;
		commander.uniqData.exp_next = 600;
		commander.uniqData.level = 10;
		commander.uniqData.state = 0;
		// m_Window is null if Start has not run.
		m_Window.ChangeCommander(commander);
	}
}
