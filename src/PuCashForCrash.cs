/*
 * Sets a shared flag for 10 seconds. On start, the current park damage is subtracted from
 * RoundTime and then zeroed. Undo clears the flag.
 */
using System.Collections;
using UnityEngine;

public class PuCashForCrash : PowerUp
{
    public PuCashForCrash() : base(Color.green, 5)
    {
        // Constructing any instance clears the shared flag.
        CashForCrash = false;
    }

    public static bool CashForCrash { get; private set; }

    protected override IEnumerator CR_Run()
    {
        CashForCrash = true;
        GameManager.I.RoundTime -= ScoreManager.I.CurrentParkDamage;
        ScoreManager.I.CurrentParkDamage = 0;
        yield return new WaitForSeconds(10);
    }

    protected override void Undo()
    {
        CashForCrash = false;
    }
}
