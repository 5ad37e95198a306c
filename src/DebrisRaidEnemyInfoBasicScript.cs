using UnityEngine;

[AddComponentMenu("")]
public class DebrisRaidEnemyInfoBasicScript : MonoBehaviour
{
	public GameObject m_ImageDebris = null;					///< Debris image
	public SpriteText m_Level = null;						///< level 
	public SimpleSprite m_CardIllust = null;				///< Card illustration
	public SystemText_Active2Script m_EnemyName = null;		///< Enemy name
	public SystemText_Active2Script m_DiscovererName = null;///< Discoverer name
	public SpriteText m_MosnterHP = null;						///< mosnter HP
	public SpriteText m_Target = null;						///< Type
	public StatusExpGaugeScript m_GaugeHP = null;			///< HP Gauge
	public SpriteText m_AttackPerson = null;				///< Personal attack power
	public SpriteText m_AttackAlliance = null;				///< Attack power of all

	/// <summary>
	/// Initialize
	/// </summary>
	/// <param name="monster"></param>
	public void Initialize( SIM_ArenaDebrisRaidList.SIM_DebrisRaidMonster monster )
	{
		// illustration
		CommanderDataBase.Commander commander = AppGlobal.GetCommander( monster.boss_id );
		// Falls back to a fixed default card texture when none is found for this t_id. If that
		// also fails, the current illustration is left unchanged.
		if( m_CardIllust )
		{
			int t_id = commander.t_id;
			Texture2D tex = null;

			//Card image
			string pass  = string.Format( "Cards/Frame/Textures/c{0}", t_id );
			Object asset = ResourceManager.Load( pass, typeof(Texture2D) );
			if( asset == null ){
				asset = ResourceManager.Load( "Cards/Frame/Textures/c20000100", typeof(Texture2D) );
			}
			if( asset != null ){
				tex = asset as Texture2D;
			}
			if( tex ){
				m_CardIllust.SetTexture( tex );
			}
		}

		//Display debris image
		m_ImageDebris.gameObject.SetActive(monster.is_debris != 0);

		string symbol;
		//level 
		symbol = MLTable.GetString( (ushort)eMLTable.Id_Word_1239 );	//[Lv_01]
		// The placeholder tokens are replaced by plain text substitution, so a translated string
		// without the token shows unchanged.
		m_Level.Text = symbol.Replace( "[Lv_01]", monster.level.ToString() );

		//Enemy name
		m_EnemyName.Text	 = monster.boss_name;

		//Discoverer name
		m_DiscovererName.Text = monster.discovery_user;

		//HP
		symbol = MLTable.GetString( (ushort)eMLTable.Id_Word_2074 );	//Currently[VALUE_01] / [VALUE_02]
		symbol = symbol.Replace( "[VALUE_01]", monster.monster_num.ToString() );
		symbol = symbol.Replace( "[VALUE_02]", monster.monster_total.ToString() );
		m_MosnterHP.Text = symbol;

		//HP Gauge
		m_GaugeHP.SetGauge( monster.monster_total, monster.monster_num );

		//Target
		eMLTable id;
		// Type 0 selects one target label, and any other value selects the other. The info window
		// also shows contributors only for non-zero types.
		if( monster.type == 0 )
		{
			id = eMLTable.Id_Word_2091;
		}
		else
		{
			id = eMLTable.Id_Word_2090;
		}
		m_Target.Text = MLTable.GetString( (ushort)id );

	
		//Each attack power
		symbol = MLTable.GetString( (ushort)eMLTable.Id_Word_2092 );		//Attack power of each minute is[VALUE_01]
		symbol = symbol.Replace( "[VALUE_01]", monster.atk_num.ToString() );
		m_AttackPerson.Text = symbol;
	
		//Attack of the whole person
		symbol = MLTable.GetString( (ushort)eMLTable.Id_Word_2093 );		//Attack power of the whole person is[VALUE_01]
		symbol = symbol.Replace( "[VALUE_01]", monster.atk_num_all.ToString() );
		m_AttackAlliance.Text = symbol;
	}
}
