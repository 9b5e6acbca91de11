/*
 * The pickup object for power-ups. It pre-rolls a random power-up and starts disabled, with
 * renderer, collider and light off. ResetPowerup enables it at a spot from VehicleSorter. While
 * enabled it bobs and spins. Any trigger contact calls CollectPowerup, which fires the power-up,
 * hides the pickup and rolls the next type.
 */
using System;
using UnityEngine;

public class PowerUpCollider : BetterMonoBehaviourSingleton<PowerUpCollider>
{
    private const float CHANCE_APPEAR = 1;

    private const float ROT_SPEED = 40;
    private const float BOB_SPEED = 6;
    private const float BOB_SCALE = 0.1f;
    private const float BOB_HEIGHT = 0.6f;

    [SerializeField] private float _cacheHeight;

    public PowerUp ThisPowerUp { get; private set; }
    public Renderer ThisRen { get; private set; }

    protected override void Awake()
    {
        base.Awake();
        ThisRen = renderer;
    }

    #region Event Functions

    private void Start()
    {
        SetRandomPowerupType();

        enabled = false;
    }


    private void Update()
    {
        Vector3 v = ThisT.position;
        // Height swings between base + 0.5 and base + 0.7, because the sine runs from −1 to 1, is
        // scaled by 0.1, and sits on top of 0.6.
        v.y = _cacheHeight + BOB_HEIGHT + Mathf.Sin(Time.realtimeSinceStartup * BOB_SPEED) * BOB_SCALE;
        ThisT.position = v;

        float rot = Time.deltaTime * ROT_SPEED;

        ThisT.Rotate(Mathf.Sin(Time.realtimeSinceStartup) * rot * 5, rot, rot);
    }

    #endregion

    private void SetPowerUpToType<T>() where T : PowerUp, new()
    {
        // Construction pulls in the power-up's texture and particle system, so the pickup shows
        // the next type's tint and texture before it is collected.
        ThisPowerUp = new T();
        light.color = ThisPowerUp.Color;
        renderer.material.color = ThisPowerUp.Color;
        renderer.material.mainTexture = ThisPowerUp.Tex;
    }

    private void OnTriggerEnter(Collider col)
    {
        CollectPowerup();
    }

    public void CollectPowerup()
    {
        ThisPowerUp.OnHit();
        enabled = false;
        SetRandomPowerupType();
    }

    private void SetRandomPowerupType()
    {
        // Integer Range excludes the upper bound, giving 0 to 4. A roll of 4 draws again, so each
        // type in cases 0 to 3 ends up with a one-in-four chance.
        switch (UnityEngine.Random.Range(0, 5))
        {
            case 0:
                SetPowerUpToType<PuBomb>();
                break;
            case 1:
                SetPowerUpToType<PuExtraTime>();
                break;
            case 2:
                SetPowerUpToType<PuHalfCars>();
                break;
            case 3:
                SetPowerUpToType<PuInvulnerable>();
                break;
            case 4:
                SetRandomPowerupType();
                break;
            case 5:
                SetPowerUpToType<PuCashForCrash>();
                break;
            default:
                throw new Exception();
        }
    }

    public void ResetPowerup()
    {
        if (!enabled)
        {
            // Only a hidden pickup rolls against CHANCE_APPEAR; an enabled one is just moved.
            if (UnityEngine.Random.value > CHANCE_APPEAR) return;
            enabled = true;
        }

        ThisT.position = VehicleSorter.I.GetPowerupSpace().position;
        // Caching the new height keeps the bob centred on the new spot.
        _cacheHeight = ThisT.position.y;
    }

    private void SetComponents(bool isOn)
    {
        renderer.enabled = isOn;
        collider.enabled = isOn;
        light.enabled = isOn;
    }

    protected void OnEnable()
    {
        SetComponents(true);
    }

    protected void OnDisable()
    {
        SetComponents(false);
    }
}
