using UnityEngine;

/// <summary>
/// Raid monster information window script
/// </summary>
[AddComponentMenu("")]
public class DebrisRaidEnemyInfoWindowScript : MonoBehaviour
{
	public UIScrollList			m_List					= null;
	public ArrowSliderScript	m_Slider				= null;
	public GameObject			m_SpacePrefab			= null;	//space
	public GameObject			m_LinePrefab			= null;	//line
	public GameObject			m_BasePrefab			= null;	//Basic information
	public GameObject			m_TitlePrefab			= null;	//title
	public GameObject			m_FeatureLinePrefab		= null;	//Characteristic statement
	public GameObject			m_ContributorPrefab		= null;	//Order of meritorious achievements

	SIM_ArenaDebrisRaidList.SIM_DebrisRaidMonster m_Monster = null;

	/// <summary>
	/// Insert space
	/// </summary>
	void InsertSpace()
	{
		GameObject obj = Instantiate( m_SpacePrefab ) as GameObject;
		m_List.AddItem( obj );
	}

	/// <summary>
	/// Insert line
	/// </summary>
	void InsertLine()
	{
		GameObject obj = Instantiate( m_LinePrefab ) as GameObject;
		m_List.AddItem( obj );
	}

	/// <summary>
	/// Insert title
	/// </summary>
	/// <param name="symbol"></param>
	void InsertTitle( ushort symbol )
	{
		GameObject obj = Instantiate( m_TitlePrefab ) as GameObject;
		SpriteText st = obj.GetComponentInChildren<SpriteText>();
		st.Text = MLTable.GetString( symbol );

		m_List.AddItem( obj );
	}


	/// <summary>
	/// Initialize with information update
	/// </summary>
	/// <param name="monster"></param>
	public void Initialize( SIM_ArenaDebrisRaidList.SIM_DebrisRaidMonster monster )
	{
		m_Monster = monster;

		//[Basic information] View Box
		GameObject obj = Instantiate( m_BasePrefab ) as GameObject;
		DebrisRaidEnemyInfoBasicScript basic = obj.GetComponentInChildren<DebrisRaidEnemyInfoBasicScript>();
		basic.Initialize( monster );
		m_List.AddItem( obj );
	
		//space
		InsertSpace();

		//Characteristic statement.
		InsertTitle( (ushort)eMLTable.Id_Word_2081 );

		//space
		InsertSpace();

		//text
		string[] separater = new string[]{"\n", "<BR>", "<br>"};
		// Each line break or <BR>/<br> tag starts a new list row, and empty pieces are dropped. A
		// null feature string would throw here.
		string[] pss = monster.feature.Split( separater, System.StringSplitOptions.RemoveEmptyEntries );
		for( int i = 0; i < pss.Length; ++i )
		{
			GameObject line = Instantiate( m_FeatureLinePrefab ) as GameObject;
			SystemText_Active2Script st = line.GetComponentInChildren<SystemText_Active2Script>();
			st.Text = pss[i];
			m_List.AddItem( line );

			InsertSpace();
		}

		//Contributors
		if( monster.type != 0  &&
			monster.contributions != null && monster.contributions.Length > 0 )
		{
			//Separator:line
			InsertLine();

			//space
			InsertSpace();

			//Order of meritorious achievements
			InsertTitle( (ushort)eMLTable.Id_Word_2094 );
			
			//space
			InsertSpace();

			for( int i = 0; i < monster.contributions.Length; ++i )
			{
				GameObject item = Instantiate( m_ContributorPrefab ) as GameObject;
				DebrisRaidEnemyInfoContributerScript cont = item.GetComponentInChildren<DebrisRaidEnemyInfoContributerScript>();
				cont.Initialize( monster, i );
				m_List.AddItem( item );
			
				//space
				InsertSpace();
			}
		}




		// Run after all items are added, so the slider matches the final list length.
		m_Slider.AdjustSlider();
	}

	void Start()
	{
	}
}
