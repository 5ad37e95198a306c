using UnityEngine;
using Xunit;

// The game's scripts run through the engine stand-in's player loop.
public class EngineTests
{
	[Fact]
	public void KeepGlobalObjectSurvivesALevelLoad()
	{
		EngineHost.Reset();
		GameObject global = new GameObject( "GlobalScript" );
		GameObject child = new GameObject( "Sound" );
		child.transform.parent = global.transform;
		global.AddComponent<KeepGlobalObject>();
		GameObject stray = new GameObject( "stray" );
		new GameObject( "PreBoot" ).AddComponent<PreBoot>();
		EngineHost.Run( 1 );
		Assert.Equal( "bootstrap", Application.loadedLevelName );
		Assert.True( global != null && child != null );
		Assert.True( stray == null );
		Assert.Null( GameObject.Find( "PreBoot" ) );
	}
}
