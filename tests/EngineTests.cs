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

	[Fact]
	public void DoorOpenPlacesItsEffectAtTheDoorAndTheEffectGoesWhenNothingPlays()
	{
		EngineHost.Reset();
		GameObject doorObj = new GameObject( "doorObj" );
		doorObj.transform.position = new Vector3( 1f, 1f, 1f );
		GameObject effect = new GameObject( "effect" );
		new GameObject( "spark" ).transform.parent = effect.transform;
		GameObject door = new GameObject( "door" );
		door.transform.position = new Vector3( 5f, 0f, 0f );
		DoorOpenScript script = door.AddComponent<DoorOpenScript>();
		script.m_cDoorObj = doorObj;
		script.m_cEffectPrefab = effect;
		EngineHost.Run( 1 );
		Transform clone = doorObj.transform.Find( "effect(Clone)" );
		Assert.NotNull( clone );
		Assert.True( clone.position == new Vector3( 5f, 0f, 0f ) );
		Assert.True( clone.localPosition == new Vector3( 4f, -1f, -1f ) );
		Assert.NotNull( clone.Find( "spark" ) );
		// AutoDestroyAnimationStopScript on the clone finds no animation or particles playing and destroys it.
		EngineHost.Run( 3 );
		Assert.Null( doorObj.transform.Find( "effect(Clone)" ) );
		Assert.True( effect != null );
	}
}
