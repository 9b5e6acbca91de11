/*
 * Each pause action first destroys the scene object named "housead", then resumes, restarts, or
 * fails the round with "You quit!".
 */
using UnityEngine;

public class PPauseMenu : GuiSingleton<PPauseMenu>
{
	private void Resume()
	{
		Destroy(GameObject.Find("housead"));
		GameManager.I.GameState.SetState( GameStates.Round );
	}



	private void Restart()
	{
		Destroy(GameObject.Find("housead"));
		GameManager.I.RestartRound();
	}



	private void Quit()
	{
		Destroy(GameObject.Find("housead"));
		GameManager.I.SetStateRoundFail( "You quit!" );
	}
}
