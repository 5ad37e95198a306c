/*
 * Checks how sign-in, account, castle, city, quest, status, unit and gacha features build their
 * requests and read replies. Most tests set ServerComWork's base or auth URL, build a
 * ServerWebRequest through a static callDelegate or a request object's Init and CreateRequest, and
 * compare its URL and ASCII form body; parsing tests hand JSON text or decoded dictionaries
 * straight to the parse methods. Tests that need a real round trip use ServeOnce, which starts the
 * game's access object, answers one request from a local listener and steps frames until a
 * condition holds. Because the URLs, AppGlobal and the engine host are global, tests that rely on
 * them set or reset them first.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Xunit;

public class HomeTests
{
	/// <summary>
	/// Turns the request's form bytes back into text so bodies can be compared as key=value&amp;...
	/// strings.
	/// </summary>
	static string Form( ServerWebRequest req )
	{
		return Encoding.ASCII.GetString( req.oWWWForm.data );
	}

	/// <summary>
	/// Marks a request finished with no error and the given JSON as its returned text, so response
	/// delegates can be run without a network.
	/// </summary>
	static ServerWebRequest Reply( ServerWebRequest req, string json )
	{
		req.isDone = true;
		req.error = null;
		req.stReturn = json;
		return req;
	}

	[Fact]
	public void AccountFormChecksCatchABadAddress()
	{
		// The sign-up form's order: empty address, password pair, then the id format.
		Assert.False( AccountFormatChecker.EmptyMailAddress( "kc_user-01.a" ) );
		Assert.False( AccountFormatChecker.DisaccordPassword( "secret", "secret" ) );
		Assert.False( AccountFormatChecker.IsInvalidKCID( "kc_user-01.a" ) );
		Assert.False( AccountFormatChecker.EmptyPassword( "secret" ) );

		// A space or '!' makes an id invalid, as does the empty string, while letters, digits,
		// '_', '-' and '.' pass.
		Assert.True( AccountFormatChecker.IsInvalidKCID( "kc user!" ) );
		Assert.True( AccountFormatChecker.IsInvalidKCID( "" ) );
		// An address without '@' is invalid.
		Assert.True( AccountFormatChecker.IsInvalidMailAddress( "user.example.com" ) );
		Assert.False( AccountFormatChecker.IsInvalidMailAddress( "user@example.com" ) );
		Assert.True( AccountFormatChecker.EmptyMailAddress( "" ) );
		// The password pair comparison is case-sensitive.
		Assert.True( AccountFormatChecker.DisaccordPassword( "secret", "Secret" ) );
		Assert.True( AccountFormatChecker.EmptyPassword( "" ) );
	}

	[Fact]
	public void LinkingAnAccountSendsBothCredentials()
	{
		// Only the auth URL is used here; the request goes to common/OtherAccountUpdate.do under
		// it.
		ServerComWork.stAuthURL = "http://127.0.0.1/auth/";
		ServerWebRequest req = StartSequenceReq.callDelegate_OTHER_ACCOUNT_UPDATE( "kc_user", "pw1", "other_id", "pw2",
			MLTable.Language.Japanese, 1, string.Empty, true, r => null );
		Assert.Equal( "http://127.0.0.1/auth/common/OtherAccountUpdate.do", req.stURL );
		// Fields follow the arguments: own id and password, the other account and its password,
		// then the language.
		Assert.StartsWith( "kc_id=kc_user&password=pw1&account=other_id&account_password=pw2&language=", Form( req ) );
	}

	[Fact]
	public void CastleSiegeTimeIsSentAndReadBack()
	{
		// For BESIEGED_MODE_TIME only the flag and time reach the body: 1, 21 and 30 become
		// auto_flag=1&hour=21&minute=30, and the 0 before them is not sent.
		ServerComWork.stBaseURL = "http://127.0.0.1/sim/";
		ServerWebRequest req = CastleBesiegedNetAccessScript.callDelegate( true, r => null,
			CastleBesiegedNetAccessScript.ReqType.BESIEGED_MODE_TIME, 0, 1, 21, 30 );
		Assert.Equal( "http://127.0.0.1/sim/CastleBesieged.do", req.stURL );
		Assert.Equal( "auto_flag=1&hour=21&minute=30", Form( req ) );

		CastleBesiegedNetAccessScript.CastleBesiegedResponse resp = new CastleBesiegedNetAccessScript.CastleBesiegedResponse();
		// The parse fills m_data on the response object passed in.
		CastleBesiegedNetAccessScript.CastleBesiegedParse( "{\"res_code\":0,\"is_enable_auto\":1,\"besieged_status\":0,\"hour\":21,\"minute\":30,"
			+ "\"besieged_start\":0,\"besieged_start_tm\":0,\"besieged_end\":0,\"besieged_end_tm\":0,\"cooltime_end\":0,\"cooltime_end_tm\":0,"
			+ "\"cooltime_end_auto\":0,\"cooltime_end_auto_tm\":0}", resp );
		Assert.Equal( 21, resp.m_data.hour );
		Assert.Equal( 30, resp.m_data.minute );
		Assert.Equal( 1, resp.m_data.is_enable_auto );
	}

	[Fact]
	public void BallistaIsSetAtItsTile()
	{
		ServerComWork.stBaseURL = "http://127.0.0.1/sim/";
		BallistaNS.CNetBallistaRequest net = new BallistaNS.CNetBallistaRequest();
		// Init takes field id, tile x, tile y and the start flag, in the body's order.
		net.Init( 77, 12, 34, 1 );
		ServerWebRequest req = net.CreateRequest( r => null );
		Assert.Equal( "http://127.0.0.1/sim/Ballista.do", req.stURL );
		Assert.Equal( "field_id=77&tx=12&ty=34&start=1", Form( req ) );

		// Parse takes the already decoded JSON; is_exec 1 reads as true, recover_tm keeps its long
		// value, and a null resource entry still parses without error.
		net.Parse( new Dictionary<string, object> { { "is_exec", 1 }, { "attack_end_tm", 5000L }, { "recover_tm", 9000L }, { "resource", null } } );
		Assert.True( net.ResponseData.data.is_exec );
		Assert.Equal( 9000L, net.ResponseData.data.recover_tm );
		Assert.False( net.IsError() );
	}

	[Fact]
	public void ChosenJobIsSent()
	{
		ServerComWork.stBaseURL = "http://127.0.0.1/sim/";
		JobSelectNS.CNetJobSelectRequest net = new JobSelectNS.CNetJobSelectRequest();
		net.Init( 3 );
		ServerWebRequest req = net.CreateRequest( r => null );
		Assert.Equal( "http://127.0.0.1/sim/JobSelect.do", req.stURL );
		Assert.Equal( "job_id=3", Form( req ) );
	}

	[Fact]
	public void QuestRewardIsClaimedAndTheReplyRead()
	{
		ServerComWork.stBaseURL = "http://127.0.0.1/sim/";
		ServerWebRequest req = SimQuestUpdater.QuestGetPrize.CallDelegate( true, r => null, 12 );
		Assert.Equal( "http://127.0.0.1/sim/QuestGetPrize.do", req.stURL );
		Assert.Equal( "quest_id=12", Form( req ) );

		Dictionary<string, object> got = null;
		// On res_code 0 the decoded dictionary is handed to the callback, here with cp 50.
		CIResponse ok = QuestNetwork.ResponseDelegate( Reply( req, "{\"res_code\":0,\"cp\":50}" ), d => got = d );
		Assert.Equal( 0, ok.res_code );
		Assert.Equal( "50", System.Convert.ToString( got["cp"] ) );

		got = null;
		// On an error code the message's <BR> becomes a newline and the callback is not called, so
		// got stays null.
		CIResponse ng = QuestNetwork.ResponseDelegate( Reply( req, "{\"res_code\":3001,\"error_msg\":\"already<BR>taken\"}" ), d => got = d );
		Assert.Equal( 3001, ng.res_code );
		Assert.Equal( "already\ntaken", ng.error );
		Assert.Null( got );
	}

	static void NewAppGlobal()
	{
		EngineHost.Reset();
		new GameObject( "AppGlobal" ).AddComponent<AppGlobal>();
	}

	[Fact]
	public void CityFacilityBuildAndUpgradeNeedTheirLevelsResources()
	{
		NewAppGlobal();
		// Level rows: id, level, time, wood, stone, iron, a_val, b_val; each resource starts at 10000.
		AppGlobal.ParseCityTileLevelDataBase( new ServerSimpleJSON( "{\"tile_level\":[[3000,1,60,800,300,0,0,0],[3000,2,120,20000,0,0,0,0]]}", true ).parse() );
		Assert.True( AppGlobal.IsBuildEnoughResources( 3000, 1 ) );
		Assert.False( AppGlobal.IsBuildEnoughResources( 3000, 2 ) );

		ServerComWork.stBaseURL = "http://127.0.0.1/sim/";
		ServerWebRequest req = SimCityTileBuild.callDelegate( true, r => null, 2882401, 10, 12, 3000, 1 );
		Assert.Equal( "http://127.0.0.1/sim/TileBuild.do", req.stURL );
		// cp_use=1 comes from the last argument.
		Assert.Equal( "field_id=2882401&tx=10&ty=12&tile_id=3000&cp_use=1", Form( req ) );
	}

	[Fact]
	public void RoadsOfACityWithoutAreasAreNoAppearPoints()
	{
		NewAppGlobal();
		// Area rows: id, floor, x, y, w, h, three items, monster level, reward.
		AppGlobal.ParseCityArea( new ServerSimpleJSON( "{\"town_area\":[[0,0,0,0,8,8,0,0,0,1,0]]}", true ).parse() );
		// A city that is not a castle has no areas, so its roads have no floor.
		CityAreaEx.IsValid = false;
		CityHumanManager humans = new GameObject( "City" ).AddComponent<CityHumanManager>();
		humans.m_Facility = humans.gameObject.AddComponent<CityFacility>();
		CityFacility.Data road = new CityFacility.Data();
		road.m_Id = 10000;
		road.m_AnimationPattern = 1;
		road.m_Position = new short[] { 10, 12 };
		humans.m_Facility.DataList.Add( road );
		// The flag is restored in finally because it is static and other code expects it true.
		try { humans.InitializeAppearPoint(); }
		finally { CityAreaEx.IsValid = true; }
		// The road at tile 10,12 is not an appear point once areas are off.
		Assert.False( humans.IsAppearPoint( 10, 12 ) );
	}

	[Fact]
	public void TradeSendsTheAmountsAndKeepsDataOnAnErrorReply()
	{
		NewAppGlobal();
		ServerComWork.stBaseURL = "http://127.0.0.1/sim/";
		AppGlobal.fieldID = 2882401;
		// field_id comes from AppGlobal.fieldID, not an argument; the three amounts after the type
		// go out as stone, wood and iron, so 500 is wood.
		ServerWebRequest req = TradeNetAccessScript.callDelegate( true, r => null, TradeNetAccessScript.ReqType.TRADE, 1, 0, 500, 0 );
		Assert.Equal( "http://127.0.0.1/sim/Trade.do", req.stURL );
		Assert.Equal( "field_id=2882401&type=1&stone=0&wood=500&iron=0", Form( req ) );

		TradeNetAccessScript.TradeResponse resp = new TradeNetAccessScript.TradeResponse();
		SIM_Trade before = resp.m_data;
		// An error reply sets res_code but leaves m_data as the same object it was before.
		TradeNetAccessScript.TradeParse( "{\"res_code\":5,\"error_msg\":\"short\"}", resp );
		Assert.Equal( 5, resp.res_code );
		Assert.Same( before, resp.m_data );
	}

	[Fact]
	public void EmployingACommanderSendsItsIds()
	{
		ServerComWork.stBaseURL = "http://127.0.0.1/sim/";
		CommanderEmployNS.CNetCommanderAddRequest net = new CommanderEmployNS.CNetCommanderAddRequest();
		// Init's two numbers become commander_id and name_id.
		net.Init( 1001, 7 );
		ServerWebRequest req = net.CreateRequest( r => null );
		Assert.Equal( "http://127.0.0.1/sim/CommanderAddExec.do", req.stURL );
		Assert.Equal( "commander_id=1001&name_id=7", Form( req ) );
		// A reply holding only a null resource still parses and leaves res_code 0.
		net.Parse( new Dictionary<string, object> { { "resource", null } } );
		Assert.Equal( 0, net.ResponseData.res_code );
	}

	[Fact]
	public void FieldMapTileIsReadByItsFieldId()
	{
		// The move window turns the typed tile into a field id and the map asks for that field.
		int field_id = ServerUtility.GetMapFieldId( 3, -4 );
		Assert.Equal( 3, ServerUtility.MapFieldId2Lx( field_id ) );
		Assert.Equal( -4, ServerUtility.MapFieldId2Ly( field_id ) );
		ServerComWork.stBaseURL = "http://127.0.0.1/sim/";
		ServerWebRequest req = SimFieldMapDetail.callDelegate( true, r => null, field_id );
		Assert.Equal( "http://127.0.0.1/sim/FieldMapDetail.do", req.stURL );
		Assert.Equal( "field_id=" + field_id, Form( req ) );
	}

	// Starts the game's server access, answers its one request from a local listener with reply
	// and runs frames until done; returns the request's path and body.
	static string[] ServeOnce( string reply, System.Action send, System.Func<bool> done )
	{
		LocalServer.StartAccess();
		// The listener gives the same reply to every path; only the first recorded path and body
		// are returned, and the listener is disposed on leaving.
		using( LocalServer server = new LocalServer( reply ) )
		{
			// Both base and auth URLs point at the listener, so either kind of request reaches it.
			ServerComWork.stBaseURL = server.Url + "sim/";
			ServerComWork.stAuthURL = server.Url + "auth/";
			send();
			LocalServer.RunUntil( done );
			return new string[] { server.Paths[0], server.Bodies[0] };
		}
	}

	[Fact]
	public void SupportIsSentAndItsSuccessReported()
	{
		EngineHost.Reset();
		bool sent = false;
		// SupportUpdater sends its request when constructed and calls its first argument on
		// success; 4321 goes out as user_uniq_id.
		string[] got = ServeOnce( "{\"res_code\":0}", () => new SupportUpdater( () => sent = true, 4321 ), () => sent );
		Assert.Equal( "/sim/Support.do", got[0] );
		Assert.StartsWith( "user_uniq_id=4321", got[1] );
		Assert.True( sent );
	}

	[Fact]
	public void TitleSignsInWithTheStoredCredentials()
	{
		NewAppGlobal();
		// The stored id, password and world are what the start button sends, world first.
		ServerComWork.UserPrefs.SetKCID( "kc_user" );
		ServerComWork.UserPrefs.SetPassword( "secret" );
		ServerComWork.UserPrefs.SetWorldID( 3 );
		// The boot scene's ad handler, which the sign-in tells of the login.
		new GameObject( "Noah" ).AddComponent<LormeniaNoahHandler>();
		// Kept inactive: the title scene's camera and art are not there, so only the start button's path runs.
		GameObject title = new GameObject( "Title" );
		title.SetActive( false );
		TitleControl control = title.AddComponent<TitleControl>();
		GameObject web = new GameObject( "WebView" );
		web.SetActive( false );
		control.m_webView = web.AddComponent<WebViewObject>();
		System.Reflection.BindingFlags flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
		// The page view is native; the game's dummy stands in for it.
		typeof( WebViewObject ).GetField( "m_webView", flags ).SetValue( control.m_webView, new WebViewDummy() );
		// m_state is private, so it is read through reflection to see when sign-in has reached
		// LOGIN_REQ.
		System.Reflection.FieldInfo state = typeof( TitleControl ).GetField( "m_state", flags );

		// The reply carries the hosts, port and user fields the sign-in reads; the test checks
		// only the request and the state it moves to.
		string[] got = ServeOnce( "{\"res_code\":0,\"sim_fqdn\":\"sim.local\",\"act_fqdn\":\"act.local\",\"act_port\":\"9100\","
			+ "\"is_new_user\":0,\"user_id\":42,\"exist_user_name\":1}",
			() => typeof( TitleControl ).GetMethod( "StartButton_cb", flags ).Invoke( control, null ),
			() => (TITLE_STATE)state.GetValue( control ) == TITLE_STATE.LOGIN_REQ );
		Assert.Equal( "/auth/common/Auth.do", got[0] );
		Assert.StartsWith( "world_id=3&kc_id=kc_user&password=secret&language=", got[1] );
		Assert.Equal( TITLE_STATE.LOGIN_REQ, (TITLE_STATE)state.GetValue( control ) );
	}

	[Fact]
	public void UnitEditMovesTheCardItIdentifies()
	{
		SIM_Monster monster = new SIM_Monster();
		monster.uniqData = new SIM_Monster.UniqData();
		monster.uniqData.u_id = 5005;
		UnitEditCommonDefine.UnitEditUniqId moved = new UnitEditCommonDefine.UnitEditUniqId( monster );
		// Equality compares card ids, so a card with u_id 5005 equals an id built from 5005
		// directly.
		Assert.True( moved == new UnitEditCommonDefine.UnitEditUniqId( 5005 ) );
		Assert.False( moved == new UnitEditCommonDefine.UnitEditUniqId( 5006 ) );
		// An id with neither a card id nor a present id matches nothing, not even its own kind.
		Assert.False( new UnitEditCommonDefine.UnitEditUniqId( (SIM_Monster)null ) == new UnitEditCommonDefine.UnitEditUniqId( (SIM_Monster)null ) );

		ServerComWork.stBaseURL = "http://127.0.0.1/sim/";
		ServerWebRequest req = SimUnitEditUpdater.MonsterUnitSet.CallDelegate( true, r => null, null, 2882401, 1,
			(int)UnitEditCommonDefine.SquareIndex.BackCenter, moved.u_id );
		Assert.Equal( "http://127.0.0.1/sim/MonsterUnitSet.do", req.stURL );
		Assert.Equal( "field_id=2882401&unit_idx=1&position=4&monster_id=5005", Form( req ) );
	}

	[Fact]
	public void AUnitPanelBehindTheShownOneHidesItsParts()
	{
		EngineHost.Reset();
		GameObject panel = new GameObject( "Unit 1" );
		GameObject button = new GameObject( "Button" );
		button.transform.parent = panel.transform;
		// With these Setup arguments the panel's child button is inactive after one frame.
		panel.AddComponent<UnitEditUnitDragMoveScript>().Setup( 1, false, panel.transform, false );
		EngineHost.Run( 1 );
		Assert.False( button.activeSelf );
	}

	[Fact]
	public void ItemIsEquippedAndSkillsAreSetBySlot()
	{
		ServerComWork.stBaseURL = "http://127.0.0.1/sim/";
		StatusNS.CNetActplayItemEquipSetRequest equip = new StatusNS.CNetActplayItemEquipSetRequest();
		// Init takes the slot then the uniq id, while the body lists uniq_id first.
		equip.Init( 2, 880 );
		ServerWebRequest req = equip.CreateRequest( r => null );
		Assert.Equal( "http://127.0.0.1/sim/ActplayItemEquipSet.do", req.stURL );
		Assert.Equal( "uniq_id=880&slot=2", Form( req ) );

		StatusNS.CNetSkillItemSetExecRequest skills = new StatusNS.CNetSkillItemSetExecRequest();
		// Set takes slot, type and id; all six slots are sent, unset ones as type 0 and id 0.
		skills.Init();
		skills.Set( 1, 1, 301 );
		skills.Set( 6, 2, 9001 );
		skills.Set( 7, 1, 999 );	// out of the six slots: ignored
		req = skills.CreateRequest( r => null );
		Assert.Equal( "http://127.0.0.1/sim/ActplaySkillSetExec.do", req.stURL );
		Assert.Equal( "skill_1_type=1&skill_1_id=301&skill_2_type=0&skill_2_id=0&skill_3_type=0&skill_3_id=0"
			+ "&skill_4_type=0&skill_4_id=0&skill_5_type=0&skill_5_id=0&skill_6_type=2&skill_6_id=9001", Form( req ) );
	}

	[Fact]
	public void GachaDrawResultListsEachPrize()
	{
		string monster = "{\"m_id\":20000100,\"attack_m1000\":1,\"defense_m1000\":2,\"intelli_m1000\":3,\"agility_m1000\":4,\"siege_m1000\":5,"
			+ "\"up_attack_m1000\":0,\"up_defense_m1000\":0,\"up_intelli_m1000\":0,\"up_agility_m1000\":0,\"up_siege_m1000\":0,\"skills\":[]}";
		StSeqResponse_OPENING_PACK resp = new StSeqResponse_OPENING_PACK();
		// The top-level prize and each entry of array are read; an entry without monster keeps
		// monster null.
		StartSequenceReq.Parse_OPENING_PACK( "{\"res_code\":0,\"prize_id\":20000100,\"add_u_id\":9000000001,\"prize_type\":100,\"monster\":" + monster
			+ ",\"array\":[{\"prize_type\":100,\"prize_id\":20000100,\"add_u_id\":77,\"monster\":" + monster + "},"
			+ "{\"prize_type\":200,\"prize_id\":501,\"add_u_id\":0}]}", resp );
		Assert.Equal( 0, resp.res_code );
		// 9000000001 is beyond int range, so add_u_id is read as a long.
		Assert.Equal( 9000000001L, resp.m_data.add_u_id );
		Assert.Equal( 20000100, resp.m_data.monster.m_id );
		Assert.Equal( 2, resp.m_data.array.Length );
		Assert.Equal( 20000100, resp.m_data.array[0].monster.m_id );
		Assert.Equal( 501, resp.m_data.array[1].prize_id );
		Assert.Null( resp.m_data.array[1].monster );
	}

	[Fact]
	public void AStatusRequestBlocksInputUntilItsReply()
	{
		EngineHost.Reset();
		// The access component has a child named Block Input right after it is added, inactive
		// until a request starts.
		StatusNetAccessScript net = new GameObject( "StatusNet" ).AddComponent<StatusNetAccessScript>();
		GameObject block = net.transform.Find( "Block Input" ).gameObject;
		Assert.False( block.activeSelf );
		StatusNS.CNetSkillItemSetExecRequest request = new StatusNS.CNetSkillItemSetExecRequest();
		request.Set( 1, 1, 77 );
		bool blocked = false;
		// blocked is read right after the coroutine starts, showing the block turns on at once;
		// frames then run until the reply turns it off.
		string[] got = ServeOnce( "{\"res_code\":0}", () => { net.StartCoroutine( net.Access( request ) ); blocked = block.activeSelf; }, () => !block.activeSelf );
		Assert.True( blocked );
		Assert.False( block.activeSelf );
		Assert.Equal( "/sim/ActplaySkillSetExec.do", got[0] );
		Assert.StartsWith( "skill_1_type=1&skill_1_id=77", got[1] );
	}

	[Fact]
	public void OfficerScoutAsksTheOfficerListAndItsScreenShowsIt()
	{
		SystemTests.Globals();
		new GameObject( "AppGlobal" ).AddComponent<AppGlobal>();
		CommonPrefetch.Reset();
		// Builds one officer's JSON in which only the id and the price vary.
		System.Func<int, int, string> officer = ( id, price ) => "{\"o_id\":" + id + ",\"n_id\":1,\"field_id\":0,\"slot_idx\":0,\"price\":" + price
			+ ",\"name\":\"O\",\"period\":0,\"wait_time\":0,\"now_period\":0,\"now_wait_time\":0,\"effects\":[{\"effect_id\":1}]}";
		// The city's officer scout button sets the mode, and its fade-out prefetches the next scene.
		AppGlobal.EmployMode = AppGlobal.EMPLOY_MODE.EXECUTIVE_EMPLOY;
		// MapTests.Resource(30) supplies the resource block, whose 30 later shows as the point
		// text.
		string[] got = ServeOnce( "{\"res_code\":0,\"resource\":" + MapTests.Resource( 30 ) + ",\"officers\":[" + officer( 11, 50 ) + "," + officer( 12, 20 ) + "]}",
			() => CNetworkPrefetch.instance.Prefetch( "CommanderEmployment" ), () => CommonPrefetch.Mode == CommonPrefetch.EXEC_MODE.DONE );
		Assert.Equal( "/sim/OfficerAddMenu.do", got[0] );

		// The scene's screen with the parts its prefab holds, put under an inactive object so that only the screen runs.
		void Parts( MonoBehaviour script, Transform parent )
		{
			// Fills each GameObject or non-abstract Component field declared on the script's own
			// class with a new child named after the field, adding a component of the field's type
			// where needed; DeclaredOnly leaves inherited fields alone.
			foreach( System.Reflection.FieldInfo f in script.GetType().GetFields( System.Reflection.BindingFlags.Instance
				| System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly ) )
			{
				// Abstract types cannot be added as components and other field types are not
				// parts, so both are skipped.
				if( f.FieldType.IsAbstract || f.FieldType != typeof( GameObject ) && !typeof( Component ).IsAssignableFrom( f.FieldType ) ) continue;
				GameObject part = new GameObject( f.Name );
				part.transform.parent = parent;
				f.SetValue( script, f.FieldType == typeof( GameObject ) ? part : (object)part.AddComponent( f.FieldType ) );
			}
		}
		GameObject parts = new GameObject( "Parts" );
		// The parent stays inactive so the created parts do not run; only the screen does.
		parts.SetActive( false );
		CommanderEmployAppScript screen = new GameObject( "CommanderEmployment" ).AddComponent<CommanderEmployAppScript>();
		Parts( screen, parts.transform );
		// The row prefab field was filled by Parts, so it is found by the field's name.
		GameObject row = parts.transform.Find( "prefabExecutiveItem" ).gameObject;
		row.AddComponent<UIListItemContainer>();
		Parts( row.AddComponent<ExecutiveListItemScript>(), row.transform );
		screen.ArrowSlider.Slider = screen.ArrowSlider.gameObject.AddComponent<UISlider>();
		foreach( DropDownListScript list in new DropDownListScript[] { screen.SortScript, screen.FilterScript } )
		{
			// Each drop-down is given what Parts cannot make: an empty item array, a list and the
			// selected entry.
			list.SceneItems = new GameObject[0];
			list.List = list.gameObject.AddComponent<UIScrollList>();
			list.SelectedItem = list.gameObject.AddComponent<UIListItemContainer>();	// the first entry
		}
		// Frames run until both officers from the reply are listed.
		LocalServer.RunUntil( () => screen.Scrolllist.Count == 2 );
		Assert.Equal( "30", screen.PointText.Text );
		// Sorted by price, the lower first.
		Assert.Equal( 20, screen.Scrolllist.GetItem( 0 ).gameObject.GetComponent<ExecutiveListItemScript>().GetPrice() );
		Assert.Equal( 50, screen.Scrolllist.GetItem( 1 ).gameObject.GetComponent<ExecutiveListItemScript>().GetPrice() );
	}
}
