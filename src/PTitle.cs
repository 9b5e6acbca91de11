/// <summary>
/// Declares no members; everything it has comes from GuiSingleton&lt;PTitle&gt;.
/// </summary>
public class PTitle : GuiSingleton<PTitle>
{
}
