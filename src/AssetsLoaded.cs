/// <summary>
/// Its presence tells that the assets scene is loaded.
/// </summary>
public class AssetsLoaded : BetterMonoBehaviourSingleton<AssetsLoaded>
{
}
