/*
 * Builds the tutorial text for the current game mode and moves on to vehicle customisation when
 * GotIt is called.
 */
using Bratalin;
using UnityEngine;

public class PTutorial : GuiSingleton<PTutorial>
{
	[SerializeField]
	private UILabel		_tutorial;



	public void UpdateTutorialText()
	{
		// Highlighted words sit between the green Hex() string and the label's own colour string,
		// so the rest of the text keeps the label colour.
		var normal = _tutorial.color.Hex();
		var hilite = Color.green.Hex();

		switch( GameManager.I.GameMode )
		{
			case GameModes.TimeTrial:
				_tutorial.text		= "Park in the " + hilite + "GREEN RECTANGLE TEN TIMES" + normal + " as " + hilite + "FAST AS YOU CAN" + normal + "!\n\nEvery time you park, the " + hilite + "TARGET LOCATION" + normal + " will " + hilite + "MOVE" + normal + " and all the cars will be " + hilite + "SHUFFLED" + normal + "!\n\nIf you " + hilite + "HIT" + normal + " anything, you will drain " + hilite + "POINTS" + normal + "!\n\nDrive into the " + hilite + "FLOATING POWERUPS" + normal + " to get temporary " + hilite + "BONUSES" + normal + "!\n\n";
				break;
			case GameModes.FreeRoam:
				_tutorial.text		= hilite + "DRIVE AROUND" + normal + " to your hearts content!\n\n" + hilite + "EXPLORE" + normal + " the entire " + hilite + "MAP" + normal + ", " + hilite + "FREE" + normal + " from all time constraints!!\n\n";
				break;
			default:
				// An unknown mode throws before the shared controls paragraph is appended.
				throw new System.ArgumentOutOfRangeException();
		}

		// The shared controls paragraph is appended after either mode's text, so the label always
		// ends with it.
		_tutorial.text				+= hilite + "TILTING THE DEVICE" + normal + " will " + hilite + "STEER" + normal + " the vehicles!\n\nThe " + hilite + "GAS PEDAL" + normal + " and " + hilite + "BRAKE PEDAL" + normal + " controls " + hilite + "ACCELERATION" + normal + " and " + hilite + "BRAKING" + normal + "!\n\nPress the " + hilite + "CAMERA ICON" + normal + " to enter a " + hilite + "TOP-DOWN" + normal + " camera view! This should help you to " + hilite + "PARK" + normal + "!\n\n";
	}



	private void GotIt()
	{
		// The tutorial leads to PlayerCustomization, not straight into a round.
		GameManager.I.GameState.SetState( GameStates.PlayerCustomization );
	}
}
