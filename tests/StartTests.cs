/*
 * Tests drive the startup and login components inside a hosted engine, using local servers in
 * place of the game's HTTP endpoints. Each test sets shared static state, builds the scene objects
 * it needs and steps frames until a condition holds. It then checks the loaded level, the saved
 * prefs and URLs, or the request paths and bodies the servers recorded.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void PreBootLoadsBootstrapOnItsFirstFrame()
	{
		EngineHost.Reset();
		new GameObject( "PreBoot" ).AddComponent<PreBoot>();
		// One frame is enough for PreBoot to switch levels; the level name is checked right after.
		EngineHost.Run( 1 );
		Assert.Equal( "bootstrap", Application.loadedLevelName );
	}

	[Fact]
	public void BootSequenceWithNoSavedLanguageMakesTheHeaderAndSavesThePrefs()
	{
		SystemTests.Globals();
		// Clearing both keys and the URL first means the asserts below can only pass if this
		// BootSequence wrote them, not an earlier test.
		PlayerPrefs.DeleteKey( ServerComWork.UserPreferences.m_keyLanguage );
		PlayerPrefs.DeleteKey( ServerComWork.UserPreferences.m_keyDeviceType );
		ServerComWork.stOpURL = string.Empty;
		new GameObject( "BootSequence" ).AddComponent<BootSequence>();
		Assert.EndsWith( "/client/", ServerComWork.stOpURL );
		// The -1 fallback tells a missing key apart from a stored device type of 0.
		Assert.Equal( 0, PlayerPrefs.GetInt( ServerComWork.UserPreferences.m_keyDeviceType, -1 ) );

		// Simplified Chinese takes the mainland locale with its "sc/" pages.
		ServerComWork.UserPrefs.SetLanguage( MLTable.Language.Chinese );
		new GameObject( "BootSequence" ).AddComponent<BootSequence>();
		Assert.EndsWith( "sc/client/", ServerComWork.stOpURL );
		Assert.Equal( "zh_CN", ServerComWork.stLocale );
		// The language key is removed again so later tests don't start in Chinese.
		PlayerPrefs.DeleteKey( ServerComWork.UserPreferences.m_keyLanguage );
	}

	[Fact]
	public void NewUserRegistersTheTypedNameOnTheServerItsAccountNames()
	{
		SystemTests.Globals();
		new GameObject( "Noah" ).AddComponent<LormeniaNoahHandler>();
		LocalServer.StartAccess();
		GameObject name = new GameObject( "NameInput" );
		UITextField field = name.AddComponent<UITextField>();
		// Inactive objects get no Awake or Start until activated, so the fields are wired up
		// before Login runs.
		name.SetActive( false );
		GameObject scene = new GameObject( "Login" );
		scene.SetActive( false );
		Login login = scene.AddComponent<Login>();
		login.m_nameObject = name;
		// auth is declared first so the reply lambda can read auth.Url. The lambda runs only when
		// a request arrives, by which time auth is assigned.
		LocalServer auth = null;
		// Auth's reply names the auth server for the account; RegistAccount's names the other one.
		using( LocalServer sim = new LocalServer( "{\"res_code\":0,\"user_id\":7}" ) )
		using( auth = new LocalServer( path => "{\"res_code\":0,\"is_new_user\":1,\"user_id\":7,\"act_fqdn\":\"act.local\",\"act_port\":\"9100\","
			+ "\"serial_id\":\"s7\",\"sim_fqdn\":\"" + new System.Uri( path.EndsWith( "Auth.do" ) ? auth.Url : sim.Url ).Authority + "\"}" ) )
		{
			scene.SetActive( true );
			ServerComWork.stAuthURL = auth.Url + "auth/";
			// Login shows the name field only after its own Auth exchange, so the typed name is
			// set after that.
			LocalServer.RunUntil( () => name.activeSelf );
			field.Text = "Aria";
			login.NameOK_cb();
			LocalServer.RunUntil( () => sim.Paths.Count > 0 );
			// Both Auth and RegistAccount go to the auth server; only RegistUser reaches the
			// server named in the reply.
			Assert.Equal( new[] { "/auth/common/Auth.do", "/socialsv/RegistAccount.do" }, auth.Paths );
			Assert.Equal( "/socialsv/RegistUser.do", sim.Paths[0] );
			Assert.Contains( "name=Aria", sim.Bodies[0] );
		}
	}

	[Fact]
	public void NameEntryAsksForAuthAgainAfterAFailedAuthsErrorDialog()
	{
		GameObject global = SystemTests.Globals();
		GameObject dialog = new GameObject( "ErrorDialog" );
		dialog.transform.parent = global.transform;
		dialog.SetActive( false );
		ErrorDialog errors = dialog.AddComponent<ErrorDialog>();
		GenericWindow window = dialog.AddComponent<GenericWindow>();
		window.m_SystemFontSprite = dialog.AddComponent<SimpleSpriteSystemFont>();
		errors.m_windowObj = window.gameObject;
		dialog.SetActive( true );
		LocalServer.StartAccess();
		GameObject scene = new GameObject( "UserNameEntry" );
		scene.SetActive( false );
		UserNameEntry entry = scene.AddComponent<UserNameEntry>();
		entry.m_nameObject = new GameObject( "Name" );
		entry.m_nameObject.AddComponent<UITextField>();
		entry.m_inviteObject = new GameObject( "Invite" );
		entry.m_inviteObject.AddComponent<UITextField>();
		entry.m_decideWindow = new GameObject( "Decide" );
		// A non-zero res_code makes Auth fail and opens the error dialog.
		using( LocalServer auth = new LocalServer( "{\"res_code\":50,\"error_msg\":\"busy\"}" ) )
		{
			scene.SetActive( true );
			ServerComWork.stAuthURL = auth.Url + "auth/";
			LocalServer.RunUntil( () => ErrorDialog.GetLastStatus() == ErrorDialog.EndStatus.DISPLAY );
			errors.OKButton_cb();
			// Pressing OK should send a second Auth request, so the test waits for two recorded
			// paths.
			LocalServer.RunUntil( () => auth.Paths.Count > 1 );
			Assert.Equal( new[] { "/auth/common/Auth.do", "/auth/common/Auth.do" }, auth.Paths );
		}
	}
}
