/// <summary>
/// The state the game is in; every change goes to the listener given on creation.
/// </summary>
public class GameState
{
	private readonly System.Action<GameStates>	_onChange;



	public GameState( System.Action<GameStates> onChange )
	{
		_onChange	= onChange;
	}



	public GameStates Enum { get; private set; }



	public void SetState( GameStates state )
	{
		Enum	= state;
		_onChange( state );
	}
}
