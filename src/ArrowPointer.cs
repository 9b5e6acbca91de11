/// <summary>
/// The arrow that points the way to the target.
/// </summary>
public class ArrowPointer : BetterMonoBehaviour
{
}
