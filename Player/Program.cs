// The start: does the host's part and no more. The first scene holds one object with PreBoot on it;
// this puts PreBoot on a new GameObject and runs the engine stand-in's loop until Application.Quit
// or a bound of frames.
using UnityEngine;

public static class Program
{
	public static int Main( string[] args )
	{
		int frames = 600;
		if( args.Length > 0 ) int.TryParse( args[0], out frames );
		new GameObject( "PreBoot" ).AddComponent<PreBoot>();
		EngineHost.Run( frames );
		return 0;
	}
}
