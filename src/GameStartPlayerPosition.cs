/// <summary>
/// Where the player's vehicle stands while it is chosen.
/// </summary>
public class GameStartPlayerPosition : BetterMonoBehaviourSingleton<GameStartPlayerPosition>
{
}
