// The start: "dotnet run --project host [FreeRoam]" plays the game in Time Trial, or in Free Roam,
// with commands typed one a line; end of input or "quit" ends it.
using System;
using System.Linq;

public static class Program
{
	public static void Main( string[] args )
	{
		Scenes.Start( args.Contains( "FreeRoam" ) ? GameModes.FreeRoam : GameModes.TimeTrial );
		Console.WriteLine( Commands.USAGE );
		Console.WriteLine( Commands.Show() );

		string line;
		while( ( line = Console.ReadLine() ) != null && line.Trim() != "quit" )
		{
			if( line.Trim() != "" ) Console.WriteLine( Commands.Run( line ) );
		}
	}
}
