/*
 * Owns the textures and particle systems that power-ups index by id, the list of running
 * power-ups, and the switch that force-stops them all.
 */
#region Using Statements

using System.Collections.Generic;
using UnityEngine;

#endregion

public class PowerUpManager : BetterMonoBehaviourSingleton<PowerUpManager>
{
    [SerializeField] public Texture[] Textures;
    [SerializeField] public ParticleSystem[] ParticleSystems;

    /// <summary>
    /// Power-ups add themselves here on hit and remove themselves when their timer ends.
    /// </summary>
    public List<PowerUp> RunningPowerUps = new List<PowerUp>();

    protected override void Awake()
    {
        base.Awake();

        // Particles start off; each power-up turns its own system on when hit.
        foreach (var system in ParticleSystems)
        {
            system.enableEmission = false;
        }
    }

    public void PlayPowerupSound()
    {
        GameSoundsManager.I.SetMusicSource("Powerup", true, null);
    }

    private bool _runPowerUps;

    public bool RunPowerUps
    {
        get { return _runPowerUps; }
        set
        {
            // Clearing the flag force-stops every running power-up. Iteration is by index from the
            // end, because each end removes its entry from RunningPowerUps.
            _runPowerUps = value;

            if (!_runPowerUps)
            {
                for (int i = RunningPowerUps.Count - 1; i >= 0; i--)
                {
                    RunningPowerUps[i].ForceStopOnRoundEnd();
                }
            }
        }
    }
}
