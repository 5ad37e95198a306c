using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class MapTests
{
	// The tile (3,4), user 7's; the player's own field is (0,0).
	static readonly int Tile = ServerUtility.GetMapFieldId( 3, 4 );

	// A reply's resources: every amount the parser reads at 0, but for the commander points given.
	internal static string Resource( int commanderPoint )
	{
		string amount = "{\"now\":0,\"inc_bs\":0,\"inc_cp\":0,\"inc_al\":0,\"inc_of\":0}";
		return "{\"stone\":" + amount + ",\"wood\":" + amount + ",\"iron\":" + amount + string.Concat( new string[] { "mat_capa",
			"population", "dp", "cp", "cp_buy", "cp_free", "crystal", "reign_use", "reign_max", "fort_now", "fort_max", "actplay_free",
			"actplay_cp", "item_resurrect_pot", "item_heal_pot", "item_sp_pot", "item_ticket_status_reset", "item_ticket_build_additional_reserve",
			"item_ticket_build_finish_immediate", "item_ticket_battle_return_immediate", "item_area_release_0", "item_area_release_1",
			"item_area_release_2", "client_wait" }.Select( k => ",\"" + k + "\":0" ) ) + ",\"commander_point\":" + commanderPoint + "}";
	}

	static string Reply( string path )
	{
		if( path.EndsWith( "/FieldBookmarkRegist.do" ) )
			return "{\"res_code\":0,\"bookmarks\":[{\"field_id\":" + Tile + ",\"x\":3,\"y\":4,\"type\":0,\"level\":1,\"name\":\"Home\"}]}";
		if( path.EndsWith( "/BattleMarchConfirm.do" ) )
			return "{\"res_code\":0,\"server_tm\":0,\"unit_idx\":2,\"distance_m100\":500,\"march_tm\":60,\"stamina_warn_msg\":\"\"}";
		if( path.EndsWith( "/BattleMarch.do" ) )
			return "{\"res_code\":0,\"reload_time\":60}";
		// The field map: the tile among the fields, its owner, and the keys the reply always holds.
		return "{\"res_code\":0,\"server_tm\":0,\"reload_time\":0,\"resource\":" + Resource( 0 )
			+ ",\"fields\":[{\"id\":" + Tile + ",\"x\":3,\"y\":4,\"lev\":1,\"vari\":0,\"type\":0,\"user_id\":7,\"name\":\"Keep\"}]"
			+ ",\"users\":[{\"user_id\":7,\"name\":\"Rival\",\"alliance_id\":0,\"castle_level\":1,\"attr\":0,\"is_beginner\":0,\"is_ban\":0,"
			+ "\"is_leader\":0,\"arena_award_grade\":0}],\"alliances\":[],\"task_sortie\":[],\"sortie_count\":0,\"sortie_unit\":0,"
			+ "\"task_return\":[],\"return_unit\":0,\"other_town_task\":[],\"quest\":{\"now_complete_quest_ids\":null,"
			+ "\"now_progress_quest_list\":null,\"now_appear_quest_ids\":null,\"quest_list\":null},\"support\":{\"support_list\":null},"
			+ "\"skit\":{\"skit_list\":null,\"name_list\":null,\"message_list\":null},\"bookmarks\":[],\"simple_map\":{\"center_x\":0,"
			+ "\"center_y\":0},\"tutorial_mode\":0,\"tutorial_val\":0,\"nakamap\":{\"user_ex_id\":\"\",\"user_name\":\"\","
			+ "\"group_ex_id\":\"\",\"group_name\":\"\",\"encrypted_ex_id\":\"\",\"iv\":\"\"}}";
	}

	// A part of a window's prefab: an object with the components the windows read off their parts.
	static GameObject Part()
	{
		GameObject go = new GameObject( "Part" );
		go.AddComponent<MeshRenderer>();
		go.AddComponent<SimpleSprite>();
		go.AddComponent<SpriteText>();
		go.AddComponent<UIButton>();
		return go;
	}

	// A window as its prefab gives it: every part it names filled in before it wakes.
	static T Window<T>() where T : MonoBehaviour
	{
		GameObject go = new GameObject( typeof( T ).Name );
		go.SetActive( false );
		T window = go.AddComponent<T>();
		foreach( FieldInfo f in typeof( T ).GetFields( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic ) )
		{
			if( f.FieldType == typeof( GameObject ) )
				f.SetValue( window, Part() );
			else if( f.FieldType == typeof( GameObject[] ) )
				f.SetValue( window, Enumerable.Range( 0, 10 ).Select( i => Part() ).ToArray() );
			else if( f.FieldType == typeof( SharedSystemFontScript ) )
			{
				SharedSystemFontScript font = new GameObject( "Font" ).AddComponent<SharedSystemFontScript>();
				font.m_SystemFontPrefab = Part();
				font.m_SystemFontPrefab.AddComponent<SimpleSpriteSystemFont>();
				f.SetValue( window, font );
			}
			else if( typeof( Component ).IsAssignableFrom( f.FieldType ) )
				f.SetValue( window, new GameObject( f.Name ).AddComponent( f.FieldType ) );
		}
		go.SetActive( true );
		return window;
	}

	// The Map scene with its windows, its camera, the touch reader and the UI it skips, its fields read from the server;
	// for a field to jump to, entered as UICommon.WaitFadeOut enters it: prefetched, the level started before the reply.
	static WorldCameraControl Map( LocalServer server, int jump = 0 )
	{
		EngineHost.Reset();
		new GameObject( "AppGlobal" ).AddComponent<AppGlobal>();
		new GameObject( "TouchManager" ).AddComponent<TouchManager>();
		GameObject ui = new GameObject( "SimUI" );
		ui.SetActive( false );
		SimUI simUI = ui.AddComponent<SimUI>();
		simUI.enabled = false;	// only its CheckGuiHit is read
		simUI.m_Camera = ui.AddComponent<Camera>();
		simUI.m_Menu = new GameObject[] { Part(), Part(), Part(), Part() };
		simUI.m_News = new UINews();
		ui.SetActive( true );
		AppGlobal.SetFieldMaterial( new SIM_FieldMaterial { array = new SIM_FieldMaterial.Item[0] } );
		AppGlobal.fieldID = ServerUtility.GetMapFieldId( 0, 0 );
		new GameObject( "UIManager" ).AddComponent<UIManager>();
		LocalServer.StartAccess();
		ServerComWork.stBaseURL = server.Url + "sim/";
		GameObject go = new GameObject( "WorldControl" );
		go.SetActive( false );
		WorldCameraControl map = go.AddComponent<WorldCameraControl>();
		go.AddComponent<Camera>().orthographic = true;
		map.camera.orthographicSize = 320f;	// a world unit a pixel
		map.m_MasuStatusWindow = Window<MasuStatusWindow>();
		map.m_BookmarkInput = Window<BookmarkInput>();
		map.m_MarchConfirm = Window<MarchConfirm>();
		if( jump != 0 )
		{
			AppGlobal.fieldJumpID = jump;
			CNetworkPrefetch.instance.Prefetch( "Map" );
		}
		go.SetActive( true );
		LocalServer.RunUntil( () => server.Paths.Count == 1 && ServerWebAccessMain.IsWaiting() );
		EngineHost.Run( 1 );	// Start takes the reply it waited for
		return map;
	}

	// A tap on a button whose prefab names the method it calls.
	static void Tap( UIButton button, string method )
	{
		button.methodToInvoke = method;
		POINTER_INFO ptr = new POINTER_INFO();
		ptr.evt = POINTER_INFO.INPUT_EVENT.TAP;
		button.OnInput( ref ptr );
	}

	[Fact]
	public void BookmarkIsAddedFromATilesWindow()
	{
		using( LocalServer server = new LocalServer( Reply ) )
		{
			WorldCameraControl map = Map( server );
			EngineHost.Run( 5 );	// past the frame TouchManager skips after it wakes
			EngineHost.Touch( map.camera.WorldToScreenPoint( WorldCameraControl.calcChipPos( 3, 4 ) ), 3 );
			LocalServer.RunUntil( map.m_MasuStatusWindow.IsShow );
			UIButton coord = map.m_MasuStatusWindow.m_coordButton;
			Assert.True( coord.controlIsEnabled );
			BookmarkInput input = map.m_BookmarkInput;
			input.SetDefaultText( "Home" );	// the keyboard is done at once with it
			Tap( coord, "masu_Coord_cb" );
			LocalServer.RunUntil( input.IsInputDone );
			input.m_okButton.scriptWithMethodToInvoke = input;
			Tap( input.m_okButton, "OkButton_cb" );
			LocalServer.RunUntil( () => !coord.controlIsEnabled );
			Assert.Equal( "/sim/FieldBookmarkRegist.do", server.Paths[1] );
			Assert.StartsWith( "field_id=" + Tile + "&slot=0&name=Home&", server.Bodies[1] );
			Assert.False( coord.controlIsEnabled );
		}
	}

	[Fact]
	public void MarchIsSentFromATilesWindowAfterItsConfirm()
	{
		using( LocalServer server = new LocalServer( Reply ) )
		{
			WorldCameraControl map = Map( server, Tile );
			Assert.StartsWith( "field_id=" + Tile + "&", server.Bodies[0] );
			map.SelectField( Tile );
			Tap( map.m_MasuStatusWindow.m_attackButton, "masu_Attack_cb" );
			LocalServer.RunUntil( map.m_MarchConfirm.IsShow );
			Assert.True( ServerWebAccessMain.IsWaiting() );
			Assert.Equal( "/sim/BattleMarchConfirm.do", server.Paths[1] );
			Assert.StartsWith( "type=0&from_field_id=" + AppGlobal.fieldID + "&unit_idx=0&to_field_id=" + Tile + "&", server.Bodies[1] );
			Tap( map.m_MarchConfirm.m_attackButton.GetComponent<UIButton>(), "cfm_Sortie_cb" );
			LocalServer.RunUntil( () => server.Paths.Count == 4 );
			Assert.Equal( "/sim/BattleMarch.do", server.Paths[2] );
			Assert.StartsWith( "type=0&from_field_id=" + AppGlobal.fieldID + "&unit_idx=2&to_field_id=" + Tile + "&", server.Bodies[2] );
			Assert.Equal( "/sim/FieldMap.do", server.Paths[3] );
			Assert.StartsWith( "field_id=" + Tile + "&", server.Bodies[3] );
			Assert.False( map.m_MarchConfirm.IsShow() );
		}
	}
}
