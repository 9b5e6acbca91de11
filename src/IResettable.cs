/// <summary>
/// Reset by GameManager at the start of every round.
/// </summary>
public interface IResettable
{
	void Reset();
}
