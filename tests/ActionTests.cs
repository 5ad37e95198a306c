/*
 * Runs game code under the stub engine and checks the numbers it leaves behind. Most tests reset
 * EngineHost, install ActLoadDataProbe as the tables, and feed it rows as a comma line, through
 * the game's own text writer, or through BinaryFormatter. The game keeps tables, players, enemies,
 * debug parameters, UI and camera in statics, so each test clears what it set in a finally block,
 * and the next test starts without them. The network tests talk to a LocalServer and pump frames
 * with RunUntil until a callback has set a local.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using UnityEngine;
using Xunit;

public class ActionTests
{
	// Hands tables to ActLoadData's loaders, which the game otherwise feeds from its resources.
	class ActLoadDataProbe : ActLoadData
	{
		/// <summary>
		/// Installs this probe as ActLoadData's s_Instance; every test that calls it pairs it with
		/// Drop in finally, so no table outlives its test.
		/// </summary>
		public void Use() { s_Instance = this; }
		public static void Drop() { s_Instance = null; }
		/// <summary>
		/// Each of these passes its stream straight to one loader of the base class, so a test can
		/// feed a single table on its own.
		/// </summary>
		public static void Stage( Stream s ) { LoadStageData( s ); }
		public static void Enemy( Stream s ) { LoadEnemyData( s ); }
		public static void Tower( Stream s ) { LoadTowerData( s ); }
		public static void EnemyAi( Stream s ) { LoadEnemyAiData( s ); }
		public static void Player( Stream s ) { LoadPlayerData( s ); }
		public static void Resource( Stream s ) { LoadResourceData( s ); }
		public static void AttackPlayer( Stream s ) { LoadAttackPlayerData( s ); }
		public static void AttackPlayerHit( Stream s ) { LoadAttackPlayerHitData( s ); }
		public static void PlayerSkill( Stream s ) { LoadPlayerSkillData( s ); }
		public static void StatusChange( Stream s ) { LoadStatusChangeData( s ); }
		public static void EnemyState( Stream s ) { LoadMotionEnemyState( s ); }
	}

	/// <summary>
	/// Resets the stub engine before making the probe's object, so each caller starts from a fresh
	/// scene and must Drop the probe when it is done.
	/// </summary>
	static ActLoadDataProbe NewTables()
	{
		EngineHost.Reset();
		ActLoadDataProbe tables = new GameObject( "ActLoadData" ).AddComponent<ActLoadDataProbe>();
		tables.Use();
		return tables;
	}

	/// <summary>
	/// UTF-8 bytes of one comma-separated line, the row form the stage loader is given in the first
	/// test.
	/// </summary>
	static Stream Text( string s ) { return new MemoryStream( Encoding.UTF8.GetBytes( s ) ); }

	// A table in the game's text format, written by the game's own writer.
	static Stream Written( params ActBinaryData[] records )
	{
		// The game's TextWriter takes a path, so the table goes through a temp file that is read
		// back into memory and deleted; the loader then gets a plain stream positioned at 0.
		string path = Path.GetTempFileName();
		TextWriter tw = new TextWriter( path );
		// The layout is a name string, then the record count, then each record's own TextWrite, in
		// that order.
		tw.WriteString( "table" );
		tw.WriteInt32( records.Length );
		foreach( ActBinaryData r in records ) r.TextWrite( tw );
		// Closed before the read so the file holds everything written.
		tw.Close();
		byte[] bytes = File.ReadAllBytes( path );
		File.Delete( path );
		return new MemoryStream( bytes );
	}

	[Fact]
	public void StageTablesLoadFromTheTextAndBinaryFormats()
	{
		NewTables();
		try {
			// placement 5, cameras 1 and 0, offsets, door effect 7, opening BOSS_ARI, bgm 0, one heal stone
			ActLoadDataProbe.Stage( Text( "act_stage_data,1,5,1,0,1.5,2,-3,90,7,1,0,1,1,0.5,0,2," ) );
			// Stage rows are looked up from stage 0; the placement 5, z offset -3, BOSS_ARI
			// opening and one heal stone at z 2 come from the line above.
			ActStageData stage = ActLoadData.GetActStageData( (ACT_STAGE)0 );
			Assert.Equal( (ACT_PLACEMENT)5, stage.placement_id );
			Assert.Equal( -3f, stage.cam_ofs_z );
			Assert.Equal( ACT_ENSHUTU_CAMERA.BOSS_ARI, stage.enshutu );
			Assert.Single( stage.heal_stone );
			Assert.Equal( 2f, stage.heal_stone[0].z );

			// On a device whose culture writes a decimal comma, the written table reads back the same.
			System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
			// Under de-DE a float like 1.5 is written as 1,5, which would clash with the comma
			// separators; the asserts after the switch expect 1.5 and -3 back, so the writer and
			// loader must not follow the current culture.
			System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo( "de-DE" );
			try {
				ActLoadDataProbe.Stage( Written( stage ) );
			} finally {
				// Restored in finally, so a failing load does not leave the rest of the test run
				// on the German culture.
				System.Globalization.CultureInfo.CurrentCulture = culture;
			}
			Assert.Equal( 1.5f, ActLoadData.GetActStageData( (ACT_STAGE)0 ).cam_ofs_x );
			Assert.Equal( -3f, ActLoadData.GetActStageData( (ACT_STAGE)0 ).cam_ofs_z );

			// The game's binary tables need the serializer that .NET keeps switched off.
			System.AppContext.SetSwitch( "System.Runtime.Serialization.EnableUnsafeBinaryFormatterSerialization", true );
			// The enemy table is read as a serialized ActEnemyData array; its single row carries
			// scale 1.25 and hit radius 0.75, checked below.
			MemoryStream bin = new MemoryStream();
#pragma warning disable SYSLIB0011
			new BinaryFormatter().Serialize( bin, new ActEnemyData[] {
				new ActEnemyData( ACT_EN_FAMILY.NONE, (ACT_MDL_ID)0, 2, 1.25f, 3f, 1f, 0.5f, 0.75f, 1f, 0f, 1f, 1f, 1f ) } );
#pragma warning restore SYSLIB0011
			// Rewound after writing, or the loader would start reading at the end of the stream.
			bin.Position = 0;
			ActLoadDataProbe.Enemy( bin );
			ActEnemyData enemy = ActLoadData.GetActEnemyData( (ACT_EN_JOB)0 );
			Assert.Equal( 1.25f, enemy.scale );
			Assert.Equal( 0.75f, enemy.hit_r );
			// A job with no row, here NONE, gives null from the getter rather than a row.
			Assert.Null( ActLoadData.GetActEnemyData( ACT_EN_JOB.NONE ) );
		} finally {
			// Dropped in finally, so a failed assert still removes the tables.
			ActLoadDataProbe.Drop();
		}
	}

	[Fact]
	public void TheDungeonListGivesTheLobbyItsRoomAndDungeonRequests()
	{
		NewTables();
		try {
			// One row per tower; only the first is on the dungeon menu.
			ActTowerData[] towers = new ActTowerData[(int)ACT_TOWER.MAX];
			for( int i = 0; i < towers.Length; i++ ) {
				// A row for every ACT_TOWER below MAX, with dungeon ids 101000 + i, so tower 0 has
				// 101000: the id the server list below names and the one selected.
				towers[i] = new ActTowerData( (ACT_TOWER)i, true, i == 0 ? ActTowerData.MENU_TYPE.NORMAL : ActTowerData.MENU_TYPE.NONE,
					ActTowerData.DUNGEON_RANK.BEGINNERS, ACT_EFFECT_LIMIT.NONE, ACT_EFFECT_LIMIT.NONE, "name", "info", 1, 0, 101000 + i,
					"icon", "scene", new ACT_STAGE[] { (ACT_STAGE)0 } );
			}
			ActLoadDataProbe.Tower( Written( towers ) );
			ActUISharedData shared = ActUISharedData.GetInstance();
			// The dungeon list as a decoded JSON reply would give it: a list holding one
			// dictionary, for dungeon 101000.
			shared.MakeDataFromJSON_DungeonList( new List<object> { new Dictionary<string, object> {
				{ "dungeon_id", 101000 }, { "is_join", 1 }, { "category", 0 }, { "actplay_ticket", 1 },
				{ "difficulty", 3 }, { "status", 1 } } } );
			shared.SetSelectServerStageID( 101000 );

			ActUIDungeonSelectApplication app = new GameObject( "DungeonSelect" ).AddComponent<ActUIDungeonSelectApplication>();
			WWWForm all = new WWWForm();
			// The last argument picks the form: with 0 only the lobby flag is sent; with 1 the
			// selected stage id follows it.
			app.SetServerMessage( "ActplayRoomSelect.do", all, 0 );
			Assert.Equal( "is_access_from_lobby=0", Encoding.UTF8.GetString( all.data ) );
			WWWForm one = new WWWForm();
			app.SetServerMessage( "ActplayRoomSelect.do", one, 1 );
			// Fields come out in the order they were added, joined by '&', so the stage id follows
			// the lobby flag.
			Assert.Equal( "is_access_from_lobby=0&stage_id=101000", Encoding.UTF8.GetString( one.data ) );
		} finally {
			ActLoadDataProbe.Drop();
		}
	}

	// An enemy whose AI thinks against player 0, six units away: close band up to 3 units, middle
	// up to 10; in the middle band only action 2 has weight.
	static CActEnemy ThinkingEnemy( short[] hp_act, int hp )
	{
		NewTables();
		// The debug parameters and the event manager are set up before any character is made.
		ActMain.DBGPRM = new GameObject( "Debug" ).AddComponent<ActDebugParam>();
		CActEventMgr.Create();
		// Close band: all weight on action 0; middle band: all weight on action 2 (Moves fills the
		// rest with 0).
		ActAiMoveData[] close = Moves( 100, 0, 0 );
		ActAiMoveData[] middle = Moves( 0, 0, 100 );
		// The bands end at 3, 10 and 99 units; the player is placed at x 6, so the distance alone
		// gives the middle band, as the event-copy test asserts.
		ActAiEnData ai = new ActAiEnData( 0, 1, new ActParamData(), 0, new short[0], new short[0],
			new ActAiKyoriMoveData[] { new ActAiKyoriMoveData( 3f, close ), new ActAiKyoriMoveData( 10f, middle ), new ActAiKyoriMoveData( 99f, close ) },
			new ACT_EN_AI_EX[0], hp_act, new short[] { -1, -1 }, new ActAiEnYarareData[0] );
		// One AI row, AI 0, which the enemy is pointed at below.
		ActLoadDataProbe.EnemyAi( Written( ai ) );

		// The player array has ACT_PLAYER_MAX slots but only slot 0 is filled; it is placed six
		// units along x.
		ActMain.m_player = new CActPlayer[ActDef.ACT_PLAYER_MAX];
		ActMain.m_player[0] = new CActPlayer( 0 );
		ActMain.m_player[0].m_model.m_vec_pos = new Vector3( 6f, 0f, 0f );
		CActEnemy enemy = new CActEnemy( 0 );
		enemy.m_ai = 0;
		// Maximum hp 100 and current hp from the caller: 40 puts the enemy below half, 100 leaves
		// it full.
		enemy.m_param.hp = 100;
		enemy.m_hp = hp;
		enemy.SetTargetPlayerID( 0, true );
		return enemy;
	}

	/// <summary>
	/// Clears every static that ThinkingEnemy or the event-copy test sets (tables, players,
	/// enemies, game-over flags, debug parameters), so a failed test leaves none behind.
	/// </summary>
	static void EndThinking()
	{
		ActLoadDataProbe.Drop();
		ActMain.m_player = null;
		ActMain.m_enemy = null;
		ActMain.m_game_over = null;
		ActMain.DBGPRM = null;
	}

	/// <summary>
	/// Six slots of -1; the tests that use it expect the distance band to decide, not an HP action.
	/// </summary>
	static readonly short[] NoHpActions = { -1, -1, -1, -1, -1, -1 };

	[Fact]
	public void AnEnemyBelowHalfHpTakesItsHpActionFirst()
	{
		try {
			// Slot 3 holds 4 and hp is 40 of 100; the asserts expect HP action 1 and act HP_50,
			// and the CLOSE band even though the player stands in the middle band.
			CActEnemy enemy = ThinkingEnemy( new short[] { -1, -1, -1, 4, -1, -1 }, 40 );
			enemy.ExecAiThink();

			Assert.Equal( 1, enemy.m_ai_hp_action );
			Assert.Equal( (int)ACT_AI_HP.HP_50, enemy.m_ai_act_no );
			Assert.Equal( ACT_AI_KYORI_TYPE.CLOSE, enemy.m_ai_kyori_type );
		} finally {
			EndThinking();
		}
	}

	[Fact]
	public void TheAiChoiceReachesTheOtherPlayersCopyOfTheEnemy()
	{
		try {
			// Full hp with no HP actions, so the choice comes from the distance bands.
			CActEnemy enemy = ThinkingEnemy( NoHpActions, 100 );
			enemy.ExecAiThink();

			// What this client sent arrives at another: the same enemy there takes the choice over.
			ActMain.m_game_over = new int[ActDef.ACT_PLAYER_MAX];
			// The receiving side needs its own player, enemy array and game-over flags, with the
			// enemy present and active, before events are applied.
			ActMain.m_player[0].m_exist = ACT_EXIST.ON;
			CActEnemy copy = new CActEnemy( 0 );
			copy.m_exist = ACT_EXIST.ON;
			copy.m_state = ACT_ENEMY_STATE.NOW;
			ActMain.m_enemy = new CActEnemy[ActDef.ACT_ENEMY_MAX];
			ActMain.m_enemy[0] = copy;
			// Copies what this client queued for sending into the receive buffer and sets the
			// receive count to the sent count, as if the events had arrived over the network.
			System.Array.Copy( CActEventMgr.m_event_buf, CActEventMgr.m_event_buf_recv, CActEventMgr.m_event_buf_idx );
			CActEventMgr.m_event_buf_recv_idx = CActEventMgr.m_event_buf_idx;
			CActEventMgr.ExecEvent();

			// The copy ends in the middle band with action 2, the only weighted one there; the
			// timer 30 is the first value Moves gives every move row.
			Assert.Equal( ACT_AI_KYORI_TYPE.MIDDLE, copy.m_ai_kyori_type );
			Assert.Equal( 2, copy.m_ai_act_no );
			Assert.Equal( 30f, copy.m_ai_think_timer );
		} finally {
			EndThinking();
		}
	}

	[Fact]
	public void APlayersHitDamagesAnEnemyAndBuildsUpItsPoison()
	{
		// No tables are loaded here, so only the engine is reset and the finally block clears just
		// the player and debug statics.
		EngineHost.Reset();
		try {
			ActMain.DBGPRM = new GameObject( "Debug" ).AddComponent<ActDebugParam>();
			ActMain.m_player = new CActPlayer[ActDef.ACT_PLAYER_MAX];
			CActPlayer player = ActMain.m_player[0] = new CActPlayer( 0 );
			player.m_param.physical_at = 100;
			player.ExecStatus();
			player.SetBuff();
			CActEnemy enemy = new CActEnemy( 0 );
			enemy.m_param.physical_df = 50;
			// Poison durability 40, used by the ailment checks below.
			enemy.m_slot_data.st_param.durability[(int)ACT_ST_PARAM.POISON] = 40;
			enemy.ExecStatus();
			enemy.SetBuff();

			// A physical, non-elemental frontal hit at full rate carrying 100 poison; status2 NONE
			// leaves the second ailment out.
			ActAttackHitData hit = new ActAttackHitData();
			hit.front_damage = 1f;
			hit.at_damage_type = ACT_AT_DAMAGE_TYPE.PHYSICAL;
			hit.attri = ACT_ATTRIBUTE.NONE;
			hit.status1 = ACT_ST_PARAM.POISON;
			hit.status_val1 = 100;
			hit.status2 = ACT_ST_PARAM.NONE;
			ActDamageCalcAtData at = new ActDamageCalcAtData();
			at.param = player.m_param;
			at.buff_data = player.m_buff;
			at.slot_data = player.m_slot_data;
			at.hit_data = hit;
			at.bust_rate = 1f;
			at.fb_type = ACT_FB_TYPE.FRONT;
			at.hit_chara_type = ACT_CHARA_TYPE.PLAYER;
			at.family = ACT_EN_FAMILY.NONE;
			ActDamageCalcDfData df = new ActDamageCalcDfData();
			df.param = enemy.m_param;
			df.buff_data = enemy.m_buff;
			df.slot_data = enemy.m_slot_data;

			// Starts at MISS, so the NORMAL assert shows the call set the type.
			ACT_DAMAGE_TYPE type = ACT_DAMAGE_TYPE.MISS;
			int damage = 0, spread = 0;
			enemy.CalcDamagePoint( ref type, ref damage, ref spread, at, df );
			Assert.Equal( ACT_DAMAGE_TYPE.NORMAL, type );
			Assert.Equal( 55, damage );				// attack 100 less 0.9 of defence 50
			// The spread is random; the test only bounds it to -4 through 5.
			Assert.InRange( spread, -4, 5 );

			// Durability 40 lets 60 of each 100 poison through; the second hit passes 100.
			int val = CActCharaBase.CalcAttackStParamVal( enemy.m_chara_type, ACT_ST_PARAM.POISON, ACT_CHARA_TYPE.PLAYER, 0, hit );
			// Asked once before SetStParam stores its 60 and once after: 0 with nothing stored, 1
			// once a second 60 would take the total to 120.
			Assert.Equal( 0, enemy.CalcStParam( ACT_ST_PARAM.POISON, val, false, false ) );
			Assert.Equal( 60, enemy.SetStParam( ACT_ST_PARAM.NONE, ACT_ST_PARAM.POISON, val ) );
			Assert.Equal( 1, enemy.CalcStParam( ACT_ST_PARAM.POISON, val, false, false ) );
		} finally {
			ActMain.m_player = null;
			ActMain.DBGPRM = null;
		}
	}

	// The regulation reply for a room of one: player 0 with every number the action game reads
	// set to 1, no enemies and no treasures.
	static string Regulation()
	{
		// The user name Alba is what the room test later expects in the member callback and in the
		// load parameters.
		StringBuilder player = new StringBuilder( "{\"player_no\":0,\"job\":1,\"user_name\":\"Alba\"" );
		// Seven skill sets with seven keys each, 49 fields.
		foreach( string n in new[] { "base", "1", "2", "3", "4", "5", "6" } )
			foreach( string k in new[] { "id", "count", "effect", "level", "num_type", "type", "use_sp" } )
				player.Append( ",\"skill_" + n + "_" + k + "\":1" );
		// Ten ailments with a tolerance and an attack field each, 20 fields.
		foreach( string st in new[] { "giddiness", "poison", "flinches", "paralysis", "freeze", "swoon", "sleep", "burn", "kb", "curse" } )
			player.Append( ",\"tolerance_" + st + "\":1,\"atc_" + st + "\":1" );
		// The remaining 22 stat and account keys, also all 1.
		foreach( string k in ( "level hp sp sp_rcv atc df mdf crt spd protector_type weapon_type fire water wind thunder"
			+ " world_id user_id play_count revival hp_auto hp_auto_type hp_rcv" ).Split( ' ' ) )
			player.Append( ",\"" + k + "\":1" );
		// Reply code 0 for dungeon 101000, with the one player and empty enemy and treasure
		// arrays.
		return "{\"res_code\":0,\"dungeon_id\":101000,\"players\":[" + player + "}],\"enemy\":[],\"treasure\":[]}";
	}

	// The room ready screen, kept from starting: its parts come from the scene.
	static ActUIRoomReadyApplication RoomReady()
	{
		ActUIRoomReadyApplication app = new GameObject( "RoomReady" ).AddComponent<ActUIRoomReadyApplication>();
		app.enabled = false;
		return app;
	}

	[Fact]
	public void TheRoomReadySortieSetsTheLoadParametersFromTheRegulationReply()
	{
		EngineHost.Reset();
		// Cleared first, so the assert at the end shows this run set it.
		ActDef.act_load_param_set_flag = false;
		LocalServer.StartAccess();
		// The same user id 42 goes into the room parameters below.
		ServerComWork.userID = 42;
		using( LocalServer server = new LocalServer( Regulation() ) )
		{
			// The base URL carries a sim/ prefix; Paths[0] below expects the regulation request to
			// be the first this server records, under that prefix.
			ServerComWork.stBaseURL = server.Url + "sim/";
			ActUIRoomReadyApplication app = RoomReady();
			ActUIUseNetActMng net = app.gameObject.AddComponent<ActUIUseNetActMng>();
			NetActMng.InitParam param = new NetActMng.InitParam();
			param.m_CreateRoom = NetActMng.SPE_BOOL.TRUE;
			param.m_userId = 42;
			param.m_user_name = "Alba";
			param.m_job_id = 1;
			param.m_stage_id = 101000;
			int stage = 0;
			string member = null;
			bool sortie = false;
			// Each step's callback sets a local; RunUntil pumps frames until that local changes,
			// so each request has finished before the next one starts.
			net.StartCoroutine( net.CoRequestAccessRoom( param, id => stage = id, ( fatal, message ) => {} ) );
			LocalServer.RunUntil( () => stage != 0 );
			net.StartCoroutine( net.CoCheckRoom( ( i, name, job, level ) => { if( i == 0 ) member = name; }, () => sortie = true, error => {} ) );
			LocalServer.RunUntil( () => member != null );
			// The sortie sends the regulation request through the screen's RequestRegulation; the
			// check-room callback sets sortie once it is through.
			net.RequestSortie( app.RequestRegulation );
			LocalServer.RunUntil( () => sortie );
			// Disconnects and runs one more frame before the asserts.
			net.StartCoroutine( net.CoServerDeconnect() );
			EngineHost.Run( 1 );

			Assert.Equal( 101000, stage );
			Assert.Equal( "Alba", member );
			Assert.Equal( "/sim/ActplayRegulation.do", server.Paths[0] );
			Assert.True( ActDef.act_load_param_set_flag );
			Assert.Equal( 1, ActDef.act_load_param.player_flag[0] );
			Assert.Equal( "Alba", ActDef.act_load_param.player[0].user_name );
		}
		// A raid boss's defense and magic attack each take their own value.
		RoomReady().GetServerMessage( "ActplayRegulation.do", new ServerSimpleJSON( Regulation().Replace( "{\"res_code\":0,",
			"{\"res_code\":0,\"raid_hp\":1,\"raid_mhp\":2,\"raid_attack\":3,\"raid_defense\":4,\"raid_m_attack\":5,\"raid_m_defense\":6," ), true ).parse() );
		Assert.Equal( 4f, ActDef.act_load_param.raid_boss.physical_df );
		Assert.Equal( 5f, ActDef.act_load_param.raid_boss.magic_at );
	}

	[Fact]
	public void TheActionGameWithTheRoomsParametersRunsPastItsSyncToLoading()
	{
		EngineHost.Reset();
		// The regulation reply is applied straight to the screen, with no server, to fill the load
		// parameters.
		RoomReady().GetServerMessage( "ActplayRegulation.do", new ServerSimpleJSON( Regulation(), true ).parse() );
		// What the action scene holds: the global objects, the main camera and the stage set.
		GameObject global = new GameObject( "Global" );
		global.AddComponent<QuitManager>();
		global.AddComponent<EconomyMode>();
		// The object is inactive while ErrorDialog is added and given its window, so the field is
		// set before the object becomes active again.
		global.SetActive( false );
		global.AddComponent<ErrorDialog>().m_windowObj = global.AddComponent<GenericWindow>().gameObject;
		global.SetActive( true );
		GameObject camera = new GameObject( "Camera" );
		// The camera is tagged MainCamera.
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		GameObject stage = new GameObject( "ActStageSet" );
		// Same order as above: the tower id is set while the stage set is inactive.
		stage.SetActive( false );
		stage.AddComponent<ActStageSet>().m_stringTowerID = "TOWER_0_LV2";
		stage.SetActive( true );
		GameObject act = new GameObject( "ActMain" );
		act.AddComponent<ActDebugParam>();
		act.AddComponent<ActControlParam>();
		// ActMain is added after its debug and control parameters on the same object.
		act.AddComponent<ActMain>();
		LocalServer.RunUntil( () => ActMain.m_mode == ACT_MODE.LOAD );

		Assert.Equal( ACT_MODE.LOAD, ActMain.m_mode );
		// The parameters came from the regulation reply, so the game is not in its no-server mode.
		Assert.False( ActDef.act_load_param.no_server_mode );
	}

	[Fact]
	public void AnHpBarSetInTheFrameItIsMadeShowsThatValue()
	{
		EngineHost.Reset();
		GaugeBar bar = new GameObject( "BarHP_1" ).AddComponent<GaugeBar>();
		// Maximum and value are both set before any frame runs; after one frame the bar holds 50
		// and its x scale is 50 / 200 = 0.25.
		bar.SetMaximum( 200 );
		bar.Set( 50 );
		EngineHost.Run( 1 );
		Assert.Equal( 50f, bar.Get() );
		Assert.Equal( 0.25f, bar.transform.localScale.x );
	}

	[Fact]
	public void ADeadPlayersUpdateCountsItsDeathCounterDown()
	{
		NewTables();
		try {
			ActMain.DBGPRM = new GameObject( "Debug" ).AddComponent<ActDebugParam>();
			// One job with one motion, idle.
			ActLoadDataProbe.Player( Written( new ActPlayerPack( new ACT_PL_JOB[] { 0 }, new Dictionary<int, ACT_PL_JOB>(),
				new Dictionary<ACT_PL_JOB, ActPlayerData>(), new Dictionary<ACT_PLAYER_MODEL, Dictionary<int, ActPlayerModelData>>(),
				new Dictionary<ACT_PLAYER_LEVEL, ActPlayerLvData>(), new ACT_ATTACK_PL[0, 0],
				new ActMotionPlayerState[] { new ActMotionPlayerState( 0, ACT_PRIO_PL.IDLE, new ACT_MOTION_PL_STATE[] { ACT_MOTION_PL_STATE.IDLE } ) },
				new ActMotionPlayerData[,] { { new ActMotionPlayerData( ActMotionLockData.s_Default, null, 0, 0f, 0f, new ActMotionPlayerFrameData() ) } } ) ) );
			// The single motion name idle matches the clip name given to the model's Animation
			// below.
			ActLoadDataProbe.Resource( Written( new ActResourceData( "", new string[0], "", new string[] { "idle" }, "", new string[0], "", new string[0], "", new string[0], null ) ) );
			// The effect pool as its loader leaves it when no effect is needed.
			CEffectManager.m_num_load_effect_size = new int[258];
			CEffectManager.m_ptc_top_idx = new int[258];
			CEffectManager.m_effect = new CEffect[0];
			// Player 1, a friend, with the model, controller, root node and shadow filled in by
			// hand before Exec.
			CActPlayerFriend friend = new CActPlayerFriend( 1 );
			// The models the missing assets would give: the body with its idle clip and root node, and the shadow.
			GameObject body = friend.m_model.m_mdl = new GameObject( "model" );
			body.AddComponent<Animation>().AddClip( new AnimationClip(), "idle" );
			friend.m_model.m_chara_controller = body.AddComponent<CharacterController>();
			friend.m_model.m_node_trans[0] = body.transform;
			friend.m_model_shadow.m_mdl = new GameObject( "shadow" );
			// The death counter starts at 3; one Exec of the dead player takes it to 2.
			friend.m_st_change_time[(int)ACT_STATUS_CHANGE.DEAD] = 3;
			friend.Exec( false );
			Assert.Equal( 2, friend.m_st_change_time[(int)ACT_STATUS_CHANGE.DEAD] );
		} finally {
			// Releases the effect pool statics set above, along with the tables and debug
			// parameters.
			CEffectManager.Release();
			ActLoadDataProbe.Drop();
			ActMain.DBGPRM = null;
		}
	}

	[Fact]
	public void APlayersRangeSkillHittingAnEnemyLeavesItsAilmentReductionOff()
	{
		try {
			CActEnemy enemy = ThinkingEnemy( NoHpActions, 100 );
			// The action scene's UI and camera, which show and shake nothing here.
			ActMain.m_ui = new CActMainUI();
			ActMain.m_camera = new GameObject( "Camera" ).AddComponent<ActCamera>();
			// The enemy state table with a single IDLE row.
			ActLoadDataProbe.EnemyState( Written( new ActMotionEnemyState( ACT_MOTION_EN_STATE.IDLE, ACT_MOTION_EN.NONE, 0, new ACT_MOTION_EN_STATE[0] ) ) );
			// Player 0's first skill changes its range, by 30; its attack's hit slows for 300 frames.
			ActLoadDataProbe.PlayerSkill( Written( new ActPlayerSkillData { skill_change_tgt = ACT_SKILL_CHANGE_TGT.RANGE, at_mot = new ACT_MOTION_PL_STATE[0],
				next_mot = new ACT_MOTION_PL_STATE[CActCharaBase.ACT_SKILL_ATTACK_MAX, CActCharaBase.ACT_SKILL_NEXT_ATTACK_MAX], lv_lock = new byte[0],
				lv_lock_charge = new byte[0], force_key_rot_flag = new ACT_FORCE_KEY_ROT[0], fly = new ActFlyCntData[0] } ) );
			ActMain.m_player[0].m_skill_num_type[0] = ACT_SKILL_NUM_TYPE.SEISUU;
			ActMain.m_player[0].m_skill_effect[0] = 30;
			ActLoadDataProbe.AttackPlayer( Written( new ActAttackData { hit = new short[0], fly = new short[0], eff_play = new short[0],
				hit_se = ACT_SE_ID.NONE, se_id = new ACT_SE_ID[0], se_frame = new short[0], camera_hit_add = ACT_ADD_CAMERA.NONE } ) );
			ActLoadDataProbe.AttackPlayerHit( Written( new ActAttackHitData { status_change = ACT_STATUS_CHANGE.SLOW, damage_eff = -1 } ) );
			// Sized so SLOW is the last index; only that entry is set, with time 300.
			ActStatusChangeData[] changes = new ActStatusChangeData[(int)ACT_STATUS_CHANGE.SLOW + 1];
			changes[(int)ACT_STATUS_CHANGE.SLOW] = new ActStatusChangeData { time = 300, moji = ACT_STATUS_CHANGE_MOJI.NONE, eff = -1 };
			// The status change table is read through BinaryFormatter, like the enemy table in the
			// first test.
			System.AppContext.SetSwitch( "System.Runtime.Serialization.EnableUnsafeBinaryFormatterSerialization", true );
			MemoryStream bin = new MemoryStream();
#pragma warning disable SYSLIB0011
			new BinaryFormatter().Serialize( bin, changes );
#pragma warning restore SYSLIB0011
			bin.Position = 0;
			ActLoadDataProbe.StatusChange( bin );

			// A normal hit from a player with no enchantment, fed to the enemy's damage event.
			ActEvent_DAMAGE hit = new ActEvent_DAMAGE();
			hit.damage_chara_type = ACT_CHARA_TYPE.PLAYER;
			hit.enchant_hit = ACT_BUKI_ENC.NONE;
			hit.damage_type = ACT_DAMAGE_TYPE.NORMAL;
			enemy.Event_DAMAGE( new ActEventBase(), hit, false );
			// The slow keeps its own time: only an ailment reduction skill sets it to the skill's 30.
			Assert.Equal( ACT_STATUS_CHANGE.SLOW, enemy.m_status_change[0].id );
			// The slow keeps the 300 from its table, not the 30 the range skill carries.
			Assert.Equal( 300f, enemy.m_status_change[0].time );
		} finally {
			EndThinking();
			ActMain.m_ui = null;
			ActMain.m_camera = null;
		}
	}

	/// <summary>
	/// Builds ACT_AI_ACT_COUNT_MAX move rows; row i gets the i-th weight or 0, so Moves(0, 0, 100)
	/// gives weights 0, 0, 100 and zeros after. Every row has 30 as its first value, target IKARI,
	/// WALK_FRONT and number i + 1.
	/// </summary>
	static ActAiMoveData[] Moves( params int[] weights )
	{
		ActAiMoveData[] moves = new ActAiMoveData[CActCharaBase.ACT_AI_ACT_COUNT_MAX];
		for( int i = 0; i < moves.Length; i++ ) {
			// Weights are cast to sbyte, so values above 127 would wrap; the tests pass at most
			// 100.
			sbyte w = (sbyte)( i < weights.Length ? weights[i] : 0 );
			moves[i] = new ActAiMoveData( 30, ACT_AI_TGT_TYPE.IKARI, (short)ActEnMove.WALK_FRONT, (short)( i + 1 ), w );
		}
		return moves;
	}
}
