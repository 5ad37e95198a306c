/*
 * Checks the game's global managers by stepping frames in an engine host. Each test resets the
 * host, builds the managers on one object, runs a number of frames, then checks scene names,
 * loading state, sound results or back-key handling. Most tests run one frame before calling the
 * managers' static methods, and they give scene changes sixty frames to finish.
 */
using UnityEngine;
using Xunit;

public class SystemTests
{
	// The global prefab ("System/Prefab/GlobalScript") is not written, so the tests put its managers
	// on one object the way the prefab holds them: kept across levels, tagged GlobalScript.
	internal static GameObject Globals()
	{
		// Reset comes first so the managers are built into a fresh host.
		EngineHost.Reset();
		GameObject go = new GameObject( "GlobalScript" );
		go.tag = "GlobalScript";
		go.AddComponent<KeepGlobalObject>();
		go.AddComponent<SimpleSprite>();
		// The fade manager's camera is a camera added to this same object.
		go.AddComponent<FadeManager>().m_fadeCamera = go.AddComponent<Camera>();
		go.AddComponent<ResourceManager>();
		go.AddComponent<SEManager>();
		go.AddComponent<BGMManager>();
		go.AddComponent<QuitManager>();
		go.AddComponent<SceneManager>();
		return go;
	}

	[Fact]
	public void BootSequenceAsksSceneManagerForStartupCheck()
	{
		Globals();
		new GameObject( "BootSequence" ).AddComponent<BootSequence>();
		EngineHost.Run( 60 );
		Assert.Equal( "StartupCheck", SceneManager.GetCurrentSceneName() );
		Assert.Equal( "StartupCheck", Application.loadedLevelName );
	}

	[Fact]
	public void SeamlessSceneOpensUnderItsRootAndAnotherReplacesTheLevel()
	{
		GameObject global = Globals();
		EngineHost.Run( 1 );
		SceneManager.LoadLevel( "City" );
		EngineHost.Run( 60 );
		Assert.False( SceneManager.IsLoading() );
		Assert.Equal( "City", SceneManager.GetSceneParent().name );
		// The seamless scene gets its own root, "City", and the global object stays unparented.
		Assert.Null( global.transform.parent );

		SceneManager.LoadLevel( "title" );
		EngineHost.Run( 60 );
		Assert.Equal( "title", Application.loadedLevelName );
		Assert.Null( SceneManager.GetSceneParent() );
	}

	[Fact]
	public void SoundWithoutItsPrefabsPlaysNothingAndStops()
	{
		Globals();
		EngineHost.Run( 1 );
		// No BGM prefab is written, so playing returns false, and stopping afterwards must still
		// go through.
		Assert.False( BGMManager.Play( BGMManager.RequestID.BGM_010 ) );
		BGMManager.Stop();
		Assert.Null( SEManager.GetSEInstance( "SE_00_SELECT" ) );
	}

	[Fact]
	public void MusicAtALoweredVolumeFadesOutFromTheStart()
	{
		EngineHost.Reset();
		GameObject go = new GameObject( "BGM" );
		AudioSource loop = go.AddComponent<AudioSource>();
		loop.clip = new AudioClip();
		BGMPlayer player = go.AddComponent<BGMPlayer>();
		player.SetBGMVolume( 0.5f );
		player.Play( null, loop, 0f );
		EngineHost.Run( 2 );
		// The volume was lowered to 0.5, so the fade starts from 0.5. After six frames it must lie
		// between 0.3 and 0.499.
		player.Stop( 10f );
		EngineHost.Run( 6 );
		Assert.InRange( loop.volume, 0.3f, 0.499f );
	}

	[Fact]
	public void BackKeyRunsTheBackDelegateAndOtherwiseGoesBackAScene()
	{
		GameObject global = Globals();
		global.AddComponent<ServerWebAccessMain>();
		GameObject dialog = new GameObject( "ErrorDialog" );
		dialog.transform.parent = global.transform;
		// The dialog stays inactive while its components are added and wired, and is activated
		// only after that.
		dialog.SetActive( false );
		dialog.AddComponent<ErrorDialog>().m_windowObj = dialog.AddComponent<GenericWindow>().gameObject;
		dialog.SetActive( true );
		EngineHost.Run( 1 );

		bool called = false;
		QuitManager.RegisterBackDelegate( () => called = true );
		// Escape is the back key that QuitManager handles.
		EngineHost.PressKey( "escape" );
		EngineHost.Run( 1 );
		Assert.True( called );

		// A scene change drops the delegate and stacks the scene left, where the back key returns.
		SceneManager.LoadLevel( "City" );
		EngineHost.Run( 60 );
		SceneManager.LoadLevel( "GachaTop" );
		EngineHost.Run( 60 );
		Assert.Equal( "GachaTop", SceneManager.GetCurrentSceneName() );
		EngineHost.PressKey( "escape" );
		EngineHost.Run( 60 );
		Assert.Equal( "City", SceneManager.GetCurrentSceneName() );
	}
}
