using System.Collections;

/// <summary>
/// Loaded in turn by GameManager when the game starts.
/// </summary>
public interface ILoadable
{
	IEnumerator Load();
}
