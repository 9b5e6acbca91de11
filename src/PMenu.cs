/// <summary>
/// Play moves the game state to Tutorial rather than straight into a round.
/// </summary>
public class PMenu : GuiSingleton<PMenu>
{
	private void Play()
	{
		GameManager.I.GameState.SetState( GameStates.Tutorial );
	}
}
