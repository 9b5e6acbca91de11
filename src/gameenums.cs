/*
 * Shared enums for game mode, screen state and vehicle kind, plus the members any player-driven
 * vehicle exposes to callers.
 */
using UnityEngine;
public enum GameModes{
	TimeTrial,
	FreeRoam
}
public enum GameStates
{
	Splash,//0
	HighscoreTable,
	Tutorial,
	Round,
	RoundWin,
	PauseMenu,
	RoundCountDown,//6
	RoundFail,
	PlayerCustomization,
	Menu,//9
	GameModeSelection
}

public enum VehicleType
{
	Car,
	Bus
}

public interface IControllable
{
	bool Enabled { get; set; }
	bool RegisterPlayerInput { get; set; }
	
	Transform TransformComponent { get; }
	
	float FuelUsed { get; }
	
	void Reset();
}
