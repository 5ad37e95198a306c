using System;
using System.IO;
using UnityEngine;
using Xunit;

// The game's scene loading and saved settings, run through the engine stand-in's player loop.
public class EngineTests
{
	// The object the game's system scene holds: the scene, quit and resource managers, kept across levels.
	static GameObject MakeSceneLoader()
	{
		GameObject loader = new GameObject( "SceneLoader" );
		loader.tag = SceneManager.SYSTEM_TAG;
		loader.AddComponent<QuitManager>();
		loader.AddComponent<ResourceManager>();
		loader.AddComponent<SceneManager>();
		UnityEngine.Object.DontDestroyOnLoad( loader );
		return loader;
	}

	[Fact]
	public void SceneManagerReplacesTheLevelForAPlainScene()
	{
		EngineHost.Reset();
		GameObject loader = MakeSceneLoader();
		GameObject stray = new GameObject( "stray" );
		SceneManager.LoadLevel( "bootstrap" );
		EngineHost.Run( 1 );
		Assert.Equal( "bootstrap", Application.loadedLevelName );
		Assert.Equal( "bootstrap", SceneManager.GetCurrentSceneName() );
		Assert.False( SceneManager.IsLoading() );
		Assert.True( stray == null );
		Assert.True( loader != null );
	}

	[Fact]
	public void SceneManagerOpensASeamlessSceneThroughTheBaseScene()
	{
		EngineHost.Reset();
		MakeSceneLoader();
		SceneManager.LoadLevel( "SceneTransition" );
		EngineHost.Run( 1 );
		Assert.Equal( SceneManager.BASE_SCENE, Application.loadedLevelName );
		Assert.True( SceneManager.IsLoading() );
		// What the added scene brings is moved under the scene's root once the additive load is done.
		GameObject screen = new GameObject( "screen" );
		EngineHost.Run( 10 );
		Assert.False( SceneManager.IsLoading() );
		// An additive load leaves the loaded level's name at the base scene.
		Assert.Equal( SceneManager.BASE_SCENE, Application.loadedLevelName );
		Assert.Equal( "SceneTransition", SceneManager.GetCurrentSceneName() );
		Assert.Same( SceneManager.GetSceneParent().transform, screen.transform.parent );
	}

	[Fact]
	public void AccountIdIsKeptInThePlayerPrefsFile()
	{
		string path = Path.Combine( Path.GetTempPath(), "engine-tests-prefs-" + Guid.NewGuid().ToString( "N" ) + ".txt" );
		Environment.SetEnvironmentVariable( "UNITY_PLAYERPREFS", path );
		try
		{
			EngineHost.Reset();
			ServerComWork.UserPrefs.SetKCID( "kc-0042" );
			EngineHost.Reset();
			Assert.Equal( "kc-0042", ServerComWork.UserPrefs.GetKCID() );
			Assert.Contains( "kc-0042", File.ReadAllText( path ) );
		}
		finally
		{
			Environment.SetEnvironmentVariable( "UNITY_PLAYERPREFS", null );
			File.Delete( path );
			EngineHost.Reset();
		}
	}
}
