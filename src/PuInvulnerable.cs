/*
 * Sets the shared flag for 60 seconds and zeroes the current park damage.
 */
using System.Collections;
using UnityEngine;

public class PuInvulnerable : PowerUp
{
    public PuInvulnerable() : base(Color.blue, 3)
    {
        Invulnerable = false;
    }

    public static bool Invulnerable { get; private set; }

    protected override IEnumerator CR_Run()
    {
        Invulnerable = true;
        // Zeroing does not lower TotalRoundDamage, whose setter only adds increases.
        ScoreManager.I.CurrentParkDamage = 0;
        yield return new WaitForSeconds(60);
    }

    protected override void Undo()
    {
        Invulnerable = false;
    }
}
