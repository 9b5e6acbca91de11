using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior( DisableTestParallelization = true )]

/// <summary>
/// Builds the game as the start does, with its settings in a file of its own, and drives it with the
/// start's commands. A test fails when a script threw on the way.
/// </summary>
public abstract class GameTest : IDisposable
{
	private readonly TextWriter _console = Console.Out;
	protected readonly StringWriter Output = new StringWriter();

	protected GameTest()
	{
		PlayerPrefs.FilePath = Path.GetTempFileName();
		File.Delete( PlayerPrefs.FilePath );
		Console.SetOut( Output );
	}

	public void Dispose()
	{
		Console.SetOut( _console );
		File.Delete( PlayerPrefs.FilePath );
		Assert.Equal( 0, Engine.Exceptions );
	}

	protected static string Run( params string[] commands )
	{
		string screen = null;
		foreach( string command in commands ) screen = Commands.Run( command );
		return screen;
	}

	protected static void Start( GameModes mode = GameModes.TimeTrial )
	{
		Scenes.Start( mode );
		Run( "wait 2" );
	}

	protected static void StartRound( GameModes mode = GameModes.TimeTrial )
	{
		Start( mode );
		Run( "send PMenu Play", "send PTutorial GotIt", "send PPlayerCustomization Continue", "wait 4" );
		Assert.Equal( GameStates.Round, GameManager.I.GameState.Enum );
	}

	protected static string Label( string path )
	{
		return GameObject.Find( path ).GetComponent<UILabel>().text;
	}

	/// <summary>
	/// The power-up becomes one of type T, and the vehicle drives into it.
	/// </summary>
	protected static void PickUp<T>() where T : PowerUp, new()
	{
		PowerUpCollider.I.ResetPowerup();
		typeof( PowerUpCollider ).GetMethod( "SetPowerUpToType", BindingFlags.Instance | BindingFlags.NonPublic ).MakeGenericMethod( typeof( T ) ).Invoke( PowerUpCollider.I, null );
		Run( "pickup" );
	}

	protected static PlayerVehicle Vehicle
	{
		get { return Player.I.CurrentPlayerVehicle; }
	}
}
