/*
 * Lowers RoundTime in equal steps spread over a short run.
 */
using System.Collections;

public class PuExtraTime : PowerUp
{
    public PuExtraTime() : this(60000)
    {
    }

    public PuExtraTime(float totalTimeBonus, float timeBonusTimes = 20) : base(UnityEngine.Color.yellow, 1)
    {
        TotalTimeBonus = totalTimeBonus;
        TimeBonusTimes = timeBonusTimes;
    }

    public float TotalTimeBonus { get; private set; }
    public float TimeBonusTimes { get; private set; }

    protected override IEnumerator CR_Run()
    {
        // The defaults give 60000 / 20 = 3000 per step, one step every 0.2 s, for about 4 s in
        // all, with a sound after each wait.
        var perTime = TotalTimeBonus/TimeBonusTimes;
        for (int i = 0; i < TimeBonusTimes; i++)
        {
            GameManager.I.RoundTime -= perTime;
            yield return new UnityEngine.WaitForSeconds(0.2f);
            GameSoundsManager.I.SetMusicSource("Money", true, null);
        }
    }
}
