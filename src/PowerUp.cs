/*
 * Base for timed power-ups. The constructor takes a tint and an index into PowerUpManager's
 * textures and particle systems. OnHit starts the particles, registers the power-up as running,
 * and runs the subclass's CR_Run as a managed coroutine. When that coroutine finishes or is
 * force-stopped, OnEnd stops the particles, calls Undo and unregisters the power-up.
 */
using System.Collections;

#region Using Statements

using UnityEngine;

#endregion

public abstract class PowerUp
{
    protected BetterCoroutineAdvanced bcPowerupTimer;

    protected abstract IEnumerator CR_Run();

    private const float ROT_SPEED = 5;

    public Color Color { get; private set; }
    public Texture Tex { get; private set; }

    private readonly ParticleSystem _particleSystem;

    protected PowerUp(Color color, int texId)
    {
        Color = color;
        Tex = PowerUpManager.I.Textures[texId];
        // Instances with the same index share one particle system, so the most recently
        // constructed instance sets its colour.
        _particleSystem = PowerUpManager.I.ParticleSystems[texId];
        _particleSystem.startColor = Color;
    }

    private void OnForcedEnd()
    {
        OnEnd();
    }

    private void OnEnd()
    {
        _particleSystem.enableEmission = false;
        Undo();
        PowerUpManager.I.RunningPowerUps.Remove(this);
    }

    protected virtual void Undo()
    {
    }

    public void ForceStopOnRoundEnd()
    {
        if (BetterCoroutineManager.BcIsRunning(bcPowerupTimer)) bcPowerupTimer.Stop(true);
    }

    public void OnHit()
    {
        _particleSystem.enableEmission = true;
        PowerUpManager.I.PlayPowerupSound();
        PowerUpManager.I.RunningPowerUps.Add(this);
        PHints.I.ShowHintPowerup();
        // A timer still running on this instance is stopped before a new one starts.
        if (BetterCoroutineManager.BcIsRunning(bcPowerupTimer)) bcPowerupTimer.Stop(false);
        ScoreManager.I.PickedUpPowerupTimes++;
        BetterCoroutineManager.Begin(
                                     ref bcPowerupTimer, CR_Run(), PowerUpManager.I, OnEnd, OnForcedEnd,
                                     "PowerUp Timer: " + GetType()
                                    );
    }
}
