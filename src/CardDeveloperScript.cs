/*
 * Builds a test sheet of monster cards and one commander card when the scene starts, so each
 * display mode can be checked at both card sizes. Start walks the static table and calls create
 * once per entry. Every card gets the same inspector values, and only display mode, size and
 * position come from the table. The commander card is created last, at the origin.
 */
using UnityEngine;

public class CardDeveloperScript : MonoBehaviour
{
	public GameObject m_MonsterCardPrefab;
	public GameObject m_CommanderCardPrefab;
	public int m_Level;
	public int m_Stamina;
	public int m_HeadCount;
	public int m_AwakeExp;
	public int m_AwakeLevel;
	public int m_Cost;
	public int m_Rarity;
	public int m_Variation;
	public int m_Edition;
	
#region Setup
	
	private class SetupData
	{
		public CardMonsterInitializeScript.Display display;
		/// <summary>
		/// Picks the texture in create and sets the back plate width in
		/// CardMonsterInitializeScript: 104 for 0, 216 otherwise.
		/// </summary>
		public int size; // 0:small / 1:large
		public Vector3 position;
		public SetupData(CardMonsterInitializeScript.Display display, int size, Vector3 position)
		{
			this.display = display;
			this.size = size;
			this.position = position;
		}
	}
	
	/// <summary>
	/// Ten entries: five display modes at size 0 in a column at x -365, and five at size 1 at x
	/// -195, with each Awake card placed further right at y 240.
	/// </summary>
	private static readonly SetupData[] r_SetupData = {
		new SetupData(CardMonsterInitializeScript.Display.Shop,      0, new Vector3(-365, 240, 0)),
		new SetupData(CardMonsterInitializeScript.Display.Normal,    0, new Vector3(-365, 80, 0)),
		new SetupData(CardMonsterInitializeScript.Display.HeadCount, 0, new Vector3(-365, -80, 0)),
		new SetupData(CardMonsterInitializeScript.Display.Skills,    0, new Vector3(-365, -240, 0)),
		new SetupData(CardMonsterInitializeScript.Display.Awake,     0, new Vector3(135, 240, 0)),
		
		new SetupData(CardMonsterInitializeScript.Display.Shop,      1, new Vector3(-195, 240, 0)),
		new SetupData(CardMonsterInitializeScript.Display.Normal,    1, new Vector3(-195, 80, 0)),
		new SetupData(CardMonsterInitializeScript.Display.HeadCount, 1, new Vector3(-195, -80, 0)),
		new SetupData(CardMonsterInitializeScript.Display.Skills,    1, new Vector3(-195, -240, 0)),
		new SetupData(CardMonsterInitializeScript.Display.Awake,     1, new Vector3(305, 240, 0)),
	};
	
#endregion
	
	void Start()
	{
		foreach(var setupData in r_SetupData)
		{
			create(setupData);
		}
		
		// コマンダー
		GameObject go = Instantiate(m_CommanderCardPrefab) as GameObject;
		go.transform.position = new Vector3(0, 0, 0);
		var script = go.GetComponent<CardCommanderInitializeScript>();
		script.InitializeCore(20002703, 99);
	}
	
	private void create(SetupData setupData)
	{
		GameObject go = Instantiate(m_MonsterCardPrefab) as GameObject;
		go.transform.position = setupData.position;
		
		var script = go.GetComponent<CardMonsterInitializeScript>();
		int textureId = setupData.size != 0 ? 10501803 : 10650003;
		// Skills is passed as null, so the Skills card shows 0/0/0.
		script.InitializeCore(textureId, m_Level, m_Stamina, m_HeadCount, null, m_AwakeExp, m_AwakeLevel, setupData.size, m_Cost, m_Rarity, m_Variation, setupData.display, m_Edition);
	}
}
