using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void PreBootLoadsBootstrapOnItsFirstFrame()
	{
		EngineHost.Reset();
		new GameObject( "PreBoot" ).AddComponent<PreBoot>();
		EngineHost.Run( 1 );
		Assert.Equal( "bootstrap", Application.loadedLevelName );
	}
}
