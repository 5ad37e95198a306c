/*
 * Exercises battle reports, the animation log, arena, raid, trial, ruin and skit code against the
 * engine's frame loop and a local HTTP listener. Most tests first rebuild global state through
 * Start or Net, which reset the engine host, recreate the AppGlobal and ResourceManager objects,
 * clear the static report context and load an English text table written from the given
 * id-tab-text lines. Network tests then point the game at Serve's listener, which answers by
 * requested file name, and drive either Access or a private coroutine started by RunFlow, stepping
 * frames until a condition holds or 2000 frames pass. Assertions check the recorded paths and form
 * bodies, the parsed data and the static values the flows leave behind.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class BattleTests
{
	/// <summary>
	/// Builds a minimal battle detail whose two commanders get distinct names, so a test can tell
	/// from a parsed line which commander it names.
	/// </summary>
	static SIM_ReportBattleDetail Detail( string script, string result )
	{
		SIM_ReportBattleDetail detail = new SIM_ReportBattleDetail();
		detail.comm_a = new SIM_ReportBattleDetail.SIM_BattleCommander();
		detail.comm_a.name = "Alba";
		detail.comm_d = new SIM_ReportBattleDetail.SIM_BattleCommander();
		detail.comm_d.name = "Dorn";
		detail.battle_script = script;
		detail.result = result;
		return detail;
	}

	// The texts are the lines of the English table, which the game loads.
	static void Start( params string[] texts )
	{
		// Reset comes first so objects and frame state left by an earlier test cannot carry over;
		// the two components are then created fresh on their own named objects.
		EngineHost.Reset();
		new GameObject( "AppGlobal" ).AddComponent<AppGlobal>();
		new GameObject( "GlobalScript" ).AddComponent<ResourceManager>();
		// The report context is static, so both its current report and its detail are cleared
		// here; otherwise a flow could read a report left by a previous test.
		ReportContextScript.Current = null;
		ReportContextScript.m_Detail = null;
		// The table has to be written before LoadTable reads it; placeholders such as [VALUE_01]
		// stay in the text for the code under test to fill.
		TextTests.WriteTable( MLTable.Language.English, texts );
		MLTable.LoadTable( MLTable.Language.English );
	}

	// Answers each request with the reply named by its file name, on this machine, and points the
	// game's base URL there.
	static LocalServer Serve( Dictionary<string, string> replies )
	{
		// Path.GetFileName drops the /sv/ prefix, so the keys are bare names such as
		// ArenaBattle.do; any unlisted name still gets a reply, with a non-zero res_code.
		LocalServer server = new LocalServer( path => replies.ContainsKey( Path.GetFileName( path ) ) ? replies[ Path.GetFileName( path ) ] : "{\"res_code\":1}" );
		// The trailing sv/ is why every recorded path below starts with /sv/.
		ServerComWork.stBaseURL = server.Url + "sv/";
		return server;
	}

	/// <summary>
	/// Resets globals and the prefetch state, then adds the shop access component to the object
	/// LocalServer.StartAccess returns; one frame runs so the new component gets a frame before the
	/// first request.
	/// </summary>
	static ShopNetAccessScript Net( params string[] texts )
	{
		Start( texts );
		CommonPrefetch.Reset();
		ShopNetAccessScript net = LocalServer.StartAccess().AddComponent<ShopNetAccessScript>();
		EngineHost.Run( 1 );
		return net;
	}

	/// <summary>
	/// Hands the request over and steps at most 2000 frames until its callback fires; the assertion
	/// turns a reply that never completes into a failure instead of an endless loop.
	/// </summary>
	static void Access( ShopNetAccessScript net, Shop.INetAccessRequest request )
	{
		bool done = false;
		net.ProcessNetAccess( request, () => done = true );
		for( int i = 0; i < 2000 && !done; i++ ) EngineHost.Run( 1 );
		Assert.True( done );
	}

	/// <summary>
	/// One player object is used for both the attack and the defense side of every report.
	/// </summary>
	const string PLAYER = "{\"user_id\":3,\"alliance_id\":0,\"lx\":1,\"ly\":2,\"leader\":0,\"user_name\":\"U\",\"field_name\":\"F\",\"nation\":1}";

	/// <summary>
	/// Builds one report's JSON; as the tests below show, type 15 with battle_result 1 reads as a
	/// win for the player and type 15 with 0 as a loss.
	/// </summary>
	static string ReportJson( int id, int type, int result )
	{
		return "{\"report_id\":" + id + ",\"type\":" + type + ",\"sub_type\":0,\"battle\":{\"battle_result\":" + result
			+ ",\"battle_type\":1,\"attack\":" + PLAYER + ",\"defense\":" + PLAYER + "}}";
	}

	[Fact]
	public void BattleReportTextIsParsedAndAShortLineSkipped()
	{
		Start( "3294\tBattle begins", "3255\t[COMMANDER_01] orders [COMMAND_01]", "3287\t[MONSTER_01] falls", "3297\tTurn [VALUE_01]" );

		// The first M-KILL has one argument fewer than the second and yields no line, which is why
		// six lines come back from five log lines.
		List<ReportParseBattle.ParseResult> lines = new ReportParseBattle.Parser().Parse( Detail(
			"TURN 0 0\nC-SKL 1 1 7\nM-KILL 5 1\nM-KILL 5 1 2\nTURN 0 2\n", "" ) );

		// TURN 0, C-SKL, the second M-KILL, then the banner of turn 2 framed by blank lines.
		Assert.Equal( 6, lines.Count );
		// Indexes follow that count: 0 is turn 0, 1 the skill, 2 the kill, 3 a blank line, 4 the
		// turn 2 banner and 5 another blank line.
		Assert.Equal( "Battle begins", lines[0].message );
		Assert.Equal( Color.yellow, lines[0].col );
		// The skill line names the comm_d commander and is drawn in red; only the fixed start is
		// checked because the command text comes from an id with no table row.
		Assert.StartsWith( "Dorn orders ", lines[1].message );
		Assert.Equal( Color.red, lines[1].col );
		Assert.EndsWith( " falls", lines[2].message );
		// The kill line keeps the monster it refers to, here id 5 from the log line's first
		// argument.
		Assert.Equal( 5, lines[2].monster.m_ID );
		Assert.Equal( "Turn 2", lines[4].message );
		// The turn banner sits at layer 0.
		Assert.Equal( 0, lines[4].layerLevel );
	}

	[Fact]
	public void AnimationLogIsParsedIntoCuts()
	{
		Start( "3287\t[MONSTER_01] falls", "3296\tSpoils" );
		AnimLog.Script.Scene scene = new AnimLog.Script.Scene();

		// The result text is parsed apart from the battle script; its STRING line comes back as
		// the message "won " with a trailing space.
		Assert.True( new AnimLog.Parser().Parse( Detail( "M-SMN 5 0 1\nM-KILL 7 1\nM-KILL 7 1 8\nBTL_END 0\n", "STRING won\n" ), scene ) );

		List<AnimLog.Script.Message> messages = new List<AnimLog.Script.Message>();
		int dies = 0, results = 0;
		// Actions are grouped into cuts, so every cut of the scene is walked to count them all.
		foreach( AnimLog.Script.Cut cut in scene.m_Cuts )
		{
			foreach( AnimLog.Script.BaseAction action in cut.m_Actions )
			{
				if( action is AnimLog.Script.Message ) messages.Add( (AnimLog.Script.Message)action );
				if( action is AnimLog.Script.Die ) dies++;
				if( action is AnimLog.Script.CaptionResult ) results++;
			}
		}
		// The short M-KILL adds nothing; the full one dies once, in red for the other side.
		Assert.Equal( 1, dies );
		// Exactly one result caption is made for the BTL_END line.
		Assert.Equal( 1, results );
		// The kill message is found by its fixed ending, since the part before it is filled from
		// the monster.
		AnimLog.Script.Message fall = messages.Find( m => m.m_String != null && m.m_String.EndsWith( " falls" ) );
		Assert.NotNull( fall );
		Assert.Equal( Color.red, fall.m_Color );
		Assert.Contains( messages, m => m.m_String == "Spoils" );
		Assert.Contains( messages, m => m.m_String == "won " );
	}

	[Fact]
	public void ReportListIsRead()
	{
		ShopNetAccessScript net = Net();
		using( LocalServer server = Serve( new Dictionary<string, string> {
			{ "ArenaReportList.do", "{\"res_code\":0,\"report_num\":2,\"page\":1,\"page_max\":4,\"type\":6,\"no_read_num_duel\":1,\"reports\":["
				+ ReportJson( 11, 15, 1 ) + "," + ReportJson( 12, 16, 0 ) + "]}" } } ) )
		{
			// Mode and Init together pick the list: the body starts with type=6&page=1, so DUEL is
			// sent as type 6 and Init's second argument is the page.
			ReportNS.CNetUserListRequest request = new ReportNS.CNetUserListRequest();
			request.Mode = ReportNS.CNetUserListRequest.MODE.DUEL;
			request.Init( ReportNS.CNetUserListRequest.DUEL, 1 );
			Access( net, request );

			// Exactly one request is sent, to ArenaReportList.do under the base path.
			Assert.Equal( new[] { "/sv/ArenaReportList.do" }, server.Paths.ToArray() );
			Assert.StartsWith( "type=6&page=1", server.Bodies[0] );
			Assert.False( request.IsError() );
			SIM_ReportList list = request.ResponseData.data;
			Assert.Equal( 4, list.page_max );
			Assert.Equal( 1, list.no_read_num_duel );
			// Reports keep the order of the reply's array.
			Assert.Equal( new[] { 11, 12 }, System.Array.ConvertAll( list.reports, r => r.report_id ) );
			// Type 15 is a report of the attacking side, 16 of the defending one.
			Assert.Equal( global::Report.BTL_SIDE_KIND.ATTACK, global::Report.GetPlayerSide( list.reports[0].type ) );
			Assert.Equal( global::Report.BTL_SIDE_KIND.DEFENSE, global::Report.GetPlayerSide( list.reports[1].type ) );
		}
	}

	/// <summary>
	/// Starts a non-public instance coroutine of the component by name through reflection; args
	/// must match the method's parameters, and a wrong name leaves method null so Invoke throws a
	/// NullReferenceException.
	/// </summary>
	static void RunFlow( MonoBehaviour owner, string flow, params object[] args )
	{
		System.Reflection.MethodInfo method = owner.GetType().GetMethod( flow, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic );
		owner.StartCoroutine( (System.Collections.IEnumerator)method.Invoke( owner, args ) );
	}

	[Fact]
	public void ArenaDuelIsEnteredAndItsResultRead()
	{
		ShopNetAccessScript net = Net();
		using( LocalServer server = Serve( new Dictionary<string, string> {
			{ "ArenaBattle.do", "{\"res_code\":0,\"report\":" + ReportJson( 31, 15, 1 ) + "}" } } ) )
		{
			// The list screen itself is not started: its rows and texts come from a scene.
			DuelListApplicationScript list = new GameObject( "DuelList" ).AddComponent<DuelListApplicationScript>();
			// Disabled so the list's own per-frame code does not run; only the flow started below
			// does.
			list.enabled = false;
			list.m_NetAccess = net;
			DuelListItemScript row = new GameObject( "Row" ).AddComponent<DuelListItemScript>();
			row.enabled = false;
			row.DuelMonster = new SIM_ArenaDuelList.SIM_DuelMonster();
			// The row's user_id is what the request sends as to_user_id.
			row.DuelMonster.user_id = 77;

			// With false as the flag the body carries cp_flag=0.
			RunFlow( list, "FlowDuelExec", row, false );
			// The flow ends by storing the returned report in the static context, so frames run
			// until Current is set or the bound is hit.
			for( int i = 0; i < 2000 && ReportContextScript.Current == null; i++ ) EngineHost.Run( 1 );

			Assert.Equal( "/sv/ArenaBattle.do", server.Paths[0] );
			Assert.StartsWith( "to_user_id=77&cp_flag=0", server.Bodies[0] );
			Assert.Equal( 31, ReportContextScript.Current.report_id );
			// Entering a duel also records ARENA_DUEL as the report type and Duel as the arena
			// transition.
			Assert.Equal( ReportNS.CNetUserListRequest.ARENA_DUEL, ReportContextScript.Type );
			// Report 31 has type 15 and battle_result 1, which reads as a win for the player.
			Assert.Equal( global::Report.BTL_END_RESULT.WIN, ReportContextScript.GetPlayerResult() );
			Assert.Equal( AppGlobal.ArenaTransition.Duel, AppGlobal.GetArenaTransition() );
		}
	}

	/// <summary>
	/// Creates a new object holding one component of type T, used to fill each field that a prefab
	/// would link.
	/// </summary>
	static T Part<T>( string name ) where T : Component
	{
		return new GameObject( name ).AddComponent<T>();
	}

	[Fact]
	public void RaidEnemyInfoIsRead()
	{
		ShopNetAccessScript net = Net( "1239\tLv [Lv_01]", "2074\tHP [VALUE_01]/[VALUE_02]", "2090\tAlliance target", "2092\tYours [VALUE_01]", "2093\tAll [VALUE_01]" );
		using( LocalServer server = Serve( new Dictionary<string, string> {
			{ "RaidArenaDuelList.do", "{\"res_code\":0,\"is_regist\":1,\"reload_tm\":0,\"page\":1,\"page_max\":1,\"remain\":2,\"cp\":0,\"cp_cost\":5,"
				+ "\"cp_remain\":0,\"raid_point\":0,\"raid_point_total\":0,\"recover_tm\":\"\",\"server_tm\":0,\"raid_monsters\":[{\"uniq_id\":900,"
				+ "\"boss_id\":4,\"boss_name\":\"Wyrm\",\"level\":30,\"type\":1,\"is_debris\":1,\"atk_num\":2,\"atk_num_all\":9,\"monster_num\":50,"
				+ "\"monster_total\":200,\"discovery_user\":\"Finder\",\"feature\":\"\",\"contribute_title\":\"\",\"time_limit\":0}]}" } } ) )
		{
			// The request only needs the page; the reply holds a single raid monster.
			RaidListApplicationScript.CNetArenaRaidList request = new RaidListApplicationScript.CNetArenaRaidList();
			request.page = 1;
			Access( net, request );
			Assert.Equal( new[] { "/sv/RaidArenaDuelList.do" }, server.Paths.ToArray() );

			// The panel's parts as its prefab holds them.
			RaidEnemyInfoBasicScript info = Part<RaidEnemyInfoBasicScript>( "Info" );
			info.m_ImageDebris = new GameObject( "Debris" );
			info.m_ImageDebris.SetActive( false );
			info.m_Level = Part<SpriteText>( "Level" );
			info.m_EnemyName = Part<SystemText_Active2Script>( "Name" );
			info.m_DiscovererName = Part<SystemText_Active2Script>( "Finder" );
			info.m_MosnterHP = Part<SpriteText>( "HP" );
			info.m_Target = Part<SpriteText>( "Target" );
			info.m_GaugeHP = Part<StatusExpGaugeScript>( "Gauge" );
			info.m_AttackPerson = Part<SpriteText>( "Person" );
			info.m_AttackAlliance = Part<SpriteText>( "Alliance" );
			// Initialize fills each part from that monster: level, boss and finder names, HP as
			// monster_num over monster_total, the target text for type 1, and the personal and
			// alliance attack counts.
			info.Initialize( request.ResponseData.data.raid_monsters[0] );

			Assert.Equal( "Lv 30", info.m_Level.Text );
			Assert.Equal( "Wyrm", info.m_EnemyName.Text );
			Assert.Equal( "Finder", info.m_DiscovererName.Text );
			Assert.Equal( "HP 50/200", info.m_MosnterHP.Text );
			Assert.Equal( "Alliance target", info.m_Target.Text );
			Assert.Equal( "Yours 2", info.m_AttackPerson.Text );
			Assert.Equal( "All 9", info.m_AttackAlliance.Text );
			// is_debris 1 turns the debris image on.
			Assert.True( info.m_ImageDebris.activeSelf );
			// The gauge is scaled on x to the remaining share: 50 / 200 = 0.25.
			Assert.Equal( 0.25f, info.m_GaugeHP.transform.localScale.x, 3 );
		}
	}

	[Fact]
	public void RaidIsEnteredWithItsUnitFirst()
	{
		ShopNetAccessScript net = Net();
		using( LocalServer server = Serve( new Dictionary<string, string> {
			{ "ArenaUnitEntry.do", "{\"res_code\":0}" },
			{ "RaidArenaBattle.do", "{\"res_code\":0,\"report\":" + ReportJson( 41, 15, 0 ) + "}" } } ) )
		{
			RaidExecFlowImpScript flow = new GameObject( "RaidFlow" ).AddComponent<RaidExecFlowImpScript>();
			flow.m_NetAccess = net;
			RaidExecFlowScript.RESULT result = RaidExecFlowScript.RESULT.NONE;
			// No attempt left: Begin opens no confirm window (its prefab comes from the scene).
			flow.Begin( new SIM_ArenaRaidList(), 900, 3, 2, r => result = r );
			// With 900, 3 and 2 passed to Begin, the unit entry body carries field_id=3 and
			// unit_no=2 and the battle body uniq_id=900, as asserted below.
			RunFlow( flow, "FlowRaidExec", false );
			// Begin's callback sets result, so frames run until it leaves NONE.
			for( int i = 0; i < 2000 && result == RaidExecFlowScript.RESULT.NONE; i++ ) EngineHost.Run( 1 );

			Assert.Equal( RaidExecFlowScript.RESULT.DONE, result );
			// The unit entry request is sent first and the raid battle request only after it.
			Assert.Equal( new[] { "/sv/ArenaUnitEntry.do", "/sv/RaidArenaBattle.do" }, server.Paths.ToArray() );
			// regulation_id=100 is added by the flow itself; it is not among Begin's arguments.
			Assert.StartsWith( "field_id=3&unit_no=2&regulation_id=100", server.Bodies[0] );
			Assert.StartsWith( "uniq_id=900&cp_flag=0", server.Bodies[1] );
			Assert.Equal( 41, ReportContextScript.Current.report_id );
			Assert.Equal( ReportNS.CNetUserListRequest.RAID, ReportContextScript.Type );
			// battle_result 0 on a type 15 report reads as a loss.
			Assert.Equal( global::Report.BTL_END_RESULT.LOSE, ReportContextScript.GetPlayerResult() );
		}
	}

	[Fact]
	public void TrialListIsRead()
	{
		ShopNetAccessScript net = Net();
		using( LocalServer server = Serve( new Dictionary<string, string> {
			{ "ExamDuelList.do", "{\"res_code\":0,\"is_regist\":1,\"reload_tm\":0,\"page\":2,\"page_max\":2,\"remain\":3,\"cp\":0,\"cp_cost\":5,"
				+ "\"cp_remain\":0,\"rank\":4,\"recover_tm\":\"12:00\",\"server_tm\":0,\"exam_monsters\":[{\"uniq_id\":8,\"commander_id\":2,"
				+ "\"commander_name\":\"Exam\",\"level\":9,\"type\":0,\"result\":1,\"prize\":[\"gold\",\"gem\"],\"exam_name\":\"First\",\"text\":\"t\",\"advice\":\"a\"}]}" } } ) )
		{
			TrialListApplicationScript.CNetArenaTrialList request = new TrialListApplicationScript.CNetArenaTrialList();
			// Page 2 is sent and the reply's page echoes it.
			request.page = 2;
			Access( net, request );

			Assert.False( request.IsError() );
			Assert.Equal( 2, request.ResponseData.data.page );
			Assert.Equal( 3, request.ResponseData.data.remain );
			Assert.Equal( "First", request.ResponseData.data.exam_monsters[0].exam_name );
			// prize is read as a string array in the reply's order.
			Assert.Equal( new[] { "gold", "gem" }, request.ResponseData.data.exam_monsters[0].prize );
		}
	}

	[Fact]
	public void RuinCaptureListIsRead()
	{
		// Net is called only for its resets and the access object; the ruin screen makes its own
		// request.
		Net();
		using( LocalServer server = Serve( new Dictionary<string, string> {
			{ "RuinsList.do", "{\"res_code\":0,\"type\":0,\"page\":1,\"page_max\":3,\"num_all\":5,\"num_user\":2,\"num_alliance\":3,\"ruins_list\":[]}" } } ) )
		{
			// The fade and resources the boot scene keeps; the fade's camera comes from that scene.
			GameObject global = new GameObject( "Global" );
			global.AddComponent<ResourceManager>();
			global.AddComponent<SimpleSprite>();
			global.AddComponent<FadeManager>().enabled = false;
			GameObject go = new GameObject( "Ruin" );
			// The object is kept inactive while its fields are filled, so the component's start-up
			// cannot run before they are set; activating it afterwards starts the screen, which
			// requests the list.
			go.SetActive( false );
			RuinApplicationScript ruin = go.AddComponent<RuinApplicationScript>();
			ruin.m_NoRuinsText = new GameObject( "NoRuins" ).AddComponent<SpriteText>();
			ruin.m_PageNumber = new GameObject( "Page" ).AddComponent<SpriteText>();
			ruin.m_TabAll = new GameObject( "All" ).AddComponent<UIRadioBtn>();
			ruin.m_ScrollList = new GameObject( "List" ).AddComponent<UIScrollList>();
			ruin.m_ArrowSlider = new GameObject( "Arrow" );
			go.SetActive( true );
			// Page 1 of page_max 3 prints as 1/3, and that text is what the loop waits for.
			for( int i = 0; i < 2000 && ruin.m_PageNumber.Text != "1/3"; i++ ) EngineHost.Run( 1 );

			Assert.Equal( new[] { "/sv/RuinsList.do" }, server.Paths.ToArray() );
			Assert.Equal( "1/3", ruin.m_PageNumber.Text );
			// The all tab shows num_all in parentheses after a leading space, here 5.
			Assert.Equal( " (5)", ruin.m_TabAll.Text );
			// ruins_list is empty, so the no-ruins text is shown.
			Assert.True( ruin.m_NoRuinsText.gameObject.activeSelf );
		}
	}

	[Fact]
	public void SkitScriptIsParsedAndItsSentencesRun()
	{
		Start();
		SIM_SkitData data = new SIM_SkitData();
		data.skits = new SIM_SkitData.Skit[] {
			new SIM_SkitData.Skit { id = 1, body = "MSG 1 2 0 5 10" },
			new SIM_SkitData.Skit { id = 2, body = "WAIT 3<BR>WAIT<BR>WAIT 1 2<BR>WAIT 2<BR>END" },
		};
		SkitContext context = new SkitContext();
		// Parse is given skit id 2 and produces one cut; skit 1 adds none.
		new SkitParser().Parse( context, 2, data );
		Assert.Single( context.CutList );

		GameObject go = new GameObject( "Stage" );
		SkitStageScript stage = go.AddComponent<SkitStageScript>();
		// The stage needs its window root before a cut uses it; the frame after lets its start-up
		// run.
		stage.m_WindowRootTransform = go.transform;
		EngineHost.Run( 1 );
		SkitCut cut = context.CutList[0];
		// Setup binds the cut to the stage and has to come before Execute, which returns true once
		// the cut is done; 600 frames bound the loop.
		cut.Setup( stage );
		float start = Time.time;
		int frames = 0;
		while( !cut.Execute() && frames < 600 )
		{
			EngineHost.Run( 1 );
			frames++;
		}
		// The two well-formed waits run one after the other: 0.3 s, then 0.2 s.
		Assert.InRange( Time.time - start, 0.45f, 1.5f );

		// Set up again, the cut replays and takes as long.
		cut.Setup( stage );
		// The clock is read again so the replay is measured on its own; the same window holds
		// because Setup restarts the cut from its first sentence.
		start = Time.time;
		for( frames = 0; !cut.Execute() && frames < 600; frames++ ) EngineHost.Run( 1 );
		Assert.InRange( Time.time - start, 0.45f, 1.5f );
	}

	[Fact]
	public void FrontPlacementWinsOverBackInTheLog()
	{
		// A back position alone counts as back; once a front flag is or-ed in the front wins, and
		// 0 is no back position.
		Assert.True( global::Report.IsBackPos( (int)BTL_PAR_POS.BACK_CENTER ) );
		Assert.False( global::Report.IsBackPos( (int)( BTL_PAR_POS.BACK_CENTER | BTL_PAR_POS.FORWORD_OFFENCE ) ) );
		Assert.False( global::Report.IsBackPos( 0 ) );
	}

	[Fact]
	public void DefenceReportsCountTheAttackerWinOnResultZero()
	{
		// The static context is set by hand, so no server or frame is needed; with type 2 and
		// battle_result left at 0 the attack side wins and the player loses.
		ReportContextScript.Current = new SIM_ReportList.SIM_Report();
		ReportContextScript.Current.battle = new SIM_ReportList.SIM_Report.SIM_Battle();
		ReportContextScript.Current.type = 2;
		Assert.Equal( global::Report.BTL_END_RESULT.WIN, ReportContextScript.ResultAttackSide() );
		Assert.Equal( global::Report.BTL_END_RESULT.LOSE, ReportContextScript.GetPlayerResult() );
		// battle_draw 1 turns the same report into a draw for the attack side.
		ReportContextScript.Current.battle.battle_draw = 1;
		Assert.Equal( global::Report.BTL_END_RESULT.DRAW, ReportContextScript.ResultAttackSide() );
		// Cleared so later tests do not see this report.
		ReportContextScript.Current = null;
	}

	[Fact]
	public void SkillBuffOfAnUnknownKindShowsNothing()
	{
		Start( "3390\tpower", "3412\t[MONSTER_01] [KIND_01] [VALUE_01]", "3418\t[VALUE_01]%" );
		AnimLog.Script.Scene scene = new AnimLog.Script.Scene();

		// The two lines differ only in the kind, 1 then 12, and the last value, 25 then 0.
		Assert.True( new AnimLog.Parser().Parse( Detail( "M-SKL-BUFF 5 1 2 1 2 25\nM-SKL-BUFF 5 1 2 12 2 0\n", "" ), scene ) );

		List<string> shown = new List<string>();
		foreach( AnimLog.Script.Cut cut in scene.m_Cuts )
			foreach( AnimLog.Script.BaseAction action in cut.m_Actions )
				if( action is AnimLog.Script.Message && ( (AnimLog.Script.Message)action ).m_String.Contains( "power" ) ) shown.Add( ( (AnimLog.Script.Message)action ).m_String );
		// Kind 1 recovers by tenths; kind 12 counts as the last kind, which is not shown.
		Assert.Single( shown );
		// Traced for kind 1: the value 25 in tenths is 2.5, and the 3418 percent text prints it as
		// 2.5%.
		Assert.EndsWith( "power 2.5%", shown[0] );
	}

	[Fact]
	public void RaidAndTrialReportDetailsAreAskedOfTheirOwnApis()
	{
		ShopNetAccessScript net = Net();
		const string DETAIL = "{\"res_code\":0,\"result\":\"\",\"battle_script\":\"\"}";
		using( LocalServer server = Serve( new Dictionary<string, string> {
			{ "ArenaUnitEntry.do", "{\"res_code\":0}" },
			{ "RaidArenaBattle.do", "{\"res_code\":0,\"report\":" + ReportJson( 41, 19, 0 ) + "}" },
			{ "ExamArenaBattle.do", "{\"res_code\":0,\"report\":" + ReportJson( 42, 8, 1 ) + "}" },
			{ "RaidArenaReportBattleDetail.do", DETAIL },
			{ "ExamArenaReportBattleDetail.do", DETAIL } } ) )
		{
			RaidExecFlowImpScript raid = new GameObject( "RaidFlow" ).AddComponent<RaidExecFlowImpScript>();
			raid.m_NetAccess = net;
			raid.Begin( new SIM_ArenaRaidList(), 900, 3, 2 );
			RunFlow( raid, "FlowRaidExec", false );
			// RunUntil steps frames until the raid flow reports a result.
			LocalServer.RunUntil( () => raid.GetResult() != RaidExecFlowScript.RESULT.NONE );
			// As the raid and trial lists do on a finished battle, before they load the battle log.
			CNetworkPrefetch.instance.Prefetch( "AnimationLog" );
			LocalServer.RunUntil( () => CommonPrefetch.Mode != CommonPrefetch.EXEC_MODE.BUSY );
			// Reset so the trial's prefetch starts from idle rather than from the raid's finished
			// state.
			CommonPrefetch.Reset();

			TrialExecFlowImpScript trial = new GameObject( "TrialFlow" ).AddComponent<TrialExecFlowImpScript>();
			trial.m_NetAccess = net;
			// Report 42 has type 8; like the raid's type 19, its detail has to be asked of the
			// matching API.
			trial.Begin( new SIM_ArenaExamList(), 8, 3, 2 );
			RunFlow( trial, "FlowTrialExec", false );
			LocalServer.RunUntil( () => trial.GetResult() != TrialExecFlowScript.RESULT.NONE );
			CNetworkPrefetch.instance.Prefetch( "AnimationLog" );
			LocalServer.RunUntil( () => CommonPrefetch.Mode != CommonPrefetch.EXEC_MODE.BUSY );

			// Six requests in order: each battle follows its unit entry and is followed by the
			// detail request of its own API.
			Assert.Equal( new[] { "/sv/ArenaUnitEntry.do", "/sv/RaidArenaBattle.do", "/sv/RaidArenaReportBattleDetail.do",
				"/sv/ArenaUnitEntry.do", "/sv/ExamArenaBattle.do", "/sv/ExamArenaReportBattleDetail.do" }, server.Paths.ToArray() );
		}
	}

	[Fact]
	public void ReportTappedInTheOthersTabAsksTheNormalDetail()
	{
		// The shared objects come from SystemTests.Globals, and the access object is started
		// without a shop component because the tap goes through the prefetch.
		SystemTests.Globals();
		CommonPrefetch.Reset();
		LocalServer.StartAccess();
		using( LocalServer server = Serve( new Dictionary<string, string> {
			{ "ReportBattleDetail.do", "{\"res_code\":0,\"result\":\"\",\"battle_script\":\"\"}" } } ) )
		{
			// The list screen itself is not started: its tabs and rows come from a scene.
			ReportApplicationScript list = Part<ReportApplicationScript>( "Report" );
			list.enabled = false;
			list.m_TabAttack = Part<UIRadioBtn>( "Attack" );
			list.m_TabDefense = Part<UIRadioBtn>( "Defense" );
			list.m_TabOther = Part<UIRadioBtn>( "Other" );
			// With the other tab selected, a type 1 report is expected to ask
			// ReportBattleDetail.do, not a raid or trial detail API.
			list.m_TabOther.Value = true;
			ReportDataAdapter report = new ReportDataAdapter();
			report.m_SimReport = new SIM_ReportList.SIM_Report();
			report.m_SimReport.type = 1;
			// RequireReceiver makes a missing TapReport handler get reported rather than silently
			// ignored.
			list.gameObject.SendMessage( "TapReport", report, SendMessageOptions.RequireReceiver );
			LocalServer.RunUntil( () => CommonPrefetch.Mode != CommonPrefetch.EXEC_MODE.BUSY );
			CommonPrefetch.Reset();

			Assert.Equal( new[] { "/sv/ReportBattleDetail.do" }, server.Paths.ToArray() );
		}
	}
}
