/*
 * Tracks round counters and park damage and derives the score from round time and total damage.
 */
using UnityEngine;

public class ScoreManager : BetterMonoBehaviourSingleton<ScoreManager>
{
    public delegate void ScoreHandle();

    public ScoreHandle OnScoreChange, OnDamagesChange;

    private float _currentParkDamage;

    public float TotalRoundDamage;

    public int Cnt
    {
        get
        {
            // The score is 3e9 divided by RoundTime, minus total damage: RoundTime 100000 with
            // damage 500 gives 30000 − 500 = 29500.
            var timeScore = 1 / GameManager.I.RoundTime;
            timeScore *= 3000000000f;

            return Mathf.RoundToInt(timeScore - TotalRoundDamage);
        }
    }

    public float CurrentParkDamage
    {
        get { return _currentParkDamage; }
        set
        {
            // Only increases add to the total: going from 10 to 25 adds 15, and setting 0 adds
            // nothing.
            TotalRoundDamage += Mathf.Clamp(value - _currentParkDamage, 0, float.PositiveInfinity);
            _currentParkDamage = value;
            // An ad loads each time damage is set while ParkTimes is 3, 5 or 8.
            if (ParkTimes == 3)
            {
                AdmobAd.Instance().Init("YOUR_ADMOB_AD_UNIT_ID");
                AdmobAd.Instance().LoadInterstitialAd();
            }
            if (ParkTimes == 5)
            {
                AdmobAd.Instance().Init("YOUR_ADMOB_AD_UNIT_ID");
                AdmobAd.Instance().LoadInterstitialAd();
            }
            if (ParkTimes == 8)
            {
                AdmobAd.Instance().Init("YOUR_ADMOB_AD_UNIT_ID");
                AdmobAd.Instance().LoadInterstitialAd();
            }
            if (OnDamagesChange != null) OnDamagesChange();
        }
    }

    public int PickedUpPowerupTimes;
    public int CrashTimes;
    public int ParkTimes;

    #region IResettable Functions

    public void Reset()
    {
        // This is set before ParkTimes is zeroed, so the setter still sees the old count.
        CurrentParkDamage = 0;
        CrashTimes = 0;
        ParkTimes = 0;
        PickedUpPowerupTimes = 0;
        TotalRoundDamage = 0;
    }

    #endregion
}
